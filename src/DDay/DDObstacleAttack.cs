/*
 * When StartAnimation is called and isGetAnimator is false, looks up the object's AtlasPicker and
 * tk2dSpriteAnimator and stores them in its fields.
 */
using UnityEngine;

namespace DDay
{
	public class DDObstacleAttack : MonoBehaviour {

		private tk2dSpriteAnimator _tk2dSpriteAnimator;
		private AtlasPicker atlasPicker; 

		private bool isGetAnimator = false;

		public void StartAnimation ( string animationName ) {
			if (!isGetAnimator) {
			
				
				atlasPicker = this.gameObject.GetComponent<AtlasPicker>();
				_tk2dSpriteAnimator = this.gameObject.GetComponent<tk2dSpriteAnimator> ();

			}
		}
	}
}
