/*
 * Drives a multi-step tutorial in which the player clicks stones, pits, resource buttons and
 * obstacles, and each click first goes through ObjButton_Clicked. Most click handlers hook a
 * one-shot callback onto the home worker's unitReturnedHome_event. When the worker comes back,
 * that callback unhooks itself and either calls Next or reveals a hint arrow. The shared
 * cachedWorkerEventAssociated flag keeps the guarded handlers from hooking twice and tells
 * OnDestroy what to unhook. The Start coroutine must have found the house and worker before any
 * handler runs, because the handlers dereference cachedWorker directly.
 */
using UnityEngine;
using System.Collections;

namespace TimeManagerEngine
{
    public class DDTutorialImplementation01 : TimeManagerEngine.TutorialImplementation
    {
        /// <summary>
        /// Counts resource-button clicks; the current hint is hidden when this reaches exactly 2.
        /// </summary>
        private int resourcesPicked = 0;
        private House cachedHouse;
        private Worker cachedWorker;
        /// <summary>
        /// True while a handler added under this flag is on the worker's return event; each
        /// one-shot callback clears it before unhooking itself.
        /// </summary>
        private bool cachedWorkerEventAssociated;
        /// <summary>
        /// Set once OnFarmOk_Clicked hooks the no-way panel event, so OnDestroy unhooks that event
        /// only when it was hooked.
        /// </summary>
        private bool noWayPanelEventAssociated;
        /// <summary>
        /// Worker returns seen by HandleWorkerReturnedHome; only Awake resets it, so it keeps
        /// counting across the resource step and the obstacle step.
        /// </summary>
        private int returnedToHomeCount;

        [SerializeField]
        private GameObject _stoneHelper;
        [SerializeField]
        private GameObject _gemHelper;
        [SerializeField]
        private GameObject _mineHelper;
        [SerializeField]
        private GameObject label_01;
        [SerializeField]
        private GameObject label_02;
        /// <summary>
        /// Hidden by OnPitClick, and only if it is still active in the hierarchy.
        /// </summary>
        [SerializeField]
        private GameObject _mineApdateHelper;
        /// <summary>
        /// Shown by AfterStoneAdded once the worker returns after the first stone click.
        /// </summary>
        [SerializeField]
        private GameObject pitArrow;
        [SerializeField]
        private GameObject _stoneNewArrow;

        protected override void Awake()
        {
            base.Awake();

            this.cachedWorkerEventAssociated = false;
            this.noWayPanelEventAssociated = false;
            this.resourcesPicked = 0;
            this.returnedToHomeCount = 0;
        }

        /// <summary>
        /// Polls once per frame, yielding before each scan, until some House reports IsHouse; if
        /// several match, the last one in the array is kept.
        /// </summary>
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
            // The first worker of that house; `as` leaves this null if that entry is not a Worker.
            this.cachedWorker = this.cachedHouse.workers[0] as Worker;
        }

        private int stonesClick;

        /// <summary>
        /// Подобрать первый камушек.
        /// </summary>
        /// <param name="btn"></param>
        void OnStoneClick(tk2dUIItem btn)
        {
            this.ObjButton_Clicked(btn);

            // Hides the clicked stone and its helper so the stone cannot be clicked a second time.
            btn.gameObject.SetActive(false);
            _stoneHelper.SetActive(false);

            if (this.cachedWorkerEventAssociated == false)
            {
                // AfterStoneAdded runs on the worker's next return home, not at the click itself.
                this.cachedWorker.unitReturnedHome_event += this.AfterStoneAdded;
                this.cachedWorkerEventAssociated = true;
            }
        }

        void OnStoneClickNew(tk2dUIItem btn)
        {
            this.ObjButton_Clicked(btn);

            _stoneNewArrow.SetActive(false);

            if (this.cachedWorkerEventAssociated == false)
            {
                this.cachedWorker.unitReturnedHome_event += this.ActivateArrow;
                this.cachedWorkerEventAssociated = true;
            }

            // Hides the current hint at once; advancing waits for ActivateArrow on the worker's
            // return.
            this.HideCurrent();
        }

        /// <summary>
        /// Unhooks itself and advances with Next; it does not activate any arrow object itself.
        /// </summary>
        void ActivateArrow()
        {
            this.cachedWorkerEventAssociated = false;
            this.cachedWorker.unitReturnedHome_event -= this.ActivateArrow;
            this.Next();
        }

        /// <summary>
        /// После добавления камушка: активировать стрелку
        /// </summary>
        void AfterStoneAdded()
        {
            this.cachedWorkerEventAssociated = false;
            this.cachedWorker.unitReturnedHome_event -= this.AfterStoneAdded;
            // Reveals the pit arrow instead of calling Next, so the tutorial does not advance
            // here.
            pitArrow.SetActive(true);
        }

        /// <summary>
        /// Удалили яму. подождали, подождали, удалили. Вышли из этой фазы.
        /// Пресс ОК или если еще не согласился
        /// </summary>
        /// <param name="btn"></param>
        void OnPitClick(tk2dUIItem btn)
        {
            this.ObjButton_Clicked(btn);

            if (_mineApdateHelper.activeInHierarchy)
                _mineApdateHelper.SetActive(false);

            if (this.cachedWorkerEventAssociated == false)
            {
                this.cachedWorker.unitReturnedHome_event += this.AfterPitRemoved;
                this.cachedWorkerEventAssociated = true;
            }

            this.HideCurrent();
        }

