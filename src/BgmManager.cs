using UnityEngine;

/// <summary>
/// Plays the background music: ZDYY in battle, ZYY in the menu.
/// </summary>
public class BgmManager
{
	public const string ZDYY = "ZDYY";
	public const string ZYY = "ZYY";

	static AudioSource source;

	public static void PlayBGM (string clipName)
	{
		if (source == null)
			source = new GameObject("BgmManager").AddComponent<AudioSource>();
		source.clip = Resources.Load<AudioClip>(clipName);
		source.loop = true;
		source.Play();
	}
}
