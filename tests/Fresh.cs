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

	public static GameObject Player { get { return GameObject.Find("Player"); } }

	/// <summary>A booted device on the track of that world and level, one frame into its intro.</summary>
	public static void Track(int world = 3, int level = 1, int width = 1024, int height = 768, RuntimePlatform platform = RuntimePlatform.Android)
	{
		Boot(width, height, platform);
		GameController.ActualWorld = world;
		GameController.ActualLevel = level;
		Host.LoadLevel("DummyScene");
		Host.Frame(0.02f);
	}

	/// <summary>The track in play: the intro skipped and run out, the ball on the ground.</summary>
	public static void Play(int world = 3, int level = 1, int width = 1024, int height = 768, RuntimePlatform platform = RuntimePlatform.Android)
	{
		Track(world, level, width, height, platform);
		if (platform == RuntimePlatform.Android)
			Host.Touches = new Touch[] { new Touch(300, 300, TouchPhase.Began), new Touch(700, 300, TouchPhase.Began) };
		else
			Host.PressKey("space");
		Host.Frame(0.02f);
		Host.Touches = new Touch[0];
		Host.Frames(150, 0.02f);
		Contact("OnCollisionEnter");
	}

	/// <summary>A contact between the ball and the track, as the physics engine delivers it.</summary>
	public static void Contact(string message)
	{
		GameObject player = Player;
		player.SendMessage(message, new Collision(GameObject.Find("Track").collider, new ContactPoint(player.transform.position, Vector3.up)));
	}
}
