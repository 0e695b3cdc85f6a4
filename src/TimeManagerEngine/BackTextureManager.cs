namespace TimeManagerEngine
{
	public class BackTextureManager : wqGlobalSingletonBehaviour<BackTextureManager>
	{
		public void StartCreatingTexture()
		{
		}
	}
}
