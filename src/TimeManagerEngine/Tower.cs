using UnityEngine;

namespace TimeManagerEngine
{
	public class Tower : BaseBuilding
	{
		[HideInInspector]
		public bool isRestore;
	}
}
