/*
 * Drives the level map scene and checks what its buttons show and where they lead. The player
 * reaches the map through Session.ToMap or through OpenLevels, which sets the player's progress
 * before pressing Play in the menu. The checks use the sprites that Show prints, the player's
 * fields, and Application.loadedLevelName after each scene change. Tests cover the lock on the
 * next map, the buy and restore buttons, and the unlock levels panel.
 */
using TimeManagerEngine;
using UnityEngine;
using Xunit;

public class MetaMapTests
{
	const string Levels = "MetaMap/Levels/";

	/// <summary>
	/// Marks the first comics as seen so that Play goes straight to the map. stars[i] is copied to
	/// the star count of level i + 1, and levels past the array keep their current values.
	/// </summary>
	static void OpenLevels(int maxAvailable, params int[] stars)
	{
		Session.NewPlayer("Anna");
		Player.I.comicsShowed[0] = 1;
		Player.I.MaxAvailableLevel = maxAvailable;
		stars.CopyTo(Player.I.levelStars, 0);
		Session.Do("click MainMenu/BottomPanel/Play", "wait 4");
	}

	[Fact]
	public void EachLevelButtonShowsItsStateAndTheSelectedOneItsFlagAndStars()
	{
		// Reading the expected sprites: a level with 3, 2 or 1 stars shows spot_5, spot_4 or
		// spot_3; 0 or -1 both show spot_2; level 6, past the maximum of 5, shows spot_1. The
		// newest open level holds the flag and no stars.
		OpenLevels(5, 3, 2, 1, 0, -1);
		string shown = Session.Show();
		Assert.Contains("sprite " + Levels + "Level01: spot_5", shown);
		Assert.Contains("sprite " + Levels + "Level01/Foot: foot_5", shown);
		Assert.Contains("sprite " + Levels + "Level02: spot_4", shown);
		Assert.Contains("sprite " + Levels + "Level03: spot_3", shown);
		Assert.Contains("sprite " + Levels + "Level04: spot_2", shown);
		Assert.Contains("sprite " + Levels + "Level05: spot_2", shown);
		Assert.Contains("sprite " + Levels + "Level05/Flag: flag", shown);
		Assert.DoesNotContain(Levels + "Level05/Stars", shown);
		Assert.Contains("sprite " + Levels + "Level06: spot_1", shown);
		Assert.Contains("sprite " + Levels + "Level06/Foot: foot_1", shown);
		Assert.DoesNotContain(Levels + "Level01/Flag", shown);

		// Selecting Level02 moves the flag from Level05 and shows only as many stars as it holds
		// (two). Level05 keeps its spot.
		Session.Do("click " + Levels + "Level02");
		shown = Session.Show();
		Assert.Contains("sprite " + Levels + "Level02/Flag: flag", shown);
		Assert.Contains("sprite " + Levels + "Level02/Stars/Star2: star", shown);
		Assert.DoesNotContain(Levels + "Level02/Stars/Star3", shown);
		Assert.DoesNotContain(Levels + "Level05/Flag", shown);
		Assert.Contains("sprite " + Levels + "Level05: spot_2", shown);
		// The select effect is moved onto the chosen level's button.
		Assert.Equal(GameObject.Find(Levels + "Level02").transform.position, GameObject.Find("MetaMap/SelectEffect").transform.position);
	}

	[Fact]
	public void ClickingAnOpenLevelSelectsItAndALockedOneSelectsNothing()
	{
		OpenLevels(3);
		// After OpenLevels the current level is the highest open one.
		Assert.Equal(3, Player.I.CurrentLevel);
		Session.Do("click " + Levels + "Level01");
		Assert.Equal(1, Player.I.CurrentLevel);
		// Selecting a level also records it as the last level played.
		Assert.Equal(1, Player.I.lastPlayedLevel);
		Assert.Contains("sprite " + Levels + "Level01/Flag: flag", Session.Show());

		// Level07 lies past the maximum of 3, so the click changes neither the current level nor
		// the flag.
		Session.Do("click " + Levels + "Level07");
		Assert.Equal(1, Player.I.CurrentLevel);
		Assert.Contains("sprite " + Levels + "Level01/Flag: flag", Session.Show());
		Assert.Contains("sprite " + Levels + "Level07: spot_1", Session.Show());
	}

