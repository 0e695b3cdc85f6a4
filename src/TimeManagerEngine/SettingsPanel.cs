/*
 * Settings window that changes the player's music and sound volume in steps of VOLUME_STEP and
 * switches fullscreen, refreshing its labels after every change and whenever it starts to show. Ok
 * saves the player's settings, then goes back to the pause panel while a GameGUIManager exists, or
 * else hides this window.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class SettingsPanel : wqWindowCustomClip
	{
		const int VOLUME_STEP = 10;

		[SerializeField] tk2dTextMesh	musicValue;
		[SerializeField] tk2dTextMesh	soundValue;
		[SerializeField] tk2dTextMesh	fullscreenValue;

		protected override void OnStartShow()
		{
			// The labels are filled before the window is shown, so they never show values left
			// from an earlier opening.
			UpdateLabels();
			base.OnStartShow();
		}

		void UpdateLabels()
		{
			musicValue.text = Player.I.MusicVolume.ToString();
			soundValue.text = Player.I.SoundVolume.ToString();
			// Fullscreen is shown as a localized on or off string, not as the raw bool.
			fullscreenValue.text = LocalizationManager.GetLocalizedString(Player.I.Fullscreen ? "settings_txt_on" : "settings_txt_off");
		}

		public void OnMusicMinus_Clicked()
		{
			Player.I.MusicVolume -= VOLUME_STEP;
			UpdateLabels();
		}

		public void OnMusicPlus_Clicked()
		{
			Player.I.MusicVolume += VOLUME_STEP;
			UpdateLabels();
		}

		public void OnSoundMinus_Clicked()
		{
			Player.I.SoundVolume -= VOLUME_STEP;
			UpdateLabels();
		}

		public void OnSoundPlus_Clicked()
		{
			Player.I.SoundVolume += VOLUME_STEP;
			UpdateLabels();
		}

		public void OnFullscreen_Clicked()
		{
			Player.I.Fullscreen = !Player.I.Fullscreen;
			UpdateLabels();
		}

		public void OnButtonOk_Clicked()
		{
			Player.I.Save();
			// в игре настройки открыты из паузы: возвращаемся в неё
			if (wqLocalSingletonBehaviour<GameGUIManager>.Instance != null)
				wqLocalSingletonBehaviour<GameGUIManager>.Instance.windowManager.ChangeWndTo("PausePanel", true, true, true);
			else
				wqLocalSingletonBehaviour<wqSingleWindowManager>.Instance.wndManager.HideWnd(this, true, false);
		}
	}
}
