/*
 * Builds the game's scenes from plain objects: Register maps each scene name the game loads to a
 * builder, and each builder creates objects with Make and fills only the fields a scene would
 * save. Track reads GameController's static ActualWorld and ActualLevel, so those must be set
 * before the track is loaded.
 */
using System;
using UnityEngine;

/// <summary>
/// The scenes the host builds, under the names the game loads: only objects, components and the
/// inspector values a scene would hold. The tests build theirs with the same code.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		// logoscreen and DummyMenu both build Menu, so either load brings back the same menu.
		Host.RegisterScene("splash", Splash);
		Host.RegisterScene("logoscreen", Menu);
		Host.RegisterScene("DummyMenu", Menu);
		Host.RegisterScene("DummyScene", Track);
	}

	/// <summary>A fresh device of that screen, booted: the menu scene with its GameController started.</summary>
	public static void Boot(int width, int height, RuntimePlatform platform)
	{
		Host.Reset(width, height);
		Host.Platform = platform;
		Register();
		Host.LoadLevel("logoscreen");
		Host.Frame(0.02f);
	}

	public static GameObject Make(string name, params Type[] components)
	{
		GameObject g = new GameObject(name);
		// Components are added in the order given, and the object is returned so At and Hidden can
		// wrap the call.
		foreach (Type t in components)
			g.AddComponent(t);
		return g;
	}

	static T Get<T>(GameObject g) where T : Component
	{
		return (T)g.GetComponent(typeof(T));
	}

	static GameObject At(GameObject g, float x, float y, float z)
	{
		g.transform.position = new Vector3(x, y, z);
		return g;
	}

	/// <summary>
	/// Only for objects made with a GUITexture; it stays hidden until a script shows it.
	/// </summary>
	static GameObject Hidden(GameObject g)
	{
		g.guiTexture.enabled = false;
		return g;
	}

	public static void Splash()
	{
		Make("pureplane", typeof(Renderer));
		Make("loadplane", typeof(Renderer));
		Make("Startup", typeof(startup));
	}

	public static void Menu()
	{
		// The controller survives level loads, so a menu built again keeps the first one.
		if (!GameObject.Find("GameControllerObj"))
		{
			GameObject controller = Make("GameControllerObj", typeof(AudioSource), typeof(GameController));
			controller.audio.Play();
		}
		GameObject marker = Make("GUIXZmenu", typeof(GUITexture));
		// A 13 by 13 pixel marker at the corner; Program prints its pixelInset after the menu
		// tilt.
		marker.guiTexture.pixelInset = new Rect(0, 0, 13, 13);
		marker.AddComponent(typeof(levelXZ_GUI_menu));
	}

	static GUISkin Skin()
	{
		GUISkin skin = new GUISkin();
		// Eight named custom styles; Track gives separate copies to GUIHUD's gSkin and iPadgSkin.
		skin.customStyles = new GUIStyle[] {
			new GUIStyle("RedButton"), new GUIStyle("GreenOF"), new GUIStyle("GreenBig"), new GUIStyle("Grey"),
			new GUIStyle("WindowTutorial"), new GUIStyle("WhiteText"), new GUIStyle("BlueText"), new GUIStyle("BlueButton") };
		return skin;
	}

	/// <summary>The track of GameController's world and level, with one of each level object.</summary>
	public static void Track()
	{
		Make("Directional light", typeof(Light));
		// The Track box sits at y -0.5 under the ball at y 1, and Contact uses this object's
		// collider for every landing.
		At(Make("Track", typeof(BoxCollider)), 0, -0.5f, 0);

		GameObject player = At(Make("Player", typeof(RigidController), typeof(SphereCollider), typeof(AudioSource), typeof(ThirdPersonStatus)), 0, 1, 0);
		ThirdPersonStatus status = Get<ThirdPersonStatus>(player);
		status.deathCrashSound = new AudioClip("crash", 1f);
		status.drunkSound = new AudioClip("drunk", 1f);
		status.struckSound = new AudioClip("struck", 0.2f);
		status.boostSound = new AudioClip("boost", 1f);
		status.boostStart = new AudioClip("boostStart", 0.3f);
		status.mainSound = new AudioClip("roll", 1f);
		status.jumpSound = new AudioClip("jump", 0.3f);
		status.levelCompleteSound = new AudioClip("complete", 2f);
		status.levelUncompleteSound = new AudioClip("uncomplete", 2f);
		// Grey_color and blue_glow hang under a ball child; ThirdPersonStatus.RestoreHealth finds
		// them by name when PhysMat is 0 or 4.
		GameObject ball = Make("ball");
		ball.transform.parent = player.transform;
		Make("Grey_color", typeof(Renderer)).transform.parent = ball.transform;
		Make("blue_glow", typeof(Renderer)).transform.parent = ball.transform;

		Make("ENDtime", typeof(GUIText)).guiText.enabled = false;
		Hidden(Make("GUIready", typeof(GUITexture), typeof(AudioSource)));
		Hidden(Make("GUIgo", typeof(GUITexture), typeof(AudioSource)));
		Make("GUIfps", typeof(GUIText));
		Hidden(Make("GUIloading", typeof(GUITexture)));
		Hidden(Make("GUIgamemenu", typeof(GUITexture)));
		Hidden(Make("GUIendBAD", typeof(GUITexture)));
		Hidden(Make("GUIendOK", typeof(GUITexture)));
		Make("GUIskipinfo", typeof(GUITexture));
		Make("GUIbolla", typeof(GUITexture));
		Make("GUIHUDbottom", typeof(GUITexture));
		Make("GUImphg", typeof(GUITexture));
		Make("GUIflashbut", typeof(GUITexture));
		Make("GUIhlevel", typeof(Renderer));
		Make("GUIlevelXZ", typeof(GUITexture), typeof(levelXZGUI));

		// Play switches these on.
		GUITimer timer = (GUITimer)Make("GUItime", typeof(GUIText)).AddComponent(typeof(GUITimer));
		timer.enabled = false;
		timer.iPadfont = new Font();
		timer.iPadfontmat = new Material();
		((GUImph)Make("GUImph", typeof(GUIText)).AddComponent(typeof(GUImph))).enabled = false;
		GameObject hud = Hidden(Make("GUIHUD", typeof(GUITexture), typeof(AudioSource)));
		GUIHUD hudscript = (GUIHUD)hud.AddComponent(typeof(GUIHUD));
		hudscript.enabled = false;
		hudscript.gSkin = Skin();
		hudscript.iPadgSkin = Skin();

		// Emitters are made with emit off, so none emits before a script turns it on.
		Make("zZz_pe", typeof(ParticleEmitter), typeof(AudioSource)).particleEmitter.emit = false;
		Make("Pivot_scia", typeof(TrailRenderer));
		GameObject puff = Make("Puff_Particles", typeof(ParticleEmitter), typeof(ParticleAnimator), typeof(Renderer));
		puff.particleEmitter.emit = false;
		puff.renderer.enabled = false;
		Make("BlobShadow");
		Make("aSkybox");

		// The intro clip of this world and level.
		string clip = GameController.ActualWorld == (int)Worlds.Tutorial ? "MainCam_Start_Tutorial"
			: "MainCam_Start_" + GameController.WorldStrings[GameController.ActualWorld] + "_Level" + (GameController.ActualLevel < 10 ? "0" : "") + GameController.ActualLevel;
		// The zero pad names level 3 Level03 and level 12 Level12; the camera starts at (0, 10,
		// -20), and SpecialFollow leaves it to the Animation while RigidController.animationString
		// plays.
		GameObject cam = At(Make("Main Camera", typeof(Animation)), 0, 10, -20);
		cam.animation.clip = new AnimationClip(clip, 30f);
		cam.AddComponent(typeof(SpecialFollow));

		GameObject start = Make("spawnPoint1START", typeof(ParticleEmitter), typeof(AudioSource), typeof(SingleRing));
		start.particleEmitter.emit = false;
		Respawn first = (Respawn)start.AddComponent(typeof(Respawn));
		// The start's initialRespawn is itself and the checkpoint's is the start, so both lead
		// back to one start.
		first.initialRespawn = first;
		// The checkpoint is a trigger at z 40, with its visual as a child.
		GameObject check = At(Make("Checkpoint", typeof(ParticleEmitter), typeof(AudioSource), typeof(BoxCollider)), 0, 0, 40);
		check.collider.isTrigger = true;
		Make("spawnCheckVisual", typeof(Renderer)).transform.parent = check.transform;
		Respawn second = (Respawn)check.AddComponent(typeof(Respawn));
		second.initialRespawn = first;
		second.SFXRespawnActivate = new AudioClip("checkpoint", 1f);
		second.SFXVolume = 1f;
		Make("GUIFcheckpoint", typeof(Renderer), typeof(checkpoint_animation));

		// Make already added Pickup, so the component is fetched to set its trigger and sound; the
		// coin sits at z 20.
		Pickup coin = (Pickup)At(Make("Coin", typeof(Renderer), typeof(Pickup)), 0, 1, 20).GetComponent(typeof(Pickup));
		coin.collider.isTrigger = true;
		coin.sound = new AudioClip("coin", 0.5f);
		Hidden(Make("GUItimebonus_1", typeof(GUITexture)));
		Hidden(Make("GUItimebonus_5", typeof(GUITexture)));

		// A trigger at z 30 with dangerType left at its default; the four balloons carry the names
		// DangerTrigger finds, each texture named after its object.
		At(Make("Danger", typeof(BoxCollider), typeof(DangerTrigger)), 0, 0, 30).collider.isTrigger = true;
		foreach (string balloon in new string[] { "BalloonHoleDanger", "BalloonSlopeDanger", "BalloonCurveDanger", "BalloonGenericDanger" })
			Hidden(Make(balloon, typeof(GUITexture))).guiTexture.texture = new Texture2D(64, 64) { name = balloon };

		Teleport pad = (Teleport)At(Make("Teleport", typeof(BoxCollider), typeof(AudioSource)), 10, 0, 50).AddComponent(typeof(Teleport));
		// The pad at z 50 sends to a destination 30 units further along z.
		pad.destination = At(Make("TeleportDestination"), 10, 0, 80).transform;

		LiftMover lift = (LiftMover)At(Make("Lift", typeof(AudioSource), typeof(LiftMover)), -10, 0, 60).GetComponent(typeof(LiftMover));
		lift.ylimitmin = 0;
		lift.ylimitmax = 5;
		lift.ClangSfx = new AudioClip("clang", 0.5f);

		GameObject metro = At(Make("Metro", typeof(BoxCollider), typeof(LiftMoverZXtrigger)), 20, 0, 70);
		metro.collider.isTrigger = true;
		LiftMoverZXtrigger metroMover = Get<LiftMoverZXtrigger>(metro);
		// The metro starts at its min corner, in direction 0; once activated, both axes have 10
		// units to go at 0.2 a frame, so both limits are reached after about 50 frames, 1 s, and
		// it turns.
		metroMover.xlimitmin = 20;
		metroMover.xlimitmax = 30;
		metroMover.zlimitmin = 70;
		metroMover.zlimitmax = 80;
		GameObject sponda = At(Make("MetroSponda", typeof(BoxCollider), typeof(AudioSource)), 20, 0, 70);
		// The sponda is parented to the metro at the same point, so it moves with it.
		sponda.transform.parent = metro.transform;
		sponda.AddComponent(typeof(metroSponda));

		// UfoTrigger at z 85 is given the UFOsel transform; the separate UFO object carries its
		// own TrigUfo.
		GameObject ufo = At(Make("UFOsel", typeof(AudioSource), typeof(TrigUfo)), 0, 20, 90);
		((UfoTrigger)At(Make("UfoTrigger", typeof(UfoTrigger)), 0, 0, 85).GetComponent(typeof(UfoTrigger))).UfoObj = ufo.transform;
		Make("UFO", typeof(TrigUfo));

		Make("Mover", typeof(ObjectMover));
		Make("Mover2", typeof(ObjectMover2));
		Make("MovingLight", typeof(Light), typeof(LightMover));
		Make("Rotator", typeof(ObjectRotator));
		Make("RotatorSlow", typeof(ObjectRotatorSlow));
		Make("Hammer", typeof(Rigidbody), typeof(Hammerover));
		Make("Police", typeof(PoliceObject));
		GameObject pin = At(Make("Pin", typeof(Rigidbody), typeof(Pincollision)), 5, 0, 100);
		// Both pins are kinematic; DroppedPin starts 5 units up and moves only through
		// DroppableMover until its first collision.
		pin.rigidbody.isKinematic = true;
		Get<Pincollision>(pin).sound = new AudioClip("pin", 0.5f);
		GameObject droppedPin = At(Make("DroppedPin", typeof(Rigidbody), typeof(Pincollision), typeof(DroppableMover)), 6, 5, 100);
		droppedPin.rigidbody.isKinematic = true;
		Get<Pincollision>(droppedPin).sound = new AudioClip("pin", 0.5f);

		Make("LevelStatus", typeof(LevelStatus));
	}

	/// <summary>The OpenFeint test scene: one object with OpenFeintTest.</summary>
	public static void OpenFeintScene()
	{
		// One object, which Main builds alone and runs for three frames.
		Make("OpenFeint", typeof(OpenFeintTest));
	}
}
