/*
 * Holiday decoration; Restore switches it to the lit sprite, rebuilds the collider, marks it
 * restored and turns on every assigned light object.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class HolidayScene : BaseBuilding
	{
		[HideInInspector]
		public bool isRestore;

		[SerializeField]
		private GameObject[] lights;

		public override void Init(ObjectType objType)
		{
			base.Init(objType);
			spriteObject.ForceCreateCollider();
		}

		public void Restore()
		{
			spriteObject.SetSprite(objectsAtlas, "holiday_scene_on");
			spriteObject.ForceCreateCollider();
			isRestore = true;
			foreach (GameObject lightObject in lights)
			{
				lightObject.SetActive(true);
			}
		}
	}
}
