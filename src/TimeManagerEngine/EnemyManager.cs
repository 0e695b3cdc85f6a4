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
			public EnemyPath path = new EnemyPath();
		}

		public event System.Action gremlinAchievement;

		public void LoadData(List<LDEnemyInfo> enemies)
		{
		}

		public void ClearAll()
		{
		}

		public void HandleEnemyDestroyed(BaseMoveableObject enemy, bool killed)
		{
		}
	}
}
