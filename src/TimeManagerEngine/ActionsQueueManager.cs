/*
 * Carries a player's order on a map object through to its result. AddAction checks the cost and a
 * way, takes the materials and queues the action. Update retries each unstarted action until
 * enough free units on houses with a way exist, then sends them. The Worker methods take each
 * unit's arrival, finish or cancel, and all units of one action share one work panel. When the
 * last sent unit finishes, the action's effect is applied to the map and the level task it counts
 * for is raised.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TimeManagerEngine
{
	public class ActionsQueueManager : wqLocalSingletonBehaviour<ActionsQueueManager>
	{
		/// <summary>
		/// One action on one object: the workers it needs by kind, the units sent, whether they
		/// were sent and the panel they share.
		/// </summary>
		class QueuedAction
		{
			public ActionType action;
			public BaseObject obj;
			public ResourcesAmount workers;
			public List<Unit> units = new List<Unit>();
			public bool started;
			public WorkPanel workPanel;
		}

		List<QueuedAction> queue = new List<QueuedAction>();

		/// <summary>
		/// Takes the action's cost and queues it; too few resources or no way shows why instead.
		/// </summary>
		public void AddAction(ActionType action, BaseObject obj)
		{
			// Any order for an object already queued, whatever its action, is dropped without cost
			// or message.
			if (queue.Exists(a => a.obj == obj))
				return;
			ResourcesAmount cost = GameLogicManager.I.GetResourcesAmountForAction(action, obj);
			ResourcesAmount workers = GameLogicManager.I.GetWorkersAmountForAction(obj, action);
			ResourcesAmount missing = new ResourcesAmount();
			// Only the kinds before Res_Worker count as materials here. E.g. a cost of 5 wood with
			// 3 held leaves 2 wood missing; with 7 held, 0.
			for (int i = 0; i < (int)ResourceType.Res_Worker; i++)
				missing[i] = Mathf.Max(0, cost[i] - Player.I.ResourcesHave[i]);
			if (missing.haveResources)
			{
				// On a shortage the missing amounts show over the object, and nothing is taken or
				// queued.
				ActionPanelsManager.I.ShowNoResourcesPanel(obj, missing);
				return;
			}
			// Resources are checked first, so an order that is both short and unreachable shows
			// only the shortage.
			if (ObjectsManager.I.GetPathesToPerformAction(obj, workers.WorkersTypes, false).Count == 0)
			{
				ActionPanelsManager.I.ShowNoWayPanel(obj);
				return;
			}
			ResourcesAmount materials = new ResourcesAmount();
			// Only the material part of the cost is taken, at the moment of ordering; worker
			// amounts are left out.
			for (int i = 0; i < (int)ResourceType.Res_Worker; i++)
				materials[i] = cost[i];
			if (materials.haveResources)
				Player.I.DecreaseResources(materials, obj as BaseMapObject);
			queue.Add(new QueuedAction { action = action, obj = obj, workers = workers });
		}

		void Update()
		{
			// Every frame each unstarted action tries again, so an order waits until units are
			// free.
			foreach (QueuedAction queued in queue.Where(a => !a.started).ToList())
				TryStart(queued);
		}

		/// <summary>
		/// Sends free units of the needed kinds from the nearest houses with a way, once there are enough of them.
		/// </summary>
		void TryStart(QueuedAction queued)
		{
			// One entry per unit to send, so a house appears once for each unit it gives.
			List<House> senders = new List<House>();
			foreach (ResourceType type in queued.workers.WorkersTypes)
			{
				var pathes = ObjectsManager.I.GetPathesToPerformAction(queued.obj, new List<ResourceType> { type }, false);
				int needed = queued.workers[type];
				// Nearest ways first: each house gives up to its free units until the need is met.
				// E.g. with 3 needed, A with 2 free and B with 4 give A, A, B.
				foreach (var path in pathes.OrderBy(p => p.Key.length))
				{
					for (int i = 0; i < path.Value.freeWorkersCount && needed > 0; i++, needed--)
						senders.Add(path.Value);
				}
				// Any kind left short ends this try with nothing sent; the action stays unstarted
				// for the next frame.
				if (needed > 0)
					return;
			}
			// Marked before sending so the next Update does not send units again.
			queued.started = true;
			if (queued.obj is BaseMapObject)
				(queued.obj as BaseMapObject).workersToArrive = senders.Count;
			foreach (House house in senders)
				queued.units.Add(house.SendWorker(queued.obj, queued.action));
		}

		QueuedAction Find(Unit unit, BaseObject obj)
		{
			// Null when the unit is not on a queued action for this object, e.g. after
			// RemoveAction; callers then ignore the report.
			return queue.FirstOrDefault(a => a.obj == obj && a.units.Contains(unit));
		}

		public void WorkerArrived(Unit unit, ActionType action, BaseObject obj)
		{
			QueuedAction queued = Find(unit, obj);
			if (queued == null)
				return;
			if (queued.workPanel == null)
				queued.workPanel = ActionPanelsManager.I.ShowWorkPanel(obj);
			unit.currWorkPanel = queued.workPanel;
		}

		public void WorkerFinishedWork(Unit unit, ActionType action, BaseObject obj)
		{
			QueuedAction queued = Find(unit, obj);
			// Cleared even when the report matches no action, so the unit drops its panel either
			// way.
			unit.currWorkPanel = null;
			if (queued == null)
				return;
			queued.units.Remove(unit);
			// Each finishing unit adds the reward to the gather tasks, so they grow once per unit.
			CountGatheredResources(GameLogicManager.I.GetReward(action, obj));
			// The effect waits for the last unit.
			if (queued.units.Count > 0)
				return;
			queue.Remove(queued);
			if (queued.workPanel != null)
				ActionPanelsManager.I.HideWorkPanel(queued.workPanel);
			ApplyAction(queued.action, obj, unit);
		}

		public void WorkerCanseledWork(Unit unit, ActionType action, BaseObject obj)
		{
			QueuedAction queued = Find(unit, obj);
			if (queued == null)
				return;
			queued.units.Remove(unit);
			// The last unit to cancel drops the action and its panel.
			if (queued.units.Count == 0)
			{
				queue.Remove(queued);
				if (queued.workPanel != null)
					ActionPanelsManager.I.HideWorkPanel(queued.workPanel);
			}
		}

		public void RemoveAction(ActionType action, BaseObject obj)
		{
			// Panels are hidden first, because RemoveAll drops the entries holding them.
			foreach (QueuedAction queued in queue.Where(a => a.action == action && a.obj == obj && a.workPanel != null))
				ActionPanelsManager.I.HideWorkPanel(queued.workPanel);
			queue.RemoveAll(a => a.action == action && a.obj == obj);
		}

		/// <summary>
		/// What the finished work does to the map.
		/// </summary>
		void ApplyAction(ActionType action, BaseObject obj, Unit unit)
		{
			switch (action)
			{
			case ActionType.Act_Res_Take:
			case ActionType.Act_Obst_Remove:
				// A fern is not removed: it opens, runs its FernIdle coroutine, and no task is
				// counted.
				if (obj.IsFern)
				{
					// It opens the way for a while, then closes it again.
					(obj as Obstacle).FernOpened();
					obj.StartCoroutine("FernIdle");
					break;
				}
				GameLogicManager.I.ObjectDestroying(obj);
				// The point is read before DeInit; the task counts only if the object has left
				// that point.
				PathPoint point = obj.ObjectPathPoint;
				obj.DeInit(true);
				if (!point.PointObjects.Contains(obj))
					CountTask(obj.ObjectType);
				break;
			case ActionType.Act_Obj_Build:
				// The building place is taken away, and its building is made on the same point and
				// position.
				if (obj is BuildingArea)
				{
					GameLogicManager.I.ObjectDestroying(obj);
					obj.DeInit(true);
					BaseObject building = ObjectsManager.I.CreateObject((obj as BuildingArea).objToBuild, obj.ObjectPathPoint, obj.transform.position);
					if (building is House)
						(building as House).InitWorkers();
					GameLogicManager.I.ObjectCreated(building);
					CountTask(building.ObjectType);
				}
				else if (obj is Farm)
				{
					(obj as Farm).Restore();
					CountTask(obj.ObjectType);
				}
				else
				{
					// Portals activate, garden trees sprout, and other objects get a Restore
					// message, as Altar and Beehives handle.
					if (obj is Portal)
						(obj as Portal).Activate();
					else if (obj is GardenTree)
						(obj as GardenTree).SetState(GardenTree.State.sprout);
					else
						obj.SendMessage("Restore");
					CountTask(obj.ObjectType);
				}
				break;
			case ActionType.Act_Obj_Upgrade:
				// A garden tree grows in place and counts no task.
				if (obj is GardenTree)
				{
					(obj as GardenTree).SetState(GardenTree.State.tree);
					break;
				}
				GameLogicManager.I.ObjectDestroying(obj);
				obj.DeInit(true);
				// Others are replaced by their upgrade type; a new house gets its workers set up
				// with the old house passed in.
				BaseObject upgraded = ObjectsManager.I.CreateObject(GameConsts.GetUpgradeType(obj.ObjectType), obj.ObjectPathPoint, obj.transform.position);
				if (upgraded is House)
					(upgraded as House).InitWorkers(obj as House);
				GameLogicManager.I.ObjectCreated(upgraded);
				CountTask(upgraded.ObjectType);
				break;
			case ActionType.Act_Obj_Work:
				// Working a farm starts it over; other objects need nothing here.
				if (obj is Farm)
					(obj as Farm).InitFarm();
				break;
			}
		}

		void CountGatheredResources(ResourcesAmount reward)
		{
			TaskManager.I.IncreaseTask(TaskType.gather_food, reward.food);
			TaskManager.I.IncreaseTask(TaskType.gather_wood, reward.wood);
			TaskManager.I.IncreaseTask(TaskType.gather_stone, reward.stone);
			TaskManager.I.IncreaseTask(TaskType.gather_gem, reward.gem);
		}

		/// <summary>
		/// The objects whose task goes by another name.
		/// </summary>
		static readonly Dictionary<ObjectType, TaskType> otherTasks = new Dictionary<ObjectType, TaskType>
		{
			{ ObjectType.Obj_Portal, TaskType.enable_portal },
			{ ObjectType.Obj_FishNet, TaskType.restore_net },
			{ ObjectType.Obj_Behives, TaskType.restore_beehive },
			{ ObjectType.Obj_Stoneheadge, TaskType.build_megalith },
			{ ObjectType.Obj_WaterColumn, TaskType.restore_well },
			{ ObjectType.Obst_Waterlily, TaskType.restore_lotus },
			{ ObjectType.Obst_Signalfire, TaskType.burn_signal_fire },
			{ ObjectType.Obst_Table, TaskType.set_table }
		};

		/// <summary>
		/// The level's task that an object done counts for, found by name: remove_stone for Obst_Stone02,
		/// build_mill01 for Obj_Mill01, build_worker_house02 for Obj_House02 and so on.
		/// </summary>
		void CountTask(ObjectType type)
		{
			TaskType named;
			if (otherTasks.TryGetValue(type, out named))
			{
				TaskManager.I.IncreaseTask(named, 1);
				return;
			}
			string name = type.ToString().ToLower();
			string[] candidates;
			if (name.StartsWith("obst_"))
			{
				string obstacle = name.Substring(5);
				candidates = new[] { "remove_" + obstacle, "remove_" + obstacle.TrimEnd("0123456789".ToCharArray()), "build_" + obstacle.TrimEnd("0123456789".ToCharArray()), "remove_crossbow_" + obstacle };
			}
			else
			{
				// E.g. Obj_FiremanHouse01 becomes fireman_house01, then fireman_worker_house01
				// after the house step, then fireman_house01 again.
				string obj = name.Substring(4).Replace("firemanhouse", "fireman_house").Replace("house", "worker_house").Replace("fireman_worker_house", "fireman_house");
				candidates = new[] { "build_" + obj, "restore_" + obj.TrimEnd("0123456789".ToCharArray()) };
			}
			// The first name that parses as a TaskType counts once; if none parses, nothing is
			// counted.
			foreach (string candidate in candidates)
			{
				TaskType task;
				if (Enum.TryParse(candidate, out task))
				{
					TaskManager.I.IncreaseTask(task, 1);
					return;
				}
			}
		}
	}
}
