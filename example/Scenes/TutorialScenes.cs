using System.Collections.Generic;
using TimeManagerEngine;
using UnityEngine;

namespace DayD.Example
{
	/// <summary>
	/// The tutorials of the game scene: one prefab for each level that has one, which TutorialsManager brings into the
	/// scene. A tutorial's steps are its children; a step's text goes to its DDText, its buttons send their handlers'
	/// names to the tutorial and stand over the map objects whose clicks they pass on (by the objects' places in the
	/// level's file). Prefabs are assets: they are made once and kept for every later load of the scene.
	/// </summary>
	static class TutorialScenes
	{
		// Where a step's Ok button stands: over no map object.
		static readonly Vector2 OkPlace = new Vector2(0f, -250f);

		static List<TutorialImplementation> tutorials;

		public static void Build(GameObject game, GameObject gui, GameObject managers)
		{
			if (tutorials == null)
				Create();
			var manager = managers.GetComponent<TutorialsManager>();
			manager.implementations = new List<TutorialImplementation>(tutorials);
			manager.container = Kit.Obj("Tutorials", gui).transform;
			Kit.Add<DDTutorialEventManager>(Kit.Obj("TutorialEvents", game));
		}

		static void Create()
		{
			tutorials = new List<TutorialImplementation>(new TutorialImplementation[34]);
			Tutorial01();
			Tutorial02();

			var t03 = Tutorial<DDTutorialImplementation03>(3);
			Button(Step(t03, "tutorial_03_01"), "Swamp", "OnTutorialButton_Clicked", -100f, 0f);
			Button(Step(t03, "tutorial_03_02"), "Wood", "OnTutorialButton_Clicked", -375f, 43.3f);
			Ok(Step(t03, "tutorial_03_03"), "OnTutorialButton_Clicked");

			var t05 = Tutorial<DDTutorialImplementation05>(5);
			Button(Step(t05, "tutorial_05_01"), "Food", "OnTutorialButton_Clicked", -375f, 43.3f);
			Button(Step(t05, "tutorial_05_02"), "Wood", "OnTutorialButton_Clicked", -275f, -43.3f);
			Ok(Step(t05, "tutorial_05_03"), "OnTutorialButton_Clicked");

			var t06 = Tutorial<DDTutorialImplementation06>(6);
			Ok(Step(t06, "tutorial_06_01"), "OnTutorialButton_Clicked");
			Button(Step(t06, "tutorial_06_02"), "Wood", "OnTutorialButton_Clicked", -375f, 43.3f);

			Tutorial07();

			var t08 = Tutorial<DDTutorialImplementation08>(8);
			Button(Step(t08, "tutorial_08_01"), "Tree", "OnTutorialButton_Clicked", -200f, 0f);
			Ok(Step(t08, "tutorial_08_02"), "OnTutorialButton_Clicked");

			// the others: what is new on the level, two resources to send workers to, and praise when one is back twice
			Gather(Tutorial<DDTutorialImplementation11>(11), -375f, 43.3f, -325f, -43.3f);
			Gather(Tutorial<DDTutorialImplementation12>(12, true), 25f, -43.3f, 75f, 43.3f);
			Gather(Tutorial<DDTutorialImplementation14>(14), -325f, -43.3f, -325f, 43.3f);
			Gather(Tutorial<DDTutorialImplementation16>(16), -425f, 43.3f, -425f, -43.3f);
			Gather(Tutorial<DDTutorialImplementation21>(21, true), -275f, -43.3f, -225f, -43.3f);
			Gather(Tutorial<DDTutorialImplementation30>(30), -375f, 43.3f, -325f, -43.3f);
			Gather(Tutorial<DDTutorialImplementation34>(34, true), -375f, 43.3f, -325f, -43.3f);
		}

		static void Tutorial01()
		{
			var t = Tutorial<DDTutorialImplementation01>(1);
			var step = Step(t, null);
			var stone = Button(step, "Stone", "OnStoneClick", -325f, 43.3f);
			stone.GetComponent<tk2dUIItem>().SendMessageOnDownMethodName = "ShowLabel2";
			// the pit's button shows with its arrow, once the stone is home
			var pitArrow = Arrow(step, "PitArrow", -50f, 0f, false);
			Button(pitArrow, "Pit", "OnPitClick", -50f, 0f);
			var label2 = Kit.Text("Label2", step, "tutorial_01_01b").gameObject;
			label2.SetActive(false);
			t.Set("label_01", Kit.Text("Label1", step, "tutorial_01_01a").gameObject)
				.Set("label_02", label2)
				.Set("_stoneHelper", Arrow(step, "StoneArrow", -325f, 43.3f))
				.Set("pitArrow", pitArrow);

			step = Step(t, "tutorial_01_02");
			t.Set("_gemHelper", Arrow(step, "GemArrow1", 25f, 43.3f)).Set("_mineHelper", Arrow(step, "GemArrow2", 75f, -43.3f));
			Button(step, "Gem1", "OnResourceButton_Clicked", 25f, 43.3f);
			Button(step, "Gem2", "OnResourceButton_Clicked", 75f, -43.3f);

			step = Step(t, "tutorial_01_03");
			t.Set("_stoneNewArrow", Arrow(step, "StoneArrow", -275f, -43.3f));
			Button(step, "Stone", "OnStoneClickNew", -275f, -43.3f);

			step = Step(t, "tutorial_01_04");
			Button(step, "Stone1", "OnStoneClickSecond", -175f, -43.3f);
			Button(step, "Stone2", "OnStoneClickSecond", -125f, 43.3f);

			step = Step(t, "tutorial_01_05");
			t.Set("_mineApdateHelper", Arrow(step, "MineArrow", 200f, -86.6f));
			Button(step, "Mine", "OnRemoveObstacle_Clicked", 200f, -86.6f);

			Ok(Step(t, "tutorial_01_06"), "OnFarmOk_Clicked");

			step = Step(t, "tutorial_01_07");
			Arrow(step, "PitArrow", 250f, 0f);
			Button(step, "Pit", "OnPitClickTen", 250f, 0f);
		}

