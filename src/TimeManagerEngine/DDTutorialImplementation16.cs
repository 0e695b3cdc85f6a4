/*
 * Polls once per frame for the scene's house and its first worker, then moves tutorial steps
 * forward from resource clicks and worker returns. Each resource click subscribes the return
 * handler, at most once at a time. The second click calls Finish. The worker's second return
 * unsubscribes the handler and calls Next. A tutorial button click also calls Next.
 */
using UnityEngine;
using System.Collections;

namespace TimeManagerEngine
{
    public class DDTutorialImplementation16 : TutorialImplementation
    {
        bool cachedWorkerEventAssociated;
        House cachedHouse;
        Worker cachedWorker;

        protected override void Awake()
        {
            base.Awake();

            this.cachedWorkerEventAssociated = false;
            this.resourcesPicked = 0;
           returnedToHomeCount = 0;
        }

        IEnumerator Start()
        {
            this.cachedHouse = null;
            // The loop keeps yielding every frame, with no time limit, until some House reports
            // IsHouse.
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

        void OnResourceButton_Clicked(tk2dUIItem btn)
        {
            this.ObjButton_Clicked(btn);
            this.resourcesPicked++;
            // Only the second click finishes, but the flag check below still runs on that click,
            // so the handler is subscribed then too.
            if (resourcesPicked == 2)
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

        int resourcesPicked = 0;

        /// <summary>
        /// вернулся из первой тренировки
        /// </summary>
        void HandleWorkerReturnedHome()
        {
            // The first return only counts. The counter persists, so after a resubscription every
            // return from the third onward calls Next.
            this.returnedToHomeCount++;
            // не ждем первого возвращения -- ждем второго
            if (this.returnedToHomeCount == 1)
            {
                return;
            }
            // Clearing the flag lets the next resource click subscribe again.
            this.cachedWorkerEventAssociated = false;
            this.cachedWorker.unitReturnedHome_event -= this.HandleWorkerReturnedHome;
            Next();
        }

   
        void OnTutorialButton_Clicked(tk2dUIItem btn)
        {
            this.ObjButton_Clicked(btn);
            this.Next();
        }

        /// <summary>
        /// Окончание тренировек
        /// Уже можно нападать и возвращать из первого раза
        /// </summary>
        void Finish()
        {
            this.HideCurrent();

            GameGUIManager.I.UIBlockerSetActive(false);
        }

    }
}
