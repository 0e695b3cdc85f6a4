using TimeManagerEngine;
using UnityEngine;

namespace DDay
{
	/// <summary>
	/// The fire of a bonfire on the way, which a worker lights, or of the fire by a house.
	/// </summary>
	public class DDBonfireFire : MonoBehaviour
	{
		/// <summary>
		/// The flames: shown and animated while the fire burns.
		/// </summary>
		public tk2dSpriteAnimator fire;

		/// <summary>
		/// A bonfire on the way is cold until a worker lights it; the fire by a house burns from the start.
		/// </summary>
		public void Init()
		{
			if (GetComponent<BaseObject>().IsBonfire)
				fire.gameObject.SetActive(false);
			else
				BonfireIgnition();
		}

		public void BonfireIgnition()
		{
			fire.gameObject.SetActive(true);
			fire.Play();
		}
	}
}
