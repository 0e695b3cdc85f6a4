/*
 * Runs an action once after a delay on game or GUI time through the ScheduleHelper singleton,
 * creating its object on first use; removal does nothing while no helper exists.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public static class Schedule
	{
		public static void Action(System.Action action, float delay, bool useGameTime = true)
		{
			ScheduleHelper helper = ScheduleHelper.I;
			if (helper == null)
				helper = new GameObject("ScheduleHelper").AddComponent<ScheduleHelper>();
			helper.AddTask(action, delay, useGameTime);
		}

		public static void RemoveAction(System.Action action)
		{
			ScheduleHelper helper = ScheduleHelper.I;
			if (helper != null)
				helper.RemoveTask(action);
		}
	}
}
