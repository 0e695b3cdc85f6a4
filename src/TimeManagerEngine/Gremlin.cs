using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
	/// <summary>
	/// The lizard: comes out at the first point of its path, runs the path back and forth waiting at each point and
	/// after two passes goes back to the first point. It stuns the units it meets; a fireman sent to it drives it away.
	/// </summary>
	public class Gremlin : BaseMoveableObject
	{
		const int kPassCount = 1;

		/// <summary>
		/// The game seconds a unit stands still before the lizard's blow stuns it.
		/// </summary>
		const float kAttackTime = 1f;

		public EnemyManager.EnemyInfo info;

		List<EnemyManager.EnemyPathPoint> pathPoints;
		int curPathPointInd;
		int pathDeltaInd;
		int passCount;
		bool isWaitingForFireman;

		/// <summary>
		/// Game seconds left before it can stun again.
		/// </summary>
		float stunCooldown;

		void OnEnable()
		{
			uiItem.OnClick += HandleOnClick;
		}

		void OnDisable()
		{
			uiItem.OnClick -= HandleOnClick;
		}

		void HandleOnClick()
		{
			GameLogicManager.I.SelectObject(this);
		}

		void Update()
		{
			stunCooldown -= AppTimer.I.gameDTime;
		}

		/// <summary>
		/// Comes out at the first point of its path and runs it.
		/// </summary>
		public void Run()
		{
			pathPoints = new List<EnemyManager.EnemyPathPoint>(info.path.points);
			curPathPointInd = 0;
			pathDeltaInd = 1;
			passCount = 0;
			isWaitingForFireman = false;
			stunCooldown = 0f;
			uiItem.GetComponent<Collider>().enabled = true;
			GetComponent<Collider2D>().enabled = true;
			Vector3 pos = pathPoints[0].point.PointPosition;
			pos.z = WorkersLayer.z;
			SetPosition(pos);
			objectPathPoint = pathPoints[0].point;
			StartCoroutine(RunPath());
		}

		IEnumerator RunPath()
		{
			while (true)
			{
				for (float time = 0f; time < pathPoints[curPathPointInd].delay; time += AppTimer.I.gameDTime)
					yield return null;
				if (pathPoints[curPathPointInd].isOneShot)
					pathPoints.RemoveAt(curPathPointInd);
				else
					curPathPointInd += pathDeltaInd;
				if (curPathPointInd == pathPoints.Count || curPathPointInd == -1)
				{
					pathDeltaInd *= -1;
					curPathPointInd += pathDeltaInd * 2;
					passCount++;
					if (passCount > kPassCount)
					{
						yield return RunToObject(null, GetPathToPoint(info.path.points[0].point), null);
						DeInit(true, 0.1f);
						yield break;
					}
				}
				yield return RunToObject(null, GetPathToPoint(pathPoints[curPathPointInd].point), null);
			}
		}

		void OnTriggerEnter2D(Collider2D other)
		{
			Unit unit = other.gameObject.GetComponentInParent<Unit>();
			if (unit == null || unit.isStunned || stunCooldown > 0f)
				return;
			stunCooldown = ObjectsDataManager.I.GetStunCooldownTime();
			LookAt(unit.transform.position);
			PlayAnimation(ActionType.Act_None, "attack");
			unit.StopBeforeStun();
			Schedule.Action(unit.DoStun, kAttackTime);
		}

		/// <summary>
		/// A fireman is sent: it stops where it is and stuns no more.
		/// </summary>
		public void PrepareForFireman()
		{
			isWaitingForFireman = true;
			Disable();
			GetComponent<Collider2D>().enabled = false;
			PlayAnimation(ActionType.Act_None, "idle");
		}

		public void FiremanReached(Fireman fireman)
		{
			uiItem.GetComponent<Collider>().enabled = false;
			PlayAnimation(ActionType.Act_None, "damage");
			LookAt(fireman.transform.position);
			fireman.LookAt(transform.position);
		}

		/// <summary>
		/// Driven away: runs back to the first point of its path and leaves the map.
		/// </summary>
		public void RunToDie()
		{
			StartRunToObject(delegate
			{
				DeInit(true, 0.1f);
			}, GetPathToPoint(info.path.points[0].point), null);
		}

		public override bool DeInit(bool destroy, float destroyDelay)
		{
			bool res = base.DeInit(destroy, destroyDelay);
			EnemyManager.I.HandleEnemyDestroyed(this, isWaitingForFireman);
			return res;
		}
	}
}
