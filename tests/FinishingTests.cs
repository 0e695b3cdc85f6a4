/*
 * xUnit scenarios for the end of a level: AlmostDone fills every task but one stone, a last stone
 * click finishes the level, and the tests check stars, progress saved in the profile, the lose
 * panel on timeout, where Continue and Restart lead, trophies and the rate window.
 */
using System.Linq;
using System.Reflection;
using TimeManagerEngine;
using UnityEngine;
using Xunit;

public class FinishingTests
{
	const string Finish = "Game/GUI/Windows/FinishPanel/";

	/// <summary>All the level's tasks but the first are done, and that one lacks a stone or two.</summary>
	static void AlmostDone()
	{
		// Writes progress straight into TaskManager's arrays; the first task must be gathering
		// stone, so one more stone completes the level.
		var tasks = TaskManager.I;
		for (int i = 0; i < tasks.taskType.Length; i++)
			tasks.taskHaveAmount[i] = tasks.taskAmount[i];
		Assert.Equal((int)TaskType.gather_stone, tasks.taskType[0]);
		tasks.taskHaveAmount[0] = tasks.taskAmount[0] - 1;
	}

	static void FinishLevelOne()
	{
		Session.PlayLevel(1);
		AlmostDone();
		Session.Click(Session.Objects<BaseMapObject>(ObjectType.Res_Stone)[0]);
		// Up to 40 half-second waits, 20 game seconds, for the finish panel's Continue button to
		// appear.
		for (int i = 0; i < 40 && GameObject.Find(Finish + "Continue") == null; i++)
			Session.Do("wait 0.5");
	}

	[Fact]
	public void DoneTasksFinishTheLevelWithItsStarsAndOpenTheNext()
	{
		bool completed = false;
		Session.PlayLevel(1);
		// Subscribed before the stone click so the completion event cannot be missed.
		TaskManager.I.event_tasksCompleted += () => completed = true;
		AlmostDone();
		Session.Click(Session.Objects<BaseMapObject>(ObjectType.Res_Stone)[0]);
		for (int i = 0; i < 100 && !completed; i++)
			Session.Do("wait 0.2");
		Assert.True(completed);
		Assert.Equal(3, Player.I.currStarsAmount);
		Assert.Equal(3, Player.I.levelStars[0]);
		Assert.Equal(2, Player.I.MaxAvailableLevel);
		Assert.Equal(0f, AppTimer.I.gameTimeScale);

		for (int i = 0; i < 100 && GameObject.Find(Finish + "Continue") == null; i++)
			Session.Do("wait 0.1");
		Assert.True(EffectManager.I.CanFinishLevel());
		// No star is shown when Continue first appears, and all three are 1.5 seconds later;
		// (char)10 is the newline.
		Assert.DoesNotContain(Session.Show().Split((char)10), l => l.StartsWith("sprite " + Finish + "Stars/Star"));
		Session.Do("wait 1.5");
		Assert.Equal(3, Session.Show().Split('\n').Count(l => l.StartsWith("sprite " + Finish + "Stars/Star")));
		Assert.Contains("text " + Finish + "Title: ", Session.Show());

		PlayerProfile.I.Load();
		Assert.Equal(3, Player.I.levelStars[0]);
	}

