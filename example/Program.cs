/*
 * Runs the game in one fixed order, each stage advancing 0.02 s frames and then printing a Step:
 * splash, menu, the track from intro to finish and NEXT TRACK, then quit. Input is set on Host for
 * a single frame or through Tilt, and contacts come from Contact and from SendMessage. player is
 * set once the track is built and cleared before the last Step.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does the host's part of a run and prints what happens: the splash, the boot, then the track of
/// GameController's world and level, fed input and contacts as a device and the physics engine
/// would. Arguments: a screen WIDTHxHEIGHT (1024x768), `desktop` for mouse and keyboard, and
/// `openfeint` for the OpenFeint test scene.
/// </summary>
public static class Program
{
	static GameObject player;

	public static void Main(string[] args)
	{
		int width = 1024, height = 768;
		// Any argument containing x is read as the size, and the last one wins: 800x480 gives 800
		// and 480, while a part that is not a number makes int.Parse throw.
		foreach (string a in args.Where(a => a.Contains("x")))
		{
			string[] size = a.Split('x');
			width = int.Parse(size[0]);
			height = int.Parse(size[1]);
		}
		bool desktop = args.Contains("desktop");
		Host.Reset(width, height);
		Host.Platform = desktop ? RuntimePlatform.WindowsPlayer : RuntimePlatform.Android;
		Host.Echo = true;
		Scenes.Register();
		if (args.Contains("openfeint"))
		{
			Host.Build(Scenes.OpenFeintScene);
			Host.Frames(3, 0.02f);
			Step("OpenFeint test scene");
			return;
		}

		Host.LoadLevel("splash");
		GameObject plane = GameObject.Find("pureplane");
		while (!Host.LevelsAsked.Contains("logoscreen"))
		{
			Host.Frame(0.02f);
			// At 0.02 s a frame, Time.time * 50 counts frames, so this prints once per simulated
			// second; the Objects check skips frames with nothing built.
			if (Host.Objects.Length > 0 && Math.Round(Time.time * 50) % 50 == 0)
				Console.WriteLine("  t=" + Time.time.ToString("F2") + " pureplane " + plane.renderer.material.color + " loadplane shown: " + (bool)GameObject.Find("loadplane"));
		}
		Step("splash asked for logoscreen at t=" + Time.time.ToString("F2"));

		// One menu frame, as Boot runs after its load, before the boot values are read.
		Host.Frame(0.02f);
		Step("boot: oniPad " + GameController.oniPad + ", fourthGen " + GameController.fourthGen + ", scale " + GameController.multipw + " x " + GameController.multiph
			+ ", loginOffset " + GameController.loginOffset + ", world " + GameController.WorldStrings[GameController.ActualWorld] + ", level " + GameController.ActualLevel);
		Tilt(desktop, 0.2f, -0.15f);
		Host.Frames(30, 0.02f);
		Step("menu tilt: marker at " + GameObject.Find("GUIXZmenu").guiTexture.pixelInset);
		Tilt(desktop, 0f, 0f);

		Host.LoadLevel("DummyScene");
		player = GameObject.Find("Player");
		Host.Frames(100, 0.02f);
		Step("intro flyby, 2 s in");
		// The skip is a space key on desktop and two Began touches on a device; Touches is emptied
		// after one frame so the touches are not seen again.
		if (desktop)
			Host.PressKey("space");
		else
			Host.Touches = new Touch[] { new Touch(300, 300, TouchPhase.Began), new Touch(700, 300, TouchPhase.Began) };
		Host.Frame(0.02f);
		Host.Touches = new Touch[0];
		Step("intro skipped: Ready shown " + GameObject.Find("GUIready").guiTexture.enabled + ", banner shown " + AndroidDevice.BannerShown);
		Host.Frames(150, 0.02f);
		Step("play");

		Contact("OnCollisionEnter");
		Tilt(desktop, 0.3f, -0.2f);
		Host.Frames(60, 0.02f);
		Step("tilting on the ground: dir " + RigidController.dir);
		Tilt(desktop, 0f, 0f);

		if (desktop)
			Host.PressKey("space");
		else
			Host.Touches = new Touch[] { new Touch(width / 2, height / 2, TouchPhase.Began) };
		Host.Frame(0.02f);
		Host.Touches = new Touch[0];
		Step("jump");
		// Off the ground for 30 frames, 0.6 s, then a landing.
		Contact("OnCollisionExit");
		Host.Frames(30, 0.02f);
		Contact("OnCollisionEnter");
		Host.Frame(0.02f);
		Step("landed after the jump");

		// A trigger is entered by messaging its object directly with the ball's collider.
		GameObject.Find("Coin").SendMessage("OnTriggerEnter", player.collider);
		Host.Frame(0.02f);
		Step("coin taken");

		GameObject.Find("Checkpoint").SendMessage("OnTriggerEnter", player.collider);
		Host.Frame(0.02f);
		Step("second checkpoint: current " + Respawn.currentRespawn.name);

		// Lifted 4 units, 5 frames in the air, then put back and landed, so the landing follows a
		// 4-unit drop.
		player.transform.position = player.transform.position + Vector3.up * 4;
		Contact("OnCollisionExit");
		Host.Frames(5, 0.02f);
		player.transform.position = player.transform.position - Vector3.up * 4;
		Contact("OnCollisionEnter");
		Host.Frame(0.02f);
		Step("landing from 4 units: dizzy " + RigidController.isDrunk);
		Host.Frames(100, 0.02f);

		((LevelStatus)GameObject.Find("LevelStatus").GetComponent(typeof(LevelStatus))).LevelCompleted();
		Host.Frame(0.02f);
		Step("finish: time " + GameObject.Find("ENDtime").guiText.text);
		Host.Frames(260, 0.02f);
		Step("end sequence over");
		Host.Click("NEXT TRACK");
		Host.Frames(6, 0.02f);
		Step("NEXT TRACK: levels asked " + string.Join(", ", Host.LevelsAsked) + ", now level " + GameController.ActualLevel);

		Host.Quit();
		// Cleared along with the drawn GUI records, so the last Step prints only the saved
		// preferences.
		player = null;
		Host.Drawn.Clear();
		Step("quit: saved Sensit " + PlayerPrefs.GetFloat("Sensit") + ", CameraTiltBolInt " + PlayerPrefs.GetInt("CameraTiltBolInt") + ", NumSvL " + PlayerPrefs.GetInt("NumSvL"));
	}

	static void Tilt(bool desktop, float x, float y)
	{
		if (desktop)
		{
			Host.SetAxis("Mouse X", x * 4);
			Host.SetAxis("Mouse Y", y * 4);
		}
		else
			Host.Acceleration = new Vector3(x, y, -(float)Math.Sqrt(1 - x * x - y * y));
	}

	// A contact with the track, as the physics engine delivers it.
	static void Contact(string message)
	{
		GameObject track = GameObject.Find("Track");
		// A landing stops the fall.
		if (message == "OnCollisionEnter")
			player.rigidbody.velocity = new Vector3(player.rigidbody.velocity.x, 0f, player.rigidbody.velocity.z);
		// The contact point is half a unit under the ball's centre, with an upward normal, on the
		// Track object's collider.
		player.SendMessage(message, new Collision(track.collider, new ContactPoint(player.transform.position - Vector3.up * 0.5f, Vector3.up)));
	}

	static void Step(string what)
	{
		Console.WriteLine("== " + what);
		// Ball state is printed only while player is set, and the timer text is empty when there
		// is no GUItime.
		if (player)
		{
			Rigidbody body = player.rigidbody;
			GameObject timer = GameObject.Find("GUItime");
			Console.WriteLine("   ball " + player.transform.position + " velocity " + body.velocity + " gravity " + Physics.gravity
				+ " timer \"" + (timer ? timer.guiText.text : "") + "\" health " + ThirdPersonStatus.health);
		}
		string shown = string.Join(", ", Host.Objects.Where(g => g.active && g.guiTexture && g.guiTexture.enabled).Select(g => g.name));
		if (shown.Length > 0)
			Console.WriteLine("   shown: " + shown);
		foreach (GUIRecord r in Host.Drawn)
			Console.WriteLine("   gui: " + r);
	}
}
