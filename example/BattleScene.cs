// The battle scene as the level-select screen would open it: prefabs, the three stages, the UI with
// the names the scripts look up, and cMainController with every inspector field wired.
using System.Collections.Generic;
using UnityEngine;

public static class BattleScene
{
	/// <summary>
	/// Precondition: stage is 1..3, because it indexes levels[stage - 1] when curLevel is set, and
	/// any other value throws IndexOutOfRangeException. Program only calls it for 1..3. Difficulty
	/// is stored unchecked.
	/// </summary>
	public static void Build(int stage, int difficulty)
	{
		// The returned SDKAgent is kept for the two buy tip buttons built below.
		SDKAgent sdk = Make.Globals();
		// The returned UICamera is the one handed to mc.uiCamera. The game camera renders layer 0
		// and the UI camera layer 5, so prefabs and stage objects use layer 0 and UI objects the
		// default layer 5.
		UICamera uiCamera = Make.Cameras();

		// ---- prefabs
		GameObject brick = Make.Prefab("brick");
		// Each tile gets cTowerPos with an inactive "marker" child on layer 0. At run time tiles
		// appear as clones named brick(Clone), which is the name Host looks for.
		brick.AddComponent<cTowerPos>().marker = Make.Obj("marker", brick, false, 0);
		// Without this collider a tile would not answer UICamera.Click and would be missing from
		// Host's "answers" line.
		brick.AddComponent<BoxCollider>();
		GameObject coor2 = Make.Prefab("coor2");

		// Each chain is built innermost first, so every level's SoldierData.levelUpTarget is the
		// next level, and the top level gets null with a level-up cost of 0. For t1, building
		// costs 100, upgrading to Tower01-2 costs 100 and selling gives 50. Tower01-2 upgrades for
		// 150 and is the one level of its chain marked isPreGold.
		GameObject t1 = Tower("Tower01-1", 1, false, 100, 100, 50, 20f, true,
			Tower("Tower01-2", 1, true, 100, 150, 100, 30f, true,
			Tower("Tower01-4", 1, false, 100, 0, 175, 50f, true, null)));
		GameObject t2 = Tower("Tower05-1", 2, false, 100, 100, 50, 20f, true,
			Tower("Tower05-2", 2, true, 100, 150, 100, 30f, true,
			Tower("Tower05-4", 2, false, 100, 0, 175, 50f, true, null)));
		// Types 3 and 4 have two levels and pass air false, so only the t1 and t2 chains set
		// attackAir and can target the air-borne Missile.
		GameObject t3 = Tower("Tower06-1", 3, false, 100, 100, 50, 20f, false,
			Tower("Tower06-2", 3, false, 100, 0, 100, 30f, false, null));
		GameObject t4 = Tower("Tower11-1", 4, false, 100, 100, 50, 20f, false,
			Tower("Tower11-2", 4, false, 100, 0, 100, 30f, false, null));

		// One death effect prefab is shared by every enemy as its deathParticle.
		GameObject death = Make.Prefab("death");
		death.AddComponent<CDelayDestroy>();
		GameObject boom = Make.Prefab("Boom");
		boom.AddComponent<ddBoom>();
		boom.AddComponent<CDelayDestroy>();
		GameObject upPS = Make.Prefab("upPS");
		upPS.AddComponent<CDelayDestroy>();
		// Layer 5 puts the drop icon under the UI camera. It serves Enemy01's drop and each
		// stage's levelDrops entry, while the end-of-stage drop gets no icon.
		GameObject dropIcon = Make.Prefab("dropIcon", 5);
		dropIcon.AddComponent<unitDrop>();
		dropIcon.AddComponent<UISprite>().spriteName = "icon_drop";
		dropIcon.AddComponent<CDelayDestroy>();

		// The argument order is hp, damage, attack distance, speed, seconds between attacks,
		// money, boss flag and air flag. Enemy01 has 60 hp, hits for 10 at range 1 once a second,
		// moves at 3 and is worth 20.
		GameObject e1 = Enemy<cEnemyBase>("Enemy01", 60f, 10f, 1f, 3f, 1f, 20, false, false, death);
		// The drop is a child of the Enemy01 prefab itself: a Money drop of 10 with probability
		// 10. Enemy02 gets no drop.
		e1.GetComponent<EnemyData>().drop = Drop(e1, "drop", DropData.EDropType.Money, 10, 10, dropIcon);
		GameObject e2 = Enemy<cEnemyBase>("Enemy02", 40f, 5f, 1f, 4.5f, 1f, 15, false, false, death);
		// Missile is the only enemy with isAir set, and the only one that attacks every 0.2 s.
		GameObject missile = Enemy<daoDanEnemy>("Missile", 30f, 60f, 2f, 4f, 0.2f, 30, false, true, death);
		missile.GetComponent<daoDanEnemy>().jsBoom = boom;
		GameObject boss = Enemy<cBossBase>("Boss01", 200f, 5f, 1f, 2f, 1f, 100, true, false, death);
		GameObject boss2 = Enemy<CBossTwoLine>("BossTwoLine", 600f, 20f, 1f, 2f, 1f, 150, true, false, death);

		// ---- the three stages (scene objects, as the level-select scene leaves them)
		GameObject[] levels = new GameObject[3];
		// The stages are active scene objects on layer 0, not prefabs. Host.StageStars finds them
		// by the names Level1..Level3.
		for (int i = 0; i < 3; i++)
		{
			GameObject go = Make.Obj("Level" + (i + 1), null, true, 0);
			LevelData ld = go.AddComponent<LevelData>();
			ld.levelIndex = i;
			ld.mainLevelIndex = 0;
			ld.levelName = "1-" + (i + 1);
			ld.originalMoney = 300;
			// Stage 1 gives 10 lives and stages 2 and 3 give 5. Every stage starts with 300 money.
			ld.levelLife = i == 0 ? 10 : 5;
			// A stage's card data sits on a child named pictureshow1..3, which is a different
			// object from the single "pictureshow" card panel built further down.
			PictureShowData pic = Make.Obj("pictureshow" + (i + 1), go, true, 0).AddComponent<PictureShowData>();
			pic.pictureName = "card_enemy0" + (i + 1);
			pic.detailtitle = i == 2 ? "" : "New enemy " + (i + 1);
			pic.details = "What stage " + (i + 1) + " brings.";
			ld.pictureshow = pic.gameObject;
			// Both drops are children of the stage object. levelDrops gets one MoneyNum entry (1
			// item, probability 30). levelEndDrops is a single FreezeNum drop (1 item, probability
			// 50, no icon).
			ld.levelDrops.Add(Drop(go, "levelDrop", DropData.EDropType.MoneyNum, 1, 30, dropIcon));
			ld.levelEndDrops = Drop(go, "endDrop", DropData.EDropType.FreezeNum, 1, 50, null);
			levels[i] = go;
		}
		// This links Level1 to Level2 and Level2 to Level3. Level3's nextLevel is left unset.
		for (int i = 0; i < 2; i++)
			levels[i].GetComponent<LevelData>().nextLevel = levels[i + 1];
		// Group reads its pairs as (prefab, lane). GroupS1 sends Enemy01 on lane 3, then lane 0,
		// then lane 3 again, with interval 4.
		levels[0].GetComponent<LevelData>().enemyGroups.Add(Group("GroupS1", 4f, e1, 3, e1, 0, e1, 3));
		levels[1].GetComponent<LevelData>().enemyGroups.AddRange(new[] {
			Group("GroupS2A", 2.5f, e1, 0, e2, 1, e1, 2, e2, 3),
			Group("GroupS2B", 3f, missile, 1, e1, 0),
			Group("GroupS2C", 2f, boss, 0) });
		levels[2].GetComponent<LevelData>().enemyGroups.Add(Group("GroupS3", 3f, boss2, 1, e1, 2));
		// mFirstLevel is Level1 whatever stage is asked for, while curLevel is the chosen stage;
		// for example, stage 2 gives levels[1], "Level2".
		GameManager.Instance.mFirstLevel = levels[0];
		GameManager.Instance.curLevel = levels[stage - 1];
		// Host.StageStars reads this value back to form the saved-star keys.
		MainLevelSelect.sCurMainLevelDiff = difficulty;

		// ---- UI: the three roots the tutorial switches, then the separate panels
		GameObject controller = Make.Obj("MainController", null, true, 0);
		// The controller's fields are all assigned at the end of Build, which returns before
		// Program runs the first frame.
		cMainController mc = controller.AddComponent<cMainController>();
		GameObject gameUI = Make.Obj("GameUI");
		GameObject[] towers = { t1, t2, t3, t4 };
		GameObject slot1 = null;
		for (int i = 0; i < 4; i++)
		{
			// The slots slot_tb1..slot_tb4 each start one tower chain at its first level, in the
			// order t1..t4. Each has a selectSprite child that starts hidden.
			GameObject slot = Make.Button("slot_tb" + (i + 1), gameUI);
			cTowerButton tb = slot.AddComponent<cTowerButton>();
			tb.towerPre = towers[i];
			tb.gameController = mc;
			tb.selectSprite = Make.Sprite("selectSprite", slot, "select", false).gameObject;
			if (i == 0)
				slot1 = slot;
		}
		GameObject setUI = Make.Obj("SetUI");
		GameObject viewPoint = Make.Button("viewPoint", setUI);
		viewPoint.AddComponent<cSpeedUpBtn>();

		// The buy tip comes before the skill buttons that open it.
		GameObject buyttip = Make.Obj("buyttip", null, false);
		UILabel label2tip = Make.Label("label2tip", buyttip, "Buy 10 for diamonds?");
		GameObject checkbox = Make.Obj("checkbox", buyttip);
		GameObject buydiamondpanel = Make.Obj("buydiamondpanel", null, false);
		Make.Label("buydiamondText", buydiamondpanel, "Diamond shop");
		// Closing the diamond shop also sets Time.timeScale back to 1.
		Make.Button("buydiamondClose", buydiamondpanel).AddComponent<CCommonBtn>().Click = delegate
		{
			buydiamondpanel.SetActive(false);
			Time.timeScale = 1f;
		};
		GameObject payPanel = Make.Obj("tippaneluseRMBchoose", null, false);
		GameObject payConfirm = Make.Button("payConfirm", payPanel);
		GameObject payCancel = Make.Button("payCancel", payPanel);
		// With k = 1 this builds buyConfirm with confirmOrCancel 1, and with k = 2 it builds
		// buyCancel with 2. Both get the same tip, shop, checkbox, pay panel and SDK references.
		for (int k = 1; k <= 2; k++)
		{
			BuyTipConfirmOrCancel b = Make.Button(k == 1 ? "buyConfirm" : "buyCancel", buyttip).AddComponent<BuyTipConfirmOrCancel>();
			b.confirmOrCancel = k;
			b.buyttip = buyttip;
			b.buydiamondpanel = buydiamondpanel;
			b.checkbox = checkbox;
			b.confirmUseRMBchoose = payConfirm;
			b.cancelUseRMBchoose = payCancel;
			b.tippaneluseRMBchoose = payPanel;
			b.sdkAgent = sdk;
		}

		GameObject anchorBR = Make.Obj("AnchorBR");
		// Each skill button gets a BG sprite child, the controller and the shared buy tip.
		cAddMoneyBtn money = Make.Button("addMoneyBtn", anchorBR).AddComponent<cAddMoneyBtn>();
		money.AddMonBG = Make.Sprite("BG", money.gameObject, "skill_money").gameObject;
		money.gameController = mc;
		money.buyttip = buyttip;
		cAtomBtn atom = Make.Button("atomBtn", anchorBR).AddComponent<cAtomBtn>();
		atom.AtomBG = Make.Sprite("BG", atom.gameObject, "skill_atom").gameObject;
		atom.gameController = mc;
		atom.buyttip = buyttip;
		cFreezrBtn freeze = Make.Button("FreezeBtn", anchorBR).AddComponent<cFreezrBtn>();
		freeze.FrezBG = Make.Sprite("BG", freeze.gameObject, "skill_freeze").gameObject;
		freeze.gameController = mc;
		freeze.buyttip = buyttip;
		cWudiBtn wudi = Make.Button("WudiBtn", anchorBR).AddComponent<cWudiBtn>();
		wudi.WudiBG = Make.Sprite("BG", wudi.gameObject, "skill_wudi").gameObject;
		wudi.gameController = mc;
		wudi.buyttip = buyttip;
		TweenBtn tween = Make.Obj("skillBlink", anchorBR).AddComponent<TweenBtn>();
		tween.AddMoneyBtn = money.gameObject;
		tween.AtomBtn = atom.gameObject;
		tween.FreezeBtn = freeze.gameObject;
		tween.WudiBtn = wudi.gameObject;
		tween.plusa = Make.Sprite("plusa", anchorBR, "plus").gameObject;
		tween.plusb = Make.Sprite("plusb", anchorBR, "plus").gameObject;
		tween.plusc = Make.Sprite("plusc", anchorBR, "plus").gameObject;
		tween.plusd = Make.Sprite("plusd", anchorBR, "plus").gameObject;
		Make.Button("againBtn", anchorBR).AddComponent<againBtn>();

		GameObject ulHUD = Make.Obj("ulHUD", null, false);
		UpLevelHUD hud = ulHUD.AddComponent<UpLevelHUD>();
		hud.gameController = mc;
		hud.upPS = upPS;
		GameObject upB = Make.Button("UpBtn", ulHUD);
		UpBtn up = upB.AddComponent<UpBtn>();
		// upB carries no UISprite of its own, so Host's show view reads this child's sprite name
		// through GetComponentInChildren.
		Make.Sprite("upSprite", upB, "updateBtna");
		up.upMLabel = Make.Label("upMLabel", upB);
		up.buyttip = buyttip;
		up.label2tip = label2tip;
		GameObject sellB = Make.Button("SellBtn", ulHUD);
		sellB.AddComponent<SellBtn>().sellMLabel = Make.Label("sellMLabel", sellB);
		Make.Button("UpCloseBtn", ulHUD).AddComponent<UpCloseBtn>();

		GameObject enddrop = Make.Obj("enddroppanel", null, false);
		Make.Label("enddropText", enddrop, "Stage drop!");
		// The card panel and its image, title and details are handed to the controller separately.
		// picClose gets the same panel as its pictureshow field.
		GameObject card = Make.Obj("pictureshow", null, false);
		UISprite cardImage = Make.Sprite("image", card);
		UILabel cardTitle = Make.Label("title", card);
		UILabel cardDetails = Make.Label("details", card);
		PictureShowButton picBtn = Make.Button("picClose", card).AddComponent<PictureShowButton>();
		picBtn.pictureshow = card;
		GameObject timeD = Make.Obj("timeD", null, false);
		timeDown td = timeD.AddComponent<timeDown>();
		td.label = Make.Label("timeLabel", timeD);

		// The tutorial panel starts hidden. The hand's TweenPosition ping-pongs, and tips starts
		// at (-1.05, 0.31, 0) with its own TweenPosition disabled. Host prints the tips y and the
		// hand's from and to values.
		GameObject ydPanel = Make.Obj("ydPanel", null, false);
		YDPanel yd = ydPanel.AddComponent<YDPanel>();
		yd.hand = Make.Sprite("hand", ydPanel, "hand").gameObject;
		TweenPosition handTween = yd.hand.AddComponent<TweenPosition>();
		handTween.style = UITweener.Style.PingPong;
		yd.tips = Make.Obj("tips", ydPanel);
		yd.tips.transform.localPosition = new Vector3(-1.05f, 0.31f, 0f);
		yd.tips.AddComponent<TweenPosition>().enabled = false;
		yd.spriteU = Make.Sprite("spriteU", yd.tips, "0-1-1").gameObject;
		yd.spriteD = Make.Sprite("spriteD", yd.tips, "0-1-2").gameObject;
		GameObject skipB = Make.Button("skipB", ydPanel);

		// The "+200" label starts fully transparent, and its TweenAlpha (1 to 0, ping-pong, 0.5 s)
		// is disabled. Host prints the label's alpha while it is below 0.995.
		GameObject tMoney = Make.Obj("t_money");
		UILabel tMoneyLabel = tMoney.AddComponent<UILabel>();
		tMoneyLabel.text = "+200";
		tMoneyLabel.alpha = 0f;
		TweenAlpha ta = tMoney.AddComponent<TweenAlpha>();
		ta.from = 1f;
		ta.to = 0f;
		ta.style = UITweener.Style.PingPong;
		ta.duration = 0.5f;
		ta.enabled = false;
		GameObject propB = Make.Obj("propB");

		// ---- cMainController's inspector
		mc.ulHUD = ulHUD;
		mc.propB = propB;
		mc.upB = upB;
		mc.t_money = tMoney;
		mc.brickPre = brick;
		mc.uiCamera = uiCamera;
		mc.GameUI = gameUI;
		mc.SetUI = setUI;
		mc.AnchorBR = anchorBR;
		mc.enddroppanel = enddrop;
		mc.pictureshow = card;
		mc.pictureshowImage = cardImage;
		mc.pictureshowLabelDetails = cardDetails;
		mc.pictureshowLabelTitle = cardTitle;
		mc.ydPanel = ydPanel;
		mc.slot1Btn = slot1;
		mc.skipB = skipB;
		mc.coor2 = coor2;
		mc.timeD = timeD;
		mc.viewPoint = viewPoint;
		mc.AddMoneybtn = money.gameObject;
		mc.WudiBtn = wudi.gameObject;
		mc.FreezeBtn = freeze.gameObject;
		mc.AtomBtn = atom.gameObject;
		mc.picBtn = picBtn;
	}

