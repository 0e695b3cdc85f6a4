using UnityEngine;

namespace TimeManagerEngine
{
	/// <summary>
	/// A boost's button in the bottom panel: a click uses the boost; while it works its mark is shown, and during its
	/// cooldown the seconds left.
	/// </summary>
	public class UIBoostItem : MonoBehaviour
	{
		public BoostsManager.BoostType boostType;

		public GameObject workingMark;

		public tk2dTextMesh textCooldown;

		public BoostsManager.Boost boost
		{
			get
			{
				return BoostsManager.I.boosts[boostType];
			}
		}

		void OnButtonUse_Click()
		{
			BoostsManager.I.UseBoost(boostType);
		}

		void Update()
		{
			workingMark.SetActive(boost.isWorking);
			string cooldown = boost.RemainingCooldownTime > 0f ? Mathf.CeilToInt(boost.RemainingCooldownTime).ToString() : "";
			if (textCooldown.text != cooldown)
			{
				textCooldown.text = cooldown;
				textCooldown.Commit();
			}
		}
	}
}
