using UnityEngine;

using System.Collections.Generic;

namespace TimeManagerEngine
{
	/// <summary>
	/// The panel, what shows information about task: what resources needed, what to do
	/// </summary>
	public class InfoPanel : MonoBehaviour {
	
		//---------------- VIEW -----------------

		/// <summary>
		/// The text title
		/// </summary>
		public tk2dTextMesh textTitle;

		/// <summary>
		/// The text need
		/// </summary>
		public tk2dTextMesh textNeed;

		/// <summary>
		/// The text give
		/// </summary>
		public tk2dTextMesh textGive;

		/// <summary>
		/// The need group
		/// </summary>
		public GameObject needGroup;

		/// <summary>
		/// The give group
		/// </summary>
		public GameObject giveGroup;

		/// <summary>
		/// The icons of need
		/// </summary>
		public GameIconView[] needIcons;

		/// <summary>
		/// The values of need
		/// </summary>
		public tk2dTextMesh[] needValues;

		/// <summary>
		/// The icons of give
		/// </summary>
		public GameIconView giveIcons;

		/// <summary>
		/// The values of give
		/// </summary>
		public tk2dTextMesh giveValues;

		/// <summary>
		/// The color of text, if resources are enough to complete tasks
		/// </summary>
		public Color enoughColor;

		/// <summary>
		/// The color of text, if resources are not enough to complete task
		/// </summary>
		public Color notEnoughColor;

		//--------------- PARAM -----------------

		/// <summary>
		/// COunter
		/// </summary>
		int counter;

		/// <summary>
		/// Another counter
		/// </summary>
		int i;

		/// <summary>
		/// Sorting list
		/// </summary>
		List< int > resIndexes = new List<int>();

		string titleLabel;
		string needLabel;
		string giveLabel;
		string addLaybel;

		ResourcesAmount need;
		ResourcesAmount give;

		/// <summary>
		/// Position
		/// </summary>
		Vector3 textPos = Vector3.zero;
		
		
		//---------------- PUBLIC ----------------

		bool resourcesChangedEventHandlerAssigned = false;

		/// <summary>
		/// Shows the panel with the specified labels and the needed and given resources.
		/// </summary>
		public void Show( string titleLabel, string needLabel, string giveLabel, ResourcesAmount need, ResourcesAmount give, string addLaybel ) {

			this.titleLabel = titleLabel;
			this.needLabel = needLabel;
			this.giveLabel = giveLabel;
			this.addLaybel = addLaybel;
			this.need = need;
			this.give = give;

			textTitle.text = LocalizationManager.GetLocalizedString(titleLabel);
			textTitle.text += addLaybel;
			textTitle.Commit();

			textNeed.text = LocalizationManager.GetLocalizedString(needLabel);
			textNeed.Commit();

			textGive.text = LocalizationManager.GetLocalizedString(giveLabel);
			textGive.Commit();

			// count that resources are showed
			counter = 0;

			// give resources
			for( i = 0 ; i < 8 ; i++ ) {
				if( give[ i ] > 0 ) {
					counter++;
					giveIcons.SetIcon( ( ResourceType )i );
					giveValues.text = give[ i ].ToString();
					giveValues.Commit();	
					break;
				}
			}

			// hide if not need
			if( counter == 0 ) {
				giveGroup.SetActive( false );
			}
			else {
				giveGroup.SetActive( true );
			}

			// Needed resources
			resIndexes.Clear();
			for (i = 0; i < 8; i++) {
				if( need[ i ] > 0 ) {
					if( i == 4 || i == 5 || i == 6 )
						resIndexes.Insert( 0, i );
					else
						resIndexes.Add( i );
				}
			}

			// If need some resources
			if( resIndexes.Count > 0 ) {

				// Show amount needed of each resources
				for( i = 0 ; i < resIndexes.Count ; i++ ) {
					needIcons[ i ].SetIcon( ( ResourceType )resIndexes[ i ] );
					needValues[ i ].text = need [ resIndexes[ i ] ].ToString();
					needValues[ i ].Commit();

					if ( need[ resIndexes[ i ] ] <= Player.I.ResourcesHave [ resIndexes[ i ] ] ) {
						needValues [ i ].color = enoughColor;
					}
					else {
						needValues [ i ].color = notEnoughColor;
					}
				}

				needGroup.SetActive( true );
			}
			else {
				needGroup.SetActive( false );
			}
			
			// change position of text, related of which of 'give'/'need' contains counters and which is not
			if( !needGroup.activeSelf && !giveGroup.activeSelf ) {
				textPos = textTitle.transform.localPosition;
				textPos.y = 6.0f;
				textTitle.transform.localPosition = textPos;
			}
			else if( needGroup.activeSelf && !giveGroup.activeSelf ) {
				textPos = textTitle.transform.localPosition;
				textPos.y = 28.0f;
				textTitle.transform.localPosition = textPos;
				
				textPos = needGroup.transform.localPosition;
				textPos.y = -16.0f;
				needGroup.transform.localPosition = textPos;
			}
			else if( !needGroup.activeSelf && giveGroup.activeSelf ) {
				textPos = textTitle.transform.localPosition;
				textPos.y = 28.0f;
				textTitle.transform.localPosition = textPos;
				
				textPos = giveGroup.transform.localPosition;
				textPos.y = -16.0f;
				giveGroup.transform.localPosition = textPos;
			}
			else {
				textPos = textTitle.transform.localPosition;
				textPos.y = 51.0f;
				textTitle.transform.localPosition = textPos;
				
				textPos = needGroup.transform.localPosition;
				textPos.y = 6.0f;
				needGroup.transform.localPosition = textPos;
				
				textPos = giveGroup.transform.localPosition;
				textPos.y = -38.0f;
				giveGroup.transform.localPosition = textPos;
			}

			gameObject.SetActive( true );

			if (!resourcesChangedEventHandlerAssigned) {
				Player.I.event_resourcesAmountChanged += UpdatePanel;
				resourcesChangedEventHandlerAssigned = true;
			}
		}
		
		/// <summary>
		/// Hide this instance.
		/// </summary>
		public void Hide() {

			if (resourcesChangedEventHandlerAssigned) {
				Player.I.event_resourcesAmountChanged -= UpdatePanel;
				resourcesChangedEventHandlerAssigned = false;
			}

			gameObject.SetActive( false );
		}

		private void UpdatePanel(ResourcesAmount ra = null)
		{
			Show( titleLabel, needLabel, giveLabel, need, give, addLaybel );
		}
	}
}
