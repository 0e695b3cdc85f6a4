namespace TimeManagerEngine
{
	// Read as ObjectType - Build_FarmWater: one value for Build_FarmWater, then one per farm level (Obj_Farm01..04).
	public enum FarmType
	{
		water,
		level1,
		level2,
		level3,
		level4
	}
}
