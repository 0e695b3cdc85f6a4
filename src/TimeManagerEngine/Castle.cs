using UnityEngine;

namespace TimeManagerEngine
{
	public class Castle : BaseBuilding
	{
		[HideInInspector]
		public bool isRestore;
	}
}
