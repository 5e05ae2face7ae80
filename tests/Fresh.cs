using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Each test starts as a new process would: the game's static fields back at their first values,
/// and a fresh engine of that screen and platform, booted through the menu scene.
/// </summary>
public static class Fresh
{
	static readonly List<KeyValuePair<FieldInfo, object>> initial = typeof(GameController).Assembly.GetTypes()
		.Where(t => !t.IsGenericTypeDefinition)
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly)
		.Select(f => new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null)))).ToList();

	static object Copy(object value)
	{
		Array array = value as Array;
		return array == null ? value : array.Clone();
	}

	public static void Process()
	{
		foreach (KeyValuePair<FieldInfo, object> f in initial)
			f.Key.SetValue(null, Copy(f.Value));
	}

	/// <summary>A booted device: the menu scene with GameController started.</summary>
	public static void Boot(int width = 1024, int height = 768, RuntimePlatform platform = RuntimePlatform.Android)
	{
		Process();
		Scenes.Boot(width, height, platform);
	}
}
