/*
 * Plays levels 3 to 34 that hold special objects and checks how each one is used: portals, the
 * well and the fires, wizards, the altar, the castle stages, farms, the market, the fern and the
 * bonfire. Most tests call Rich so that costs never stop them, then Clear the obstacles on the way
 * before acting on the object under test. Until advances game time in half-second waits while a
 * condition polls live state. Task reads a task counter by its type, and One fetches the only
 * object of a type. Costs are checked right after a click, and results after an Until.
 */
using System;
using System.Linq;
using TimeManagerEngine;
using UnityEngine;
using Xunit;

public class SpecialObjectsTests
{
	/// <summary>Plays on in short waits until the condition holds, for at most so many seconds.</summary>
	static void Until(Func<bool> condition, float seconds = 60f)
	{
		// The condition is checked before each wait, so if it already holds no time passes. With
		// the default 60 s this allows up to 120 waits of 0.5 s. The final check fails the test if
		// the condition still does not hold.
		for (float t = 0f; t < seconds && !condition(); t += 0.5f)
			Session.Do("wait 0.5");
		Assert.True(condition());
	}

	static int Task(TaskType type)
	{
		// taskType holds the type values as ints. The index found there picks the matching slot in
		// taskHaveAmount. If the type is absent, IndexOf gives -1 and the lookup throws.
		int i = Array.IndexOf(TaskManager.I.taskType, (int)type);
		return TaskManager.I.taskHaveAmount[i];
	}

	static void Rich()
	{
		// 500 of each resource covers every cost the tests below pay.
		Player.I.AddResources(new ResourcesAmount { food = 500, wood = 500, stone = 500, gem = 500 });
	}

	static T One<T>(ObjectType type) where T : BaseObject
	{
		// Single throws unless exactly one object of the type is found.
		return Session.Objects<T>(type).Single();
	}

	/// <summary>Waits for every unit to be back home.</summary>
	static void AllFree()
	{
		// Uses Until's default of 60 s.
		Until(() => UnityEngine.Object.FindObjectsOfType<Unit>().All(u => u.IsFree));
	}

	/// <summary>Clears the way: clicks the obstacle, stage after stage, until it stands no longer on its point.</summary>
	static void Clear(ObjectType type)
	{
		Clear(One<BaseObject>(type));
	}

	static void Clear(ObjectType type, int pointId)
	{
		// For types that appear more than once on a level, the path point's ID picks one of them.
		Clear(Session.Objects<BaseObject>(type).Single(o => o.ObjectPathPoint.PointID == pointId));
	}

	static void Clear(BaseObject obstacle)
	{
		// The obstacle is visited at most 3 times. Before each visit all units must be home, so
		// that a worker is free to take the click. Each wait of up to 90 s ends when the obstacle
		// is destroyed, leaves its point, or changes the sum of its two info fields, which marks a
		// finished stage. An obstacle still on its point after 3 visits fails the final assertion.
		PathPoint point = obstacle.ObjectPathPoint;
		for (int stage = 0; stage < 3 && point.PointObjects.Contains(obstacle); stage++)
		{
			int before = obstacle.additionalInfo_1 + obstacle.additionalInfo_2;
			AllFree();
			Session.Click(obstacle);
			Until(() => !obstacle || !point.PointObjects.Contains(obstacle) || obstacle.additionalInfo_1 + obstacle.additionalInfo_2 != before, 90f);
		}
		Assert.DoesNotContain(obstacle, point.PointObjects);
	}

