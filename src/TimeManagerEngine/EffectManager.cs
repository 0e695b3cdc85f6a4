using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TimeManagerEngine
{
	public class EffectManager : wqLocalSingletonBehaviour<EffectManager>
	{
		/// <summary>
		/// The prefab of each type of effect.
		/// </summary>
		public List<EffectBase> effectPrefabs;

		/// <summary>
		/// The effects that end before the finish panel shows: the resources flying to the resources panel and from it.
		/// </summary>
		static readonly EffectType[] finishLevelAfter = { EffectType.kEffect_ResourceGroup, EffectType.kEffect_FlyUpResurces, EffectType.kEffect_FallDownResource };

		/// <summary>
		/// The effects made; those that ended and were not destroyed are played again.
		/// </summary>
		List<EffectBase> effects = new List<EffectBase>();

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

		/// <summary>
		/// Plays an effect of the type at the position, under parent (else under the manager).
		/// </summary>
		public EffectBase CreateEffect(EffectType type, Vector3 position, Transform parent, bool destroyOnFinish)
		{
			effects.RemoveAll(e => e == null);
			EffectBase effect = effects.FirstOrDefault(e => e.type == type && !e.gameObject.activeSelf);
			if (effect == null)
			{
				effect = Instantiate(effectPrefabs.First(e => e.type == type));
				effects.Add(effect);
			}
			effect.transform.SetParent(parent != null ? parent : transform, false);
			effect.transform.position = position;
			effect.gameObject.SetActive(true);
			effect.Play(destroyOnFinish);
			return effect;
		}

		public bool CanFinishLevel()
		{
			return !effects.Exists(e => e != null && e.IsPlaying && finishLevelAfter.Contains(e.type));
		}
	}
}
