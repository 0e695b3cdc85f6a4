/*
 * Turns a player's click on a map object into game logic. SelectObject shows the right info panel
 * and queues the action that GetAvailableAction picks. The cost, worker and reward methods turn
 * that action on that object into ResourcesAmount values, mostly from ObjectsDataManager. Clicks
 * are ignored while game time is stopped. The selected market is remembered so that its trade
 * panel is hidden when another object is chosen.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class GameLogicManager : wqLocalSingletonBehaviour<GameLogicManager>
	{
		public event System.Action<BaseObject> event_afterObjectCreated;

		public event System.Action<BaseObject> event_beforeObjectDestroyed;

		/// <summary>
		/// The market whose trade panel is shown.
		/// </summary>
		Hall selectedHall;

		public void OnLevelStart()
		{
			InfoPanelManager.I.HideInfoPanel();
		}

		/// <summary>
		/// A click on a map object: its info panel, and its action goes to the queue.
		/// </summary>
		public void SelectObject(BaseObject obj)
		{
			// A time scale of zero means game time is stopped, so clicks do nothing then.
			if (AppTimer.I.gameTimeScale == 0f)
				return;
			// Hides the previous market's panel first; selectedHall becomes null when the new
			// object is not a Hall.
			if (selectedHall != null)
				selectedHall.HideInfoPanel();
			selectedHall = obj as Hall;
			if (selectedHall != null)
				selectedHall.ShowInfoPanel();
			if (obj is BaseMapObject)
				InfoPanelManager.I.ShowInfoPanel(obj as BaseMapObject);
			ActionType action = GetAvailableAction(obj);
			if (action != ActionType.Act_None)
				ActionsQueueManager.I.AddAction(action, obj);
		}

		/// <summary>
		/// Checks run in a fixed order and the first match wins: enemies, resources, obstacles,
		/// building places, farms, garden trees, objects to restore, upgradable buildings, then
		/// working buildings.
		/// </summary>
		public ActionType GetAvailableAction(BaseObject obj, bool forInfoPanel = false)
		{
			if (obj.IsClaw || obj.IsGremlin)
				return ActionType.Act_Obj_Demolish;
			if (obj.IsResource)
				return ActionType.Act_Res_Take;
			if (obj.IsObstacle)
				return ActionType.Act_Obst_Remove;
			if (obj.IsBuildingPlace)
				return ActionType.Act_Obj_Build;
			// A destroyed farm is rebuilt; a standing one is worked.
			if (obj.IsFarm)
				return (obj as Farm).isDestroyed ? ActionType.Act_Obj_Build : ActionType.Act_Obj_Work;
			if (obj.IsGardenTree)
			{
				GardenTree.State state = (obj as GardenTree).state;
				// A bed is planted (build) and a sprout is grown (upgrade); any other state has no
				// action.
				return state == GardenTree.State.bed ? ActionType.Act_Obj_Build : state == GardenTree.State.sprout ? ActionType.Act_Obj_Upgrade : ActionType.Act_None;
			}
			if (IsToRestore(obj))
				return ActionType.Act_Obj_Build;
			// An upgrade is offered only if a next type exists and LevelDataManager reports that
			// building as present on the level.
			ObjectType upgrade = GameConsts.GetUpgradeType(obj.ObjectType);
			if (upgrade != ObjectType.Obj_None && LevelDataManager.I.IsBuildingPresent(upgrade))
				return ActionType.Act_Obj_Upgrade;
			if (obj.IsProductionBuilding || obj.IsHall)
				return ActionType.Act_Obj_Work;
			return ActionType.Act_None;
		}

		/// <summary>
		/// Whether the object still waits for the build action that restores, enables or builds it.
		/// </summary>
		static bool IsToRestore(BaseObject obj)
		{
			// Each type reads its own flag: a water column waits while destroyed, and the others
			// wait while their restored or activated flag is false. Every other type returns
			// false.
			switch (obj.ObjectType)
			{
			case ObjectType.Obj_DeadTree: return !(obj as DeadTree).isRestored;
			case ObjectType.Obj_Altar: return !(obj as Altar).isRestored;
			case ObjectType.Obj_WaterColumn: return (obj as WaterColumn).isDestroyed;
			case ObjectType.Obj_Portal: return !(obj as Portal).isActivated;
			case ObjectType.Obj_MagicTree: return !(obj as MagicTree).isRestore;
			case ObjectType.Obj_FishNet: return !(obj as FishNet).isRestore;
			case ObjectType.Obj_Stoneheadge: return !(obj as Stoneheadge).isRestore;
			case ObjectType.Obj_Behives: return !(obj as Beehives).isRestore;
			case ObjectType.Obj_Tower: return !(obj as Tower).isRestore;
			case ObjectType.Obj_Castle: return !(obj as Castle).isRestore;
			case ObjectType.Obj_Statue: return !(obj as Statue).isRestore;
			case ObjectType.Obj_Wharf: return !(obj as Wharf).isRestore;
			case ObjectType.Obj_Cableway: return !(obj as Cableway).isRestore;
			}
			return false;
		}

		/// <summary>
		/// What the action costs, the units it needs included.
		/// </summary>
		public ResourcesAmount GetResourcesAmountForAction(ActionType action, BaseObject obj)
		{
			// Any action not matched here, and Demolish on anything but an enemy, gets an empty
			// ResourcesAmount.
			switch (action)
			{
			case ActionType.Act_Res_Take:
			case ActionType.Act_Obst_Remove:
				if (obj.IsWaterlily)
					return ObjectsDataManager.I.GetWaterlilyPlantCost();
				if (GameConsts.IsObst_Signalfire(obj.ObjectType))
					return ObjectsDataManager.I.GetSignalTowerBurnCost();
				// The first stage of these builds the weapon (or the siege) that the second stage uses.
				if (obj.IsCrossbowPterodactel && obj.additionalInfo_1 == 1)
					return ObjectsDataManager.I.GetBuidCrossbowCost();
				if (obj.IsArcheopteryx && obj.additionalInfo_1 == 1)
					return ObjectsDataManager.I.GetBuidArcheopterixCost();
				if (obj.IsObst_Castle && obj.additionalInfo_1 == 1)
					return ObjectsDataManager.I.GetBuidCastleCost();
				// An enemy base costs by its stage: act_remove_enemybase03, then 02, then 01.
				if (obj.IsEnemybase)
					return ObjectsDataManager.I.GetRemuve(ObjectsDataManager.Act_Type_Raw.act_remove_enemybase01 - obj.additionalInfo_1);
				return ObjectsDataManager.I.GetObstRemoveCost(obj.ObjectType);
			case ActionType.Act_Obj_Build:
				if (obj.IsDeadTree)
					return ObjectsDataManager.I.GetTreeRestoreCost();
				// For a building place, the cost is that of the object it will become, not of the
				// place itself.
				return ObjectsDataManager.I.GetBuildingCost(obj is BuildingArea ? (obj as BuildingArea).objToBuild : obj.ObjectType);
			case ActionType.Act_Obj_Upgrade:
				if (obj.IsGardenTree)
					return ObjectsDataManager.I.GetTreeGrowCost();
				return ObjectsDataManager.I.GetUpgradeCost(obj.ObjectType, (obj as BaseBuilding).level);
			case ActionType.Act_Obj_Work:
				if (obj.IsHall)
				{
					// A trade costs the market's res_from plus one worker.
					ResourcesAmount trade = new ResourcesAmount((obj as Hall).res_from);
					trade.worker = 1;
					return trade;
				}
				// A farm still growing is harvested at once for a price.
				if (obj.IsFarm && !(obj as Farm).productionCompleted)
					return ObjectsDataManager.I.GetSpeedUpProductionCost();
				return new ResourcesAmount { worker = 1 };
			case ActionType.Act_Obj_Demolish:
				if (obj.IsClaw || obj.IsGremlin)
					return ObjectsDataManager.I.GetGremlinKillCost();
				break;
			}
			return new ResourcesAmount();
		}

		/// <summary>
		/// The units the action needs: one worker where the cost names none.
		/// </summary>
		public ResourcesAmount GetWorkersAmountForAction(BaseObject obj, ActionType action)
		{
			ResourcesAmount cost = GetResourcesAmountForAction(action, obj);
			ResourcesAmount workers = new ResourcesAmount();
			// Copies only the unit counts, from Res_Worker through Res_Humorist, out of the cost.
			// For example, a cost of wood plus two workers gives two workers. If the copy holds no
			// units, one worker is assumed.
			for (int i = (int)ResourceType.Res_Worker; i <= (int)ResourceType.Res_Humorist; i++)
				workers[i] = cost[i];
			if (!workers.haveResources)
				workers.worker = 1;
			return workers;
		}

		public ResourcesAmount GetReward(ActionType action, BaseObject obj)
		{
			if (obj.IsHall)
				return new ResourcesAmount((obj as Hall).res_to);
			// As with cost, a building place rewards as the object it builds; a market's reward is
			// its res_to.
			return ObjectsDataManager.I.GetReward(obj is BuildingArea ? (obj as BuildingArea).objToBuild : obj.ObjectType, action);
		}

		public void ObjectCreated(BaseObject obj)
		{
			if (event_afterObjectCreated != null)
				event_afterObjectCreated(obj);
		}

		public void ObjectDestroying(BaseObject obj)
		{
			if (event_beforeObjectDestroyed != null)
				event_beforeObjectDestroyed(obj);
		}
	}
}
