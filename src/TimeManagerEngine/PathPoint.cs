using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TimeManagerEngine
{
	public class PathPoint
	{
		public int PointID { get; set; }

		public Vector3 PointPosition { get; set; }

		public List<BaseObject> PointObjects { get; } = new List<BaseObject>();

		// What stands on the point and must be cleared before a worker goes through (as PathesHighlighter shows it).
		public bool IsObstaclePoint
		{
			get
			{
				return PointObjects.Any((a) => a.IsObstacle || a.IsResource || a.IsObst_Bees || (a is Portal && !(a as Portal).isActivated) || (a is Cableway && !(a as Cableway).isRestore));
			}
		}
	}
}
