/*
 * Opens the window named wndName through the window manager of either the map or main menu
 * singleton.
 */
using UnityEngine;
using TimeManagerEngine;

namespace TimeManagerEngine
{
	public class ShowWndButton : MonoBehaviour
	{
		public string wndName;

		public void HandleOnButtonClick()
		{
			MetaMapManager.Instance.windowManager.ShowWnd(wndName, true, false, true);
		}

		public void HandleOnButtonClickInMainMenu()
		{
			MainMenuManager.Instance.windowManager.ShowWnd(wndName, true, false, true);
		}
	}
}
