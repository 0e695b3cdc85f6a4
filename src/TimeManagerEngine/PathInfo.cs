using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
	public static class PathPointToFind
	{
		// The length of a path that found no way: it holds no points.
		public const float PNT_NO_WAY = -1f;
	}

	public class PathInfo : List<PathPoint>
	{
		// Distance between two neighbouring hexes of the map.
		public const float HEX_SIZE = 50f;

		public PathInfo()
		{
		}

		public PathInfo(PathInfo other) : base(other)
		{
		}

		public float length
		{
			get
			{
				if (Count == 0)
				{
					return PathPointToFind.PNT_NO_WAY;
				}
				float result = 0f;
				for (int i = 1; i < Count; i++)
				{
					result += Vector3.Distance(this[i - 1].PointPosition, this[i].PointPosition);
				}
				return result;
			}
		}

		// The last point holds the object the path leads to, so it does not block the way.
		public bool ContainsObstacle
		{
			get
			{
				for (int i = 0; i < Count - 1; i++)
				{
					if (this[i].IsObstaclePoint)
					{
						return true;
					}
				}
				return false;
			}
		}
	}
}
