using UnityEngine;

namespace TimeManagerEngine
{
	public class Altar : BaseMapObject
	{
		[HideInInspector]
		public bool isRestored;

		/// <summary>
		/// The gift the restored altar has made and no worker has taken yet.
		/// </summary>
		private Obstacle product;

		private int productsMade;

		public void Restore()
		{
			isRestored = true;
			spriteObject.SetSprite(objectsAtlas, spriteObject.CurrentSprite.name + "_restored");
			spriteObject.ForceCreateCollider();
		}

		protected override void Update()
		{
			base.Update();
			if (isRestored && product == null)
			{
				MakeProduct();
			}
		}

		/// <summary>
		/// The next of the four resources in turn beside the altar, worth what act_production_altar gives of it.
		/// </summary>
		private void MakeProduct()
		{
			ObjectType type = ObjectType.Res_Food + productsMade++ % 4;
			product = wqLocalSingletonBehaviour<ObjectsManager>.I.CreateObject(type, objectPathPoint, transform.position + new Vector3(60f, -30f, -1f)) as Obstacle;
			product.creator = ObjectType.Obj_Altar;
			product.RewardMultiplier = wqLocalSingletonBehaviour<ObjectsDataManager>.I.GetAltarReward(type)[type - ObjectType.Res_Food];
		}
	}
}
