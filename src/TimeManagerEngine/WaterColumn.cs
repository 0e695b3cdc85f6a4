using System.Collections.Generic;
using System.Linq;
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

		/// <summary>
		/// Where the workers wait for their turn at the water, the first nearest to it.
		/// </summary>
		public WorkPoint[] queuePoints;

		public GameObject bucket;

		public override void Init(ObjectType objType)
		{
			base.Init(objType);
			isDestroyed = (additionalInfo_1 == 1);
		}

		/// <summary>
		/// The first place in the queue that no worker holds; the last one when all are held.
		/// </summary>
		public WorkPoint GetFreeQueuePoint()
		{
			return queuePoints.FirstOrDefault(p => p.CurrentWorker == null) ?? queuePoints[queuePoints.Length - 1];
		}

		public void Restore()
		{
			isDestroyed = false;
			additionalInfo_1 = 0;
			spriteObject.SetSprite(objectsAtlas, GetSpriteName(ObjectType, additionalInfo_1, additionalInfo_2));
			spriteObject.ForceCreateCollider();
		}
	}
}
