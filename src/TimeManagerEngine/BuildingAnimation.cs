using UnityEngine;

namespace TimeManagerEngine
{
	public class BuildingAnimation : MonoBehaviour
	{
		public void Play()
		{
		}

		public void Stop()
		{
		}
	}
}
