/*
 * Shows a hint panel next to a clicked map object, listing what the player must spend on it and
 * what it returns. ShowInfoPanel sorts the object by its ObjectType and state into a title and
 * label set. Each route ends in InfoPanel, which hides the previous panel and moves the shared
 * container via SetPosition. It then fills the reused resNeed and resGive amounts from the game
 * logic and object data managers, and shows the panel variant whose index matches the count of
 * needed resource kinds. Start must run before any panel is shown, because SetPosition reads the
 * upper limit marker it caches.
 */
using System.Linq;
using UnityEngine;
namespace TimeManagerEngine
{
	public class InfoPanelManager : wqLocalSingletonBehaviour<InfoPanelManager>
	{
		/// <summary>
		/// Reused scratch vector for the container position; overwritten on every SetPosition call.
		/// </summary>
		private Vector3 pos = Vector3.zero;
		/// <summary>
		/// Normally the panel sits this far above the object; SetPosition can flip it to twice this
		/// far below.
		/// </summary>
		private Vector3 panelOffset = new Vector3(0,100,0);
		/// <summary>
		/// Cost and reward amounts are shared across calls and cleared near the start of each
		/// InfoPanel call, so a shown panel reflects only the latest object.
		/// </summary>
		private ResourcesAmount resNeed = new ResourcesAmount();
		private ResourcesAmount resGive = new ResourcesAmount();
		public Transform panelsContainer;
		/// <summary>
		/// Indexed by the number of resource kinds with a nonzero cost, minus one, so the array
		/// needs an entry for each count that can occur, starting from one.
		/// </summary>
		public InfoPanel[] panels;
		/// <summary>
		/// Panel currently on screen, or null; HideInfoPanel uses it to hide only that one.
		/// </summary>
		private InfoPanel currShowedPanel;
		/// <summary>
		/// Action picked for the object in InfoPanel; its cost fills resNeed.
		/// </summary>
		private ActionType objAction;
		/// <summary>
		/// i and counter are fields used as loop and count variables inside InfoPanel.
		/// </summary>
		private int i;
		private int counter;
		/// <summary>
		/// Cached in Start; a panel whose position would pass this marker's y is flipped below its
		/// object.
		/// </summary>
		private Transform upperLimitMarker;
		private void Start ()
		{
			// When no object named UpperLimitMarker exists, an empty GameObject is made instead; a
			// new GameObject sits at the world origin, so the limit becomes y = 0.
			GameObject upLimitMarker = GameObject.Find("UpperLimitMarker");
			if(upLimitMarker == null)
			{
				upLimitMarker = new GameObject();
			}
			
			upperLimitMarker = upLimitMarker.transform;
		}
		/// <summary>
		/// Some objects show nothing: types with no case, objects already restored or activated,
		/// and a garden tree in its tree state. In those cases any panel already on screen stays in
		/// place, because hiding happens only inside InfoPanel.
		/// </summary>
		public void ShowInfoPanel(BaseMapObject obj)
		{
			switch(obj.ObjectType)
			{
            // A building place always routes to InfoBuild, which picks the title from what the
            // place will build.
            case ObjectType.Obj_BuildingPlace:
				InfoBuild(obj);
            break;
				
			//House level 1-2
            case ObjectType.Obj_House01:
            case ObjectType.Obj_House02:
            case ObjectType.Obj_WizardHouse01:
            case ObjectType.Obj_WizardHouse02:
            case ObjectType.Obj_FiremanHouse01:
            case ObjectType.Obj_FiremanHouse02:
            case ObjectType.Obj_Mill01:
            case ObjectType.Obj_Mill02:
            case ObjectType.Obj_Sawmill01:
            case ObjectType.Obj_Sawmill02:
            case ObjectType.Obj_Quarry01:
            case ObjectType.Obj_Quarry02:
            case ObjectType.Obj_Mine01:
            case ObjectType.Obj_Mine02:
            case ObjectType.Obj_HumoristHouse01:
            case ObjectType.Obj_HumoristHouse02:
					// Level 1 and 2 buildings here and their level 3 forms below both use the
					// upgrade labels; InfoPanel later decides whether a next level exists.
					InfoUpgrade(obj);
            break;
				
			//House level 3
            case ObjectType.Obj_House03:
            case ObjectType.Obj_WizardHouse03:
            case ObjectType.Obj_FiremanHouse03:
            case ObjectType.Obj_Mill03:
            case ObjectType.Obj_Sawmill03:
            case ObjectType.Obj_Quarry03:
            case ObjectType.Obj_Mine03:
            case ObjectType.Obj_HumoristHouse03:
					InfoUpgrade(obj);
            break;
			
            case ObjectType.Obj_Farm01:
            case ObjectType.Obj_Farm02:
            case ObjectType.Obj_Farm03:
            case ObjectType.Obj_Farm04:
				// The cast assumes every farm type is a Farm instance. A destroyed farm shows the
				// build hint and a standing one shows its produce.
				if((obj as Farm).isDestroyed)
				{
					InfoBuild(obj);
				}
				else
				{
					InfoGiveResources(obj);
				}
            break;
				
            case ObjectType.Obst_Stone01:
            case ObjectType.Obst_Stone02:
            case ObjectType.Obst_Stone03:
            case ObjectType.Obst_Wood01:
            case ObjectType.Obst_Wood02:
            case ObjectType.Obst_Wood03:
            case ObjectType.Obst_Raptor:
				InfoGiveResources(obj);
            break;
				
            // Every obstacle from here down to Obst_Switch shares one branch through fall-through
            // and shows a cost with no reward caption.
            case ObjectType.Obst_Swamp01:
            case ObjectType.Obst_Swamp02:
            case ObjectType.Obst_Swamp03:
            case ObjectType.Obst_Pit01:
            case ObjectType.Obst_Pit02:
            case ObjectType.Obst_Pit03:
            case ObjectType.Obst_Bridge01:
            case ObjectType.Obst_Bridge02:
            case ObjectType.Obst_Bridge03:
            case ObjectType.Obst_Bridge04:
				
			case ObjectType.Obst_Slepyhead:
			case ObjectType.Obst_Waterlily:
			case ObjectType.Obst_Troll:
			case ObjectType.Obst_Fern01:
			case ObjectType.Obst_Bonfire:
			case ObjectType.Obst_Wood00:
			case ObjectType.Obst_Fire:
			
			case ObjectType.Obst_Pterodactyl:
			
			case ObjectType.Obst_Archeopteryx:
			case ObjectType.Obst_Dinosaur:
			case ObjectType.Obst_Dinozaur_bos:
			case ObjectType.Obst_Fatso:
			case ObjectType.Obst_Egg:
			case ObjectType.Obst_Dnk:
			case ObjectType.Obst_Bbq:
			case ObjectType.Obst_Drums:
			case ObjectType.Obst_Skeleton:
			case ObjectType.Obst_Pool:
			case ObjectType.Obst_Enemybase03:
			case ObjectType.Obst_Repeater:
			case ObjectType.Obst_Table:
			case ObjectType.Obst_Totem:
			case ObjectType.Obst_Gate:
			case ObjectType.Obst_Paint:
			case ObjectType.Obst_Castle:
			case ObjectType.Obst_Liana:
			case ObjectType.Obst_Signalfire:
			case ObjectType.Obst_Map:
			case ObjectType.Obst_Switch:
				InfoNotGiveResources(obj);
            break;
			
            case ObjectType.Res_Food:
            case ObjectType.Res_Wood:
            case ObjectType.Res_Stone:
            case ObjectType.Res_Gem:
				InfoGiveResources(obj);
            break;
			
			case ObjectType.Obj_DeadTree:
				// Each cast in the cases below assumes the object's class matches its ObjectType;
				// a failed cast yields null and the state check would then throw.
				if(!(obj as DeadTree).isRestored)
				{
					InfoNotGiveResources(obj);
				}
			break;
			
			case ObjectType.Obj_Castle:
				if(!(obj as Castle).isRestore)
				{
					InfoNotGiveResources(obj);
				}
			break;
			
			case ObjectType.Obj_GardenTree:
				if((obj as GardenTree).state != GardenTree.State.tree)
				{
					InfoNotGiveResources(obj);
				}
			break;
			
			
			
			case ObjectType.Obj_Stoneheadge:
				if(!(obj as Stoneheadge).isRestore)
				{
					InfoNotGiveResources(obj);
				}
			break;
			
			case ObjectType.Obj_WaterColumn:
				InfoNotGiveResources(obj);
			break;
			
			case ObjectType.Obj_MagicTree:
				if(!(obj as MagicTree).isRestore)
				{
					InfoNotGiveResources(obj);
				}
			break;
			
			case ObjectType.Obj_Behives:
				if(!(obj as Beehives).isRestore)
				{
					InfoNotGiveResources(obj);
				}
			break;
			
			case ObjectType.Obj_FishNet:
				if(!(obj as FishNet).isRestore)
				{
					InfoNotGiveResources(obj);
				}
			break;
			
			case ObjectType.Obj_Tower:
				if(!(obj as Tower).isRestore)
				{
					InfoNotGiveResources(obj);
				}
			break;
			
			case ObjectType.Obj_Portal:
				if(!(obj as Portal).isActivated)
				{
					InfoNotGiveResources(obj);
				}
			break;
			
			case ObjectType.Obj_Cableway:
				if(!(obj as Cableway).isRestore)
				{
					InfoNotGiveResources(obj);
				}
			break;
			
			case ObjectType.Obj_Wharf:
				if(!(obj as Wharf).isRestore)
				{
					InfoNotGiveResources(obj);
				}
			break;
			
			case ObjectType.Obj_Altar:
				if(!(obj as Altar).isRestored)
				{
					InfoNotGiveResources(obj);
				}
			break;
			
			case ObjectType.Obj_Statue:
				if(!(obj as Statue).isRestore)
				{
					InfoNotGiveResources(obj);
				}
			break;
			}
		}
		
