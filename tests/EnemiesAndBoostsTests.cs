/*
 * xUnit scenarios that play levels through Session commands and game-time waits to check the claw
 * and gremlin enemies, the tutorial flags they raise, their return from a pool, and the speed and
 * time-freeze boosts with their cooldowns. Until polls a condition every half game second and
 * fails the test once the time is up; StationWithAFireman readies the fire station the enemy tests
 * need. Private flags and TaskManager's level clock are read through reflection.
 */
using System;
using System.Linq;
using System.Reflection;
using DDay;
using TimeManagerEngine;
using UnityEngine;
using Xunit;

public class EnemiesAndBoostsTests
{
	const string Boosts = "Game/GUI/BottomPanel/Boosts/";

	/// <summary>Plays half seconds until the condition holds, for the given game seconds at most.</summary>
	static void Until(Func<bool> condition, float seconds)
	{
		// The condition is checked before each wait, so one already true costs no wait; with 30
		// seconds, at most 60 half-second waits run before the final assert.
		for (float t = 0f; t < seconds && !condition(); t += 0.5f)
			Session.Do("wait 0.5");
		Assert.True(condition());
	}

	static bool TutorialEventReached(string flag)
	{
		// Reads a private static field of DDTutorialEventManager; a misspelled name gives a null
		// FieldInfo and the call throws.
		return (bool)typeof(DDTutorialEventManager).GetField(flag, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
	}

	/// <summary>A worker removes the raptor: the firemen's house gets a fireman.</summary>
	static House StationWithAFireman(ObjectType station)
	{
		House house = Session.Objects<House>(station).Single();
		Session.Click(Session.Objects<Obstacle>(ObjectType.Obst_Raptor)[0]);
		// Both counts at 1: the house has its one worker and that worker is not busy.
		Until(() => house.workers.Count == 1 && house.freeWorkersCount == 1, 30f);
		Assert.IsType<Fireman>(house.workers[0]);
		return house;
	}

	[Fact]
	public void AClawComesAtItsTimeCatchesAWorkerAndAFiremanDrivesItBackToThePool()
	{
		Session.PlayLevel(34);
		House station = StationWithAFireman(ObjectType.Obj_FiremanHouse03);
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<DDClaw>());
		Assert.False(TutorialEventReached("isClawActivation"));

		Until(() => UnityEngine.Object.FindObjectsOfType<DDClaw>().Length == 1, 30f);
		DDClaw claw = UnityEngine.Object.FindObjectsOfType<DDClaw>().Single();
		EnemyManager.EnemyInfo first = claw.info;
		Vector3 den = first.path.points[0].point.PointPosition;
		Assert.Equal(new Vector2(den.x, den.y), (Vector2)claw.transform.position);
		Assert.True(TutorialEventReached("isClawActivation"));
		// More than 100 units from its den means the claw has set out along its path before a
		// worker is sent.
		Until(() => Vector2.Distance(claw.transform.position, den) > 100f, 40f);

		Worker worker = (Worker)Session.Objects<House>(ObjectType.Obj_House03).Single().workers[0];
		BaseMapObject food = Session.Objects<BaseMapObject>(ObjectType.Res_Food)[0];
		Session.Click(food);
		Until(() => !worker._collider.activeSelf, 10f);
		Until(() => claw.aCollider.gameObject.activeSelf && worker.IsFree && !worker.gameObject.activeSelf, 20f);
		// Unity's Object bool test: the food still exists, so the caught worker never finished
		// gathering it.
		Assert.True(food);

		// Clicking the claw sends the fireman: he is active at once, and the claw then stands
		// still for a game second.
		Session.Click(claw.uiItem);
		Unit fireman = station.workers[0];
		Assert.True(fireman.gameObject.activeSelf);
		Vector3 stopped = claw.transform.position;
		Session.Do("wait 1");
		Assert.Equal(stopped, claw.transform.position);
		Until(() => !claw.gameObject.activeSelf, 30f);
		Until(() => fireman.IsFree && !fireman.gameObject.activeSelf, 20f);

		// The level's second claw is the first one again, from the pool, on its own path.
		Until(() => claw.gameObject.activeSelf, 60f);
		Assert.Single(UnityEngine.Object.FindObjectsOfType<DDClaw>());
		Assert.NotSame(first, claw.info);
		Assert.True(claw.uiItem.GetComponent<Collider>().enabled);
		Assert.Contains("click Claw(Clone)/Touch", Session.Show());
	}

