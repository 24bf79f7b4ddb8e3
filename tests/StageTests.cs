using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class StageTests : SceneTest
{
	static GameManager G => GameManager.Instance;
	static GameDataManager D => GameDataManager.Instance();
	static List<GameObject> Tiles() => Engine.Objects.Where(o => o.name == "brick(Clone)" && o.activeInHierarchy).ToList();
	static void Pause(bool p) => TimerTypeManager.Instance.OnSetTimerPause(ETimerType.NormalType, p);

	static void Play(int leaks, int endDrop = 0)
	{
		BattleScene.Build(2, 1);
		LevelData l = G.OnGetCurLevelData();
		l.levelEndDrops.probability = endDrop;
		l.levelDrops[0].probability = 0;
		l.enemyGroups[0].GetComponent<EnemyGroupData>().enemies[0].GetComponent<EnemyData>().drop.probability = 0;
		G.BoomNum = 99;
		while (!cMainController.bGameEnded && Time.time < 90f)
		{
			Host.Wait(0.5f);
			if (G.life <= 5 - leaks && G.mEnemies.Count > 0)
				Host.Click("atomBtn");
		}
	}

	// Stage money and life, 5x4 tiles with lane rows, chained groups, the card, then countdown, then the first spawn.
	[Fact]
	public void Stage_starts_with_its_money_life_tiles_groups_card_and_countdown()
	{
		BattleScene.Build(2, 0);
		Host.Frame();
		Assert.Equal((300, 5), (G.mTotalMoney, G.life));
		Assert.Equal(("card_enemy02", "New enemy 2", "What stage 2 brings."), (Host.Find("image").GetComponent<UISprite>().spriteName, Host.Find("title").GetComponent<UILabel>().text, Host.Find("details").GetComponent<UILabel>().text));
		Host.Wait(1.1f);
		Assert.Equal(20, Tiles().Count);
		Assert.Equal(new[] { "Row1", "Row2", "Row3", "Row4" }, Tiles().Take(4).Select(t => t.GetComponent<cTowerPos>().row));
		EnemyGroupData[] g = Object.FindObjectsOfType<EnemyGroupData>();
		Assert.Equal(new[] { null, g[0], g[1] }, g.Select(x => x.lastGroup));
		Host.Wait(3f);
		Assert.False(Host.Find("timeD").activeSelf);
		Host.Click("picClose");
		Host.Wait(3.1f);
		Assert.True(timeDown.timeDownCompleted);
		Assert.Empty(G.mEnemies);
		Host.Wait(2.5f);
		cCreatureBase e = Assert.Single(G.mEnemies);
		Assert.Equal(("Enemy01(Clone)", 6.649737f, "Row1"), (e.name, e.transform.position.x, e.row));
		Assert.Equal(20, Engine.Objects.Count(o => o.name == "brick(Clone)"));
	}

	// An enemy walks +z; past z 30 it is removed, costs one life and pays nothing.
	[Fact]
	public void Enemy_walks_forward_and_a_leak_past_z30_costs_one_life_without_reward()
	{
		BattleScene.Build(2, 1);
		Host.Wait(7f);
		cCreatureBase e = G.mEnemies[0];
		float z = e.transform.position.z;
		Host.Wait(1f);
		Assert.Equal(z + 3f, e.transform.position.z, 1);
		Host.Wait(1f);
		cCreatureBase e2 = G.mEnemies[1];
		Host.Wait(11f);
		Assert.True(e2 && G.life == 5);
		Host.Wait(0.4f);
		Assert.False(e2);
		Assert.Equal((4, 300), (G.life, G.mTotalMoney));
	}

	// A won stage moves on, saves 3 stars, unlocks the next, opens ResultPanel; a second run finds them; againBtn opens ResultPanel.
	[Fact]
	public void Won_stage_saves_stars_unlocks_next_and_opens_result_panel()
	{
		Play(0);
		Assert.True(G.Success());
		Assert.Equal("Level3", G.curLevel.name);
		Assert.Equal((3, 3, "0"), (D.OnGetIntValue("LevelStar_0_1_1"), G.storedStarNum, PlayerPrefs.GetString("LevelStar_0_2_1")));
		Assert.Equal(("S_ZhuJieMian01", "ResultPanel"), (Application.loadedLevelName, UIManager.globalCurPanelName));
		Assert.False(Host.Find("enddroppanel").activeSelf);
		Assert.Empty(Tiles());
		Restart();
		BattleScene.Build(2, 1);
		Host.Frame();
		Assert.Contains("saved stars 1:- 2:3 3:0", Host.Show());
		Host.Click("againBtn");
		Assert.Equal(("S_ZhuJieMian01", "ResultPanel"), (Application.loadedLevelName, UIManager.globalCurPanelName));
	}

	// A NormalType pause freezes the countdown, walking, spawning and CDelayDestroy, which counts play time only.
	[Fact]
	public void Pause_stops_moves_spawns_countdown_and_delayed_destroys()
	{
		BattleScene.Build(2, 1);
		G.BoomNum = 1;
		Host.Wait(1.5f);
		Pause(true);
		Host.Wait(3f);
		Assert.Equal("2", Host.Find("timeLabel").GetComponent<UILabel>().text);
		Pause(false);
		Host.Wait(5.5f);
		cCreatureBase e = Assert.Single(G.mEnemies);
		float z = e.transform.position.z;
		Pause(true);
		Host.Wait(5f);
		Assert.Equal(z, e.transform.position.z);
		Assert.Single(G.mEnemies);
		Host.Click("atomBtn");
		Host.Wait(3f);
		Assert.NotNull(Host.Find("death(Clone)"));
		Pause(false);
		Host.Wait(1f);
		Assert.NotNull(Host.Find("death(Clone)"));
		Host.Wait(1f);
		Assert.Null(Host.Find("death(Clone)"));
	}

	// Stars 3/2/1 by life left, saved and added to storedStarNum only when better; an existing next-stage entry is kept.
	[Fact]
	public void Stars_follow_life_left_and_are_saved_only_when_better()
	{
		D.OnSetValue("LevelStar_0_2_1", 2);
		int[] leaks = { 3, 2, 1 }, stars = { 1, 2, 2 };
		for (int i = 0; i < 3; i++)
		{
			Restart();
			Play(leaks[i]);
			Assert.Equal(5 - leaks[i], G.life);
			Assert.Equal((stars[i], stars[i], 2), (D.OnGetIntValue("LevelStar_0_1_1"), G.storedStarNum, D.OnGetIntValue("LevelStar_0_2_1")));
		}
	}

	// A falling end drop is granted and its panel shows instead of the scene change.
	[Fact]
	public void End_drop_shows_its_panel_instead_of_the_scene_change()
	{
		Play(0, 100);
		Assert.True(Host.Find("enddroppanel").activeSelf);
		Assert.Null(Application.loadedLevelName);
		Assert.Equal((1, 3), (G.FreezeNum, D.OnGetIntValue("LevelStar_0_1_1")));
	}

	// At life 0 the stage is lost: no stars, no unlock, no next stage, ResultPanel.
	[Fact]
	public void Lost_stage_saves_nothing_and_opens_result_panel()
	{
		Play(9);
		Assert.False(G.Success());
		Assert.Equal("Level2", G.curLevel.name);
		Assert.False(D.HasKey("LevelStar_0_1_1") || D.HasKey("LevelStar_0_2_1"));
		Assert.Equal((0, "S_ZhuJieMian01", "ResultPanel"), (G.storedStarNum, Application.loadedLevelName, UIManager.globalCurPanelName));
	}

	// Groups spawn in order on their lane tile column with its row tag; the boss at the centre x keeps its lane row.
	[Fact]
	public void Enemies_spawn_in_order_on_their_lane_with_its_row_and_the_boss_at_centre()
	{
		BattleScene.Build(2, 1);
		List<cCreatureBase> seen = new List<cCreatureBase>();
		for (int i = 0; i < 520; i++)
		{
			Host.Frame();
			seen.AddRange(G.mEnemies.Where(x => !seen.Contains(x)));
		}
		Assert.Equal(new[] { "Enemy01", "Enemy02", "Enemy01", "Enemy02", "Missile", "Enemy01", "Boss01" }, seen.Select(x => x.name.Replace("(Clone)", "")));
		Assert.Equal(new[] { "Row1", "Row2", "Row3", "Row4", "Row2", "Row1", "Row1" }, seen.Select(x => x.row));
		foreach (cCreatureBase e in seen.Take(6))
			Assert.InRange(Tiles().First(t => t.GetComponent<cTowerPos>().row == e.row).transform.position.x - e.transform.position.x, -1f, 1f);
		Assert.Equal(0f, seen[6].transform.position.x, 0.1f);
	}

	// A missing card text shows the placeholder; above difficulty 0 no card and the countdown starts at once.
	[Fact]
	public void Intro_card_shows_placeholder_for_missing_text_and_not_above_difficulty_0()
	{
		BattleScene.Build(3, 0);
		Host.Frame();
		Assert.Equal(("ICON_GS_35", "配置有未添项", "配置有未添项"), (Host.Find("image").GetComponent<UISprite>().spriteName, Host.Find("title").GetComponent<UILabel>().text, Host.Find("details").GetComponent<UILabel>().text));
		Restart();
		BattleScene.Build(2, 1);
		Host.Frame();
		Assert.False(Host.Find("pictureshow").activeSelf);
		Assert.True(Host.Find("timeD").activeSelf);
	}

	// A later battle in the same run (new scene, statics kept) has its 20 tiles.
	[Fact]
	public void A_later_stage_in_the_same_run_has_its_tiles()
	{
		BattleScene.Build(2, 1);
		Host.Wait(1.1f);
		Host.Reset();
		BattleScene.Build(3, 1);
		Host.Wait(1.1f);
		Assert.Equal(20, Tiles().Count);
	}
}
