/*
 * Runs an enemy-base obstacle. Init sets its Obstacle's additionalInfo_1 to 2. Downgrade picks the
 * sprite for the given level and resets that value to 0 at level 0. GoHumorist activates the first
 * worker of the first humorist house it finds.
 */
using UnityEngine;
using TimeManagerEngine;

namespace DDay
{
	public class DDEnemybase : MonoBehaviour {

		public GameObject humorist;

		// Use this for initialization
		void Start () {
	
		}

		public void Init(){
			this.gameObject.GetComponent<Obstacle>().additionalInfo_1 = 2;

			Debug.Log ("______DDEnemybase.init");
		}
		
		public void Downgrade(int lvl){
			string spriteName = string.Empty;
			// Levels outside 0 to 2 leave spriteName as string.Empty, and that is what reaches
			// SetSprite.
			switch (lvl)
			{
			case 2:
				spriteName = "obst_enemybase02";
				break;
			case 1:
				spriteName = "obst_enemybase01";
				break;
			case 0:
				spriteName = "obst_enemybase_destr";
				this.gameObject.GetComponent<Obstacle>().additionalInfo_1 = 0;
				break;
			}
			
			this.gameObject.GetComponent<tk2dSprite>().SetSprite(spriteName);
		}

		public void GoHumorist(){
			
			House[] houses = FindObjectsOfType<House>();
			foreach (House house in houses){
				if (house.IsHumoristHouse){
					house.workers[0].gameObject.SetActive(true);
					break;
				}
			}
			// This runs even when no humorist house was found.
			Player.I.ResourcesHave.humorist = 1;
		}
	}
}
