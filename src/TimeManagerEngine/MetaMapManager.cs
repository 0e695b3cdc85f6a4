/*
 * Drives the level-select map scene. When enabled, it hides the purchase buttons if the game is
 * owned and selects the highest available level; on start, it plays menu music and fades a black
 * shadow sprite out. Buy and restore clicks show a loading overlay, and the store callbacks hide
 * it again. A successful purchase unlocks levels, saves both player records and raises
 * OnMapButtonUpdate. Leaving the scene fades the shadow in, stores the next scene name on the
 * player and loads the loader scene.
 */
using TimeManagerEngine;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace TimeManagerEngine
{
	public class MetaMapManager : wqLocalSingletonBehaviour<MetaMapManager>
	{
		public delegate void LevelsDataChanged();
		/// <summary>
		/// Raised by UpdateButtons so that subscribers redraw the map buttons.
		/// </summary>
		public event LevelsDataChanged OnMapButtonUpdate;

		public wqWindowManager windowManager;

		[SerializeField]
		private Animation bottomPanelAnim;
		[SerializeField]
		private tk2dSprite shadowScene;

		[SerializeField]
		private GameObject trophyButton;

		public GameObject selectEffect;

		[Header("Panel Buttons")]
		public tk2dSpriteButton m_BuyButton;
		public tk2dTextMesh m_BuyButtonLabel;

		public tk2dSpriteButton m_RestoreButton;
		public tk2dTextMesh m_RestoreButtonLabel;

		/// <summary>
		/// This grey is applied to both purchase labels when product data could not be fetched.
		/// </summary>
		public Color m_DisabledColor = new Color(0.5f, 0.5f, 0.5f, 1.0f);
		
		[Header("Loading Animation")]
		public tk2dSprite m_ShadowBack;
		public tk2dSprite m_SpriteAnim;
		
		void OnEnable()
		{
			if(Player.I.isGameBought)
			{
				m_BuyButton.gameObject.SetActive(false);
				m_RestoreButton.gameObject.SetActive(false);
			}

			// levelUnlock is indexed from zero, so level N reads slot N - 1. Both branches set the
			// same state.
			if(Player.I.levelUnlock[Player.I.MaxAvailableLevel - 1] > 0)
			{
				Player.I.CurrentLevel = Player.I.MaxAvailableLevel;
				selectEffect.gameObject.SetActive(true);
			}
			else
			{
				Player.I.CurrentLevel = Player.I.MaxAvailableLevel;
				selectEffect.gameObject.SetActive(true);
			}

			if(!ProjectSettings.I.isTrophiesEnabled)
			{
				trophyButton.SetActive(false);
			}
		}

		void Start()
		{
			AudioManager.I.PlayMusic(AudioClipId.music_main_menu);
			StartCoroutine(FadeIn());
		}

		public void OnMessageOk_Clicked()
		{
			windowManager.HideAll(true);
		}

		public void GetProductData(bool _connected)
		{
		}

		/// <summary>
		/// The product set is ignored; only the result flag decides whether the buttons are usable.
		/// </summary>
		public void OnGetProductsData(bool _result, System.Collections.Generic.HashSet<string> _products)
		{
			if (_result)
			{
				ActivateButton(true);
			}
			else
			{
	            this.ActivateButton(false);
			}
		}

		public void ActivateButton(bool _activate)
		{
			if(_activate)
			{
				m_BuyButtonLabel.color = Color.white;
				// Commit pushes the changed colour into the text mesh.
				m_BuyButtonLabel.Commit();

				m_RestoreButtonLabel.color = Color.white;
				m_RestoreButtonLabel.Commit();

				m_BuyButton.ButtonState = tk2dSpriteButton.eButtonState.kNormal;
				m_RestoreButton.ButtonState = tk2dSpriteButton.eButtonState.kNormal;
			}
			else
			{
				m_BuyButtonLabel.color = m_DisabledColor;
				m_BuyButtonLabel.Commit();

				m_RestoreButtonLabel.color = m_DisabledColor;
				m_RestoreButtonLabel.Commit();

				m_BuyButton.ButtonState = tk2dSpriteButton.eButtonState.kDisabled;
				m_RestoreButton.ButtonState = tk2dSpriteButton.eButtonState.kDisabled;
			}
		}

		public void OnButtonBuy_Clicked()
		{
			StartCoroutine(ShowLoading());
		}

		public void OnGameBought(bool _result)
		{
			if(_result)
			{
				// Unlocks slots 0 to 49, which are levels 1 to 50.
				for(int i = 0; i < 50; i++)
				{
					Player.I.levelUnlock[i] = 1;
				}
				UpdateButtons();
				Player.I.Save();
				Player.I.isGameBought = true;
				PlayerProfile.I.Save();
				m_BuyButton.gameObject.SetActive(false);
				m_RestoreButton.gameObject.SetActive(false);
			}
			else
			{
				Debug.Log("Game wasn't bought!");
			}

			// This stops ShowLoading wherever its fade has reached. HideLoading then always starts
			// again from full alpha.
			StopAllCoroutines();
			StartCoroutine(HideLoading());
		}

		public void OnButtonRestore_Clicked()
		{
			StartCoroutine(ShowLoading());
		}

		public void OnRestorePurchases(bool _result, HashSet<string> _products)
		{
			if(_result)
			{
				foreach(string _item in _products)
				{
					// Only this product id counts. OnGameBought starts its own HideLoading, but
					// the stop below restarts it, so a single fade remains.
					if(_item == "BuyFullGame")
					{
						OnGameBought(true);
					}
				}
			}

			StopAllCoroutines();
			StartCoroutine(HideLoading());
		}

		public void OpenAchievementsPanel()
		{
			windowManager.ShowWnd("AchievementsPanel", true, false, true);
		}

		public void OpenSettingsPanel()
		{
			windowManager.ShowWnd("SettingsPanel", true, false, true);
		}

		public void MoveToMainMenu()
		{
			windowManager.HideAll(true);
			StartCoroutine(FadeOut(0));
		}

		public void MoveToGame()
		{
			windowManager.HideAll(true);
			StartCoroutine(FadeOut(1));
		}

		public void UpdateButtons()
		{
			if(!selectEffect.gameObject.activeSelf)
			{
				selectEffect.gameObject.SetActive(true);
			}
			if(OnMapButtonUpdate != null)
				OnMapButtonUpdate();
		}

		void Update()
		{
			// The O key below is a cheat that is active only when cheats are enabled in the
			// project settings.
			if(!ProjectSettings.I.isCheatEnabled)
			{
				return;
			}

			if(Input.GetKeyDown(KeyCode.O))
			{
				Player.Instance.MaxAvailableLevel = 50;

				for(int i = 0; i < Player.Instance.levelStars.Length; i++)
				{
					// Indices 0 to 47 get three stars and the rest get one. Nothing is saved here.
					if(i < 48)
						Player.Instance.levelStars[i] = 3;
					else
						Player.Instance.levelStars[i] = 1;
				}

				UpdateButtons();
			}
		}

		private IEnumerator FadeIn()
		{
			Color col = new Color(0.0f, 0.0f, 0.0f, 1.0f);
			shadowScene.color = col;
			shadowScene.gameObject.SetActive(true);
			bottomPanelAnim.Play("bottom_panel_show");

			yield return new WaitForSeconds(0.1f);

			// At 1.5 alpha per second, after the 0.1 s wait, the shadow clears in about 0.67 s.
			while(col.a > 0.0f)
			{
				shadowScene.color = col;
				// The colour is applied before the decrement, so the zero-alpha value is never
				// drawn; the object is deactivated instead.
				col.a = Mathf.Max(0.0f, col.a - 1.5f * Time.deltaTime);
				yield return 0;
			}
			shadowScene.gameObject.SetActive(false);
		}

		public void ReloadThisScene()
		{
			StartCoroutine(Reload());
		}

		/// <summary>
		/// Fades the scene the same way as FadeOut, but it routes the loader back to this map
		/// scene.
		/// </summary>
		private IEnumerator Reload()
		{
			Color col = new Color(0.0f, 0.0f, 0.0f, 0.0f);
			shadowScene.gameObject.SetActive(true);
			bottomPanelAnim.Play("bottom_panel_hide");

			while(col.a < 1.0f)
			{
				shadowScene.color = col;
				col.a = Mathf.Min(1.0f, col.a + 2.0f * Time.deltaTime);
				yield return 0;
			}

			Player.I.NextScene = "MetaMap";
			AnalyticsEvents.SendEvent(AnalyticsEvents.m_PlayingOnLevel + Player.I.CurrentLevel.ToString());
			Application.LoadLevel("Loader");
		}

		private IEnumerator FadeOut(int mode)
		{
			Color col = new Color(0.0f, 0.0f, 0.0f, 0.0f);
			shadowScene.gameObject.SetActive(true);
			bottomPanelAnim.Play("bottom_panel_hide");

			while(col.a < 1.0f)
			{
				shadowScene.color = col;
				// At 2 alpha per second, the shadow becomes opaque in about 0.5 s.
				col.a = Mathf.Min(1.0f, col.a + 2.0f * Time.deltaTime);
				yield return 0;
			}

			// Mode 0 leads to the main menu. Any other mode leads to the game, except that level
			// 51 first shows a comic. Slot 7 of comicsShowed is then set, so the comic plays only
			// once.
			if(mode == 0)
			{
				Player.I.NextScene = "MainMenu";
			}
			else if(Player.I.comicsShowed[7] == 0 && Player.I.CurrentLevel == 51)
			{
				Player.I.NextScene = "SecondaryComics01";
				Player.I.comicsShowed[7] = 1;
			}
			else
			{
				Player.I.NextScene = "Game_temp";
			}

			// The event name is a fixed prefix followed by the level number, for example the
			// prefix plus "12".
			AnalyticsEvents.SendEvent(AnalyticsEvents.m_PlayingOnLevel + Player.I.CurrentLevel.ToString());
			Application.LoadLevel("Loader");
		}

		private IEnumerator ShowLoading()
		{
			float col = 0.0f;
			m_ShadowBack.gameObject.SetActive(true);
			m_SpriteAnim.gameObject.SetActive(true);
			while(col < 1.0f)
			{
				// The backdrop stops at half opacity while the spinner reaches full.
				m_ShadowBack.alpha = col / 2.0f;
				m_SpriteAnim.alpha = col;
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
				col = Mathf.Max(0.0f, col - 1.5f * Time.deltaTime);
				yield return 0;
			}
			m_ShadowBack.gameObject.SetActive(false);
			m_SpriteAnim.gameObject.SetActive(false);
		}
	}
}
