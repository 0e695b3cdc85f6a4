using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
	public class WaterColumn : BaseMapObject
	{
		[HideInInspector]
		public bool isDestroyed;

		[HideInInspector]
		public List<Worker> queueWorker = new List<Worker>();

		public WorkPoint waterPoint;

		public GameObject bucket;

		public WorkPoint GetFreeQueuePoint()
		{
			return null;
		}
	}
}
