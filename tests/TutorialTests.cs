/*
 * UI tests play real game levels through the Session helper, which sends clicks and waits and
 * returns a text dump of what is on screen. Each test follows a level's tutorial step by step and
 * checks which step object is active, whether the UI blocker is up, and game state such as
 * resources, task counters and time scale. Step builds scene paths into a tutorial clone.
 * AssertShown and AssertNoStepShown check which direct children of that clone are active, so step
 * N must be the N-th child.
 */
using System.Linq;
using TimeManagerEngine;
using UnityEngine;
using Xunit;

public class TutorialTests
{
	/// <summary>
	/// Tutorials are placed here as clones, so each name ends in "(Clone)" and every helper below
	/// adds that suffix.
	/// </summary>
	const string Tutorials = "Game/GUI/Tutorials/";

	/// <summary>The path of the level's tutorial step, or of something in it.</summary>
	static string Step(int level, int step, string rest = null)
	{
		// Level and step are padded to two digits, so Step(7, 3, "Raptor") gives
		// "Game/GUI/Tutorials/Tutorial07(Clone)/Step03/Raptor". With rest null, the path ends at
		// the step object itself.
		return Tutorials + "Tutorial" + level.ToString("D2") + "(Clone)/Step" + step.ToString("D2") + (rest == null ? "" : "/" + rest);
	}

	/// <summary>Only this step of the level's tutorial is shown, and the UI blocker with it.</summary>
	static void AssertShown(int level, int step)
	{
		Transform tutorial = GameObject.Find(Tutorials + "Tutorial" + level.ToString("D2") + "(Clone)").transform;
		// Child indexes start at zero, so i + 1 turns them into the step numbers that Step uses.
		var shown = Enumerable.Range(0, tutorial.childCount).Where(i => tutorial.GetChild(i).gameObject.activeSelf).Select(i => i + 1);
		// Comparing with a one-element array fails if another step is active at the same time, and
		// also if no step is active.
		Assert.Equal(new[] { step }, shown);
		Assert.True(UIBlocker().activeSelf);
	}

	/// <summary>
	/// Checks that no step child is active. blocked gives the expected state of the UI blocker,
	/// which is true only once the level has ended.
	/// </summary>
	static void AssertNoStepShown(int level, bool blocked = false)
	{
		Transform tutorial = GameObject.Find(Tutorials + "Tutorial" + level.ToString("D2") + "(Clone)").transform;
		// Only activeSelf is checked, so a step switched on under an inactive parent would still
		// count as shown.
		Assert.DoesNotContain(Enumerable.Range(0, tutorial.childCount), i => tutorial.GetChild(i).gameObject.activeSelf);
		Assert.Equal(blocked, UIBlocker().activeSelf);
	}

	static GameObject UIBlocker()
	{
		// Transform.Find is used because GameObject.Find does not return inactive objects, and the
		// blocker is often inactive.
		return GameObject.Find("Game/GUI").transform.Find("UIBlocker").gameObject;
	}

	[Fact]
	public void Level01TutorialPlaysTheLevelThroughFromItsFirstStepToItsLast()
	{
		Session.ToLevel(1);
		// After ToLevel the start panel and start message are still open, and the tutorial is not
		// in the dump until both are dismissed.
		Assert.DoesNotContain(Tutorials, Session.Show());
		Session.Do("click Game/GUI/Windows/StartPanel/Ok", "wait 1", "click Game/GUI/Windows/StartMessage/Ok");
		AssertShown(1, 1);
		string shown = Session.Show();
		Assert.Contains("text " + Step(1, 1, "Label1") + ": Your worker lives in the time machine. Click the stone", shown);
		Assert.Contains("sprite " + Step(1, 1, "StoneArrow") + ": tutorial_arrow", shown);
		Assert.DoesNotContain(Step(1, 1, "PitArrow"), shown);

		// the button passes the click on to the stone under it
		Session.Do("click " + Step(1, 1, "Stone"));
		// The level is expected to have exactly one house. The stone click must have sent its
		// first worker out, so IsFree becomes false.
		Worker worker = (Worker)Session.Objects<House>(ObjectType.Obj_House01).Single().workers[0];
		Assert.False(worker.IsFree);
		shown = Session.Show();
		Assert.Contains("text " + Step(1, 1, "Label2") + ": The worker brings the stone home. Then click the pit", shown);
		Assert.DoesNotContain("Label1", shown);
		Assert.DoesNotContain(Step(1, 1, "Stone"), shown);
		// The 15 seconds let the worker bring the stone home, which gives a stone count of 20.
		Session.Do("wait 15");
		Assert.Equal(20, Player.I.ResourcesHave.stone);
		Session.Do("click " + Step(1, 1, "PitArrow/Pit"), "wait 30");
		// Index 2 is the third task counter, which the pit raises to 1.
		Assert.Equal(1, TaskManager.I.taskHaveAmount[2]);

		AssertShown(1, 2);
		Assert.Contains("text " + Step(1, 2, "DDText") + ": The road is open. Click both gems", Session.Show());
		Session.Do("click " + Step(1, 2, "Gem1"), "click " + Step(1, 2, "Gem2"), "wait 60");
		Assert.Equal(10, Player.I.ResourcesHave.gem);

		AssertShown(1, 3);
		Session.Do("click " + Step(1, 3, "Stone"), "wait 20");
		AssertShown(1, 4);
		Session.Do("click " + Step(1, 4, "Stone1"), "click " + Step(1, 4, "Stone2"), "wait 40");
		Assert.Equal(40, Player.I.ResourcesHave.stone);

		AssertShown(1, 5);
		Session.Do("click " + Step(1, 5, "Mine"), "wait 40");
		Assert.Single(Session.Objects<BaseObject>(ObjectType.Obj_Mine02));

		// Ok gives the map back to the player until a click finds no way
		AssertShown(1, 6);
		Session.Do("click " + Step(1, 6, "Ok"));
		AssertNoStepShown(1);
		// Clicking the last food resource on the map must find no way there. That opens step 7
		// together with the NoWayPanel.
		Session.Click(Session.Objects<BaseMapObject>(ObjectType.Res_Food).Last());
		AssertShown(1, 7);
		Assert.Contains("sprite Game/GUI/ActionPanels/NoWayPanel", Session.Show());

		// the last pit finishes the tutorial and the level, whose end blocks the UI
		Session.Do("click " + Step(1, 7, "Pit"), "wait 60");
		AssertNoStepShown(1, true);
		shown = Session.Show();
		Assert.Contains("text Game/GUI/Windows/FinishPanel/Title: Level complete!", shown);
		Assert.DoesNotContain("Game/GUI/TutorialToggle", shown);
	}

