using UnityEngine;
using System.Collections;

namespace TimeManagerEngine
{

	public class GameGUIManager : wqLocalSingletonBehaviour<GameGUIManager>
	{
		//------------------- VIEW -------------------
		
		/// <summary>
		/// Controller of all windows
		/// </summary>
		public wqWindowManager windowManager;

		/// <summary>
		/// Animation of bottom panel - calls trash bar in game
		/// </summary>
		[SerializeField]
		Animation bottomPanelAnim;

		/// <summary>
		/// Animation of resources panel in head
		/// </summary>
		[SerializeField]
		Animation resourcesPanelAnim;

		/// <summary>
		/// Animation of timer panel in head
		/// </summary>
		[SerializeField]
		Animation timerPanelAnim;

		/// <summary>
		/// Shadow, which appear/disappear when scene is appear/disappear
		/// </summary>
		[SerializeField]
		tk2dSprite shadowScene;

		/// <summary>
		/// Object that blocks UI from being clicked by accident.
		/// </summary>
		[SerializeField]
		GameObject uiBlocker;

		/// <summary>
		/// Tutorial toggle button
		/// </summary>
		[SerializeField]
		GameObject changeTutorialEnabledButton;

		/// <summary>
		/// Label of the tutorial toggle button
		/// </summary>
		[SerializeField]
		tk2dTextMesh changeTutorialEnabledLabel;

		//---------------- UNITY METHODS --------------

		void Start()
		{
			TaskManager.Instance.event_tasksCompleted += FinishLevel;
			StartCoroutine( IE_FadeIn() );
		}

		void OnEnable()
		{
			// The label is refreshed first, so it is correct on enable before any change event
			// arrives.
			UpdateChangeTutorialButton();
			Player.I.event_tutorial_enabled_changed += UpdateChangeTutorialButton;
		}

		void OnDisable()
		{
			// This detaches the handler so Player does not update this disabled object.
			Player.I.event_tutorial_enabled_changed -= UpdateChangeTutorialButton;
		}

		private void UpdateChangeTutorialButton()
		{
			changeTutorialEnabledLabel.text = Player.I.TutorialEnabled ? LocalizationManager.GetLocalizedString("game_btn_disable_tutorial") : LocalizationManager.GetLocalizedString("game_btn_enable_tutorial");
			// The toggle is shown only when a tutorial exists for the current level.
			changeTutorialEnabledButton.SetActive(TutorialsManager.I.HasImplementationForLevel(Player.I.CurrentLevel));
		}

		//------------------ PUBLIC ----------------

		/// <summary>
		/// Shows the pause panel
		/// </summary>
		public void OpenPausePanel() {
			windowManager.ShowWnd( "PausePanel" );
			// Zero time scale pauses game time while the panel is open.
			AppTimer.Instance.gameTimeScale = 0.0f;
		}

		/// <summary>
		/// Shows the finish panel
		/// </summary>
		public void OpenFinishPanel() {
			windowManager.ShowWnd( "FinishPanel" );
			AppTimer.Instance.gameTimeScale = 0.0f;
		}

		/// <summary>
		/// Moves the current level (restart/new)
		/// </summary>
		public void MoveToGame( bool isRestart = true ) {

			// Windows are hidden first, so none stays on screen while the shadow fades in.
			GameGUIManager.Instance.windowManager.HideAll();

			StartCoroutine( IE_FadeOut( 0, isRestart ) );
		}

		/// <summary>
		/// Moves to the metamap
		/// </summary>
		public void MoveToMetaMap() {
			GameGUIManager.Instance.windowManager.HideAll();
			StartCoroutine( IE_FadeOut( 1 ) );
		}

		/// <summary>
		/// Moves to the main menu
		/// </summary>
		public void MoveToMainMenu() {
			GameGUIManager.Instance.windowManager.HideAll();
			StartCoroutine( IE_FadeOut( 2 ) );
		}

		/// <summary>
		/// Shows the game panel
		/// </summary>
		public void ShowGamePanel() {
			StartCoroutine( IE_ShowingGamePanels() );
		}

