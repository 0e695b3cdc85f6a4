using UnityEngine;

namespace TimeManagerEngine
{
	public class EffectManager : wqLocalSingletonBehaviour<EffectManager>
	{
		public EffectBase CreateEffect(EffectType type)
		{
			return CreateEffect(type, Vector3.zero);
		}

		public EffectBase CreateEffect(EffectType type, Vector3 position)
		{
			return CreateEffect(type, position, null, false);
		}

		public EffectBase CreateEffect(EffectType type, bool destroyOnFinish)
		{
			return CreateEffect(type, Vector3.zero, null, destroyOnFinish);
		}

		public EffectBase CreateEffect(EffectType type, Vector3 position, Transform parent, bool destroyOnFinish)
		{
			return null;
		}

		public bool CanFinishLevel()
		{
			return true;
		}
	}
}
