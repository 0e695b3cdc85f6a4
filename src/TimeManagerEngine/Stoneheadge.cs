using UnityEngine;

namespace TimeManagerEngine
{
	public class Stoneheadge : BaseBuilding
	{
		[HideInInspector]
		public bool isRestore;
	}
}
