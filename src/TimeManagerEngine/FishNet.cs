/*
 * Fishing net that starts with the broken sprite and switches to the intact one on Restore,
 * rebuilding the collider after each sprite change.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class FishNet : BaseBuilding
	{
		[HideInInspector]
		public bool isRestore;

		public override void Init(ObjectType objType)
		{
			base.Init(objType);
			spriteObject.SetSprite(objectsAtlas, "fish_net_broken");
			spriteObject.ForceCreateCollider();
		}

		public void Restore()
		{
			spriteObject.SetSprite(objectsAtlas, "fish_net");
			spriteObject.ForceCreateCollider();
			isRestore = true;
		}
	}
}
