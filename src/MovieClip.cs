using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A frame animation on a UISprite: it shows spritePrefix + frame at fps frames a second, once,
/// and runs each frame's script when that frame is reached.
/// </summary>
public class MovieClip : MonoBehaviour
{
	public delegate void FrameScript();

	public int totalFrame = 1;
	public float fps = 30f;
	public string spritePrefix;

	Dictionary<int, FrameScript> frameScripts = new Dictionary<int, FrameScript>();
	float fTime;
	int iFrame = -1;

	public void AddFrameScript (int frame, FrameScript script)
	{
		frameScripts[frame] = script;
	}

	public void Replay ()
	{
		fTime = 0;
		iFrame = -1;
	}

	void Update ()
	{
		if (iFrame >= totalFrame - 1)
			return;
		fTime += Time.deltaTime;
		int frame = Mathf.Min((int)(fTime * fps), totalFrame - 1);
		while (iFrame < frame)
		{
			iFrame++;
			GetComponent<UISprite>().spriteName = spritePrefix + iFrame;
			FrameScript script;
			if (frameScripts.TryGetValue(iFrame, out script))
				script();
		}
	}
}
