using System;
using System.Collections.Generic;
using System.Linq;
using DDay;
using TimeManagerEngine;
using UnityEngine;

namespace DayD.Example
{
	/// <summary>
	/// The parts of the game scene around the map: the effects (EffectManager's prefabs), the info panels over the objects,
	/// the panels of actions (work timer, missing resources, no way), the highlighting of the objects that can be worked on
	/// and of the ways blocked to an object, and what the map objects' prefabs need for them (their highlight, the flames of
	/// the fires). Prefabs are assets: they are made once and kept for every later load of the scene.
	/// </summary>
	static class GameParts
	{
		static List<EffectBase> effectPrefabs;
		static WorkPanel workPanel;
		static tk2dSpriteCollectionData highlightingAtlas;
		static tk2dSpriteCollectionData pathPointsAtlas;

		public static void Build(GameObject game, GameObject gui, GameObject managers)
		{
			if (effectPrefabs == null)
				Create(game.transform.Find("Objects").GetComponent<ObjectsManager>().objectPrefabs);
			managers.GetComponent<EffectManager>().effectPrefabs = new List<EffectBase>(effectPrefabs);

			Kit.Add<ObjectsHighlighter>(managers).Set("highlightingAtlas", highlightingAtlas);
			managers.GetComponent<PathesHighlighter>().prefab_PathPoint.GetComponent<tk2dSprite>().SetSprite(pathPointsAtlas, "path_point_green");

			var info = managers.GetComponent<InfoPanelManager>();
			info.panels = new InfoPanel[Enum.GetValues(typeof(ResourceType)).Length];
			for (int i = 0; i < info.panels.Length; i++)
				info.panels[i] = InfoPanel(i + 1, info.panelsContainer.gameObject);
			// Panels over objects higher than this go below them.
			Kit.Obj("UpperLimitMarker", gui).transform.localPosition = new Vector3(0f, 250f, 0f);

			var actionPanels = managers.GetComponent<ActionPanelsManager>();
			var container = Kit.Obj("ActionPanels", gui);
			actionPanels.prefab_workPanel = workPanel;
			actionPanels.panelsContainer = container.transform;
			actionPanels.noResourcesPanel = NoResourcesPanel(container);
			actionPanels.noWayPanel = Kit.Sprite("NoWayPanel", container, "panel_no_way", false).gameObject;
		}

		static void Create(List<BaseObject> objectPrefabs)
		{
			effectPrefabs = new List<EffectBase>
			{
				Effect<EffectResourcesGroup>(EffectType.kEffect_ResourceGroup),
				Resource(EffectType.kEffect_FlyUpResurces, "resource_fly_up"),
				Resource(EffectType.kEffect_FallDownResource, "resource_fall_down"),
				Animated(EffectType.kEffect_FarmGrow, "effect_farm_grow", 30),
				Animated(EffectType.kEffect_LevelFinish, "effect_fireworks", 60),
				Animated(EffectType.kEffect_StoneDestruction, "effect_stone_destruction", 12),
				Animated(EffectType.kEffect_WoodDestruction, "effect_wood_destruction", 12),
				Animated(EffectType.kEffect_WorkSpark, "effect_work_spark", 8)
			};
			workPanel = WorkPanel();
			highlightingAtlas = Kit.Atlas("HighlightingAtlas", objectPrefabs.Select(p => p.spriteObject.CurrentSprite.name).Distinct().ToArray());
			pathPointsAtlas = Kit.Atlas("PathPoints", "path_point_green", "path_point_red");
			foreach (BaseObject prefab in objectPrefabs)
			{
				Kit.Add<HighlightingObject>(prefab.gameObject);
				var bonfire = prefab.GetComponent<DDBonfireFire>();
				if (bonfire != null)
					bonfire.fire = Animator(Kit.Sprite("Fire", prefab.gameObject, "bonfire_fire", false).gameObject, "bonfire_fire", 8);
			}
		}

		static T Effect<T>(EffectType type) where T : EffectBase
		{
			var effect = Kit.Add<T>(EngineHost.CreatePrefab(type.ToString().Replace("kEffect_", "Effect")));
			effect.type = type;
			return effect;
		}

		/// <summary>An effect that a sprite animation of so many frames (at 30 a second) plays.</summary>
		static EffectBase Animated(EffectType type, string clip, int frames)
		{
			var effect = Effect<EffectBase>(type);
			Kit.Add<tk2dSprite>(effect.gameObject).SetSprite(clip);
			Animator(effect.gameObject, clip, frames);
			return effect;
		}

