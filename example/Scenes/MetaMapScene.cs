/*
 * Builds either map scene. The secondary flag picks levels 51 to 60 or 1 to Player.MAX_LEVEL, and
 * sets which scene the next-map button reports. Build adds the globals and window managers, the
 * bottom button row, one button per level, environment objects, clouds, the next-map button,
 * MetaMapManager with its buttons and loading sprites, a rate prompt, and the windows. The level
 * buttons share one atlas built before the loop, and most windows come from the main menu's
 * builders.
 */
using System.Linq;
using TimeManagerEngine;
using UI;
using UnityEngine;

namespace DayD.Example
{
	/// <summary>
	/// MetaMap (levels 1 to 50) and SecondaryMetaMap (levels 51 to 60).
	/// </summary>
	static class MetaMapScene
	{
		public static void Build(bool secondary)
		{
			Globals.Build();
			var map = Kit.Obj("MetaMap");
			var windows = Kit.Obj("Windows", map);
			var windowManager = Kit.Add<wqWindowManager>(windows);
			Kit.Add<wqSingleWindowManager>(map).Set("wndManager", windowManager);

			var bottomPanel = Kit.Obj("BottomPanel", map);
			var bottomPanelAnim = Kit.Add<Animation>(bottomPanel);
			bottomPanelAnim.clips.Add(new AnimationClip("bottom_panel_show", 0.5f));
			bottomPanelAnim.clips.Add(new AnimationClip("bottom_panel_hide", 0.5f));
			// Play, Menu, Settings, Trophies, Buy and Restore send to the map object, which
			// carries MetaMapManager.
			Kit.Button("Play", bottomPanel, map, "MoveToGame");
			Kit.Button("Menu", bottomPanel, map, "MoveToMainMenu");
			Kit.Button("Settings", bottomPanel, map, "OpenSettingsPanel");
			var trophies = Kit.Button("Trophies", bottomPanel, map, "OpenAchievementsPanel");
			// These two open windows by name, ExtrasPanel and UnlockLevelsPanel, which are both
			// built at the end of Build.
			WindowButton("Extras", bottomPanel, "ExtrasPanel");
			WindowButton("Unlock", bottomPanel, "UnlockLevelsPanel");
			var buy = Kit.Button("Buy", bottomPanel, map, "OnButtonBuy_Clicked");
			var restore = Kit.Button("Restore", bottomPanel, map, "OnButtonRestore_Clicked");

			var levels = Kit.Obj("Levels", map);
			var atlas = Kit.Atlas("MapAtlas", "spot_1", "spot_2", "spot_3", "spot_4", "spot_5", "foot_1", "foot_2", "foot_3", "foot_4", "foot_5");
			// Both ends are inclusive: the secondary map gets levels 51 to 60, ten buttons.
			int first = secondary ? 51 : 1;
			int last = secondary ? 60 : Player.MAX_LEVEL;
			for (int level = first; level <= last; level++)
				LevelButton(level, levels, atlas);
			// The select effect is a single sprite that MetaMapManager keeps as selectEffect.
			var selectEffect = Kit.Sprite("SelectEffect", map, "select_effect");

			var environment = Kit.Obj("Environment", map);
			// One environment object every ten levels, starting four after the first. For first =
			// 1 that gives 5, 15, 25 and so on up to last. The secondary map gets only 55, since
			// 65 is past 60.
			for (int level = first + 4; level <= last; level += 10)
			{
				var env = Kit.Add<MapEnvironmentObject>(Kit.Obj("Environment" + level, environment));
				env.levelNum = level;
				// The environment sprite starts inactive and gets its own Animation with a
				// one-second env_idle clip.
				env.envObject = Kit.Sprite("Object", env.gameObject, "env_" + level, false).gameObject;
				env.anim = Kit.Add<Animation>(env.envObject);
				env.anim.clip = new AnimationClip("env_idle", 1f);
			}

			var sky = Kit.Obj("Sky", map);
			var cloudAtlas = Kit.Atlas("CloudAtlas", "cloud_1", "cloud_2", "cloud_3", "cloud_4");
			// Four clouds share one atlas, and cloud N shows the sprite cloud_N from it.
			for (int index = 1; index <= 4; index++)
			{
				var cloud = Kit.Add<SkyCloud>(Kit.Obj("Cloud" + index, sky));
				cloud.index = index;
				cloud.cloudAtlas = cloudAtlas;
				cloud.cloudSprite = Kit.Add<tk2dSprite>(cloud.gameObject);
				cloud.cloudSprite.SetSprite(cloudAtlas, "cloud_" + index);
			}

			// NextMap is its own message target, so HandleOnButtonClick reaches
			// DDNextMetaMapButton. That component keeps the button's sprite button, its UI item
			// and a Disabled sprite.
			var next = Kit.Button("NextMap", map, null, "HandleOnButtonClick");
			next.GetComponent<tk2dUIItem>().sendMessageTarget = next;
			var nextButton = Kit.Add<DDNextMetaMapButton>(next);
			nextButton.tk2dSpriteButton = Kit.Add<tk2dSpriteButton>(next);
			nextButton.tk2dUIItem = next.GetComponent<tk2dUIItem>();
			nextButton.disabledGameObject = Kit.Sprite("Disabled", next, "next_map_disabled").gameObject;
			nextButton._currentScene = secondary ? CurrentScene.SecondaryMetaMap : CurrentScene.MetaMap;

			// MetaMapManager keeps tk2dSpriteButtons and labels for Buy and Restore, plus two
			// loading sprites created inactive.
			var manager = Kit.Add<MetaMapManager>(map)
				.Set("bottomPanelAnim", bottomPanelAnim)
				.Set("shadowScene", Kit.Add<tk2dSprite>(Kit.Obj("Shadow", map, false)))
				.Set("trophyButton", trophies);
			manager.windowManager = windowManager;
			manager.selectEffect = selectEffect.gameObject;
			manager.m_BuyButton = Kit.Add<tk2dSpriteButton>(buy);
			manager.m_BuyButtonLabel = Kit.Text("Label", buy, "map_btn_buy");
			manager.m_RestoreButton = Kit.Add<tk2dSpriteButton>(restore);
			manager.m_RestoreButtonLabel = Kit.Text("Label", restore, "map_btn_restore");
			manager.m_ShadowBack = Kit.Sprite("LoadingShadow", map, "loading_shadow", false);
			manager.m_SpriteAnim = Kit.Sprite("LoadingSprite", map, "loading", false);

			// The rate prompt's Panel starts inactive. Its three buttons have no target or
			// handler, and only their tk2dUIItems are handed to RateWindow.
			var rate = Kit.Obj("RateWindow", map);
			var ratePanel = Kit.Obj("Panel", rate, false);
			Kit.Text("Text", ratePanel, "rate_dlg_rate_game");
			var rateWindow = Kit.Add<RateWindow>(rate).Set("_panel", ratePanel);
			rateWindow.RateNow = Kit.Button("RateNow", ratePanel, null, null).GetComponent<tk2dUIItem>();
			rateWindow.RateLater = Kit.Button("RateLater", ratePanel, null, null).GetComponent<tk2dUIItem>();
			rateWindow.NotNow = Kit.Button("NotNow", ratePanel, null, null).GetComponent<tk2dUIItem>();

			var locked = MainMenuScene.Dialog<LockMessagePanel>("LockMessagePanel", windows, "Ok", "OnButtonClick_Ok");
			// This relies on Dialog naming its texts Title and Body. Under other names Find
			// returns null, and reading gameObject from it throws.
			locked.transform.Find("Title").gameObject.AddComponent<LocalizationItem>().Set("stringId", "map_txt_locked_header");
			locked.transform.Find("Body").gameObject.AddComponent<LocalizationItem>().Set("stringId", "map_dlg_locked");
			UnlockLevelsPanel(windows);
			// The empty suffix makes the Extras buttons send the map's handler names, for example
			// OnButtonClick_Ok.
			MainMenuScene.ExtrasPanels(windows, "");
			MainMenuScene.AchievementsPanel(windows);
			MainMenuScene.SettingsPanel(windows);
		}

