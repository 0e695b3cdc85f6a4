/*
 * Builds the main menu scene and holds window builders that the game and map scenes reuse. Build
 * adds the globals, a window manager, the bottom button row and the title objects, and hands
 * MainMenuManager the objects it drives. It then builds each window under Windows. Dialog,
 * SettingsPanel, AchievementsPanel, Trophy and ExtrasPanels are public and are also called from
 * GameScene and MetaMapScene. ExtrasPanels takes a suffix so the same panels send the handler
 * names each scene expects.
 */
using System;
using System.Collections.Generic;
using DDay.Localization;
using TimeManagerEngine;
using UnityEngine;
using UnityEngine.UI;

namespace DayD.Example
{
	static class MainMenuScene
	{
		public static void Build()
		{
			Globals.Build();
			var menu = Kit.Obj("MainMenu");
			var windows = Kit.Obj("Windows", menu);
			var windowManager = Kit.Add<wqWindowManager>(windows);
			// As in the other scenes, the wqSingleWindowManager on the root object is given the
			// wqWindowManager that sits on Windows.
			Kit.Add<wqSingleWindowManager>(menu).Set("wndManager", windowManager);

			// The shadow starts inactive and is handed to MainMenuManager as shadowScene.
			var shadow = Kit.Add<tk2dSprite>(Kit.Obj("Shadow", menu, false));
			var bottomPanel = Kit.Obj("BottomPanel", menu);
			var bottomPanelAnim = Kit.Add<Animation>(bottomPanel);
			bottomPanelAnim.clips.Add(new AnimationClip("bottom_panel_show", 0.5f));
			bottomPanelAnim.clips.Add(new AnimationClip("bottom_panel_hide", 0.5f));
			// Play, Profiles, Settings, Trophies and Exit send their handlers to the menu object,
			// which carries MainMenuManager.
			Kit.Button("Play", bottomPanel, menu, "MoveToMap");
			var profiles = Kit.Button("Profiles", bottomPanel, menu, "OpenPlayerPanel");
			Kit.Button("Settings", bottomPanel, menu, "OpenSettingsPanel");
			var trophies = Kit.Button("Trophies", bottomPanel, menu, "OpenAchievementsPanel");
			// Extras targets itself, so HandleOnButtonClickInMainMenu reaches its ShowWndButton.
			// That component names the ExtrasPanel window that ExtrasPanels builds at the end of
			// Build.
			var extras = Kit.Button("Extras", bottomPanel, null, "HandleOnButtonClickInMainMenu");
			extras.GetComponent<tk2dUIItem>().sendMessageTarget = extras;
			Kit.Add<ShowWndButton>(extras).wndName = "ExtrasPanel";
			var exit = Kit.Button("Exit", bottomPanel, menu, "OnButtonQuit_Click");
			// OurGames gets neither a target nor a handler, and its only added component is
			// OurGamesButton.
			Kit.Add<OurGamesButton>(Kit.Button("OurGames", bottomPanel, null, null));

			var welcome = Kit.Obj("WelcomeLabel", menu);
			// WelcomeLabel's label is a text mesh on the same object.
			Kit.Add<WelcomeLabel>(welcome).label = Kit.Add<tk2dTextMesh>(welcome);
			var gameName = Kit.Text("GameName", menu, "title_txt_game_name");
			var logo = Kit.Obj("Logo", menu);
			Kit.Add<SpriteRenderer>(logo);
			Kit.Add<DDLogoLocalization>(logo);

			Kit.Add<MainMenuManager>(menu)
				.Set("windowManager", windowManager)
				.Set("bottomPanelAnim", bottomPanelAnim)
				.Set("shadowScene", shadow)
				.Set("exitButton", exit)
				.Set("trophyButton", trophies)
				.Set("welcomeLabel", welcome)
				.Set("profilesButton", profiles)
				.Set("gameNameText", gameName.gameObject);

			PlayersPanel(windows);
			NewPlayerPanel(windows);
			Dialog<ConfirmPanel>("ConfirmPanel", windows, "Yes", "OnButtonYes_Clicked", "No", "OnButtonNo_Clicked");
			Dialog<MessagePanel>("MessagePanel", windows, "Ok", "OnButtonOk_Clicked");
			SettingsPanel(windows);
			AchievementsPanel(windows);
			// The _InMainMenu suffix makes every Extras, Art and Music button send its menu
			// variant, for example OnButtonClick_Art_InMainMenu.
			ExtrasPanels(windows, "_InMainMenu");
		}

