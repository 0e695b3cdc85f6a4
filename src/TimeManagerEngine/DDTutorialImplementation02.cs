using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace TimeManagerEngine
{
	/// <summary>
	/// Активация тренировочного режима
	/// Будет ли этот режим ускоренным не обязательно.
	/// шаг 1. Диалоговое окно с ОК
	/// шаг 2. нажать на кнопку
	/// шаг 3. продолжить
	/// старт не ускоренного режима
	/// шаг 4. ждать пока юнит вернется.
	/// </summary>
	public class DDTutorialImplementation02 : TimeManagerEngine.TutorialImplementation
	{
		bool cachedWorkerEventAssociated;
		House cachedHouse;
		Worker cachedWorker;
		bool isPausedByScript;

		protected override void Awake()
		{
			base.Awake();

			this.cachedWorkerEventAssociated = false;
            resourcesPicked = 0;
			returnedToHomeCount = 0;

		}

		IEnumerator Start()
		{
			this.cachedHouse = null;
			while (this.cachedHouse == null)
			{
				yield return null;
				House[] elems = GameObject.FindObjectsOfType<House>();
				for (int a = 0; a < elems.Length; a++)
				{
					if (elems[a].IsHouse)
						this.cachedHouse = elems[a];
				}
			}
			this.cachedWorker = this.cachedHouse.workers[0] as Worker;
		}

		/// <summary>
		/// Вызывается обработчиком события OnClick кнопки ресурса.
		/// При этом события запускается пауза
		/// </summary>
		/// <param name="btn"></param>
		void OnResourceButton_AndStartPause(tk2dUIItem btn)
		{
			this.Invoke("SetPause", 0.75f);
			this.ObjButton_Clicked(btn);

			this.HideCurrent();
		}

		void SetPause()
		{
			AppTimer.I.gameTimeScale = 0f;
			AppTimer.I.event_GameTimeScaleChanged += this.SetTimeScale0;

			this.isPausedByScript = true;
			Next();
		}

		void OnDestroy()
		{
			AppTimer.I.event_GameTimeScaleChanged -= this.SetTimeScale0;

			if (this.isPausedByScript)
			{
				AppTimer.I.gameTimeScale = 1f;
			}
			this.isPausedByScript = false;
		}

		void SetTimeScale0(float a)
		{
			AppTimer.I.event_GameTimeScaleChanged -= this.SetTimeScale0;

			// set time scale only if we init it
			if (this.isPausedByScript)
			{
				AppTimer.I.event_GameTimeScaleChanged += this.SetTimeScale0;

				if (Mathf.Approximately(AppTimer.I.gameTimeScale, 0f) == false)
				{
					AppTimer.I.gameTimeScale = 0f;
				}
			}
		}


		/// <summary>
		/// Вызывается обработчиком события OnClick кнопки ресурса.
		/// После этого события пауза выключается
		/// </summary>
		/// <param name="btn"></param>
		void OnResourceButton_AndStopPause(tk2dUIItem btn)
		{
			this.isPausedByScript = false;
			AppTimer.I.event_GameTimeScaleChanged -= this.SetTimeScale0;
			AppTimer.I.gameTimeScale = 1f;

			this.ObjButton_Clicked(btn);
			this.HideCurrent();

			if (this.cachedWorkerEventAssociated == false)
			{
				this.cachedWorker.unitReturnedHome_event += this.HandleWorkerReturnedHome;
				this.cachedWorkerEventAssociated = true;
			}
		}

        /// <summary>
        /// Хвалим
        /// </summary>
        /// <param name="btn"></param>
        void OnResourceButton_Click(tk2dUIItem btn)
        {
            this.ObjButton_Clicked(btn);
            Next();
        }

        int resourcesPicked = 0;

        /// <summary>
        /// Кликаем на ресурсы новый обработчик.
        /// </summary>
        /// <param name="btn"></param>
        void OnResourceButton_Extend(tk2dUIItem btn)
        {
            this.ObjButton_Clicked(btn);
            this.resourcesPicked++;
            btn.gameObject.SetActive(false);
            if (resourcesPicked == 2)
            {
                this.Finish();
            }
        }

		int returnedToHomeCount = 0;

        /// <summary>
        /// Вернулся из первого обучения (войны с зомби)
        /// </summary>
        void HandleWorkerReturnedHome()
		{
			this.returnedToHomeCount++;

			this.cachedWorkerEventAssociated = false;
			this.cachedWorker.unitReturnedHome_event -= this.HandleWorkerReturnedHome;
			Next();
		}

        /// <summary>
        /// Нажатие на ненужную кнопку
        /// </summary>
        /// <param name="btn"></param>
        void OnTutorialButton_Clicked(tk2dUIItem btn)
		{
            
            this.HideCurrent();
			this.ObjButton_Clicked(btn);
			if (this.cachedWorkerEventAssociated == false)
			{
				this.cachedWorker.unitReturnedHome_event += this.HandleWorkerReturnedHome;
                this.cachedWorkerEventAssociated = true;
			}
        }

        /// <summary>
        /// Конец тренировки. ДАлее - пассивный режим.
        /// </summary>
        void Finish()
        {
            this.HideCurrent();
            GameGUIManager.I.UIBlockerSetActive(false);
        }
    }

}