		static void WindowButton(string name, GameObject parent, string wndName)
		{
			// The button is its own message target, so HandleOnButtonClick reaches the
			// ShowWndButton that holds the window name.
			var button = Kit.Button(name, parent, null, "HandleOnButtonClick");
			button.GetComponent<tk2dUIItem>().sendMessageTarget = button;
			Kit.Add<ShowWndButton>(button).wndName = wndName;
		}

		static void LevelButton(int level, GameObject parent, tk2dSpriteCollectionData atlas)
		{
			// Names use two digits and x is the level times 100: level 3 gives Level03 at x 300,
			// and level 51 gives Level51 at x 5100.
			var go = Kit.Obj("Level" + level.ToString("D2"), parent);
			go.transform.localPosition = new Vector3(level * 100f, 0f, 0f);
			Kit.Add<tk2dUIItem>(go);
			Kit.Add<ButtonSound>(go);
			var button = Kit.Add<MapLevelButton>(go);
			button.levelNum = level;
			button.btnCollider = Kit.Add<BoxCollider>(go);
			button.btnRenderer = Kit.Add<MeshRenderer>(go);
			button.mapButtonAtlas = atlas;
			button.buttonSprite = Kit.Add<tk2dSprite>(go);
			button.footSprite = Kit.Add<tk2dSprite>(Kit.Obj("Foot", go));
			button.flag = Kit.Sprite("Flag", go, "flag").gameObject;
			button.starsGroup = Kit.Obj("Stars", go);
			// One star sprite per possible star, Star1 to Star{Player.MAX_STARS}, under the
			// button's Stars group.
			button.stars = Enumerable.Range(1, Player.MAX_STARS).Select(i => Kit.Sprite("Star" + i, button.starsGroup, "star").gameObject).ToArray();
			button.road = Kit.Sprite("Road", go, "road").gameObject;
		}