		static void PlayersPanel(GameObject windows)
		{
			var panel = Kit.Window<PlayersPanel>("PlayersPanel", windows);
			var go = panel.gameObject;
			Kit.Text("Title", go, "profiles_txt_header");
			panel.playersElements = new List<tk2dTextMesh>();
			panel.elementsBorders = new List<GameObject>();
			// Players are numbered 1 to Player.MAX_IDS. Entry i - 1 of playersElements and of
			// elementsBorders belongs to player i, and every Player button sends
			// OnPlayerElement_Clicked to the panel.
			for (int i = 1; i <= Player.MAX_IDS; i++)
			{
				var element = Kit.Button("Player" + i, go, go, "OnPlayerElement_Clicked");
				panel.playersElements.Add(Kit.Add<tk2dTextMesh>(element));
				panel.elementsBorders.Add(Kit.Obj("Border" + i, go));
			}
			// New and Delete each keep a tk2dSpriteButton in the panel; Ok is only wired to its
			// handler.
			panel.Set("buttonNew", Kit.Add<tk2dSpriteButton>(Kit.Button("New", go, go, "OnButtonCreate_Clicked")))
				.Set("buttonDelete", Kit.Add<tk2dSpriteButton>(Kit.Button("Delete", go, go, "OnButtonDelete_Clicked")));
			Kit.Button("Ok", go, go, "OnButtonOk_Clicked");
		}

		static void NewPlayerPanel(GameObject windows)
		{
			var panel = Kit.Window<NewPlayerPanel>("NewPlayerPanel", windows);
			var go = panel.gameObject;
			Kit.Text("Title", go, "profiles_txt_header_new_player");
			// The name input is a tk2dUITextInput on its own child. Cancel keeps a
			// tk2dSpriteButton in the panel, while Ok is only wired.
			panel.Set("nameInput", Kit.Add<tk2dUITextInput>(Kit.Obj("NameInput", go)))
				.Set("cancelButton", Kit.Add<tk2dSpriteButton>(Kit.Button("Cancel", go, go, "OnButtonCancel_Clicked")));
			Kit.Button("Ok", go, go, "OnButtonOk_Clicked");
		}

		/// <summary>A window with a title, a body and its buttons (name, handler).</summary>
		public static T Dialog<T>(string name, GameObject windows, params string[] buttons) where T : wqWindowCustomClip
		{
			// Buttons come in pairs of name then handler: Yes, OnButtonYes_Clicked, No,
			// OnButtonNo_Clicked runs the loop at i = 0 and 2. An odd count makes the last name
			// read past the array's end. Title and Body are fixed child names that callers can
			// look up.
			var panel = Kit.Window<T>(name, windows);
			var go = panel.gameObject;
			panel.Set("textTitle", Kit.Text("Title", go)).Set("textBody", Kit.Text("Body", go));
			for (int i = 0; i < buttons.Length; i += 2)
				Kit.Button(buttons[i], go, go, buttons[i + 1]);
			return panel;
		}

		public static void SettingsPanel(GameObject windows)
		{
			// Each setting has a label, a value text kept by the panel, and Minus and Plus
			// buttons, except Fullscreen, which has a single button. Every handler is sent to the
			// panel itself.
			var panel = Kit.Window<SettingsPanel>("SettingsPanel", windows);
			var go = panel.gameObject;
			Kit.Text("Title", go, "settings_txt_header");
			Kit.Text("MusicLabel", go, "settings_txt_music");
			Kit.Text("SoundLabel", go, "settings_txt_sound");
			Kit.Text("FullscreenLabel", go, "settings_txt_fullscreen");
			panel.Set("musicValue", Kit.Text("MusicValue", go))
				.Set("soundValue", Kit.Text("SoundValue", go))
				.Set("fullscreenValue", Kit.Text("FullscreenValue", go));
			Kit.Button("MusicMinus", go, go, "OnMusicMinus_Clicked");
			Kit.Button("MusicPlus", go, go, "OnMusicPlus_Clicked");
			Kit.Button("SoundMinus", go, go, "OnSoundMinus_Clicked");
			Kit.Button("SoundPlus", go, go, "OnSoundPlus_Clicked");
			Kit.Button("Fullscreen", go, go, "OnFullscreen_Clicked");
			Kit.Button("Ok", go, go, "OnButtonOk_Clicked");
		}

