/*
 * Garden plot that moves through bed, sprout and tree states; SetState picks the sprite for each
 * state and rebuilds the collider, and Init starts from bed.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class GardenTree : BaseMapObject
	{
		public enum State
		{
			bed,
			sprout,
			tree
		}

		public State state;

		public int treeNum;

		public GameObject bed;

		public override void Init(ObjectType objType)
		{
			base.Init(objType);
			SetState(State.bed);
		}

		public void SetState(State newState)
		{
			state = newState;
            // The bed child object is hidden in the bed state and shown for sprout and tree.
            bed.gameObject.SetActive(state != State.bed);
			if (state == State.bed)
			{
				spriteObject.SetSprite(objectsAtlas, "garden_bed_1");
			}
			else if (state == State.sprout)
			{
				spriteObject.SetSprite(objectsAtlas, "garden_sprout");
			}
			else if (state == State.tree)
			{
				// treeNum picks the tree variant, e.g. 2 gives "garden_tress_2", so it must be set
				// before switching to tree.
				spriteObject.SetSprite(objectsAtlas, "garden_tress_" + treeNum);
			}
			spriteObject.ForceCreateCollider();
		}
	}
}