	[Fact]
	public void PortalsCarryTheWorkersToTheWharfAndWorkersSentToFiresQueueAtTheWellForWaterFirst()
	{
		// On level 11 the swamp and the pit stand in the way and are cleared first.
		Session.PlayLevel(11);
		Rich();
		Clear(ObjectType.Obst_Swamp03);
		Clear(ObjectType.Obst_Pit03);

		Portal[] portals = Session.Objects<Portal>(ObjectType.Obj_Portal);
		// The portals start switched off, and the wharf cannot be reached while they are.
		Assert.All(portals, p => Assert.False(p.isActivated));
		Wharf wharf = One<Wharf>(ObjectType.Obj_Wharf);
		Session.Click(wharf);
		Assert.Contains("sprite Game/GUI/ActionPanels/NoWayPanel", Session.Show());

		int gem = Player.I.ResourcesHave.gem;
		// The first portal costs its gem building cost at the click, and activating it turns on
		// the second portal as well.
		Session.Click(portals[0]);
		Assert.Equal(gem - ObjectsDataManager.I.GetBuildingCost(ObjectType.Obj_Portal).gem, Player.I.ResourcesHave.gem);
		Until(() => portals[0].isActivated);
		Assert.True(portals[1].isActivated);
		Assert.Equal(1, Task(TaskType.enable_portal));
		Assert.DoesNotContain("portal_green_disabled", Session.Show());

		// Once the portals work, the wharf can be reached and is restored.
		Session.Click(wharf);
		Until(() => wharf.isRestore);
		Assert.Equal(1, Task(TaskType.restore_wharf));
		Assert.Contains("sprite " + Session.PathTo(wharf) + ": obj_wharf_restored", Session.Show());

		WaterColumn column = One<WaterColumn>(ObjectType.Obj_WaterColumn);
		Obstacle[] fires = Session.Objects<Obstacle>(ObjectType.Obst_Fire);
		AllFree();
		// With no well to draw water from, the worker sent to a fire comes back and the fire can be chosen again.
		column.isDestroyed = true;
		Session.Click(fires[0]);
		AllFree();
		column.isDestroyed = false;
		Session.Click(fires[0]);
		Session.Click(fires[1]);
		// Both workers line up at the well, in the order their fires were clicked.
		Until(() => column.queueWorker.Count == 2);
		Worker first = column.queueWorker[0];
		Worker second = column.queueWorker[1];
		Until(() => column.bucket.activeSelf, 20f);
		// The first worker gets water while the second still waits in the queue. The second is
		// served next, after which the queue is empty.
		Until(() => first.haveWater, 10f);
		Assert.False(second.haveWater);
		Assert.Equal(new[] { second }, column.queueWorker);
		Until(() => second.haveWater, 20f);
		Assert.Empty(column.queueWorker);
		// Both fires are put out within 90 s and both are counted.
		Until(() => !fires[0] && !fires[1], 90f);
		Assert.Equal(2, Task(TaskType.remove_fire));
	}

	[Fact]
	public void AWizardCastsOnTheSleepyheadAndAWorkerBuildsTheCrossbowThatAWizardThenShoots()
	{
		Session.PlayLevel(12);
		Rich();
		Sleepyhead sleepyhead = One<Sleepyhead>(ObjectType.Obst_Slepyhead);
		Unit wizard = One<House>(ObjectType.Obj_WizardHouse01).workers.Single();
		// The sleepyhead is handled by the wizard's house's only worker, not by a common worker.
		Session.Click(sleepyhead);
		Assert.False(wizard.IsFree);
		Until(() => sleepyhead.spriteObject.CurrentSprite.name == "obst_slepyhead_death");
		// After the death sprite the blocker stops being drawn, but the sleepyhead stays on its
		// point until it is destroyed.
		Assert.False(sleepyhead.renderer_pathBlocker.enabled);
		Assert.Contains(sleepyhead, sleepyhead.ObjectPathPoint.PointObjects);
		Until(() => !sleepyhead);

		Obstacle pterodactyl = One<Obstacle>(ObjectType.Obst_Pterodactyl);
		int wood = Player.I.ResourcesHave.wood;
		// The first click on the pterodactyl pays the crossbow's wood and sends a House02 worker.
		// Once the crossbow sprite shows, the pterodactyl is still there and the task still counts
		// 0.
		Session.Click(pterodactyl);
		Assert.Equal(wood - ObjectsDataManager.I.GetBuidCrossbowCost().wood, Player.I.ResourcesHave.wood);
		Assert.Contains(One<House>(ObjectType.Obj_House02).workers, w => !w.IsFree);
		Until(() => pterodactyl.spriteObject.CurrentSprite.name == "obst_crossbow");
		Assert.Contains(pterodactyl, pterodactyl.ObjectPathPoint.PointObjects);
		Assert.Equal(0, Task(TaskType.remove_crossbow_pterodactyl));

		int gem = Player.I.ResourcesHave.gem;
		Until(() => wizard.IsFree);
		// The second click, after the wizard is free, pays the gem removal cost and sends the
		// wizard. The pterodactyl leaves its point, its mesh is hidden, and the task counts 1.
		Session.Click(pterodactyl);
		Assert.Equal(gem - ObjectsDataManager.I.GetObstRemoveCost(ObjectType.Obst_Pterodactyl).gem, Player.I.ResourcesHave.gem);
		Assert.False(wizard.IsFree);
		Until(() => !pterodactyl.ObjectPathPoint.PointObjects.Contains(pterodactyl));
		Assert.False(pterodactyl.transform.Find("pterodactel").GetComponent<MeshRenderer>().enabled);
		Assert.Equal(1, Task(TaskType.remove_crossbow_pterodactyl));
	}