		public void HideInfoPanel()
		{
			if(currShowedPanel != null)
			{
				currShowedPanel.Hide();
				currShowedPanel = null;
			}
		}
		
		private void InfoBuild(BaseMapObject obj)
		{
			if(obj.ObjectType == ObjectType.Obj_BuildingPlace)
			{
				// Only these eight build targets have a hint, each mapped to its own build_area
				// title key; any other objToBuild shows nothing.
				switch((obj as BuildingArea).objToBuild)
				{
				case ObjectType.Obj_House01:
					InfoPanel(obj, "game_hnt_build_area01", "game_hnt_build", "game_hnt_give");
				break;
				case ObjectType.Obj_WizardHouse01:
					InfoPanel(obj, "game_hnt_build_area02", "game_hnt_build", "game_hnt_give");
				break;
				case ObjectType.Obj_FiremanHouse01:
					InfoPanel(obj, "game_hnt_build_area03", "game_hnt_build", "game_hnt_give");
				break;
				case ObjectType.Obj_Mill01:
					InfoPanel(obj, "game_hnt_build_area04", "game_hnt_build", "game_hnt_give");
				break;
				case ObjectType.Obj_Sawmill01:
					InfoPanel(obj, "game_hnt_build_area05", "game_hnt_build", "game_hnt_give");
				break;
				case ObjectType.Obj_Quarry01:
					InfoPanel(obj, "game_hnt_build_area06", "game_hnt_build", "game_hnt_give");
				break;
				case ObjectType.Obj_Mine01:
					InfoPanel(obj, "game_hnt_build_area07", "game_hnt_build", "game_hnt_give");
				break;
				case ObjectType.Obj_HumoristHouse01:
					InfoPanel(obj, "game_hnt_build_area09", "game_hnt_build", "game_hnt_give");
				break;
				}
			}
			else if(obj.ObjectType == ObjectType.Obj_Farm01 || obj.ObjectType == ObjectType.Obj_Farm02 || obj.ObjectType == ObjectType.Obj_Farm03 || obj.ObjectType == ObjectType.Obj_Farm04)
			{
				// A destroyed farm reached from ShowInfoPanel takes its title from its own
				// ObjectType rather than from a build target.
				InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_build", "game_hnt_give");
			}
		}
		
