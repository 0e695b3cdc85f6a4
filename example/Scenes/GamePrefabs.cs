using System;
using System.Collections.Generic;
using System.Linq;
using DDay;
using TimeManagerEngine;
using UnityEngine;

namespace DayD.Example
{
	/// <summary>
	/// The prefabs of the game scene, as Unity's prefab files would hold them: a map object for each object type
	/// (ObjectsManager.objectPrefabs), the units that the houses send, the enemies, the parts that obstacles add to
	/// themselves and the fog clips. Prefabs are assets: they are made once and kept for every later load of the scene.
	/// </summary>
	static class GamePrefabs
	{
		// The fireman houses' sprites: the names that House.SetSnowSprite gives them in the snow, without "_snow".
		static readonly string[] FiremanStations = { "DinosaurStation_lvl1__00000", "DinosaurStation_lvl2_00000", "DinosaurStation_lvl3__00000" };

		static tk2dSpriteCollectionData objectsAtlas;
		static tk2dSpriteCollectionData obstaclesAtlas;
		static tk2dSpriteCollectionData snowAtlas;
		static List<BaseObject> objectPrefabs;
		static GameObject worker;
		static GameObject wizard;
		static GameObject humorist;
		static GameObject fireman;
		static GameObject claw;
		static GameObject gremlin;
		static GameObject obstaclePart;
		static GameObject fern;

		public static void Build(ObjectsManager manager)
		{
			if (objectPrefabs == null)
				Create();
			manager.objectPrefabs = new List<BaseObject>(objectPrefabs);
			manager.prefab_worker = worker;
			manager.prefab_wizard = wizard;
			manager.prefab_humorist = humorist;
			manager.prefab_fireman = fireman;
			manager.prefab_claw = claw;
			manager.prefab_gremlin = gremlin;
			manager.prefab_obstacle = obstaclePart;
			manager.prefab_fern = fern;
			// FogAnimation plays them back and forth: the fog breathes in alpha and in size.
			manager.clip_fog_alpha = new wqCustomClip
			{
				keyTimes = new[] { 0f, 3f },
				alphaKeys = new[] { 0.75f, 1f },
				scaleKeys = new[] { Vector3.one, Vector3.one }
			};
			manager.clip_fog_scale = new wqCustomClip
			{
				keyTimes = new[] { 0f, 4f },
				alphaKeys = new[] { 1f, 1f },
				scaleKeys = new[] { Vector3.one, new Vector3(1.05f, 1.05f, 1f) }
			};
		}

		static void Create()
		{
			List<ObjectType> types = MapObjectTypes().ToList();
			objectsAtlas = Kit.Atlas("ObjectsAtlas", types.Where(t => !GameConsts.IsObstacle(t)).Select(SpriteName).Concat(ObjectSprites()).Distinct().ToArray());
			obstaclesAtlas = Kit.Atlas("ObstaclesAtlas", types.Where(GameConsts.IsObstacle).Select(SpriteName).Concat(ObstacleSprites()).Distinct().ToArray());
			snowAtlas = Kit.Atlas("SnowAtlas", SnowSprites().ToArray());

			objectPrefabs = types.Select(MapObject).ToList();
			worker = Worker().gameObject;
			wizard = Wizard().gameObject;
			humorist = Unit<Humorist>("Humorist").gameObject;
			fireman = Unit<Fireman>("Fireman").gameObject;
			claw = Claw().gameObject;
			gremlin = Gremlin().gameObject;
			obstaclePart = ObstaclePart();
			fern = Fern();
		}

		/// <summary>The types a level places on the map: all but "none" and the enemies, which come from prefab_claw and prefab_gremlin.</summary>
		static IEnumerable<ObjectType> MapObjectTypes()
		{
			return Enum.GetValues(typeof(ObjectType)).Cast<ObjectType>().Distinct()
				.Where(t => t != ObjectType.NULL && !GameConsts.IsClaw(t) && !GameConsts.IsGremlin(t));
		}