		public static void AchievementsPanel(GameObject windows)
		{
			var panel = Kit.Window<AchievementsPanel>("AchievementsPanel", windows);
			var go = panel.gameObject;
			Kit.Text("Title", go, "achievements_txt_header");
			// One element per AchievementType value, in enum order, each named after its value.
			var types = (AchievementType[])Enum.GetValues(typeof(AchievementType));
			var elements = new AchievementElement[types.Length];
			for (int i = 0; i < types.Length; i++)
				elements[i] = Trophy(types[i].ToString(), go);
			panel.Set("elements", elements);
			// The description pop-up is built as in GameScene: a hidden Panel button sending Hide
			// to the description, with Title and Body under it.
			var description = Kit.Add<AchievementDescription>(Kit.Obj("Description", go));
			var descriptionPanel = Kit.Button("Panel", description.gameObject, description.gameObject, "Hide");
			descriptionPanel.SetActive(false);
			description.panel = descriptionPanel;
			description.Set("textTitle", Kit.Text("Title", descriptionPanel)).Set("textBody", Kit.Text("Body", descriptionPanel));
			Kit.Button("Ok", go, go, "OnButtonOk_Clicked");
		}

		public static AchievementElement Trophy(string name, GameObject parent)
		{
			// The trophy button is its own message target, so OnElement_Clicked reaches the
			// AchievementElement added to it.
			var trophy = Kit.Button(name, parent, null, "OnElement_Clicked");
			trophy.GetComponent<tk2dUIItem>().sendMessageTarget = trophy;
			var earned = Kit.Text("Earned", trophy, "achievements_txt_earned").gameObject;
			// The Earned label starts inactive.
			earned.SetActive(false);
			return Kit.Add<AchievementElement>(trophy)
				.Set("icon", Kit.Add<tk2dSprite>(Kit.Obj("Icon", trophy)))
				.Set("title", Kit.Text("Title", trophy))
				.Set("earnedMark", earned);
		}

		/// <summary>ExtrasPanel, ArtPanel and MusicPanel; suffix picks the handlers of the menu or of the map.</summary>
		public static void ExtrasPanels(GameObject windows, string suffix)
		{
			// With suffix _InMainMenu the Art button sends OnButtonClick_Art_InMainMenu. The map
			// passes an empty suffix and gets OnButtonClick_Art.
			var extras = Kit.Window<ExtrasPanel>("ExtrasPanel", windows).gameObject;
			Kit.Text("Title", extras, "extras_txt_header");
			Kit.Button("Art", extras, extras, "OnButtonClick_Art" + suffix);
			Kit.Button("Music", extras, extras, "OnButtonClick_Music" + suffix);
			Kit.Button("Cancel", extras, extras, "OnButtonClick_Cansel" + suffix);

			var art = Kit.Window<ArtPanel>("ArtPanel", windows);
			// The art panel holds three pictures. Its image and its Left and Right buttons are
			// UnityEngine.UI components rather than tk2d ones.
			art.images = new List<Sprite> { Kit.Picture("art_01"), Kit.Picture("art_02"), Kit.Picture("art_03") };
			art.currentImage = Kit.Add<Image>(Kit.Obj("Image", art.gameObject));
			art.LeftButton = Kit.Add<UnityEngine.UI.Button>(Kit.Obj("Left", art.gameObject));
			art.RightButton = Kit.Add<UnityEngine.UI.Button>(Kit.Obj("Right", art.gameObject));
			Kit.Button("Ok", art.gameObject, art.gameObject, "OnButtonClick_Ok" + suffix);

			var music = Kit.Window<MusicPanel>("MusicPanel", windows);
			// The container is created with a RectTransform, so the cast holds. SetParent with
			// false keeps its local position, rotation and scale instead of its world ones.
			music.container = (RectTransform)new GameObject("Container", typeof(RectTransform)).transform;
			music.container.SetParent(music.transform, false);
			// MusicPanel gets a prefab for its items rather than items built in the scene.
			music.extrasMusicPrefab = MusicItemPrefab();
			Kit.Button("Ok", music.gameObject, music.gameObject, "OnButtonClick_Ok" + suffix);
		}

		static GameObject MusicItemPrefab()
		{
			// The item prefab has an ExtrasMusicButton holding the play and pause sprites, a UI
			// Button whose Image starts on the play sprite, and a Label Text carrying a
			// LocalizationItem.
			var prefab = EngineHost.CreatePrefab("MusicItem");
			var item = Kit.Add<ExtrasMusicButton>(prefab);
			item.playSprite = Kit.Picture("music_play");
			item.pauseSprite = Kit.Picture("music_pause");
			var button = Kit.Add<UnityEngine.UI.Button>(Kit.Obj("Button", prefab));
			button.image = Kit.Add<Image>(button.gameObject);
			button.image.sprite = item.playSprite;
			Kit.Add<LocalizationItem>(Kit.Add<Text>(Kit.Obj("Label", prefab)).gameObject);
			return prefab;
		}
	}
}
