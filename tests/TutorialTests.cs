/*
 * Runs the guided first battle (stage 1, difficulty 0) and checks that only the hinted control
 * answers a click, reading progress from D, the sprite name of the guide panel's spriteD. Guide
 * plays the whole guided sequence and is shared by two tests; the other tests cover skipping and
 * the stages or difficulties that have no guide.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests : SceneTest
{
	static GameManager G => GameManager.Instance;
	static cMainController Mc => Object.FindObjectOfType<cMainController>();
	static string D => Mc.ydPanel.GetComponent<YDPanel>().spriteD.GetComponent<UISprite>().spriteName;
	/// <summary>
	/// Host.Show() must contain this text once no guide is holding the controls.
	/// </summary>
	const string All = "answers: slot_tb1 slot_tb2 slot_tb3 slot_tb4 viewPoint addMoneyBtn atomBtn FreezeBtn WudiBtn againBtn";


	static void C(params string[] names)
	{
		foreach (string n in names)
		{
			Assert.True(Host.Click(n), n);
			Host.Wait(0.1f);
		}
	}

	static void Guide()
	{
		BattleScene.Build(1, 0);
		Host.Frame();
		// Before the guide begins, each of these controls refuses clicks.
		foreach (string n in new[] { "slot_tb2", "viewPoint", "addMoneyBtn", "WudiBtn", "FreezeBtn", "atomBtn", "againBtn" })
			Assert.False(Host.Click(n), n);
		Host.Wait(1.2f);
		C("slot_tb1");
		Assert.Equal("2-1-2", D);
		Assert.NotNull(Host.Find("coor2(Clone)"));
		// Tile 15 is not the hinted tile, so no tower is built there; tile 16 is.
		Host.Click("brick(Clone)#15");
		Assert.Empty(G.mTowers);
		C("brick(Clone)#16", "Tower01-1(Clone)");
		Assert.Equal("4-1-2", D);
		C("UpBtn");
		Assert.Equal("5-1-2", D);
		// Three viewPoint clicks keep the step at 5-1-2 while addMoneyBtn still refuses, and the
		// fourth click moves to 5-1-3.
		C("viewPoint", "viewPoint", "viewPoint");
		Assert.Equal("5-1-2", D);
		Assert.False(Host.Click("addMoneyBtn"));
		C("viewPoint");
		Assert.Equal("5-1-3", D);
		int m = G.mTotalMoney;
		C("addMoneyBtn", "addMoneyBtn");
		// The gold does not arrive at once; the 200 is added about a second later.
		Assert.Equal(("1-1-2", m), (D, G.mTotalMoney));
		Host.Wait(1.1f);
		Assert.Equal(m + 200, G.mTotalMoney);
		foreach (int k in new[] { 11, 10, 13 })
		{
			C("slot_tb1");
			Assert.Equal("2-1-2", D);
			C("brick(Clone)#" + k);
		}
		// Three more slot-1 towers on tiles 11, 10 and 13 make four and reach step 5-1-4.
		Assert.Equal((4, "5-1-4"), (G.mTowers.Count, D));
		C("WudiBtn");
		Assert.Equal("5-1-5", D);
		C("FreezeBtn");
		Assert.Equal("5-1-6", D);
		C("atomBtn");
		// After atomBtn the hand hides at once, and the panel closes 1.5 s later.
		Assert.False(Mc.ydPanel.GetComponent<YDPanel>().hand.activeSelf);
		Host.Wait(1.5f);
		Assert.False(Mc.ydPanel.activeSelf);
	}

	// A guided run of battle 1 that follows the hand through every step, then wins.
	[Fact]
	public void Guided_run_follows_every_step_and_the_stage_plays_on()
	{
		Guide();
		Host.Wait(20);
		Assert.True(cMainController.bGameEnded && G.Success());
	}

	// After the guided run the tutorial is over: a skill with an item left acts.
	[Fact]
	public void Skills_act_after_the_guided_run()
	{
		Guide();
		G.MoneyNum = 1;
		int m = G.mTotalMoney;
		C("addMoneyBtn");
		// Outside the guide the item is spent and the 200 gold arrives immediately.
		Assert.Equal((m + 200, 0), (G.mTotalMoney, G.MoneyNum));
	}

	// Skip hides the hints; once the tips rise past y 1.5 all controls and tiles answer and enemies come.
	[Fact]
	public void Skip_cancels_the_tutorial_once_the_tips_rise()
	{
		BattleScene.Build(1, 0);
		Host.Wait(1.2f);
		C("picClose", "skipB");
		YDPanel yd = Mc.ydPanel.GetComponent<YDPanel>();
		Assert.False(yd.hand.activeSelf);
		// Skip hides the hand, but the panel and isYDING stay until the tips rise.
		Assert.True(Mc.ydPanel.activeSelf && Mc.isYDING);
		Host.Wait(1.5f);
		Assert.False(Mc.ydPanel.activeSelf || Mc.isYDING);
		Assert.Contains(All, Host.Show());
		Assert.All(Object.FindObjectsOfType<cTowerPos>(), p => Assert.True(p.canSet));
		Host.Wait(8);
		Assert.NotEmpty(G.mEnemies);
	}

	// Stage 2 (intro card) and difficulty 1 on stage 1 start normally with no tutorial.
	[Fact]
	public void Other_stages_and_difficulties_have_no_tutorial()
	{
		foreach ((int s, int d) in new[] { (2, 0), (1, 1) })
		{
			Restart();
			BattleScene.Build(s, d);
			Host.Wait(1.2f);
			Assert.False(Mc.isYDING || Mc.ydPanel.activeSelf);
			// Only difficulty 0, here on stage 2, shows the intro card, which picClose shuts
			// before the wait for enemies.
			Assert.Equal(d == 0, Mc.pictureshow.activeSelf);
			Assert.Contains(All, Host.Show());
			if (d == 0)
				C("picClose");
			Host.Wait(8);
			Assert.NotEmpty(G.mEnemies);
		}
	}
}
