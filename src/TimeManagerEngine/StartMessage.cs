/*
 * Dismisses a start prompt: its OK button hides it through the window manager or closes the
 * mission panel directly, then runs an optional start callback, and both paths restore normal game
 * speed.
 */
using System;

using DayD.Mission;

namespace TimeManagerEngine
{
	public class StartMessage : wqWindowCustomClip
	{
        public Action ClickToStartGame;
		public void OnButtonOk_Click()
		{
            if (!wqLocalSingletonBehaviour<GameGUIManager>.I.windowManager.isContainersEmpty())
            {
                wqLocalSingletonBehaviour<GameGUIManager>.Instance.windowManager.HideWnd(this, true, false);
            }
            else
            {
                // With no window containers, the panel is closed and the time scale reset here
                // instead of through the manager.
                DDMissionImplamentation.Instance.ClosePanel();
                gameObject.SetActive(false);
                wqGlobalSingletonBehaviour<AppTimer>.Instance.gameTimeScale = 1.0f;
            }

            // The callback runs after either branch.
            if (ClickToStartGame != null)
            {
                ClickToStartGame();
            }
		}

		protected override void OnStartHide ()
		{
			base.OnStartHide ();

			wqGlobalSingletonBehaviour<AppTimer>.Instance.gameTimeScale = 1.0f;
		}
	}
}
