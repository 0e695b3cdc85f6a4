/*
 * Answers questions about ObjectType, ActionType, TaskType and AchievementType values without
 * keeping any state: predicates that place an object type in a category, a lookup of action
 * durations, a step from one building level to the next, and switches that turn a type into a
 * fixed string name. Most predicates compare against one or a few enum members, but IsHouse,
 * IsMill, IsSawmill, IsQuarry and IsMine test inclusive ranges and so depend on the declaration
 * order of ObjectType. The compound checks IsObstacle, IsObstacleRemuve, IsProductionBuilding and
 * IsDDayGetSpriteName are built by OR-ing the single-type predicates, and GetUpgradeType builds on
 * the category predicates. IsResource and GetUpgradeType read enum member names as text, so
 * renaming members changes their results. Each lookup falls back to 0, Obj_None or an empty string
 * for values it does not list.
 */
using System;

namespace TimeManagerEngine
{
	public static class GameConsts
	{
        /// <summary>
        /// Maps an action to its duration value through a switch: Build, Upgrade and Demolish give
        /// 5, Work and Obst_Remove give 3, and Res_Take gives 0.1. Any other ActionType, including
        /// an integer cast to ActionType that matches no member, gets 0, so a result of 0 also
        /// means the action is not listed here.
        /// </summary>
        public static float GetActionTime(ActionType act)
        {
            // Starting at 0 lets the default branch return 0 without assigning anything.
            float res = 0f;
            switch (act)
            {
            case ActionType.Act_Obj_Build:        
            case ActionType.Act_Obj_Upgrade:    
                res = 5f;
                break;
            case ActionType.Act_Obj_Work:       
                res = 3f;
                break;
            case ActionType.Act_Obj_Demolish:  
                res = 5f;
                break;
            case ActionType.Act_Res_Take:  
                    res = 0.1f;
                break;
            case ActionType.Act_Obst_Remove:
                res = 3f;
                break;
            default: break;
            }
            return res;
        }

        /// <summary>
        /// Obj_BuildingPlace is the lower bound that IsHouse excludes, and ObjectTypeToInfoName
        /// gives it an empty name.
        /// </summary>
        public static bool IsBuildingPlace(ObjectType objType)
        {
            return objType == ObjectType.Obj_BuildingPlace;
        } 

		/// <summary>
		/// Relies on ObjectType order: every member declared after Obj_BuildingPlace, up to and
		/// including Obj_House03, counts as a house. Obj_BuildingPlace itself is excluded, and any
		/// member later declared inside that span would also pass.
		/// </summary>
		public static bool IsHouse(ObjectType objType)
		{
			return objType > ObjectType.Obj_BuildingPlace && objType <= ObjectType.Obj_House03;
		} 

        /// <summary>
        /// True only for Obj_House03, the top value of the IsHouse range; it is a single equality
        /// test, not a range check.
        /// </summary>
        public static bool IsTimeMashine03(ObjectType objType)
        {
            return objType == ObjectType.Obj_House03;
        } 

        /// <summary>
        /// Lists the three fireman house levels explicitly, so unlike IsHouse it does not depend on
        /// enum order; GetUpgradeType accepts these types as upgradable.
        /// </summary>
        public static bool IsFiremanHouse(ObjectType objType)
        {
            return objType == ObjectType.Obj_FiremanHouse01 || objType == ObjectType.Obj_FiremanHouse02 || objType == ObjectType.Obj_FiremanHouse03;
        } 

        /// <summary>
        /// Same explicit three-member test as IsFiremanHouse, here for the wizard levels; the
        /// humorist check below follows the same pattern.
        /// </summary>
        public static bool IsWizardHouse(ObjectType objType)
        {            
            return objType == ObjectType.Obj_WizardHouse01 || objType == ObjectType.Obj_WizardHouse02 || objType == ObjectType.Obj_WizardHouse03;
        }

        public static bool IsHumoristHouse(ObjectType objType)
        {            
            return objType == ObjectType.Obj_HumoristHouse01 || objType == ObjectType.Obj_HumoristHouse02 || objType == ObjectType.Obj_HumoristHouse03;
        }

        /// <summary>
        /// Inclusive range from Obj_Mill01 to Obj_Mill03, which matches exactly the three levels
        /// only while they stay consecutive in ObjectType; a member declared between them would
        /// also match. IsSawmill, IsQuarry and IsMine below work the same way.
        /// </summary>
        public static bool IsMill(ObjectType objType)
		{
			return objType >= ObjectType.Obj_Mill01 && objType <= ObjectType.Obj_Mill03;
		}

        public static bool IsSawmill(ObjectType objType)
        {
            return objType >= ObjectType.Obj_Sawmill01 && objType <= ObjectType.Obj_Sawmill03;
		} 

