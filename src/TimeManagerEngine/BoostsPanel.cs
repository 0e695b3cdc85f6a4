using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
	/// <summary>
	/// Boosts panel.
	/// </summary>
	public class BoostsPanel : MonoBehaviour 
	{

		/// <summary>
		/// Ids of boosts, which player has.
		/// </summary>
		[SerializeField]
		List<UIBoostItem> boostItems;

		IEnumerator Start() {

			while( BoostsManager.I.boosts == null || BoostsManager.I.boosts.Count == 0 ) {
				yield return null;
			}

			int k = 0;

			foreach (UIBoostItem element in boostItems) {

				element.gameObject.SetActive( element.boost.isAvailable );

				if( element.boost.isAvailable ) k++;
			}
		}
	}
}
