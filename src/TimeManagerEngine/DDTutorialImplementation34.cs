/*
 * Drives a tutorial step by counting resource clicks and the worker's returns home. Start checks
 * once per frame until it finds a house and caches its first worker. The first resource click
 * hooks that worker's return-home event. The second return unhooks the event and moves the
 * tutorial on.
 */
using UnityEngine;
using System.Collections;

namespace TimeManagerEngine
{
	/// <summary>
	/// The claw's tutorial: DDTutorialEventManager launches it when the first claw comes out.
	/// </summary>
	public class DDTutorialImplementation34 : TutorialImplementation
	{
		bool cachedWorkerEventAssociated;
		House cachedHouse;
		Worker cachedWorker;
		int returnedToHomeCount;
		int resourcesPicked;

		protected override void Awake()
		{
			base.Awake();

			this.cachedWorkerEventAssociated = false;
			this.resourcesPicked = 0;
			this.returnedToHomeCount = 0;
		}

		IEnumerator Start()
		{
			this.cachedHouse = null;
			// Loops, checking once per frame, until a House with IsHouse set is found; if several
			// match, the last one in the array is kept.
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
			if (this.resourcesPicked == 2)
			{
				this.Finish();
			}
			// The flag keeps the handler from being added more than once across clicks.
			if (this.cachedWorkerEventAssociated == false)
			{
				this.cachedWorker.unitReturnedHome_event += this.HandleWorkerReturnedHome;
				this.cachedWorkerEventAssociated = true;
			}
		}

		void HandleWorkerReturnedHome()
		{
			this.returnedToHomeCount++;
			// the first return is from the first resource: wait for the second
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
	}
}
