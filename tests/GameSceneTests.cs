/*
 * xUnit scenarios for the game scene: the start panel and start message that hold game time at 0,
 * pause with its confirm dialogs, the panels toggle, config values and object placement, and
 * loading of every level up to Player.MAX_LEVEL. Each test reaches a level through Session and
 * checks the text Session.Show prints or the game objects directly.
 */
using TimeManagerEngine;
using UnityEngine;
using Xunit;

public class GameSceneTests
{
	const string Windows = "Game/GUI/Windows/";

	[Fact]
	public void LevelOneFromTheMapShowsItsStartPanelResourcesAndMusic()
	{
		Session.ToLevel(1);
		string shown = Session.Show();
		Assert.Contains("text " + Windows + "StartPanel/Title: Level 1", shown);
		Assert.Contains("text " + Windows + "StartPanel/Text: " + LocalizationManager.GetLocalizedString("start_txt_level01"), shown);
		for (int i = 0; i < TaskManager.I.taskType.Length; i++)
		{
			string task = LocalizationManager.GetLocalizedString(GameConsts.TaskToString(TaskManager.I.taskType[i]));
			// Each task line puts the localized name between ^c620F and ^c00DF, then the amount in
			// brackets, e.g. ^c620F<name>^c00DF (20).
			Assert.Contains("text " + Windows + "StartPanel/Task" + (i + 1) + "/Text: ^c620F" + task + "^c00DF (" + TaskManager.I.taskAmount[i] + ")", shown);
		}
		Assert.Contains("text Game/GUI/ResourcesPanel/Food: " + Player.I.ResourcesHave.food, shown);
		Assert.True(Player.I.ResourcesHave.food + Player.I.ResourcesHave.wood + Player.I.ResourcesHave.stone + Player.I.ResourcesHave.gem > 0);
		Assert.Contains(Session.AudioSources(), s => s.isPlaying && s.clip.name == "music_jungle");
		// The start panel holds the game paused until it is dismissed.
		Assert.Equal(0f, AppTimer.I.gameTimeScale);
	}

	[Fact]
	public void StartPanelOkShowsTheGamePanelsAndTheStartMessageWhoseOkStartsTheGame()
	{
		Session.ToLevel(1);
		Session.Do("click " + Windows + "StartPanel/Ok");
		// Mission01 shows right after Ok and is gone once the StartMessage Ok starts the clock.
		Assert.True(GameObject.Find("Game/GUI/Missions/Mission01").activeSelf);
		Session.Do("wait 1");
		string shown = Session.Show();
		Assert.Contains("click " + Windows + "StartMessage/Ok", shown);
		Assert.DoesNotContain(Windows + "StartPanel", shown);
		Assert.Equal(0f, AppTimer.I.gameTimeScale);

		Session.Do("click " + Windows + "StartMessage/Ok");
		Assert.Equal(1f, AppTimer.I.gameTimeScale);
		// GameObject.Find skips inactive objects, so null here means Mission01 was hidden or
		// removed.
		Assert.Null(GameObject.Find("Game/GUI/Missions/Mission01"));
		Assert.DoesNotContain(Windows + "StartMessage", Session.Show());
	}

