/*
 * Restoring marks the tree, swaps to the sprite named without "_burnen", then rebuilds its
 * collider.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class DeadTree : BaseMapObject
	{
		[HideInInspector]
		public bool isRestored;

		public void Restore()
		{
			isRestored = true;
			spriteObject.SetSprite(objectsAtlas, spriteObject.CurrentSprite.name.Replace("_burnen", string.Empty));
			spriteObject.ForceCreateCollider();
		}
	}
}
