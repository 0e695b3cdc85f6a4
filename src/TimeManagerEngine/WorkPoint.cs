/*
 * A spot with its position, and the unit holding it, null while free.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	[System.Serializable]
	public class WorkPoint
	{
		public Transform visualPoint;
		public Unit CurrentWorker;
	}
}