	[Fact]
	public void TheTowerAndTheMagicTreeAreRestoredTheSignalFireBurnsAndTheRestoredAltarMakesGifts()
	{
		Session.PlayLevel(12);
		Rich();
		// Both of level 12's blockers are cleared by the stage loop before the tower is reached.
		Clear(ObjectType.Obst_Slepyhead);
		Clear(ObjectType.Obst_Pterodactyl);

		Tower tower = One<Tower>(ObjectType.Obj_Tower);
		Session.Click(tower);
		Until(() => tower.isRestore);
		Assert.Contains("sprite " + Session.PathTo(tower) + ": obj_tower_restored", Session.Show());

		Obstacle signalFire = One<Obstacle>(ObjectType.Obst_Signalfire);
		int wood = Player.I.ResourcesHave.wood;
		Session.Click(signalFire);
		// Lighting the signal fire pays its wood at the click. Once it is done, it leaves its
		// point and shows the burning sprite.
		Assert.Equal(wood - ObjectsDataManager.I.GetSignalTowerBurnCost().wood, Player.I.ResourcesHave.wood);
		Until(() => !signalFire.ObjectPathPoint.PointObjects.Contains(signalFire));
		Assert.Equal("obst_bonfire_burn", signalFire.spriteObject.CurrentSprite.name);
		Assert.Equal(1, Task(TaskType.burn_signal_fire));

		MagicTree magicTree = One<MagicTree>(ObjectType.Obj_MagicTree);
		Session.Click(magicTree);
		Until(() => magicTree.isRestore);
		// The restored magic tree's animator is running.
		Assert.True(magicTree.m_Animator.isPlaying);

		Altar altar = One<Altar>(ObjectType.Obj_Altar);
		// The altar starts with no gift on its point. Once it is restored and a second has passed,
		// it holds exactly one gift: a food resource whose creator is the altar.
		Assert.Empty(altar.ObjectPathPoint.PointObjects.OfType<Obstacle>());
		Session.Click(altar);
		Until(() => altar.isRestored);
		Assert.Equal(1, Task(TaskType.restore_altar));
		Session.Do("wait 1");
		Obstacle gift = altar.ObjectPathPoint.PointObjects.OfType<Obstacle>().Single();
		Assert.Equal(ObjectType.Res_Food, gift.ObjectType);
		Assert.Equal(ObjectType.Obj_Altar, gift.creator);
		int worth = ObjectsDataManager.I.GetAltarReward(ObjectType.Res_Food).food;
		Session.Click(gift);
		// The gift's info panel shows the altar's reward for food. Taking it adds exactly that
		// much, destroys the gift, and a wood gift from the altar takes its place.
		Assert.Contains("text Game/GUI/InfoPanels/Panel1/Give/Value: " + worth, Session.Show());
		int food = Player.I.ResourcesHave.food;
		Until(() => Player.I.ResourcesHave.food == food + worth);
		Assert.False(gift);
		Obstacle next = altar.ObjectPathPoint.PointObjects.OfType<Obstacle>().Single();
		Assert.Equal(ObjectType.Res_Wood, next.ObjectType);
		Assert.Equal(ObjectType.Obj_Altar, next.creator);
	}

