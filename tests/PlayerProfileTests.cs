/*
 * Tests saving and loading player profiles through the player_config.dat file under the
 * XDG_CONFIG_HOME folder. One test writes a profile and reads it back. The other checks that a
 * file that does not hold a profile loads as a new, empty profile with default values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using TimeManagerEngine;
using Xunit;

public class PlayerProfileTests
{
	[Fact]
	public void AddedPlayerIsSavedAndReadBack()
	{
		Session.NoProfiles();
		// AddPlayer writes the profile to disk. Clearing data before Load means every value
		// checked comes from that file.
		Player.I.AddPlayer("Anna");

		PlayerProfile.I.data = null;
		PlayerProfile.I.Load();

		var anna = PlayerProfile.I.data.ids["Anna"];
		Assert.Equal("Anna", PlayerProfile.I.data.selectedId);
		// A new player starts at level 1 with the tutorial on.
		Assert.Equal(1, anna.currentLevel);
		Assert.True(anna.tutorialEnabled);
	}

	[Fact]
	public void ASaveFileThatHoldsNoProfileGivesANewProfile()
	{
		Session.NoProfiles();
		Player.I.AddPlayer("Anna");
		// Single fails unless AddPlayer left exactly one save file under the folder.
		string file = Directory.GetFiles(Environment.GetEnvironmentVariable("XDG_CONFIG_HOME"), "player_config.dat", SearchOption.AllDirectories).Single();

		// Another type than the profile's is not made, and neither is a file that is not one the formatter wrote.
		using (var stream = File.Create(file))
			new BinaryFormatter().Serialize(stream, new List<string> { "Anna" });
		PlayerProfile.I.Load();
		// The list is of another type, so it loads as a profile with no players.
		Assert.Empty(PlayerProfile.I.data.ids);
		File.WriteAllText(file, "not a profile");
		PlayerProfile.I.Load();
		Assert.Empty(PlayerProfile.I.data.ids);
		// The empty profile still carries a new profile's default music volume.
		Assert.Equal(50, PlayerProfile.I.data.musicVolume);
	}
}