		/// <summary>
		/// Finishes the level
		/// </summary>
		public void FinishLevel() {

			// Levels are 1-based here, so CurrentLevel must be at least 1. The stored result only
			// grows: a stored 3 with a new 2 stays 3.
			Player.Instance.levelStars[ Player.Instance.CurrentLevel - 1 ] = // current level stars
				Mathf.Max( Player.Instance.levelStars[ Player.Instance.CurrentLevel - 1 ], Player.Instance.currStarsAmount ); // max(current, new computed)

			// play a sound
			AudioManager.I.PlaySound( AudioClipId.sound_mission_completed, 3.0f );

			// pause the game
			AppTimer.Instance.gameTimeScale = 0.0f;

			// block the UI
			UIBlockerSetActive( true );

			// hide tutorial button if shown
			changeTutorialEnabledButton.SetActive(false);

			// if at least 1 star
			if( Player.I.currStarsAmount > 0 ) {
				// This only happens on the star path. After a zero-star finish the handler stays
				// attached to event_tasksCompleted.
				TaskManager.Instance.event_tasksCompleted -= FinishLevel;

				// unlock the next level
				Player.Instance.MaxAvailableLevel = Player.Instance.CurrentLevel + 1;

				// save
				Player.Instance.Save();

				// do anims
				StartCoroutine( IE_FinishLevel() );

			} // else do not show the stars
			else {
				OpenFinishPanel();
			}
		}

		//------------------- IEnumerator ---------------

		/// <summary>
		/// Shows the main elements of the game scene
		/// </summary>
		IEnumerator IE_ShowingGamePanels() {

			// animate the panel bottom from the bottom of the screen to the [on-screen] position
			bottomPanelAnim.Play( "bottom_panel_show" );

			// animate the panel resource from the top of the screen to the [on-screen] position (with banner of without banner)
			resourcesPanelAnim.Play( "resource_panel_show" );
			if( !Player.I.isGameBought ) {
				resourcesPanelAnim.Play( "resource_panel_show" );
			}
			else {
				resourcesPanelAnim.Play( "resource_panel_show" );
			}

			// animate the panel timer from the top of the screen to the [on-screen] position
			timerPanelAnim.Play( "timer_panel_show" );

			// block the UI
			UIBlockerSetActive( true );

			// The blocker stays up for these 0.9 s, so clicks during the panel slide-in are
			// ignored.
			yield return new WaitForSeconds( 0.9f );

			GameGUIManager.Instance.windowManager.ShowWnd( "StartMessage", true, false, false );

			// re-show the UI
			UIBlockerSetActive( false );
		}

		/// <summary>
		/// Activates or deactivates UI blocker
		/// </summary>
		public void UIBlockerSetActive( bool active ) {
			uiBlocker.gameObject.SetActive( active );
		}


		/// <summary>
		/// Finishes the level (shows stars)
		/// </summary>
		IEnumerator IE_FinishLevel() {

			// This polls every 0.1 s and waits as long as CanFinishLevel returns false.
			while( !EffectManager.Instance.CanFinishLevel() ) {
				yield return new WaitForSeconds( 0.1f );
			}

			EffectBase eff = EffectManager.Instance.CreateEffect( EffectType.kEffect_LevelFinish, true );
			AudioManager.I.PlaySound( AudioClipId.sound_firework, 1.0f );
			// Yielding 0 waits one frame between checks.
			while( eff.IsPlaying ) {
				yield return 0;
			}

			// show finish panel
			OpenFinishPanel();
		}

		/// <summary>
		/// Method, executed when the scene appears on the screen (fade)
		/// </summary>
		IEnumerator IE_FadeIn() {

			// set initial color for shadow
			Color col = new Color( 0.0f, 0.0f, 0.0f, 1.0f );
			shadowScene.color = col;

			// show shadow
			shadowScene.gameObject.SetActive( true );

			// change the color of the shadow in order to alpha is less
			while( col.a > 0.0f ) {
				shadowScene.color = col;
				// Alpha falls 1.5 per second, so the fade-in takes about 0.67 s. Max stops at 0 so
				// the loop can end.
				col.a = Mathf.Max(0.0f, col.a - 1.5f * Time.deltaTime);
				yield return 0;
			}

			// hide shadow
			shadowScene.gameObject.SetActive( false );

			// show hello window
			windowManager.ShowWnd( "StartPanel" );
		}