	[Fact]
	public void TwoWorkersBuildTheMegalithTheWellIsRestoredAndTheCatapultBuiltShootsTheArcheopteryx()
	{
		Session.PlayLevel(14);
		Rich();
		Stoneheadge megalith = One<Stoneheadge>(ObjectType.Obj_Stoneheadge);
		int stone = Player.I.ResourcesHave.stone;
		Session.Click(megalith);
		// The megalith's stone cost is paid at the click, and two workers leave, counted across
		// the House01 and House02 houses.
		Assert.Equal(stone - ObjectsDataManager.I.GetBuildingCost(ObjectType.Obj_Stoneheadge).stone, Player.I.ResourcesHave.stone);
		Assert.Equal(2, Session.Objects<House>(ObjectType.Obj_House02).Concat(Session.Objects<House>(ObjectType.Obj_House01)).SelectMany(h => h.workers).Count(w => !w.IsFree));
		Until(() => megalith.isRestore);
		Assert.Equal(1, Task(TaskType.build_megalith));

		// The well here starts destroyed and is reached once the pool is cleared.
		Clear(ObjectType.Obst_Pool);
		WaterColumn well = One<WaterColumn>(ObjectType.Obj_WaterColumn);
		Assert.True(well.isDestroyed);
		Assert.Equal("water_column_0_destroyed", well.spriteObject.CurrentSprite.name);
		Session.Click(well);
		Until(() => !well.isDestroyed);
		Assert.Equal("water_column_0", well.spriteObject.CurrentSprite.name);
		Assert.Equal(1, Task(TaskType.restore_well));
		// A restored well offers no further action.
		Assert.Equal(ActionType.Act_None, GameLogicManager.I.GetAvailableAction(well));

		Obstacle archeopteryx = One<Obstacle>(ObjectType.Obst_Archeopteryx);
		int wood = Player.I.ResourcesHave.wood;
		Session.Click(archeopteryx);
		// The first click on the archeopteryx pays the wood for a slingshot. Once the slingshot is
		// built, all of WizardHouse02's wizards are free.
		Assert.Equal(wood - ObjectsDataManager.I.GetBuidArcheopterixCost().wood, Player.I.ResourcesHave.wood);
		Until(() => archeopteryx.spriteObject.CurrentSprite.name == "obst_slingshot");
		Unit[] wizards = One<House>(ObjectType.Obj_WizardHouse02).workers.ToArray();
		Assert.All(wizards, w => Assert.True(w.IsFree));
		Session.Click(archeopteryx);
		// The second click sends exactly one of those wizards, and the archeopteryx leaves its
		// point with its mesh hidden.
		Assert.Single(wizards, w => !w.IsFree);
		Until(() => !archeopteryx.ObjectPathPoint.PointObjects.Contains(archeopteryx));
		Assert.False(archeopteryx.transform.Find("archeopteryx").GetComponent<MeshRenderer>().enabled);
		Assert.Equal(1, Task(TaskType.remove_archeopteryx));
	}

