namespace TimeManagerEngine
{
	public class ActionPanelsManager : wqLocalSingletonBehaviour<ActionPanelsManager>
	{
		public event System.Action noWayPanelShowed_event;
	}
}
