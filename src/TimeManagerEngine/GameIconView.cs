using UnityEngine;

namespace TimeManagerEngine
{
	public class GameIconView : MonoBehaviour
	{
		public void SetIcon(ResourceType type)
		{
			GetComponentInChildren<tk2dSprite>().SetSprite(type.ToString().ToLower());
		}
	}
}