	[Fact]
	public void AClawAtItsDenTakesAClickAndWhenItMeetsTwoWorkersItCatchesOneAndTheOtherBeatsTheBoss()
	{
		Session.PlayLevel(34);
		Session.Do("click Game/GUI/TutorialToggle", "click Game/GUI/Windows/ConfirmPanel/Yes");
		const string Click = "click Game/Objects/";
		// A fixed script of clicks and 41 game seconds of waits, after which one claw must stand
		// at its den.
		Session.Do(Click + "Obst_Wood01(Clone)", Click + "Res_Food(Clone)#1", Click + "Res_Food(Clone)#2", "wait 15",
			Click + "Obst_Stone01(Clone)", Click + "Res_Gem(Clone)#1", Click + "Res_Food(Clone)#1", "wait 26");
		DDClaw claw = UnityEngine.Object.FindObjectsOfType<DDClaw>().Single();
		Vector3 den = claw.info.path.points[0].point.PointPosition;
		Assert.Equal(new Vector2(den.x, den.y), (Vector2)claw.transform.position);
		Session.Click(claw.uiItem);

		// The two workers sent to the boss meet the claw together: it catches one, the other does the stage.
		Session.Do(Click + "Res_Gem(Clone)#1", "wait 15");
		Obstacle boss = Session.Objects<Obstacle>(ObjectType.Obst_Dinozaur_bos).Single();
		Session.Click(boss);
		Until(() => boss.additionalInfo_1 == 0, 30f);
		// Resources are added before the second click on the boss, which must then be destroyed
		// within 60 game seconds.
		Player.I.AddResources(new ResourcesAmount { food = 100, gem = 100 });
		Session.Click(boss);
		Until(() => !boss, 60f);
	}

	[Fact]
	public void AGremlinStunsAWorkerAndDrivingItAwayEarnsItsTrophyInExpertMode()
	{
		// Expert mode is set from the map before the level loads; the assert after loading checks
		// the level kept it.
		Session.ToMap();
		Player.I.HigthComplexity = true;
		Session.PlayLevel(21);
		Assert.True(Player.I.HigthComplexity);
		House station = StationWithAFireman(ObjectType.Obj_FiremanHouse02);
		Assert.False(TutorialEventReached("isLizardActivation"));

		Until(() => UnityEngine.Object.FindObjectsOfType<Gremlin>().Length == 1, 30f);
		Gremlin gremlin = UnityEngine.Object.FindObjectsOfType<Gremlin>().Single();
		EnemyManager.EnemyInfo first = gremlin.info;
		Vector3 den = first.path.points[0].point.PointPosition;
		Assert.True(TutorialEventReached("isLizardActivation"));
		Until(() => Vector2.Distance(gremlin.transform.position, den) > 100f, 60f);

		BaseMapObject food = Session.Objects<BaseMapObject>(ObjectType.Res_Food)[0];
		Session.Click(food);
		Worker worker = UnityEngine.Object.FindObjectsOfType<Worker>().Single();
		Until(() => worker.isStunned, 15f);
		// A stunned worker keeps its place for three game seconds and shows the effect_stun sprite
		// under EffectStun.
		Vector3 stunned = worker.transform.position;
		Session.Do("wait 3");
		Assert.Equal(stunned, worker.transform.position);
		Assert.Contains("sprite " + Session.PathTo(worker) + "/EffectStun: effect_stun", Session.Show());
		Until(() => !worker.isStunned, 5f);
		Until(() => !food, 10f);

		Assert.Equal(0, Player.I.achievements[(int)AchievementType.MusicLover]);
		Session.Click(gremlin.uiItem);
		Until(() => !gremlin.gameObject.activeSelf, 30f);
		Assert.Equal(1, Player.I.achievements[(int)AchievementType.MusicLover]);

		Until(() => gremlin.gameObject.activeSelf, 90f);
		Assert.NotSame(first, gremlin.info);
	}