	[Fact]
	public void PauseStopsGameTimeAndItsChoicesAskToConfirm()
	{
		Session.PlayLevel(1);
		Session.Do("click Game/GUI/BottomPanel/Pause");
		Assert.Equal(0f, AppTimer.I.gameTimeScale);
		Session.Do("click " + Windows + "PausePanel/Continue");
		Assert.Equal(1f, AppTimer.I.gameTimeScale);

		// Each of Restart, Map and Menu asks to confirm; No returns to the pause panel without
		// acting.
		foreach (string choice in new[] { "Restart", "Map", "Menu" })
		{
			Session.Do("click Game/GUI/BottomPanel/Pause", "click " + Windows + "PausePanel/" + choice);
			Assert.Contains("click " + Windows + "ConfirmPanel/Yes", Session.Show());
			Session.Do("click " + Windows + "ConfirmPanel/No");
			string shown = Session.Show();
			Assert.Contains("click " + Windows + "PausePanel/Continue", shown);
			Assert.DoesNotContain("ConfirmPanel", shown);
			Session.Do("click " + Windows + "PausePanel/Continue");
		}

		Session.Do("click Game/GUI/BottomPanel/Pause", "click " + Windows + "PausePanel/Settings");
		Assert.Contains("click " + Windows + "SettingsPanel/Ok", Session.Show());
		Session.Do("click " + Windows + "SettingsPanel/Ok");
		Assert.Contains("click " + Windows + "PausePanel/Continue", Session.Show());
		// Going to Settings and back keeps the game paused.
		Assert.Equal(0f, AppTimer.I.gameTimeScale);

		Session.Do("click " + Windows + "PausePanel/Restart", "click " + Windows + "ConfirmPanel/Yes", "wait 2");
		Assert.Equal("Game_temp", Application.loadedLevelName);
		Assert.Contains("click " + Windows + "StartPanel/Ok", Session.Show());
		Session.Do("click " + Windows + "StartPanel/Ok", "wait 1", "click " + Windows + "StartMessage/Ok");

		// Map goes to the MetaMap, whose Play button loads the current level again after a
		// 9-second wait.
		Session.Do("click Game/GUI/BottomPanel/Pause", "click " + Windows + "PausePanel/Map", "click " + Windows + "ConfirmPanel/Yes", "wait 5");
		Assert.Equal("MetaMap", Application.loadedLevelName);
		Session.Do("click MetaMap/BottomPanel/Play", "wait 9", "click " + Windows + "StartPanel/Ok", "wait 1", "click " + Windows + "StartMessage/Ok");
		Session.Do("click Game/GUI/BottomPanel/Pause", "click " + Windows + "PausePanel/Menu", "click " + Windows + "ConfirmPanel/Yes", "wait 5");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void PanelsToggleHidesAndShowsTheResourceAndBottomPanels()
	{
		Session.PlayLevel(1);
		var resources = Session.Find<Animation>("Game/GUI/ResourcesPanel");
		var bottom = Session.Find<Animation>("Game/GUI/BottomPanel");
		Session.Do("click Game/GUI/PanelsToggle");
		// The first toggle plays the hide clips and the second the show clips; the test reads
		// which clip each Animation holds.
		Assert.Equal("resource_panel_hide", resources.clip.name);
		Assert.Equal("bottom_panel_hide", bottom.clip.name);
		Session.Do("click Game/GUI/PanelsToggle");
		Assert.Equal("resource_panel_show", resources.clip.name);
		Assert.Equal("bottom_panel_show", bottom.clip.name);
	}

	[Fact]
	public void ConfigGivesCostsRewardsAndTimesAndTheLevelsObjectsStandOnTheMap()
	{
		Session.ToLevel(1);
		var data = ObjectsDataManager.I;
		// Values read from the config: a level-1 house costs 20 wood, removing a stone costs 5
		// food, taking food gives 10 food with an action time of 3.
		Assert.Equal(20, data.GetBuildingCost(ObjectType.Obj_House01).wood);
		Assert.Equal(5, data.GetObstRemoveCost(ObjectType.Obst_Stone01).food);
		Assert.Equal(10, data.GetReward(ObjectType.Res_Food, ActionType.Act_Res_Take).food);
		Assert.Equal(3, data.GetActionTime(ObjectType.Res_Food, ActionType.Act_Res_Take));

		string shown = Session.Show();
		foreach (var obj in Object.FindObjectsOfType<BaseMapObject>())
		{
			Assert.NotNull(obj.ObjectPathPoint);
			// Each map object stands exactly on its path point.
			Assert.Equal(obj.ObjectPathPoint.PointPosition, obj.transform.position);
		}
		Assert.Contains("sprite Game/Objects/", shown);
		// At least one house starts with as many workers as its level.
		Assert.Contains(Object.FindObjectsOfType<House>(), h => h.workers.Count == h.level);
	}

	[Fact]
	public void EveryLevelFromOneToFiftyLoadsItsTasksStartPanelAndMission()
	{
		Session.ToLevel(1);
		// Each level is loaded by setting CurrentLevel and MaxAvailableLevel and reloading
		// Game_temp; every one must have four tasks and a mission named with two digits, e.g.
		// Mission07.
		for (int level = 1; level <= Player.MAX_LEVEL; level++)
		{
			Player.I.MaxAvailableLevel = level;
			Player.I.CurrentLevel = level;
			Application.LoadLevel("Game_temp");
			string shown = Session.Do("wait 1", "show");
			Assert.Contains("text " + Windows + "StartPanel/Title: Level " + level, shown);
			Assert.Equal(4, TaskManager.I.taskType.Length);
			for (int i = 0; i < TaskManager.I.taskType.Length; i++)
				Assert.Contains("text " + Windows + "StartPanel/Task" + (i + 1) + "/Text: ^c620F" + LocalizationManager.GetLocalizedString(GameConsts.TaskToString(TaskManager.I.taskType[i])) + "^c00DF (" + TaskManager.I.taskAmount[i] + ")", shown);
			Session.Do("click " + Windows + "StartPanel/Ok");
			Assert.True(GameObject.Find("Game/GUI/Missions/Mission" + level.ToString("D2")).activeSelf);
		}
	}
}
