using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
	/// <summary>
	/// The resources won or spent at a place: an effect for each kind, with its icon and amount, one above the other.
	/// It plays until the last of them ends.
	/// </summary>
	public class EffectResourcesGroup : EffectBase
	{
		/// <summary>
		/// Where the effect of each next kind stands from the one before.
		/// </summary>
		public Vector3 step = new Vector3(0f, 40f, 0f);

		List<EffectBase> resourceEffects = new List<EffectBase>();

		/// <summary>
		/// Shows each resource of resources with an effect of type resourceEffect: "+" amounts fly up, "-" amounts fall down.
		/// </summary>
		public void Play(ResourcesAmount resources, Vector3 position, EffectType resourceEffect)
		{
			transform.position = position;
			resourceEffects.Clear();
			string sign = resourceEffect == EffectType.kEffect_FallDownResource ? "-" : "+";
			// Only the first 8 kinds, by ResourceType index; a zero or negative amount gets no
			// effect.
			for (int i = 0; i < 8; i++)
			{
				if (resources[i] <= 0)
					continue;
				// Placed by the count shown so far, so skipped kinds leave no gap: the second one
				// shown stands at position + (0, 40, 0).
				EffectBase effect = wqLocalSingletonBehaviour<EffectManager>.I.CreateEffect(resourceEffect, position + step * resourceEffects.Count, transform, true);
				effect.GetComponentInChildren<GameIconView>().SetIcon((ResourceType)i);
				tk2dTextMesh amountText = effect.GetComponentInChildren<tk2dTextMesh>();
				amountText.text = sign + resources[i];
				amountText.Commit();
				resourceEffects.Add(effect);
			}
			// With nothing above zero the list is empty, and the next Update finishes at once.
			IsPlaying = true;
		}

		protected override void Update()
		{
			// A destroyed effect counts as ended.
			if (IsPlaying && resourceEffects.TrueForAll(e => e == null || !e.IsPlaying))
				Finish();
		}
	}
}
