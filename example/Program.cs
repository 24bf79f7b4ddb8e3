// The example host: builds the battle or the menu scene as Unity would load it, then runs typed
// commands (show, wait S, frame, click NAME[#K], quit) from standard input.
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string mode = null;
		int stage = 1, difficulty = 0;
		int num = 0;
		foreach (string a in args)
		{
			if (a == "--rmb")
				Globals.bIsUseRMB = true;
			else if (a == "--paychoice")
				Globals.bIsPayCanChoose = true;
			else if (a == "--dialog")
				Globals.bIsShowDialogBox = true;
			else if (a == "--dikang")
				Globals.bIsDikangVer = true;
			else if (mode == null)
				mode = a;
			else if (int.TryParse(a, out int n))
			{
				if (num++ == 0)
					stage = n;
				else
					difficulty = n;
			}
		}
		if (mode == "battle" && stage >= 1 && stage <= 3)
			BattleScene.Build(stage, difficulty);
		else if (mode == "menu")
			MenuScene.Build();
		else
		{
			Console.Error.WriteLine("usage: battle N(1-3) [difficulty] | menu   [--rmb] [--paychoice] [--dialog] [--dikang]");
			return 2;
		}
		// The scene is loaded and its first frame runs (Awake, Start) before any input, as in Unity.
		Host.Frame();
		Console.WriteLine("built " + mode + (mode == "battle" ? " stage " + stage + " difficulty " + difficulty : "") + ", first frame run; commands: show | wait S | frame | click NAME[#K] | quit");
		string line;
		while ((line = Console.ReadLine()) != null && Host.Command(line))
		{
		}
		return 0;
	}
}

/// <summary>Small builders for scene objects and prefabs (UI on layer 5).</summary>
public static class Make
{
	public static GameObject Obj(string name, GameObject parent = null, bool active = true, int layer = 5)
	{
		GameObject go = new GameObject(name);
		go.layer = layer;
		if (!active)
			go.SetActive(false);
		if (parent != null)
			go.transform.SetParent(parent.transform, false);
		return go;
	}

	/// <summary>An asset: taken out of the scene before it gets components, so nothing on it wakes.</summary>
	public static GameObject Prefab(string name, int layer = 0)
	{
		GameObject go = new GameObject(name);
		go.layer = layer;
		Engine.MakePrefab(go);
		return go;
	}

	public static GameObject Button(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = Obj(name, parent, active);
		go.AddComponent<BoxCollider>();
		return go;
	}

	public static UILabel Label(string name, GameObject parent, string text = "", bool active = true)
	{
		UILabel l = Obj(name, parent, active).AddComponent<UILabel>();
		l.text = text;
		return l;
	}

	public static UISprite Sprite(string name, GameObject parent, string sprite = "", bool active = true)
	{
		UISprite s = Obj(name, parent, active).AddComponent<UISprite>();
		s.spriteName = sprite;
		return s;
	}

	/// <summary>"Globals" comes first in every scene: SDKAgent, then Globals (its Awake reads SDKAgent).</summary>
	public static SDKAgent Globals()
	{
		GameObject go = Obj("Globals", null, true, 0);
		SDKAgent sdk = go.AddComponent<SDKAgent>();
		go.AddComponent<Globals>();
		return sdk;
	}

	public static UICamera Cameras()
	{
		Camera game = Obj("GameCamera", null, true, 0).AddComponent<Camera>();
		game.cullingMask = 1 << 0;
		game.orthographicSize = 25f;
		game.transform.position = new Vector3(0f, 60f, 0f);
		game.transform.rotation = Quaternion.LookRotation(Vector3.down, Vector3.forward);
		GameObject ui = Obj("UICamera");
		ui.AddComponent<Camera>().cullingMask = 1 << 5;
		return ui.AddComponent<UICamera>();
	}
}