		private void InfoUpgrade(BaseMapObject obj)
		{
			InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_upgrade", "game_hnt_give");
		}
		
		private void InfoGiveResources(BaseMapObject obj)
		{
			InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_need", "game_hnt_give");
		}
		
		private void InfoNotGiveResources(BaseMapObject obj)
		{
			// Waterlily and crossbow pterodactyl objects with additionalInfo_1 equal to 1 share
			// one title key, and ferns take another. Every other obstacle takes the title named
			// for its type. All four calls pass an empty give label.
			if (obj.IsWaterlily && obj.additionalInfo_1 == 1)
			{
				InfoPanel(obj, "game_hnt_obstacle06", "game_hnt_need", string.Empty);
			}
			else if (obj.IsCrossbowPterodactel && obj.additionalInfo_1 == 1)
			{
				InfoPanel(obj, "game_hnt_obstacle06", "game_hnt_need", string.Empty);
			}
			else if (obj.IsFern)
			{
				InfoPanel(obj, "game_hnt_obstacle10", "game_hnt_need", string.Empty);
			}
			else
			{	
				InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_need", string.Empty);
			}
		}
		
		/// <summary>
		/// Builds a progress suffix for multi-step obstacles. Each check overwrites the earlier
		/// result, so if several flags were true the last one wins, and an object with none gets an
		/// empty string. For example, a Bridge03 with additionalInfo_2 = 0 gives 2 - 0 = 2, so "
		/// (2/3)".
		/// </summary>
		private string AddLaybelText(BaseMapObject obj)
		{
			string labelextratext = string.Empty;
			
			if (obj.IsObst_Bridge02)
			{
				int progress = 1 - obj.additionalInfo_2;
				labelextratext = " (" + (progress) +"/2)";
			} 
			if (obj.IsObst_Bridge03)
			{
				int progress = 2 - obj.additionalInfo_2;
				labelextratext = " (" + (progress) +"/3)";
			} 
			if (GameConsts.IsDinosaur(obj.ObjectType) || GameConsts.IsDinosaurBos(obj.ObjectType))
			{
				// Mathf.Abs makes a negative counter count like a positive one. A dinosaur with
				// additionalInfo_1 = -1 gives 2 - 1 = 1, so " (1/3)".
				int progress = 2 - Mathf.Abs(obj.additionalInfo_1);
				labelextratext = " (" + (progress) +"/3)";
			}	
			if(obj.IsFatso)
			{
				int progress = 1 - Mathf.Abs(obj.additionalInfo_1);
				labelextratext = " (" + (progress) +"/2)";
			} 
			if (obj.IsPool)
			{
				int progress = 1 - (obj.additionalInfo_1);
				labelextratext = " (" + (progress) +"/2)";
			}
			if (obj.IsPaint)
			{
				int progress = 1 - (obj.additionalInfo_1);
				labelextratext = " (" + (progress) +"/2)";
			}
			if (obj.IsRepeater)
			{
				int progress = 2 - (obj.additionalInfo_1);
				labelextratext = " (" + (progress) +"/3)";
			}
			if (obj.IsEnemybase)
			{
				int progress = 2 - (obj.additionalInfo_1);
				labelextratext = " (" + (progress) +"/3)";
			}
			if (obj.IsObst_Castle)
			{
				int progress = 1 - (obj.additionalInfo_1);
				labelextratext = " (" + (progress) +"/2)";
			}
			if (obj.IsGate)
			{
				int progress = 2 - (obj.additionalInfo_1);
				labelextratext = " (" + (progress) +"/2)";
			}
			return labelextratext;
		}
		
