/*
 * Drives a window that unlocks levels either by purchase or by watching a rewarded video. The
 * rewarded-video callbacks only set flags, and Update applies them on a later frame: it turns the
 * audio manager object on or off and swaps the play icon for an animation. A purchase shows a
 * fading loading overlay until OnGameBought reports back. A successful purchase unlocks the first
 * 50 levels, while a finished video unlocks only the level at MaxAvailableLevel and refreshes its
 * map button. Hiding the window saves both player objects and updates the map buttons.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TimeManagerEngine;

namespace TimeManagerEngine
{
	public class UnlockLevelsPanel : wqWindowCustomClip
	{
		[Header("Panel Labels")]
		public tk2dTextMesh unlockLevelsLabel;
		public tk2dTextMesh noAdvertisementLabel;
		public tk2dTextMesh noInternetLabel;

		[Header("Panel Buttons")]
		public tk2dSpriteButton m_BuyButton;
		public tk2dSpriteAnimator m_BuyAnim;
		public tk2dTextMesh m_BuyLabel;

		public tk2dSpriteButton m_PlayButton;
		public tk2dSpriteAnimator m_PlayAnim;
		public tk2dSprite m_PlayIcon;
		public Color m_DisabledColor = new Color(0.5f, 0.5f, 0.5f, 1.0f);
		
		[Header("Loading Animation")]
		public tk2dSprite m_ShadowBack;
		public tk2dSprite m_SpriteAnim;

		/// <summary>
		/// Each value here is paired with a changed flag. Update consumes and clears that flag, so
		/// each new value is applied only once.
		/// </summary>
		private bool m_PlayButtonActive = true;
		private bool m_PlayButtonStatechanged = false;
		private bool m_ShowNoAdText = false;
		private bool m_VideoShown = false;
		private bool m_VideoStateChanged = false;

		void Update()
		{
			if(m_VideoStateChanged)
			{
				// While the video plays, the whole audio manager object is deactivated to silence
				// game audio. It is reactivated when the video finishes or is closed.
				if(m_VideoShown)
				{
					AudioManager.I.gameObject.SetActive(false);
				}
				else
				{
					AudioManager.I.gameObject.SetActive(true);
				}
				m_VideoStateChanged = false;
			}

			if(m_PlayButtonStatechanged)
			{
				if(m_PlayButtonActive)
				{
					m_PlayAnim.Stop();
					m_PlayAnim.gameObject.SetActive(false);
					m_PlayIcon.gameObject.SetActive(true);
					m_PlayButton.ButtonState = tk2dSpriteButton.eButtonState.kNormal;
				}
				else
				{
					// An inactive play button shows the animation from frame 5 and replaces the
					// main label with the no-advertisement label.
					m_PlayIcon.gameObject.SetActive(false);
					m_PlayAnim.gameObject.SetActive(true);
					m_PlayAnim.SetFrame(5);
					m_PlayAnim.Play();
					m_PlayButton.ButtonState = tk2dSpriteButton.eButtonState.kDisabled;
					//unlock panel - NO ADS version
					unlockLevelsLabel.gameObject.SetActive(false);
					noAdvertisementLabel.gameObject.SetActive(true);
					noInternetLabel.gameObject.SetActive(false);
				}
				m_PlayButtonStatechanged = false;
			}
		}

		protected override void OnStartShow()
		{
			// IsLoaded waits one frame and then marks the play button active, so a following
			// Update restores the normal play icon.
			StartCoroutine(IsLoaded());
			m_PlayIcon.gameObject.SetActive(true);
			m_BuyLabel.gameObject.SetActive(false);
			m_BuyAnim.gameObject.SetActive(true);
			m_PlayAnim.gameObject.SetActive(false);
			m_BuyAnim.SetFrame(3);
			m_BuyAnim.Play();
			m_PlayButton.ButtonState = tk2dSpriteButton.eButtonState.kNormal;
			m_BuyButton.ButtonState = tk2dSpriteButton.eButtonState.kNormal;
			//Unlock panel - main version
			unlockLevelsLabel.gameObject.SetActive(true);
			noAdvertisementLabel.gameObject.SetActive(false);
			noInternetLabel.gameObject.SetActive(false);
			
			base.OnStartShow();
		}
		
		protected override void OnStartHide()
		{
			// Saving here persists any unlocks from a purchase or video whenever the panel closes.
			Player.I.Save();
			PlayerProfile.I.Save();
			MetaMapManager.I.UpdateButtons();

			base.OnStartHide();
		}

		IEnumerator IsLoaded()
		{
			yield return null;
			m_PlayButtonActive = true;
			m_PlayButtonStatechanged = true;
		}

		public void OnProductsDataResult(bool _result, HashSet<string> _products)
		{
			// On success the buy animation gives way to the label and the button is enabled. On
			// failure the animation keeps running and the button is disabled.
			if(_result)
			{
				m_BuyAnim.Stop();
					
				m_BuyAnim.gameObject.SetActive(false);
				m_BuyLabel.gameObject.SetActive(true);
				m_BuyButton.ButtonState = tk2dSpriteButton.eButtonState.kNormal;
			}
			else
			{
				m_BuyLabel.gameObject.SetActive(false);
				m_BuyAnim.gameObject.SetActive(true);
				m_BuyAnim.SetFrame(3);
				m_BuyAnim.Play();
				m_BuyButton.ButtonState = tk2dSpriteButton.eButtonState.kDisabled;
			}
		}

		public void OnButtonVideo_Clicked()
		{
			m_PlayButtonActive = false;
			m_PlayButtonStatechanged = true;
		}

		public void OnButtonBuy_Clicked()
		{
			StartCoroutine(ShowLoading());
		}

		public void OnButtonClose_Clicked()
		{
			wqLocalSingletonBehaviour<wqSingleWindowManager>.Instance.wndManager.HideWnd(this, true);
		}

		public void OnGameBought(bool _result)
		{
			if(_result)
			{
				// Sets indices 0 through 49, so levelUnlock must hold at least 50 entries.
				for(int i = 0; i < 50; i++)
				{
					Player.I.levelUnlock[i] = 1;
				}
				Player.I.isGameBought = true;
				wqLocalSingletonBehaviour<wqSingleWindowManager>.Instance.wndManager.HideWnd(this, true);
			}

			// Stops ShowLoading if it is still fading in, then fades the overlay out whatever the
			// result.
			StopAllCoroutines();
			StartCoroutine(HideLoading());
		}

		public void OnVideoWatched()
		{
			// MaxAvailableLevel is treated as 1-based, so level 50 maps to index 49. A value above
			// 50 unlocks nothing, but CurrentLevel is still set.
			if(Player.I.MaxAvailableLevel <= 50)
			{
				Player.I.levelUnlock[Player.I.MaxAvailableLevel - 1] = 1;
			}
			Player.I.CurrentLevel = Player.I.MaxAvailableLevel;

			MapLevelButton[] _itemsArray = FindObjectsOfType<MapLevelButton>();
			if(_itemsArray != null && _itemsArray.Length > 0)
			{
				// Only the map button whose levelNum equals the new current level is refreshed.
				for(int i = 0; i < _itemsArray.Length; ++i)
				{
					if(Player.I.CurrentLevel == _itemsArray[i].levelNum)
					{
						_itemsArray[i].HandleOnMapButtonUpdate();
					}
				}
			}

			wqLocalSingletonBehaviour<wqSingleWindowManager>.Instance.wndManager.HideWnd(this, true);
		}

		private IEnumerator ShowLoading()
		{
			float col = 0.0f;
			m_ShadowBack.gameObject.SetActive(true);
			m_SpriteAnim.gameObject.SetActive(true);
			while(col < 1.0f)
			{
				m_ShadowBack.alpha = col / 2.0f;
				m_SpriteAnim.alpha = col;
				// Alpha rises by 2 per second, so the fade-in takes about half a second. The
				// shadow stays at half the spinner's alpha.
				col = Mathf.Min(1.0f, col + 2.0f * Time.deltaTime);
				yield return 0;
			}
		}

		private IEnumerator HideLoading()
		{
			float col = 1.0f;
			while(col > 0.0f)
			{
				m_ShadowBack.alpha = col / 2.0f;
				m_SpriteAnim.alpha = col;
				// Alpha falls by 1.5 per second, taking about two thirds of a second, after which
				// both overlay objects are deactivated.
				col = Mathf.Max(0.0f, col - 1.5f * Time.deltaTime);
				yield return 0;
			}
			m_ShadowBack.gameObject.SetActive(false);
			m_SpriteAnim.gameObject.SetActive(false);
		}

	    public void onRewardedVideoLoaded()
	    {
	        m_PlayButtonActive = true;
	        m_PlayButtonStatechanged = true;
	    }

	    public void onRewardedVideoFailedToLoad()
	    {
	        m_PlayButtonActive = false;
	        m_PlayButtonStatechanged = true;
	    }

	    public void onRewardedVideoShown()
	    {
	        m_VideoShown = true;
	        m_VideoStateChanged = true;
	    }

	    public void onRewardedVideoFinished(int amount, string name)
	    {
	        m_VideoShown = false;
	        m_VideoStateChanged = true;
	        // Finishing the video grants the unlock immediately, while audio is restored on the
	        // next Update.
	        OnVideoWatched();
	    }

	    public void onRewardedVideoClosed()
	    {
	        m_VideoShown = false;
	        m_VideoStateChanged = true;
	    }
	}
}
