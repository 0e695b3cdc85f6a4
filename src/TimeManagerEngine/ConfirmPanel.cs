/*
 * Shows a yes/no panel whose title and body are read from GUIPanelsParams as it starts to show;
 * each button calls the matching GUIPanelsParams callback when one is set.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class ConfirmPanel : wqWindowCustomClip
	{
		[SerializeField] tk2dTextMesh	textTitle;
		[SerializeField] tk2dTextMesh	textBody;

		protected override void OnStartShow()
		{
			textTitle.text = GUIPanelsParams.confirmTitle;
			textBody.text = GUIPanelsParams.confirmBody;
			base.OnStartShow();
		}

		public void OnButtonYes_Clicked()
		{
			if (GUIPanelsParams.OnConfirmYes != null)
				GUIPanelsParams.OnConfirmYes();
		}

		public void OnButtonNo_Clicked()
		{
			if (GUIPanelsParams.OnConfirmNo != null)
				GUIPanelsParams.OnConfirmNo();
		}
	}
}