	[Fact]
	public void EachBoostWorksForItsTimeAndWaitsItsCooldownAndThePanelShowsTheLevelsOnly()
	{
		Session.PlayLevel(8);
		string show = Session.Show();
		Assert.Contains("click " + Boosts + "MovementSpeed", show);
		Assert.Contains("click " + Boosts + "WorkSpeed", show);
		Assert.DoesNotContain(Boosts + "FreezeTime", show);
		House house = Session.Objects<House>(ObjectType.Obj_House02).Single();
		BoostsManager.Boost movement = BoostsManager.I.boosts[BoostsManager.BoostType.MovementSpeed];

		// Twice as fast: in a second a worker walks twice its speed.
		Session.Do("click " + Boosts + "MovementSpeed");
		Assert.Contains("sprite " + Boosts + "MovementSpeed/Working: boost_working", Session.Show());
		Session.Click(Session.Objects<BaseMapObject>(ObjectType.Res_Wood)[2]);
		Unit walker = house.workers.Single(w => !w.IsFree);
		Vector3 from = walker.transform.position;
		Session.Do("wait 0.5");
		// Half a game second at double speed covers one speed's worth of distance, within 10
		// percent: a speed of 4 gives a range of 3.6 to 4.4.
		Assert.InRange(Vector2.Distance(walker.transform.position, from), 0.9f * walker.speed, 1.1f * walker.speed);

		// Twice as fast: a stone that takes 4 seconds is gathered in 2.
		Session.Do("click " + Boosts + "WorkSpeed");
		BaseMapObject stone = Session.Objects<BaseMapObject>(ObjectType.Res_Stone)[0];
		Session.Click(stone);
		Unit miner = house.workers.Single(w => w != walker);
		Until(() => Vector2.Distance(miner.transform.position, stone.transform.position) < 1f, 10f);
		// 0.2 seconds of slack over the boosted 2 seconds; Assert.False uses Unity's null check,
		// so the stone must have been destroyed.
		Session.Do("wait 2.2");
		Assert.False(stone);

		// Waits at most the boost's work time for its Working sprite to go, after which the
		// cooldown shows its whole seconds, e.g. a cooldown of 30.7 shows 30.
		Until(() => !Session.Show().Contains(Boosts + "MovementSpeed/Working"), movement.workTime);
		Assert.Contains("text " + Boosts + "MovementSpeed/Cooldown: " + (int)movement.cooldownTime, Session.Show());
		Session.Do("click " + Boosts + "MovementSpeed", "wait 2");
		Assert.Equal(1f, BoostsManager.I.MovementSpeedCoeff);
		Assert.DoesNotContain(Boosts + "MovementSpeed/Working", Session.Show());

		Session.Do("wait " + movement.cooldownTime);
		// Once the cooldown has passed the Cooldown text is empty; carriage returns are removed so
		// the line end matches on any platform.
		Assert.Contains("text " + Boosts + "MovementSpeed/Cooldown: \n", Session.Show().Replace("\r", ""));
		Session.Do("click " + Boosts + "MovementSpeed");
		Assert.Equal(2f, BoostsManager.I.MovementSpeedCoeff);
	}

	[Fact]
	public void TheTimeFreezeStopsTheLevelsClockForItsTime()
	{
		Session.PlayLevel(11);
		FieldInfo levelTime = typeof(TaskManager).GetField("levelTime", BindingFlags.NonPublic | BindingFlags.Instance);
		Session.Do("wait 5");
		float before = (float)levelTime.GetValue(TaskManager.I);
		// The clock must not move during the ten seconds after the freeze click, so the freeze
		// lasts at least that long.
		Session.Do("click " + Boosts + "FreezeTime", "wait 10");
		Assert.Equal(before, (float)levelTime.GetValue(TaskManager.I));
		Session.Do("wait 10");
		float workTime = BoostsManager.I.boosts[BoostsManager.BoostType.FreezeTime].workTime;
		// Over 20 seconds of waits the clock must have moved 20.5 minus workTime, within 0.2: a
		// workTime of 15 gives 5.3 to 5.7.
		Assert.InRange((float)levelTime.GetValue(TaskManager.I) - before, 20.5f - workTime - 0.2f, 20.5f - workTime + 0.2f);
	}
}
