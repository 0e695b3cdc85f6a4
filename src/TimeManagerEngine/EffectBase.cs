using UnityEngine;

namespace TimeManagerEngine
{
	public class EffectBase : MonoBehaviour
	{
		public event System.Action OnFinishEffect;

		public bool IsPlaying { get; protected set; }
	}
}
