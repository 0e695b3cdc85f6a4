namespace TimeManagerEngine
{
	// Same order as ResourcesAmount's indexer; Res_Raptor counts the fireman houses' raptors.
	public enum ResourceType
	{
		Res_Food,
		Res_Wood,
		Res_Stone,
		Res_Gem,
		Res_Worker,
		Res_Raptor,
		Res_Wizard,
		Res_Humorist
	}
}
