using UnityEngine;

namespace TimeManagerEngine
{
	/// <summary>
	/// An animation of a building (the workers at home): the sprite animator beneath it plays its default clip.
	/// </summary>
	public class BuildingAnimation : MonoBehaviour
	{
		public void Play()
		{
			GetComponentInChildren<tk2dSpriteAnimator>().Play();
		}

		public void Stop()
		{
			GetComponentInChildren<tk2dSpriteAnimator>().Stop();
		}
	}
}
