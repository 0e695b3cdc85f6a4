/*
 * Keeps the level's tasks as three arrays sharing one index (type, target, progress), filled by
 * LoadData, and a game-time clock that stands still while the FreezeTime boost works. Once every
 * target is met, the stars depend on how early that happened; if the clock passes time_1stars
 * first, the level ends with none. Either way Finish raises event_tasksCompleted once, and after
 * that nothing is counted.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
	public class TaskManager : wqLocalSingletonBehaviour<TaskManager>
	{
		public int[] taskType = new int[0];

		public int[] taskAmount = new int[0];

		/// <summary>
		/// Progress of each task, never above its taskAmount.
		/// </summary>
		public int[] taskHaveAmount = new int[0];

		public event System.Action event_taskChanged;

		public event System.Action event_tasksCompleted;

		LDEndCondition endCondition = new LDEndCondition();

		/// <summary>
		/// Game time since the level started.
		/// </summary>
		float levelTime;

		bool isFinished;

		public void LoadData(LDStartCondition startCondition, LDEndCondition endCondition, List<LDTask> tasks)
		{
			this.endCondition = endCondition;
			taskType = new int[tasks.Count];
			taskAmount = new int[tasks.Count];
			taskHaveAmount = new int[tasks.Count];
			for (int i = 0; i < tasks.Count; i++)
			{
				taskType[i] = (int)tasks[i].type;
				taskAmount[i] = tasks[i].amount;
			}
		}

		public void ClearAll()
		{
			taskType = new int[0];
			taskAmount = new int[0];
			taskHaveAmount = new int[0];
			levelTime = 0f;
			isFinished = false;
			Player.I.currStarsAmount = 0;
		}

		/// <summary>
		/// Counts amount towards the level's tasks of that type; when all are done the stars follow the end condition.
		/// </summary>
		public void IncreaseTask(TaskType type, int amount)
		{
			if (isFinished)
				return;
			bool changed = false;
			for (int i = 0; i < taskType.Length; i++)
			{
				// Every unfinished task of that type takes the whole amount, so tasks of one type
				// advance together; for example, targets 5 and 3 with amount 4 become 4 and 3.
				if (taskType[i] == (int)type && taskHaveAmount[i] < taskAmount[i])
				{
					taskHaveAmount[i] = Mathf.Min(taskAmount[i], taskHaveAmount[i] + amount);
					changed = true;
				}
			}
			if (!changed)
				return;
			if (event_taskChanged != null)
				event_taskChanged();
			for (int i = 0; i < taskType.Length; i++)
			{
				if (taskHaveAmount[i] < taskAmount[i])
					return;
			}
			// Limits are tried from the best down: with time_3stars 60 and time_2stars 90, a
			// finish at 75 seconds gives 2 stars.
			if (levelTime <= endCondition.time_3stars)
				Player.I.currStarsAmount = 3;
			else if (levelTime <= endCondition.time_2stars)
				Player.I.currStarsAmount = 2;
			else
				Player.I.currStarsAmount = 1;
			Finish();
		}

		void Update()
		{
			// With no tasks loaded the clock does not run and the level cannot time out.
			if (isFinished || taskType.Length == 0)
				return;
			// The time freeze boost stops the level's clock.
			if (!BoostsManager.I.boosts[BoostsManager.BoostType.FreezeTime].isWorking)
				levelTime += AppTimer.I.gameDTime;
			// Out of time: the level ends with no star.
			if (levelTime > endCondition.time_1stars)
			{
				Player.I.currStarsAmount = 0;
				Finish();
			}
		}

		void Finish()
		{
			isFinished = true;
			if (event_tasksCompleted != null)
				event_tasksCompleted();
		}
	}
}
