namespace TimeManagerEngine
{
	public class BuildingArea : BaseMapObject
	{
		/// <summary>
		/// What each building place builds, by its additionalInfo_1 (as DDTaskManager reads it).
		/// </summary>
		static readonly ObjectType[] buildings =
		{
			ObjectType.Obj_Quarry01, ObjectType.Obj_Mill01, ObjectType.Obj_House01, ObjectType.Obj_Mine01,
			ObjectType.Obj_FiremanHouse01, ObjectType.Obj_Sawmill01, ObjectType.Obj_WizardHouse01, ObjectType.Obj_HumoristHouse01
		};

		public ObjectType objToBuild;

		public override void Init(ObjectType objType)
		{
			base.Init(objType);
			objToBuild = buildings[additionalInfo_1];
		}
	}
}
