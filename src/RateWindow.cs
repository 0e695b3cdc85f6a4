/*
 * Shows a rating prompt when the scene starts: a saved PlayerPrefs flag and the static level
 * number decide whether the panel appears. All three buttons close it, and the rate button also
 * opens a store page and saves the flag.
 */
using UnityEngine;

public class RateWindow : MonoBehaviour
{
	[SerializeField]
	private bool _isRated = false;

	public static int CurrentLevel;
	[SerializeField]
	private bool _isAmazonBuild;
	[SerializeField]
	private GameObject _panel;
	public tk2dUIItem RateLater;
	public tk2dUIItem RateNow;
	public tk2dUIItem NotNow;
	[SerializeField]
	private string _googlePlayLink = "https://play.google.com/store/apps/details?id=com.solderex.daydthroughtime.premium.googleplay";
	[SerializeField]
	private string _appStoreLink = string.Empty;
	[SerializeField]
	private string _macStoreLink = string.Empty;
	[SerializeField]
	private string _amazonLink = string.Empty;

	[ContextMenu("delete rate")]
	void DeleteRate()
	{
		PlayerPrefs.DeleteKey("isRated");
	}

	void Start ()
	{
		_isRated = PlayerPrefs.GetInt("isRated", 0) == 0 ? false : true;
		if(_isRated || CurrentLevel == 0)
		{
			return;
		}

		// The panel shows on levels 7, 12, 17 and so on: for level 12, (12 - 7) % 5 is 0.
		if(CurrentLevel >= 7 && (CurrentLevel - 7)%5 == 0)
		{
			_panel.SetActive(true);
		}
		RateLater.OnClick += OnRateLater;
		RateNow.OnClick += OnRateNow;
		NotNow.OnClick += OnNotNow;
	}

	private void OnNotNow()
	{
		_panel.SetActive(false);
	}

	private void OnRateNow()
	{
		if(_isAmazonBuild && Application.platform == RuntimePlatform.Android)
		{
			Application.OpenURL(_amazonLink);
		}
		else
		{
			Application.OpenURL(_googlePlayLink);
		}
		// The flag is saved only here, so the other two buttons leave the prompt due on a later
		// qualifying level.
		PlayerPrefs.SetInt("isRated", 1);
		_panel.SetActive(false);
	}

	private void OnRateLater()
	{
		_panel.SetActive(false);
	}
}
