// The menu scene's technology and factory screen: technology levels, the rise button, the three
// factories with their locks, the shared tips panel, and the sound and settings buttons.
using UnityEngine;

/// <summary>
/// Build calls no Make.Prefab, so every component here sits on a scene object.
/// </summary>
public static class MenuScene
{
	public static void Build()
	{
		// The SDKAgent and UI camera returned here are not wired to anything in the menu.
		Make.Globals();
		Make.Cameras();

		// Technology levels level5..level9, chained; the constructor of tTechnologyController finds
		// "level" + the saved level by name, so they are active scene objects.
		tProperty prev = null;
		// Each row holds the property, the added amount, the stars wanted and the label text. The
		// casts below unbox exactly, so the amounts must stay float literals such as 5f and the
		// star counts must stay ints, or the cast throws InvalidCastException.
		object[,] tec = {
			{ tProperty.Properties.addedDamage, 5f, 3, "all properties" },
			{ tProperty.Properties.addedDamage, 10f, 5, "damage" },
			{ tProperty.Properties.addedAttackSpeed, 10f, 8, "attack speed" },
			{ tProperty.Properties.cuttedBuildCash, 10f, 12, "build cost" },
			{ tProperty.Properties.cuttedBuildCash, 10f, 0, "top" } };
		// The loop builds level5..level9 with curTecLevel 1..5 against a maximum of 5. Each new
		// level becomes the previous one's nextLevel, so after the loop prev is level9, which goes
		// to the rise button's tproperty.
		for (int i = 0; i < 5; i++)
		{
			tProperty p = Make.Obj("level" + (i + 5), null, true, 0).AddComponent<tProperty>();
			p.level = i + 5;
			p.property = (tProperty.Properties)tec[i, 0];
			p.addedProperty = (float)tec[i, 1];
			p.wantedTechnologyStar = (int)tec[i, 2];
			p.curTec = (string)tec[i, 3];
			p.curTecLevel = i + 1;
			p.maxTecLevel = 5;
			if (prev != null)
				prev.nextLevel = p.gameObject;
			prev = p;
		}

		// The shared tips panel (riseBtn, the factories and skillLockManger all use it).
		GameObject tips = Make.Obj("tipsPanel", null, false);
		GameObject baoyue = Make.Obj("baoyue", tips);
		// The monthly-pass hint waits above the panel, unseen, until tTipBaoyue slides it in.
		baoyue.AddComponent<UIPanel>().alpha = 0f;
		baoyue.transform.localPosition = new Vector3(0f, 171f, 0f);
		// This label, not the baoyue object, is what all three lock buttons get as baoyue.
		UILabel baoyueLabel = baoyue.AddComponent<UILabel>();
		tips.AddComponent<tTipBaoyue>().baoyue = baoyue;
		GameObject labelStar = Make.Label("labelStar", tips, "Spend 20 diamonds on 10 stars?").gameObject;
		GameObject labelFreeze = Make.Label("labelFreeze", tips).gameObject;
		GameObject labelBoom = Make.Label("labelBoom", tips).gameObject;
		GameObject labelWudi = Make.Label("labelWudi", tips).gameObject;
		GameObject labelLack = Make.Label("labelLack", tips, "Not enough diamonds").gameObject;
		UILabel labelUseRMB = Make.Label("labelUseRMB", tips);
		UILabel buylqLabel = Make.Label("buylqLabel", tips);
		// Unlike the other tip labels, lackLabel starts hidden.
		UILabel lackLabel = Make.Label("lackLabel", tips, "Not enough diamonds; buy some?", false);
		UILabel labelD = Make.Label("labelD", tips);
		GameObject spriteD = Make.Sprite("spriteD", tips, "diamond").gameObject;
		GameObject confirm = Make.Button("tipsConfirm", tips);
		GameObject cancel = Make.Button("tipsCancel", tips);
		// One pay-choice panel and its two buttons are shared by the rise button and
		// skillLockManger.
		GameObject payPanel = Make.Obj("tippaneluseRMBchoose", null, false);
		GameObject payConfirm = Make.Button("payConfirm", payPanel);
		GameObject payCancel = Make.Button("payCancel", payPanel);

		// The technology screen.
		GameObject tech = Make.Obj("technology");
		GameObject rise = Make.Button("riseBtn", tech);
		rise.AddComponent<UIImageButton>().pressedSprite = "B_tisheng1";
		tRiseTButton r = rise.AddComponent<tRiseTButton>();
		r.shuxing = Make.Label("shuxing", tech);
		r.wantedtechnologystar = Make.Label("wantedtechnologystar", tech);
		r.jinengxing = Make.Label("jinengxing", tech);
		r.dangqiankeji = Make.Label("dangqiankeji", tech);
		r.tRiseEffectSprite = Make.Sprite("tRiseEffect", tech);
		// The rise effect sprite also carries a MovieClip with 24 frames at 30 fps and the given
		// sprite prefix.
		MovieClip clip = r.tRiseEffectSprite.gameObject.AddComponent<MovieClip>();
		clip.totalFrame = 24;
		clip.fps = 30f;
		clip.spritePrefix = "tisheng_";
		r.tRiseLabel1 = Make.Label("tRiseLabel1", tech, "Technology up!");
		r.tRiseLabel2 = Make.Label("tRiseLabel2", tech);
		r.weinengshengji = Make.Label("weinengshengji", tech);
		r.tippanel = tips;
		r.cancelBtn = cancel;
		r.confirmBtn = confirm;
		r.labelStar = labelStar;
		r.labelFreeze = labelFreeze;
		r.labelBoom = labelBoom;
		r.labelLack = labelLack;
		r.labelUseRMB = labelUseRMB;
		r.yd = Make.Obj("kejiGuide", tech, false);
		r.labelWudi = labelWudi;
		r.spriteDiamond = spriteD;
		r.confirmUseRMBchoose = payConfirm;
		r.cancelUseRMBchoose = payCancel;
		r.tippaneluseRMBchoose = payPanel;
		r.tproperty = prev;

		// The factories (shown once bought) and their locks.
		GameObject reward = Make.Obj("tipKejilingqu", null, false);
		UILabel tiplabel = Make.Label("tiplabel", reward);
		UISprite tipimage = Make.Sprite("tipimage", reward);
		GameObject factories = Make.Obj("factories");
		GameObject[] adds = new GameObject[3];
		string[] kinds = { "Boom", "Freeze", "Wudi" };
		for (int i = 0; i < 3; i++)
		{
			// addBoomBtn, addFreezeBtn and addWudiBtn start hidden. After ToLower their labels are
			// named boomFactoryLabel, freezeFactoryLabel and wudiFactoryLabel, and each hidden
			// lqSprite child is created before the branch below.
			GameObject go = Make.Button("add" + kinds[i] + "Btn", factories, false);
			UILabel labal = Make.Label(kinds[i].ToLower() + "FactoryLabel", go);
			GameObject lq = Make.Sprite("lqSprite", go, "lingqu", false).gameObject;
			// AddComponent needs the concrete script type, hence the three branches. The field
			// wiring itself is shared through Factory.
			if (i == 0)
				Factory(go.AddComponent<addBoomBtn>(), labal, lq, reward, tiplabel, tipimage, tips, buylqLabel, lackLabel, confirm, cancel, labelStar);
			else if (i == 1)
				Factory(go.AddComponent<addFreezeBtn>(), labal, lq, reward, tiplabel, tipimage, tips, buylqLabel, lackLabel, confirm, cancel, labelStar);
			else
				Factory(go.AddComponent<addWudiBtn>(), labal, lq, reward, tiplabel, tipimage, tips, buylqLabel, lackLabel, confirm, cancel, labelStar);
			adds[i] = go;
		}
		// The lock buttons start active, and all of them point at the same tips-panel labels.
		boomLockBtn bl = Make.Button("boomLockBtn", factories).AddComponent<boomLockBtn>();
		bl.tipsPanel = tips;
		bl.labelwudi = labelWudi;
		bl.labelfreeze = labelFreeze;
		bl.labelboom = labelBoom;
		bl.labelStar = labelStar;
		bl.labelLack = labelLack;
		bl.baoyue = baoyueLabel;
		bl.labelD = labelD;
		bl.spriteD = spriteD;
		bl.labelusdRMB = labelUseRMB;
		freezeLockBtn fl = Make.Button("freezeLockBtn", factories).AddComponent<freezeLockBtn>();
		fl.tipsPanel = tips;
		fl.labelwudi = labelWudi;
		fl.labelboom = labelBoom;
		fl.labelfreeze = labelFreeze;
		fl.labelStar = labelStar;
		fl.labelLack = labelLack;
		fl.baoyue = baoyueLabel;
		fl.labelD = labelD;
		fl.spriteD = spriteD;
		fl.labelusdRMB = labelUseRMB;
		wudiLockBtn wl = Make.Button("wudiLockBtn", factories).AddComponent<wudiLockBtn>();
		wl.tipsPanel = tips;
		// wudiLockBtn takes labelBoom and labelFreeze under its own field names label500 and
		// label250.
		wl.label500 = labelBoom;
		wl.label250 = labelFreeze;
		wl.labelwudi = labelWudi;
		wl.labelStar = labelStar;
		wl.labelLack = labelLack;
		wl.baoyue = baoyueLabel;
		wl.labelD = labelD;
		wl.spriteD = spriteD;
		wl.labelusdRMB = labelUseRMB;
		// skillLockManger gets each kind's lock button and add button, plus both confirm and
		// cancel pairs and both panels.
		skillLockManger lm = Make.Obj("skillLock", factories).AddComponent<skillLockManger>();
		lm.wudiLockB = wl.gameObject;
		lm.addWudiB = adds[2];
		lm.freezeLockB = fl.gameObject;
		lm.addFreezeB = adds[1];
		lm.boomLockB = bl.gameObject;
		lm.addBoomB = adds[0];
		lm.confirmB = confirm;
		lm.cancelB = cancel;
		lm.confirmUseRMBchoose = payConfirm;
		lm.cancelUseRMBchoose = payCancel;
		lm.tipsPanel = tips;
		lm.tippaneluseRMBchoose = payPanel;

		// Sound and settings.
		GameObject sound = Make.Button("soundBtn");
		// The sound icon's UISprite sits on the button itself, and Host's menu view prints its
		// spriteName.
		sound.AddComponent<soundBtn>().sp = sound.AddComponent<UISprite>();
		GameObject soundsUI = Make.Obj("soundsUI", null, false);
		Make.Label("soundsTitle", soundsUI, "Sound settings");
		// The hidden sound settings panel is handed to the SheZhiBtn button.
		Make.Button("SheZhiBtn").AddComponent<SheZhiBtn>().soundsUI = soundsUI;
	}

	// The three factory scripts share their field names but no base type.
	static void Factory(dynamic f, UILabel labal, GameObject lq, GameObject reward, UILabel tiplabel, UISprite tipimage, GameObject tips,
		UILabel buylq, UILabel lack, GameObject confirm, GameObject cancel, GameObject labelStar)
	{
		// f is dynamic, so each assignment is bound at run time. A field missing from one script,
		// or of another type, throws RuntimeBinderException here rather than failing to compile.
		f.labal = labal;
		f.lqSprite = lq;
		f.tipKejilingqu = reward;
		f.tiplabel = tiplabel;
		f.tipimage = tipimage;
		f.tipPanel = tips;
		f.buylqLabel = buylq;
		f.lackLabel = lack;
		f.confirmBtn = confirm;
		f.cancelBtn = cancel;
		f.labelStar = labelStar;
	}
}
