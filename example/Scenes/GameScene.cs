/*
 * Builds the level scene's object tree in one pass. It starts with the shared globals, then adds a
 * Managers object holding the level's manager components, the map objects and fog, and a GUI
 * object with its panels, boost buttons, mission sprites and windows. Buttons are wired by handler
 * name to the object that receives their message. The panels' Animation components are handed by
 * reference to every component that plays them. The game, gui and managers objects are passed on
 * at the end, and TutorialScenes.Build looks up the TutorialsManager added here, so those calls
 * have to stay after the managers are built.
 */
using System.Collections.Generic;
using DayD.Mission;
using TimeManagerEngine;
using UnityEngine;

namespace DayD.Example
{
	/// <summary>
	/// Game_temp: the managers of a level, the game's GUI and its windows.
	/// </summary>
	static class GameScene
	{
		public static void Build()
		{
			// Globals.Build comes first, as in the main menu and map scenes, so the audio manager,
			// timer and project settings exist before the level's own objects.
			Globals.Build();
			var game = Kit.Obj("Game");
			var managers = Kit.Obj("Managers", game);
			Kit.Add<ObjectsDataManager>(managers);
			Kit.Add<LevelDataManager>(managers);
			Kit.Add<ScheduleHelper>(managers);
			Kit.Add<PathGraph>(managers);
			Kit.Add<TaskManager>(managers);
			Kit.Add<EnemyManager>(managers);
			Kit.Add<BoostsManager>(managers);
			Kit.Add<GameLogicManager>(managers);
			Kit.Add<ActionsQueueManager>(managers);
			Kit.Add<ActionPanelsManager>(managers);
			Kit.Add<EffectManager>(managers);
			Kit.Add<PathesUtility>(managers);
			// PathesHighlighter gets a prefab rather than a scene object: a PathPoint prefab
			// carrying a tk2dSprite, whose GameObject is stored in prefab_PathPoint.
			Kit.Add<PathesHighlighter>(managers).prefab_PathPoint = Kit.Add<tk2dSprite>(EngineHost.CreatePrefab("PathPoint")).gameObject;
			Kit.Add<TutorialsManager>(managers);
			// The ObjectsManager sits on its own Objects child of game, and GamePrefabs.Build
			// receives that manager's object.
			var objects = Kit.Add<ObjectsManager>(Kit.Obj("Objects", game));
			GamePrefabs.Build(objects);
			Kit.Add<FogAnimation>(Kit.Sprite("Fog", game, "fog").gameObject);

			var gui = Kit.Obj("GUI", game);
			var windows = Kit.Obj("Windows", gui);
			var windowManager = Kit.Add<wqWindowManager>(windows);

			var resourcesPanel = Kit.Obj("ResourcesPanel", gui);
			// Clips returns the Animation it adds, and these references are shared.
			// resourcesPanelAnim and bottomPanelAnim go both to the toggle's DDAnimator and to
			// GameGUIManager, so both drive the same clips.
			var resourcesPanelAnim = Clips(resourcesPanel, "resource_panel_show", "resource_panel_hide", "resource_panel_hide_banner");
			var resources = Kit.Add<ResourcesHavePanel>(resourcesPanel);
			resources.valueFood = Kit.Text("Food", resourcesPanel);
			resources.valueWood = Kit.Text("Wood", resourcesPanel);
			resources.valueStone = Kit.Text("Stone", resourcesPanel);
			resources.valueGem = Kit.Text("Gem", resourcesPanel);
			var timerPanel = Kit.Obj("TimerPanel", gui);
			var timerPanelAnim = Clips(timerPanel, "timer_panel_show", "timer_panel_hide");

			var bottomPanel = Kit.Obj("BottomPanel", gui);
			var bottomPanelAnim = Clips(bottomPanel, "bottom_panel_show", "bottom_panel_hide");
			// The Pause button's message is sent to the gui object, which carries the
			// GameGUIManager added below.
			Kit.Button("Pause", bottomPanel, gui, "OpenPausePanel");
			var boosts = Kit.Obj("Boosts", bottomPanel);
			var boostItems = new List<UIBoostItem>();
			// One button per boost type, named after the enum value, so FreezeTime gives a button
			// called FreezeTime. The array's order is the order of boostItems.
			foreach (var type in new[] { BoostsManager.BoostType.FreezeTime, BoostsManager.BoostType.MovementSpeed, BoostsManager.BoostType.WorkSpeed })
			{
				// The button is created with no target and then made its own sendMessageTarget, so
				// OnButtonUse_Click reaches the UIBoostItem added to it.
				var button = Kit.Button(type.ToString(), boosts, null, "OnButtonUse_Click");
				button.GetComponent<tk2dUIItem>().sendMessageTarget = button;
				var item = Kit.Add<UIBoostItem>(button);
				item.boostType = type;
				item.workingMark = Kit.Sprite("Working", button, "boost_working", false).gameObject;
				item.textCooldown = Kit.Text("Cooldown", button);
				boostItems.Add(item);
			}
			// BoostsPanel receives the list of the three items built in the loop.
			Kit.Add<BoostsPanel>(boosts).Set("boostItems", boostItems);
			var boostsAnim = Clips(boosts, "boosts_show");

			// The panels toggle uses the same self-target pattern, so OpenOrClosePanels goes to
			// its DDAnimator. That animator holds the resources and bottom panel animations plus
			// an Animator on the toggle itself.
			var toggle = Kit.Button("PanelsToggle", gui, null, "OpenOrClosePanels");
			toggle.GetComponent<tk2dUIItem>().sendMessageTarget = toggle;
			var animator = Kit.Add<DDAnimator>(toggle);
			animator.hidePanel = resourcesPanelAnim;
			animator.bottomPanel = bottomPanelAnim;
			animator.buttonAnimation = Kit.Add<Animator>(toggle);

			var tutorialButton = Kit.Button("TutorialToggle", gui, gui, "OnChangeTutorialEnabledButton_clicked");
			// The tutorial button's handler goes to gui, where this GameGUIManager lives. Its
			// Shadow and UIBlocker objects are created with the inactive flag.
			Kit.Add<GameGUIManager>(gui)
				.Set("bottomPanelAnim", bottomPanelAnim)
				.Set("resourcesPanelAnim", resourcesPanelAnim)
				.Set("timerPanelAnim", timerPanelAnim)
				.Set("shadowScene", Kit.Add<tk2dSprite>(Kit.Obj("Shadow", gui, false)))
				.Set("uiBlocker", Kit.Obj("UIBlocker", gui, false))
				.Set("changeTutorialEnabledButton", tutorialButton)
				.Set("changeTutorialEnabledLabel", Kit.Text("Label", tutorialButton))
				.windowManager = windowManager;

			// The achievement banner gets three clips, a trophy built by the main menu's Trophy
			// builder and a description pop-up. The AchievementManager on managers keeps a
			// reference to this panel.
			var achievementPanel = Kit.Add<GameAchievementPanel>(Kit.Obj("GameAchievementPanel", gui));
			achievementPanel.anim = Clips(achievementPanel.gameObject, "game_achievement_show", "game_achievement_hide", "game_achievement_hide_banner");
			achievementPanel.trophieIcon = MainMenuScene.Trophy("Trophy", achievementPanel.gameObject);
			Description(achievementPanel.gameObject);
			Kit.Add<AchievementManager>(managers).panel = achievementPanel;
			var info = Kit.Add<InfoPanelManager>(managers);
			info.panelsContainer = Kit.Obj("InfoPanels", gui).transform;
			// InfoPanelManager starts with an empty panel array and an InfoPanels container under
			// gui.
			info.panels = new InfoPanel[0];

			var missions = Kit.Add<DDMissionImplamentation>(Kit.Obj("Missions", gui));
			missions.missions = new List<GameObject>();
			// One inactive sprite per level, from 1 to Player.MAX_LEVEL inclusive, named with two
			// digits: level 7 gives Mission07 with sprite mission_07.
			for (int level = 1; level <= Player.MAX_LEVEL; level++)
				missions.missions.Add(Kit.Sprite("Mission" + level.ToString("D2"), missions.gameObject, "mission_" + level.ToString("D2"), false).gameObject);

			// StartPanel needs boostsAnim from the bottom panel, so the boosts have to be built
			// before this call.
			StartPanel(windows, boostsAnim);
			var startMessage = Kit.Window<StartMessage>("StartMessage", windows);
			Kit.Text("Text", startMessage.gameObject, "game_txt_start_message");
			Kit.Button("Ok", startMessage.gameObject, startMessage.gameObject, "OnButtonOk_Click");
			// The single-window manager on game gets the wqWindowManager of Windows and the start
			// message window.
			Kit.Add<wqSingleWindowManager>(game).Set("wndManager", windowManager)._StartMessage = startMessage;
			PausePanel(windows);
			FinishPanel(windows);
			MainMenuScene.Dialog<ConfirmPanel>("ConfirmPanel", windows, "Yes", "OnButtonYes_Clicked", "No", "OnButtonNo_Clicked");
			MainMenuScene.SettingsPanel(windows);
			GameParts.Build(game, gui, managers);
			TutorialScenes.Build(game, gui, managers);
		}