		public static bool IsQuarry(ObjectType objType)
		{
			return objType >= ObjectType.Obj_Quarry01 && objType <= ObjectType.Obj_Quarry03;
		} 

		public static bool IsMine(ObjectType objType)
		{
			return objType >= ObjectType.Obj_Mine01 && objType <= ObjectType.Obj_Mine03;
		} 

        /// <summary>
        /// Tests four farm members by equality; GetUpgradeType maps any of them to Obj_Farm01
        /// instead of computing a next level.
        /// </summary>
        public static bool IsFarm(ObjectType objType)
		{
            return objType == ObjectType.Obj_Farm01 || objType == ObjectType.Obj_Farm02 || objType == ObjectType.Obj_Farm03 || objType == ObjectType.Obj_Farm04;
		} 

		public static bool IsRaptor(ObjectType objType)
		{
			return objType == ObjectType.Obst_Raptor;
		}

		public static bool IsMap(ObjectType objType)
		{
			return objType == ObjectType.Obst_Map;
		}

		public static bool IsSwitch(ObjectType objType)
		{
			return objType == ObjectType.Obst_Switch;
		}

		public static bool IsArcheopteryx(ObjectType objType)
		{
            return objType == ObjectType.Obst_Archeopteryx;
        }

        public static bool IsFatso(ObjectType objType)
		{ 
			return objType == ObjectType.Obst_Fatso;
		}

        public static bool IsDinosaur(ObjectType objType)
        {            
			return objType == ObjectType.Obst_Dinosaur;
        }

        public static bool IsDinosaurBos(ObjectType objType)
        {            
            return objType == ObjectType.Obst_Dinozaur_bos;
        }

        public static bool IsFire(ObjectType objType)
        {
            return objType == ObjectType.Obst_Fire;
        }             

		public static bool IsBonfire(ObjectType objType)
		{
			return objType == ObjectType.Obst_Bonfire;
		} 

		public static bool IsCrossbowPterodactel(ObjectType objType)
		{
			return objType == ObjectType.Obst_Pterodactyl;
		}

		public static bool IsEgg(ObjectType objType)
		{
			return objType == ObjectType.Obst_Egg;
		}

        public static bool IsDnk(ObjectType objType)
        {
            return objType == ObjectType.Obst_Dnk;            
        }

		public static bool IsBbq(ObjectType objType)
		{
			return objType == ObjectType.Obst_Bbq;
		}

		public static bool IsSkeleton(ObjectType objType)
		{
			return objType == ObjectType.Obst_Skeleton;
		}

		public static bool IsDrums(ObjectType objType)
		{		
            return objType == ObjectType.Obst_Drums;
		}

		public static bool IsObst_Signalfire(ObjectType objType)
		{			
            return objType == ObjectType.Obst_Signalfire;
        }	

		public static bool IsPool(ObjectType objType)
		{			
            return objType == ObjectType.Obst_Pool;
        }

		public static bool IsObst_Castle(ObjectType objType)
		{	
            return objType == ObjectType.Obst_Castle;
		}	

		public static bool IsGate(ObjectType objType)
		{	
            return objType == ObjectType.Obst_Gate;
        }	

		public static bool IsPaint(ObjectType objType)
		{ 	
            return objType == ObjectType.Obst_Paint;
		}	

		public static bool IsRepeater(ObjectType objType)
		{	
            return objType == ObjectType.Obst_Repeater;
        }	

		public static bool IsTable(ObjectType objType)
		{ 	
            return objType == ObjectType.Obst_Table;
		}	

		public static bool IsTotem(ObjectType objType)
		{	
            return objType == ObjectType.Obst_Totem;
        }

		/// <summary>
		/// True when any single-type predicate in the chain is true. A new obstacle member counts
		/// here only once its predicate is added to this chain; Obst_Bees, for example, has its own
		/// predicate but is not part of it, and ferns count only as Obst_Fern01 through
		/// IsObst_Fern.
		/// </summary>
		public static bool IsObstacle(ObjectType objType)
		{
			return IsObst_Bridge(objType) || IsObst_Pit(objType) || IsObst_Stone(objType) || IsObst_Swamp(objType) || IsObst_Wood(objType)
				|| IsObst_Sleepyhead(objType) || IsObst_Troll(objType) || IsObst_Waterlily(objType) || IsRaptor(objType)
				|| IsFire(objType) || IsBonfire(objType) || IsEnemybase(objType)
				|| IsCrossbowPterodactel(objType) || IsArcheopteryx(objType) || IsDinosaur(objType) || IsDinosaurBos(objType) 
				|| IsFatso(objType) || IsEgg(objType) || IsDnk(objType) || IsBbq(objType) || IsObst_Signalfire(objType) || IsSkeleton(objType)
				|| IsDrums(objType) || IsPool(objType) || IsObst_Castle(objType) || IsGate(objType) || IsPaint(objType) || IsRepeater(objType)
				|| IsLiana(objType) || IsTable(objType) || IsTotem(objType) || IsTrex2(objType) || IsMap(objType) || IsSwitch(objType) || IsObst_Fern(objType);
        }