		static void UnlockLevelsPanel(GameObject windows)
		{
			// The panel keeps its three labels, buttons, loading animations and loading sprites.
			// Every handler goes to the panel's own object.
			var panel = Kit.Window<UnlockLevelsPanel>("UnlockLevelsPanel", windows);
			var go = panel.gameObject;
			panel.unlockLevelsLabel = Kit.Text("UnlockLevelsLabel", go, "unlock_txt_unlock_levels");
			panel.noAdvertisementLabel = Kit.Text("NoAdvertisementLabel", go, "unlock_txt_no_advertisement");
			panel.noInternetLabel = Kit.Text("NoInternetLabel", go, "unlock_txt_no_internet");
			var buy = Kit.Button("Buy", go, go, "OnButtonBuy_Clicked");
			panel.m_BuyButton = Kit.Add<tk2dSpriteButton>(buy);
			panel.m_BuyAnim = Animator(Kit.Obj("BuyAnim", buy), "buy_loading");
			panel.m_BuyLabel = Kit.Text("Label", buy, "map_btn_buy");
			var play = Kit.Button("Play", go, go, "OnButtonVideo_Clicked");
			panel.m_PlayButton = Kit.Add<tk2dSpriteButton>(play);
			panel.m_PlayAnim = Animator(Kit.Obj("PlayAnim", play), "play_loading");
			panel.m_PlayIcon = Kit.Sprite("PlayIcon", play, "play_icon");
			Kit.Button("Close", go, go, "OnButtonClose_Clicked");
			panel.m_ShadowBack = Kit.Sprite("LoadingShadow", go, "loading_shadow", false);
			panel.m_SpriteAnim = Kit.Sprite("LoadingSprite", go, "loading", false);
		}

		static tk2dSpriteAnimator Animator(GameObject go, string clip)
		{
			// The animator's library lives on a prefab named after the clip and holds a single
			// eight-frame clip of that name. The sprite on go is set to the same name.
			var animator = Kit.Add<tk2dSpriteAnimator>(go);
			animator.Library = Kit.Add<tk2dSpriteAnimation>(EngineHost.CreatePrefab(clip));
			animator.Library.clips = new[] { new tk2dSpriteAnimationClip { name = clip, frameCount = 8 } };
			Kit.Add<tk2dSprite>(go).SetSprite(clip);
			return animator;
		}
	}
}
