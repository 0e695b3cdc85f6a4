using UnityEngine;

namespace DDay
{
	public class DDBonfireFire : MonoBehaviour
	{
		public void Init()
		{
		}

		public void BonfireIgnition()
		{
		}
	}
}