		/// <summary>
		/// Method, executed when the scene hides on the screen (fade)
		/// </summary>
		IEnumerator IE_FadeOut( int mode, bool isRestart = true ) {

			// set initial color for shadow
			int currLevel = Player.Instance.CurrentLevel;
			Color col = new Color( 0.0f, 0.0f, 0.0f, 0.0f );

			// show shadow
			shadowScene.gameObject.SetActive( true );

			// play animations
			bottomPanelAnim.Play( "bottom_panel_hide" );
			// The banner variant of the hide animation is used when the game is not bought.
			if( !Player.I.isGameBought ) {
				resourcesPanelAnim.Play( "resource_panel_hide_banner" );
			}
			else {
				resourcesPanelAnim.Play( "resource_panel_hide" );
			}
			timerPanelAnim.Play( "timer_panel_hide" );

			// change the color of the shadow in order to alpha is greater
			while( col.a < 1.0f ) {
				shadowScene.color = col;
				// Alpha rises 2 per second, so the fade takes about 0.5 s. Min caps it at 1 so the
				// loop ends.
				col.a = Mathf.Min(1.0f, col.a + 2.0f * Time.deltaTime);
				yield return 0;
			}
			
			// This uses the level captured when the fade started.
			RateWindow.CurrentLevel = currLevel;
			

			// start loading scene
			// 0 - game, 1 - metamap, other - main menu
			if( mode == 0 ) {
				if( isRestart ) {
					// A restart reloads the current scene directly. The yield break skips the Save
					// and the Loader scene below.
					Application.LoadLevel( Application.loadedLevel );
					yield break;
				}
				else {
					// At most one comic is chosen per transition. Its flag is set to 1 so it plays
					// only once. These checks run before the level > 50 test, so level 60 can
					// still get its comic.
					if (!isRestart && Player.I.comicsShowed[1] == 0 && currLevel == 13) {
						Player.I.NextScene = "Comics02";
						Player.I.comicsShowed[1] = 1;
					}else if(!isRestart && Player.I.comicsShowed[2] == 0 && currLevel == 25) {
						Player.I.NextScene = "Comics03";
						Player.I.comicsShowed[2] = 1;
					}else if(!isRestart && Player.I.comicsShowed[3] == 0 && currLevel == 38) {
						Player.I.NextScene = "Comics04";
						Player.I.comicsShowed[3] = 1;
					}else if(!isRestart && Player.I.comicsShowed[4] == 0 && currLevel == 50) {
						Player.I.NextScene = "Comics05";
						Player.I.comicsShowed[4] = 1;
					}else if(!isRestart && Player.I.comicsShowed[8] == 0 && currLevel == 60) {
						Player.I.NextScene = "SecondaryComics02";
						Player.I.comicsShowed[8] = 1;
					}else if (currLevel > 50) {
						Player.I.NextScene = "SecondaryMetaMap";
					} else {
						Player.I.NextScene = "MetaMap";
					}
					
					// This saves the comic flag and NextScene before the Loader scene is loaded.
					Player.I.Save();
				}
			}
			else if( mode == 1 ) {
				if (currLevel > 50) {
					Player.I.NextScene = "SecondaryMetaMap";
				} else {
					Player.I.NextScene = "MetaMap";
				}
			}
			else {
				Player.I.NextScene = "MainMenu";
			}
			// Every path except a restart ends here, after NextScene has been set.
			Application.LoadLevel( "Loader" );
		}

		void OnChangeTutorialEnabledButton_clicked()
		{
			// The callbacks are assigned before the panel opens. Both close it, and only Yes flips
			// the setting.
			GUIPanelsParams.OnConfirmYes = () =>
			{
				Player.I.TutorialEnabled = !Player.I.TutorialEnabled;
				windowManager.HideWnd("ConfirmPanel");
			};

			GUIPanelsParams.OnConfirmNo = () =>
			{
				windowManager.HideWnd("ConfirmPanel");
			};

			// The texts offer the opposite of the current state.
			if (Player.I.TutorialEnabled)
			{
				GUIPanelsParams.confirmTitle = LocalizationManager.GetLocalizedString("tutorial_txt_disable_tutorial");
				GUIPanelsParams.confirmBody = LocalizationManager.GetLocalizedString("tutorial_dlg_disable_tutorial");
			}
			else
			{
				GUIPanelsParams.confirmTitle = LocalizationManager.GetLocalizedString("tutorial_txt_enable_tutorial");
				GUIPanelsParams.confirmBody = LocalizationManager.GetLocalizedString("tutorial_dlg_enable_tutorial");
			}

			windowManager.ChangeWndTo("ConfirmPanel");
		}
	}
}
