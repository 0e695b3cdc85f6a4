using UnityEngine;

namespace TimeManagerEngine
{
	public class Wharf : BaseBuilding
	{
		[HideInInspector]
		public bool isRestore;
	}
}
