/*
 * Drives the technology menu through the test host: Menu builds the scene, Tap clicks and steps
 * one frame, and the assertions read UI labels, GameManager's storedStarNum and diamond, and the
 * level and bonus values held by GameDataManager. Restart followed by Menu rebuilds the scene
 * while the saved values remain, which the first and last tests depend on. The shown step is the
 * level minus four: level 5 shows (1/5), level 6 shows (2/5) and level 9 shows (5/5).
 */
using UnityEngine;
using Xunit;

public class TechnologyTests : SceneTest
{
	static GameManager M => GameManager.Instance;
	static GameDataManager D => GameDataManager.Instance();
	/// <summary>
	/// Saved returns the values in this order, so {10, 5, 5, 5, 5, 5} means AddedDamage is 10 and
	/// the other five keys are 5.
	/// </summary>
	static readonly string[] Bonus = { "AddedDamage", "cuttedUpdataCost", "AddedAttackSpeed", "AddedLifeValue", "AddedSlowEffect", "CuttedBuildCash" };
	/// <summary>
	/// activeInHierarchy is also false when a parent is inactive, so On reports what is actually
	/// shown.
	/// </summary>
	static bool On(string n) => Host.Find(n).activeInHierarchy;
	static string Text(string n) => Host.Find(n).GetComponent<UILabel>().text;
	static float Alpha(string n) => Host.Find(n).GetComponent<UIWidget>().alpha;
	/// <summary>
	/// The assert fails the test if the click is not taken, and the frame lets the scene react
	/// before anything is read.
	/// </summary>
	static void Tap(string n) { Assert.True(Host.Click(n)); Host.Frame(); }
	static void Menu() { MenuScene.Build(); Host.Frame(); }
	static int[] Saved() => System.Array.ConvertAll(Bonus, D.OnGetIntValue);

	[Fact] // the first visit seeds level 5, 9 stars, no bonuses and shows the guide once
	public void First_visit_seeds_level5_and_9_stars_and_shows_the_guide_once()
	{
		Menu();
		Assert.True(On("kejiGuide"));
		Assert.Equal(new[] { 5, 9 }, new[] { D.OnGetIntValue("CurTechnologyLevel"), D.OnGetIntValue("Star") });
		Assert.Equal(new int[6], Saved());
		Assert.Equal("all properties(1/5)", Text("dangqiankeji"));
		Assert.Equal("9", Text("jinengxing"));
		Restart();
		Menu();
		Assert.False(On("kejiGuide"));
	}

	[Fact] // an upgrade takes the price, sets all six bonuses at level5, saves, plays the effect, then answers again
	public void Upgrade_takes_the_star_price_sets_the_bonus_and_plays_the_effect()
	{
		Menu();
		Tap("riseBtn");
		// A price of 3 takes the 9 stars down to 6, and the level moves from 5 to 6.
		Assert.Equal(new[] { 6, 6 }, new[] { M.storedStarNum, D.OnGetIntValue("CurTechnologyLevel") });
		Assert.Equal(new[] { 5, 5, 5, 5, 5, 5 }, Saved());
		Assert.Equal("全部属性 +5%", Text("tRiseLabel2"));
		Assert.Equal("damage(2/5)", Text("dangqiankeji"));
		// The next price, 5, is what the second accepted upgrade takes: 6 − 5 leaves the 1 star
		// checked at the end.
		Assert.Equal("5", Text("wantedtechnologystar"));
		// Partway through the effect the first rise label is hidden and shuxing's alpha is below
		// zero; a second later the effect sits on frame tisheng_23 and the label has faded back
		// in.
		Host.Wait(0.6f);
		Assert.True(On("tRiseEffect") && Alpha("tRiseLabel1") == 0 && Alpha("shuxing") < 0);
		Host.Wait(1);
		Assert.Equal("tisheng_23", Host.Find("tRiseEffect").GetComponent<UISprite>().spriteName);
		Assert.True(Alpha("tRiseLabel1") > 0);
		// A click while the effect still plays is ignored, so the stars stay at 6.
		Tap("riseBtn");
		Assert.Equal(6, M.storedStarNum);
		Host.Wait(5);
		Assert.False(On("tRiseEffect"));
		Tap("riseBtn");
		Assert.Equal(new[] { 1, 7 }, new[] { M.storedStarNum, D.OnGetIntValue("CurTechnologyLevel") });
		Assert.Equal(new[] { 10, 5, 5, 5, 5, 5 }, Saved());
	}

