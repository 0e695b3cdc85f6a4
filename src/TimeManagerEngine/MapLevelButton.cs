/*
 * Draws one level spot on the map and redraws its sprites, flag and stars from the Player's
 * progress on start, on press, on release and on each manager update. A click selects the level if
 * it is unlocked, then asks MetaMapManager to refresh the buttons, so the spots redraw against the
 * new CurrentLevel. Each redraw also keeps Player.CurrentLevel on the same side of level 50 as
 * this button. The selected spot also moves the shared select effect onto itself.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class MapLevelButton : MonoBehaviour 
	{

		/// <summary>
		/// 1-based: levelStars is read at levelNum-1.
		/// </summary>
		public int levelNum; // currentButton number
		
		public Collider	btnCollider; // click rect
		public Renderer	btnRenderer; // label

		// button skin
		public	tk2dSpriteCollectionData mapButtonAtlas;
		public	tk2dBaseSprite		buttonSprite;
		[Tooltip("footprint")]
		public	tk2dBaseSprite		footSprite; // traektoria
		
		public	GameObject	flag;
		public	GameObject	starsGroup;
		public	GameObject	road;
		public	GameObject[]	stars;

		tk2dUIItem uiItem;

		void Start () 
		{
			uiItem = gameObject.GetComponent<tk2dUIItem>();
			uiItem.OnClick += HandleOnClick;
			uiItem.OnDown += HandleOnDown;
			uiItem.OnUp += HandleOnRelease;


			// It subscribes here and also calls the handler once, so the spot is drawn before any
			// update event arrives.
			wqLocalSingletonBehaviour<MetaMapManager>.Instance.OnMapButtonUpdate += HandleOnMapButtonUpdate;
			HandleOnMapButtonUpdate();
		}

	    private void	HandleOnRelease()
	    {
			HandleOnMapButtonUpdate ();
	    }

	    private void	HandleOnDown()
	    {
			HandleOnMapButtonUpdate ();
	    }

		private void HandleOnClick()
		{
			// A locked level leaves CurrentLevel unchanged, but lastPlayedLevel is still set to
			// levelNum.
			if (Player.Instance.MaxAvailableLevel >= levelNum)
				Player.Instance.CurrentLevel = levelNum;

			Player.I.lastPlayedLevel = levelNum;

			wqLocalSingletonBehaviour<MetaMapManager>.Instance.UpdateButtons();
		}

		public void	HandleOnMapButtonUpdate()
		{
			Player player = Player.Instance;
			
			// A button with levelNum 12 pulls CurrentLevel 57 down to 50. A button with levelNum
			// 60 pushes CurrentLevel 12 up to 51.
			if (levelNum <= 50)
			if (player.CurrentLevel > 50)
			{
				player.CurrentLevel = 50;
			}
			if (levelNum > 50)
			if (player.CurrentLevel <= 50)
			{
				player.CurrentLevel = 51;
			}

			// check if this button will be active
			if (player.MaxAvailableLevel < levelNum)
			{

				buttonSprite.SetSprite(mapButtonAtlas, "spot_1");
				footSprite.SetSprite(mapButtonAtlas, "foot_1");
				
				flag.SetActive(false);
				starsGroup.SetActive(false);
			}
			else
			// check if user selected this level button
			if (player.CurrentLevel != levelNum)
			{
				// An unselected, unlocked spot picks its skin by stars: 3 or more gives spot_5, 2
				// gives spot_4, 1 gives spot_3, and anything else gives spot_2.
				if (player.levelStars[levelNum-1] >= 3)
				{
					buttonSprite.SetSprite(mapButtonAtlas, "spot_5");
					footSprite.SetSprite(mapButtonAtlas, "foot_5");
				} else
	            if (player.levelStars[levelNum-1] == 2)
				{
					buttonSprite.SetSprite(mapButtonAtlas, "spot_4");
					footSprite.SetSprite(mapButtonAtlas, "foot_4");
				} else
				if (player.levelStars[levelNum-1] == 1)
				{
					buttonSprite.SetSprite(mapButtonAtlas, "spot_3");
					footSprite.SetSprite(mapButtonAtlas, "foot_3");
				}else
				{
					buttonSprite.SetSprite(mapButtonAtlas, "spot_2");
					footSprite.SetSprite(mapButtonAtlas, "foot_2");
				}
				flag.SetActive(false);
				starsGroup.SetActive(false);

			} else
			{
				wqLocalSingletonBehaviour<MetaMapManager>.Instance.selectEffect.transform.position = transform.position;

				buttonSprite.SetSprite(mapButtonAtlas, "spot_2");
				footSprite.SetSprite(mapButtonAtlas, "foot_2");

				// draw stars
				for (int i = 0; i < stars.Length; i++)
				{
					// With 2 stars, stars[0] and stars[1] show and the rest hide; a negative count
					// hides the whole group below.
					if (i < player.levelStars[levelNum-1])
					{
						stars[i].SetActive(true);
					}else
					{
						stars[i].SetActive(false);
					}
				}
				flag.SetActive(true);
				if (player.levelStars[levelNum-1] < 0)
				{
					starsGroup.SetActive(false);
				}else
				{
					starsGroup.SetActive(true);
				}
			}
		}
	}
}
