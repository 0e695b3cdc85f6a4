/*
 * Drives an enemy along a copy of its configured path. Start, or CopyStart on a re-armed object,
 * places the enemy on the first point at the workers' z layer and begins RunToNextPoint. That
 * coroutine waits out the point's delay and any pause, then starts a run leg whose callback
 * restarts it for the next leg. Attacks and a fireman's arrival pause or halt this chain through
 * isRunPaused and isWaitingForFireman. After one out-and-back pass the enemy runs to the first
 * point and deinitialises itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace DDay
{
	public class DDClaw : TimeManagerEngine.BaseMoveableObject
	{
		const string kRunAnimationName = "run";
		const string kIdleAnimationName = "idle";
		const string kAttackName = "attack";
		const string kTakeDamageAnimationName = "damage";
		const string kReturnToSpawnAnimationName = "run";
		/// <summary>
		/// The pass counter must exceed this value, so with 1 the enemy reverses at the far end of
		/// the path and leaves for spawn when it gets back to the near end.
		/// </summary>
		const int kPassCount = 1;

		public TimeManagerEngine.EnemyManager.EnemyInfo info;
		public DDClawCollider aCollider;
        public int curPathPointInd;
        List<TimeManagerEngine.EnemyManager.EnemyPathPoint> pathPoints;
        int m_CurrentPassCount;
        int pathDeltaInd = 1;
		AudioSource m_GremlinAudio;
		IEnumerator coroutine_RunToNextPoint;
		bool isWaitingForFireman;
		protected int prevAnimNameHash = -1;
		protected float prevAnimTime;

		TimeManagerEngine.Worker targetWorker;

		protected override void Start() 
		{
			m_GremlinAudio = GetComponent<AudioSource>();
			HandleOnSoundsVolumeChanged();
			base.Start ();

            pathPoints =new List<TimeManagerEngine.EnemyManager.EnemyPathPoint>( info.path.points);
            curPathPointInd = 0;
            UnityEngine.Vector3 pos = pathPoints[0].point.PointPosition;
            pos.z = TimeManagerEngine.BaseMoveableObject.WorkersLayer.z;
            SetPosition(pos);
            RestartRunToNextPoint();
            TimeManagerEngine.wqGlobalSingletonBehaviour<TimeManagerEngine.AppTimer>.I.event_GameTimeScaleChanged += HandleGameTimeScaleChanged;
			fakeWorkPoint.visualPoint.parent = modelTransfrom;
			fakeWorkPoint.visualPoint.localPosition = new Vector3(0f, 0f, 80f);
		}

		/// <summary>
		/// Restores the collider and UI item that RunToDie and FiremanReached disable, and clears
		/// both pause flags. It then repeats Start's setup, and Disable later removes the
		/// time-scale subscription it adds.
		/// </summary>
		public void CopyStart() 
		{
			m_GremlinAudio = GetComponent<AudioSource>();
			aCollider.gameObject.SetActive(true);
			uiItem.gameObject.SetActive(true);
			uiItem.GetComponent<Collider>().enabled = true;

			isWaitingForFireman = false;
			isRunPaused = false;

			HandleOnSoundsVolumeChanged();
			base.Start ();

			pathPoints = new List<TimeManagerEngine.EnemyManager.EnemyPathPoint>(info.path.points);
			curPathPointInd = 0;
			UnityEngine.Vector3 pos = pathPoints[0].point.PointPosition;
			pos.z = TimeManagerEngine.BaseMoveableObject.WorkersLayer.z;
			SetPosition(pos);
			RestartRunToNextPoint();
			TimeManagerEngine.wqGlobalSingletonBehaviour<TimeManagerEngine.AppTimer>.I.event_GameTimeScaleChanged += HandleGameTimeScaleChanged;
			fakeWorkPoint.visualPoint.parent = modelTransfrom;
			fakeWorkPoint.visualPoint.localPosition = new Vector3(0f, 0f, 80f);
		}

		void OnEnable()
		{
			uiItem.OnClick += HandleOnClick;
			TimeManagerEngine.Player.I.event_sound_volume_changed += HandleOnSoundsVolumeChanged;
		}

		void OnDisable()
		{
			uiItem.OnClick -= HandleOnClick;
			TimeManagerEngine.Player.I.event_sound_volume_changed -= HandleOnSoundsVolumeChanged;
		}

		void OnDestroy()
		{
			if (TimeManagerEngine.wqLocalSingletonBehaviour<TimeManagerEngine.ActionsQueueManager>.Inited)
				TimeManagerEngine.wqLocalSingletonBehaviour<TimeManagerEngine.ActionsQueueManager>.I.RemoveAction(TimeManagerEngine.ActionType.Act_Obj_Demolish, this);
			TimeManagerEngine.wqGlobalSingletonBehaviour<TimeManagerEngine.AppTimer>.I.event_GameTimeScaleChanged -= HandleGameTimeScaleChanged;
		}

		public void HandleOnSoundsVolumeChanged()
		{
			// SoundVolume is divided by 100, so a value of 75 sets the AudioSource volume to 0.75.
			m_GremlinAudio.volume = TimeManagerEngine.Player.I.SoundVolume / 100f;
		}

		void HandleOnClick()
		{
			TimeManagerEngine.wqLocalSingletonBehaviour<TimeManagerEngine.GameLogicManager>.I.SelectObject(this);
		}

		protected override void OnPathPointChanged()
		{
			base.OnPathPointChanged();
		}

		/// <summary>
		/// Stops any running copy first, so only one RunToNextPoint coroutine moves the object.
		/// </summary>
		void RestartRunToNextPoint()
		{
			if ( isWaitingForFireman ) {
				return;
			}
			if (coroutine_RunToNextPoint!=null)
				StopCoroutine(coroutine_RunToNextPoint);
			
			coroutine_RunToNextPoint = RunToNextPoint();
			StartCoroutine(coroutine_RunToNextPoint);
		}

		IEnumerator RunToNextPoint()
		{
			// A path with a single point has nowhere to go, so the run animation plays in place
			// and no leg starts.
			if (pathPoints.Count == 1)
			{
				PlayAnimation (TimeManagerEngine.ActionType.Act_None, kRunAnimationName);
				yield break;
			}

			if (pathPoints[curPathPointInd].delay != 0)
			{
				PlayAnimation (TimeManagerEngine.ActionType.Act_None, kRunAnimationName);
				yield return new WaitForSeconds(pathPoints[curPathPointInd].delay);
			}			

			// Attack and the two fireman methods set isRunPaused, and StopAttack and the spawn
			// runs clear it. The check after the loop catches a fireman who arrived during the
			// waits.
			while (isRunPaused)
				yield return new WaitForFixedUpdate();

			if ( isWaitingForFireman ) {
				yield break;
			}

			// направление движения (туда или обратно)
			var curPoint = pathPoints[curPathPointInd].point;
			
			// Removing a one-shot point from the copy slides the next point into the same index,
			// and info.path stays intact.
			if (pathPoints[curPathPointInd].isOneShot)
			{
				pathPoints.RemoveAt(curPathPointInd);
			}
			else
			{
				curPathPointInd += pathDeltaInd;
			}

			// When the last point equals the first, the index wraps to 1 instead of reversing. For
			// example, A,B,C,A goes from A on to B, and the pass count does not grow.
			if (curPathPointInd == pathPoints.Count && pathPoints[pathPoints.Count-1].point == pathPoints[0].point)
			{
				curPathPointInd = 1;
			}

			// Running off either end flips the direction and steps back two. For A,B,C the index
			// goes from 3 to 1, and this first turn sets the pass count to 1. Reaching -1 makes
			// the count 2, so the walk is A→B→C→B→A and then the run to spawn.
			if (curPathPointInd == pathPoints.Count && pathDeltaInd == 1 || curPathPointInd == -1 && pathDeltaInd == -1)
			{
				pathDeltaInd *= -1;
				curPathPointInd += pathDeltaInd*2;

				m_CurrentPassCount++;

				// если дракончик собрался вернуться к точке спавна
				if (m_CurrentPassCount > kPassCount)
				{
					if (coroutine_RunToNextPoint!=null)
						StopCoroutine(coroutine_RunToNextPoint);
                    RunToSpawnPoint();
					yield break;
				}
			}
			var nextPoint = pathPoints[curPathPointInd].point;

			ObjectPathPoint = curPoint;
			curPath = GetPathToPoint(nextPoint);
			StartRunToObject(RestartRunToNextPoint, curPath, null);
		}

		/// <summary>
		/// Blocks further legs, stops the coroutine and removes the attack collider, so the enemy
		/// stands idle. It also sends home any worker it was attacking.
		/// </summary>
		public void PrepareForFireman() {

			// дракончик вернется к этой точке, но уже будет стоять (задержка анимации)
			isWaitingForFireman = true;

			if (coroutine_RunToNextPoint!=null)
				StopCoroutine(coroutine_RunToNextPoint);
			aCollider.gameObject.SetActive ( false );

			PlayAnimation ( TimeManagerEngine.ActionType.Act_None, kIdleAnimationName );

			isRunPaused = true;
			if ( targetWorker != null ) {
				targetWorker.GoHome ();
			}
		}

		/// <summary>
		/// вызывается пожарником
		/// </summary>
		public void FiremanReached (TimeManagerEngine.Fireman fireman) 
		{
			// Unlike PrepareForFireman, this also disables the click collider, notifies the
			// fireman and turns the enemy to face it.
			isWaitingForFireman = true;

			if (coroutine_RunToNextPoint!=null)
				StopCoroutine(coroutine_RunToNextPoint);

			isRunPaused = true;
			PlayAnimation ( TimeManagerEngine.ActionType.Act_None, kTakeDamageAnimationName );

			// пожар
			fireman.OnClawReached (this);

			// отключаем коллайдеры
			aCollider.gameObject.SetActive(false);
			uiItem.GetComponent<Collider>().enabled=false;

			// разворачиваемся лицом к пожарнику
			LookAt ( fireman.transform.position );
		}

		/// <summary>
		/// перемещение до точки спавна
		/// </summary>
		public void RunToSpawnPoint() {
			// The target is info.path's first point rather than the copy, whose one-shot points
			// may have been removed. On arrival the enemy deinitialises with destruction.
			isRunPaused = false;

			curPath = GetPathToPoint (info.path.points[0].point);

			StartRunToObject(delegate {
				DeInit(true, 0.1f);
			}, curPath, null);
			animator.Play (kReturnToSpawnAnimationName);

		}
		/// <summary>
		/// перемещение до точки спавна
		/// </summary>
		public void RunToDie() {
			// Same return as RunToSpawnPoint, but the attack collider and UI item are hidden
			// before the enemy sets off.
			isRunPaused = false;

			aCollider.gameObject.SetActive(false);
			uiItem.gameObject.SetActive(false);

			curPath = GetPathToPoint (info.path.points[0].point);
			
			StartRunToObject(delegate {
				DeInit(true, 0.1f);
			}, curPath, null);
			animator.Play (kReturnToSpawnAnimationName);

		}

		/// <summary>
		/// A zero time scale saves the current layer-0 state hash and normalized time, then shows
		/// idle. A nonzero scale replays the saved state from that time. A hash of -1 means nothing
		/// was saved, so a repeated resume does nothing.
		/// </summary>
		void HandleGameTimeScaleChanged(float timeScale)
		{
			if ( animator == null ) {
				return;
			}
			
			if ( Mathf.Approximately ( timeScale, 0f ) ) {
				
				prevAnimNameHash = animator.GetCurrentAnimatorStateInfo(0).fullPathHash;
				prevAnimTime = animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
				
				animator.Play ( kIdleAnimationName );
			}
			else {
				if ( prevAnimNameHash != -1 ) {
					animator.Play ( prevAnimNameHash, 0, prevAnimTime );
					prevAnimNameHash = -1;
					prevAnimTime = 0f;
				}
			}
		}


        /// <summary>
        /// Passing isWaitingForFireman lets EnemyManager tell whether the removal followed a
        /// fireman's arrival.
        /// </summary>
        public override bool DeInit(bool destroy, float destroyDelay)
        {
            bool res = base.DeInit(destroy, destroyDelay);
            TimeManagerEngine.wqLocalSingletonBehaviour<TimeManagerEngine.EnemyManager>.I.HandleEnemyDestroyed(this, isWaitingForFireman);
            return res;
        }

		/// <summary>
		/// Resets the pass count, direction and target so a reused instance starts fresh, and drops
		/// the time-scale subscription.
		/// </summary>
		public override void Disable()
		{
			base.Disable();
			m_CurrentPassCount = 0;
			pathDeltaInd = 1;
			targetWorker = null;
			TimeManagerEngine.wqGlobalSingletonBehaviour<TimeManagerEngine.AppTimer>.I.event_GameTimeScaleChanged -= HandleGameTimeScaleChanged;
		}

        /// <summary>
        /// Pauses through isRunPaused instead of stopping the coroutine. StopAttack, reached
        /// through DDClawAnimationEvents, clears the pause and sends the stored worker home.
        /// </summary>
        public void Attack(TimeManagerEngine.Worker worker)
		{
			aCollider.gameObject.SetActive(false);
			isRunPaused = true;
			PlayAnimation ( TimeManagerEngine.ActionType.Act_None, kAttackName );
			targetWorker = worker;
			worker.Attack ();
		}

		public void StopAttack()
		{
			isRunPaused = false;
			aCollider.gameObject.SetActive(true);
			PlayAnimation ( TimeManagerEngine.ActionType.Act_None, kRunAnimationName );
			targetWorker.GoHome ();
			targetWorker = null;
		}

	}
}
