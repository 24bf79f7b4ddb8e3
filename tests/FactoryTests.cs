using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class FactoryTests : SceneTest
{
	static GameManager M => GameManager.Instance;
	static GameDataManager D => GameDataManager.Instance();
	static readonly string[] K = { "Boom", "Freeze", "Wudi" };
	static bool On(string n) => Host.Find(n).activeInHierarchy;
	static bool Ready(string k) => Host.Find("add" + k + "Btn").GetComponentsInChildren<UISprite>().Any(s => s.name == "lqSprite");
	static string Text(string n) => Host.Find(n).GetComponent<UILabel>().text;
	static void Tap(string n) { Assert.True(Host.Click(n)); Host.Wait(0.07f); }
	static void Menu() { MenuScene.Build(); Host.Wait(0.07f); }
	static void Unlock(string k) { M.diamond += 50; Tap(k.ToLower() + "LockBtn"); Tap("tipsConfirm"); }
	static void Ago(string k, double h) { D.OnSetValue("DataKey_" + k + "StartTime", DateTime.Now.AddHours(-h).ToFileTime()); Host.Frame(); }

	[Fact] // a ready factory grants one item, shows the reward and starts the 8-hour wait
	public void Factory_grants_one_item_and_starts_the_8_hour_wait()
	{
		Menu();
		Unlock("Freeze");
		Tap("addFreezeBtn");
		Assert.Equal(1, M.FreezeNum);
		Assert.True(On("tipKejilingqu") && !Ready("Freeze"));
		Assert.Equal("冷却中8小时", Text("freezeFactoryLabel"));
	}

	[Fact] // the pass hint slides in after a lock click only in the Dikang build; nothing grants a pass
	public void Pass_hint_slides_in_only_in_the_Dikang_build()
	{
		Menu();
		Transform b = Host.Find("baoyue").transform;
		Tap("wudiLockBtn");
		Host.Wait(1);
		Assert.Equal(171f, b.localPosition.y);
		Tap("tipsCancel");
		Globals.bIsDikangVer = true;
		M.storedStarNum = 0;
		Tap("riseBtn");
		Host.Wait(1);
		Assert.Equal(171f, b.localPosition.y);
		Tap("tipsCancel");
		Tap("boomLockBtn");
		Assert.InRange(b.localPosition.y, 1f, 170f);
		Host.Wait(1);
		Assert.True(b.localPosition.y < 0 && b.GetComponent<UIPanel>().alpha >= 1);
		foreach (GameManager.EBaoyueType t in Enum.GetValues(typeof(GameManager.EBaoyueType)))
			Assert.Equal(0, M.OnCheckBaoyueLastSecond(t));
	}

	[Fact] // unlock, start time and count are there in the next run
	public void Unlocks_start_times_and_counts_stay_for_the_next_run()
	{
		Menu();
		Unlock("Boom");
		Tap("addBoomBtn");
		Ago("Boom", 3.01);
		Restart();
		Menu();
		Assert.True(On("addBoomBtn") && !On("boomLockBtn") && On("freezeLockBtn"));
		Assert.Equal(1, M.BoomNum);
		Assert.Equal("冷却中5小时", Text("boomFactoryLabel"));
	}

	[Fact] // each lock button shows its own offer and confirm unlocks its own factory only
	public void Each_lock_button_routes_confirm_to_its_own_factory()
	{
		Menu();
		M.diamond = 150;
		string[] track = { "88", "87", "86" };
		for (int i = 0; i < 3; i++)
		{
			Tap(K[i].ToLower() + "LockBtn");
			for (int j = 0; j < 3; j++)
				Assert.Equal(i == j, On("label" + K[j]));
			Tap("tipsConfirm");
			for (int j = 0; j < 3; j++)
				Assert.Equal(j <= i, On("add" + K[j] + "Btn") && Ready(K[j]));
			Assert.Contains("EventTrack(" + track[i] + ",1)", AndroidJavaObject.calls);
		}
		Assert.Equal(0, M.diamond);
	}

	[Fact] // under 50 diamonds: shop, or in a real-money build Pay("005") answered unpaid, or the pay-choice panel
	public void Short_of_diamonds_opens_the_shop_or_an_unpaid_purchase_unlocks_nothing()
	{
		Menu();
		M.diamond = 49;
		Tap("wudiLockBtn");
		Assert.True(On("labelLack"));
		Tap("tipsConfirm");
		Assert.Equal("ShangDian", UIManager.globalCurPanelName);
		Globals.bIsUseRMB = true;
		Tap("boomLockBtn");
		Assert.Contains("Pay(005,False)", AndroidJavaObject.calls);
		Globals.bIsShowDialogBox = Globals.bIsPayCanChoose = true;
		Tap("freezeLockBtn");
		Assert.True(On("labelUseRMB") && !On("labelFreeze"));
		Tap("tipsConfirm");
		Assert.True(On("tippaneluseRMBchoose"));
		AndroidJavaObject.calls.Clear();
		Tap("payConfirm");
		Assert.Equal(new[] { "Pay(005,False)" }, AndroidJavaObject.calls);
		Host.Wait(1);
		Assert.Equal(49, M.diamond);
		Assert.True(On("boomLockBtn") && On("freezeLockBtn") && On("wudiLockBtn") && !On("tippaneluseRMBchoose"));
	}

	[Fact] // a paid result unlocks the factory whichuseRMB names, without diamonds
	public void Paid_result_unlocks_the_factory_whichuseRMB_names()
	{
		Menu();
		Globals.bIsUseRMB = true;
		for (int i = 2; i >= 0; i--)
		{
			Tap(K[i].ToLower() + "LockBtn");
			GameObject.Find("Globals").SendMessage("OnPayResult", "paid");
			Host.Wait(0.07f);
			for (int j = 0; j < 3; j++)
				Assert.Equal(j >= i, On("add" + K[j] + "Btn") && Ready(K[j]));
		}
		Assert.Equal(0, M.diamond);
	}

	[Fact] // the wait label counts hours, then minutes, then seconds; after 8 hours an item is ready again
	public void Countdown_shows_hours_minutes_seconds_then_item_is_ready_again()
	{
		Menu();
		foreach (string k in K)
		{
			Unlock(k);
			Tap("add" + k + "Btn");
			string l = k.ToLower() + "FactoryLabel";
			Ago(k, 2.51);
			Assert.Equal("冷却中6小时", Text(l));
			Ago(k, 7.5);
			Assert.Equal("冷却中30分钟", Text(l));
			Ago(k, 7 + 59.5 / 60);
			Assert.Equal("冷却中30秒", Text(l));
			Ago(k, 8);
			Assert.True(Ready(k));
			Tap("add" + k + "Btn");
		}
		Assert.Equal(new[] { 2, 2, 2 }, new[] { M.BoomNum, M.FreezeNum, M.WudiNum });
	}

	[Fact] // while waiting, a refill costs 10 (bomb) or 2 (freeze, shield) diamonds, or opens the shop when short
	public void Instant_refill_costs_10_or_2_diamonds_or_opens_the_shop()
	{
		Menu();
		foreach (string k in K)
		{
			Unlock(k);
			Tap("add" + k + "Btn");
		}
		M.diamond = 9;
		Tap("addBoomBtn");
		Assert.True(On("buylqLabel") && On("lackLabel"));
		Tap("tipsConfirm");
		Assert.True(M.diamond == 9 && !Ready("Boom") && UIManager.globalCurPanelName == "ShangDian");
		Tap("addFreezeBtn");
		Tap("tipsConfirm");
		Assert.True(M.diamond == 7 && Ready("Freeze"));
		M.diamond = 11;
		Tap("addBoomBtn");
		Assert.False(On("lackLabel"));
		Tap("tipsConfirm");
		Assert.True(M.diamond == 1 && Ready("Boom"));
		Tap("addWudiBtn");
		Tap("tipsConfirm");
		Assert.True(M.diamond == 1 && !Ready("Wudi"));
		M.diamond = 2;
		Tap("addWudiBtn");
		Tap("tipsConfirm");
		Assert.True(M.diamond == 0 && Ready("Wudi"));
	}
}