		/// <summary>
		/// A narrower union than IsObstacle: bridges, pits, stones, swamps, woods, the sleepyhead,
		/// waterlily, egg, signal fire, repeater and liana. Types such as the raptor or troll pass
		/// IsObstacle but not this check.
		/// </summary>
		public static bool IsObstacleRemuve(ObjectType objType)
		{			
            return IsObst_Bridge(objType) || IsObst_Pit(objType) || IsObst_Stone(objType) || IsObst_Swamp(objType) || IsObst_Wood(objType) || IsObst_Sleepyhead(objType) || IsObst_Waterlily(objType) ||
                IsEgg(objType) || IsObst_Signalfire(objType) || IsRepeater(objType) || IsLiana(objType);
        }

		/// <summary>
		/// Classifies by name rather than by value: the member name from ToString must start with
		/// the Res_ prefix, which covers Res_Food, Res_Wood, Res_Stone, Res_Gem and any other Res_
		/// member. A value with no member name formats as digits and so yields false. The
		/// comparison is case-sensitive, uses the current culture and builds a new string on each
		/// call.
		/// </summary>
		public static bool IsResource(ObjectType objType)
		{
            return objType.ToString().StartsWith("Res_");
        }

		public static bool IsFood (ObjectType objType)
        {
			return objType == ObjectType.Res_Food;
        }

		public static bool IsWood (ObjectType objType)
		{
			return objType == ObjectType.Res_Wood;
		}

		public static bool IsStone (ObjectType objType)
		{
			return objType == ObjectType.Res_Stone;
		}

		public static bool IsGem (ObjectType objType)
		{
			return objType == ObjectType.Res_Gem;
		}

        /// <summary>
        /// Covers four bridge members, while IsObst_Bridge01, 02 and 03 below each match one; no
        /// single-member check exists for Obst_Bridge04.
        /// </summary>
        public static bool IsObst_Bridge (ObjectType objType)
        {
			return objType == ObjectType.Obst_Bridge01 || objType == ObjectType.Obst_Bridge02 || objType == ObjectType.Obst_Bridge03 || objType == ObjectType.Obst_Bridge04;
        }

        public static bool IsObst_Bridge02(ObjectType objType)
        {
			return objType == ObjectType.Obst_Bridge02;
		}

		public static bool IsObst_Bridge03(ObjectType objType)
		{
            return objType == ObjectType.Obst_Bridge03;
        }

        public static bool IsObst_Bridge01(ObjectType objType)
        {
            return objType == ObjectType.Obst_Bridge01;
        }

		/// <summary>
		/// Matches only Obst_Fern01, and IsObstacle reaches ferns only through this method.
		/// </summary>
		public static bool IsObst_Fern (ObjectType objType)
		{
			return objType == ObjectType.Obst_Fern01;
		}

        /// <summary>
        /// Performs the same comparison as IsWaterlily further down; both test Obst_Waterlily.
        /// </summary>
        public static bool IsObst_Waterlily (ObjectType objType)
        {
            return objType == ObjectType.Obst_Waterlily;
        }

        public static bool IsObst_Stone (ObjectType objType)
		{
			return  objType == ObjectType.Obst_Stone01 || objType == ObjectType.Obst_Stone02 || objType == ObjectType.Obst_Stone03;
		}

		/// <summary>
		/// Only Obst_Enemybase03 is checked, and IsObstacle and IsDDayGetSpriteName both reach the
		/// enemy base through this method.
		/// </summary>
		public static bool IsEnemybase(ObjectType objType)
		{
			return objType == ObjectType.Obst_Enemybase03;
		}

		/// <summary>
		/// Includes Obst_Wood00 alongside levels 01 to 03; IsObst_Wood00 isolates that one member.
		/// </summary>
		public static bool IsObst_Wood (ObjectType objType)
		{
			return objType == ObjectType.Obst_Wood00 || objType == ObjectType.Obst_Wood01 || objType == ObjectType.Obst_Wood02 || objType == ObjectType.Obst_Wood03;
		}

		public static bool IsObst_Wood00 (ObjectType objType)
		{
			return objType == ObjectType.Obst_Wood00;
		}		

		public static bool IsObst_Swamp (ObjectType objType)
		{
            return objType == ObjectType.Obst_Swamp01 || objType == ObjectType.Obst_Swamp02 || objType == ObjectType.Obst_Swamp03;
        }

		public static bool IsObst_Pit (ObjectType objType)
		{
			return objType == ObjectType.Obst_Pit01 || objType == ObjectType.Obst_Pit02 || objType == ObjectType.Obst_Pit03;
		}