		/// <summary>The prefab of a type, with the class whose code handles that type.</summary>
		static BaseObject MapObject(ObjectType type)
		{
			if (GameConsts.IsBuildingPlace(type))
				return MapObject<BuildingArea>(type);
			if (GameConsts.IsHouse(type) || GameConsts.IsFiremanHouse(type) || GameConsts.IsWizardHouse(type) || GameConsts.IsHumoristHouse(type))
				return House(type);
			if (GameConsts.IsProductionBuilding(type))
			{
				var building = MapObject<BaseBuilding>(type);
				building.level = Level(type);
				return building;
			}
			if (GameConsts.IsFarm(type))
				return MapObject<Farm>(type);
			if (GameConsts.IsHall(type))
				return Hall(type);
			if (GameConsts.IsPortal(type))
				return Portal(type);
			if (GameConsts.IsGardenTree(type))
			{
				var tree = MapObject<GardenTree>(type);
				tree.treeNum = 1;
				tree.bed = Kit.Sprite("Bed", tree.gameObject, "garden_bed_1", false).gameObject;
				return tree;
			}
			if (GameConsts.IsMagicTree(type))
			{
				var tree = MapObject<MagicTree>(type);
				tree.m_Animator = Kit.Add<Animation>(tree.gameObject);
				tree.m_Animator.clip = new AnimationClip("magic_tree_restore", 1f);
				return tree;
			}
			if (GameConsts.IsFishNet(type))
				return MapObject<FishNet>(type);
			if (GameConsts.IsDeadTree(type))
				return MapObject<DeadTree>(type);
			if (GameConsts.IsAltar(type))
				return MapObject<Altar>(type);
			if (GameConsts.IsCastle(type))
				return MapObject<Castle>(type);
			if (GameConsts.IsStoneheadge(type))
				return MapObject<Stoneheadge>(type);
			if (GameConsts.IsBeeHives(type))
				return MapObject<Beehives>(type);
			if (GameConsts.IsTower(type))
				return MapObject<Tower>(type);
			if (GameConsts.IsCableway(type))
				return MapObject<Cableway>(type);
			if (GameConsts.IsWharf(type))
				return MapObject<Wharf>(type);
			if (GameConsts.IsStatue(type))
				return MapObject<Statue>(type);
			if (GameConsts.IsWaterColumn(type))
			{
				var column = MapObject<WaterColumn>(type);
				column.waterPoint = new WorkPoint { visualPoint = Kit.Obj("WaterPoint", column.gameObject).transform };
				column.queuePoints = new WorkPoint[4];
				for (int i = 0; i < column.queuePoints.Length; i++)
				{
					column.queuePoints[i] = new WorkPoint { visualPoint = Kit.Obj("QueuePoint" + (i + 1), column.gameObject).transform };
					column.queuePoints[i].visualPoint.localPosition = new Vector3(30f * (i + 1), -20f, 0f);
				}
				column.bucket = Kit.Sprite("Bucket", column.gameObject, "bucket", false).gameObject;
				return column;
			}
			if (GameConsts.IsObst_Sleepyhead(type))
			{
				var sleepyhead = MapObject<Sleepyhead>(type);
				sleepyhead.renderer_pathBlocker = PathBlocker(sleepyhead.gameObject, true);
				return sleepyhead;
			}
			if (GameConsts.IsObst_Troll(type))
				return MapObject<Troll>(type);
			// Resources too: the gifts an altar makes are resources that know their creator.
			if (GameConsts.IsObstacle(type) || GameConsts.IsResource(type))
				return Obstacle(type);
			return MapObject<BaseMapObject>(type);
		}

		/// <summary>
		/// A map object: its sprite in its atlas, the renderer and collider that BaseObject turns on and off, and the UI
		/// item whose click BaseMapObject listens to. Obstacles and resources pick their atlas (or its snow version) through
		/// an AtlasPicker.
		/// </summary>
		static T MapObject<T>(ObjectType type) where T : BaseObject
		{
			var go = EngineHost.CreatePrefab(type.ToString());
			var obj = Kit.Add<T>(go);
			obj.ObjectType = type;
			obj.objectsAtlas = GameConsts.IsObstacle(type) ? obstaclesAtlas : objectsAtlas;
			obj.spriteObject = Kit.Add<tk2dSprite>(go);
			obj.spriteObject.SetSprite(obj.objectsAtlas, SpriteName(type));
			Kit.Add<MeshRenderer>(go);
			Kit.Add<MeshCollider>(go);
			obj.uiItem = Kit.Add<tk2dUIItem>(go);
			if (GameConsts.IsObstacle(type) || GameConsts.IsResource(type))
				Picker(go);
			return obj;
		}

