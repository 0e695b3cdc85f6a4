/*
 * Profile-creation dialog in the main menu. Each show clears the name field, and when no profiles
 * exist it disables Cancel and marks the show as a first launch. Ok trims the name. If the name is
 * empty or already in Player.Instance.Ids, Ok stores an error text and OnMessageOk_Clicked in
 * GUIPanelsParams and switches to MessagePanel, whose Ok returns here. A valid name is added as a
 * player; the dialog then just hides on a first launch, or otherwise returns to PlayersPanel.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class NewPlayerPanel : wqWindowCustomClip
	{
		[SerializeField] tk2dSpriteButton	cancelButton;
		[SerializeField] tk2dUITextInput	nameInput;

		bool isFirstLaunch = false;

		protected override void Awake()
		{
		    base.Awake();
			// Placeholder text shown while the name field is empty.
			nameInput.emptyDisplayText = LocalizationManager.GetLocalizedString("profiles_dlg_type_here");
		}

		protected override void OnStartShow()
		{
			nameInput.Text = string.Empty;

			// With no profiles there is no list to return to, so Cancel is disabled.
			if(Player.Instance.Ids.Count <= 0)
			{
				cancelButton.ButtonState = tk2dSpriteButton.eButtonState.kDisabled;
				isFirstLaunch = true;
			}
			else
			{
				cancelButton.ButtonState = tk2dSpriteButton.eButtonState.kNormal;
				isFirstLaunch = false;
			}

			base.OnStartShow();
		}

		public void OnButtonOk_Clicked()
		{
			string inputText = nameInput.Text.Trim();

			if(!string.IsNullOrEmpty(inputText))
			{
				if(Player.Instance.Ids.Contains(inputText))
				{	
					GUIPanelsParams.messageTitle = LocalizationManager.GetLocalizedString("profiles_txt_header_error"); 
					GUIPanelsParams.messageBody = LocalizationManager.GetLocalizedString("profiles_dlg_exist");			
					// These are set before ChangeWndTo so that the message panel can route its Ok
					// back to this dialog.
					GUIPanelsParams.OnMessageOk = OnMessageOk_Clicked;

					wqLocalSingletonBehaviour<MainMenuManager>.Instance.windowManager.ChangeWndTo("MessagePanel", true, true, true);

					return;
				}
				else
				{
					Player.I.AddPlayer(inputText);
				}
			}		
			else
			{
				GUIPanelsParams.messageTitle = LocalizationManager.GetLocalizedString("profiles_txt_header_error"); 
				GUIPanelsParams.messageBody = LocalizationManager.GetLocalizedString("profiles_dlg_name_empty");			
				GUIPanelsParams.OnMessageOk = OnMessageOk_Clicked;

				wqLocalSingletonBehaviour<MainMenuManager>.Instance.windowManager.ChangeWndTo("MessagePanel", true, true, true);

				return; // Do not change to another
			}

			if(isFirstLaunch)
			{
				wqLocalSingletonBehaviour<MainMenuManager>.Instance.windowManager.HideWnd(this, true, false);
				isFirstLaunch = false;
			}
			else
			{
				wqLocalSingletonBehaviour<MainMenuManager>.Instance.windowManager.ChangeWndTo("PlayersPanel", true, true, true);
			}
		}

		public void OnButtonCancel_Clicked()
		{
			wqLocalSingletonBehaviour<MainMenuManager>.Instance.windowManager.ChangeWndTo("PlayersPanel", true, true, true);
		}

		public void OnMessageOk_Clicked()
		{
			// Back to this screen again
			wqLocalSingletonBehaviour<MainMenuManager>.Instance.windowManager.ChangeWndTo("NewPlayerPanel", true, true, true);
		}
	}
}
