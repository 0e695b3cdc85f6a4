using UnityEngine;
using System.Collections;

namespace TimeManagerEngine
{

	public class GameAchievementPanel : MonoBehaviour 
	{
		//------------------- VIEW -------------------

		/// <summary>
		/// Icon of the showing achievement
		/// </summary>
		public AchievementElement trophieIcon;

		/// <summary>
		/// Animation of the window
		/// </summary>
		public Animation anim;

		//-------------------- PARAM -------------------

		/// <summary>
		/// Is the window playing an animation?
		/// </summary>
		bool isAnimate = false;

		/// <summary>
		/// Getter for isAnimate field
		/// </summary>
		public bool IsAnimate {
			get{ return isAnimate; }
		}

		//-------------------- PUBLIC ------------------

		/// <summary>
		/// Shows the window
		/// </summary>
		/// <param name="type">Type of the showing achievement</param>
		public void Show( AchievementType type ) {
			AudioManager.I.PlaySound( AudioClipId.sound_achievement_earn, 0.0f );
			trophieIcon.Init( type );
			StartCoroutine( IE_Showing() );
		}

		/// <summary>
		/// An internal method of showing the window
		/// </summary>
		IEnumerator IE_Showing() {

			// start animation
			isAnimate = true;

			// show
			anim.Play( "game_achievement_show" );
			while( anim.isPlaying ) {
				yield return 0;
			}

			// hold
			yield return new WaitForSeconds( 2.0f );
			while( AchievementDescription.I.panel.activeSelf ) {
				yield return 0;
			}

			// hide
			if( Player.I.isGameBought ) {
				anim.Play( "game_achievement_hide" );
			}
			else {
				anim.Play( "game_achievement_hide_banner" );
			}
			while( anim.isPlaying ) {
				yield return 0;
			}

			yield return new WaitForSeconds( 0.5f );

			// stop animation
			isAnimate = false;
		}
	}
}
