// The host's part of Unity for the example and the tests: clicks, the frame loop and a text view of
// what the screen would show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// All state is static, so a process holds one scene at a time, and Reset clears it between builds.
/// </summary>
public static class Host
{
	/// <summary>
	/// Wait converts seconds to frames with the same 30 frames per second.
	/// </summary>
	public const float FrameTime = 1f / 30f;
	/// <summary>Where results go (Console.Out by default; a test may set a StringWriter).</summary>
	public static TextWriter output = Console.Out;
	/// <summary>
	/// This is the last scene name printed, so each scene request is reported once.
	/// </summary>
	static string lastScene;
	/// <summary>
	/// This is set once the stage result has been printed, and only Reset clears it.
	/// </summary>
	static bool endReported;
	static string lastError;

	static void Print(string s) => output.WriteLine(s);

	/// <summary>
	/// Values get up to two decimals in the invariant culture. A small negative such as -0.001
	/// formats as "-0" and is printed as "0".
	/// </summary>
	static string F(float v)
	{
		string s = v.ToString("0.##", CultureInfo.InvariantCulture);
		return s == "-0" ? "0" : s;
	}

	/// <summary>Forgets the scene, for a new Build in the same process.</summary>
	public static void Reset()
	{
		Engine.Reset();
		lastScene = null;
		endReported = false;
		lastError = null;
		// The panel request is static in UIManager and would otherwise carry over into the next
		// build.
		UIManager.globalCurPanelName = null;
	}

	/// <summary>
	/// activeInHierarchy also needs every parent active, so a child of a hidden panel is not live.
	/// </summary>
	static bool Live(GameObject go) => go != null && go.activeInHierarchy;

	/// <summary>"name" (first active, else any) or "name#K" (the K-th active one, 1-based, in creation order).</summary>
	public static GameObject Find(string name)
	{
		int k = 0;
		// The check hash > 0 keeps a name that starts with '#' whole, and a suffix that is not an
		// integer leaves the name whole with k at 0. "brick(Clone)#3" gives the name brick(Clone)
		// and k 3. "x#0" is stripped to "x" and then behaves as a plain name.
		int hash = name.LastIndexOf('#');
		if (hash > 0 && int.TryParse(name.Substring(hash + 1), out k))
			name = name.Substring(0, hash);
		List<GameObject> same = Engine.Objects.Where(go => go != null && go.name == name).ToList();
		if (k > 0)
		{
			List<GameObject> live = same.Where(Live).ToList();
			// A K beyond the number of live matches returns null, which Click prints as "no
			// object".
			return k <= live.Count ? live[k - 1] : null;
		}
		// Without #K, an inactive object is still returned when no live one exists, so a hidden
		// button is passed to UICamera.Click rather than reported as missing.
		return same.FirstOrDefault(Live) ?? same.FirstOrDefault();
	}

	public static bool Click(string name)
	{
		GameObject go = Find(name);
		bool hit = false;
		if (go == null)
			Print("no object " + name);
		else
		{
			try
			{
				hit = UICamera.Click(go);
			}
			catch (Exception e)
			{
				// An exception means the click reached a handler, so it counts as answered and its
				// message is printed.
				hit = true;
				Print("error in OnClick of " + name + ": " + e.GetType().Name + ": " + e.Message);
			}
			Print(hit ? "clicked " + name : name + " does not answer (inactive or no enabled collider)");
		}
		// Reporting after every click shows any scene change or stage result the click caused.
		Report();
		return hit;
	}

	/// <summary>One frame of 1/30 s; an exception is printed (once per message) as Unity's console would.</summary>
	public static void Frame()
	{
		try
		{
			Engine.Step(FrameTime);
		}
		catch (Exception e)
		{
			string msg = e.GetType().Name + ": " + e.Message;
			// Only a message that differs from the previous one is printed. A clean frame does not
			// clear lastError, so the same error after some clean frames stays silent.
			if (msg != lastError)
				Print("error in frame " + Time.frameCount + ": " + msg + " " + Where(e));
			lastError = msg;
		}
	}

