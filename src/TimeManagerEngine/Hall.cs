/*
 * Market building offering a trade of one resource for another. Init decodes both sides from
 * additionalInfo_1 and additionalInfo_2 and fills the icons, labels and ResourcesAmount values. It
 * also starts each light blinking at random intervals. ShowInfoPanel colours each amount by
 * whether the player holds enough of it, then shows the trade panel.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
	public class Hall : BaseBuilding
	{
		private const float MinTimeToToggleLight = 5f;

		private const float MaxTimeToToggleLight = 15f;

		public tk2dTextMesh lbl_title;

		public GameIconView icon_from;

		public tk2dTextMesh lbl_from;

		public GameIconView icon_to;

		public tk2dTextMesh lbl_to;

		public ResourcesAmount res_from;

		public ResourcesAmount res_to;

		public ResourceType type_from;

		public ResourceType type_to;

		public GameObject tradePanel;

		public Color enoughColor;

		public Color notEnoughColor;

		public List<GameObject> lights;

		public override void Init(ObjectType objType)
		{
			base.Init(objType);
			if (Player.I.snow == 1)
			{
				GetComponent<tk2dSprite>().SetSprite("market_snow");
			}
			lights.ForEach(delegate(GameObject lightObject)
			{
				ToggleLight(lightObject, Random.value < 0.5f);
			});
			// Each side packs type × 1000 + amount: 3025 gives resource type 3 and amount 25, so
			// amounts must stay below 1000.
			type_from = (ResourceType)(additionalInfo_1 / 1000);
			int fromAmount = additionalInfo_1 % 1000;
			type_to = (ResourceType)(additionalInfo_2 / 1000);
			int toAmount = additionalInfo_2 % 1000;
			lbl_title.text = LocalizationManager.GetLocalizedString("game_hnt_market");
			lbl_title.Commit();
			icon_from.SetIcon(type_from);
			lbl_from.text = fromAmount.ToString();
			lbl_from.Commit();
			res_from = new ResourcesAmount();
			res_from[type_from] = fromAmount;
			icon_to.SetIcon(type_to);
			lbl_to.text = toAmount.ToString();
			lbl_to.Commit();
			res_to = new ResourcesAmount();
			res_to[type_to] = toAmount;
		}

		/// <summary>
		/// Sets the light, then schedules the opposite state 5 to 15 s later, so each light keeps
		/// blinking. The null check ends the chain once the light object is gone.
		/// </summary>
		private void ToggleLight(GameObject light, bool isEnabled)
		{
			if (!(light == null))
			{
				light.SetActive(isEnabled);
				Schedule.Action(delegate
				{
					ToggleLight(light, !isEnabled);
				}, Random.Range(MinTimeToToggleLight, MaxTimeToToggleLight));
			}
		}

		public void ShowInfoPanel()
		{
			// Compares against the same amounts written into the labels by Init.
			if (Player.I.ResourcesHave[type_from] >= res_from[type_from])
			{
				lbl_from.color = enoughColor;
			}
			else
			{
				lbl_from.color = notEnoughColor;
			}
			if (Player.I.ResourcesHave[type_to] >= res_to[type_to])
			{
				lbl_to.color = enoughColor;
			}
			else
			{
				lbl_to.color = notEnoughColor;
			}
			tradePanel.SetActive(true);
		}

		public void HideInfoPanel()
		{
			tradePanel.SetActive(false);
		}
	}
}
