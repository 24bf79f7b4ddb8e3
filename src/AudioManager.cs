using UnityEngine;

/// <summary>
/// Plays the sound effects; Mute silences every sound, the music too.
/// </summary>
public class AudioManager
{
	public const string GSCS = "GSCS";
	public const string GSJZ = "GSJZ";
	public const string ZSFJ = "ZSFJ";
	public const string DL = "DL";

	static AudioSource source;

	public static void Play2D (string clipName)
	{
		if (source == null)
			source = new GameObject("AudioManager").AddComponent<AudioSource>();
		source.PlayOneShot(Resources.Load<AudioClip>(clipName));
	}

	public static void Mute (bool bMute)
	{
		AudioListener.volume = bMute ? 0f : 1f;
	}
}
