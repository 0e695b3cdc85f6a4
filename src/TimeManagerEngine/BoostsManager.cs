using System.Collections.Generic;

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

			public float RemainingCooldownTime { get; set; }
		}

		public Dictionary<BoostType, Boost> boosts = new Dictionary<BoostType, Boost>
		{
			{ BoostType.FreezeTime, new Boost() },
			{ BoostType.MovementSpeed, new Boost() },
			{ BoostType.WorkSpeed, new Boost() }
		};

		public event System.Action<BoostType> event_boostUsed;

		public float WorkSpeedCoeff
		{
			get
			{
				return 1f;
			}
		}

		public float MovementSpeedCoeff
		{
			get
			{
				return 1f;
			}
		}

		public void LoadData(List<BoostType> availableBoosts)
		{
			foreach (KeyValuePair<BoostType, Boost> boost in boosts)
				boost.Value.isAvailable = availableBoosts.Contains(boost.Key);
		}

		public void UseBoost(BoostType type)
		{
		}
	}
}