		static tk2dSpriteAnimator Animator(GameObject go, string clip, int frames)
		{
			var animator = Kit.Add<tk2dSpriteAnimator>(go);
			animator.Library = Kit.Add<tk2dSpriteAnimation>(EngineHost.CreatePrefab(clip));
			animator.Library.clips = new[] { new tk2dSpriteAnimationClip { name = clip, fps = 30f, frameCount = frames } };
			return animator;
		}

		/// <summary>A resource won or spent: its icon and amount (EffectResourcesGroup sets them), moved by a clip.</summary>
		static EffectBase Resource(EffectType type, string clip)
		{
			var effect = Effect<EffectBase>(type);
			var go = effect.gameObject;
			Kit.Add<Animation>(go).clip = new AnimationClip(clip, 1f);
			Icon("Icon", go);
			Kit.Text("Value", go).transform.localPosition = new Vector3(30f, 0f, 0f);
			return effect;
		}

		static GameIconView Icon(string name, GameObject parent)
		{
			return Kit.Add<GameIconView>(Kit.Sprite(name, parent, "").gameObject);
		}

		/// <summary>
		/// The info panel for so many kinds of needed resources: the title, what the action needs (a label, then an icon and
		/// amount for each kind) and what it gives (a label, an icon and amount).
		/// </summary>
		static InfoPanel InfoPanel(int needKinds, GameObject container)
		{
			var panel = Kit.Add<InfoPanel>(Kit.Obj("Panel" + needKinds, container, false));
			var go = panel.gameObject;
			Kit.Sprite("Back", go, "info_panel_" + needKinds);
			panel.textTitle = Kit.Text("Title", go);
			panel.needGroup = Kit.Obj("Need", go);
			panel.textNeed = Kit.Text("Label", panel.needGroup);
			panel.needIcons = new GameIconView[needKinds];
			panel.needValues = new tk2dTextMesh[needKinds];
			for (int i = 0; i < needKinds; i++)
			{
				panel.needIcons[i] = Icon("Icon" + (i + 1), panel.needGroup);
				panel.needIcons[i].transform.localPosition = new Vector3(80f + 90f * i, 0f, 0f);
				panel.needValues[i] = Kit.Text("Value" + (i + 1), panel.needGroup);
				panel.needValues[i].transform.localPosition = new Vector3(115f + 90f * i, 0f, 0f);
			}
			panel.giveGroup = Kit.Obj("Give", go);
			panel.textGive = Kit.Text("Label", panel.giveGroup);
			panel.giveIcons = Icon("Icon", panel.giveGroup);
			panel.giveIcons.transform.localPosition = new Vector3(80f, 0f, 0f);
			panel.giveValues = Kit.Text("Value", panel.giveGroup);
			panel.giveValues.transform.localPosition = new Vector3(115f, 0f, 0f);
			panel.enoughColor = new Color(0.2f, 0.8f, 0.2f);
			panel.notEnoughColor = Color.red;
			return panel;
		}

		/// <summary>The panel over an object while units work on it: the seconds left.</summary>
		static WorkPanel WorkPanel()
		{
			var go = EngineHost.CreatePrefab("WorkPanel");
			var panel = Kit.Add<WorkPanel>(go);
			Kit.Add<tk2dSprite>(go).SetSprite("work_panel");
			panel.textTimer = Kit.Text("Timer", go);
			return panel;
		}

		/// <summary>What an action lacks: "Need:", then an icon and amount for each kind of material missing.</summary>
		static NoResourcesPanel NoResourcesPanel(GameObject container)
		{
			var panel = Kit.Add<NoResourcesPanel>(Kit.Obj("NoResourcesPanel", container, false));
			var go = panel.gameObject;
			Kit.Sprite("Back", go, "panel_no_resources");
			Kit.Text("Label", go, "game_hnt_need");
			int kinds = (int)ResourceType.Res_Worker;
			panel.icon = new GameIconView[kinds];
			panel.textValue = new tk2dTextMesh[kinds];
			for (int i = 0; i < kinds; i++)
			{
				panel.icon[i] = Icon("Icon" + (i + 1), go);
				panel.icon[i].transform.localPosition = new Vector3(80f + 90f * i, 0f, 0f);
				panel.textValue[i] = Kit.Text("Value" + (i + 1), go);
				panel.textValue[i].transform.localPosition = new Vector3(115f + 90f * i, 0f, 0f);
			}
			return panel;
		}
	}
}
