using UnityEngine;

namespace TimeManagerEngine
{
	public class BaseMapObject : BaseObject
	{
		protected EffectBase effect;

		protected Vector3 effectPos;

		public bool IsAllWorkersArrived
		{
			get
			{
				return true;
			}
		}

		private void OnEnable()
		{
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
		}

		public virtual void WorkFinished(Unit unit, ActionType action)
		{
		}

		public virtual void WorkCanseled()
		{
		}
	}
}
