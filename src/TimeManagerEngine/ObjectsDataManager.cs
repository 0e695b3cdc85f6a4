/*
 * Loads per-action cost, reward and duration tables from a tab-separated config in
 * StreamingAssets. It then answers game queries about what an object action costs, what it yields
 * and how long it takes. Start runs as a Unity coroutine: it reads the text, hands it to
 * ConfigParser and fills three dictionaries keyed by Act_Type_Raw. Durations come only from the
 * cost rows. Each query turns an ObjectType and ActionType into an Act_Type_Raw by building the
 * member name as a string in getRawActType, then looks that key up. The dictionaries stay null
 * until Start has finished, and on mobile Start first waits for the WWW request, so queries must
 * come after loading completes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;

namespace TimeManagerEngine
{
    public class ObjectsDataManager : wqLocalSingletonBehaviour<ObjectsDataManager>
    {
        /// <summary>
        /// Config rows are matched to these members by their exact names through Enum.Parse, and
        /// getRawActType builds the same names as strings. Renaming a member therefore affects both
        /// the config and the name assembly. The numeric values only serve as dictionary keys.
        /// ACT_NONE is the fallback when an assembled name matches no member.
        /// </summary>
        public enum Act_Type_Raw
        {
	        ACT_NONE = 0,
	        act_gather_food = 1,
	        act_gather_wood = 2,
	        act_gather_stone = 3,
	        act_gather_gem = 4,
	        act_remove_stone01 = 5,
	        act_remove_raptor = 6,
	        act_remove_fatso = 7,
	        act_remove_dinosaur = 8,
	        act_remove_dinozaur_bos = 9,
	        act_remove_fire = 10,
	        act_remove_stone02 = 11,
	        act_remove_stone03 = 12,
	        act_remove_wood00 = 13,
	        act_remove_wood01 = 14,
	        act_remove_wood02 = 15,
	        act_remove_wood03 = 16,
	        act_remove_swamp01 = 17,
	        act_remove_swamp02 = 18,
	        act_remove_swamp03 = 19,
	        act_remove_pit01 = 20,
	        act_remove_pit02 = 21,
	        act_remove_pit03 = 22,
	        act_remove_bridge01 = 23,
	        act_remove_bridge02 = 24,
	        act_remove_bridge03 = 25,
	        act_build_worker_house01 = 26,
	        act_build_worker_house02 = 27,
	        act_build_worker_house03 = 28,
	        act_build_wizard_house01 = 29,
	        act_build_wizard_house02 = 30,
	        act_build_wizard_house03 = 31,
	        act_build_fireman_house01 = 32,
	        act_build_fireman_house02 = 33,
	        act_build_fireman_house03 = 34,
	        act_remove_crossbow_pterodactyl = 35,
	        act_build_crossbow_pterodactyl = 36,
	        act_remove_egg = 37,
	        act_remove_dnk = 38,
	        act_remove_bbq = 39,
	        act_remove_pool = 40,
	        act_remove_skeleton = 41,
	        act_remove_drums = 42,
	        act_remove_archeopteryx = 43,
	        act_build_archeopteryx = 44,
	        act_remove_castle = 45,
	        act_remove_gate = 46,
	        act_remove_paint = 47,
	        act_remove_repeater = 48,
	        act_remove_table = 49,
	        act_remove_totem = 50,
	        act_remove_liana = 51,
	        act_build_castle = 52,
	        act_build_mill01 = 53,
	        act_build_mill02 = 54,
	        act_build_mill03 = 55,
	        act_build_sawmill01 = 56,
	        act_build_sawmill02 = 57,
	        act_build_sawmill03 = 58,
	        act_build_quarry01 = 59,
	        act_build_quarry02 = 60,
	        act_build_quarry03 = 61,
	        act_build_mine01 = 62,
	        act_build_mine02 = 63,
	        act_build_mine03 = 64,
	        act_plant_tree = 65,
	        act_restore_beehive = 66,
	        act_enable_portal = 67,
	        act_restore_wharf = 68,
	        act_feed_fire = 69,
	        act_restore_tree = 70,
	        act_plant_waterlily	= 71,
	        act_build_megalith = 72,
	        act_build_farm = 73,
	        act_restore_signal_tower = 74,
	        act_burn_signal_fire = 75,
	        act_restore_lotus = 76,
	        act_restore_altar = 77,
	        act_plant_big_tree = 78,
	        act_restore_well = 79,
	        act_water_seedbed = 80,
	        act_extinguish_building = 81,
	        act_kill_monster01 = 82,
	        act_kill_monster02 = 83,
	        act_kill_monster03 = 84,
	        act_open_big_lotus = 85,
	        act_restore_big_tree = 86,
	        act_production_food01 = 87,
	        act_production_food02 = 88,
	        act_production_food03 = 89,
	        act_production_wood01 = 90,
	        act_production_wood02 = 91,
	        act_production_wood03 = 92,
	        act_production_stone01 = 93,
	        act_production_stone02 = 94,
	        act_production_stone03 = 95,
	        act_production_gem01 = 96,
	        act_production_gem02 = 97,
	        act_production_gem03 = 98,
	        act_production_altar = 99,
	        act_production_farm01 = 100,
	        act_production_farm02 = 101,
	        act_production_farm03 = 102,
	        act_production_farm04 = 103,
	        act_stun_delay = 104,
	        act_remove_bridge04 = 105,
	        act_restore_fishnet = 106,
	        act_set_table = 107,
	        act_turn_on_scene = 108,
	        act_kill_kraken = 109,
	        act_restore_statue = 110,
	        act_kill_monster04 = 111,
	        act_restore_cableway = 112,
	        act_speedup_production = 113,
	        act_build_humorist_house01 = 114,
	        act_build_humorist_house02 = 115,
	        act_build_humorist_house03 = 116,
	        act_restore_castle = 117,
	        act_remove_fern01 = 118,
	        act_remove_bonfire = 119,
	        act_remove_enemybase03 = 120,
	        act_remove_enemybase02 = 121,
	        act_remove_enemybase01 = 122,
	        act_remove_map = 123,
	        act_remove_switch = 124
        }
        
        /// <summary>
        /// Cost per action, built from the config's cost rows. Getters add an entry into a fresh
        /// ResourcesAmount and return an empty one when the key is absent.
        /// </summary>
        Dictionary<Act_Type_Raw, ResourcesAmount> acts_costs;
        /// <summary>
        /// Reward per action, built from the config's gives rows.
        /// </summary>
        Dictionary<Act_Type_Raw, ResourcesAmount> acts_gives;
        /// <summary>
        /// Duration per action, taken only from the time column of the cost rows, so its keys are
        /// the same as those of acts_costs.
        /// </summary>
        Dictionary<Act_Type_Raw, int> acts_time;
        
        /// <summary>
        /// Relative to Application.streamingAssetsPath, and combined with it in Start.
        /// </summary>
        const string configPath = "Config/config.tsv";

        public ObjectsDataManager() { }
		/// <summary>
		/// Unity runs an IEnumerator Start as a coroutine, so yielding on the WWW request suspends
		/// loading without blocking the frame.
		/// </summary>
		System.Collections.IEnumerator Start ()
		{
			// Both tables start as null and are replaced by the parser's result when the file is
			// read.
			ConfigData data = new ConfigData();
			data.costs = null;
			data.gives = null;

			string filepath = System.IO.Path.Combine(Application.streamingAssetsPath, configPath);
			
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			{
				//Android and iOS need WWW to read from the StreamingAssets folder as it is compressed.
				if(! filepath.Contains("://"))
				{
					filepath = "file://" + filepath;
				}
				WWW www = new WWW(filepath);
				yield return www;

				data = ConfigParser.GetConfigData(www.text);
				// The text has already been parsed, so the request can be released here.
				www.Dispose();
			}
			else
			{
				// On every other platform the folder is a plain directory and the file is read
				// synchronously.
				if(File.Exists(filepath))
				{
					data = ConfigParser.GetConfigData(File.ReadAllText(filepath));
				}
			}

			// Costs load first because LoadCosts also creates acts_time, which the time getters
			// read.
			LoadCosts(data.costs);
			LoadGives(data.gives);
		}
		
		/// <summary>
		/// Builds acts_costs and acts_time from the cost rows. Enum.Parse throws for a row name
		/// that is not an Act_Type_Raw member, and Dictionary.Add throws for a repeated name, so
		/// each row must name a distinct member.
		/// </summary>
		private void LoadCosts(ODActionResourcesData data)
		{
			acts_costs = new Dictionary<Act_Type_Raw, ResourcesAmount>();
			acts_time = new Dictionary<Act_Type_Raw, int>();

			data.actions_resources.ForEach(a => {
				// Stores the parsed numeric value back on the row, because InitDictionary keys
				// entries by type rather than by name. This step must run before InitDictionary.
				a.type = (int) System.Enum.Parse(typeof(Act_Type_Raw), a.name);
				acts_time.Add((Act_Type_Raw)a.type, a.time);
			});
			InitDictionary(acts_costs, data);
		}
		
		/// <summary>
		/// Same parsing as LoadCosts but for the gives rows and without durations. The gives table
		/// may list a different set of actions from the cost table.
		/// </summary>
		private void LoadGives(ODActionResourcesData data)
		{
			acts_gives = new Dictionary<Act_Type_Raw, ResourcesAmount>();
			data.actions_resources.ForEach(a => {
				a.type = (int) System.Enum.Parse(typeof(Act_Type_Raw), a.name);
			});
			InitDictionary(acts_gives, data);
		}

		
		/// <summary>
		/// Clears the target and adds one ResourcesAmount per row, copying the four materials and
		/// the four worker kinds field by field. Each row must already have its type set by the
		/// caller's parse step.
		/// </summary>
		private void InitDictionary(Dictionary<Act_Type_Raw, ResourcesAmount> dict, ODActionResourcesData data)
		{
			dict.Clear();
			foreach (ODActionResources arr in data.actions_resources)
			{
				ResourcesAmount new_res = new ResourcesAmount();
				new_res.food = arr.food;
				new_res.wood = arr.wood;
				new_res.stone = arr.stone;
				new_res.gem = arr.gem;
				new_res.worker = arr.worker;
				new_res.fireman = arr.fireman;
				new_res.wizard = arr.wizard;
				new_res.humorist = arr.humorist;
				
				dict.Add((Act_Type_Raw) arr.type, new_res);
			}
		}

		/// <summary>
		/// Assembles an Act_Type_Raw member name from the object's kind and the action, then parses
		/// it. Most branches append a kind fragment followed by the last two characters of the
		/// ObjectType name, so the type name's ending selects the level. For example, building a
		/// mill whose ObjectType name ends in 02 yields act_build_mill02, value 54. A name that
		/// matches no member gives ACT_NONE instead of throwing.
		/// </summary>
		private Act_Type_Raw getRawActType(ObjectType obj, ActionType act)
        {
			string actType = "act_";
			
			// Build and upgrade share one name. Callers that want the next level's entry convert
			// the type with GameConsts.GetUpgradeType first.
			if(act == ActionType.Act_Obj_Build
				|| act == ActionType.Act_Obj_Upgrade)
			{
				actType += "build_";
				if(GameConsts.IsHouse(obj))
				{
					actType += "worker_house";
				}
				else if(GameConsts.IsFiremanHouse(obj))
				{
					actType += "fireman_house";
				}
				else if(GameConsts.IsWizardHouse(obj))
				{
					actType += "wizard_house";
				}
				else if(GameConsts.IsHumoristHouse(obj))
				{
					actType += "humorist_house";
				}
				else if(GameConsts.IsMill(obj))
				{
					actType += "mill";
				}
				else if(GameConsts.IsMine(obj))
				{
					actType += "mine";
				}
				else if(GameConsts.IsQuarry(obj))
				{
					actType += "quarry";
				}
				else if(GameConsts.IsSawmill(obj))
				{
					actType += "sawmill";
				}
				else if(GameConsts.IsFarm(obj))
				{
					actType += "farm";
				}
				else if(GameConsts.IsDeadTree(obj))
				{
					// From here on, branches replace the whole string with a fixed member name.
					// They are all listed in the exclusion below so that no suffix is appended.
					actType = "act_restore_tree";
				}
				else if(GameConsts.IsGardenTree(obj))
				{
					// Planting the garden tree uses the build action, and watering its seedbed
					// uses upgrade.
					if(act == ActionType.Act_Obj_Build)
					{
						actType = "act_plant_tree";
					}
					else if(act == ActionType.Act_Obj_Upgrade)
					{
						actType = "act_water_seedbed";
					}
				}
				else if(GameConsts.IsStoneheadge(obj))
				{
					actType = "act_build_megalith";
				}
				else if(GameConsts.IsMagicTree(obj))
				{
					actType = "act_restore_big_tree";
				}
				else if(GameConsts.IsWaterColumn(obj))
				{
					actType = "act_restore_well";
				}
				else if(GameConsts.IsBeeHives(obj))
				{
					actType = "act_restore_beehive";
				}
				else if(GameConsts.IsFishNet(obj))
				{
					actType = "act_restore_fishnet";
				}
				else if(GameConsts.IsTower(obj))
				{
					actType = "act_restore_signal_tower";
				}
				else if(GameConsts.IsWharf(obj))
				{
					actType = "act_restore_wharf";
				}
				else if(GameConsts.IsPortal(obj))
				{
					actType = "act_enable_portal";
				}
				else if(GameConsts.IsAltar(obj))
				{
					actType = "act_restore_altar";
				}
				else if(GameConsts.IsCableway(obj))
				{
					actType = "act_restore_cableway";
				}
				else if(GameConsts.IsStatue(obj))
				{
					actType = "act_restore_statue";
				}
				else if(GameConsts.IsCastle(obj))
				{
					actType = "act_restore_castle";
				}

				// Farm is excluded here, so building one gives act_build_farm with no level.
				// Houses, mills and the other leveled buildings get the suffix, e.g.
				// act_build_worker_house plus 01. A type matching no branch becomes act_build_
				// plus two characters, which matches no member and resolves to ACT_NONE.
				if(!GameConsts.IsFarm(obj) && !GameConsts.IsDeadTree(obj) && !GameConsts.IsGardenTree(obj)
					&& !GameConsts.IsStoneheadge(obj) && !GameConsts.IsMagicTree(obj) && !GameConsts.IsWaterColumn(obj)
					&& !GameConsts.IsBeeHives(obj) && !GameConsts.IsFishNet(obj) && !GameConsts.IsTower(obj)
					&& !GameConsts.IsWharf(obj) && !GameConsts.IsPortal(obj) && !GameConsts.IsAltar(obj) && !GameConsts.IsStatue(obj)
					&& !GameConsts.IsCableway(obj) && !GameConsts.IsCastle(obj))
				{
					string type = obj.ToString();
					// Substring needs a name of at least two characters; a shorter name throws
					// ArgumentOutOfRangeException.
					actType += type.Substring(type.Length - 2, 2);
				}
			}
			else if(act == ActionType.Act_Res_Product)
			{
				// Production always appends the two-character suffix, farms included, giving for
				// instance act_production_farm03. The altar entry is never built here;
				// GetAltarReward reads it directly.
				actType += "production_";
				if(GameConsts.IsMill(obj))
				{
					actType += "food";
				}
				else if(GameConsts.IsSawmill(obj))
				{
					actType += "wood";
				}
				else if(GameConsts.IsQuarry(obj))
				{
					actType += "stone";
				}
				else if(GameConsts.IsMine(obj))
				{
					actType += "gem";
				}
				else if(GameConsts.IsFarm(obj))
				{
					actType += "farm";
				}
				
				string type = obj.ToString();
				actType += type.Substring(type.Length - 2, 2);
			}
			else if(act == ActionType.Act_Res_Take)
			{
				// Gathering has no level suffix, with one entry per resource kind. A type that is
				// none of the four gives act_gather_, which resolves to ACT_NONE.
				actType += "gather_";
				if(GameConsts.IsFood(obj))
				{
					actType += "food";
				}
				else if(GameConsts.IsWood(obj))
				{
					actType += "wood";
				}
				else if(GameConsts.IsStone(obj))
				{
					actType += "stone";
				}
				else if(GameConsts.IsGem(obj))
				{
					actType += "gem";
				}
			}
			else if(act == ActionType.Act_Obst_Remove)
			{
				// Sleepyhead, troll and waterlily get fixed names before the remove_ prefix is
				// added. The waterlily string gets no suffix, giving act_plant_waterlily.
				if (GameConsts.IsObst_Sleepyhead(obj))
                {
                    actType = "act_kill_monster02";
                }
                else if (GameConsts.IsObst_Troll(obj))
                {
                    actType = "act_kill_monster04";
                }
                else if (GameConsts.IsObst_Waterlily(obj))
                {
                    actType += "plant_waterlily";
                }
				else
				{
					actType += "remove_";
					// Each fragment here is only the start of a member name, and the type name's
					// last two characters must complete it. For example, rapt resolves to
					// act_remove_raptor only when the type name ends in or, and bridge plus 04
					// gives act_remove_bridge04. Any ending that does not spell a member gives
					// ACT_NONE.
					if(GameConsts.IsObst_Bridge(obj))
	                {
	                    actType += "bridge";   
	                }
	                else if (GameConsts.IsObst_Stone(obj))
	                {
	                    actType += "stone";
	                }
	                else if (GameConsts.IsObst_Wood(obj))
	                {
	                    actType += "wood";
	                }
	                else if (GameConsts.IsObst_Swamp(obj))
	                {
	                    actType += "swamp";
	                }
	                else if (GameConsts.IsObst_Pit(obj))
	                {
	                    actType += "pit";
	                }
					else if(GameConsts.IsObst_Fern(obj))
					{
						actType += "fern";
					}
					else if(GameConsts.IsRaptor(obj))
					{
						actType += "rapt";
					}
                    else if (GameConsts.IsFire(obj))
	                {
	                    actType += "fi";
	                }
                    else if (GameConsts.IsBonfire(obj))
                    {
                        actType += "bonfi";
                    }
                    else if (GameConsts.IsCrossbowPterodactel(obj))
                    {
                        actType += "crossbow_pterodact";
                    }
                    else if (GameConsts.IsArcheopteryx(obj))
                    {
                        actType += "archeopter";
                    }
                    else if (GameConsts.IsDinosaur(obj))
                    {
                        actType += "dinosa";
                    }
                    else if (GameConsts.IsFatso(obj))
                    {
                        actType += "fat";
                    }
                    else if (GameConsts.IsDinosaurBos(obj))
                    {
                        actType += "dinozaur_b";
                    }
                    else if (GameConsts.IsEgg(obj))
                    {
                        actType += "e";
                    }
                    else if (GameConsts.IsDnk(obj))
                    {
                        actType += "d";
                    }
                    else if (GameConsts.IsBbq(obj))
                    {
                        actType += "b";
                    }
                    else if (GameConsts.IsObst_Signalfire(obj))
                    {
                        // This branch replaces the string, yet the shared suffix below is still
                        // appended. It therefore resolves to act_burn_signal_fire only when the
                        // type name ends in re.
                        actType = "act_burn_signal_fi";
                    }
                    else if (GameConsts.IsDrums(obj))
                    {
                        actType += "dru";
                    }
                    else if (GameConsts.IsSkeleton(obj))
                    {
                        actType += "skelet";
                    }
					else if (GameConsts.IsPool(obj))
                    {
                        actType += "po";
                    }
                    else if (GameConsts.IsObst_Castle(obj))
                    {
                        actType += "cast";
                    }
                    else if (GameConsts.IsGate(obj))
                    {
                        actType += "ga";
                    }
                    else if (GameConsts.IsPaint(obj))
                    {
                        actType += "pai";
                    }
                    else if (GameConsts.IsRepeater(obj))
                    {
                        actType += "repeat";
                    }
                    else if (GameConsts.IsTable(obj))
                    {
                        actType += "tab";
                    }
                    else if (GameConsts.IsTotem(obj))
                    {
                        actType += "tot";
                    }
                    else if (GameConsts.IsEnemybase(obj))
                    {
                        // Enemy bases take their number from the suffix, e.g.
                        // act_remove_enemybase02.
                        actType += "enemybase";
                    }
					else if (GameConsts.IsLiana(obj))
                    {
                        actType += "lia";
                    }
                    else if (GameConsts.IsMap(obj))
                    {
                        actType += "m";
                    }
                    else if (GameConsts.IsSwitch(obj))
                    {
                        actType += "swit";
                    }
					
					string type = obj.ToString();
					actType += type.Substring(type.Length - 2, 2);
				}
			}

			Act_Type_Raw raw_act_type = Act_Type_Raw.ACT_NONE;
			// Enum.IsDefined with a string needs an exact, case-sensitive match, so the Parse
			// below cannot throw.
			if(System.Enum.IsDefined (typeof (Act_Type_Raw), actType))
			{
				raw_act_type = (Act_Type_Raw) System.Enum.Parse(typeof(Act_Type_Raw), actType);
			}

			return raw_act_type;
		}

		
		/// <summary>
		/// Returns the build cost for a type, or an empty amount when the config has no entry.
		/// Fixed-name kinds such as the dead tree resolve to their restore or plant entry.
		/// </summary>
		public ResourcesAmount GetBuildingCost(ObjectType type)
		{
			ResourcesAmount reward = new ResourcesAmount();
			Act_Type_Raw raw_actType = getRawActType(type, ActionType.Act_Obj_Build);
			if(acts_costs.ContainsKey(raw_actType))
			{
				reward.AddResources(acts_costs[raw_actType]);
			}
			
			return reward;
		}

		/// <summary>
		/// Resource tiles and obstacles share this entry point: resources look up their gather
		/// entry, and everything else looks up its remove or kill entry.
		/// </summary>
		public ResourcesAmount GetObstRemoveCost(ObjectType type)
		{
			ResourcesAmount reward = new ResourcesAmount();
			
			Act_Type_Raw raw_actType = Act_Type_Raw.ACT_NONE;
			if(GameConsts.IsResource(type))
			{
				raw_actType = getRawActType(type, ActionType.Act_Res_Take);
			}
			else
			{
				raw_actType = getRawActType(type, ActionType.Act_Obst_Remove);
			}
			if(acts_costs.ContainsKey(raw_actType))
			{
				reward.AddResources(acts_costs[raw_actType]);
			}
			
			return reward;
		}
		
		
		/// <summary>
		/// Unlike the other getters this uses the indexer, so the type's production entry must
		/// exist in the cost rows; otherwise KeyNotFoundException is thrown.
		/// </summary>
		public int GetProductionTime(ObjectType type)
		{
			Act_Type_Raw raw_actType = getRawActType(type, ActionType.Act_Res_Product);
			return acts_time[raw_actType];
		}

		/// <summary>
		/// Returns 0 for actions with no configured duration.
		/// </summary>
		public int GetActionTime(ObjectType type, ActionType action)
		{
			// Upgrading a house or production building is timed by the next level's entry, so the
			// type is advanced before the name is built. For example, upgrading a worker house
			// reads act_build_worker_house02's time when GetUpgradeType returns the 02 type.
			if((action == ActionType.Act_Obj_Upgrade) && 
				(GameConsts.IsProductionBuilding(type)
				|| GameConsts.IsHouse(type)
				|| GameConsts.IsFiremanHouse(type) || GameConsts.IsWizardHouse(type) || GameConsts.IsHumoristHouse(type)))
			{
				type = GameConsts.GetUpgradeType(type);
			}
				
			Act_Type_Raw raw_actType = getRawActType(type, action);
			if(acts_time.ContainsKey(raw_actType))
			return acts_time[raw_actType];
			
			return 0;
			
		}
		
		/// <summary>
		/// Starts from the altar's production reward and zeroes three of food, wood, stone and gem,
		/// so only the chosen resource remains; worker fields are kept. Any type other than the
		/// four resource tiles returns the full reward. The indexer throws if the gives table has
		/// no act_production_altar row.
		/// </summary>
		public ResourcesAmount GetAltarReward(ObjectType type)
		{
			ResourcesAmount new_reward = new ResourcesAmount(acts_gives[Act_Type_Raw.act_production_altar]);
			switch(type)
			{
			case ObjectType.Res_Food:
				new_reward.gem = 0;
				new_reward.wood = 0;
				new_reward.stone = 0;
				break;
			case ObjectType.Res_Gem:
				new_reward.food = 0;
				new_reward.wood = 0;
				new_reward.stone = 0;
				break;
			case ObjectType.Res_Wood:
				new_reward.food = 0;
				new_reward.gem = 0;
				new_reward.stone = 0;
				break;
			case ObjectType.Res_Stone:
				new_reward.food = 0;
				new_reward.gem = 0;
				new_reward.wood = 0;
				break;
			default:
				break;
			}
			
			return new_reward;
		}
		
		/// <summary>
		/// Returns an empty amount for actions not handled below and whenever the config lacks the
		/// entry.
		/// </summary>
		public ResourcesAmount GetReward(ObjectType type, ActionType action)
		{
			ResourcesAmount reward = new ResourcesAmount();

			if(action == ActionType.Act_Obj_Build
				|| action == ActionType.Act_Obj_Demolish)
			{
				
				// House rewards come from code rather than the config, with the level read from a
				// digit in the type name and 1 by default. The 2 check runs first, so a name
				// containing both 2 and 3 gives 2.
				if(GameConsts.IsHouse(type))
				{
					reward.worker = 1;
					if( type.ToString().Contains("2") )
					{
						reward.worker = 2;
					}
					else if( type.ToString().Contains("3") )
					{
						reward.worker = 3;
					}
				}
				else if(GameConsts.IsFiremanHouse(type))
				{
				}
				else if(GameConsts.IsWizardHouse(type))
				{
					// Wizard houses follow the same digit rule, while fireman and humorist houses
					// give nothing here.
					reward.wizard = 1;
					if( type.ToString().Contains("2") )
					{
						reward.wizard = 2;
					}
					else if( type.ToString().Contains("3") )
					{
						reward.wizard = 3;
					}
				}
				else if(GameConsts.IsHumoristHouse(type))
				{
				}
				else
				{
					Act_Type_Raw raw_actType = getRawActType(type, ActionType.Act_Obj_Build);
					if(acts_gives.ContainsKey(raw_actType))
					{
						reward.AddResources(acts_gives[raw_actType]);
					}
				}
			}
			else if(action == ActionType.Act_Obst_Remove
				|| action == ActionType.Act_Res_Take)
			{
				// Removing a resource tile counts as gathering it, matching GetObstRemoveCost.
				if(action == ActionType.Act_Obst_Remove)
				{
					if(GameConsts.IsResource(type))
						action = ActionType.Act_Res_Take;
				}
				
				Act_Type_Raw raw_actType = getRawActType(type, action);
				if(acts_gives.ContainsKey(raw_actType))
				{
					reward.AddResources(acts_gives[raw_actType]);
				}
			}
			else if(action == ActionType.Act_Res_Product
				|| action == ActionType.Act_Obj_Work)
			{
				// Working a building is rewarded like one production cycle.
				if(action == ActionType.Act_Obj_Work)
					action = ActionType.Act_Res_Product;
				
				Act_Type_Raw raw_actType = getRawActType(type, action);
				if(acts_gives.ContainsKey(raw_actType))
				{
					reward.AddResources(acts_gives[raw_actType]);
				}
			}
			
			return reward;
		}
		
		/// <summary>
		/// Advances the type to its next level and returns that entry's cost. For leveled buildings
		/// the upgrade name equals the build name of the next level.
		/// </summary>
		public ResourcesAmount GetUpgradeCost(ObjectType type, int curLevel)
		{
			ResourcesAmount reward = new ResourcesAmount();
			type = GameConsts.GetUpgradeType(type);
			Act_Type_Raw raw_actType = getRawActType(type, ActionType.Act_Obj_Upgrade);
			if(acts_costs.ContainsKey(raw_actType))
			{
				reward.AddResources(acts_costs[raw_actType]);
			}
			
			return reward;
		}
		
		/// <summary>
		/// The garden tree's upgrade action resolves to act_water_seedbed.
		/// </summary>
		public ResourcesAmount GetTreeGrowCost()
		{
			ResourcesAmount reward = new ResourcesAmount();
			Act_Type_Raw raw_actType = getRawActType(ObjectType.Obj_GardenTree, ActionType.Act_Obj_Upgrade);
			if(acts_costs.ContainsKey(raw_actType))
			{
				reward.AddResources(acts_costs[raw_actType]);
			}
			
			return reward;
		}
		
		/// <summary>
		/// The dead tree's build action resolves to act_restore_tree.
		/// </summary>
		public ResourcesAmount GetTreeRestoreCost()
		{
			ResourcesAmount reward = new ResourcesAmount();
			Act_Type_Raw raw_actType = getRawActType(ObjectType.Obj_DeadTree, ActionType.Act_Obj_Build);
			if(acts_costs.ContainsKey(raw_actType))
			{
				reward.AddResources(acts_costs[raw_actType]);
			}
			
			return reward;
		}

		/// <summary>
		/// Checks acts_costs but reads acts_time; LoadCosts gives both the same keys, so the
		/// indexer finds the entry. The int duration widens to float.
		/// </summary>
		public float GetStunCooldownTime()
		{
			if(acts_costs.ContainsKey(Act_Type_Raw.act_stun_delay))
			{
				return acts_time[Act_Type_Raw.act_stun_delay];
			}
			
			return 0;
		}

		/// <summary>
		/// Fixed-entry getters like this one read a single named cost entry and return an empty
		/// amount when it is absent.
		/// </summary>
		public ResourcesAmount GetGremlinKillCost()
		{
			ResourcesAmount reward = new ResourcesAmount();
			Act_Type_Raw raw_actType = Act_Type_Raw.act_kill_monster01;
			if(acts_costs.ContainsKey(raw_actType))
			{
				reward.AddResources(acts_costs[raw_actType]);
			}
			
			return reward;
		}

		public ResourcesAmount GetSignalTowerBurnCost()
		{
			ResourcesAmount reward = new ResourcesAmount();
			Act_Type_Raw raw_actType = Act_Type_Raw.act_burn_signal_fire;
			if(acts_costs.ContainsKey(raw_actType))
			{
				reward.AddResources(acts_costs[raw_actType]);
			}
			
			return reward;
		}

		public ResourcesAmount GetWaterlilyPlantCost()
		{
			ResourcesAmount reward = new ResourcesAmount();
			Act_Type_Raw raw_actType = Act_Type_Raw.act_plant_waterlily;
			if(acts_costs.ContainsKey(raw_actType))
			{
				reward.AddResources(acts_costs[raw_actType]);
			}
			
			return reward;
		}

		/// <summary>
		/// Same pattern for the kraken entry, which no ObjectType maps to in getRawActType.
		/// </summary>
		public ResourcesAmount GetRemoveKrakenCost()
		{
			ResourcesAmount reward = new ResourcesAmount();
			Act_Type_Raw raw_actType = Act_Type_Raw.act_kill_kraken;
			if(acts_costs.ContainsKey(raw_actType))
			{
				reward.AddResources(acts_costs[raw_actType]);
			}
			
			return reward;
		}

		public ResourcesAmount GetBuidCrossbowCost()
		{
			ResourcesAmount reward = new ResourcesAmount();
			Act_Type_Raw raw_actType = Act_Type_Raw.act_build_crossbow_pterodactyl;
			if(acts_costs.ContainsKey(raw_actType))
			{
				reward.AddResources(acts_costs[raw_actType]);
			}
			
			return reward;
		}

		public ResourcesAmount GetBuidArcheopterixCost()
		{
			ResourcesAmount reward = new ResourcesAmount();
			Act_Type_Raw raw_actType = Act_Type_Raw.act_build_archeopteryx;
			if(acts_costs.ContainsKey(raw_actType))
			{
				reward.AddResources(acts_costs[raw_actType]);
			}
			
			return reward;
		}
		public ResourcesAmount GetBuidCastleCost()
		{
			ResourcesAmount reward = new ResourcesAmount();
			Act_Type_Raw raw_actType = Act_Type_Raw.act_build_castle;
			if(acts_costs.ContainsKey(raw_actType))
			{
				reward.AddResources(acts_costs[raw_actType]);
			}
			
			return reward;
		}

		/// <summary>
		/// Looks up any cost entry directly by Act_Type_Raw, bypassing the name assembly; ACT_NONE
		/// or an unlisted action returns an empty amount.
		/// </summary>
		public ResourcesAmount GetRemuve(Act_Type_Raw action)
		{
			ResourcesAmount reward = new ResourcesAmount();
			Act_Type_Raw raw_actType = action;
			if(acts_costs.ContainsKey(raw_actType))
			{
				reward.AddResources(acts_costs[raw_actType]);
			}
			
			return reward;
		}

		/// <summary>
		/// Reads the act_speedup_production cost entry, which no ObjectType maps to in
		/// getRawActType.
		/// </summary>
		public ResourcesAmount GetSpeedUpProductionCost()
		{
			ResourcesAmount reward = new ResourcesAmount();
			Act_Type_Raw raw_actType = Act_Type_Raw.act_speedup_production;
			if(acts_costs.ContainsKey(raw_actType))
			{
				reward.AddResources(acts_costs[raw_actType]);
			}
			
			return reward;
		}
	}
}
