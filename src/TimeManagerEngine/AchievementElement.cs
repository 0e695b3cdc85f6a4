using UnityEngine;

namespace TimeManagerEngine
{
	public class AchievementElement : MonoBehaviour
	{
		public void Init(AchievementType type)
		{
			GetComponentInChildren<tk2dSprite>().SetSprite("trophy_" + type.ToString().ToLower());
		}
	}
}