		/// <summary>
		/// Adds an Animation to go with one clip of length 0.5 per name, in the given order. With
		/// no names it returns an Animation with no clips.
		/// </summary>
		static Animation Clips(GameObject go, params string[] clips)
		{
			var anim = Kit.Add<Animation>(go);
			foreach (string clip in clips)
				anim.clips.Add(new AnimationClip(clip, 0.5f));
			return anim;
		}

		/// <summary>
		/// The description's Panel is a button that starts inactive and sends Hide to the
		/// description's own object. Its Title and Body texts are children of that panel.
		/// </summary>
		static void Description(GameObject parent)
		{
			var description = Kit.Add<AchievementDescription>(Kit.Obj("Description", parent));
			var panel = Kit.Button("Panel", description.gameObject, description.gameObject, "Hide");
			panel.SetActive(false);
			description.panel = panel;
			description.Set("textTitle", Kit.Text("Title", panel)).Set("textBody", Kit.Text("Body", panel));
		}

		static void StartPanel(GameObject windows, Animation boostsAnim)
		{
			var panel = Kit.Window<StartPanel>("StartPanel", windows);
			var go = panel.gameObject;
			panel._boosts = boostsAnim;
			panel.textTitle = Kit.Text("Title", go);
			panel.startLevelText = Kit.Text("Text", go);
			// The start picture atlas is built from four world pictures, and the Picture sprite is
			// a separate child of the panel.
			panel.startPicturesAtlas = Kit.Atlas("StartPictures", "sp_world01", "sp_world02", "sp_world03", "sp_world04");
			panel.startPictureSprite = Kit.Add<tk2dSprite>(Kit.Obj("Picture", go));
			// Four task lines, each a text mesh named Text under its own Task1 to Task4 child.
			panel.tasks = new tk2dTextMesh[4];
			for (int i = 0; i < panel.tasks.Length; i++)
				panel.tasks[i] = Kit.Text("Text", Kit.Obj("Task" + (i + 1), go));
			Kit.Button("Ok", go, go, "OnButtonOk_Click");
		}

