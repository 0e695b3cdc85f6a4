/*
 * Extends Unit with fire fighting. A Worker sent to a fire without water first joins the queue of
 * a reachable water column, waits to reach the head of the queue, fetches water, then restarts the
 * run to the fire with haveWater set. It also chooses animations by action and target type, spawns
 * hit effects on WorkerAnimationEvents calls, and supports Attack and GoHome to interrupt work.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TimeManagerEngine;
using UnityEngine;
using System.Linq;
using DDay;

namespace TimeManagerEngine
{
    public class Worker : Unit
    {
		public GameObject _collider;

        [SerializeField] private GameObject bucketL;
		[SerializeField] private GameObject bucketR;
        public Transform pickEffectTransform;
		public Transform hummerEffectTransform;
		public Transform axeEffectTransform;
		public tk2dBaseSprite ico_res;
        public bool haveWater = false;
        public WaterColumn targetWaterColumn;
        public WorkPoint waterColumnWorkPoint;

		BaseObject targetObject;


        private Vector3 effectPos = Vector3.zero;

        protected override void Start()
        {
            base.Start();

            ico_res.gameObject.SetActive(false);
        }


        protected override void RunToWorkObject(Action callback)
        {
            // A new reward object per run, so the previous one handed to Player is not reused.
            currReward = new ResourcesAmount ();
            //ни один работник пока не свободен, т.к. он начал ход
            isFree = false;

			bool isfire = target.IsFire;

			waterColumnWorkPoint = null;


			if (isfire && !haveWater)
			{
				// Keeps non-destroyed columns sorted by queue length, then only those tied with
				// the shortest. Example: queues of 0, 0 and 2 leave two candidates.
				List<WaterColumn> columns = ObjectsManager.I.waterColumnsList.Where (a => !a.isDestroyed).SortBy ((a, b) => a.queueWorker.Count < b.queueWorker.Count).ToList ();

				columns = columns.Where(a=>a.queueWorker.Count == columns[0].queueWorker.Count).ToList();

				PathInfo shortestWaterColumnPath = null;
				targetWaterColumn = null;
				// Among the tied columns, the shortest reachable path wins. Columns with no path
				// are skipped.
				foreach (var column in columns)
				{
					var path = PathGraph.I.CalculatePath(ObjectPathPoint, column.ObjectPathPoint);
					if (path.length != PathPointToFind.PNT_NO_WAY)
					{
						if (shortestWaterColumnPath == null || path.length < shortestWaterColumnPath.length)
						{
							targetWaterColumn = column;
							shortestWaterColumnPath = path;
						}
					}
				}

				if (targetWaterColumn != null)
				{
					//-- идем к столбу воды
					waterColumnWorkPoint = targetWaterColumn.GetFreeQueuePoint();
					waterColumnWorkPoint.CurrentWorker = this;
					targetWaterColumn.queueWorker.Add(this);

					//берем кратчайший путь и добавляем к пути отрезок к точке работы. 
					curPath = GetPathToPoint(targetWaterColumn.ObjectPathPoint);
					AddWorkPointToPath(curPath, waterColumnWorkPoint);

					StartRunToObject(WaterColumnReached, curPath, targetWaterColumn);
				}
				else
					//-- нет столба воды с путем: отменяем работу, когда работник уже в очереди действий
					Invoke("GoHome", 0f);
			}
			else
			{
				// This branch is taken for targets that are not fires, or once the worker has
				// water.
				curPath = GetPathToObject(target);
				base.RunToWorkObject(callback);
			}
        }

		/// <summary>
		/// targetObject is kept for the bonfire check in OnWorkComplete.
		/// </summary>
		public override void StartRunToWorkObject(BaseObject objTowork) {
			targetObject = objTowork;
			ico_res.gameObject.SetActive (false);
			_collider.SetActive (true);
			base.StartRunToWorkObject (objTowork);
		}

		/// <summary>
		/// The sequence is: reach the queue, wait until first in queue, then get water.
		/// </summary>
		protected void WaterColumnReached()
		{
			StartCoroutine(WaterColumn_waitqueueWorker(WaterColumn_StartGetWater));
		}

		protected void WaterColumn_StartGetWater()
		{
			StartCoroutine(WaterColumn_GetWater());
		}

		/// <summary>
		/// Swaps the queue point for the column's water point and walks a two-point path (IDs -1
		/// and -2) on the path point's z. It fills for 2 / WorkSpeedCoeff seconds, waits while game
		/// time is paused, then leaves the queue and reruns StartRunToWorkObject, now with
		/// haveWater true.
		/// </summary>
		protected IEnumerator WaterColumn_GetWater()
		{
			//-- возвращаем точку работы в очередь
			waterColumnWorkPoint.CurrentWorker = null;
			waterColumnWorkPoint = targetWaterColumn.waterPoint;
			waterColumnWorkPoint.CurrentWorker = this;

			//-- на место работы стоимость пути = 0
			PathInfo path = new PathInfo();
			PathPoint startPoint = new PathPoint();
			startPoint.PointID = -1;
			Vector3 tmpPos = transform.position;
			tmpPos.z = ObjectPathPoint.PointPosition.z;
			startPoint.PointPosition = tmpPos;

			path.Add(startPoint);
			PathPoint endPoint = new PathPoint();
			endPoint.PointID = -2;
			Vector3 endPos = waterColumnWorkPoint.visualPoint.position;
			endPos.z = ObjectPathPoint.PointPosition.z;

			endPoint.PointPosition = endPos;
			path.Add(endPoint);

			yield return StartCoroutine(RunToObject(null, path, targetWaterColumn));

			PlayAnimation (ActionType.Act_None, "idle");

			targetWaterColumn.bucket.SetActive (true);

			AudioManager.I.PlaySound (AudioClipId.sound_well);

			yield return new WaitForSeconds (2f/BoostsManager.I.WorkSpeedCoeff);

			while (AppTimer.I.gameTimeScale == 0)
				yield return 0;

			targetWaterColumn.bucket.SetActive (false);

			waterColumnWorkPoint.CurrentWorker = null;

			targetWaterColumn.queueWorker.Remove (this);
			haveWater = true;

			StartRunToWorkObject(target);
		}


		protected IEnumerator WaterColumn_waitqueueWorker(Action callback)
		{
			PlayAnimation (ActionType.Act_None, "idle");
			// Polls every 0.1 s and expects this worker to still be in queueWorker.
			while (targetWaterColumn.queueWorker[0] != this) {
				yield return new WaitForSeconds(0.1f);
			}
			yield return new WaitForSeconds(0.1f);

			if (callback != null)
				callback ();
		}

		/// <summary>
		/// Ends AnimateWork's wait in the stop-flag mode.
		/// </summary>
		public void WaterHitFinished()
		{
			needToStopWork = true;
		}

		protected override void CallSoundAccordingToAnimation(string animName)
		{
		}
			
        protected override void OnWorkComplete()
        {
            // This reward is used only for the icon. Clearing haveWater means the next fire needs
            // another trip to a column.
            ResourcesAmount reward = GameLogicManager.I.GetReward(currentAction, target);
            haveWater = false;
			if (target.IsResource)
				AudioManager.I.PlaySound (AudioClipId.sound_resources_picked);


			if(reward.haveResources)
			{
				for (int i=0; i<=(int)ResourceType.Res_Raptor; i++) {
					if (reward[i] != 0) {
						ico_res.SetSprite(((ResourceType)i).ToString().ToLower());
						break;
					}
				}

				ico_res.gameObject.SetActive(true);
				needToReturnHomeAfterWork = true;
			}
			if (objectHouse == target || target.IsWaterColumn)
				needToReturnHomeAfterWork = true;

			// Uses targetObject, set in StartRunToWorkObject, to ignite a bonfire target.
			if (targetObject.IsBonfire)
				targetObject.GetComponent<DDBonfireFire> ().BonfireIgnition ();
            base.OnWorkComplete();
        }

		protected override string GetAnimationNameAndEnableObjects(ActionType action, string animName = null) {
			string result = null;
			if (action == ActionType.Act_Obj_Build || action == ActionType.Act_Obj_Upgrade) {
				Debug.LogFormat("<color=red>Должна сработать анимация Build2</color>");
				result = "Pet_Build2";
			} else if (action == ActionType.Act_Obst_Remove ) {
				// Matches on the lowercase type name, in order. Example: a name containing "stone"
				// gives Pet_Pick, and any unmatched name gives Pet_Build2.
				string typeName = target.ObjectType.ToString ().ToLower ();
				if (typeName.Contains ("wood") || typeName.Contains("raptor")) {
					result = "Pet_Build";
				} else if (typeName.Contains ("stone") || typeName.Contains("bonfire")) {
					result = "Pet_Pick";
				} else if (typeName.Contains ("swamp") || typeName.Contains ("pit") || typeName.Contains ("bridge")) {
					result = "Pet_Build2";
				} else {
					result = "Pet_Build2";
				}
			} else if (action == ActionType.Act_Obj_Work)
				result = "Pet_Pick";

			if (string.IsNullOrEmpty (result)) {
				result = base.GetAnimationNameAndEnableObjects (action, animName);
			}
			return result;
		}

        /// <summary>
        /// Each effect spawner places its effect 20 units lower on z than its anchor transform.
        /// </summary>
        public void Spawn_PickEffect ()
        {
            effectPos = pickEffectTransform.position;
            effectPos.z -= 20f;
            EffectManager.I.CreateEffect(EffectType.kEffect_StoneDestruction, effectPos, null, true);
        }

		public void Spawn_HummerEffect ()
		{
			effectPos = hummerEffectTransform.position;
			effectPos.z -= 20f;
			EffectManager.I.CreateEffect(EffectType.kEffect_WorkSpark, effectPos, null, true);
		}

		public void Spawn_AxeEffect ()
		{
			effectPos = axeEffectTransform.position;
			effectPos.z -= 20f;
			EffectManager.I.CreateEffect(EffectType.kEffect_WoodDestruction, effectPos, null, true);
		}

		/// <summary>
		/// Interrupts work: disables the collider, pauses movement and sets the stop flag.
		/// </summary>
		public void Attack()
		{			
			PlayAnimation (ActionType.Act_None, "idle");
			_collider.SetActive (false);
			needToReturnHomeAfterWork = true;
			isRunPaused = true;
			needToStopWork = true;
		}

		/// <summary>
		/// Stopping every coroutine ends both a running work loop and any water trip before the
		/// target and the queue manager are told the work was cancelled.
		/// </summary>
		public void GoHome()
		{
			StopAllCoroutines();
			isRunPaused = false;
			if (target is BaseMapObject)
			{
				(target as BaseMapObject).WorkCanseled ();
			}
			RunToHouse();
			ActionsQueueManager.I.WorkerCanseledWork(this, currentAction, target);
		}

		/// <summary>
		/// Public entry point to the protected RunToHouse.
		/// </summary>
		public void DDRunToHouse()
		{
			RunToHouse ();
		}
    }
}
