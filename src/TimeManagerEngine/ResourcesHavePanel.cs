/*
 * Keeps four labels showing the player's food, wood, stone and gem counts by listening to the
 * player's resource change event.
 */
using UnityEngine;
namespace TimeManagerEngine
{
	public class ResourcesHavePanel : MonoBehaviour {
		public tk2dTextMesh valueFood;
		public tk2dTextMesh valueWood;
		public tk2dTextMesh valueStone;
		public tk2dTextMesh valueGem;
		
		void Start () {
			
			Player.Instance.event_resourcesAmountChanged += Handleevent_resourcesAmountChanged;
			// Called once directly so the labels show the current amounts before any change event
			// arrives.
			Handleevent_resourcesAmountChanged(Player.Instance.ResourcesHave);
		}

		void OnDestroy() {
			
			// Unsubscribing stops the player's event from calling into this destroyed panel.
			Player.Instance.event_resourcesAmountChanged -= Handleevent_resourcesAmountChanged;
		}
		
		private void Handleevent_resourcesAmountChanged (ResourcesAmount resources)
		{
			valueFood.text = resources.food.ToString();
			valueWood.text = resources.wood.ToString();
			valueStone.text = resources.stone.ToString();
			valueGem.text = resources.gem.ToString();
			
			valueFood.Commit();
			valueWood.Commit();
			valueStone.Commit();
			valueGem.Commit();
		}
		
		
	}
}
