using TimeManagerEngine;
using UnityEngine;

namespace DDay
{
	public class AtlasPicker : MonoBehaviour
	{
		public tk2dSpriteCollectionData ObjectsAtlasObstacles;

		public tk2dSpriteCollectionData ObjectsAtlasSnow;

		/// <summary>
		/// Plays the object's sprite animation of that name (its snow version on a snowy level, where there is one); one
		/// that plays already starts again only when forced. An object without that animation shows the sprite of that name
		/// instead, from the snow atlas on a snowy level where it has one.
		/// </summary>
		public void PlayAnimation(string name, bool force = false)
		{
			bool snow = Player.I.snow == 1;
			tk2dSpriteAnimator animator = GetComponent<tk2dSpriteAnimator>();
			if (animator != null && animator.GetClipIdByName(name) >= 0)
			{
				if (snow && animator.GetClipIdByName(name + "_snow") >= 0)
					name += "_snow";
				if (force || !animator.Playing || animator.CurrentClip.name != name)
					animator.Play(name);
				return;
			}
			tk2dBaseSprite sprite = GetComponent<tk2dBaseSprite>();
			if (snow && ObjectsAtlasSnow.GetSpriteIdByName(name + "_snow") != 0)
				sprite.SetSprite(ObjectsAtlasSnow, name + "_snow");
			else
				sprite.SetSprite(name);
		}
	}
}
