namespace TimeManagerEngine
{
	public class GameLogicManager : wqLocalSingletonBehaviour<GameLogicManager>
	{
		public event System.Action<BaseObject> event_afterObjectCreated;

		public event System.Action<BaseObject> event_beforeObjectDestroyed;

		public void OnLevelStart()
		{
		}

		public void SelectObject(BaseObject obj)
		{
		}

		public ActionType GetAvailableAction(BaseObject obj, bool forInfoPanel = false)
		{
			return ActionType.Act_None;
		}

		public ResourcesAmount GetResourcesAmountForAction(ActionType action, BaseObject obj)
		{
			return new ResourcesAmount();
		}

		public ResourcesAmount GetWorkersAmountForAction(BaseObject obj, ActionType action)
		{
			return new ResourcesAmount();
		}

		public ResourcesAmount GetReward(ActionType action, BaseObject obj)
		{
			return new ResourcesAmount();
		}
	}
}
