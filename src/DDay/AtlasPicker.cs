using UnityEngine;

namespace DDay
{
	public class AtlasPicker : MonoBehaviour
	{
		public tk2dSpriteCollectionData ObjectsAtlasObstacles;

		public tk2dSpriteCollectionData ObjectsAtlasSnow;

		public void PlayAnimation(string name, bool force = false)
		{
		}
	}
}
