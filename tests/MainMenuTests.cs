/*
 * Drives the main menu through Session's typed commands ("click", "type", "wait", "show") and
 * checks both the text that Show prints and the state held in Player and PlayerProfile. Each test
 * starts from Session.FirstLaunch or Session.NewPlayer. Both delete every saved player_config.dat
 * and start the host, so no test sees another test's profiles. Some tests then reload the profile
 * and restart the host, to show that what the menu changed was written to the saved file.
 */
using System.Linq;
using System.Text.RegularExpressions;
using TimeManagerEngine;
using UnityEngine;
using Xunit;

public class MainMenuTests
{
	/// <summary>
	/// Path prefixes of the two profile windows, joined to a child name such as "Ok" or "NameInput"
	/// to form the paths the host's commands take.
	/// </summary>
	const string NewPlayerPanel = "MainMenu/Windows/NewPlayerPanel/";
	const string PlayersPanel = "MainMenu/Windows/PlayersPanel/";

	[Fact]
	public void FirstLaunchAsksForANameRefusesEmptyAndExistingNamesAndGreetsTheNewPlayer()
	{
		Session.FirstLaunch();
		// On a first launch the new player window is up at once, and Show lists its Ok button
		// among the clickable paths.
		Assert.Contains("click " + NewPlayerPanel + "Ok", Session.Show());
		// The test expects the Cancel click to report "disabled", so on a first launch this window
		// cannot be closed without giving a name.
		Assert.Contains("disabled", Session.Do("click " + NewPlayerPanel + "Cancel"));

		// Ok with nothing typed opens the message panel instead of making a profile.
		Session.Do("click " + NewPlayerPanel + "Ok");
		Assert.Contains("text MainMenu/Windows/MessagePanel/Body: Please enter a name.", Session.Show());
		Session.Do("click MainMenu/Windows/MessagePanel/Ok");
		// Dismissing the message returns to the same name input, which Show lists again.
		Assert.Contains("input " + NewPlayerPanel + "NameInput", Session.Show());

		// Do runs its commands in the order given, so the name is typed before Ok reads it.
		Session.Do("type " + NewPlayerPanel + "NameInput Anna", "click " + NewPlayerPanel + "Ok");
		string shown = Session.Show();
		Assert.Contains("text MainMenu/WelcomeLabel: Hello, Anna", shown);
		// Once the profile is made, no path under the new player window is left in the output.
		Assert.DoesNotContain(NewPlayerPanel, shown);

		// A second profile with the same name goes through the players panel's New button.
		Session.Do("click MainMenu/BottomPanel/Profiles", "click " + PlayersPanel + "New", "type " + NewPlayerPanel + "NameInput Anna", "click " + NewPlayerPanel + "Ok");
		Assert.Contains("text MainMenu/Windows/MessagePanel/Body: A player with this name already exists.", Session.Show());
		Session.Do("click MainMenu/Windows/MessagePanel/Ok");
		Assert.Contains("input " + NewPlayerPanel + "NameInput", Session.Show());
		// The duplicate was refused, so the profile list still holds only the first name.
		Assert.Single(Player.I.Ids);
	}

	[Fact]
	public void PlayersPanelMakesSelectsAndDeletesProfilesThatTheNextStartReadsBack()
	{
		Session.NewPlayer("Anna");
		// A new profile joins the list after the existing one, as Player2, and becomes the
		// selected profile.
		Session.Do("click MainMenu/BottomPanel/Profiles", "click " + PlayersPanel + "New", "type " + NewPlayerPanel + "NameInput Bob", "click " + NewPlayerPanel + "Ok");
		Assert.Contains("text " + PlayersPanel + "Player2: Bob", Session.Show());
		Assert.Equal("Bob", Player.I.SelectedId);

		// List entries are numbered from 1 in the order the profiles were made, so Player1 is
		// Anna.
		Session.Do("click " + PlayersPanel + "Player1");
		Assert.Equal("Anna", Player.I.SelectedId);
		Session.Do("click " + PlayersPanel + "Delete");
		Assert.Contains("text MainMenu/Windows/ConfirmPanel/Body: Are you sure you want to delete player Anna?", Session.Show());
		// No on the confirm panel must leave both profiles, in their order.
		Session.Do("click MainMenu/Windows/ConfirmPanel/No");
		Assert.Equal(new[] { "Anna", "Bob" }, Player.I.Ids.ToArray());

		// Yes removes the selected profile and leaves Bob as the only entry.
		Session.Do("click " + PlayersPanel + "Delete", "click MainMenu/Windows/ConfirmPanel/Yes");
		Assert.Equal(new[] { "Bob" }, Player.I.Ids.ToArray());
		Session.Do("click " + PlayersPanel + "Ok");

		// Reloading the saved file and starting the host again checks that the deletion was saved,
		// not just made in memory.
		PlayerProfile.I.Load();
		DayD.Example.Host.Start();
		Assert.Equal(new[] { "Bob" }, Player.I.Ids.ToArray());
		Assert.Contains("text MainMenu/WelcomeLabel: Hello, Bob", Session.Show());
	}