	/// <summary>A tower level prefab; goldIndex is its type's slot in UpBtn's gold-tower list, from 1.</summary>
	static GameObject Tower(string name, int goldIndex, bool isPreGold, int build, int levelUp, int sell, float damage, bool air, GameObject next)
	{
		GameObject go = Make.Prefab(name);
		GameObject fp = Make.Obj("firePoint", go, true, 0);
		fp.transform.localPosition = new Vector3(0f, 1f, 0f);
		cTowerBase t = go.AddComponent<cTowerBase>();
		t.goldIndex = goldIndex;
		t.isPreGold = isPreGold;
		t.firePoints.Add(fp.transform);
		// Every level attacks once a second at range 3 with 100 hp. Only damage, costs and air
		// targeting differ between levels.
		t.attackSepTime = 1f;
		CreatureData cd = go.AddComponent<CreatureData>();
		cd.attackLand = true;
		cd.attackAir = air;
		cd.attackDistance = 3f;
		cd.damage = damage;
		cd.curHp = 100f;
		SoldierData sd = go.AddComponent<SoldierData>();
		sd.buildCost = build;
		sd.levelUpCost = levelUp;
		sd.sellPrice = sell;
		sd.levelUpTarget = next;
		go.AddComponent<BoxCollider>();
		return go;
	}