		static AtlasPicker Picker(GameObject go)
		{
			var picker = Kit.Add<AtlasPicker>(go);
			picker.ObjectsAtlasObstacles = obstaclesAtlas;
			picker.ObjectsAtlasSnow = snowAtlas;
			return picker;
		}

		static int Level(ObjectType type)
		{
			string name = type.ToString();
			return int.Parse(name.Substring(name.Length - 2));
		}

		/// <summary>
		/// A house of workers, firemen, wizards or the humorist: the workers at home (their animation), an icon for each
		/// worker at home and, for the fireman houses, an icon for each fireman not yet come (shown by House.ShowFiremanIcons).
		/// </summary>
		static House House(ObjectType type)
		{
			var house = MapObject<House>(type);
			var go = house.gameObject;
			house.level = Level(type);
			if (GameConsts.IsHouse(type))
				Kit.Add<DDBonfireFire>(go);
			// Unit.OnReturnedToHouse fills the houses of this tag with the firemen that a reward brings.
			if (GameConsts.IsFiremanHouse(type))
				go.tag = "RaptorStantion";
			string clip = type.ToString().ToLower() + "_at_home";
			var atHome = Kit.Sprite("WorkersAtHome", go, clip);
			house.anim_workerAtHome = Kit.Add<BuildingAnimation>(atHome.gameObject);
			var animator = Kit.Add<tk2dSpriteAnimator>(atHome.gameObject);
			animator.Library = Kit.Add<tk2dSpriteAnimation>(EngineHost.CreatePrefab(clip));
			var clips = GameConsts.IsFiremanHouse(type) ? new[] { clip, clip + "_snow" } : new[] { clip };
			animator.Library.clips = Array.ConvertAll(clips, c => new tk2dSpriteAnimationClip { name = c, frameCount = 8 });
			house.iconUnit = new tk2dBaseSprite[house.level];
			for (int i = 1; i <= house.level; i++)
			{
				house.iconUnit[i - 1] = Kit.Sprite("IconUnit0" + i, go, "icon_unit");
				Kit.Add<MeshRenderer>(house.iconUnit[i - 1].gameObject);
				if (GameConsts.IsFiremanHouse(type))
					Kit.Sprite("IconUnitDis0" + i, go, "icon_unit_dis", false);
			}
			return house;
		}

		/// <summary>The market: its lights, the trade it offers (the level's data sets it) and the panel shown on it.</summary>
		static Hall Hall(ObjectType type)
		{
			var hall = MapObject<Hall>(type);
			var go = hall.gameObject;
			// GameIconView finds its sprite among active objects only: the trade is shown on the market all along.
			var trade = Kit.Obj("Trade", go);
			hall.lbl_title = Kit.Text("Title", trade);
			hall.icon_from = Icon("IconFrom", trade);
			hall.lbl_from = Kit.Text("From", trade);
			hall.icon_to = Icon("IconTo", trade);
			hall.lbl_to = Kit.Text("To", trade);
			hall.tradePanel = Kit.Sprite("TradePanel", go, "market_trade_panel", false).gameObject;
			hall.enoughColor = new Color(0.2f, 0.8f, 0.2f);
			hall.notEnoughColor = Color.red;
			hall.lights = new List<GameObject>();
			for (int i = 1; i <= 3; i++)
				hall.lights.Add(Kit.Sprite("Light" + i, go, "market_light").gameObject);
			return hall;
		}

		static GameIconView Icon(string name, GameObject parent)
		{
			return Kit.Add<GameIconView>(Kit.Sprite(name, parent, "").gameObject);
		}

