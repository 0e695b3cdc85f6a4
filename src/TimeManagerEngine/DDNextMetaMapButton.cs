/*
 * Switches between the main and secondary meta maps. Start subscribes to the map manager's update
 * event and runs the handler once, so the disabled overlay shows until
 * Player.Instance.MaxAvailableLevel exceeds 50. A click on the main map goes through the Loader
 * scene to the secondary map, or shows a lock message. A click on the secondary map returns to the
 * main map.
 */
using UnityEngine;
using UI;
using TimeManagerEngine;

namespace TimeManagerEngine
{
	public class DDNextMetaMapButton : MonoBehaviour {
	
		public tk2dSpriteButton tk2dSpriteButton;

		public tk2dUIItem tk2dUIItem;
		public GameObject disabledGameObject;

		[SerializeField] public CurrentScene _currentScene;
		

		public void Start () {
			wqLocalSingletonBehaviour<MetaMapManager>.Instance.OnMapButtonUpdate += HandleOnMapButtonUpdate;
			HandleOnMapButtonUpdate();
		}
		
		public void HandleOnMapButtonUpdate()
		{
			if ( Player.Instance.MaxAvailableLevel > 50) {
				disabledGameObject.SetActive(false);
			} else {
				disabledGameObject.SetActive(true);
			}
		}

		public void HandleOnButtonClick ()
		{
		    if (_currentScene == CurrentScene.MetaMap)
			{
				if ( Player.Instance.MaxAvailableLevel > 50) {
		            // When MaxAvailableLevel is exactly 51 and comicsShowed[7] is 0, the comic
		            // plays first, once; the saved flag makes later clicks go straight to the map.
		            if (Player.I.MaxAvailableLevel == 51 && Player.I.comicsShowed[7] == 0)
                    {
                        Player.I.NextScene = "SecondaryComics01";
		                Player.I.comicsShowed[7] = 1;
		                Player.I.Save();
                    }
		            else
		            {
                        Player.I.NextScene = "SecondaryMetaMap";
                    }

					Application.LoadLevel("Loader");
				} else {
					wqLocalSingletonBehaviour<MetaMapManager>.Instance.windowManager.ShowWnd("LockMessagePanel", true, false, true);
				}
			}
			
			if (_currentScene == CurrentScene.SecondaryMetaMap)
			{
				Player.I.NextScene =  "MetaMap";
				Application.LoadLevel("Loader");
			}
		}
	}
}