	/// <summary>
	/// T must derive from cCreatureBase, because firePoints, speed, attackSepTime and deathParticle
	/// are set through T.
	/// </summary>
	static GameObject Enemy<T>(string name, float hp, float damage, float distance, float speed, float sep, int money, bool boss, bool air, GameObject death) where T : cCreatureBase
	{
		GameObject go = Make.Prefab(name);
		GameObject fp = Make.Obj("firePoint", go, true, 0);
		fp.transform.localPosition = new Vector3(0f, 1f, 0f);
		T e = go.AddComponent<T>();
		e.firePoints.Add(fp.transform);
		e.speed = speed;
		e.attackSepTime = sep;
		e.deathParticle = death;
		CreatureData cd = go.AddComponent<CreatureData>();
		// Only isAir and attackLand are set here. attackAir is left as the component has it.
		cd.isAir = air;
		cd.attackLand = true;
		cd.attackDistance = distance;
		cd.damage = damage;
		cd.curHp = hp;
		EnemyData ed = go.AddComponent<EnemyData>();
		ed.money = money;
		ed.isboss = boss;
		return go;
	}

	static DropData Drop(GameObject parent, string name, DropData.EDropType type, int num, int percent, GameObject icon)
	{
		// The drop is an active child on layer 0 of the given parent, and percent goes into
		// probability unchanged.
		DropData d = Make.Obj(name, parent, true, 0).AddComponent<DropData>();
		d.dropType = type;
		d.dropNum = num;
		d.probability = percent;
		d.dropIcon = icon;
		return d;
	}

	/// <summary>An enemy group prefab: pairs of (enemy prefab, lane 0..3).</summary>
	static GameObject Group(string name, float interval, params object[] pairs)
	{
		GameObject go = Make.Prefab(name);
		EnemyGroupData g = go.AddComponent<EnemyGroupData>();
		g.interval = interval;
		// Pairs must alternate a GameObject and an int. A wrong type throws InvalidCastException,
		// and an odd count throws IndexOutOfRangeException on pairs[i + 1]. For example, (missile,
		// 1, e1, 0) gives enemies [Missile, Enemy01] and positions [1, 0].
		for (int i = 0; i < pairs.Length; i += 2)
		{
			g.enemies.Add((GameObject)pairs[i]);
			g.positions.Add((int)pairs[i + 1]);
		}
		return go;
	}
}
