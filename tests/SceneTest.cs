using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh run of the game: a clean scene, clean saves and the scripts' static
/// state as at start-up.
/// </summary>
public abstract class SceneTest
{
	static readonly string prefsPath = Path.Combine(Path.GetTempPath(), "towerdefence-tests-" + Environment.ProcessId + ".txt");

	protected SceneTest()
	{
		Restart();
		PlayerPrefs.DeleteAll();
		UnityEngine.Random.InitState(1);
	}

	/// <summary>
	/// A new run of the game: the scene and the static state are gone, the saves stay.
	/// </summary>
	protected static void Restart()
	{
		Engine.Reset();
		foreach (Type type in typeof(cMainController).Assembly.GetTypes())
		{
			if (type.IsGenericTypeDefinition)
				continue;
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (!field.IsLiteral && !field.IsInitOnly)
					field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
			}
			if (type.TypeInitializer != null)
				type.TypeInitializer.Invoke(null, null);
		}
		PlayerPrefs.path = prefsPath;
	}
}
