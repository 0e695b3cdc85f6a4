/*
 * Toggles playback of one extras track through the global AudioManager and swaps the button sprite
 * between play and pause. While its track plays, it listens to AudioManager's stop event, so the
 * icon and isPlaing reset when playback ends without a click.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TimeManagerEngine
{
	public class ExtrasMusicButton : MonoBehaviour 
	{
		public AudioClipId id;
		public Sprite playSprite;
		public Sprite pauseSprite;
		private bool isPlaing = false;

		private Button _button;
		private LocalizationItem _localisationItem;
		public LocalizationItem localizationItem
		{
			get
			{
				// The child lookup runs once on first access, and the result is cached.
				if(_localisationItem == null)
				{
					_localisationItem = GetComponentInChildren<LocalizationItem>();
				}
				return _localisationItem;
			}
		}

		void Awake()
		{
			_button = GetComponentInChildren<Button>();
			_button.onClick.AddListener(OnMusicButtonClick);
		}

		private void OnMusicButtonClick()
		{
			if(isPlaing)
			{
				_button.image.sprite = playSprite;
				// The stop handler is detached before stopping, so it stays subscribed only while
				// this button's track plays.
				wqGlobalSingletonBehaviour<AudioManager>.Instance.OnExtrasMusicStopPlaying -= OnCurrentMusicStopPlaing;
				wqGlobalSingletonBehaviour<AudioManager>.Instance.StopPlayExtrasMusic();
			}
			else
			{
				_button.image.sprite = pauseSprite;
				wqGlobalSingletonBehaviour<AudioManager>.Instance.StartPlayExtrasMusic(id);
				wqGlobalSingletonBehaviour<AudioManager>.Instance.OnExtrasMusicStopPlaying += OnCurrentMusicStopPlaing;
			}
			isPlaing = !isPlaing;
		}

		private void OnCurrentMusicStopPlaing()
		{
			_button.image.sprite = playSprite;
			isPlaing = false;
		}
	}
}
