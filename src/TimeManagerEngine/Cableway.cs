using UnityEngine;

namespace TimeManagerEngine
{
	public class Cableway : BaseBuilding
	{
		[HideInInspector]
		public bool isRestore;

		/// <summary>
		/// Restored, it carries the workers: its way is no longer blocked.
		/// </summary>
		public void Restore()
		{
			isRestore = true;
			spriteObject.SetSprite(objectsAtlas, spriteObject.CurrentSprite.name + "_restored");
			spriteObject.ForceCreateCollider();
		}
	}
}