		public static bool IsDeadTree (ObjectType objType)
		{
			return objType == ObjectType.Obj_DeadTree;
		}

		public static bool IsGardenTree (ObjectType objType)
		{
			return objType == ObjectType.Obj_GardenTree;
		}

		public static bool IsStoneheadge (ObjectType objType)
		{
			return objType == ObjectType.Obj_Stoneheadge;
		}

		public static bool IsMagicTree (ObjectType objType)
		{
			return objType == ObjectType.Obj_MagicTree;
		}

		/// <summary>
		/// Neither IsObstacle nor IsObstacleRemuve includes Obst_Bees, so a bee obstacle is
		/// reported by this method alone.
		/// </summary>
		public static bool IsObst_Bees (ObjectType objType)
		{
            return objType == ObjectType.Obst_Bees;
        }

		public static bool IsBeeHives (ObjectType objType)
		{
            return objType == ObjectType.Obj_Behives;
        }

		public static bool IsFishNet (ObjectType objType)
		{
            return objType == ObjectType.Obj_FishNet;
        }

		public static bool IsTower (ObjectType objType)
		{
            return objType == ObjectType.Obj_Tower;
        }

		public static bool IsCastle (ObjectType objType)
		{			
            return objType == ObjectType.Obj_Castle;
        }

		public static bool IsStatue (ObjectType objType)
		{
            return objType == ObjectType.Obj_Statue;
        }

		public static bool IsWharf (ObjectType objType)
		{
            return objType == ObjectType.Obj_Wharf;
        }

        /// <summary>
        /// Identical to IsObst_Waterlily; either name gives the same answer.
        /// </summary>
        public static bool IsWaterlily (ObjectType objType)
		{
            return objType == ObjectType.Obst_Waterlily;
        }

		public static bool IsPortal (ObjectType objType)
		{
            return objType == ObjectType.Obj_Portal;
        }

		public static bool IsCableway (ObjectType objType)
		{
			return objType == ObjectType.Obj_Cableway;
		}

		public static bool IsAltar (ObjectType objType)
		{
            return objType == ObjectType.Obj_Altar;
        }

		public static bool IsWaterColumn (ObjectType objType)
		{
            return objType == ObjectType.Obj_WaterColumn;
        }

		public static bool IsTrex2 (ObjectType objType)
		{
			return objType == ObjectType.Obst_Trex2;
		}

		/// <summary>
		/// Covers mills, mines, quarries and sawmills only; farms are not included and get their
		/// own branch in GetUpgradeType.
		/// </summary>
		public static bool IsProductionBuilding (ObjectType objType)
        {
			return IsMill(objType) || IsMine(objType) || IsQuarry(objType) || IsSawmill(objType);
        }

		public static bool IsHall(ObjectType objType)
		{
			return objType == ObjectType.Obj_Hall;
		}

		/// <summary>
		/// The gremlin and claw use the kObject_Enemy_ members and are absent from IsObstacle and
		/// IsDDayGetSpriteName.
		/// </summary>
		public static bool IsGremlin(ObjectType objType)
		{
			return objType == ObjectType.kObject_Enemy_Gremlin;
		}

		public static bool IsClaw(ObjectType objType)
		{
			return objType == ObjectType.kObject_Enemy_Claw;
		}

		public static bool IsObst_Sleepyhead(ObjectType objType)
		{
			return objType == ObjectType.Obst_Slepyhead;
		}		

		public static bool IsObst_Troll(ObjectType objType)
		{
			return objType == ObjectType.Obst_Troll;
		}

		public static bool IsLiana(ObjectType objType)
		{
			return objType == ObjectType.Obst_Liana;
		}

