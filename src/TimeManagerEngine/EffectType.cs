/*
 * Effect kinds by which EffectManager matches its prefabs and creates effects.
 */
namespace TimeManagerEngine
{
	public enum EffectType
	{
		kEffect_ResourceGroup,
		kEffect_FlyUpResurces,
		kEffect_FallDownResource,
		kEffect_FarmGrow,
		kEffect_LevelFinish,
		kEffect_StoneDestruction,
		kEffect_WoodDestruction,
		kEffect_WorkSpark
	}
}