	[Fact]
	public void Level07TutorialRunsFromItsFirstStepToItsLastWithTheRaptorAndTheDna()
	{
		// No start panels are clicked here, so step 1 is expected as soon as PlayLevel returns.
		Session.PlayLevel(7);
		AssertShown(7, 1);
		Session.Do("click " + Step(7, 1, "Food"), "click " + Step(7, 1, "Gem"));
		// both workers are out: the map is the player's until the first is back from a second errand
		AssertNoStepShown(7);
		Session.Do("wait 10");
		Session.Click(Session.Objects<Obstacle>(ObjectType.Obst_Bonfire).Single());
		Session.Do("wait 40");

		AssertShown(7, 2);
		Assert.Contains("text " + Step(7, 2, "DDText") + ": A raptor blocks the road. Use the speed boost first.", Session.Show());
		Session.Do("click " + Step(7, 2, "Boost"));
		AssertShown(7, 3);
		Obstacle raptor = Session.Objects<Obstacle>(ObjectType.Obst_Raptor).Single();
		Session.Do("click " + Step(7, 3, "Raptor"));
		AssertShown(7, 4);
		Session.Do("wait 40");
		// Once the raptor is removed, it is no longer in the object list of its own path point.
		Assert.DoesNotContain(raptor, raptor.ObjectPathPoint.PointObjects);

		AssertShown(7, 5);
		Session.Do("click " + Step(7, 5, "Ok"));
		AssertNoStepShown(7);
		// The level has several gems, and the one below y = 0 is the one picked.
		Session.Click(Session.Objects<BaseMapObject>(ObjectType.Res_Gem).Single(g => g.transform.position.y < 0f));
		Session.Do("wait 40");
		Session.Click(Session.Objects<Obstacle>(ObjectType.Obst_Dnk).Single());
		Session.Do("wait 40");

		AssertShown(7, 6);
		Assert.Contains("text " + Step(7, 6, "DDText") + ": Well done! The DNA is yours.", Session.Show());
		Session.Do("click " + Step(7, 6, "Ok"));
		AssertNoStepShown(7);
		// Both of the first two task counters must have reached 1 by the end of the tutorial.
		Assert.Equal(new[] { 1, 1 }, new[] { TaskManager.I.taskHaveAmount[0], TaskManager.I.taskHaveAmount[1] });
	}