        /// <summary>
        /// Returns the type one level above the given one by editing the member name, or Obj_None
        /// when no such level exists.
        /// </summary>
        public static ObjectType GetUpgradeType(ObjectType type)
        {
            // Farms bypass the name arithmetic: any of the four farm members, including Obj_Farm01
            // itself, maps to Obj_Farm01.
            if (IsFarm(type))
            {
                return ObjectType.Obj_Farm01;
            }

            // Only houses, fireman, wizard and humorist houses and production buildings can step
            // up; everything else, such as resources and obstacles, returns Obj_None.
            if (!(IsHouse(type) || IsFiremanHouse(type) || IsWizardHouse(type) || IsProductionBuilding(type) || IsHumoristHouse(type)))
            {
                return ObjectType.Obj_None;
            }

            // The steps below read the last two characters of this member name as the level and
            // the rest as the base name.
            string typeName = type.ToString();

            // For Obj_Mill01, levelDigits is "01" and baseName is "Obj_Mill".
            string levelDigits = typeName.Substring(typeName.Length - 2, 2);
            string baseName = typeName.Substring(0, typeName.Length - 2);
            int level = 0;

            // A member in these categories whose name does not end in a number fails to parse here
            // and yields Obj_None.
            if (!int.TryParse(levelDigits, out level))
            {
                return ObjectType.Obj_None;
            }
            ObjectType bigType = ObjectType.Obj_None;

            // Continuing the example, level goes from 1 to 2, and the D2 format pads it back to
            // two digits so the candidate name is "Obj_Mill02".
            level++;
            string bigTypeString = baseName + level.ToString("D2");
            // IsDefined with a string tests for an exact, case-sensitive member name. At the top
            // level, for example "Obj_Mill04" built from Obj_Mill03, the candidate is used only if
            // ObjectType declares it; otherwise bigType stays Obj_None.
            if (Enum.IsDefined(typeof(ObjectType), bigTypeString))
            {
                // Parse cannot fail here because the name was just confirmed, and the cast turns
                // its object result back into ObjectType.
                bigType = (ObjectType)Enum.Parse(typeof(ObjectType), bigTypeString);              
            }

            return bigType;
        }

		/// <summary>
		/// Holds for every member that IsObstacle accepts except bridges, pits, stones, swamps,
		/// woods, the fern, liana, sleepyhead, troll and waterlily.
		/// </summary>
		public static bool IsDDayGetSpriteName(ObjectType objType)
		{
			return IsRaptor(objType) || IsCrossbowPterodactel(objType) || IsArcheopteryx(objType) || IsFire(objType) || IsFatso(objType) 
				|| IsDinosaur(objType) || IsDinosaurBos(objType) || IsEgg(objType) || IsDnk(objType) || IsBbq(objType) || IsObst_Signalfire(objType) || IsSkeleton(objType)
				|| IsDrums(objType) || IsPool(objType) || IsObst_Castle(objType) || IsGate(objType) || IsPaint(objType) || IsRepeater(objType)
				|| IsTable(objType) || IsTotem(objType) || IsBonfire(objType) || IsTrex2(objType) || IsMap(objType) || IsSwitch(objType) || IsEnemybase(objType);
		}		
		
		/// <summary>
		/// Returns its argument unchanged, so any integer, including one that names no ObjectType
		/// member, passes through as is.
		/// </summary>
		public static int UpdateObjType(int oldObjType)
		{
            return oldObjType;
		}
		
