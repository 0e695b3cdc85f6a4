using UnityEngine;

namespace TimeManagerEngine
{
	public class OurGamesButton : MonoBehaviour 
	{
		private tk2dUIItem item;
		[SerializeField] string _googlePlayLink = "https://play.google.com/store/apps/developer?id=Example+Studio";
		[SerializeField] string _appleStoreLink = "https://itunes.apple.com/developer/example-studio/id000000000";
		[SerializeField] string _macStoreLink = "https://itunes.apple.com/developer/example-studio/id000000000";

		void Awake () 
		{
			item = GetComponent<tk2dUIItem>();
			item.OnClick += OnClick;
		}

		void OnClick()
		{
			Application.OpenURL(_googlePlayLink);
		}                                                                                 

	}
}
