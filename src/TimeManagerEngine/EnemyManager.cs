using System.Collections.Generic;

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

		public void LoadData(List<LDEnemyInfo> enemies)
		{
			foreach (LDEnemyInfo e in enemies)
			{
				EnemyInfo info = new EnemyInfo { type = e.type };
				foreach (LDEnemyPathPoint p in e.path)
					info.path.points.Add(new EnemyPathPoint { point = PathGraph.I.GetPoint(p.point), delay = p.delay, isOneShot = p.isOneShot });
				this.enemies.Add(info);
			}
		}

		public void ClearAll()
		{
			enemies.Clear();
		}

		public void HandleEnemyDestroyed(BaseMoveableObject enemy, bool killed)
		{
		}
	}
}
