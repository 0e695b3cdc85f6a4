/*
 * Shows the trophy description panel. It fills in the localized title and body that GameConsts
 * gives for a trophy, then opens the panel; Hide closes it.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class AchievementDescription : wqLocalSingletonBehaviour<AchievementDescription>
	{
		/// <summary>
		/// Shown while a trophy's description is open.
		/// </summary>
		public GameObject panel;
		[SerializeField] tk2dTextMesh	textTitle;
		[SerializeField] tk2dTextMesh	textBody;

		public void Show(AchievementType type)
		{
			string titleId, bodyId;
			// Both outputs are string ids, not text; LocalizationManager turns them into the words
			// shown.
			GameConsts.GetTrophieStrings(type, out titleId, out bodyId);
			textTitle.text = LocalizationManager.GetLocalizedString(titleId);
			textBody.text = LocalizationManager.GetLocalizedString(bodyId);
			panel.SetActive(true);
		}

		public void Hide()
		{
			panel.SetActive(false);
		}
	}
}
