/*
 * Farm building that grows a product over game time. Init reads the destroyed flag from
 * additionalInfo_1, and InitFarm restarts the timer with the unfinished "_norn" sprite. Update
 * then advances the timer each frame until it reaches the production time, and swaps to the
 * finished sprite when it does. A grow effect starts half a second before completion, and Restore
 * puts a destroyed farm back into production.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class Farm : BaseBuilding
	{
		public FarmType farmType;

		public bool isDestroyed;

		public float timeSinceLastProduct;

		public float timeBetweenProduct;

		public bool productionCompleted;

		private bool isEffectPlaying;

		private float effTimeOff = 0.5f;

		public override void Init(ObjectType objType)
		{
			// Farm types follow Build_FarmWater in ObjectType order, so Build_FarmWater itself
			// maps to 0.
			farmType = (FarmType)(objType - ObjectType.Build_FarmWater);
			isDestroyed = (additionalInfo_1 == 1);
			productionCompleted = false;
			base.Init(objType);
			if (!isDestroyed)
			{
				InitFarm();
			}
			else
			{
				spriteObject.SetSprite(objectsAtlas, "farm_destroyed");
			}
		}

		public void InitFarm()
		{
			timeBetweenProduct = wqLocalSingletonBehaviour<ObjectsDataManager>.Instance.GetProductionTime(ObjectType);
			timeSinceLastProduct = 0f;
			productionCompleted = false;
			spriteObject.SetSprite(objectsAtlas, GetSpriteName(ObjectType, additionalInfo_1, additionalInfo_2) + "_norn");
		}

		protected override void Update()
		{
			base.Update();
			if (isDestroyed || productionCompleted)
			{
				return;
			}
			// The work-speed boost scales the timer: with a coefficient of 2, a 10 s farm finishes
			// in 5 s of game time.
			timeSinceLastProduct += AppTimer.I.gameDTime * wqLocalSingletonBehaviour<BoostsManager>.I.WorkSpeedCoeff;
			if (timeSinceLastProduct >= timeBetweenProduct)
			{
				productionCompleted = true;
				spriteObject.SetSprite(objectsAtlas, GetSpriteName(ObjectType, additionalInfo_1, additionalInfo_2));
			}
			// This check runs after the completion check, so a frame that jumps past both
			// thresholds skips the effect. For example, with a production time of 10 the effect
			// starts once the timer reaches 9.5.
			if (!productionCompleted && !isEffectPlaying && timeSinceLastProduct >= timeBetweenProduct - effTimeOff)
			{
				isEffectPlaying = true;
				effectPos = transform.position;
				effectPos.z -= 20f;
				effect = wqLocalSingletonBehaviour<EffectManager>.I.CreateEffect(EffectType.kEffect_FarmGrow, effectPos);
				// isEffectPlaying stays set until the effect reports that it has finished, so a
				// second effect cannot start while one is playing.
				effect.OnFinishEffect += HandleOnFinishEffect;
			}
		}

		private void HandleOnFinishEffect()
		{
			isEffectPlaying = false;
		}

		public virtual void Restore()
		{
			isDestroyed = false;
			InitFarm();
		}
	}
}