	[Fact] // through the levels to the top; there a click shows the max-level message and changes nothing
	public void Top_level_shows_the_max_level_message_and_changes_nothing()
	{
		Menu();
		// 28 stars pay exactly for the four upgrades from level 5 to 9 and leave 0.
		M.storedStarNum = 28;
		for (int i = 0; i < 4; i++)
		{
			Tap("riseBtn");
			Host.Wait(6);
		}
		Assert.Equal(new[] { 10, 5, 10, 5, 5, 10 }, Saved());
		Assert.Equal("top(5/5)", Text("dangqiankeji"));
		Tap("riseBtn");
		Host.Wait(1);
		// The message is fully shown one second after the click and has faded out four seconds
		// later.
		Assert.Equal("科技\n已经升到顶级！", Text("weinengshengji"));
		Assert.True(Alpha("weinengshengji") > 0.99f);
		Host.Wait(4);
		Assert.True(Alpha("weinengshengji") < 0.01f);
		Assert.Equal(new[] { 0, 9 }, new[] { M.storedStarNum, D.OnGetIntValue("CurTechnologyLevel") });
		Assert.Equal(new[] { 10, 5, 10, 5, 5, 10 }, Saved());
	}

	[Fact] // too few stars opens the tip; confirm with 20 diamonds buys 10 stars
	public void Too_few_stars_tip_sells_10_stars_for_20_diamonds()
	{
		Menu();
		M.storedStarNum = 2;
		M.diamond = 25;
		Tap("riseBtn");
		// With 25 diamonds the tip shows labelStar rather than labelLack or labelBoom.
		Assert.True(On("tipsPanel") && On("labelStar") && !On("labelLack") && !On("labelBoom"));
		Tap("tipsConfirm");
		// 2 + 10 = 12 stars and 25 − 20 = 5 diamonds; buying stars does not raise the level.
		Assert.Equal(new[] { 12, 5 }, new[] { M.storedStarNum, M.diamond });
		Assert.Equal("12", Text("jinengxing"));
		Assert.Equal(5, D.OnGetIntValue("CurTechnologyLevel"));
		Assert.False(On("tipsPanel"));
	}

	[Fact] // under 20 diamonds: shop, or Pay("003") answered unpaid, or the pay-choice panel; no stars granted
	public void Short_of_diamonds_for_stars_opens_the_shop_or_buys_003_unpaid()
	{
		Menu();
		M.storedStarNum = 2;
		M.diamond = 19;
		Tap("riseBtn");
		Assert.True(On("labelLack"));
		Tap("tipsConfirm");
		Assert.Equal("ShangDian", UIManager.globalCurPanelName);
		// With bIsUseRMB set, confirming leads to a Pay call for item 003 instead of the shop.
		Globals.bIsUseRMB = true;
		Tap("riseBtn");
		Tap("tipsConfirm");
		Assert.Contains("Pay(003,False)", AndroidJavaObject.calls);
		Globals.bIsPayCanChoose = true;
		// Cleared so the final check sees only the call made after the choice panel's payConfirm.
		AndroidJavaObject.calls.Clear();
		Tap("riseBtn");
		Tap("tipsConfirm");
		Assert.True(On("tippaneluseRMBchoose"));
		Tap("payConfirm");
		Assert.Equal(new[] { "Pay(003,False)" }, AndroidJavaObject.calls);
		Assert.Equal(new[] { 2, 19, 5 }, new[] { M.storedStarNum, M.diamond, D.OnGetIntValue("CurTechnologyLevel") });
	}

	[Fact] // a second run starts at the level, stars and bonuses the first left
	public void Second_run_starts_where_the_first_stopped()
	{
		Menu();
		Tap("riseBtn");
		Restart();
		Menu();
		Assert.Equal("damage(2/5)", Text("dangqiankeji"));
		Assert.Equal("6", Text("jinengxing"));
		Assert.Contains("+5%", Text("shuxing"));
		Tap("riseBtn");
		Assert.Equal(new[] { 10, 5, 5, 5, 5, 5 }, Saved());
		Assert.Equal(new[] { 1, 7 }, new[] { M.storedStarNum, D.OnGetIntValue("CurTechnologyLevel") });
	}
}
