using TimeManagerEngine;
using Xunit;

public class PlayerProfileTests
{
	[Fact]
	public void AddedPlayerIsSavedAndReadBack()
	{
		Session.NoProfiles();
		Player.I.AddPlayer("Anna");

		PlayerProfile.I.data = null;
		PlayerProfile.I.Load();

		var anna = PlayerProfile.I.data.ids["Anna"];
		Assert.Equal("Anna", PlayerProfile.I.data.selectedId);
		Assert.Equal(1, anna.currentLevel);
		Assert.True(anna.tutorialEnabled);
	}
}
