using UnityEngine;
using System.Collections;

using System;
using System.Collections.Generic;
using System.Linq;

namespace TimeManagerEngine
{

	/// <summary>
	/// Screen, showed after level finish
	/// </summary>
	public class FinishPanel : wqWindowCustomClip {

		//------------------- VIEW -------------------

		/// <summary>
		/// Button, hidden when the finish screen is shown
		/// </summary>
		public GameObject buttonEye;

		/// <summary>
		/// Group of buttons for case, when level was finished with less than 3 stars
		/// </summary>
		public GameObject buttonGroupNormal;

		/// <summary>
		/// Group of buttons for case, when level was finished with 3 stars
		/// </summary>
		public GameObject buttonGroupExpert;

		/// <summary>
		/// Button for case, when level was finished with stars
		/// </summary>
		public GameObject buttonContinue;

		/// <summary>
		/// Title for case, when level was finished with stars
		/// </summary>
		public GameObject textTitle;

		/// <summary>
		/// Title for case, when level was finished without stars
		/// </summary>
		public GameObject textTitleLose;

		/// <summary>
		/// Group of stars, got for level in finish screen
		/// </summary>
		public GameObject trophiesGroup;

		/// <summary>
		/// Stars, got for level in finish screen
		/// </summary>
		public GameObject[] stars;

		/// <summary>
		/// Icons of achievements in finish panel
		/// </summary>
		public AchievementElement[] trophies;

		/// <summary>
		/// Counter
		/// </summary>
		int i;

		/// <summary>
		/// Another counter
		/// </summary>
		int counter;

		/// <summary>
		/// Offset of achievements, when only 1 are got
		/// </summary>
		float trophiesOffsetX = 160.0f;

		/// <summary>
		/// Position of trophiesGroup object
		/// </summary>
		Vector3 pos = Vector3.zero;

		/// <summary>
		/// Executed, when the window starts showing.
		/// </summary>
		protected override void OnStartShow() {
			base.OnStartShow();

			// hide the eye button
			if( buttonEye ) buttonEye.SetActive( false );

			// enable/disable buttons
			buttonGroupNormal.SetActive( Player.Instance.currStarsAmount < 3 );
			buttonContinue.SetActive( Player.Instance.currStarsAmount > 0 );
			textTitle.SetActive( Player.Instance.currStarsAmount > 0 );
			textTitleLose.SetActive( Player.Instance.currStarsAmount <= 0 );
			buttonGroupExpert.SetActive( Player.Instance.currStarsAmount >= 3 );

			//----------------------------------------

			// set achievements
			trophiesOffsetX = Mathf.Abs( trophies[ 0 ].transform.localPosition.x );

			counter = 0;

			for( i = 0 ; i < trophies.Length ; i++ ) {

				if( i < AchievementManager.I.earnedList.Count ) {
					trophies[ i ].Init( AchievementManager.I.earnedList[ i ] );
					trophies[ i ].gameObject.SetActive( true );
					counter++;
				}
				else {
					trophies[ i ].gameObject.SetActive( false );
				}
			}

			pos = trophiesGroup.transform.localPosition;
			if( counter == 1 ) {
				pos.x += trophiesOffsetX;
			}
			else if( counter == 2 ) {
				pos.x += trophiesOffsetX / 2;
			}
			trophiesGroup.transform.localPosition = pos;

			// save achievements data
			Player.I.SaveLevelData();
		}

		/// <summary>
		/// Executed, when the window is fully shown.
		/// </summary>
		protected override void OnFinishShow() {
			base.OnFinishShow();

			//----------------------------------------
			AnalyticsEvents.SendEvent( AnalyticsEvents.m_LevelStars + Player.I.CurrentLevel + " - " + Player.I.currStarsAmount );

			StartCoroutine( IE_ShowStars() );
		}
		/// <summary>
		/// Raises the button continue click event.
		/// </summary>
		public void OnButtonContinue_Click() {
			GameGUIManager.Instance.windowManager.HideWnd( this );
			GameGUIManager.Instance.MoveToGame( false );
			LevelDataManager.Instance.NextLevel();
		}

		/// <summary>
		/// Raises the restart button click event.
		/// </summary>
		public void OnButtonRestart_Click() {
			AnalyticsEvents.SendEvent( AnalyticsEvents.m_RestartLevel + Player.I.CurrentLevel );
			GameGUIManager.Instance.windowManager.HideWnd( this );
			GameGUIManager.Instance.MoveToGame();
			LevelDataManager.Instance.RestartLevel();
		}

		/// <summary>
		/// Shows stars - IEnumerator
		/// </summary>
		IEnumerator IE_ShowStars() {
			for( i = 0 ; i < Player.Instance.currStarsAmount ; i++ ) {
				yield return new WaitForSeconds( 0.2f );
				stars[ i ].SetActive( true );
			}
		}
	}
}
