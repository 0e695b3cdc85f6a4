/*
 * One trophy row: Init shows its icon, localized title and earned mark, and a click opens its
 * description panel.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class AchievementElement : MonoBehaviour
	{
		[SerializeField] tk2dSprite		icon;
		[SerializeField] tk2dTextMesh	title;
		[SerializeField] GameObject		earnedMark;

		AchievementType type;

		public void Init(AchievementType type)
		{
			this.type = type;
			string titleId, bodyId;
			GameConsts.GetTrophieStrings(type, out titleId, out bodyId);
			// The sprite name comes from the lowercased enum name, e.g. trophy_builder for
			// Builder.
			icon.SetSprite("trophy_" + type.ToString().ToLower());
			title.text = LocalizationManager.GetLocalizedString(titleId);
			earnedMark.SetActive(Player.I.achievements[(int)type] > 0);
		}

		public void OnElement_Clicked()
		{
			AchievementDescription.I.Show(type);
		}
	}
}
