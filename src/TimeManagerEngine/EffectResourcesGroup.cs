using UnityEngine;

namespace TimeManagerEngine
{
	public class EffectResourcesGroup : EffectBase
	{
		public void Play(ResourcesAmount resources, Vector3 position, EffectType resourceEffect)
		{
		}
	}
}
