/*
 * A clickable map object: a click selects it in GameLogicManager, and it counts the units that
 * arrived for its action against how many were sent.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
	public class BaseMapObject : BaseObject
	{
		protected EffectBase effect;

		protected Vector3 effectPos;

		/// <summary>
		/// How many units the current action sent here.
		/// </summary>
		[HideInInspector]
		public int workersToArrive;

		List<Unit> arrivedWorkers = new List<Unit>();

		public bool IsAllWorkersArrived
		{
			get
			{
				// Arrived at or above the count sent; with zero sent this is already true.
				return arrivedWorkers.Count >= workersToArrive;
			}
		}

		private void OnEnable()
		{
			// Paired with the removal in OnDisable, so a disabled object takes no clicks.
			uiItem.OnClick += HandleOnClick;
		}

		private void OnDisable()
		{
			uiItem.OnClick -= HandleOnClick;
		}

		private void HandleOnClick()
		{
			wqLocalSingletonBehaviour<GameLogicManager>.I.SelectObject(this);
		}

		protected virtual void Update()
		{
		}

		public virtual void WorkerArrived(Unit unit)
		{
			arrivedWorkers.Add(unit);
		}

		public virtual void WorkFinished(Unit unit, ActionType action)
		{
			arrivedWorkers.Remove(unit);
		}

		public virtual void WorkCanseled()
		{
			arrivedWorkers.Clear();
			workersToArrive = 0;
		}
	}
}