		/// <summary>A portal: its snow atlas and the animation of a unit going through, named after the portal's sprite.</summary>
		static Portal Portal(ObjectType type)
		{
			var portal = MapObject<Portal>(type);
			var go = portal.gameObject;
			Picker(go);
			var animator = Kit.Add<tk2dSpriteAnimator>(go);
			animator.Library = Kit.Add<tk2dSpriteAnimation>(EngineHost.CreatePrefab("portal_teleport"));
			animator.Library.clips = new[]
			{
				new tk2dSpriteAnimationClip { name = "portal_green", frameCount = 8 },
				new tk2dSpriteAnimationClip { name = "portal_green_snow", frameCount = 8 }
			};
			return portal;
		}

		/// <summary>
		/// An obstacle and what Obstacle.Init reaches on it: the flip of the animals, the work points that it scales, the
		/// fire of the bonfire and the path blocker of the fern (Init shows it).
		/// </summary>
		static Obstacle Obstacle(ObjectType type)
		{
			var obstacle = MapObject<Obstacle>(type);
			var go = obstacle.gameObject;
			bool bigAnimal = GameConsts.IsDinosaur(type) || GameConsts.IsDinosaurBos(type) || GameConsts.IsFatso(type);
			if (bigAnimal || GameConsts.IsRaptor(type))
				Kit.Add<Flip2DObj>(go);
			if (bigAnimal)
				Kit.Obj("WorkPoints", go);
			if (GameConsts.IsBonfire(type))
				Kit.Add<DDBonfireFire>(go);
			if (GameConsts.IsObst_Fern(type))
				obstacle.renderer_pathBlocker = PathBlocker(go, false);
			return obstacle;
		}

		static Renderer PathBlocker(GameObject parent, bool active)
		{
			return Kit.Add<MeshRenderer>(Kit.Sprite("PathBlocker", parent, "path_blocker", active).gameObject);
		}

		/// <summary>The animal that Obstacle.Init puts on some obstacles (Fatso, pterodactel, archeopteryx).</summary>
		static GameObject ObstaclePart()
		{
			var go = EngineHost.CreatePrefab("ObstaclePart");
			Kit.Add<tk2dSprite>(go).Collection = obstaclesAtlas;
			Kit.Add<MeshRenderer>(go);
			Kit.Add<MeshCollider>(go);
			Picker(go);
			return go;
		}

		/// <summary>The fern that opens (its animator's IsOpened) and its idle particles, turned by Obstacle.Init.</summary>
		static GameObject Fern()
		{
			var go = EngineHost.CreatePrefab("Fern");
			Kit.Add<Animator>(go);
			Kit.Add<ParticleSystem>(Kit.Obj("IdleParticles", go));
			return go;
		}

		/// <summary>A unit: its animated model and its effects (stun, speed boost trail, slow down).</summary>
		static T Unit<T>(string name) where T : Unit
		{
			var go = EngineHost.CreatePrefab(name);
			var unit = Kit.Add<T>(go);
			var model = Kit.Obj("Model", go);
			unit.modelTransfrom = model.transform;
			unit.animator = Kit.Add<Animator>(model);
			unit.effect_stun = Kit.Sprite("EffectStun", go, "effect_stun", false).gameObject;
			unit.effect_speedBoost = Kit.Obj("EffectSpeedBoost", go, false);
			Kit.Add<TrailRenderer>(unit.effect_speedBoost);
			unit.effect_slowDown = Kit.Sprite("EffectSlowDown", go, "effect_slowdown", false).gameObject;
			return unit;
		}

		/// <summary>The worker: the events of its animations, where their effects start, the trigger claws catch it by and the icon of what it carries.</summary>
		static Worker Worker()
		{
			var worker = Unit<Worker>("Worker");
			var go = worker.gameObject;
			var model = worker.modelTransfrom.gameObject;
			Kit.Add<WorkerAnimationEvents>(model).target = worker;
			worker.pickEffectTransform = Kit.Obj("PickEffect", model).transform;
			worker.hummerEffectTransform = Kit.Obj("HummerEffect", model).transform;
			worker.axeEffectTransform = Kit.Obj("AxeEffect", model).transform;
			worker._collider = Kit.Obj("Collider", go);
			Kit.Add<CircleCollider2D>(worker._collider).radius = 30f;
			worker.ico_res = Kit.Sprite("IcoRes", go, "", false);
			return worker;
		}

