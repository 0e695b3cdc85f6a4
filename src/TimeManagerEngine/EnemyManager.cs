using System.Collections.Generic;
using DDay;

namespace TimeManagerEngine
{
	public class EnemyManager : wqLocalSingletonBehaviour<EnemyManager>
	{
		[System.Serializable]
		public class EnemyPathPoint
		{
			public PathPoint point;
			public float delay;
			public bool isOneShot;
		}

		[System.Serializable]
		public class EnemyPath
		{
			public List<EnemyPathPoint> points = new List<EnemyPathPoint>();
		}

		[System.Serializable]
		public class EnemyInfo
		{
			public ObjectType type;
			public EnemyPath path = new EnemyPath();
		}

		public event System.Action gremlinAchievement;

		/// <summary>
		/// The level's enemies; each is spawned when its time comes.
		/// </summary>
		List<EnemyInfo> enemies = new List<EnemyInfo>();

		/// <summary>
		/// The game time at which each enemy not on the map comes out: the delay of its first point after the level's
		/// start, and again after it has gone back there.
		/// </summary>
		Dictionary<EnemyInfo, float> spawnTimes = new Dictionary<EnemyInfo, float>();

		/// <summary>
		/// The enemies already taken from the pool once: their Start has run.
		/// </summary>
		List<BaseMoveableObject> started = new List<BaseMoveableObject>();

		float time;

		public void LoadData(List<LDEnemyInfo> enemies)
		{
			foreach (LDEnemyInfo e in enemies)
			{
				EnemyInfo info = new EnemyInfo { type = e.type };
				foreach (LDEnemyPathPoint p in e.path)
					info.path.points.Add(new EnemyPathPoint { point = PathGraph.I.GetPoint(p.point), delay = p.delay, isOneShot = p.isOneShot });
				this.enemies.Add(info);
				spawnTimes[info] = info.path.points[0].delay;
			}
		}

		public void ClearAll()
		{
			enemies.Clear();
			spawnTimes.Clear();
			started.Clear();
			time = 0f;
			DDObjectsPool.Clear();
		}

		void Update()
		{
			time += AppTimer.I.gameDTime;
			foreach (EnemyInfo info in enemies)
			{
				float spawnTime;
				if (spawnTimes.TryGetValue(info, out spawnTime) && spawnTime <= time)
				{
					spawnTimes.Remove(info);
					Spawn(info);
				}
			}
		}

		/// <summary>
		/// Takes the enemy from the pool and sends it along its path from the first point.
		/// </summary>
		void Spawn(EnemyInfo info)
		{
			if (GameConsts.IsClaw(info.type))
			{
				DDClaw claw = DDObjectsPool.GetClaw().GetComponent<DDClaw>();
				claw.info = info;
				claw.ObjectPathPoint = info.path.points[0].point;
				if (started.Contains(claw))
				{
					claw.CopyStart();
					return;
				}
				claw.Init(info.type);
				started.Add(claw);
			}
			else
			{
				Gremlin gremlin = DDObjectsPool.GetGremlin().GetComponent<Gremlin>();
				gremlin.info = info;
				if (!started.Contains(gremlin))
				{
					gremlin.Init(info.type);
					started.Add(gremlin);
				}
				gremlin.Run();
			}
		}

		/// <summary>
		/// An enemy driven away by a fireman is gone for good; one that went back to its first point comes out again in time.
		/// </summary>
		public void HandleEnemyDestroyed(BaseMoveableObject enemy, bool killed)
		{
			if (killed)
			{
				if (enemy is Gremlin)
				{
					TaskManager.I.IncreaseTask(TaskType.remove_lizard, 1);
					if (gremlinAchievement != null)
						gremlinAchievement();
				}
				return;
			}
			EnemyInfo info = enemy is DDClaw ? (enemy as DDClaw).info : (enemy as Gremlin).info;
			spawnTimes[info] = time + info.path.points[0].delay;
		}
	}
}
