using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
	public class BoostsManager : wqLocalSingletonBehaviour<BoostsManager>
	{
		public enum BoostType
		{
			None,
			FreezeTime,
			MovementSpeed,
			WorkSpeed
		}

		[System.Serializable]
		public class Boost
		{
			public bool isAvailable;
			public bool isWorking;

			/// <summary>
			/// Game seconds it works for once used.
			/// </summary>
			public float workTime;

			/// <summary>
			/// Game seconds after its work before it can be used again.
			/// </summary>
			public float cooldownTime;

			public float RemainingCooldownTime { get; set; }
		}

		/// <summary>
		/// How many times faster the units walk or work while their boost works.
		/// </summary>
		const float kSpeedCoeff = 2f;

		public Dictionary<BoostType, Boost> boosts = new Dictionary<BoostType, Boost>
		{
			{ BoostType.FreezeTime, new Boost { workTime = 15f, cooldownTime = 60f } },
			{ BoostType.MovementSpeed, new Boost { workTime = 20f, cooldownTime = 45f } },
			{ BoostType.WorkSpeed, new Boost { workTime = 20f, cooldownTime = 45f } }
		};

		public event System.Action<BoostType> event_boostUsed;

		public float WorkSpeedCoeff
		{
			get
			{
				return boosts[BoostType.WorkSpeed].isWorking ? kSpeedCoeff : 1f;
			}
		}

		public float MovementSpeedCoeff
		{
			get
			{
				return boosts[BoostType.MovementSpeed].isWorking ? kSpeedCoeff : 1f;
			}
		}

		public void LoadData(List<BoostType> availableBoosts)
		{
			foreach (KeyValuePair<BoostType, Boost> boost in boosts)
				boost.Value.isAvailable = availableBoosts.Contains(boost.Key);
		}

		/// <summary>
		/// Runs the boost for its work time, then its cooldown; an unavailable, working or cooling boost is not used.
		/// </summary>
		public void UseBoost(BoostType type)
		{
			Boost boost = boosts[type];
			if (!boost.isAvailable || boost.isWorking || boost.RemainingCooldownTime > 0f)
				return;
			boost.isWorking = true;
			Schedule.Action(() =>
			{
				boost.isWorking = false;
				boost.RemainingCooldownTime = boost.cooldownTime;
			}, boost.workTime);
			if (event_boostUsed != null)
				event_boostUsed(type);
		}

		void Update()
		{
			foreach (Boost boost in boosts.Values)
				boost.RemainingCooldownTime = Mathf.Max(0f, boost.RemainingCooldownTime - AppTimer.I.gameDTime);
		}
	}
}