		/// <summary>The wizard: the events of its animations, its cast (the effect and the clip whose length sets the cast's speed), the meat for raptors and the icon of what it carries.</summary>
		static Wizard Wizard()
		{
			var wizard = Unit<Wizard>("Wizard");
			var go = wizard.gameObject;
			var model = wizard.modelTransfrom.gameObject;
			Kit.Add<WizardAnimationEvents>(model).target = wizard;
			wizard.Set("meat", Kit.Sprite("Meat", model, "meat", false).gameObject);
			wizard.effect_cast = Kit.Add<ParticleSystem>(Kit.Obj("EffectCast", go, false));
			// The cast's clip strikes halfway and ends the work at its end (Wizard.GetAnimationSpeed stretches it to the work's time).
			wizard.castClip = new AnimationClip("druidCast", 2f);
			wizard.castClip.events = new[]
			{
				new AnimationEvent { time = 1f, functionName = "SpawnCastEffect" },
				new AnimationEvent { time = 2f, functionName = "CastEffectEnded" }
			};
			wizard.animator.runtimeAnimatorController = new RuntimeAnimatorController { animationClips = new[] { wizard.castClip } };
			wizard.ico_res = Kit.Sprite("IcoRes", go, "", false);
			return wizard;
		}

		/// <summary>The claw: its sound, its model and the end of its attack, the trigger that catches workers and the item clicked on it.</summary>
		static DDClaw Claw()
		{
			var go = EngineHost.CreatePrefab("Claw");
			var claw = Kit.Add<DDClaw>(go);
			claw.ObjectType = ObjectType.kObject_Enemy_Claw;
			Kit.Add<AudioSource>(go);
			var model = Kit.Obj("Model", go);
			claw.modelTransfrom = model.transform;
			claw.animator = Kit.Add<Animator>(model);
			Kit.Add<DDClawAnimationEvents>(model).m_TargetUnit = claw;
			// The attack lets the caught worker go at its end.
			var attack = new AnimationClip("attack", 1f);
			attack.events = new[] { new AnimationEvent { time = 1f, functionName = "StopAttack" } };
			claw.animator.runtimeAnimatorController = new RuntimeAnimatorController { animationClips = new[] { attack } };
			var trigger = Kit.Obj("Collider", go);
			Kit.Add<CircleCollider2D>(trigger).radius = 30f;
			claw.aCollider = Kit.Add<DDClawCollider>(trigger);
			claw.aCollider.m_TargetUnit = claw;
			var touch = Kit.Obj("Touch", go);
			claw.uiItem = Kit.Add<tk2dUIItem>(touch);
			Kit.Add<MeshCollider>(touch);
			return claw;
		}

		/// <summary>The lizard: its model, the trigger by which it meets units and the item clicked on it.</summary>
		static Gremlin Gremlin()
		{
			var go = EngineHost.CreatePrefab("Gremlin");
			var gremlin = Kit.Add<Gremlin>(go);
			gremlin.ObjectType = ObjectType.kObject_Enemy_Gremlin;
			var model = Kit.Obj("Model", go);
			gremlin.modelTransfrom = model.transform;
			gremlin.animator = Kit.Add<Animator>(model);
			Kit.Add<CircleCollider2D>(go).radius = 30f;
			var touch = Kit.Obj("Touch", go);
			gremlin.uiItem = Kit.Add<tk2dUIItem>(touch);
			Kit.Add<MeshCollider>(touch);
			return gremlin;
		}

		/// <summary>
		/// The sprite a prefab starts with: BaseObject.GetSpriteName's name for additional infos 0 where it has one, the
		/// names the code gives houses and the market, else the type's name.
		/// </summary>
		static string SpriteName(ObjectType type)
		{
			if (GameConsts.IsBuildingPlace(type))
				return "building_place01";
			if (GameConsts.IsHouse(type))
				return "Time_machine" + Level(type);
			if (GameConsts.IsFiremanHouse(type))
				return FiremanStations[Level(type) - 1];
			if (GameConsts.IsHall(type))
				return "market";
			if (GameConsts.IsFarm(type))
				return "farm_" + (FarmType)(type - ObjectType.Build_FarmWater);
			if (GameConsts.IsPortal(type))
				return "portal_green_disabled";
			if (GameConsts.IsGardenTree(type))
				return "garden_bed_1";
			if (GameConsts.IsFishNet(type))
				return "fish_net_broken";
			if (GameConsts.IsDeadTree(type))
				return "garden_tress_burnen_0";
			if (GameConsts.IsWaterColumn(type))
				return "water_column_0";
			if (GameConsts.IsObst_Bridge(type))
				return type.ToString().ToLower() + "_left_broken";
			if (GameConsts.IsObst_Wood00(type))
				return "obst_wood00_right";
			if (GameConsts.IsLiana(type))
				return "obst_liana_left";
			if (GameConsts.IsObst_Waterlily(type))
				return "water_leaf_1";
			return type.ToString().ToLower();
		}

