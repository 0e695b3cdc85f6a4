/*
 * Plays real levels through Session.PlayLevel and clicks map objects as the host does. After each
 * click and wait, the tests check the workers' state and the resource counts, comparing them with
 * ObjectsDataManager's costs and rewards. They also check the path points' object lists, the task
 * counters and the panels Show prints. Destroyed objects are tested with Unity's bool conversion,
 * which is false once the object is destroyed.
 */
using System.Linq;
using TimeManagerEngine;
using UnityEngine;
using Xunit;

public class PlayingTests
{
	[Fact]
	public void AWorkerGathersAResourceAndBringsTheRewardHome()
	{
		Session.PlayLevel(1);
		// Level 1 has one House01, and it has exactly one worker.
		House house = Session.Objects<House>(ObjectType.Obj_House01).Single();
		Unit worker = house.workers.Single();
		BaseMapObject stone = Session.Objects<BaseMapObject>(ObjectType.Res_Stone)[0];
		int before = Player.I.ResourcesHave.stone;

		// The click sends the worker out at once: it becomes active and is no longer free.
		Session.Click(stone);
		Assert.True(worker.gameObject.activeSelf);
		Assert.False(worker.IsFree);
		Session.Do("wait 1");
		// One second later the worker has walked more than 10 units from the house.
		Assert.True(Vector3.Distance(worker.transform.position, house.transform.position) > 10f);
		Session.Do("wait 15");
		Assert.True(worker.IsFree);
		Assert.False(worker.gameObject.activeSelf);
		// After 16 seconds in all the worker is home and hidden, and the stone count has risen by
		// the take reward.
		Assert.Equal(before + ObjectsDataManager.I.GetReward(ObjectType.Res_Stone, ActionType.Act_Res_Take).stone, Player.I.ResourcesHave.stone);
		// The taken resource is destroyed.
		Assert.False(stone);
	}

	[Fact]
	public void RemovingAnObstacleTakesItsCostAndOpensThePath()
	{
		Session.PlayLevel(1);
		BaseMapObject gem = Session.Objects<BaseMapObject>(ObjectType.Res_Gem)[0];
		// The gem cannot be reached yet: the no-way panel appears and the path is drawn with red
		// points.
		Session.Click(gem);
		Assert.Contains("sprite Game/GUI/ActionPanels/NoWayPanel", Session.Show());
		Assert.Contains("path_point_red", Session.Show());

		Obstacle pit = Session.Objects<Obstacle>(ObjectType.Obst_Pit01)[0];
		int stone = Player.I.ResourcesHave.stone;
		Session.Click(pit);
		// The removal cost is paid at the click, before any worker arrives.
		Assert.Equal(stone - ObjectsDataManager.I.GetObstRemoveCost(ObjectType.Obst_Pit01).stone, Player.I.ResourcesHave.stone);
		Session.Do("wait 20");
		// Once removed, the pit is no longer in its path point's object list.
		Assert.DoesNotContain(pit, pit.ObjectPathPoint.PointObjects);
		Assert.Equal(1, TaskManager.I.taskHaveAmount[2]);

		int gems = Player.I.ResourcesHave.gem;
		// With the pit gone, the same gem is now reached and taken.
		Session.Click(gem);
		Session.Do("wait 25");
		Assert.True(Player.I.ResourcesHave.gem > gems);
	}

	[Fact]
	public void AMultiStageObstacleTakesOneVisitPerStageAndTheInfoPanelCountsThem()
	{
		Session.PlayLevel(6);
		Obstacle bridge = Session.Objects<Obstacle>(ObjectType.Obst_Bridge02).Single();
		// Resources are topped up so that no stage below fails for lack of them.
		Player.I.AddResources(new ResourcesAmount { food = 100, wood = 100, stone = 100, gem = 100 });
		Session.Click(Session.Objects<Obstacle>(ObjectType.Obst_Swamp02).Single());
		Session.Do("wait 30");
		Session.Click(bridge);
		// Before the first visit the panel counts 0 of 2 stages.
		Assert.Contains("(0/2)", Session.Show());
		Session.Do("wait 30");
		// One visit leaves the bridge standing on its point.
		Assert.Contains(bridge, bridge.ObjectPathPoint.PointObjects);
		Assert.Equal(0, bridge.additionalInfo_2);

		Session.Click(bridge);
		Assert.Contains("(1/2)", Session.Show());
		Session.Do("wait 30");
		Assert.DoesNotContain(bridge, bridge.ObjectPathPoint.PointObjects);
		// After the last stage the bridge stays in the scene, but the host answers a click with
		// "not clickable". Removing "\r" makes the comparison the same on every platform's line
		// endings.
		Assert.Equal("not clickable: " + Session.PathTo(bridge) + "\n", Session.Do("click " + Session.PathTo(bridge)).Replace("\r", ""));
	}