	[Fact]
	public void TheStatueIsRestoredTheTableSetAndTheRestoredCablewayLeadsToTheCastleTakenInTwoStages()
	{
		Session.PlayLevel(16);
		Rich();
		Statue statue = One<Statue>(ObjectType.Obj_Statue);
		int stone = Player.I.ResourcesHave.stone;
		// Restoring the statue pays its stone cost at the click.
		Session.Click(statue);
		Assert.Equal(stone - ObjectsDataManager.I.GetBuildingCost(ObjectType.Obj_Statue).stone, Player.I.ResourcesHave.stone);
		Until(() => statue.isRestore);
		Assert.Equal(1, Task(TaskType.build_statue));
		AllFree();
		stone = Player.I.ResourcesHave.stone;
		// A second click on the restored statue costs nothing and sends none of the House03
		// workers.
		Session.Click(statue);
		Assert.Equal(stone, Player.I.ResourcesHave.stone);
		Assert.All(One<House>(ObjectType.Obj_House03).workers, w => Assert.True(w.IsFree));

		Clear(ObjectType.Obst_Gate);
		Obstacle table = One<Obstacle>(ObjectType.Obst_Table);
		Session.Click(table);
		// Setting the table ends on its removal sprite.
		Until(() => table.spriteObject.CurrentSprite.name == "obst_table_remove");
		Assert.Equal(1, Task(TaskType.set_table));

		Obstacle castle = One<Obstacle>(ObjectType.Obst_Castle);
		Cableway cableway = One<Cableway>(ObjectType.Obj_Cableway);
		// The castle cannot be reached until the cableway is restored. The restored cableway makes
		// its point no longer an obstacle point.
		Session.Click(castle);
		Assert.Contains("sprite Game/GUI/ActionPanels/NoWayPanel", Session.Show());
		Session.Click(cableway);
		Until(() => cableway.isRestore);
		Assert.False(cableway.ObjectPathPoint.IsObstaclePoint);
		Assert.Equal(1, Task(TaskType.build_cableway));

		int wood = Player.I.ResourcesHave.wood;
		AllFree();
		// The first click on the castle pays its wood cost and sends two House03 workers.
		Session.Click(castle);
		Assert.Equal(wood - ObjectsDataManager.I.GetBuidCastleCost().wood, Player.I.ResourcesHave.wood);
		Assert.Equal(2, One<House>(ObjectType.Obj_House03).workers.Count(w => !w.IsFree));
		Until(() => castle.spriteObject.CurrentSprite.name == "obst_castle_2");
		// After the first stage the castle shows obst_castle_2 and the task still counts 0. Clear
		// finishes the remaining stages, ending on obst_castle_3 with the task at 1.
		Assert.Equal(0, Task(TaskType.remove_castle));
		Clear(ObjectType.Obst_Castle);
		Assert.Equal("obst_castle_3", castle.spriteObject.CurrentSprite.name);
		Assert.Equal(1, Task(TaskType.remove_castle));
	}

	[Fact]
	public void TwoWizardsDriveTheTrollAwayAndTwoWorkersRestoreTheCastle()
	{
		Session.PlayLevel(30);
		Rich();
		// Of the Stone03 obstacles, only the one on path point 8 is cleared.
		Clear(ObjectType.Obst_Stone03, 8);
		Troll troll = One<Troll>(ObjectType.Obst_Troll);
		Unit[] wizards = One<House>(ObjectType.Obj_WizardHouse03).workers.ToArray();
		int cost = Player.I.ResourcesHave.food;
		Session.Click(troll);
		// Driving the troll away pays its food cost and sends two of WizardHouse03's wizards. The
		// troll shows its death sprite, and is later destroyed.
		Assert.Equal(cost - ObjectsDataManager.I.GetObstRemoveCost(ObjectType.Obst_Troll).food, Player.I.ResourcesHave.food);
		Assert.Equal(2, wizards.Count(w => !w.IsFree));
		Until(() => troll.spriteObject.CurrentSprite.name == "obst_troll_death");
		Until(() => !troll);
		Assert.Equal(1, Task(TaskType.remove_troll));

		Castle castle = One<Castle>(ObjectType.Obj_Castle);
		AllFree();
		Session.Click(castle);
		// Restoring the castle takes two House03 workers at once.
		Assert.Equal(2, One<House>(ObjectType.Obj_House03).workers.Count(w => !w.IsFree));
		Until(() => castle.isRestore);
		Assert.Equal(1, Task(TaskType.restore_castle));

		// the enemy base costs less at each stage
		Clear(ObjectType.Obst_Bridge03);
		Obstacle enemyBase = One<Obstacle>(ObjectType.Obst_Enemybase03);
		// The three stages are paid at the 03, 02 and 01 rates, in that order. additionalInfo_1
		// falls by at least one with each stage, and Until allows up to 90 s for that.
		foreach (var stage in new[] { ObjectsDataManager.Act_Type_Raw.act_remove_enemybase03, ObjectsDataManager.Act_Type_Raw.act_remove_enemybase02, ObjectsDataManager.Act_Type_Raw.act_remove_enemybase01 })
		{
			AllFree();
			int food = Player.I.ResourcesHave.food;
			int left = enemyBase.additionalInfo_1;
			Session.Click(enemyBase);
			Assert.Equal(food - ObjectsDataManager.I.GetRemuve(stage).food, Player.I.ResourcesHave.food);
			Until(() => enemyBase.additionalInfo_1 < left, 90f);
		}
		// After the third stage the enemy base is gone from its point and the task counts 1.
		Assert.DoesNotContain(enemyBase, enemyBase.ObjectPathPoint.PointObjects);
		Assert.Equal(1, Task(TaskType.remove_enemybase03));
	}

