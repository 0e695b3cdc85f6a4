/*
 * Shows a message panel whose title and body are read from GUIPanelsParams as it starts to show;
 * its OK button calls OnMessageOk when set.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class MessagePanel : wqWindowCustomClip
	{
		[SerializeField] tk2dTextMesh	textTitle;
		[SerializeField] tk2dTextMesh	textBody;

		protected override void OnStartShow()
		{
			textTitle.text = GUIPanelsParams.messageTitle;
			textBody.text = GUIPanelsParams.messageBody;
			base.OnStartShow();
		}

		public void OnButtonOk_Clicked()
		{
			if (GUIPanelsParams.OnMessageOk != null)
				GUIPanelsParams.OnMessageOk();
		}
	}
}
