/*
 * Opens the Google Play link stored in _googlePlayLink when the attached tk2dUIItem is clicked;
 * the click handler is attached once in Awake.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class OurGamesButton : MonoBehaviour 
	{
		private tk2dUIItem button;
		[SerializeField] string _googlePlayLink = "https://play.google.com/store/apps/developer?id=Example+Studio";
		[SerializeField] string _appleStoreLink = "https://itunes.apple.com/developer/example-studio/id000000000";
		[SerializeField] string _macStoreLink = "https://itunes.apple.com/developer/example-studio/id000000000";

		void Awake () 
		{
			button = GetComponent<tk2dUIItem>();
			button.OnClick += OnClick;
		}

		void OnClick()
		{
			Application.OpenURL(_googlePlayLink);
		}                                                                                 

	}
}