		/// <summary>
		/// Maps an object type to a fixed name string through one switch; each case returns
		/// directly, so no case falls through to another.
		/// </summary>
		public static string ObjectTypeToInfoName(ObjectType objType)
		{
			switch (objType)
			{
			// Obj_BuildingPlace returns the same empty string as the default branch, so an empty
			// result does not tell it apart from an unlisted type.
			case ObjectType.Obj_BuildingPlace:
				return string.Empty;
			case ObjectType.Obj_Hall:
				return "game_hnt_market";
			case ObjectType.Obj_House01:
				return "game_hnt_build01_upgrade01";
			case ObjectType.Obj_House02:
				return "game_hnt_build01_upgrade02";
			case ObjectType.Obj_House03:
				return "game_hnt_build01_upgrade03";
			case ObjectType.Obj_FiremanHouse01:
				return "game_hnt_build03_upgrade01";
			case ObjectType.Obj_FiremanHouse02:
				return "game_hnt_build03_upgrade02";
			case ObjectType.Obj_FiremanHouse03:
				return "game_hnt_build03_upgrade03";
            case ObjectType.Obj_Mill01:
                return "game_hnt_build04_upgrade01";
            case ObjectType.Obj_Mill02:
                return "game_hnt_build04_upgrade02";
            case ObjectType.Obj_Mill03:
                return "game_hnt_build04_upgrade03";
            case ObjectType.Obj_Sawmill01:
				return "game_hnt_build05_upgrade01";
			case ObjectType.Obj_Sawmill02:
				return "game_hnt_build05_upgrade02";
			case ObjectType.Obj_Sawmill03:
				return "game_hnt_build05_upgrade03";
			case ObjectType.Obj_Quarry01:
				return "game_hnt_build06_upgrade01";
            case ObjectType.Obj_Quarry02:
                return "game_hnt_build06_upgrade02";
            case ObjectType.Obj_Quarry03:
                return "game_hnt_build06_upgrade03";
			case ObjectType.Obj_Mine01:
				return "game_hnt_build07_upgrade01";
			case ObjectType.Obj_Mine02:
				return "game_hnt_build07_upgrade02";
			case ObjectType.Obj_Mine03:
				return "game_hnt_build07_upgrade03";
			// Only Obj_Farm01 and Obj_Farm04 have names here; Obj_Farm02 and Obj_Farm03 reach the
			// default branch.
			case ObjectType.Obj_Farm01:
				return "game_hnt_build_area08";
            case ObjectType.Obj_Farm04:
                return "game_hnt_build08_version03";
            case ObjectType.Obj_WaterColumn:
				return "game_hnt_goal_object04";
			case ObjectType.Obj_Behives:
				return "game_hnt_goal_object06";
			case ObjectType.Obj_Portal:
				return "game_hnt_portal";
			case ObjectType.Obj_Altar:
				return "game_hnt_altar";
			case ObjectType.Obst_Bees:
				return "game_hnt_obstacle05";
			case ObjectType.Obst_Liana:
				return "game_hnt_resourceobstacle01_upgrade04";
			case ObjectType.Obst_Stone01:
				return "game_hnt_resourceobstacle01_upgrade01";
			case ObjectType.Obst_Stone02:
				return "game_hnt_resourceobstacle01_upgrade02";
			case ObjectType.Obst_Stone03:
				return "game_hnt_resourceobstacle01_upgrade03";
			case ObjectType.Obst_Wood01:
				return "game_hnt_resourceobstacle02_upgrade01";
			case ObjectType.Obst_Wood02:
				return "game_hnt_resourceobstacle02_upgrade02";
			case ObjectType.Obst_Wood03:
				return "game_hnt_resourceobstacle02_upgrade03";
			case ObjectType.Obst_Wood00:
				return "game_hnt_resourceobstacle02_upgrade04";
			case ObjectType.Obst_Swamp01:
				return "game_hnt_obstacle01_upgrade01";
			case ObjectType.Obst_Swamp02:
				return "game_hnt_obstacle01_upgrade02";
			case ObjectType.Obst_Swamp03:
				return "game_hnt_obstacle01_upgrade03";
			case ObjectType.Obst_Pit01:
				return "game_hnt_obstacle02_upgrade01";
			case ObjectType.Obst_Pit02:
				return "game_hnt_obstacle02_upgrade02";
			case ObjectType.Obst_Pit03:
				return "game_hnt_obstacle02_upgrade03";
			// Obst_Bridge04 has no case and gets the empty default, as do members such as
			// Obst_Fern01, Obst_Waterlily, Obst_Slepyhead and Obst_Troll.
			case ObjectType.Obst_Bridge01:
				return "game_hnt_obstacle01";
            case ObjectType.Obst_Bridge02:
                return "game_hnt_obstacle02";
			case ObjectType.Obst_Bridge03:
                return "game_hnt_obstacle03";
			case ObjectType.Res_Food:
				return "game_hnt_resources01";
			case ObjectType.Res_Wood:
				return "game_hnt_resources02";
			case ObjectType.Res_Stone:
				return "game_hnt_resources03";
			case ObjectType.Res_Gem:
				return "game_hnt_resources04";
			case ObjectType.Obst_Fire:
				return "game_hnt_goal_object01";
			case ObjectType.Obst_Fatso:
				return "game_hnt_goal_object02";
			case ObjectType.Obst_Dinosaur:
				return "game_hnt_goal_object03";
            case ObjectType.Obst_Pterodactyl:
                return "game_hnt_goal_object05";
            case ObjectType.Obst_Archeopteryx:
				return "game_hnt_goal_object07";
			case ObjectType.Obst_Pool:
				return "game_hnt_goal_object08";
			case ObjectType.Obst_Paint:
				return "game_hnt_goal_object11";

			case ObjectType.Obst_Castle:
				return "game_hnt_obstacle07";
			case ObjectType.Obst_Table:
				return "game_hnt_obstacle08";
			case ObjectType.Obst_Gate:
				return "game_hnt_obstacle09";
			case ObjectType.Obst_Totem:
				return "game_hnt_obstacle10";
			case ObjectType.Obst_Egg:
				return "game_hnt_obstacle11";
			case ObjectType.Obst_Drums:
				return "game_hnt_obstacle12";
			case ObjectType.Obst_Bbq:
				return "game_hnt_obstacle13";
			case ObjectType.Obst_Skeleton:
				return "game_hnt_obstacle14";		
			case ObjectType.Obst_Dnk:
				return "game_hnt_obstacle15"; 
			case ObjectType.Obst_Repeater:
                return "game_hnt_obstacle16";
            case ObjectType.Obst_Enemybase03:
                return "game_hnt_obstacle17";

            case ObjectType.Obst_Dinozaur_bos:
                return "game_hnt_obstacle18";
            case ObjectType.Obst_Raptor:
                return "game_hnt_obstacle19";
            case ObjectType.Obst_Bonfire:
                return "game_hnt_obstacle20";
            case ObjectType.Obst_Signalfire:
                return "game_hnt_obstacle21";

            case ObjectType.Obst_Map:
                return "game_hnt_obstacle22";
            case ObjectType.Obst_Switch:
                return "game_hnt_obstacle23";
            // Every other member, and any integer cast to ObjectType that names no member, yields
            // an empty string.
            default:
				return string.Empty;
			}
		}