	[Fact]
	public void TheTRexBossDefeatedInTwoStagesJoinsThePlayerAsTheHumorist()
	{
		Session.PlayLevel(34);
		Rich();
		Clear(ObjectType.Obst_Wood01);
		Clear(ObjectType.Obst_Stone01);
		House humoristHouse = One<House>(ObjectType.Obj_HumoristHouse03);
		// The humorist is the boss house's first worker. It starts hidden, and the humorist
		// resource is 0.
		Unit humorist = humoristHouse.workers[0];
		Assert.IsType<Humorist>(humorist);
		Assert.False(humorist.gameObject.activeSelf);
		Assert.Equal(0, Player.I.ResourcesHave.humorist);

		Obstacle boss = One<Obstacle>(ObjectType.Obst_Dinozaur_bos);
		Session.Click(boss);
		// The first click on the boss shows "(1/3)".
		Assert.Contains("(1/3)", Session.Show());
		// Once additionalInfo_1 reaches 0 the boss still stands, and the humorist is still hidden.
		Until(() => boss.additionalInfo_1 == 0, 90f);
		Assert.Contains(boss, boss.ObjectPathPoint.PointObjects);
		Assert.False(humorist.gameObject.activeSelf);
		Clear(boss);
		// Clearing the rest of the boss shows the humorist and adds one humorist to the resources.
		// The boss object is destroyed afterwards, and the humorist is renamed TRexBoss.
		Assert.True(humorist.gameObject.activeSelf);
		Assert.Equal(1, Player.I.ResourcesHave.humorist);
		Assert.Equal(1, Task(TaskType.remove_dinozaur_bos));
		Until(() => !boss);
		Assert.Equal("TRexBoss", humorist.name);
	}

	[Fact]
	public void TheFishNetIsMendedTheWaterLiliesPlantedAndTheRestoredBeehivesTakeInTheWildBees()
	{
		Session.PlayLevel(6);
		Rich();
		Clear(ObjectType.Obst_Swamp02);
		FishNet net = One<FishNet>(ObjectType.Obj_FishNet);
		// The net starts with its broken sprite and gets the whole sprite once restored.
		Assert.Equal("fish_net_broken", net.spriteObject.CurrentSprite.name);
		Session.Click(net);
		Until(() => net.isRestore);
		Assert.Equal("fish_net", net.spriteObject.CurrentSprite.name);
		Assert.Equal(1, Task(TaskType.restore_net));

		Obstacle[] lilies = Session.Objects<Obstacle>(ObjectType.Obst_Waterlily);
		int food = Player.I.ResourcesHave.food;
		Session.Click(lilies[0]);
		// Planting a lily pays food at the click, and the lily obstacle is then destroyed.
		Assert.Equal(food - ObjectsDataManager.I.GetWaterlilyPlantCost().food, Player.I.ResourcesHave.food);
		Until(() => !lilies[0]);
		Assert.Equal(1, Task(TaskType.restore_lotus));

		Clear(ObjectType.Obst_Bridge02);
		Beehives hives = One<Beehives>(ObjectType.Obj_Behives);
		BaseMapObject bees = One<BaseMapObject>(ObjectType.Obst_Bees);
		// The bees make the hives' point an obstacle point. Restoring the hives takes the bees off
		// that point and clears the flag, and the bees object is destroyed a second later.
		Assert.True(hives.ObjectPathPoint.IsObstaclePoint);
		Session.Click(hives);
		Until(() => hives.isRestore);
		Assert.Equal(1, Task(TaskType.restore_beehive));
		Assert.DoesNotContain(bees, hives.ObjectPathPoint.PointObjects);
		Assert.False(hives.ObjectPathPoint.IsObstaclePoint);
		Session.Do("wait 1");
		Assert.False(bees);

		// The second lily can still be planted, and it raises the same task to 2.
		Session.Click(lilies[1]);
		Until(() => !lilies[1]);
		Assert.Equal(2, Task(TaskType.restore_lotus));
	}

