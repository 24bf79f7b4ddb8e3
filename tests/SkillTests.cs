using System.Linq;
using UnityEngine;
using Xunit;

public class SkillTests : SceneTest
{
	static GameManager G => GameManager.Instance;
	static bool Tip => Host.Find("buyttip").activeSelf;

	static cCreatureBase Stage2(int n)
	{
		BattleScene.Build(2, 0);
		G.MoneyNum = G.BoomNum = G.FreezeNum = G.WudiNum = n;
		Host.Frame();
		Host.Click("picClose");
		Host.Wait(1.2f);
		Host.Click("slot_tb3");
		Host.Click("brick(Clone)#18");
		return G.mTowers.Single();
	}

	// Money +200, freeze holds enemies, bomb kills and pays, shield blocks the missile's hit.
	[Fact]
	public void Skill_with_items_spends_one_for_its_effect()
	{
		cCreatureBase t = Stage2(1);
		Host.Wait(7);
		var foes = G.mEnemies.ToList();
		Assert.NotEmpty(foes);
		int m = G.mTotalMoney;
		Host.Click("addMoneyBtn");
		Assert.Equal((m + 200, 0), (G.mTotalMoney, G.MoneyNum));
		Host.Click("FreezeBtn");
		float z = foes[0].transform.position.z;
		Host.Wait(1);
		Assert.True(foes.All(e => e.bFrozen) && G.FreezeNum == 0);
		Assert.Equal(z, foes[0].transform.position.z);
		m = G.mTotalMoney;
		int pay = foes.Sum(e => e.enemyData.money);
		Host.Click("atomBtn");
		Assert.Empty(G.mEnemies);
		Assert.Equal(0, G.BoomNum);
		Assert.InRange(G.mTotalMoney - m, pay, pay + 10 * foes.Count);
		Host.Wait(3);
		Host.Click("WudiBtn");
		Assert.True(G.bWudi && G.WudiNum == 0);
		Host.Wait(7);
		Assert.Equal(100f, t.creatureData.curHp);
	}

	// No items: blinking plus sign; the click opens the tip by the balance and pauses; cancel and odd confirm.
	[Fact]
	public void Skill_without_items_blinks_and_opens_the_buy_tip()
	{
		BattleScene.Build(2, 0);
		Host.Wait(1.5f);
		Assert.True(Host.Find("plusa").activeSelf);
		Assert.True(Host.Find("addMoneyBtn").GetComponent<cAddMoneyBtn>().AddMonBG.GetComponent<UISprite>().color.a < 1f);
		Host.Click("addMoneyBtn");
		Assert.Equal((2, 0f, true), (G.whichSkillWindowToShow, Time.timeScale, Tip));
		Host.Click("buyCancel");
		Assert.Equal((1f, false), (Time.timeScale, Tip));
		G.diamond = 25;
		Host.Click("addMoneyBtn");
		Assert.Equal((1, 0f), (G.whichSkillWindowToShow, Time.timeScale));
		Host.Click("buyConfirm");
		Assert.Equal((5, 10, 1f, false), (G.diamond, G.MoneyNum, Time.timeScale, Tip));
		Host.Wait(0.1f);
		Assert.False(Host.Find("plusa").activeSelf);
	}

	// viewPoint toggles the time scale between 1 and 2.
	[Fact]
	public void Speed_up_toggles_normal_and_double_speed()
	{
		BattleScene.Build(2, 0);
		Host.Wait(1.2f);
		Host.Click("viewPoint");
		Assert.Equal(2f, Time.timeScale);
		Host.Click("viewPoint");
		Assert.Equal(1f, Time.timeScale);
	}

	// Diamonds and item counts bought and spent are there in the next run.
	[Fact]
	public void Holdings_are_there_again_in_the_next_run()
	{
		BattleScene.Build(2, 0);
		Host.Wait(1.2f);
		G.diamond = 120;
		G.FreezeNum = 3;
		Host.Click("atomBtn");
		Host.Click("buyConfirm");
		Host.Click("FreezeBtn");
		Restart();
		BattleScene.Build(2, 0);
		Host.Frame();
		Assert.Equal((20, 10, 2), (G.diamond, G.BoomNum, G.FreezeNum));
	}

	// Case by price (20, bomb 100); even confirm opens the shop or pays through the SDK: unpaid grants nothing
	// and time runs again, the test's own paid answer grants the 10 items.
	[Fact]
	public void Buy_tip_case_follows_the_price_and_even_cases_grant_nothing()
	{
		BattleScene.Build(2, 0);
		Host.Wait(1.2f);
		G.diamond = 20;
		string[] b = { "addMoneyBtn", "WudiBtn", "FreezeBtn", "atomBtn" };
		for (int i = 0; i < 4; i++)
		{
			Host.Click(b[i]);
			Assert.Equal(i < 3 ? 2 * i + 1 : 8, G.whichSkillWindowToShow);
			Host.Click("buyCancel");
		}
		G.diamond = 19;
		Host.Click("addMoneyBtn");
		Host.Click("buyConfirm");
		Assert.True(Host.Find("buydiamondpanel").activeSelf);
		Globals.bIsUseRMB = true;
		Host.Click("WudiBtn");
		Host.Click("buyConfirm");
		Assert.Contains("Pay(001,False)", AndroidJavaObject.calls);
		Assert.Equal((19, 0, 0, 1f), (G.diamond, G.MoneyNum, G.WudiNum, Time.timeScale));
		GameObject.Find("Globals").SendMessage("OnPayResult", "paid");
		Assert.Equal((19, 0, 10), (G.diamond, G.MoneyNum, G.WudiNum));
	}

	// Freeze and shield: a second click while running does nothing; both end by themselves; the missile hits after.
	[Fact]
	public void Freeze_and_shield_run_out_and_block_repeats_meanwhile()
	{
		cCreatureBase t = Stage2(2);
		Host.Click("WudiBtn");
		Host.Click("WudiBtn");
		Assert.Equal(1, G.WudiNum);
		Host.Wait(10.2f);
		Assert.False(G.bWudi);
		Host.Wait(2.6f);
		var es = G.mEnemies.ToList();
		Host.Click("FreezeBtn");
		Host.Click("FreezeBtn");
		Assert.Equal((1, false), (G.FreezeNum, Tip));
		var z0 = es.Select(e => e.transform.position.z).ToList();
		Host.Wait(1);
		var z1 = es.Select(e => e.transform.position.z).ToList();
		Host.Wait(4.2f);
		Assert.DoesNotContain(es, e => e.bFrozen);
		Host.Click("FreezeBtn");
		Assert.Equal(0, G.FreezeNum);
		Host.Wait(11);
		Assert.Equal(40f, t.creatureData.curHp);
		Assert.Equal(z0, z1);
	}
}
