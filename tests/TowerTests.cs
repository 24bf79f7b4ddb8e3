/*
 * Tests towers in a battle scene built by Battle: a toolbar slot selects a tower type, a brick
 * tile places it for its cost, and clicking a placed tower opens the HUD, whose UpBtn and SellBtn
 * upgrade and sell it. Enemies are instantiated straight from the current level's enemy group
 * prefabs, so fights can be staged at a chosen lane and distance. Money is G.mTotalMoney, which
 * starts at 300 in these runs, and a slot-1 tower costs 100.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TowerTests : SceneTest
{
	// Towers on stage 2 at difficulty 1 (no intro card): building, upgrading and selling, gold levels, fights and technology.

	static GameManager G => GameManager.Instance;
	static cMainController Mc => Object.FindObjectOfType<cMainController>();
	static cTowerPos Tile(int k) => Host.Find("brick(Clone)#" + k).GetComponent<cTowerPos>();
	static string Sprite => Mc.upB.GetComponentInChildren<UISprite>().spriteName;

	static void Battle(int stage = 2) { BattleScene.Build(stage, 1); Host.Wait(1.2f); }

	/// <summary>
	/// Returns the last tower in G.mTowers, so a refused placement yields the tower built before
	/// it, and Last throws if none was ever built.
	/// </summary>
	static cCreatureBase Build(int slot, int tile)
	{
		Host.Click("slot_tb" + slot);
		Host.Click("brick(Clone)#" + tile);
		return G.mTowers.Last();
	}

	static cCreatureBase Foe(int group, int lane, float z)
	{
		GameObject pre = G.curLevel.GetComponent<LevelData>().enemyGroups[group].GetComponent<EnemyGroupData>().enemies[0];
		// x = 6.65 − 4.4 × lane puts lane 0 at 6.65 and lane 1 at 2.25, and z sets the distance
		// along the lane.
		GameObject go = (GameObject)Object.Instantiate(pre, new Vector3(6.65f - 4.4f * lane, 0, z), Quaternion.identity);
		go.GetComponent<CreatureData>().row = GameDefs.ROWS[lane];
		return go.GetComponent<cCreatureBase>();
	}

	static void Up(string tower) { Host.Click(tower); Host.Click("UpBtn"); }

	[Fact]
	public void Slot_selects_and_free_tile_builds_its_tower_for_its_cost()
	{
		Battle();
		Host.Click("slot_tb1");
		Assert.Equal("slot_tb1", Mc.selectedTower.name);
		Assert.True(Mc.selectedTower.selectSprite.activeSelf);
		// Selecting a slot activates 20 of the particle manager's particles, and placing the tower
		// deactivates all of them.
		Assert.Equal(20, Globals.mParticleManager.particles.Count(m => m.activeSelf));
		Host.Click("brick(Clone)#5");
		cCreatureBase t = G.mTowers.Single();
		Assert.Equal(("Tower01-1(Clone)", "Row1", 200), (t.name, t.row, G.mTotalMoney));
		Assert.Equal(Tile(5).transform.position, t.transform.position);
		Assert.Null(Mc.selectedTower);
		Assert.DoesNotContain(Globals.mParticleManager.particles, m => m.activeSelf);
	}

	[Fact]
	public void Taken_locked_or_unaffordable_tile_builds_nothing_and_second_slot_click_clears()
	{
		Battle();
		Build(1, 1);
		// slot_tb1 stays selected through the three refused tiles below (taken, canSet false, and
		// 99 gold against a cost of 100); with 100 gold the same tile builds and leaves 0.
		Host.Click("slot_tb1");
		Host.Click("brick(Clone)#1");
		Tile(2).canSet = false;
		Host.Click("brick(Clone)#2");
		G.mTotalMoney = 99;
		Host.Click("brick(Clone)#3");
		Assert.Equal((1, 99), (G.mTowers.Count, G.mTotalMoney));
		G.mTotalMoney = 100;
		Host.Click("brick(Clone)#3");
		Assert.Equal((2, 0), (G.mTowers.Count, G.mTotalMoney));
		// A second click on the selected slot clears the selection, its select sprite and the
		// particles.
		Host.Click("slot_tb2");
		Host.Click("slot_tb2");
		Assert.Null(Mc.selectedTower);
		Assert.False(Host.Find("slot_tb2").GetComponent<cTowerButton>().selectSprite.activeSelf);
		Assert.DoesNotContain(Globals.mParticleManager.particles, m => m.activeSelf);
	}

	[Fact]
	public void Tower_click_opens_HUD_UpBtn_upgrades_and_SellBtn_refunds_and_frees_tile()
	{
		Battle();
		Build(3, 1);
		Host.Click("Tower06-1(Clone)");
		Assert.Equal("Tower06-1(Clone)", Globals.mDataCenter.ClickButton.name);
		Host.Frame();
		Assert.Equal(Tile(1).transform.position, Mc.ulHUD.transform.position);
		Assert.True(Mc.ulHUD.activeSelf);
		Host.Click("UpBtn");
		cCreatureBase t = G.mTowers.Single();
		// The upgrade leaves 100 gold; selling then adds 100 back and frees tile 1, so the same
		// slot can build there again.
		Assert.Equal(("Tower06-2(Clone)", "Row1", 100), (t.name, t.row, G.mTotalMoney));
		Assert.Same(t.gameObject, Globals.mDataCenter.ClickButton);
		Assert.NotNull(Host.Find("upPS(Clone)"));
		// GSJZ is heard twice across the build and the upgrade, and GSCS follows the sale.
		Assert.Equal(2, AudioSource.history.Count(s => s == "GSJZ"));
		Host.Click("Tower06-2(Clone)");
		Host.Click("SellBtn");
		Assert.Equal((0, 200), (G.mTowers.Count, G.mTotalMoney));
		Assert.Contains("GSCS", AudioSource.history);
		Assert.Equal("Tower06-1(Clone)", Build(3, 1).name);
	}

	[Fact]
	public void Saved_technology_bonuses_set_a_towers_cost_hit_points_hit_rate_and_upgrade_cost()
	{
		string[] keys = { "AddedDamage", "AddedAttackSpeed", "AddedLifeValue", "cuttedUpdataCost", "CuttedBuildCash" };
		float[] bonus = { 10f, 25f, 5f, 5f, 10f };
		for (int i = 0; i < 5; i++)
			GameDataManager.Instance().OnSetValue(keys[i], bonus[i]);
		Battle();
		cCreatureBase t = Build(1, 1), e = Foe(0, 0, 12f);
		e.onStatic(true);
		Host.Wait(0.9f);
		// CuttedBuildCash 10 makes the build cost 90 (300 − 90 = 210), AddedLifeValue 5 gives 105
		// hp, and cuttedUpdataCost 5 makes levelUpCost 95.
		Assert.Equal((210, 105f, 38f, 95), (G.mTotalMoney, t.creatureData.curHp, e.creatureData.curHp, t.soldierData.levelUpCost));
		Up("Tower01-1(Clone)");
		// 210 − 95 = 115, so the upgrade charges the reduced cost.
		Assert.Equal(115, G.mTotalMoney);
	}

	[Fact]
	public void Gold_level_needs_60_diamonds_once_then_is_free_and_max_level_greys_UpBtn()
	{
		Battle();
		G.mTotalMoney = 1000;
		Build(1, 1);
		Build(1, 2);
		Up("Tower01-1(Clone)");
		Up("Tower01-2(Clone)");
		Assert.True(Host.Find("buyttip").activeSelf);
		// Two towers cost 200 and the first upgrade costs 100, leaving 700; the next upgrade needs
		// the gold level, so it shows buyttip, sets window 9 and charges nothing.
		Assert.Equal((9, 700), (G.whichSkillWindowToShow, G.mTotalMoney));
		Assert.NotNull(Host.Find("Tower01-2(Clone)"));
		Host.Click("buyCancel");
		G.diamond = 120;
		Up("Tower01-2(Clone)");
		// The purchase takes 60 of the 120 diamonds and 150 gold, and saves
		// DataKey_MallGoldTower0.
		Assert.Equal((60, 550), (G.diamond, G.mTotalMoney));
		Assert.True(GameDataManager.Instance().OnGetBoolValue("DataKey_MallGoldTower0"));
		Host.Click("Tower01-4(Clone)");
		Host.Frame();
		// At Tower01-4, UpBtn shows updateBtnc with its cost label off, and clicking it costs
		// nothing.
		Assert.Equal("updateBtnc", Sprite);
		Assert.False(Mc.upB.GetComponent<UpBtn>().upMLabel.enabled);
		Host.Click("UpBtn");
		Assert.Equal(550, G.mTotalMoney);
		Up("Tower01-1(Clone)");
		Up("Tower01-2(Clone)");
		// With the flag saved, the second tower climbs for gold alone: 550 − 100 − 150 = 300, and
		// the diamonds stay at 60.
		Assert.Equal((60, 300), (G.diamond, G.mTotalMoney));
		Assert.Equal(2, G.mTowers.Count(t => t.name == "Tower01-4(Clone)"));
	}

	[Fact]
	public void Tower_and_enemy_trade_hits_and_killed_enemy_pays_and_drops()
	{
		Battle();
		cCreatureBase t = Build(1, 1), e = Foe(0, 0, 16f);
		e.enemyData.drop.probability = G.OnGetCurLevelData().levelDrops[0].probability = 100;
		// Unity's == reports a destroyed object as null, so the loop stops as soon as the enemy
		// dies, with 150 frames at most.
		for (int i = 0; i < 150 && e != null; i++)
			Host.Frame();
		Assert.True(e == null);
		Assert.DoesNotContain(e, G.mEnemies);
		// 200 after the build plus 30 for the kill gives 230, and MoneyNum is 1 with both drop
		// probabilities set to 100.
		Assert.Equal((230, 1), (G.mTotalMoney, G.MoneyNum));
		Assert.InRange(t.creatureData.curHp, 70f, 90f);
		// Both drop icons head to z 16, where the enemy was spawned, to two decimals.
		Assert.All(new[] { 1, 2 }, k => Assert.Equal(16f, Host.Find("dropIcon(Clone)#" + k).GetComponent<unitDrop>().tarPos.z, 2));
	}

	[Fact]
	public void Tower_hits_only_the_nearest_reachable_enemy_of_its_row_in_range()
	{
		Battle();
		Build(3, 1);
		cCreatureBase a = Foe(0, 0, 12f), other = Foe(0, 1, 17f), far = Foe(0, 0, 5f), air = Foe(0, 0, 15f), next = Foe(0, 0, 10f);
		air.creatureData.isAir = true;
		foreach (cCreatureBase e in G.mEnemies)
			e.onStatic(true);
		Host.Wait(1.5f);
		// Only a, the lane-0 ground foe at z 12, loses hp (60 to 40); the foe in the other lane,
		// the one at z 5, the air unit and the one at z 10 all keep 60.
		Assert.Equal(new[] { 40f, 60f, 60f, 60f, 60f }, new[] { a, other, far, air, next }.Select(e => e.creatureData.curHp));
	}

	[Fact]
	public void Destroyed_tower_leaves_its_tile_free()
	{
		Battle();
		Build(1, 1).creatureData.curHp = 5f;
		Foe(0, 0, 16f);
		// With 5 hp the tower dies within 1.5 s and leaves G.mTowers, and tile 1 then accepts a
		// new tower.
		Host.Wait(1.5f);
		Assert.Empty(G.mTowers);
		Assert.Equal("Tower01-1(Clone)", Build(1, 1).name);
	}

	[Fact]
	public void Missile_locks_a_tower_and_bursts_into_boom_that_damages_it()
	{
		Battle();
		// Group 1's first enemy is spawned close at z 5; once it is gone, a Boom object remains
		// and the tower is down to 40 hp.
		cCreatureBase t = Build(3, 1), m = Foe(1, 0, 5f);
		for (int i = 0; i < 150 && m != null; i++)
			Host.Frame();
		Assert.True(m == null);
		Assert.NotNull(Host.Find("Boom(Clone)"));
		Assert.Equal(40f, t.creatureData.curHp);
	}

	[Fact]
	public void Two_line_boss_spawns_at_centre_and_does_not_move()
	{
		Battle(3);
		// The boss appears within 6.5 s, and 2 seconds later it is still at x −0.05 and z −24 on
		// Row2.
		Host.Wait(6.5f);
		cCreatureBase b = G.mEnemies.Single(e => e is CBossTwoLine);
		Host.Wait(2f);
		Assert.Equal((-0.05f, -24f, "Row2"), ((float)System.Math.Round(b.transform.position.x, 2), b.transform.position.z, b.row));
	}
}
