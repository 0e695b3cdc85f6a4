using UnityEngine;

namespace TimeManagerEngine
{
	public class Beehives : BaseBuilding
	{
		[HideInInspector]
		public bool isRestore;

		/// <summary>
		/// The wild bees on its way settle in the restored hives and leave the way.
		/// </summary>
		public void Restore()
		{
			isRestore = true;
			spriteObject.SetSprite(objectsAtlas, spriteObject.CurrentSprite.name + "_restored");
			spriteObject.ForceCreateCollider();
			BaseObject bees = objectPathPoint.PointObjects.Find(o => o.IsObst_Bees);
			if (bees != null)
				bees.DeInit(true);
		}
	}
}