		/// <summary>The other sprites that the code sets in the objects' atlas.</summary>
		static IEnumerable<string> ObjectSprites()
		{
			foreach (string color in new[] { "blue", "green", "violet", "normal", "gray", "red" })
			{
				yield return "portal_" + color;
				yield return "portal_" + color + "_disabled";
			}
			for (int level = 1; level <= 3; level++)
			{
				yield return "Time_machine" + level + "_snow";
				yield return "Time_machine" + level + "_broken";
			}
			yield return "DinosaurStation_lvl1_snow__00000";
			yield return "DinosaurStation_lvl2_snow_00000";
			yield return "DinosaurStation_lvl3_snow__00000";
			yield return "market_snow";
			for (int farm = 1; farm <= 4; farm++)
				yield return "farm_level" + farm + "_norn";
			yield return "farm_destroyed";
			yield return "garden_sprout";
			yield return "garden_tress_1";
			yield return "fish_net";
			yield return "water_column_0_destroyed";
			foreach (ResourceType resource in Enum.GetValues(typeof(ResourceType)))
				yield return resource.ToString().ToLower();
		}

		/// <summary>The other sprites that the code sets in the obstacles' atlas.</summary>
		static IEnumerable<string> ObstacleSprites()
		{
			foreach (string bridge in BridgeSprites())
				yield return bridge;
			for (int i = 1; i <= 3; i++)
			{
				yield return "obst_pit0" + i + "_engulf";
				yield return "obst_swamp0" + i + "_bridge";
			}
			yield return "obst_wood00_left";
			yield return "obst_liana_right";
			yield return "obst_liana_left_broken";
			yield return "obst_liana_right_broken";
			yield return "obst_repeater_2";
			yield return "obst_repeater_3";
			yield return "obst_table_remove";
			yield return "obst_paint_remove";
			yield return "obst_paint_all";
			yield return "obst_totem_remove";
			yield return "obst_gate_1";
			yield return "obst_gate_2";
			yield return "obst_crossbow";
			yield return "obst_slingshot";
			yield return "obst_castle_2";
			yield return "obst_castle_3";
			yield return "pool_restore";
			yield return "obst_enemybase02";
			yield return "obst_enemybase01";
			yield return "obst_enemybase_destr";
		}

		/// <summary>Every bridge, broken (as GetSpriteName names it) and mended (as DeInit names it), on each side.</summary>
		static IEnumerable<string> BridgeSprites()
		{
			foreach (string bridge in new[] { "obst_bridge01", "obst_bridge02", "obst_bridge02_01", "obst_bridge03", "obst_bridge03_02", "obst_bridge03_01", "obst_bridge04" })
				foreach (string side in new[] { "_left", "_right" })
				{
					yield return bridge + side + "_broken";
					yield return bridge + side;
				}
		}

		/// <summary>
		/// The sprites with a snow version: the portal (Portal.Init sets it by name, so it stands first: tk2d answers 0
		/// for an absent name), the swamps (DeInit keeps their "_snow" on the bridge it lays) and the bridges (DeInit adds
		/// "_snow" to them).
		/// </summary>
		static IEnumerable<string> SnowSprites()
		{
			yield return "portal_green_disabled_snow";
			yield return "portal_green_snow";
			for (int i = 1; i <= 3; i++)
			{
				yield return "obst_swamp0" + i + "_snow";
				yield return "obst_swamp0" + i + "_bridge_snow";
			}
			foreach (string bridge in BridgeSprites())
				yield return bridge + "_snow";
		}
	}
}
