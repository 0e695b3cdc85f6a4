/*
 * Runs the main menu scene. Start fades the scene in from black, starts the menu music and hides
 * buttons that the platform or project settings do not allow. Its public methods open panels
 * through windowManager and handle the quit confirmation. Leaving the menu (MoveToMap or
 * ReloadThisScene) fades a black shadow sprite in. The code then writes the target scene into
 * Player.I.NextScene and loads the "Loader" scene. The fade coroutines share shadowScene and
 * bottomPanelAnim, so they expect both to be assigned.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

namespace TimeManagerEngine
{
	public class MainMenuManager : wqLocalSingletonBehaviour<MainMenuManager>
	{
		public wqWindowManager windowManager;
			
		[SerializeField] Animation	bottomPanelAnim;
		[SerializeField] tk2dSprite	shadowScene;
		
		[SerializeField] GameObject exitButton;
		[SerializeField] GameObject trophyButton;
		[SerializeField] GameObject welcomeLabel;
		[SerializeField] GameObject profilesButton;
		[SerializeField] GameObject gameNameText;
		
		void  Start ()
		{
			// On Android and iOS the exit, welcome and profiles controls are hidden.
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			{
				exitButton.SetActive(false);
				welcomeLabel.SetActive(false);
				profilesButton.SetActive(false);
			}
			StartCoroutine(FadeIn());
			wqGlobalSingletonBehaviour<AudioManager>.I.PlayMusic(AudioClipId.music_main_menu);

			if (!wqGlobalSingletonBehaviour<ProjectSettings>.I.isTrophiesEnabled)
				trophyButton.SetActive(false);

			// gameNameText is optional; the check avoids a null reference when it is unassigned.
			if (gameNameText)
				gameNameText.SetActive(wqGlobalSingletonBehaviour<ProjectSettings>.I.showLocalizedGameName);

		}

		public void OpenPlayerPanel()
		{
			windowManager.ShowWnd("PlayersPanel", true, false, true);
		}

		public void OpenAchievementsPanel()
		{
			windowManager.ShowWnd("AchievementsPanel", true, false, true);
		}
		
		public void OpenSettingsPanel()
		{
			windowManager.ShowWnd("SettingsPanel", true, false, true);
		}
			
		/// <summary>
		/// Closes every window before the fade-out, which then picks the next scene.
		/// </summary>
		public void MoveToMap()
		{
			windowManager.HideAll(true);
			StartCoroutine(FadeOut(0));
		}

		public void OnButtonQuit_Click()
		{
			// The shared GUIPanelsParams title, body and callbacks are filled in before
			// ChangeWndTo opens "ConfirmPanel".
			GUIPanelsParams.confirmTitle = LocalizationManager.GetLocalizedString("title_txt_exit_header");
			GUIPanelsParams.confirmBody = LocalizationManager.GetLocalizedString("title_dlg_exit_confirm");
			GUIPanelsParams.OnConfirmYes = OnQuitConfirmYes_Clicked;
			GUIPanelsParams.OnConfirmNo = OnQuitConfirmNo_Clicked;
			windowManager.ChangeWndTo("ConfirmPanel", true, true, true);
		}
		private void OnQuitConfirmYes_Clicked()
		{
			windowManager.HideWnd("ConfirmPanel", true, false);
			// The player is saved before Application.Quit so progress is written first.
			Player.Instance.Save();
			Application.Quit();
		}
		private void OnQuitConfirmNo_Clicked()
		{
			windowManager.HideWnd("ConfirmPanel", true, false);
		}
		
	    /// <summary>
	    /// Alpha starts at 1 and drops by 1.5 per second, so the fade takes about 0.67 s. At 60 fps
	    /// each frame subtracts about 0.025, which is roughly 40 frames. Mathf.Max clamps alpha at
	    /// 0, which ends the loop.
	    /// </summary>
	    private IEnumerator FadeIn()
	    {
			Color col = new Color(0, 0, 0, 1);
			shadowScene.color = col;
			shadowScene.gameObject.SetActive(true);
			bottomPanelAnim.Play("bottom_panel_show");
			while (col.a > 0)
			{
				shadowScene.color = col;
				col.a -= 1.5f * Time.deltaTime;
				col.a = Mathf.Max(0, col.a);
				yield return 0;
			}
			shadowScene.gameObject.SetActive(false);
			// When no player is selected, mobile creates one named "Player" automatically and
			// desktop opens NewPlayerPanel instead.
			if (string.IsNullOrEmpty(Player.Instance.SelectedId))
			{
				if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
				{
					Player.I.AddPlayer("Player");
				}
				else
				{
					windowManager.ShowWnd("NewPlayerPanel", true, false, true);
				}
			}
	    }
		
		public void ReloadThisScene()
		{
			StartCoroutine(Reload());
		}
		/// <summary>
		/// Alpha rises by 2 per second and is clamped to 1, so the fade to black takes about 0.5 s.
		/// The loader is then told to come back to "MainMenu".
		/// </summary>
		private IEnumerator Reload()
		{
			Color col = new Color(0, 0, 0, 0);
			shadowScene.gameObject.SetActive(true);
			bottomPanelAnim.Play("bottom_panel_hide");
			while (col.a < 1)
			{
				shadowScene.color = col;
				col.a += 2.0f * Time.deltaTime;
				col.a = Mathf.Min(1, col.a);
				yield return 0;
			}
			Player.I.NextScene = "MainMenu";
			AnalyticsEvents.SendEvent(AnalyticsEvents.m_PlayingOnLevel + Player.I.CurrentLevel.ToString());
			Application.LoadLevel("Loader");
		}

		private IEnumerator FadeOut(int mode)
	    {
			Color col = new Color(0, 0, 0, 0);
			shadowScene.gameObject.SetActive(true);
			bottomPanelAnim.Play("bottom_panel_hide");
			while (col.a < 1)
			{
				shadowScene.color = col;
				col.a += 2.0f * Time.deltaTime;
				col.a = Mathf.Min(1, col.a);
				yield return 0;
			}
			// The first comic plays only when level 1 is the highest available level and
			// comicsShowed[0] is still 0. The flag is set and saved, so later runs go to
			// "MetaMap".
			if (Player.I.MaxAvailableLevel == 1 && Player.I.comicsShowed[0] == 0)
			{
				Player.I.NextScene = "Comics01";
				Player.I.comicsShowed[0] = 1;
				Player.I.Save();
			} else
			{
				Player.I.NextScene = "MetaMap";
			}
			
			Application.LoadLevel("Loader");
	    }
	}
}