	[Fact]
	public void SettingsChangeTheAudioSourcesAndAreKeptInTheSavedProfile()
	{
		Session.NewPlayer("Anna");
		// A new profile starts both volumes at 50 (see PlayerProfileTests). Two MusicMinus presses
		// give 30, so each press steps by 10, and the music source plays at the value over 100
		// (0.3).
		Session.Do("wait 2", "click MainMenu/BottomPanel/Settings", "click MainMenu/Windows/SettingsPanel/MusicMinus", "click MainMenu/Windows/SettingsPanel/MusicMinus");
		// AudioManager's first AudioSource carries the menu music.
		AudioSource music = Session.AudioSources()[0];
		Assert.Equal(AudioClipId.music_main_menu.ToString(), music.clip.name);
		// The last argument compares to three decimal places.
		Assert.Equal(0.3f, music.volume, 3);

		Session.Do("click MainMenu/Windows/SettingsPanel/SoundPlus");
		Assert.Contains("text MainMenu/Windows/SettingsPanel/SoundValue: 60", Session.Show());
		Session.Do("click MainMenu/Windows/SettingsPanel/Ok");
		// Ok plays the click sound at the new sound volume: 50 plus one press is 60, which the
		// source holds as 0.6.
		Assert.Contains(Session.AudioSources(), s => s.clip != null && s.clip.name == "sound_btn_click" && Mathf.Approximately(s.volume, 0.6f));

		// Clearing data first means the volumes checked after Load come from what it reads back,
		// not from the object left in memory.
		PlayerProfile.I.data = null;
		PlayerProfile.I.Load();
		Assert.Equal(30, Player.I.MusicVolume);
		Assert.Equal(60, Player.I.SoundVolume);
	}

	[Fact]
	public void ExtrasStepThroughTheArtAndPlayAndStopTheTracks()
	{
		Session.NewPlayer("Anna");
		// Left on the picture the panel opens with still shows art_01, so stepping does not go
		// back past the first picture.
		Session.Do("click MainMenu/BottomPanel/Extras", "click MainMenu/Windows/ExtrasPanel/Art", "click MainMenu/Windows/ArtPanel/Left");
		Assert.Contains("image MainMenu/Windows/ArtPanel/Image: art_01", Session.Show());
		// Three Rights from art_01 end on art_03.
		Session.Do("click MainMenu/Windows/ArtPanel/Right", "click MainMenu/Windows/ArtPanel/Right", "click MainMenu/Windows/ArtPanel/Right");
		Assert.Contains("image MainMenu/Windows/ArtPanel/Image: art_03", Session.Show());

		Session.Do("click MainMenu/Windows/ArtPanel/Ok", "click MainMenu/BottomPanel/Extras", "click MainMenu/Windows/ExtrasPanel/Music");
		string shown = Session.Show();
		foreach (string title in new[] { "Main Theme", "Jungle", "Desert", "Ice Age", "Volcano" })
			Assert.Contains("/Label: " + title, shown);

		// The music items are clones that share one path. "#n" picks the nth of them, counting
		// from 1, as Session.PathTo numbers them. #1 is the first track in the list.
		const string track = "click MainMenu/Windows/MusicPanel/Container/MusicItem(Clone)/Button#1";
		Session.Do(track, "wait 2");
		// The second AudioSource plays the Extras track, and the menu music on the first source is
		// turned down to 0 while it plays.
		AudioSource extras = Session.AudioSources()[1];
		Assert.True(extras.isPlaying);
		Assert.Equal(0f, Session.AudioSources()[0].volume);
		Assert.Contains("Button: music_pause", Session.Show());

		// Clicking the playing track's button again stops it and brings back the menu music at a
		// volume above 0.
		Session.Do(track, "wait 2");
		Assert.False(extras.isPlaying);
		Assert.True(Session.AudioSources()[0].isPlaying);
		Assert.Equal("music_main_menu", Session.AudioSources()[0].clip.name);
		Assert.True(Session.AudioSources()[0].volume > 0f);
		Assert.DoesNotContain("Button: music_pause", Session.Show());

		// A second track started while the first plays is not cut off when the first one would have ended.
		Session.Do(track, "wait 30", track.Replace("#1", "#2"), "wait 40");
		// The first track starts at 0 s and the second at 30 s. At 70 s the second is still on the
		// extras source with a volume above 0.
		Assert.Equal("music_jungle", extras.clip.name);
		Assert.True(extras.volume > 0f);
		Assert.Equal(0f, Session.AudioSources()[0].volume);
		Assert.Contains("Button: music_pause", Session.Show());
	}