		static void Tutorial02()
		{
			var t = Tutorial<DDTutorialImplementation02>(2);
			var step = Step(t, "tutorial_02_01");
			Arrow(step, "FoodArrow", -325f, 43.3f);
			Button(step, "Food", "OnResourceButton_AndStartPause", -325f, 43.3f);
			step = Step(t, "tutorial_02_02");
			Arrow(step, "WoodArrow", -275f, -43.3f);
			Button(step, "Wood", "OnResourceButton_AndStopPause", -275f, -43.3f);
			Ok(Step(t, "tutorial_02_03"), "OnResourceButton_Click");
			Button(Step(t, "tutorial_02_04"), "Tree", "OnTutorialButton_Clicked", -100f, 0f);
			// each button takes its arrow with it when it goes
			step = Step(t, "tutorial_02_05");
			Kit.Add<DDTutorialArrowEnable>(Button(step, "Wood", "OnResourceButton_Extend", -225f, 43.3f)).arrow = Arrow(step, "WoodArrow", -225f, 43.3f);
			Kit.Add<DDTutorialArrowEnable>(Button(step, "Food", "OnResourceButton_Extend", -175f, -43.3f)).arrow = Arrow(step, "FoodArrow", -175f, -43.3f);
		}

		static void Tutorial07()
		{
			var t = Tutorial<DDTutorialImplementation07>(7);
			var step = Step(t, "tutorial_07_01");
			Button(step, "Food", "OnResourceButton_Clicked", -375f, 43.3f);
			Button(step, "Gem", "OnResourceButton_Clicked", -225f, 43.3f);
			Button(Step(t, "tutorial_07_02"), "Boost", "NextWithBoost", OkPlace.x, OkPlace.y);
			step = Step(t, "tutorial_07_03");
			Arrow(step, "RaptorArrow", -50f, 0f);
			Button(step, "Raptor", "OnTutorialButton_Clicked", -50f, 0f);
			// the raptor's and the DNA's removal show the steps after these
			Step(t, "tutorial_07_04");
			Ok(Step(t, "tutorial_07_05"), "Finish");
			Ok(Step(t, "tutorial_07_06"), "OnTutorialButton_Clicked");
		}

		static void Gather(TutorialImplementation t, float x1, float y1, float x2, float y2)
		{
			Ok(Step(t, "tutorial_" + t.name.Substring(8) + "_01"), "OnTutorialButton_Clicked");
			var step = Step(t, "tutorial_send_workers");
			Button(step, "Resource1", "OnResourceButton_Clicked", x1, y1);
			Button(step, "Resource2", "OnResourceButton_Clicked", x2, y2);
			Ok(Step(t, "tutorial_well_done"), "OnTutorialButton_Clicked");
		}

		static T Tutorial<T>(int level, bool launchedByEvent = false) where T : TutorialImplementation
		{
			var t = Kit.Add<T>(EngineHost.CreatePrefab("Tutorial" + level.ToString("D2")));
			t.Set("launchedByEvent", launchedByEvent);
			tutorials[level - 1] = t;
			return t;
		}

		/// <summary>A step, hidden until the tutorial shows it; with a string id its text goes to its DDText.</summary>
		static GameObject Step(TutorialImplementation t, string stringId)
		{
			var step = Kit.Obj("Step" + (t.transform.childCount + 1).ToString("D2"), t.gameObject, false);
			if (stringId != null)
			{
				Kit.Add<DDLocalizationItem>(step).stringId = stringId;
				Kit.Add<UnityEngine.UI.Text>(Kit.Obj("DDText", step));
			}
			return step;
		}

		/// <summary>A button sending the handler's name to the tutorial, over the map object at x, y.</summary>
		static GameObject Button(GameObject parent, string name, string handler, float x, float y)
		{
			var button = Kit.Button(name, parent, parent.transform.root.gameObject, handler);
			button.transform.position = new Vector3(x, y, 0f);
			return button;
		}

		static GameObject Ok(GameObject step, string handler)
		{
			return Button(step, "Ok", handler, OkPlace.x, OkPlace.y);
		}

		static GameObject Arrow(GameObject step, string name, float x, float y, bool active = true)
		{
			var arrow = Kit.Sprite(name, step, "tutorial_arrow", active).gameObject;
			arrow.transform.position = new Vector3(x, y + 60f, 0f);
			return arrow;
		}
	}
}
