using UnityEngine;

namespace TimeManagerEngine
{
	public class Altar : BaseMapObject
	{
		[HideInInspector]
		public bool isRestored;
	}
}
