/*
 * Restoring switches the wharf to its current sprite's _restored variant and rebuilds the
 * collider.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class Wharf : BaseBuilding
	{
		[HideInInspector]
		public bool isRestore;

		public void Restore()
		{
			isRestore = true;
			spriteObject.SetSprite(objectsAtlas, spriteObject.CurrentSprite.name + "_restored");
			spriteObject.ForceCreateCollider();
		}
	}
}