	static string Where(Exception e)
	{
		// The first stack line containing ".cs:" carries a source file and line. Without such a
		// line the location is empty.
		string line = (e.StackTrace ?? "").Split('\n').FirstOrDefault(l => l.Contains(".cs:")) ?? "";
		return line.Trim();
	}

	public static void Wait(float seconds)
	{
		// Seconds are rounded to whole frames: 0.5 gives 15 frames, and 0.01 gives 0 frames, in
		// which case only Report runs.
		int frames = (int)Math.Round(seconds * 30f);
		for (int i = 0; i < frames; i++)
			Frame();
		Report();
	}

	/// <summary>Prints a new scene request and, in battle, the stage result once.</summary>
	static void Report()
	{
		// A null name, or the same name as last time, prints nothing.
		if (Application.loadedLevelName != null && Application.loadedLevelName != lastScene)
		{
			lastScene = Application.loadedLevelName;
			Print("scene change: " + lastScene + ", panel " + UIManager.globalCurPanelName);
		}
		// bGameEnded is static, so requiring a live controller limits the report to a battle
		// scene. The result is printed once per Reset.
		if (!endReported && cMainController.bGameEnded && Object.FindObjectOfType<cMainController>() != null)
		{
			endReported = true;
			Print(GameManager.Instance.Success() ? "stage won" : "stage lost");
		}
	}