	[Fact]
	public void AGardenBedIsPlantedAndWateredIntoATreeAndTheBurntTreeRestored()
	{
		Session.PlayLevel(5);
		Rich();
		// Level 5 has several Wood02 and Stone02 obstacles, so the ones on points 12 and 15 are
		// picked by ID.
		Clear(ObjectType.Obst_Wood02, 12);
		Clear(ObjectType.Obst_Stone02, 15);
		GardenTree tree = One<GardenTree>(ObjectType.Obj_GardenTree);
		Assert.Equal(GardenTree.State.bed, tree.state);
		int food = Player.I.ResourcesHave.food;
		Session.Click(tree);
		// The first click on the bed pays its food cost and grows a sprout, while the bed object
		// stays shown. A second click, once all units are home, grows the sprout into a tree.
		Assert.Equal(food - ObjectsDataManager.I.GetBuildingCost(ObjectType.Obj_GardenTree).food, Player.I.ResourcesHave.food);
		Until(() => tree.state == GardenTree.State.sprout);
		Assert.Equal("garden_sprout", tree.spriteObject.CurrentSprite.name);
		Assert.True(tree.bed.activeSelf);
		AllFree();
		Session.Click(tree);
		Until(() => tree.state == GardenTree.State.tree);
		Assert.Equal("garden_tress_1", tree.spriteObject.CurrentSprite.name);

		Clear(ObjectType.Obst_Pit02);
		Clear(ObjectType.Obst_Stone02, 27);
		DeadTree deadTree = One<DeadTree>(ObjectType.Obj_DeadTree);
		Assert.Equal("garden_tress_burnen_0", deadTree.spriteObject.CurrentSprite.name);
		food = Player.I.ResourcesHave.food;
		Session.Click(deadTree);
		// Restoring the burnt tree pays its food cost and changes its sprite from burnt to whole.
		Assert.Equal(food - ObjectsDataManager.I.GetTreeRestoreCost().food, Player.I.ResourcesHave.food);
		Until(() => deadTree.isRestored);
		Assert.Equal("garden_tress_0", deadTree.spriteObject.CurrentSprite.name);
	}