        /// <summary>
        /// Casts the integer straight to TaskType without validation; an integer that names no
        /// member reaches the default branch of the TaskType overload and gives an empty string.
        /// </summary>
        public static string TaskToString(int task)
        {
            return TaskToString((TaskType)task);
        }

        /// <summary>
        /// Maps each listed task to one goal_txt_goal name. The numeric suffixes do not follow the
        /// order of the cases here; for example, remove_troll gives goal59 while restore_castle
        /// gives goal58.
        /// </summary>
        public static string TaskToString(TaskType task)
		{
			switch (task)
			{
			case TaskType.gather_food:
                return "goal_txt_goal01";			
			case TaskType.gather_wood:
                return "goal_txt_goal02";			
			case TaskType.gather_stone:
                return "goal_txt_goal03";
			case TaskType.gather_gem:
                return "goal_txt_goal04";
			case TaskType.build_worker_house01:
                return "goal_txt_goal05";
			case TaskType.build_worker_house02:
                return "goal_txt_goal06";
			case TaskType.build_worker_house03:
                return "goal_txt_goal07";
			case TaskType.remove_raptor:
                return "goal_txt_goal08";
			case TaskType.build_fireman_house01:
                return "goal_txt_goal11";
			case TaskType.build_fireman_house02:
                return "goal_txt_goal12";
			case TaskType.build_fireman_house03:
                return "goal_txt_goal13";
			case TaskType.build_mill01:
                return "goal_txt_goal14";
			case TaskType.build_mill02:
                return "goal_txt_goal15";
			case TaskType.build_mill03:
                return "goal_txt_goal16";
			case TaskType.build_sawmill01:
                return "goal_txt_goal17";
			case TaskType.build_sawmill02:
                return "goal_txt_goal18";
			case TaskType.build_sawmill03:
                return "goal_txt_goal19";
			case TaskType.build_quarry01:
                return "goal_txt_goal20";
			case TaskType.build_quarry02:
                return "goal_txt_goal21";
			case TaskType.build_quarry03:
                return "goal_txt_goal22";
			case TaskType.build_mine01:
                return "goal_txt_goal23";
			case TaskType.build_mine02:
                return "goal_txt_goal24";
			case TaskType.build_mine03:
                return "goal_txt_goal25";
			case TaskType.remove_stone:
                return "goal_txt_goal26";
			case TaskType.remove_wood:
                return "goal_txt_goal27";
			case TaskType.remove_swamp:
                return "goal_txt_goal28";
			case TaskType.remove_pit:
                return "goal_txt_goal29";
			case TaskType.build_bridge:
                return "goal_txt_goal30";
			case TaskType.move_big_stone:
                return "goal_txt_goal31";
			case TaskType.take_seed:
                return "goal_txt_goal32";
			case TaskType.restore_beehive:
                return "goal_txt_goal33";
			case TaskType.enable_portal:
                return "goal_txt_goal34";
			case TaskType.restore_wharf:
				return "goal_txt_goal35";
			case TaskType.feed_fire:
                return "goal_txt_goal36";
			case TaskType.build_megalith:
                return "goal_txt_goal47";
			case TaskType.restore_farm:
				return "goal_txt_goal48";
			case TaskType.burn_signal_fire:
                return "goal_txt_goal49";
			case TaskType.restore_net:
                return "goal_txt_goal51";
			case TaskType.restore_lotus:
                return "goal_txt_goal52";
			case TaskType.restore_altar:
                return "goal_txt_goal53";
			case TaskType.plant_big_tree:
				return "goal_txt_goal54";
			case TaskType.restore_well:
                return "goal_txt_goal55";
			case TaskType.set_table:
                return "goal_txt_goal56";
			case TaskType.turn_on_scene:
                return "goal_txt_goal57";
			case TaskType.build_statue:
				return "goal_txt_goal60";
			case TaskType.build_cableway:
                return "goal_txt_goal61";
			case TaskType.remove_troll:
				return "goal_txt_goal59";
			case TaskType.restore_castle:
                return "goal_txt_goal58";

            case TaskType.remove_bonfire:
				return "goal_txt_goal09";

			case TaskType.remove_skeleton:
				return "goal_txt_goal10";
			case TaskType.remove_fire:
				return "goal_txt_goal62";
			case TaskType.remove_crossbow_pterodactyl:
				return "goal_txt_goal63";
			case TaskType.remove_paint:
				return "goal_txt_goal64";
			case TaskType.remove_dinosaur:
				return "goal_txt_goal66";
            case TaskType.remove_dinozaur_bos:
                return "goal_txt_goal67";
            case TaskType.remove_gate:
				return "goal_txt_goal68";
			case TaskType.remove_drums:
				return "goal_txt_goal69";
			case TaskType.remove_pool:
				return "goal_txt_goal70";
			case TaskType.remove_castle:
				return "goal_txt_goal71";
			case TaskType.remove_dnk:
				return "goal_txt_goal72";
			case TaskType.remove_totem:
				return "goal_txt_goal73";
			case TaskType.remove_bbq:
				return "goal_txt_goal74";
			case TaskType.remove_egg:
				return "goal_txt_goal75";
			case TaskType.remove_archeopteryx:
				return "goal_txt_goal76";
			case TaskType.remove_repeater:
				return "goal_txt_goal77";
			case TaskType.remove_enemybase03:
				return "goal_txt_goal78";
			case TaskType.remove_fatso:
				return "goal_txt_goal79";
			case TaskType.remove_lizard:
				return "goal_txt_goal80";
			case TaskType.remove_map:
				return "goal_txt_goal81";
			case TaskType.remove_switch:
				return "goal_txt_goal82";
			// Tasks without a case return an empty string, which callers receive instead of an
			// exception.
			default:
				return string.Empty;
			}
        }

