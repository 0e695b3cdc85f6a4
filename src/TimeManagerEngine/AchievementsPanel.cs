/*
 * Trophy window: as it starts to show, element i is filled for AchievementType i, and OK closes
 * any open description along with the window.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class AchievementsPanel : wqWindowCustomClip
	{
		/// <summary>
		/// One element for each AchievementType, in its order.
		/// </summary>
		[SerializeField] AchievementElement[]	elements;

		protected override void OnStartShow()
		{
			for (int i = 0; i < elements.Length; i++)
				elements[i].Init((AchievementType)i);
			base.OnStartShow();
		}

		public void OnButtonOk_Clicked()
		{
			AchievementDescription.I.Hide();
			wqLocalSingletonBehaviour<wqSingleWindowManager>.Instance.wndManager.HideWnd(this, true, false);
		}
	}
}
