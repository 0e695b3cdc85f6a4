using UnityEngine;

namespace TimeManagerEngine
{
	public class Statue : BaseBuilding
	{
		[HideInInspector]
		public bool isRestore;
	}
}