	[Fact]
	public void BuildingPlacesBuildEachKindAndBuildingsUpgrade()
	{
		Session.PlayLevel(2);
		Player.I.AddResources(new ResourcesAmount { food = 500, wood = 500, stone = 500, gem = 500 });
		BuildingArea place = Session.Objects<BuildingArea>(ObjectType.Obj_BuildingPlace).Single();
		PathPoint point = place.ObjectPathPoint;
		Session.Click(Session.Objects<Obstacle>(ObjectType.Obst_Wood00).Single());
		Session.Do("wait 30");
		// The building place stands behind Wood00, which is cleared first. Building there puts a
		// House01 with one worker on the same path point.
		Session.Click(place);
		Session.Do("wait 30");
		House built = point.PointObjects.OfType<House>().Single();
		Assert.Equal(ObjectType.Obj_House01, built.ObjectType);
		Assert.Single(built.workers);
		Assert.Equal(1, TaskManager.I.taskHaveAmount[3]);

		// every kind a building place names, on the same place
		for (int kind = 0; kind < 8; kind++)
		{
			BaseObject other = ObjectsManager.I.CreateObject(ObjectType.Obj_BuildingPlace, point, place.transform.position, kind);
			ObjectType expected = (other as BuildingArea).objToBuild;
			Session.Click(other);
			Session.Do("wait 30");
			// "&& o" skips destroyed objects that are still listed on the point.
			Assert.Contains(point.PointObjects, o => o.ObjectType == expected && o);
		}

		// A House01 is made directly on the point. InitWorkers gives it workers before it is
		// upgraded.
		House small = (House)ObjectsManager.I.CreateObject(ObjectType.Obj_House01, point, place.transform.position);
		small.InitWorkers();
		// The level's house01 start condition is raised to 3 before the house is upgraded twice.
		LevelLimits("house01", 3);
		Session.Click(small);
		Session.Do("wait 30");
		House middle = point.PointObjects.OfType<House>().Single(h => h.ObjectType == ObjectType.Obj_House02 && h);
		// The first upgrade gives House02 with 2 workers, and the second gives House03 with 3. The
		// House01 that was clicked is destroyed.
		Assert.Equal(2, middle.workers.Count);
		Session.Click(middle);
		Session.Do("wait 30");
		House big = point.PointObjects.OfType<House>().Single(h => h.ObjectType == ObjectType.Obj_House03 && h);
		Assert.Equal(3, big.workers.Count);
		Assert.False(small);
	}

	/// <summary>
	/// Reads LevelDataManager's private levelData field by reflection and sets a public field of
	/// its start condition by name. A misspelt name makes GetField return null, and the call then
	/// throws.
	/// </summary>
	static void LevelLimits(string field, int value)
	{
		var levelData = typeof(LevelDataManager).GetField("levelData", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(LevelDataManager.I);
		var start = ((LDLevel)levelData).start_condition;
		typeof(LDStartCondition).GetField(field).SetValue(start, value);
	}

	[Fact]
	public void AProductionBuildingWorksAndGivesItsProduct()
	{
		Session.PlayLevel(16);
		BaseBuilding mill = Session.Objects<BaseBuilding>(ObjectType.Obj_Mill03).Single();
		int food = Player.I.ResourcesHave.food;
		Session.Click(mill);
		Session.Do("wait 30");
		// One working cycle of the mill adds exactly its work reward to the food count.
		Assert.Equal(food + ObjectsDataManager.I.GetReward(ObjectType.Obj_Mill03, ActionType.Act_Obj_Work).food, Player.I.ResourcesHave.food);
	}

	[Fact]
	public void TooFewResourcesShowWhatIsMissing()
	{
		Session.PlayLevel(1);
		// The player's whole stock is taken away, leaving nothing to pay with.
		Player.I.DecreaseResources(new ResourcesAmount(Player.I.ResourcesHave));
		Obstacle pit = Session.Objects<Obstacle>(ObjectType.Obst_Pit01)[0];
		Session.Click(pit);
		string shown = Session.Show();
		Assert.Contains("NoResourcesPanel", shown);
		// The panel's first value shows the pit's stone cost, and the pit stays on its point.
		Assert.Contains("text Game/GUI/ActionPanels/NoResourcesPanel/Value1: " + ObjectsDataManager.I.GetObstRemoveCost(ObjectType.Obst_Pit01).stone, shown);
		Assert.Contains(pit, pit.ObjectPathPoint.PointObjects);
	}

	[Fact]
	public void SelectingAnObjectShowsWhatItNeedsAndGives()
	{
		Session.PlayLevel(1);
		Session.Click(Session.Objects<BaseMapObject>(ObjectType.Res_Food)[0]);
		string shown = Session.Show();
		// The info panel's title is the localized name of the object type. Give shows the take
		// reward, and Need shows a worker icon.
		Assert.Contains("text Game/GUI/InfoPanels/Panel1/Title: " + LocalizationManager.GetLocalizedString(GameConsts.ObjectTypeToInfoName(ObjectType.Res_Food)), shown);
		Assert.Contains("text Game/GUI/InfoPanels/Panel1/Give/Value: " + ObjectsDataManager.I.GetReward(ObjectType.Res_Food, ActionType.Act_Res_Take).food, shown);
		Assert.Contains("sprite Game/GUI/InfoPanels/Panel1/Need/Icon1: res_worker", shown);
	}

	[Fact]
	public void ClicksWhileEveryWorkerIsBusyWaitAndRunInTurn()
	{
		Session.PlayLevel(1);
		var stones = Session.Objects<BaseMapObject>(ObjectType.Res_Stone);
		Unit worker = Session.Objects<House>(ObjectType.Obj_House01).Single().workers.Single();
		// Both stones are clicked while the single worker is still busy with the first, so the
		// second click has to wait.
		Session.Click(stones[0]);
		Session.Click(stones[1]);
		// Waits in half-second steps, at most 30 of them (15 s), until the first stone is
		// destroyed.
		for (int i = 0; i < 30 && stones[0]; i++)
			Session.Do("wait 0.5");
		Assert.False(stones[0]);
		// The second stone is still there when the first is gone. It is taken within the next 20
		// s, after which the worker is free.
		Assert.True(stones[1]);
		Session.Do("wait 20");
		Assert.False(stones[1]);
		Assert.True(worker.IsFree);
	}
}
