using UnityEngine;

namespace TimeManagerEngine
{
	public class BackTextureManager : wqGlobalSingletonBehaviour<BackTextureManager>
	{
		Texture2D backTexture;

		/// <summary>
		/// The game scene's back texture, of the screen's size, is made while the Loader runs.
		/// </summary>
		public void StartCreatingTexture()
		{
			backTexture = new Texture2D(Screen.width, Screen.height);
		}
	}
}
