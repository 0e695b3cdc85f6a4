using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TimeManagerEngine
{
	public class PathGraph : wqLocalSingletonBehaviour<PathGraph>
	{
		Dictionary<int, PathPoint> points = new Dictionary<int, PathPoint>();
		Dictionary<PathPoint, List<PathPoint>> joints = new Dictionary<PathPoint, List<PathPoint>>();

		public void LoadData(List<LDPathPoint> points, List<LDPathJoint> joints)
		{
			foreach (LDPathPoint p in points)
			{
				PathPoint point = new PathPoint { PointID = p.id, PointPosition = new Vector3(p.x, p.y, p.z) };
				this.points.Add(p.id, point);
				this.joints.Add(point, new List<PathPoint>());
			}
			foreach (LDPathJoint j in joints)
			{
				this.joints[this.points[j.from]].Add(this.points[j.to]);
				this.joints[this.points[j.to]].Add(this.points[j.from]);
			}
		}

		public void ClearAll()
		{
			points.Clear();
			joints.Clear();
		}

		public PathPoint GetPoint(int id)
		{
			return points[id];
		}

		/// <summary>
		/// The shortest way from one point to another; obstacle points between them close the way unless
		/// throughObstacles. An empty path (length PNT_NO_WAY) when there is no way.
		/// </summary>
		public PathInfo CalculatePath(PathPoint from, PathPoint to, bool throughObstacles = false)
		{
			var distance = new Dictionary<PathPoint, float> { { from, 0f } };
			var previous = new Dictionary<PathPoint, PathPoint>();
			var open = new List<PathPoint> { from };
			while (open.Count > 0)
			{
				PathPoint current = open.OrderBy(p => distance[p]).First();
				open.Remove(current);
				if (current == to)
					break;
				if (current != from && !throughObstacles && current.IsObstaclePoint)
					continue;
				foreach (PathPoint next in joints[current])
				{
					float d = distance[current] + Vector3.Distance(current.PointPosition, next.PointPosition);
					if (distance.ContainsKey(next) && distance[next] <= d)
						continue;
					distance[next] = d;
					previous[next] = current;
					if (!open.Contains(next))
						open.Add(next);
				}
			}
			PathInfo path = new PathInfo();
			if (!distance.ContainsKey(to))
				return path;
			// A path always starts at its start point and ends at its end point, both even when they are one.
			path.Add(to);
			for (PathPoint p = to; p != from; p = previous[p])
				path.Insert(0, previous[p]);
			if (from == to)
				path.Insert(0, from);
			return path;
		}
	}
}
