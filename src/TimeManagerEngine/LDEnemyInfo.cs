using System.Collections.Generic;

namespace TimeManagerEngine
{
	public class LDEnemyInfo
	{
		public ObjectType type;
		public List<LDEnemyPathPoint> path = new List<LDEnemyPathPoint>();
	}

	// A path point (by id) of an enemy's route, the seconds it waits there, and whether it is passed only once.
	public class LDEnemyPathPoint
	{
		public int point;
		public float delay;
		public bool isOneShot;
	}
}