	[Fact]
	public void AchievementsPanelListsTheTwentyTrophiesMarksTheEarnedAndDescribesOne()
	{
		Session.NewPlayer("Anna");
		// Achievements are indexed by the AchievementType value, and 1 marks the trophy as earned.
		Player.I.achievements[(int)AchievementType.Builder] = 1;
		Session.Do("click MainMenu/BottomPanel/Trophies");
		string shown = Session.Show();
		// Each trophy prints one Title line under its own child name, so counting those lines
		// counts the trophies.
		Assert.Equal(20, Regex.Matches(shown, @"text MainMenu/Windows/AchievementsPanel/\w+/Title: ").Count);
		Assert.Contains("text MainMenu/Windows/AchievementsPanel/Builder/Title: Builder", shown);
		// Only the trophy set by hand shows an Earned line.
		Assert.Single(shown.Split('\n'), l => l.Contains("/Earned: "));
		Assert.Contains("AchievementsPanel/Builder/Earned: Earned", shown);

		// Clicking a trophy opens its description panel, and clicking that panel closes it again.
		Session.Do("click MainMenu/Windows/AchievementsPanel/Sinker");
		Assert.Contains("text MainMenu/Windows/AchievementsPanel/Description/Panel/Body: ", Session.Show());
		Session.Do("click MainMenu/Windows/AchievementsPanel/Description/Panel");
		Assert.DoesNotContain("Description/Panel", Session.Show());
	}

	[Fact]
	public void QuitAsksToConfirmAndYesSavesAndQuits()
	{
		Session.NewPlayer("Anna");
		Session.Do("click MainMenu/BottomPanel/Exit");
		Assert.Contains("text MainMenu/Windows/ConfirmPanel/Body: Are you sure you want to quit the game?", Session.Show());
		Session.Do("click MainMenu/Windows/ConfirmPanel/No");
		Assert.DoesNotContain("ConfirmPanel", Session.Show());
		// No closes the confirm panel without asking the engine host to quit.
		Assert.False(EngineHost.quitRequested);

		// The volume is changed in memory only. Finding it again after Load shows that Yes saved
		// the profile before quitting.
		Player.I.MusicVolume = 10;
		Session.Do("click MainMenu/BottomPanel/Exit", "click MainMenu/Windows/ConfirmPanel/Yes");
		Assert.True(EngineHost.quitRequested);
		PlayerProfile.I.Load();
		Assert.Equal(10, Player.I.MusicVolume);
	}

	[Fact]
	public void PlayShowsTheFirstComicsOnceThenGoesToTheMap()
	{
		Session.NewPlayer("Anna");
		// Play goes through the Loader scene first, which is loaded one second later.
		Session.Do("click MainMenu/BottomPanel/Play", "wait 1");
		Assert.Equal("Loader", Application.loadedLevelName);
		Session.Do("wait 4");
		// The player has not seen the first comics yet, so the loader leads to Comics01.
		Assert.Equal("Comics01", Application.loadedLevelName);

		// The host is started again in the same process with the same player. This time Play skips
		// the comics, which shows that the first viewing was recorded.
		DayD.Example.Host.Start();
		Session.Do("click MainMenu/BottomPanel/Play", "wait 5");
		Assert.Equal("MetaMap", Application.loadedLevelName);
	}
}