	[Fact]
	public void TheToggleTurnsTheTutorialOffAndOnAfterAConfirm()
	{
		Session.PlayLevel(2);
		AssertShown(2, 1);
		Assert.Contains("text Game/GUI/TutorialToggle/Label: Disable tutorial", Session.Show());

		Session.Do("click Game/GUI/TutorialToggle");
		string shown = Session.Show();
		Assert.Contains("text Game/GUI/Windows/ConfirmPanel/Title: Disable tutorial", shown);
		Assert.Contains("text Game/GUI/Windows/ConfirmPanel/Body: Do you want to turn the tutorial off?", shown);
		Session.Do("click Game/GUI/Windows/ConfirmPanel/No");
		Assert.True(Player.I.TutorialEnabled);
		AssertShown(2, 1);

		// off in the middle of a step: the tutorial goes, its pause with it
		Session.Do("click " + Step(2, 1, "Food"), "wait 2");
		AssertShown(2, 2);
		// Step 2 pauses the game by setting its time scale to 0. Turning the tutorial off must set
		// it back to 1.
		Assert.Equal(0f, AppTimer.I.gameTimeScale);
		Session.Do("click Game/GUI/TutorialToggle", "click Game/GUI/Windows/ConfirmPanel/Yes");
		Assert.False(Player.I.TutorialEnabled);
		shown = Session.Show();
		Assert.DoesNotContain(Tutorials, shown);
		Assert.DoesNotContain("ConfirmPanel", shown);
		Assert.Contains("text Game/GUI/TutorialToggle/Label: Enable tutorial", shown);
		Assert.False(UIBlocker().activeSelf);
		Assert.Equal(1f, AppTimer.I.gameTimeScale);

		// on again: the tutorial starts over at once
		Session.Do("click Game/GUI/TutorialToggle");
		Assert.Contains("text Game/GUI/Windows/ConfirmPanel/Body: Do you want to turn the tutorial on?", Session.Show());
		Session.Do("click Game/GUI/Windows/ConfirmPanel/Yes");
		Assert.True(Player.I.TutorialEnabled);
		AssertShown(2, 1);
		Assert.Contains("text Game/GUI/TutorialToggle/Label: Disable tutorial", Session.Show());

		// off, the next level starts without it
		Session.Do("click Game/GUI/TutorialToggle", "click Game/GUI/Windows/ConfirmPanel/Yes");
		// Restart from the pause panel replays the level 2 start sequence. The disabled setting
		// must carry over into the new run.
		Session.Do("click Game/GUI/BottomPanel/Pause", "click Game/GUI/Windows/PausePanel/Restart", "wait 9", "click Game/GUI/Windows/StartPanel/Ok", "wait 1", "click Game/GUI/Windows/StartMessage/Ok");
		shown = Session.Show();
		Assert.DoesNotContain(Tutorials + "Tutorial02", shown);
		Assert.Contains("text Game/GUI/TutorialToggle/Label: Enable tutorial", shown);
	}

	[Fact]
	public void TheToggleIsShownOnlyOnLevelsWithATutorial()
	{
		Session.ToLevel(3);
		// On level 3 the toggle is listed as clickable.
		Assert.Contains("click Game/GUI/TutorialToggle", Session.Show());
		// level 4 has no tutorial (nor a level file)
		Session.ToLevel(4);
		string shown = Session.Show();
		Assert.DoesNotContain("Game/GUI/TutorialToggle", shown);
		Assert.DoesNotContain(Tutorials + "Tutorial", shown);
	}

	[Theory]
	[InlineData(12, "PterodactilIsKill")]
	[InlineData(21, "LizardActivation")]
	[InlineData(34, "ClawActivation")]
	public void TheTutorialOfAnEventStartsWhenTheEventComesAndRunsToItsLastStep(int level, string eventName)
	{
		Session.PlayLevel(level);
		Session.Do("wait 2");
		AssertNoStepShown(level);
		// Raising the other two event names must not start this level's tutorial.
		var events = Object.FindObjectOfType<DDTutorialEventManager>();
		foreach (string other in new[] { "PterodactilIsKill", "LizardActivation", "ClawActivation" }.Where(e => e != eventName))
			events.DDTutorialEvent(other);
		AssertNoStepShown(level);

		events.DDTutorialEvent(eventName);
		AssertShown(level, 1);
		Assert.Contains("text " + Step(level, 1, "DDText") + ": ", Session.Show());
		// Step 1 ends with Ok and step 2 follows.
		Session.Do("click " + Step(level, 1, "Ok"));
		// a second time it does not start over
		events.DDTutorialEvent(eventName);
		AssertShown(level, 2);
		Assert.Contains("text " + Step(level, 2, "DDText") + ": Click both resources", Session.Show());

		// the house's first worker goes twice: then comes the praise
		Session.Do("click " + Step(level, 2, "Resource1"), "click " + Step(level, 2, "Resource2"));
		AssertNoStepShown(level);
		// Up to four rounds run. Each round clicks the first wood, stone and food on the map, if
		// any, then waits 30 seconds. The loop stops early once step 3 exists, because
		// GameObject.Find returns null for a missing or inactive object.
		for (int i = 0; i < 4 && !GameObject.Find(Step(level, 3)); i++)
		{
			foreach (ObjectType type in new[] { ObjectType.Res_Wood, ObjectType.Res_Stone, ObjectType.Res_Food })
			{
				var resource = Session.Objects<BaseMapObject>(type).FirstOrDefault();
				// FirstOrDefault gives null when the map has none of that type left, and that type
				// is then skipped.
				if (resource != null)
					Session.Click(resource);
			}
			Session.Do("wait 30");
		}
		// After the loop, step 3 (the praise) must be shown. If four rounds were not enough, this
		// assertion fails.
		AssertShown(level, 3);
		Session.Do("click " + Step(level, 3, "Ok"));
		AssertNoStepShown(level);
	}
}
