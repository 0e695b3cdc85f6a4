/*
 * Keeps delayed actions with their due times on two clocks, both advanced every frame from
 * AppTimer, and runs each action once when its time comes.
 */
using System.Collections.Generic;

namespace TimeManagerEngine
{
	public class ScheduleHelper : wqLocalSingletonBehaviour<ScheduleHelper>
	{
		class Task
		{
			public System.Action action;
			public bool useGameTime;
			public float time;
		}

		List<Task> tasks = new List<Task>();
		float gameTime;
		float guiTime;

		internal void AddTask(System.Action action, float delay, bool useGameTime)
		{
			tasks.Add(new Task { action = action, useGameTime = useGameTime, time = (useGameTime ? gameTime : guiTime) + delay });
		}

		internal void RemoveTask(System.Action action)
		{
			tasks.RemoveAll(t => t.action == action);
		}

		public void ClearTaskList()
		{
			tasks.Clear();
		}

		void Update()
		{
			gameTime += AppTimer.I.gameDTime;
			guiTime += AppTimer.I.guiDTime;
			// Iterates a snapshot, so a running action may add or remove tasks; if Remove returns
			// false, an earlier action already removed that task and it is skipped.
			foreach (Task task in tasks.FindAll(t => t.time <= (t.useGameTime ? gameTime : guiTime)))
			{
				if (tasks.Remove(task))
					task.action();
			}
		}
	}
}