	[Fact]
	public void OutOfTimeTheFinishPanelShowsTheLoseTitleAndNoContinue()
	{
		Session.PlayLevel(1);
		// A huge levelTime makes the level lost within the next two seconds.
		typeof(TaskManager).GetField("levelTime", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(TaskManager.I, 10000f);
		Session.Do("wait 2");
		string shown = Session.Show();
		Assert.Contains("text " + Finish + "TitleLose: ", shown);
		Assert.DoesNotContain(Finish + "Continue", shown);
		Assert.DoesNotContain(Finish + "Title:", shown);
		Assert.Equal(0, Player.I.currStarsAmount);
		Assert.Equal(1, Player.I.MaxAvailableLevel);
	}

	[Fact]
	public void ContinueGoesOnToTheNextLevelThroughTheComicsOnceAndRestartPlaysTheLevelAgain()
	{
		FinishLevelOne();
		Session.Do("click " + Finish + "Continue", "wait 5");
		Assert.Equal("MetaMap", Application.loadedLevelName);
		Assert.Equal(2, Player.I.CurrentLevel);

		FinishLevelOne();
		// Setting level 13 as played makes Continue go to level 14 through Comics02, and
		// comicsShowed[1] records that it was shown.
		Player.I.MaxAvailableLevel = 14;
		Player.I.CurrentLevel = 13;
		Session.Do("click " + Finish + "Continue", "wait 5");
		Assert.Equal("Comics02", Application.loadedLevelName);
		Assert.Equal(14, Player.I.CurrentLevel);
		Assert.Equal(1, Player.I.comicsShowed[1]);

		FinishLevelOne();
		// Restart from the expert section reloads Game_temp with the same level and its start
		// panel.
		Session.Do("click " + Finish + "Expert/Restart", "wait 3");
		Assert.Equal("Game_temp", Application.loadedLevelName);
		Assert.Equal(1, Player.I.CurrentLevel);
		Assert.Contains("click Game/GUI/Windows/StartPanel/Ok", Session.Show());
	}

	[Fact]
	public void TrophiesAreShownInTurnListedOnTheFinishPanelAndKept()
	{
		Session.PlayLevel(1);
		var pit = Session.Objects<Obstacle>(ObjectType.Obst_Pit01)[0];
		AlmostDone();
		// Clicking the pit with the tasks almost done gives the Sinker trophy, shown on
		// GameAchievementPanel.
		Session.Click(pit);
		Session.Do("wait 15");
		Assert.Equal(1, Player.I.achievements[(int)AchievementType.Sinker]);
		Assert.Contains("text Game/GUI/GameAchievementPanel/Trophy/Title: " + LocalizationManager.GetLocalizedString("achievements_txt_goal01_name"), Session.Show());

		Session.Click(Session.Objects<BaseMapObject>(ObjectType.Res_Stone)[0]);
		for (int i = 0; i < 60 && GameObject.Find(Finish + "Continue") == null; i++)
			Session.Do("wait 0.5");
		Assert.Contains("text " + Finish + "Trophies/Trophy1/Title: " + LocalizationManager.GetLocalizedString("achievements_txt_goal01_name"), Session.Show());

		PlayerProfile.I.Load();
		// The main menu's achievements panel must then list Sinker as earned from the reloaded
		// profile.
		DayD.Example.Host.Start();
		Session.Do("click MainMenu/BottomPanel/Trophies");
		Assert.Contains("MainMenu/Windows/AchievementsPanel/Sinker/Earned: ", Session.Show());
	}

	[Fact]
	public void TheRateWindowOpensAfterEveryFifthLevelFromTheSeventhUntilRated()
	{
		// The window opens at 7 and at 12, which is 7 + 5, but not at 6.
		foreach (int level in new[] { 6, 7, 12 })
		{
			Session.ToMap();
			RateWindow.CurrentLevel = level;
			Application.LoadLevel("MetaMap");
			Session.Do("wait 1");
			Assert.Equal(level != 6, Session.Show().Contains("click MetaMap/RateWindow/Panel/RateLater"));
		}
		// NotNow closes the window; the next map load shows it again, and once RateNow opens the
		// store page it does not come back.
		Session.Do("click MetaMap/RateWindow/Panel/NotNow");
		Assert.DoesNotContain("RateWindow/Panel", Session.Show());

		Application.LoadLevel("MetaMap");
		Session.Do("wait 1", "click MetaMap/RateWindow/Panel/RateNow");
		Assert.Contains("play.google.com", Application.lastOpenedURL);
		Application.LoadLevel("MetaMap");
		Session.Do("wait 1");
		Assert.DoesNotContain("RateWindow/Panel", Session.Show());
	}
}
