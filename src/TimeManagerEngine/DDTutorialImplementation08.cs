/*
 * Tutorial step that finishes after two resource clicks and advances once the home worker has
 * returned twice. Unlike the sibling steps, it has no Start coroutine; the worker is looked up on
 * the first resource click instead.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class DDTutorialImplementation08 : TutorialImplementation
    {
        bool cachedWorkerEventAssociated;
        Worker cachedWorker;

        protected override void Awake()
        {
            base.Awake();
            this.cachedWorkerEventAssociated = false;
            this.resourcesPicked = 0;
            returnedToHomeCount = 0;
        }
      
        void OnResourceButton_Clicked(tk2dUIItem btn)
        {
            this.ObjButton_Clicked(btn);
            this.resourcesPicked++;
            // Only exactly the second click finishes; later clicks just raise the counter.
            if (resourcesPicked == 2)
            {
                this.Finish();
            }
            if (this.cachedWorkerEventAssociated == false)
            {
                // Array.Find takes the first House reporting IsHouse, so at least one must exist
                // at click time. That house's first worker becomes the cached one.
                this.cachedWorker = System.Array.Find(GameObject.FindObjectsOfType<House>(), house => house.IsHouse).workers[0] as Worker;
                this.cachedWorker.unitReturnedHome_event += this.HandleWorkerReturnedHome;
                this.cachedWorkerEventAssociated = true;
            }
        }

        int returnedToHomeCount = 0;

        void HandleWorkerReturnedHome()
        {
            // The count survives unhooking, so any later hook would advance on the very first
            // return.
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

        void OnTutorialButton_Clicked(tk2dUIItem btn)
        {
            this.ObjButton_Clicked(btn);
            this.Next();
        }

        int resourcesPicked = 0;

        void Finish()
        {
            this.HideCurrent();
            GameGUIManager.I.UIBlockerSetActive(false);
        }

    }
}
