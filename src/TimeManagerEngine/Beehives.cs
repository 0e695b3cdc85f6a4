using UnityEngine;

namespace TimeManagerEngine
{
	public class Beehives : BaseBuilding
	{
		[HideInInspector]
		public bool isRestore;
	}
}
