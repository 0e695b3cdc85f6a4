using UnityEngine;

namespace TimeManagerEngine
{
	public class UIBoostItem : MonoBehaviour
	{
		public BoostsManager.BoostType boostType;

		public BoostsManager.Boost boost
		{
			get
			{
				return BoostsManager.I.boosts[boostType];
			}
		}
	}
}