	[Fact]
	public void PlayLoadsTheGameThroughTheLoaderAndBackGoesToTheMenu()
	{
		Session.ToMap();
		// Play on the map goes through the Loader one second later and reaches the game scene six
		// seconds after that.
		Session.Do("click MetaMap/BottomPanel/Play", "wait 1");
		Assert.Equal("Loader", Application.loadedLevelName);
		Session.Do("wait 6");
		Assert.Equal("Game_temp", Application.loadedLevelName);

		Session.ToMap();
		Session.Do("click MetaMap/BottomPanel/Menu", "wait 5");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void NextMapIsLockedUpToLevelFiftyThenOpensTheSecondaryMapAndComesBack()
	{
		Session.ToMap();
		Session.Do("click MetaMap/NextMap");
		// At this point the player is neither at level 51 nor has bought the game, and NextMap
		// only shows the lock message.
		Assert.Contains("text MetaMap/Windows/LockMessagePanel/Body: Finish the first 50 levels to open the next map.", Session.Show());
		Session.Do("click MetaMap/Windows/LockMessagePanel/Ok");
		Assert.DoesNotContain("LockMessagePanel", Session.Show());

		// The level is written straight into the saved profile's entry for the player, next to the
		// bought flag.
		Player.I.isGameBought = true;
		PlayerProfile.I.data.ids["Anna"].maxAvailableLevel = 51;
		Session.Do("click MetaMap/NextMap", "wait 4");
		// The first time the next map opens, its comics are shown first.
		Assert.Equal("SecondaryComics01", Application.loadedLevelName);

		Application.LoadLevel("MetaMap");
		// Now that the secondary comics are seen, NextMap leads straight to the secondary map,
		// whose levels go up to at least 60.
		Session.Do("wait 1", "click MetaMap/NextMap", "wait 4");
		Assert.Equal("SecondaryMetaMap", Application.loadedLevelName);
		Assert.Contains("click MetaMap/Levels/Level60", Session.Show());

		// NextMap on the secondary map leads back to the first map.
		Session.Do("click MetaMap/NextMap", "wait 4");
		Assert.Equal("MetaMap", Application.loadedLevelName);
	}

	[Fact]
	public void BuyAndRestoreOnlyShowTheLoadingAndNothingBuysTheGame()
	{
		Session.ToMap();
		// Buy and Restore only bring up the loading shadow and sprite. Neither one sets the bought
		// flag or unlocks level index 20.
		Session.Do("click MetaMap/BottomPanel/Buy");
		Assert.Contains("sprite MetaMap/LoadingShadow: loading_shadow", Session.Show());
		Session.Do("click MetaMap/BottomPanel/Restore", "wait 5");
		Assert.Contains("sprite MetaMap/LoadingSprite: loading", Session.Show());
		Assert.False(Player.I.isGameBought);
		Assert.Equal(0, Player.I.levelUnlock[20]);

		// Calling OnGameBought(true) directly sets the bought flag, unlocks levels up to index 49,
		// and hides the buy, restore and loading items.
		MetaMapManager.I.OnGameBought(true);
		Session.Do("wait 1");
		Assert.True(Player.I.isGameBought);
		Assert.Equal(1, Player.I.levelUnlock[49]);
		string shown = Session.Show();
		Assert.DoesNotContain("MetaMap/BottomPanel/Buy", shown);
		Assert.DoesNotContain("MetaMap/BottomPanel/Restore", shown);
		Assert.DoesNotContain("MetaMap/LoadingShadow", shown);
	}

	[Fact]
	public void UnlockLevelsPanelOpensInItsFirstStateAndCloseHidesIt()
	{
		Session.ToMap();
		Session.Do("click MetaMap/BottomPanel/Unlock");
		var panel = GameObject.Find("MetaMap/Windows/UnlockLevelsPanel").GetComponent<UnlockLevelsPanel>();
		// The panel opens with its play button in the normal state and the buy animation running.
		Assert.Equal(tk2dSpriteButton.eButtonState.kNormal, panel.m_PlayButton.ButtonState);
		Assert.True(panel.m_BuyAnim.Playing);
		string shown = Session.Show();
		Assert.Contains("sprite MetaMap/Windows/UnlockLevelsPanel/Play/PlayIcon: play_icon", shown);
		Assert.Contains("text MetaMap/Windows/UnlockLevelsPanel/UnlockLevelsLabel: Unlock the next level", shown);
		Assert.DoesNotContain("UnlockLevelsPanel/Buy/Label", shown);

		Session.Do("click MetaMap/Windows/UnlockLevelsPanel/Close");
		Assert.DoesNotContain("UnlockLevelsPanel", Session.Show());
	}
}
