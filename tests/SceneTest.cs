using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh run of the game: a clean scene, clean saves and the scripts' static
/// state as at start-up. What the host prints is kept; a script error printed there fails the test.
/// </summary>
public abstract class SceneTest : IDisposable
{
	static Dictionary<FieldInfo, object> startValues;
	protected StringWriter printed = new StringWriter();

	static readonly string prefsPath = Path.Combine(Path.GetTempPath(), "towerdefence-tests-" + Environment.ProcessId + ".txt");

	protected SceneTest()
	{
		Restart();
		PlayerPrefs.DeleteAll();
		UnityEngine.Random.InitState(1);
		Host.output = printed;
	}

	public void Dispose()
	{
		Assert.DoesNotContain("error in", printed.ToString());
	}

	/// <summary>
	/// A new run of the game: the scene and the static state are gone, the saves stay.
	/// </summary>
	protected static void Restart()
	{
		Host.Reset();
		if (startValues == null)
		{
			startValues = new Dictionary<FieldInfo, object>();
			foreach (Type type in typeof(cMainController).Assembly.GetTypes())
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (!field.IsLiteral && !field.IsInitOnly && !type.IsGenericTypeDefinition)
						startValues[field] = field.GetValue(null);
				}
			}
		}
		foreach (KeyValuePair<FieldInfo, object> start in startValues)
		{
			Array array = start.Value as Array;
			start.Key.SetValue(null, array != null ? array.Clone() : start.Value);
		}
		PlayerPrefs.path = prefsPath;
	}
}
