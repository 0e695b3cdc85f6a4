namespace TimeManagerEngine
{
	// Player keeps achievements[20] indexed by this; AllTrophies is earned with the 19 others.
	public enum AchievementType
	{
		Sinker,
		Builder,
		Repeater,
		TRexBoss,
		TimeMashine,
		FirstPac,
		SecondPac,
		ThirdPac,
		FourthPac,
		MusicLover,
		Pupil,
		TimeMasters,
		Lifeguard,
		Wizard,
		Boatman,
		FathersDaughter,
		Expert01,
		Expert02,
		Expert03,
		AllTrophies
	}
}