        /// <summary>
        /// После удаления ямы
        /// </summary>
        void AfterPitRemoved()
        {
            this.cachedWorkerEventAssociated = false;
            this.cachedWorker.unitReturnedHome_event -= this.AfterPitRemoved;
            Next();
        }

        /// <summary>
        /// Same flow as OnPitClick without the helper check, finishing through AfterPitRemovedTen
        /// instead.
        /// </summary>
        void OnPitClickTen(tk2dUIItem btn)
        {
            this.ObjButton_Clicked(btn);

            if (this.cachedWorkerEventAssociated == false)
            {
                this.cachedWorker.unitReturnedHome_event += this.AfterPitRemovedTen;
                this.cachedWorkerEventAssociated = true;
            }

            this.HideCurrent();
        }

        void ShowLabel2()
        {
            label_01.SetActive(false);
            label_02.SetActive(true);
        }

        void AfterPitRemovedTen()
        {
            this.cachedWorkerEventAssociated = false;
            this.cachedWorker.unitReturnedHome_event -= this.AfterPitRemovedTen;
            Next();
        }

        void OnStoneClickSecond(tk2dUIItem btn)
        {
            this.ObjButton_Clicked(btn);

            // Only the first click hooks AfterStoneReturn; later clicks just hide the current
            // hint. This path never sets cachedWorkerEventAssociated, which is why OnDestroy
            // unhooks AfterStoneReturn outside the flag check.
            if (stonesClick == 0)
                this.cachedWorker.unitReturnedHome_event += this.AfterStoneReturn;
            else
                HideCurrent();

            stonesClick++;
        }

        int returnCount;

        void AfterStoneReturn()
        {
            returnCount++;
            // Advances on the second return only: return 1 leaves the handler hooked, return 2
            // unhooks it and calls Next. This counter is separate from returnedToHomeCount.
            if (returnCount == 2)
            {
                this.cachedWorker.unitReturnedHome_event -= this.AfterStoneReturn;
                Next();
            }
        }

        /// <summary>
        /// Выбор ресурса клик на кнопку выбора ресурса
        /// </summary>
        /// <param name="btn"></param>
        void OnResourceButton_Clicked(tk2dUIItem btn)
        {
            this.ObjButton_Clicked(btn);

            this.resourcesPicked++;
            if (resourcesPicked == 2)
                this.HideCurrent();
            // Hides one helper per click: the gem helper if it is shown, otherwise the mine
            // helper.
            if (_gemHelper.activeInHierarchy)
                _gemHelper.SetActive(false);
            else if (_mineHelper.activeInHierarchy)
                _mineHelper.SetActive(false);

            if (this.cachedWorkerEventAssociated == false)
            {
                this.cachedWorker.unitReturnedHome_event += this.HandleWorkerReturnedHome;
                this.cachedWorkerEventAssociated = true;
            }
        }

        void OnDestroy()
        {
            // The flag does not record which callback is hooked, so every guarded one is removed.
            if (this.cachedWorkerEventAssociated)
            {
                if (this.cachedWorker != null)
                {
                    this.cachedWorker.unitReturnedHome_event -= this.HandleWorkerReturnedHome;
                    this.cachedWorker.unitReturnedHome_event -= this.AfterStoneAdded;
                    this.cachedWorker.unitReturnedHome_event -= this.ActivateArrow;
                    this.cachedWorker.unitReturnedHome_event -= this.AfterPitRemoved;
                    this.cachedWorker.unitReturnedHome_event -= this.AfterPitRemovedTen;
                }
            }
            if (this.cachedWorker != null)
                this.cachedWorker.unitReturnedHome_event -= this.AfterStoneReturn;

            if (this.noWayPanelEventAssociated)
            {
                // Inited is checked before ActionPanelsManager.I is touched during teardown.
                if (ActionPanelsManager.Inited)
                {
                    ActionPanelsManager.I.noWayPanelShowed_event -= this.NoWayPanelShowedHandler;
                }
            }
        }

        void HandleWorkerReturnedHome()
        {
            // After the first two returns, any hooking from OnRemoveObstacle_Clicked meets a count
            // of 3 or more, so it advances on the very first return.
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


        void OnRemoveObstacle_Clicked(tk2dUIItem btn)
        {
            this.ObjButton_Clicked(btn);

            // With 2 returns counted after the resource step, a click hides the hint and hooks
            // HandleWorkerReturnedHome, whose next call (count 3) advances. Once 3 or more returns
            // are counted, the click calls Next directly. This hook skips the flag check.
            if (this.returnedToHomeCount < 3)
            {
                this.HideCurrent();

                this.cachedWorker.unitReturnedHome_event += this.HandleWorkerReturnedHome;
                this.cachedWorkerEventAssociated = true;
            }
            else
            {
                this.Next();
            }
        }

        void NoWayPanelShowedHandler()
        {
            // Advances only when exactly one worker is at home; with any other count the handler
            // stays hooked and checks again the next time the panel shows.
            if (this.cachedHouse.workersAtHomeCount == 1)
            {
                this.Next();
                ActionPanelsManager.I.noWayPanelShowed_event -= this.NoWayPanelShowedHandler;
                this.noWayPanelEventAssociated = false;
            }
        }

        void OnFarmOk_Clicked()
        {
            this.HideCurrent();

            // From here on, each showing of the no-way panel is checked by
            // NoWayPanelShowedHandler.
            ActionPanelsManager.I.noWayPanelShowed_event += this.NoWayPanelShowedHandler;
            this.noWayPanelEventAssociated = true;

            GameGUIManager.I.UIBlockerSetActive(false);
        }
    }
}
