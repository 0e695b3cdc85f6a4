/*
 * Moves a unit from its house to a work point on a target object, runs a timed work action there,
 * then walks it home to hand in the reward. StartRunToWorkObject builds the path with
 * GetPathToObject, which also reserves a work point, and RunToWorkObject starts the run.
 * OnWorkObjectReached picks the duration and starts the AnimateWork coroutine, which ends in
 * OnWorkComplete. OnWorkComplete computes currReward and calls RunToHouse, and OnReturnedToHouse
 * credits that reward and raises unitReturnedHome_event. Stunning is a separate two-call sequence,
 * StopBeforeStun then DoStun, and game time-scale changes freeze and restore the animator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TimeManagerEngine;
using UnityEngine;
using DD;

namespace TimeManagerEngine
{
	public class Unit : BaseMoveableObject
	{
		[Header ("Unit Fields")]
		public GameObject effect_stun;
		public GameObject effect_speedBoost;
		public GameObject effect_slowDown;
		public ResourceType unitType;

		/// <summary>
		/// The work point this unit currently holds. GetPathToObject clears it only while it still
		/// names this unit as its worker.
		/// </summary>
		[HideInInspector] public WorkPoint workPoint;
		public House objectHouse;
		/// <summary>
		/// Set false when a run starts and true in OnReturnedToHouse. DoStun's recovery sends the
		/// unit home only while this is true and no run coroutine is active.
		/// </summary>
		protected bool isFree = true;
		public bool needToStopWork = false;
		public bool objectToWorkHaveAnimation = false;
		public bool needToReturnHomeAfterWork = false;
		public ActionType currentAction = ActionType.Act_None;
		public bool isAtHome = false;
		public bool isStunned = false;
		public WorkPanel currWorkPanel;
		protected List<GameObject> animationRelatedObjects = new List<GameObject>();

		public ResourcesAmount currReward = new ResourcesAmount();
		protected WorkPoint targetWorkPoint = null;
		/// <summary>
		/// -1 means no animator state is saved. It is filled when game time scale drops to zero and
		/// reset after the state is restored.
		/// </summary>
		protected int prevAnimNameHash = -1;
		protected float prevAnimTime;
	    /// <summary>
	    /// Animator state hash recorded by StopBeforeStun and replayed when DoStun's delayed
	    /// recovery runs.
	    /// </summary>
	    int animationBeforeStun;
	    public event System.Action unitReturnedHome_event;

        public bool IsFree { get { return isFree; } }

		/// <summary>
		/// The speed-boost trail starts visible only if the MovementSpeed boost is already running.
		/// The time-scale subscription here is removed in OnDestroy.
		/// </summary>
		protected override void Start()
		{
			base.Start();

			if (effect_stun) {
				effect_stun.SetActive (false);
			}

			if (effect_speedBoost) {
				effect_speedBoost.GetComponent<TrailRenderer> ().time = .5f;
				effect_speedBoost.SetActive (BoostsManager.I.boosts [BoostsManager.BoostType.MovementSpeed].isWorking);
			}

			if (effect_slowDown) {
				effect_slowDown.SetActive (false);
			}

			AppTimer.I.event_GameTimeScaleChanged += this.HandleGameTimeScaleChanged;
		}

		void OnDestroy()
		{
			AppTimer.I.event_GameTimeScaleChanged -= this.HandleGameTimeScaleChanged;
		}

		/// <summary>
		/// Построить путь к целевому объекту.
		/// </summary>
		protected override PathInfo GetPathToObject(BaseObject obj)
		{
			// Needs a base path of at least two points, because the second-to-last point is used
			// to choose the work point.
			var path = base.GetPathToObject(obj);

			//-- выделить точку для ожидания - текущая точка работника/обзервера и точка, ближайшая к target
			if (workPoint != null && workPoint.CurrentWorker == this)
				workPoint.CurrentWorker = null;

			// Example: for the base path [house, p1, p2, obj], the free work point closest to p2
			// is chosen, obj is dropped, and the work point's position becomes the last point.
			workPoint = obj.GetClosestFreeWorkPoint (path [path.Count - 2].PointPosition);
			path.RemoveAt (path.Count - 1); //-- так как последняя точка всегда объект, и мы заменим объект на точку работы

			AddWorkPointToPath (path, workPoint);
			targetWorkPoint = workPoint;
			workPoint.CurrentWorker = this;

			return path;
		}

		/// <summary>
		/// Appends a point with PointID -1 at the work point's visual position. Its z is copied
		/// from the path's first point so the unit stays on the same depth plane.
		/// </summary>
		protected void AddWorkPointToPath (PathInfo aPath, WorkPoint aWorkPoint)
		{
			PathPoint workPointPath = new PathPoint();
			workPointPath.PointID = -1;
			Vector3 tmpPos = aWorkPoint.visualPoint.position;
			tmpPos.z = aPath [0].PointPosition.z;
			workPointPath.PointPosition = tmpPos;
			aPath.Add (workPointPath);
		}

		/// <summary>
		/// Начать путь к указанному объекту.
		/// </summary>
		public virtual void StartRunToWorkObject(BaseObject objTowork) {
			// Drops any pending scheduled RunToHouse so it cannot override this new run.
			Schedule.RemoveAction (RunToHouse);

			animationRelatedObjects.Do(a => a.SetActive(false));
			target = objTowork;
			curPath = GetPathToObject(target);
			RunToWorkObject(OnWorkObjectReached);
		}

		/// <summary>
		/// The target and the queue manager are told the work is done before the reward is rebuilt,
		/// while currentAction still holds the finished action.
		/// </summary>
		protected virtual void OnWorkComplete() {
			if (target is BaseMapObject)
			{
				(target as BaseMapObject).WorkFinished(this, currentAction);
			}

			currReward.Clear ();
			ActionsQueueManager.I.WorkerFinishedWork (this, currentAction, target);

			// Reward rules: an obstacle created by an altar gives +1 of the matching resource; one
			// from another creator gives that creator's product reward; any other target gives the
			// action reward, except Act_Obj_Build, which gives none.
			if ((target is Obstacle) && ((target as Obstacle).creator != ObjectType.No) )
			{
				if ((target as Obstacle).creator == ObjectType.Obj_Altar)
				{
					if (target.ObjectType == ObjectType.Res_Food)
						currReward[ResourceType.Res_Food]++;
					else if (target.ObjectType == ObjectType.Res_Wood)
						currReward[ResourceType.Res_Wood]++;
					else if (target.ObjectType == ObjectType.Res_Gem)
						currReward[ResourceType.Res_Gem]++;
					else if (target.ObjectType == ObjectType.Res_Stone)
						currReward[ResourceType.Res_Stone]++;
				}
				else
				{
					currReward.AddResources (ObjectsDataManager.I.GetReward ((target as Obstacle).creator, ActionType.Act_Res_Product));
				}
			}
			else
			if (currentAction != ActionType.Act_Obj_Build)
			{
				currReward.AddResources (GameLogicManager.I.GetReward(currentAction, target));
			}

			// Only stone, food, wood and gem are scaled. Example: 3 food with multiplier 2 becomes
			// 6 food.
			if (target.RewardMultiplier > 1)
			{
				currReward.stone *= target.RewardMultiplier;
				currReward.food *= target.RewardMultiplier;
				currReward.wood *= target.RewardMultiplier;
                currReward.gem *= target.RewardMultiplier;
            }
                
            SetVisibleCharacterModel(true);
            currentAction = ActionType.Act_None;
			objectToWorkHaveAnimation = false;
			needToStopWork = false;
			RunToHouse();
			// Non-Worker units are explicitly kept busy until OnReturnedToHouse sets isFree back
			// to true.
			if (!(this is Worker))
			{
				isFree = false;
			}

			needToReturnHomeAfterWork = false;

		    
        }

		/// <summary>
		/// Uses the curPath the caller has already prepared; it does not compute a path itself.
		/// </summary>
		protected virtual void RunToWorkObject(Action callback) {
			isFree = false;

			if (unitType == ResourceType.Res_Humorist)
				AudioManager.I.PlaySound (AudioClipId.sound_dino_bos_topot);

			StartRunToObject(callback, curPath, target);
		}

		/// <summary>
		/// Начать путь до дома, как начали путь, что-то возникло - сразу пошли домой отчитываться. Не выполнять следующих действий
		/// </summary>
		protected virtual void RunToHouse()
		{
			// No path home starts while the unit is stunned.
			if (isStunned) {
				return;
			}
			// Going home also reserves a work point on the house and releases the previous one.
			curPath = GetPathToObject(objectHouse);
			StartRunToObject(OnReturnedToHouse, curPath, objectHouse);
		}

		protected virtual void OnReturnedToHouse()
		{
			isFree = true;
			// Units other than Wizard are hidden at home. A Wizard stays visible, idle and turned
			// to 180 degrees.
			if(!(this is Wizard))
				gameObject.SetActive (false);
			else {
				(this as Wizard).ico_res.gameObject.SetActive (false);
				PlayAnimation (ActionType.Act_None, "idle");
				modelTransfrom.localEulerAngles = new Vector3(0f,180f,0f);
			}
			// A Humorist is turned to 150 degrees and reactivated right after being hidden.
			if (this is Humorist) {
				modelTransfrom.localEulerAngles = new Vector3 (0f, 150f, 0f);
				gameObject.SetActive (true);
			}
				
			// The next path will start from the house's path point.
			objectPathPoint = objectHouse.ObjectPathPoint;
			objectHouse.HandleWorkerReturnedHome(this);
			// currReward is not cleared here. It is cleared at the start of the next
			// OnWorkComplete.
			if (currReward != null)
            {
                Player.I.AddResources(currReward, transform.position);

				// Any fireman reward de-initialises the House on every object tagged
				// RaptorStantion.
				if (currReward.fireman > 0) {
					GameObject[] raptorStations = GameObject.FindGameObjectsWithTag("RaptorStantion");

					if (raptorStations.Length != 0)
						for (int i = 0; i < raptorStations.Length; i++)
						{
							House house = raptorStations[i].GetComponent<House>();

							house.DeInit(false);
						}
				}
            }

            {
				if (unitReturnedHome_event != null)
					unitReturnedHome_event();
            } 

		}

		/// <summary>
		/// Работник прибыл на место работы. Здесь проверка на "объект работы - ресурс/движимый объект, строительство/улучшение"
		/// </summary>
		protected virtual void OnWorkObjectReached()
		{
			if (target is BaseMapObject)
			{
                // For these creature targets, the object is flipped when the work point sits at
                // local x >= 0, on the object's right side.
                if(target.IsRaptor || target.IsDinosaur || target.IsDinosaurBos || target.IsFatso) {
                    if (targetWorkPoint.visualPoint.localPosition.x >= 0f) {
                        Flip2DObj flip2DObj = targetWorkPoint.visualPoint.GetComponentInParent<Flip2DObj>();
                        if (flip2DObj != null) {
                            flip2DObj.FlipObject();
                        }
                    }
                }

                (target as BaseMapObject).WorkerArrived(this);
			}

			ActionsQueueManager.I.WorkerArrived(this, currentAction, target);

			if (objectToWorkHaveAnimation)
			{
				SetVisibleCharacterModel(false);
			}


			// Build work on a building place looks up the time of the object being built, not of
			// the place. A result of zero falls back to GameConsts, and removing a resource
			// obstacle uses the Res_Take time instead.
			float duration = ObjectsDataManager.I.GetActionTime ((target.ObjectType == ObjectType.Obj_BuildingPlace && currentAction == ActionType.Act_Obj_Build) ? (target as BuildingArea).objToBuild : target.ObjectType, currentAction);
			if (Mathf.Approximately (duration, 0)) {
				duration = GameConsts.GetActionTime (currentAction);
				if (currentAction == ActionType.Act_Obst_Remove && target.IsResource)	//--- длительность изьятия ресурса 
					duration = GameConsts.GetActionTime (ActionType.Act_Res_Take);
			}


			if(target.IsFire)
				AudioManager.I.PlaySound (AudioClipId.sound_fight_fire);

			if(target.IsArcheopteryx && unitType == ResourceType.Res_Wizard)
				AudioManager.I.PlaySound (AudioClipId.sound_archeopteryx);

			if(target.IsCrossbowPterodactel && unitType == ResourceType.Res_Wizard)
				AudioManager.I.PlaySound (AudioClipId.sound_pterodactel);

			if(target.IsRaptor)
				AudioManager.I.PlaySound (AudioClipId.sound_raptor);

			// Because && binds tighter than ||, every build or upgrade plays the sound, but a
			// removal plays it only when target.IsRemuve is true.
			if ((currentAction == ActionType.Act_Obj_Build ||
				currentAction == ActionType.Act_Obj_Upgrade) ||
				currentAction == ActionType.Act_Obst_Remove && target.IsRemuve)
				AudioManager.I.PlaySound (AudioClipId.sound_building);

			StartCoroutine(AnimateWork(duration, OnWorkComplete));
		}

		protected override void ResetAnimationRelatedObjects()
		{
			animationRelatedObjects.Do (a => a.SetActive (false));
		}

		/// <summary>
		/// Idles until every worker has arrived at a map-object target and any stun is over, then
		/// plays the action. With objectToWorkHaveAnimation set, work ends only when needToStopWork
		/// is set elsewhere. Otherwise it ends when scaled time reaches duration.
		/// </summary>
		protected virtual IEnumerator AnimateWork(float duration, Action callback)
		{
			// preworking animation
			PlayAnimation (ActionType.Act_None, "idle");

			if (target is BaseMapObject) {
				while (!(target as BaseMapObject).IsAllWorkersArrived) {
					yield return new WaitForFixedUpdate ();
				}
			}

			// pause while stunnned
			while (isStunned){
				yield return new WaitForEndOfFrame ();
			}

			PlayAnimation (currentAction);
			CallSoundAccordingToAction (currentAction);

			if (objectToWorkHaveAnimation)
			{
				float curDuration = 0;
				while(!needToStopWork)
				{
					while (isStunned){
						yield return new WaitForEndOfFrame ();
					}

					// Stun pauses the accumulation, and the panel timer shows duration minus
					// elapsed time.
					curDuration += AppTimer.I.gameDTime*BoostsManager.I.WorkSpeedCoeff;
					if (currWorkPanel != null)
					{
						currWorkPanel.UpdateTimer(TimeSpan.FromSeconds(duration - curDuration));
					}

					yield return new WaitForFixedUpdate();
				}
			}
			else
			{
				float curDuration = 0;
				while(curDuration < duration)
				{
					while (isStunned){
						yield return new WaitForEndOfFrame ();
					}
					
					// Example: with duration 10 and WorkSpeedCoeff 2, about 5 game seconds are
					// needed.
					curDuration += AppTimer.I.gameDTime * BoostsManager.I.WorkSpeedCoeff;
					if (currWorkPanel != null)
					{
						currWorkPanel.UpdateTimer(TimeSpan.FromSeconds(duration - curDuration));
					}

					yield return new WaitForEndOfFrame();
				}
			}

			if (callback != null)
				callback ();
		}

		/// <summary>
		/// Проигрывает звук работников по типу их работы.
		/// </summary>
		/// <param name="actType">Act type.</param>
		protected virtual void CallSoundAccordingToAction(ActionType actType) {

		}

		/// <summary>
		/// Вызывается при изменении timeScale в приложении
		/// </summary>
		/// <param name="timeScale">Значение timescale.</param>
		protected virtual void HandleGameTimeScaleChanged(float timeScale) {
			// On pause, saves the layer-0 state and its normalized time and plays idle. On resume,
			// restores that state once and clears it, so later non-zero changes do not replay it.
			if (animator == null) {
				return;
			}

			if (Mathf.Approximately(timeScale, 0)) {
				prevAnimNameHash = animator.GetCurrentAnimatorStateInfo(0).fullPathHash;
				prevAnimTime = animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
				animator.Play("idle");
			} else {
				if (prevAnimNameHash != -1) {
					animator.Play(prevAnimNameHash, 0, prevAnimTime);
					prevAnimNameHash = -1;
					prevAnimTime = 0;
				}
			}
		}

		/// <summary>
		/// Must run before DoStun, which replays the animationBeforeStun recorded here and clears
		/// isStunned.
		/// </summary>
		public virtual void StopBeforeStun()
		{
			isRunPaused = true;
			isStunned = true;
			Schedule.RemoveAction (RunToHouse);
			animationBeforeStun = animator.GetCurrentAnimatorStateInfo(0).fullPathHash;
			animator.Play ("idle");
		}

		/// <summary>
		/// Worker units play Stun and Wizard units play idle; other types keep the idle set by
		/// StopBeforeStun. After a scheduled delay of 5, the stun effect is hidden, movement
		/// resumes and the earlier animation is restored.
		/// </summary>
		public virtual void DoStun()
		{
			if (unitType == ResourceType.Res_Worker)
				animator.Play ("Stun");
			else
			if (unitType == ResourceType.Res_Wizard)
				animator.Play ("idle");
			effect_stun.SetActive (true);
			Schedule.Action (() => {
				isStunned = false;
				effect_stun.SetActive (false);
				isRunPaused = false;
				animator.Play(animationBeforeStun);
				if(isFree && curRunCoroutine == null)
					RunToHouse();
			}, 5, true);
		}
	}
}