        /// <summary>
        /// Casts to AchievementType and delegates, so both out values follow the enum overload and
        /// stay empty for numbers that name no listed achievement.
        /// </summary>
        public static void GetTrophieStrings(int type, out string title, out string body)
        {
            GetTrophieStrings((AchievementType)type, out title, out body);
        }

        /// <summary>
        /// Fills a title name and a body name for an achievement; in each case both names share one
        /// prefix and differ only in the _name and _description endings.
        /// </summary>
        public static void GetTrophieStrings(AchievementType type, out string title, out string body)
		{										
			// Both out parameters are set before the switch so every path, including the default,
			// assigns them as C# requires, and unlisted achievements come back with two empty
			// strings.
			title = string.Empty;
			body = string.Empty;
			switch (type)
			{
			case AchievementType.Sinker:
                title = "achievements_txt_goal01_name";
                body = "achievements_txt_goal01_description";
				break;
			case AchievementType.Builder:
                title = "achievements_txt_goal03_name";
                body = "achievements_txt_goal03_description";
				break;
			case AchievementType.Repeater:
                title = "achievements_txt_mission07_name";
                body = "achievements_txt_mission07_description";
				break;
			case AchievementType.TRexBoss:
                title = "achievements_txt_mission06_name";
                body = "achievements_txt_mission06_description";
				break;
			case AchievementType.TimeMashine:
                title = "achievements_txt_mission05_name";
                body = "achievements_txt_mission05_description";
            break;
			case AchievementType.FirstPac:
                title = "achievements_txt_mission01_name";
                body = "achievements_txt_mission01_description";
                break;
			case AchievementType.SecondPac:
                title = "achievements_txt_mission02_name";
                body = "achievements_txt_mission02_description";
                break;
			case AchievementType.ThirdPac:
                title = "achievements_txt_mission03_name";
                body = "achievements_txt_mission03_description";
                break;
			case AchievementType.FourthPac:
                title = "achievements_txt_mission04_name";
                body = "achievements_txt_mission04_description";
                break;
			case AchievementType.MusicLover:
                title = "achievements_txt_goal05_name";
                body = "achievements_txt_goal05_description";
                break;
			case AchievementType.Pupil:
                title = "achievements_txt_bonus01_name";
				body = "achievements_txt_bonus01_description";
                break;
			case AchievementType.TimeMasters:
				title = "achievements_txt_bonus02_name";
                body = "achievements_txt_bonus02_description";
                break;
			case AchievementType.Lifeguard:
				title = "achievements_txt_goal07_name";
                body = "achievements_txt_goal07_description";
                break;
			case AchievementType.Wizard:
				title = "achievements_txt_goal08_name";
                body = "achievements_txt_goal08_description";
                break;
			case AchievementType.Boatman:
				title = "achievements_txt_bonus03_name";
                body = "achievements_txt_bonus03_description";
                break;
			case AchievementType.FathersDaughter:
				title = "achievements_txt_finishgame_name";
                body = "achievements_txt_finishgame_description";
                break;
			case AchievementType.Expert01:
				title = "achievements_txt_stars01_name";
                body = "achievements_txt_stars01_description";
                break;
			case AchievementType.Expert02:
				title = "achievements_txt_stars02_name";
                body = "achievements_txt_stars02_description";
                break;
			case AchievementType.Expert03:
				title = "achievements_txt_stars03_name";
                body = "achievements_txt_stars03_description";
                break;
			case AchievementType.AllTrophies:
				title = "achievements_txt_alltrophies_name";
                body = "achievements_txt_alltrophies_description";
                break;
			default:
				break;
			}			
		}		       
	}
}
