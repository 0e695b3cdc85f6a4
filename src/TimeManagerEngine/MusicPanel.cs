/*
 * Fills a window with one button per extras music clip held by the audio manager, and stops extras
 * music when the window is closed from the map or from the main menu.
 */
using UnityEngine;
using TimeManagerEngine;

namespace TimeManagerEngine
{
	public class MusicPanel : wqWindowCustomClip
	{
		public RectTransform container;
		public GameObject extrasMusicPrefab;

		void Start()
		{
			foreach(AudioClipEntity musicEntity in AudioManager.Instance.extrasMusicAudioClipEntities)
			{
				GameObject buttonObject = Instantiate(extrasMusicPrefab, container);
				ExtrasMusicButton button = buttonObject.GetComponentInChildren<ExtrasMusicButton>();
				button.id = musicEntity.Id;
				// The clip Id also serves as the localization string id, so each button's label is
				// looked up by that number.
				button.localizationItem.StringId = musicEntity.Id.ToString();
			}
		}

		public void OnButtonClick_Ok()
		{
			MetaMapManager.Instance.windowManager.HideWnd(this, true);
			AudioManager.Instance.StopPlayExtrasMusic();
		}

		public void OnButtonClick_Ok_InMainMenu()
		{
			MainMenuManager.Instance.windowManager.HideWnd(this, true);
			AudioManager.Instance.StopPlayExtrasMusic();
		}
	}
}
