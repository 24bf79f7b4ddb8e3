using UnityEngine;
using System.Globalization;

/// <summary>
/// Saved values over PlayerPrefs. Every value is kept as invariant text, so a float read back with
/// OnGetIntValue comes back whole and a long (a file time) keeps all its digits.
/// </summary>
public class GameDataManager
{
	static GameDataManager s_instance = null;

	public static GameDataManager Instance()
	{
		if (s_instance == null)
		{
			s_instance = new GameDataManager();
		}
		return s_instance;
	}

	public bool HasKey(string key)
	{
		return PlayerPrefs.HasKey(key);
	}

	public void OnSetValue<T>(string key, T value)
	{
		PlayerPrefs.SetString(key, string.Format(CultureInfo.InvariantCulture, "{0}", value));
	}

	public int OnGetIntValue(string key)
	{
		return (int)OnGetDoubleValue(key);
	}

	public long OnGetLongValue(string key)
	{
		long value;
		if (long.TryParse(PlayerPrefs.GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
			return value;
		return (long)OnGetDoubleValue(key);
	}

	public bool OnGetBoolValue(string key)
	{
		return PlayerPrefs.GetString(key) == bool.TrueString;
	}

	double OnGetDoubleValue(string key)
	{
		double value;
		double.TryParse(PlayerPrefs.GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
		return value;
	}
}
