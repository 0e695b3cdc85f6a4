/*
 * Polls once per frame for the scene's house and its first worker, and for the first DNA and
 * raptor obstacles. The obstacles' tutorial7Action callbacks, a tutorial button click,
 * NextWithBoost and the worker's second return each call Next; the second resource click calls
 * Finish. The two obstacle searches run as their own coroutines, started from Start. NextWithBoost
 * stops all coroutines, so it ends any search that has not finished. OnDisable clears the
 * callbacks on whichever obstacles were found.
 */
using System.Collections;
using UnityEngine;

namespace TimeManagerEngine
{
    public class DDTutorialImplementation07 : TutorialImplementation
    {
        bool cachedWorkerEventAssociated;
        House cachedHouse;
        Worker cachedWorker;
        /// <summary>
        /// Set once its search finds a match; OnDisable uses it to clear that obstacle's callback.
        /// </summary>
        private Obstacle cashedDNA = null;
        private Obstacle cashedRaptor = null;
        protected override void Awake()
        {
            base.Awake();
            this.cachedWorkerEventAssociated = false;
            this.resourcesPicked = 0;
            returnedToHomeCount = 0;
        }

        IEnumerator Start()
        {
            // Both searches run alongside the house loop below, each checking once per frame.
            StartCoroutine(FindDNA());
            StartCoroutine(FindRaptor());
            this.cachedHouse = null;
            while (this.cachedHouse == null)
            {
                // Yields before the first scan, so nothing is found on the frame Start begins.
                yield return null;
                House[] elems = GameObject.FindObjectsOfType<House>();
                for (int a = 0; a < elems.Length; a++)
                {
                    // The loop does not break, so the last matching house in the array is kept.
                    if (elems[a].IsHouse)
                        this.cachedHouse = elems[a];
                }
            }
            // Only the first worker is tracked; if it is not a Worker, the as cast gives null.
            this.cachedWorker = this.cachedHouse.workers[0] as Worker;

        }

        /// <summary>
        /// Поиск костей динозавра 
        /// </summary>
        /// <returns></returns>
        IEnumerator FindDNA()
        {
            cashedDNA = null;
            while (cashedDNA == null)
            {
                yield return null;
                Obstacle[] elems = GameObject.FindObjectsOfType<Obstacle>();
                for (int a = 0; a < elems.Length; a++)
                {
                    
                    if (elems[a].ObjectType == ObjectType.Obst_Dnk)
                    {
                        
                        // The handler is attached just before the break, so only the first
                        // Obst_Dnk in the returned array gets it.
                        elems[a].tutorial7Action += OnDNARemoved;

                        cashedDNA = elems[a];
                        
                        break;
                    }
                }
            }
        }
        IEnumerator FindRaptor()
        {
            cashedRaptor = null;
            while (cashedRaptor == null)
            {
                yield return null;
                Obstacle[] elems = GameObject.FindObjectsOfType<Obstacle>();
                for (int a = 0; a < elems.Length; a++)
                {
                    if (elems[a].ObjectType == ObjectType.Obst_Raptor)
                    {
                        elems[a].tutorial7Action += OnRaptorRemoved;
                        cashedRaptor = elems[a];
                        break;
                    }
                }
            }
        }

        void OnDisable()
        {
             // Assigning null removes every subscriber on that obstacle, not only this class's
             // handler.
             if (cashedDNA != null)cashedDNA.tutorial7Action = null;
            if (cashedRaptor != null) cashedRaptor.tutorial7Action = null;
        }

        void OnDNARemoved()
        {
            Next();
        }
        void OnRaptorRemoved()
        {
            Next();
        }



        void OnResourceButton_Clicked(tk2dUIItem btn)
        {
            this.ObjButton_Clicked(btn);
            this.resourcesPicked++;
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

        /// <summary>
        /// Вернулся из первого обучения (войны с зомби)
        /// </summary>
        void HandleWorkerReturnedHome()
        {
            // The count is never reset, so after a later subscription every return calls Next.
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

        void OnTutorialButton_Clicked(tk2dUIItem btn)
        {
            this.ObjButton_Clicked(btn);
            this.Next();
        }

        void NextWithBoost()
        {
            BoostsManager.I.UseBoost(BoostsManager.BoostType.MovementSpeed);
            // This also stops the house loop and both obstacle searches if they are still running,
            // and their fields may then stay null.
            StopAllCoroutines();
            this.Next();
        }

        void Finish()
        {
            this.HideCurrent();
            GameGUIManager.I.UIBlockerSetActive(false);
        }
    }
}