		/// <summary>
		/// Central path for every hint, run in a fixed order: hide the old panel, move the
		/// container, fetch the action and its cost, pick the reward, then choose and show the
		/// panel variant.
		/// </summary>
		private void InfoPanel(BaseMapObject obj, string titleLabel, string needlabel, string giveLabel)
		{
			
			
		
			//Hide all other panels 
			HideInfoPanel();
			
			SetPosition(obj);
			
			//Set Needs
			objAction = GameLogicManager.I.GetAvailableAction(obj, true);
			
			// Both amounts are cleared before filling, since the same two objects serve every
			// call.
			resNeed.Clear();
			resGive.Clear();
			resNeed.AddResources(GameLogicManager.I.GetResourcesAmountForAction(objAction, obj));
			
			//Set rewards
			
			//Building platform
			if(obj.ObjectType == ObjectType.Obj_BuildingPlace)
			{
				// Plain, fireman and wizard houses show the reward of their Build action; every
				// other build target shows its Work reward.
				if((obj as BuildingArea).objToBuild == ObjectType.Obj_House01
				|| (obj as BuildingArea).objToBuild == ObjectType.Obj_FiremanHouse01
				|| (obj as BuildingArea).objToBuild == ObjectType.Obj_WizardHouse01)
					resGive.AddResources(ObjectsDataManager.I.GetReward((obj as BuildingArea).objToBuild, ActionType.Act_Obj_Build));
				else
					resGive.AddResources(ObjectsDataManager.I.GetReward((obj as BuildingArea).objToBuild, ActionType.Act_Obj_Work));
			}
			//House level 1-2
			else if(obj.ObjectType == ObjectType.Obj_House01
				|| obj.ObjectType == ObjectType.Obj_House02
				|| obj.ObjectType == ObjectType.Obj_FiremanHouse01
				|| obj.ObjectType == ObjectType.Obj_FiremanHouse02
				|| obj.ObjectType == ObjectType.Obj_WizardHouse01
				|| obj.ObjectType == ObjectType.Obj_WizardHouse02)
			{
				// The next level is taken as the next ObjectType value, e.g. Obj_House01 + 1. When
				// LevelDataManager reports that building present, the upgrade's reward is shown
				// with the current cost. Otherwise the cost is cleared and the current level's own
				// reward is shown.
				if(LevelDataManager.I.IsBuildingPresent((ObjectType)((int)obj.ObjectType + 1)))
					resGive.AddResources(ObjectsDataManager.I.GetReward((ObjectType)((int)obj.ObjectType + 1), ActionType.Act_Obj_Build));
				else
				{
					resNeed.Clear();
					resGive.AddResources(ObjectsDataManager.I.GetReward(obj.ObjectType, ActionType.Act_Obj_Build));
				}
			}
			//House level 3
			else if(obj.ObjectType == ObjectType.Obj_House03
				|| obj.ObjectType == ObjectType.Obj_FiremanHouse03
				|| obj.ObjectType == ObjectType.Obj_WizardHouse03)
			{
				// Top-level houses have no next level, so no cost is listed and only their own
				// Build reward appears.
				resNeed.Clear();
				resGive.AddResources(ObjectsDataManager.I.GetReward(obj.ObjectType, ActionType.Act_Obj_Build));
			}
			//Mill level 1-2
			else if(obj.ObjectType == ObjectType.Obj_Mill01
				|| obj.ObjectType == ObjectType.Obj_Mill02
				|| obj.ObjectType == ObjectType.Obj_Sawmill01
				|| obj.ObjectType == ObjectType.Obj_Sawmill02
				|| obj.ObjectType == ObjectType.Obj_Quarry01
				|| obj.ObjectType == ObjectType.Obj_Quarry02
				|| obj.ObjectType == ObjectType.Obj_Mine01
				|| obj.ObjectType == ObjectType.Obj_Mine02)
			{
				// Same next-level rule as the houses, but production buildings report their Work
				// reward instead of Build.
				if(LevelDataManager.I.IsBuildingPresent((ObjectType)((int)obj.ObjectType + 1)))
					resGive.AddResources(ObjectsDataManager.I.GetReward((ObjectType)((int)obj.ObjectType + 1), ActionType.Act_Obj_Work));
				else
				{
					resNeed.Clear();
					resGive.AddResources(ObjectsDataManager.I.GetReward(obj.ObjectType, ActionType.Act_Obj_Work));
				}
			}
			//Mill level 3
			else if(obj.ObjectType == ObjectType.Obj_Mill03
				|| obj.ObjectType == ObjectType.Obj_Sawmill03
				|| obj.ObjectType == ObjectType.Obj_Quarry03
				|| obj.ObjectType == ObjectType.Obj_Mine03)
			{
				resNeed.Clear();
				resGive.AddResources(ObjectsDataManager.I.GetReward(obj.ObjectType, ActionType.Act_Obj_Work));
			}
			//farm level 1-4
			else if(obj.ObjectType == ObjectType.Obj_Farm01
				|| obj.ObjectType == ObjectType.Obj_Farm02
				|| obj.ObjectType == ObjectType.Obj_Farm03
				|| obj.ObjectType == ObjectType.Obj_Farm04)
			{
				// Farms keep the cost of their available action and show their own Work reward.
				resGive.AddResources(ObjectsDataManager.I.GetReward(obj.ObjectType, ActionType.Act_Obj_Work));
			}
			//Clerarings
			else if((obj as Obstacle) != null && ((Obstacle)obj).creator != ObjectType.NULL)
			{
				// An obstacle with a creator gets its reward from the creator: an altar's uses the
				// altar reward table, and any other creator's uses its Res_Product reward.
				if(((Obstacle)obj).creator == ObjectType.Obj_Altar)
				{
					resGive.AddResources(ObjectsDataManager.I.GetAltarReward(obj.ObjectType));
				}
				else
				{
					objAction = ActionType.Act_Res_Product;
					resGive.AddResources(ObjectsDataManager.I.GetReward(((Obstacle)obj).creator, ActionType.Act_Res_Product));
				}
			}
			//Other situations (call from manager)
			else
			{
				// Everything else asks the game logic for the reward of the action chosen above.
				resGive.AddResources(GameLogicManager.I.GetReward(objAction, obj));
			}
			
			//Show new panel
			counter = 0;
			// Counts resource kinds with a positive cost in the first eight slots of resNeed.
			// Example: food 5, wood 3 and the rest 0 gives counter 2 and panels[1]. No cost at all
			// is raised to 1 by Mathf.Max and uses panels[0].
			for(i = 0; i < 8; i++)
			{
				if(resNeed[i] > 0)
				{
					counter ++;
				}
			}
			counter = Mathf.Max(counter, 1);
			
			currShowedPanel = panels[counter - 1];
			
			// The progress suffix goes to Show as its own argument, next to the three labels.
			string labelextratext = AddLaybelText(obj);
			
			panels[counter - 1].Show(titleLabel, needlabel, giveLabel, resNeed, resGive, labelextratext);
		}
		
		private void SetPosition(BaseMapObject obj)
		{
			// With offset (0,100,0), an object at y 500 and the marker at y 550 first give 600.
			// That is above the limit, so 300 is subtracted and the panel sits at 300, which is
			// 200 below the object.
			pos = obj.transform.position;
			pos += panelOffset;
			
			if(pos.y > upperLimitMarker.position.y)
			{
				pos -= 3 * panelOffset;
			}
			
			// The container keeps its own z so its draw depth is unchanged; only x and y follow
			// the object.
			pos.z = panelsContainer.transform.position.z;
			panelsContainer.transform.position = pos;
		}
	}
}
