/*
 * Moves between the extras menus. Each button handler asks a scene manager singleton's window
 * manager to hide this panel and, for Art and Music, then show the named panel. The plain handlers
 * use MetaMapManager's window manager, and the _InMainMenu handlers use MainMenuManager's.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class ExtrasPanel : wqWindowCustomClip 
	{
		/// <summary>
		/// Hides this panel first, then opens "ArtPanel" through the map manager's window manager.
		/// </summary>
		public void OnButtonClick_Art()
		{
			wqLocalSingletonBehaviour<MetaMapManager>.Instance.windowManager.HideWnd(this, true, false);
			wqLocalSingletonBehaviour<MetaMapManager>.Instance.windowManager.ShowWnd("ArtPanel", true, false, true);
		}

		public void OnButtonClick_Music()
		{
			wqLocalSingletonBehaviour<MetaMapManager>.Instance.windowManager.HideWnd(this, true, false);
			wqLocalSingletonBehaviour<MetaMapManager>.Instance.windowManager.ShowWnd("MusicPanel", true, false, true);
		}

		/// <summary>
		/// Closes this panel without opening another one.
		/// </summary>
		public void OnButtonClick_Cansel()
		{
			wqLocalSingletonBehaviour<MetaMapManager>.Instance.windowManager.HideWnd(this, true, false);
		}
		/// <summary>
		/// Same as OnButtonClick_Art, but through MainMenuManager's window manager.
		/// </summary>
		public void OnButtonClick_Art_InMainMenu()
		{
			wqLocalSingletonBehaviour<MainMenuManager>.Instance.windowManager.HideWnd(this, true, false);
			wqLocalSingletonBehaviour<MainMenuManager>.Instance.windowManager.ShowWnd("ArtPanel", true, false, true);
		}
		
		public void OnButtonClick_Music_InMainMenu()
		{
			wqLocalSingletonBehaviour<MainMenuManager>.Instance.windowManager.HideWnd(this, true, false);
			wqLocalSingletonBehaviour<MainMenuManager>.Instance.windowManager.ShowWnd("MusicPanel", true, false, true);
		}
		
		/// <summary>
		/// Only hides this panel, leaving the main menu behind it showing.
		/// </summary>
		public void OnButtonClick_Cansel_InMainMenu()
		{
			wqLocalSingletonBehaviour<MainMenuManager>.Instance.windowManager.HideWnd(this, true, false);
		}

	}
}