	/// <summary>Runs one typed command; false on quit.</summary>
	public static bool Command(string line)
	{
		// Null separators split on whitespace, and the limit of two keeps the rest of the line as
		// one argument. A blank line gives no words and is ignored.
		string[] w = line.Trim().Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return true;
		switch (w[0])
		{
		case "quit":
			return false;
		case "show":
			output.Write(Show());
			break;
		case "wait":
			float s;
			if (w.Length > 1 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out s))
				Wait(s);
			else
				Print("usage: wait SECONDS");
			break;
		case "frame":
			Frame();
			// Frame by itself prints only errors, so the single-frame command reports as well.
			Report();
			break;
		case "click":
			if (w.Length > 1)
				Click(w[1].Trim());
			else
				Print("usage: click NAME or NAME#K");
			break;
		default:
			Print("commands: show | wait SECONDS | frame | click NAME[#K] | quit");
			break;
		}
		return true;
	}

	static IEnumerable<GameObject> LiveObjects() => Engine.Objects.Where(Live).ToList();

	static string Path(GameObject go)
	{
		Transform root = go.transform.root;
		// Only the root and the object itself are named; for example, addMoneyBtn's BG child shows
		// as AnchorBR/BG.
		return root == go.transform ? go.name : root.name + "/" + go.name;
	}

	static string Flat(string s) => s.Replace("\r", "").Replace("\n", " | ");

	/// <summary>
	/// The result is "none" when Find returned nothing, and "off" when the object was found but is
	/// not live.
	/// </summary>
	static string OnOff(GameObject go) => go == null ? "none" : Live(go) ? "on" : "off";

	public static string Show()
	{
		StringBuilder b = new StringBuilder();
		GameManager gm = GameManager.Instance;
		cMainController mc = Object.FindObjectOfType<cMainController>();
		// The heading says "battle" whenever a cMainController exists. The stage name comes from
		// gm.levelName or, when that is empty, from the current LevelData.
		b.AppendLine("---- " + (mc != null ? "battle " + (string.IsNullOrEmpty(gm.levelName) ? gm.OnGetCurLevelData()?.levelName : gm.levelName) : "menu") + ", t " + F(Time.time) + " s" + (Time.frameCount == 0 ? " (no frame has run yet, so no Start either)" : ""));
		if (mc != null)
			b.AppendLine("money " + gm.mTotalMoney + "  life " + gm.life + "  diamonds " + gm.diamond + "  stars " + gm.storedStarNum + "  " + StageStars());
		else
			b.AppendLine("diamonds " + gm.diamond + "  stars " + gm.storedStarNum);
		b.AppendLine("items MoneyNum " + gm.MoneyNum + " BoomNum " + gm.BoomNum + " FreezeNum " + gm.FreezeNum + " WudiNum " + gm.WudiNum + "  time scale " + F(Time.timeScale));
		if (mc != null)
			ShowBattle(b, mc);
		else
			ShowMenu(b);
		Clickables(b);
		foreach (UILabel l in Object.FindObjectsOfType<UILabel>())
			if (l.enabled && Live(l.gameObject) && !string.IsNullOrEmpty(l.text))
				b.AppendLine("  label " + Path(l.gameObject) + ": " + Flat(l.text) + (l.alpha < 0.995f ? "  (alpha " + F(l.alpha) + ")" : ""));
		string shop = UIManager.globalCurPanelName;
		if (shop != null)
			b.AppendLine("panel request: " + shop);
		GameObject bgm = GameObject.Find("BgmManager");
		AudioSource src = bgm != null ? bgm.GetComponent<AudioSource>() : null;
		b.AppendLine("music " + (src != null && src.isPlaying && src.clip != null ? src.clip.name : "none") + (AudioListener.volume == 0f ? " (muted)" : ""));
		// Only the last five sound and SDK calls are shown. Skip(Max(0, Count - 5)) shows them all
		// when there are fewer than five.
		b.AppendLine("sounds: " + string.Join(", ", AudioSource.history.Skip(Math.Max(0, AudioSource.history.Count - 5))));
		b.AppendLine("sdk: " + string.Join(", ", AndroidJavaObject.calls.Skip(Math.Max(0, AndroidJavaObject.calls.Count - 5))));
		return b.ToString();
	}

	static string StageStars()
	{
		StringBuilder b = new StringBuilder("saved stars");
		for (int i = 1; i <= 3; i++)
		{
			GameObject level = GameObject.Find("Level" + i);
			if (level == null)
				continue;
			// The key depends on the current difficulty, so stars saved at another difficulty are
			// not shown. A key that is not saved prints "-".
			string key = level.GetComponent<LevelData>().levelDataKey(MainLevelSelect.sCurMainLevelDiff);
			b.Append(" " + i + ":" + (GameDataManager.Instance().HasKey(key) ? GameDataManager.Instance().OnGetIntValue(key).ToString() : "-"));
		}
		return b.Append(" (diff " + MainLevelSelect.sCurMainLevelDiff + ")").ToString();
	}

	static void ShowBattle(StringBuilder b, cMainController mc)
	{
		GameManager gm = GameManager.Instance;
		List<cCreatureBase> enemies = gm.mEnemies.Where(e => e != null).ToList();
		b.AppendLine("enemies (" + enemies.Count + "):" + (enemies.Count == 0 ? " none" : ""));
		foreach (cCreatureBase e in enemies)
			b.AppendLine("  " + e.name + " " + e.row + " z " + F(e.transform.position.z) + (e.creatureData.isAir ? " y " + F(e.transform.position.y) : "") + " hp " + F(e.creatureData.curHp) + (e.bFrozen ? " frozen" : ""));
		List<cCreatureBase> towers = gm.mTowers.Where(t => t != null).ToList();
		b.AppendLine("towers (" + towers.Count + "):" + (towers.Count == 0 ? " none" : ""));
		foreach (cCreatureBase t in towers)
			b.AppendLine("  " + t.name + " " + t.row + " x " + F(t.transform.position.x) + " z " + F(t.transform.position.z) + " hp " + F(t.creatureData.curHp));
		// Tiles are numbered by their place among the live brick(Clone) objects, which is the same
		// order Find counts for "brick(Clone)#K".
		List<GameObject> tiles = LiveObjects().Where(go => go.name == "brick(Clone)").ToList();
		if (tiles.Count > 0)
		{
			b.AppendLine("tiles (click brick(Clone)#K):");
			// Tiles are printed four per line, and each entry is padded to 29 characters.
			for (int i = 0; i < tiles.Count; i += 4)
			{
				b.Append(" ");
				for (int j = i; j < Math.Min(i + 4, tiles.Count); j++)
				{
					cTowerPos p = tiles[j].GetComponent<cTowerPos>();
					// A tower counts as standing on a tile when both its x and z are within 0.1 of
					// the tile's.
					cCreatureBase on = towers.FirstOrDefault(t => Mathf.Abs(t.transform.position.x - p.transform.position.x) < 0.1f && Mathf.Abs(t.transform.position.z - p.transform.position.z) < 0.1f);
					b.Append((" #" + (j + 1) + " " + p.row + " " + (on != null ? on.name.Replace("(Clone)", "") : "free") + (p.canSet ? "" : " (locked)")).PadRight(29));
				}
				b.AppendLine();
			}
		}
		b.AppendLine("selected slot: " + (mc.selectedTower != null ? mc.selectedTower.name : "none") + (mc.isYDING ? "  tutorial running" : ""));
		if (Live(mc.ydPanel))
		{
			YDPanel yd = mc.ydPanel.GetComponent<YDPanel>();
			UISprite u = yd.spriteU.GetComponent<UISprite>(), d = yd.spriteD.GetComponent<UISprite>();
			TweenPosition hand = yd.hand.GetComponent<TweenPosition>();
			b.AppendLine("tutorial: spriteU " + u.spriteName + (u.enabled && Live(yd.spriteU) ? "" : " (hidden)") + ", spriteD " + d.spriteName + (Live(yd.spriteD) ? "" : " (hidden)")
				+ ", hand " + (Live(yd.hand) ? hand.from + " -> " + hand.to : "hidden") + ", tips y " + F(yd.tips.transform.localPosition.y));
		}
		List<string> panels = new List<string>();
		// The controller has no field for the buy tip, so the tip is found by name.
		GameObject tip = Find("buyttip");
		if (Live(tip))
			panels.Add("buy tip (window " + gm.whichSkillWindowToShow + ")");
		foreach (string n in new[] { "buydiamondpanel", "tippaneluseRMBchoose", "enddroppanel" })
			if (Live(Find(n)))
				panels.Add(n);
		if (Live(mc.ulHUD))
			panels.Add("ulHUD (UpBtn sprite " + mc.upB.GetComponentInChildren<UISprite>().spriteName + ")");
		if (Live(mc.pictureshow))
			panels.Add("intro card (" + mc.pictureshowImage.spriteName + ")");
		if (Live(mc.timeD))
			panels.Add("countdown");
		b.AppendLine("panels: " + (panels.Count > 0 ? string.Join(", ", panels) : "none"));
	}

	static void ShowMenu(StringBuilder b)
	{
		b.AppendLine("factories: " + string.Join(", ", new[] { "addBoomBtn", "boomLockBtn", "addFreezeBtn", "freezeLockBtn", "addWudiBtn", "wudiLockBtn" }.Select(n => n + " " + OnOff(Find(n)))));
		b.AppendLine("panels: tipsPanel " + OnOff(Find("tipsPanel")) + ", tippaneluseRMBchoose " + OnOff(Find("tippaneluseRMBchoose")) + ", tipKejilingqu " + OnOff(Find("tipKejilingqu")) + ", soundsUI " + OnOff(Find("soundsUI")));
		GameObject tips = Find("tipsPanel");
		// This lists every Transform name under tipsPanel, leaving out the panel itself.
		if (Live(tips))
			b.AppendLine("tipsPanel shows: " + string.Join(", ", tips.GetComponentsInChildren<Transform>().Where(t => t != tips.transform).Select(t => t.name)));
		GameObject sound = Find("soundBtn");
		if (sound != null)
			b.AppendLine("sound icon " + sound.GetComponent<UISprite>().spriteName);
	}

	static void Clickables(StringBuilder b)
	{
		List<string> names = new List<string>();
		Dictionary<string, int> count = new Dictionary<string, int>();
		foreach (GameObject go in LiveObjects())
			if (go.GetComponents<Collider>().Any(c => c.enabled))
			{
				if (!count.ContainsKey(go.name))
					names.Add(go.name);
				// This counts each name while names keeps the order of first sight; for example,
				// twelve live tiles print once as "brick(Clone) x12".
				count[go.name] = count.TryGetValue(go.name, out int n) ? n + 1 : 1;
			}
		b.AppendLine("answers: " + string.Join(" ", names.Select(n => count[n] > 1 ? n + " x" + count[n] : n)));
	}
}