		static void PausePanel(GameObject windows)
		{
			var go = Kit.Window<PausePanel>("PausePanel", windows).gameObject;
			Kit.Text("Title", go, "pause_txt_header");
			Kit.Button("Continue", go, go, "OnButtonContinue_Click");
			Kit.Button("Restart", go, go, "OnButtonRestart_Click");
			Kit.Button("Settings", go, go, "OnButtonSettings_Clicked");
			Kit.Button("Map", go, go, "OnButtonMap_Clicked");
			Kit.Button("Menu", go, go, "OnButtonMenu_Clicked");
		}

		static void FinishPanel(GameObject windows)
		{
			// Restart is built twice, once under the Normal group and once under the Expert group,
			// and both send OnButtonRestart_Click to the panel.
			var panel = Kit.Window<FinishPanel>("FinishPanel", windows);
			var go = panel.gameObject;
			panel.textTitle = Kit.Text("Title", go, "finish_txt_header").gameObject;
			panel.textTitleLose = Kit.Text("TitleLose", go, "finish_txt_header_lose").gameObject;
			panel.buttonGroupNormal = Kit.Obj("Normal", go);
			panel.buttonGroupExpert = Kit.Obj("Expert", go);
			panel.buttonContinue = Kit.Button("Continue", go, go, "OnButtonContinue_Click");
			Kit.Button("Restart", panel.buttonGroupNormal, go, "OnButtonRestart_Click");
			Kit.Button("Restart", panel.buttonGroupExpert, go, "OnButtonRestart_Click");
			var stars = Kit.Obj("Stars", go);
			// One inactive star sprite per possible star, Player.MAX_STARS in all, under a shared
			// Stars parent.
			panel.stars = new GameObject[Player.MAX_STARS];
			for (int i = 0; i < panel.stars.Length; i++)
				panel.stars[i] = Kit.Sprite("Star" + (i + 1), stars, "star", false).gameObject;
			panel.trophiesGroup = Kit.Obj("Trophies", go);
			// Three trophies centred on the panel and spaced 160 apart: (i - 1) * 160 gives -160,
			// 0 and 160 for i = 0, 1 and 2.
			panel.trophies = new AchievementElement[3];
			for (int i = 0; i < panel.trophies.Length; i++)
			{
				panel.trophies[i] = MainMenuScene.Trophy("Trophy" + (i + 1), panel.trophiesGroup);
				panel.trophies[i].transform.localPosition = new Vector3((i - 1) * 160f, 0f, 0f);
			}
		}
	}
}
