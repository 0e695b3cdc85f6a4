using UnityEngine;

namespace TimeManagerEngine
{
	public class Cableway : BaseBuilding
	{
		[HideInInspector]
		public bool isRestore;
	}
}
