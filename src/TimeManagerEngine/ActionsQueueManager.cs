namespace TimeManagerEngine
{
	public class ActionsQueueManager : wqLocalSingletonBehaviour<ActionsQueueManager>
	{
		public void WorkerArrived(Unit unit, ActionType action, BaseObject obj)
		{
		}

		public void WorkerFinishedWork(Unit unit, ActionType action, BaseObject obj)
		{
		}

		public void WorkerCanseledWork(Unit unit, ActionType action, BaseObject obj)
		{
		}

		public void RemoveAction(ActionType action, BaseObject obj)
		{
		}
	}
}