	[Fact]
	public void TheMarketTradesItsGoodsAndTheRestoredFarmGrowsItsProductOrSellsItEarlyForGems()
	{
		Session.PlayLevel(8);
		Rich();
		Clear(ObjectType.Obst_Wood03);
		Hall market = One<Hall>(ObjectType.Obj_Hall);
		// This market trades wood for gems. The wood is taken at the click, and the gems arrive
		// later.
		Assert.Equal(ResourceType.Res_Wood, market.type_from);
		Assert.Equal(ResourceType.Res_Gem, market.type_to);
		int wood = Player.I.ResourcesHave.wood;
		int gem = Player.I.ResourcesHave.gem;
		Session.Click(market);
		Assert.Contains("sprite " + Session.PathTo(market) + "/TradePanel: market_trade_panel", Session.Show());
		Assert.Equal(wood - market.res_from.wood, Player.I.ResourcesHave.wood);
		Until(() => Player.I.ResourcesHave.gem == gem + market.res_to.gem);

		Clear(ObjectType.Obst_Stone03);
		// By the time Stone03 has been cleared, the trade panel is gone.
		Assert.DoesNotContain("TradePanel", Session.Show());
		Farm farm = One<Farm>(ObjectType.Obj_Farm02);
		Assert.True(farm.isDestroyed);
		Session.Click(farm);
		Until(() => !farm.isDestroyed);
		Assert.Equal(1, Task(TaskType.restore_farm));
		// A newly restored farm has no finished product yet.
		Assert.False(farm.productionCompleted);

		int food = Player.I.ResourcesHave.food;
		gem = Player.I.ResourcesHave.gem;
		int product = ObjectsDataManager.I.GetReward(ObjectType.Obj_Farm02, ActionType.Act_Obj_Work).food;
		Session.Click(farm);
		// Clicking before the product is ready pays the speed-up gem cost and still gives one
		// product of food.
		Assert.Equal(gem - ObjectsDataManager.I.GetSpeedUpProductionCost().gem, Player.I.ResourcesHave.gem);
		Until(() => Player.I.ResourcesHave.food == food + product);
		Assert.False(farm.productionCompleted);

		Until(() => farm.productionCompleted, 30f);
		gem = Player.I.ResourcesHave.gem;
		Session.Click(farm);
		// Once production has finished on its own (within 30 s), a click gives a second product
		// with no gem cost. The food total is then food + 2 × product.
		Until(() => Player.I.ResourcesHave.food == food + 2 * product);
		Assert.Equal(gem, Player.I.ResourcesHave.gem);
	}

	[Fact]
	public void TheFernOpensTheWayForAWhileAndClosesItAgain()
	{
		Session.PlayLevel(3);
		Rich();
		Clear(ObjectType.Obst_Swamp01);
		Clear(ObjectType.Obst_Bridge01);
		Obstacle fern = One<Obstacle>(ObjectType.Obst_Fern01);
		BaseMapObject gem = One<BaseMapObject>(ObjectType.Res_Gem);
		Session.Click(gem);
		// The gem is out of reach while the fern blocks the way.
		Assert.Contains("sprite Game/GUI/ActionPanels/NoWayPanel", Session.Show());
		Session.Click(fern);
		Until(() => fern.IsOpened);
		// While open, the fern hides its path blocker and cannot be clicked, and the gem can be
		// reached and taken.
		Assert.False(fern.renderer_pathBlocker.gameObject.activeSelf);
		Assert.Equal("not clickable: " + Session.PathTo(fern) + "\n", Session.Do("click " + Session.PathTo(fern)).Replace("\r", ""));
		Session.Click(gem);
		Until(() => !gem);

		// Within 40 s the fern closes again. It is back on its point and clickable once more.
		Until(() => !fern.IsOpened, 40f);
		Assert.Contains(fern, fern.ObjectPathPoint.PointObjects);
		Assert.Contains("click " + Session.PathTo(fern), Session.Show());
	}

	[Fact]
	public void AWorkerLightsTheBonfireOnTheWay()
	{
		Session.PlayLevel(7);
		Obstacle bonfire = One<Obstacle>(ObjectType.Obst_Bonfire);
		GameObject fire = bonfire.GetComponent<DDay.DDBonfireFire>().fire.gameObject;
		// The bonfire's fire child starts inactive, and the click sends a worker who lights it.
		Assert.False(fire.activeSelf);
		Session.Click(bonfire);
		Until(() => fire.activeSelf);
		// Once lit, the bonfire leaves its point but is not destroyed, and the host answers a
		// further click with "not clickable".
		Assert.DoesNotContain(bonfire, bonfire.ObjectPathPoint.PointObjects);
		Assert.True(bonfire);
		Assert.Equal("not clickable: " + Session.PathTo(bonfire) + "\n", Session.Do("click " + Session.PathTo(bonfire)).Replace("\r", ""));
	}
}
