/*
 * Counts resource clicks and worker returns to move a tutorial through its steps. Each resource
 * click calls ObjButton_Clicked and subscribes the return handler once. The second click calls
 * Finish. The worker's second return unsubscribes the handler and calls Next. A tutorial button
 * click calls ObjButton_Clicked and then Next.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class DDTutorialImplementation03 : TimeManagerEngine.TutorialImplementation
	{
		/// <summary>
		/// Stops the return handler from being subscribed more than once; it is set back to false
		/// when the handler detaches.
		/// </summary>
		bool cachedWorkerEventAssociated;
		Worker cachedWorker;

		protected override void Awake()
		{
			base.Awake();

			this.cachedWorkerEventAssociated = false;
            resourcesPicked = 0;
            returnedToHomeCount = 0;
		}


        /// <summary>
        /// Кликаем на ресурсы
        /// </summary>
        /// <param name="btn"></param>
        void OnResourceButton_Clicked(tk2dUIItem btn)
        {
            this.ObjButton_Clicked(btn);
            this.resourcesPicked++;
            // The check is for exactly 2, so a third or later click does not call Finish again.
            if (resourcesPicked==2)
            {
                this.Finish();
            }
            if (this.cachedWorkerEventAssociated == false)
            {
                this.cachedWorker.unitReturnedHome_event += this.HandleWorkerReturnedHome;
                this.cachedWorkerEventAssociated = true;
            }
        }

        int returnedToHomeCount = 0;

        /// <summary>
        /// Вернулся из первого обучения (войны с зомби)
        /// </summary>
        void HandleWorkerReturnedHome()
        {
            // The count is never reset, so after a later subscription the count is already past 1
            // and every return calls Next.
            this.returnedToHomeCount++;
            // не ждем первого возвращения -- ждем второго
            if (this.returnedToHomeCount == 1)
            {
                return;
            }


            this.cachedWorkerEventAssociated = false;
            this.cachedWorker.unitReturnedHome_event -= this.HandleWorkerReturnedHome;
            Next();
        }

        int resourcesPicked = 0;

        /// <summary>
        /// Нажатие на ненужную кнопку
        /// </summary>
        /// <param name="btn"></param>
        void OnTutorialButton_Clicked(tk2dUIItem btn)
        {
            this.ObjButton_Clicked(btn);
            this.Next();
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
