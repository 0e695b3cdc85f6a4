namespace TimeManagerEngine
{
	public class BuildingArea : BaseMapObject
	{
		public ObjectType objToBuild;
	}
}
