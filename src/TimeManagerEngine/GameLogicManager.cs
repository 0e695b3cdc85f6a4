using UnityEngine;

namespace TimeManagerEngine
{
	public class GameLogicManager : wqLocalSingletonBehaviour<GameLogicManager>
	{
		public event System.Action<BaseObject> event_afterObjectCreated;

		public event System.Action<BaseObject> event_beforeObjectDestroyed;

		public void OnLevelStart()
		{
			InfoPanelManager.I.HideInfoPanel();
		}

		/// <summary>
		/// A click on a map object: its info panel, and its action goes to the queue.
		/// </summary>
		public void SelectObject(BaseObject obj)
		{
			if (AppTimer.I.gameTimeScale == 0f)
				return;
			if (obj is BaseMapObject)
				InfoPanelManager.I.ShowInfoPanel(obj as BaseMapObject);
			ActionType action = GetAvailableAction(obj);
			if (action != ActionType.Act_None)
				ActionsQueueManager.I.AddAction(action, obj);
		}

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
			if (obj.IsFarm)
			{
				Farm farm = obj as Farm;
				if (farm.isDestroyed)
					return ActionType.Act_Obj_Build;
				return farm.productionCompleted || forInfoPanel ? ActionType.Act_Obj_Work : ActionType.Act_None;
			}
			ObjectType upgrade = GameConsts.GetUpgradeType(obj.ObjectType);
			if (upgrade != ObjectType.Obj_None && LevelDataManager.I.IsBuildingPresent(upgrade))
				return ActionType.Act_Obj_Upgrade;
			if (obj.IsProductionBuilding)
				return ActionType.Act_Obj_Work;
			return ActionType.Act_None;
		}

		/// <summary>
		/// What the action costs, the units it needs included.
		/// </summary>
		public ResourcesAmount GetResourcesAmountForAction(ActionType action, BaseObject obj)
		{
			switch (action)
			{
			case ActionType.Act_Res_Take:
			case ActionType.Act_Obst_Remove:
				return ObjectsDataManager.I.GetObstRemoveCost(obj.ObjectType);
			case ActionType.Act_Obj_Build:
				return ObjectsDataManager.I.GetBuildingCost(obj is BuildingArea ? (obj as BuildingArea).objToBuild : obj.ObjectType);
			case ActionType.Act_Obj_Upgrade:
				return ObjectsDataManager.I.GetUpgradeCost(obj.ObjectType, (obj as BaseBuilding).level);
			case ActionType.Act_Obj_Work:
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
			for (int i = (int)ResourceType.Res_Worker; i <= (int)ResourceType.Res_Humorist; i++)
				workers[i] = cost[i];
			if (!workers.haveResources)
				workers.worker = 1;
			return workers;
		}

		public ResourcesAmount GetReward(ActionType action, BaseObject obj)
		{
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
