using System.Collections.Generic;

namespace TimeManagerEngine
{
	public class TaskManager : wqLocalSingletonBehaviour<TaskManager>
	{
		public int[] taskType = new int[0];

		public int[] taskAmount = new int[0];

		public int[] taskHaveAmount = new int[0];

		public event System.Action event_taskChanged;

		public event System.Action event_tasksCompleted;

		public void LoadData(LDStartCondition startCondition, LDEndCondition endCondition, List<LDTask> tasks)
		{
		}

		public void ClearAll()
		{
		}
	}
}
