/*
 * Plays a track from loading through the race: setup of the ball, HUD and intro per track and
 * screen size, hydrogen refill, the intro flyby and skip, steering, jump, boost, pause menu,
 * falling off and idle sleep. Shown checks the host's draw list for a text, and Tap presents a
 * single began touch for exactly one frame and then clears it. Timings are checked as counts of
 * 0.02 s frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests
{
	static bool Shown(string text)
	{
		return Host.Drawn.Any(r => r.Text == text);
	}

	static void Tap(float x, float y)
	{
		Host.Touches = new Touch[] { new Touch(x, y, TouchPhase.Began) };
		Host.Frame(0.02f);
		Host.Touches = new Touch[0];
	}

	[Fact]
	public void Job06_LevelStart_BuildsTheBallHudAndIntroForTheTrackAndTheTutorial()
	{
		Fresh.Boot();
		// PhysMat 7 is expected to give the soccer ball material with maximum bounce combine, mass
		// 20, and gravity off until the race starts.
		GameController.PhysMat = 7;
		GameController.ActualWorld = 1;
		GameController.ActualLevel = 6;
		Host.LoadLevel("DummyScene");
		Host.Frame(0.02f);
		GameObject player = Fresh.Player, ball = GameObject.Find("playerobj");
		Assert.False(GameObject.Find("Grey_color"));
		Assert.Equal(0.0625f, ball.transform.localScale.x);
		Assert.Equal(8, ball.layer);
		Assert.False(ball.renderer.enabled);
		Assert.Equal(0.6f, ((SphereCollider)player.collider).radius);
		Assert.Equal("Soccer ball", player.collider.material.name);
		Assert.Equal(PhysicMaterialCombine.Maximum, player.collider.material.bounceCombine);
		Assert.Equal(20f, player.rigidbody.mass);
		Assert.False(player.rigidbody.useGravity);
		Assert.Equal(new Rect(-474, -181, 98, 98), GameObject.Find("GUIflashbut").guiTexture.pixelInset);
		Assert.Equal(new Rect(-512, -384, 1024, 768), GameObject.Find("GUIgamemenu").guiTexture.pixelInset);
		Assert.Equal(280f, GameObject.Find("GUIskipinfo").guiTexture.pixelInset.y);
		Assert.Equal("MainCam_Start_West_Level06", RigidController.animationString);
		Host.Frames(60, 0.02f);
		Assert.True(Shown("West - City Escape"));

		// Rebuilding the tutorial track at 800x480 moves the HUD insets, swaps the plain skybox
		// for the iPad skybox clone, and picks the tutorial camera animation.
		Fresh.Track(5, 1, 800, 480);
		Assert.Equal("MainCam_Start_Tutorial", RigidController.animationString);
		Assert.False(GameObject.Find("aSkybox"));
		Assert.True(GameObject.Find("bSkybox_ipad(Clone)"));
		Assert.Equal(-390f, GameObject.Find("GUIflashbut").guiTexture.pixelInset.x);
		Assert.Equal(200f, GameObject.Find("GUIskipinfo").guiTexture.pixelInset.y);
		Assert.Equal(-306f, GameObject.Find("GUIHUDbottom").guiTexture.pixelInset.y);
		Host.Frames(60, 0.02f);
		Assert.True(Shown("Tutorial - Tutorial"));
	}

	[Theory]
	[InlineData(30, 200, 100, 130)]
	[InlineData(30, 50, 80, 0)]
	[InlineData(90, 50, 100, 40)]
	public void Job06_HydrogenAutoRefill_TopsUpTheTankFromTheReserve(int left, int total, int expectedLeft, int expectedTotal)
	{
		Fresh.Boot();
		GameController.HydrogenLeft = left;
		GameController.TotalHydrogen = total;
		Host.LoadLevel("DummyScene");
		Host.Frame(0.02f);
		Assert.Equal(expectedLeft, GameController.HydrogenLeft);
		Assert.Equal(expectedTotal, GameController.TotalHydrogen);
		Assert.Equal(expectedLeft, PlayerPrefs.GetInt("NumSvL"));
		Assert.Equal(expectedTotal, PlayerPrefs.GetInt("NumTvL"));
	}

	[Fact]
	public void Job07_IntroFlyby_NameWindowThenSkipToReadyGoAndPlayFromTheStart()
	{
		Fresh.Track();
		PlayerPrefs.SetString("East1_time", "0'58''.12");
		GameObject.Find("spawnPoint1START").transform.position = new Vector3(4, 2, 6);
		// The name window appears within 60 frames, and the local best is shown by frame 500.
		Host.Frames(60, 0.02f);
		Assert.True(Shown("East - Easypeezy"));
		Host.Frames(440, 0.02f);
		Assert.True(Shown("Local Best: 0'58''.12"));
		GameController.adManager.HideAd();
		// Two simultaneous began touches skip the flyby, hide the skip hint, and show the banner
		// again after HideAd.
		Host.Touches = new Touch[] { new Touch(300, 300, TouchPhase.Began), new Touch(700, 300, TouchPhase.Began) };
		Host.Frame(0.02f);
		Host.Touches = new Touch[0];
		GameObject ready = GameObject.Find("GUIready"), go = GameObject.Find("GUIgo");
		Assert.True(ready.guiTexture.enabled && ready.audio.isPlaying);
		Assert.False(GameObject.Find("GUIskipinfo").guiTexture.enabled);
		Assert.True(AndroidDevice.BannerShown);
		// GO takes over from READY on the 99th frame after the skip.
		Host.Frames(98, 0.02f);
		Assert.False(go.guiTexture.enabled);
		Host.Frame(0.02f);
		Assert.True(go.guiTexture.enabled && go.audio.isPlaying);
		Assert.False(ready.guiTexture.enabled);
		Host.Frames(50, 0.02f);
		GameObject player = Fresh.Player;
		// The ball is placed one unit above the spawn point, (4,2,6) becomes (4,3,6), with gravity
		// on and a single spawn particle emitted.
		Assert.Equal(new Vector3(4, 3, 6), player.transform.position);
		Assert.True(player.rigidbody.useGravity);
		Assert.Equal(1, GameObject.Find("spawnPoint1START").particleEmitter.emitted);
		Assert.True(GameObject.Find("GUIHUD").guiTexture.enabled);
		Assert.True(GameObject.Find("GUItime").guiText.enabled);
		Assert.True(((GUITimer)GameObject.Find("GUItime").GetComponent(typeof(GUITimer))).enabled);
		Assert.False(go.guiTexture.enabled);
		player.rigidbody.angularVelocity = new Vector3(3, 0, -1);
		Host.Frame(0.02f);
		Assert.Equal("8", GameObject.Find("GUImph").guiText.text);
	}

	[Fact]
	public void Job07_TargetTime_ShowsMinutesSecondsAndUnpaddedHundredths()
	{
		Fresh.Track(3, 7);
		Host.Frames(200, 0.02f);
		// Unlike the race timer, the target time shows hundredths unpadded, so this level's target
		// is shown as "2'30''.0".
		Assert.True(Shown("Target Time: 2'30''.0"));
	}

	[Theory]
	[InlineData(1, "1st")]
	[InlineData(2, "2nd")]
	[InlineData(3, "3rd")]
	[InlineData(11, "11th")]
	[InlineData(12, "12th")]
	[InlineData(13, "13th")]
	[InlineData(21, "21st")]
	[InlineData(112, "112th")]
	public void Job07_RankSuffix_ShowsFromThreeToEightSecondsIntoTheIntro(int rank, string text)
	{
		Fresh.Track();
		GameController.OFLoggedIn = true;
		GameController.PlayerRank = rank;
		// The rank shows on frames 150 to 399, which is 3 s to 8 s at 0.02 s per frame.
		Host.Frames(149, 0.02f);
		Assert.False(Shown("Your Rank: " + text));
		Host.Frame(0.02f);
		Assert.True(Shown("Your Rank: " + text));
		Host.Frames(249, 0.02f);
		Assert.True(Shown("Your Rank: " + text));
		Host.Frame(0.02f);
		Assert.False(Shown("Your Rank: " + text));
	}

	[Fact]
	public void Job08_Steering_FilteredTiltOrMouseTiltsGravityOnlyOnTheGround()
	{
		Fresh.Play();
		Host.Acceleration = new Vector3(0.1f, 0.5f, -0.86f);
		Host.Frame(0.02f);
		// each reading moves the filter a sixth of the way
		Assert.Equal(0.1f / 6, RigidController.dir.z, 4);
		// Tilt x feeds dir.z, and the negated tilt y feeds dir.x.
		Assert.Equal(-0.5f / 6, RigidController.dir.x, 4);
		Host.Frames(60, 0.02f);
		Assert.Equal(0.1f, RigidController.dir.z, 3);
		// dir.x would settle at -0.5 but stops at -0.225, so that value acts as a limit, while
		// dir.z settles freely at 0.1. Gravity is 30 times dir: -6.75 on x and 3 on z.
		Assert.Equal(-0.225f, RigidController.dir.x);
		Assert.Equal(-6.75f, Physics.gravity.x, 3);
		Assert.Equal(3f, Physics.gravity.z, 2);
		Rect marker = GameObject.Find("GUIlevelXZ").guiTexture.pixelInset;
		// The position marker moves 144 pixels per unit of dir from its base position.
		Assert.Equal(209 * 1024 / 480f - 0.225f * 144, marker.x, 2);
		Assert.Equal(132 * 2.4f + 0.1f * 144, marker.y, 1);
		RigidController.InvertControls = true;
		GameController.invertedZ = true;
		Host.Frame(0.02f);
		// With both invert flags set, the axes swap roles and signs.
		Assert.Equal(-0.1f, RigidController.dir.x, 3);
		Assert.Equal(0.225f, RigidController.dir.z);
		Fresh.Contact("OnCollisionExit");
		Host.Frame(0.02f);
		// Off the ground the tilt no longer acts on gravity, so x and z both drop to 0.
		Assert.Equal(0f, Physics.gravity.x);
		Assert.Equal(0f, Physics.gravity.z);

		Fresh.Play(platform: RuntimePlatform.WindowsPlayer);
		Host.SetAxis("Mouse X", 0.1f);
		Host.SetAxis("Mouse Y", -0.5f);
		Host.Frame(0.02f);
		// On the desktop player the mouse axes replace tilt, and the same 0.225 limit is hit at
		// once.
		Assert.Equal(-0.1f, RigidController.dir.x);
		Assert.Equal(0.225f, RigidController.dir.z);
	}

	[Fact]
	public void Job09_Jump_NewTouchOnTheGroundLaunchesAtFiveNotAgainWithinFiveSteps()
	{
		Fresh.Play();
		Rigidbody body = Fresh.Player.rigidbody;
		body.velocity = new Vector3(1, 0, 0);
		// Moving and five frames in, a tap on the ground launches at 5 upward.
		Host.Frames(5, 0.02f);
		Tap(512, 384);
		Assert.Equal(5f, body.velocity.y);
		Assert.Equal(13, ThirdPersonStatus.health);
		Assert.Contains("PlayOneShot: jump", Host.Logged);
		// Taps on the next four frames do nothing, and the fifth launches again.
		for (int step = 1; step < 5; step++)
		{
			body.velocity = new Vector3(1, 0, 0);
			Tap(512, 384);
			Assert.Equal(0f, body.velocity.y);
		}
		Tap(512, 384);
		Assert.Equal(5f, body.velocity.y);
	}

	[Fact]
	public void Job10_Boost_SpeedsUpToFortyFiveWhileHydrogenLastsThenNormalTrail()
	{
		Fresh.Play();
		Rigidbody body = Fresh.Player.rigidbody;
		TrailRenderer trail = (TrailRenderer)GameObject.Find("Pivot_scia").GetComponent(typeof(TrailRenderer));
		GUITexture button = GameObject.Find("GUIflashbut").guiTexture;
		Material normal = trail.material;
		// the HUD fades the button in over 2 s
		Host.Frames(120, 0.02f);
		body.velocity = new Vector3(20, 0, 10);
		Host.Touches = new Touch[] { new Touch(50, 50, TouchPhase.Began) };
		Host.Frame(0.02f);
		// Each boosted frame multiplies horizontal velocity by 1.025 (20 to 20.5, 10 to 10.25) and
		// spends one unit of hydrogen.
		Assert.Equal(20.5f, body.velocity.x, 4);
		Assert.Equal(10.25f, body.velocity.z, 4);
		Assert.Equal(99, GameController.HydrogenLeft);
		Assert.Equal("trailboost", trail.material.name);
		Assert.Equal(0.45f, trail.time);
		Assert.Contains("PlayOneShot: boostStart", Host.Logged);
		Assert.Equal(0.85f - 1 / 166f, button.color.r, 4);
		body.velocity = new Vector3(30, 0, 14.5f);
		Host.Frames(2, 0.02f);
		Assert.Equal(30.75f, body.velocity.x, 4);
		Assert.Equal(97, GameController.HydrogenLeft);
		// With the tank empty, the normal trail and its 0.35 s time return, speed is unchanged,
		// and the button dims to 0.25 red.
		GameController.HydrogenLeft = 0;
		Host.Frame(0.02f);
		Assert.Same(normal, trail.material);
		Assert.Equal(0.35f, trail.time);
		Assert.Equal(30.75f, body.velocity.x, 4);
		Assert.Equal(0.25f, button.color.r);
	}

	[Fact]
	public void Job11_PauseMenu_StopsTimeResumesRestartsAndTheCornerRecalibrates()
	{
		Fresh.Play();
		GameObject menu = GameObject.Find("GUIgamemenu");
		// The top-left tap opens the pause menu. Time and physics stop, the banner hides, and the
		// menu shows the target time and the track title.
		Tap(50, 700);
		Assert.True(menu.guiTexture.enabled);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(0f, Time.fixedDeltaTime);
		Assert.False(AndroidDevice.BannerShown);
		Assert.True(Shown("RESUME") && Shown("RESTART") && Shown("MAIN MENU"));
		Assert.True(Shown("1'0''.0") && Shown("East - level 1: ''Easypeezy''"));
		Host.Click("RESUME");
		Host.Frame(0.02f);
		Assert.False(menu.guiTexture.enabled);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0.02f, Time.fixedDeltaTime, 5);
		Assert.True(AndroidDevice.BannerShown);
		Host.Acceleration = new Vector3(0.6f, 0f, -0.8f);
		Host.Frames(60, 0.02f);
		Assert.Equal(0.225f, RigidController.dir.z);
		// The top-right tap recalibrates the tilt, bringing dir.z from its 0.225 limit back to
		// about 0, and plays the HUD sound.
		Tap(950, 700);
		Assert.Equal(0f, RigidController.dir.z, 3);
		Assert.True(GameObject.Find("GUIHUD").audio.isPlaying);
		Tap(50, 700);
		Host.Click("RESTART");
		Host.Frame(0.02f);
		Assert.Equal("DummyScene", Host.LevelsAsked.Last());
		// RESTART also restores timeScale, so the reloaded scene does not start frozen.
		Assert.Equal(1f, Time.timeScale);

		Fresh.Play(platform: RuntimePlatform.WindowsPlayer);
		menu = GameObject.Find("GUIgamemenu");
		// On the desktop player, tab opens the menu and escape closes it.
		Host.PressKey("tab");
		Host.Frame(0.02f);
		Assert.True(menu.guiTexture.enabled);
		Assert.Equal(0f, Time.timeScale);
		Host.PressKey("escape");
		Host.Frame(0.02f);
		Assert.False(menu.guiTexture.enabled);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void Job13_FallingOff_CostsHealthEveryElevenStepsVanishesAtTwoDiesAtZero()
	{
		Fresh.Play();
		GameObject player = Fresh.Player;
		Fresh.Contact("OnCollisionExit");
		// Health starts at 6 and falls by one every 11 frames in the air, so frame 44 brings it to
		// 2, and the ball is hidden one frame later.
		Host.Frames(43, 0.02f);
		Assert.Equal(3, ThirdPersonStatus.health);
		Assert.True(GameObject.Find("Grey_color").renderer.enabled);
		Host.Frame(0.02f);
		Assert.Equal(2, ThirdPersonStatus.health);
		Host.Frame(0.02f);
		Assert.False(GameObject.Find("Grey_color").renderer.enabled);
		player.transform.position = new Vector3(3, -30, 3);
		Host.Frames(20, 0.02f);
		Assert.Equal(1, ThirdPersonStatus.health);
		// Health reaching 0 respawns the ball at the start with full health of 6 and makes it
		// visible.
		Host.Frame(0.02f);
		Assert.Equal(new Vector3(0, 1, 0), player.transform.position);
		Assert.Equal(6, ThirdPersonStatus.health);
		Assert.True(GameObject.Find("Grey_color").renderer.enabled);
		Host.Frames(45, 0.02f);
		Assert.False(GameObject.Find("blue_glow").renderer.enabled);
		// The glow turns off after long enough in the air, and touching down brings it back
		// without costing health.
		Fresh.Contact("OnCollisionEnter");
		Assert.Equal(6, ThirdPersonStatus.health);
		Assert.True(GameObject.Find("blue_glow").renderer.enabled);
	}

	[Fact]
	public void Job14_IdleSleep_StillForOneSecondShowsZzzAndDimsUntilInput()
	{
		Fresh.Play();
		GameObject zzz = GameObject.Find("zZz_pe");
		Light light = GameObject.Find("Directional light").light;
		// 50 still frames is one second, so the zZz emitter starts on frame 50, half a unit above
		// the ball.
		Host.Frames(49, 0.02f);
		Assert.False(zzz.particleEmitter.emit);
		Host.Frame(0.02f);
		Assert.True(zzz.particleEmitter.emit);
		Assert.Equal(1.5f, zzz.transform.position.y, 4);
		Host.Frames(20, 0.02f);
		// 20 more frames dim the light to 0.895. Any touch, even stationary, restores it, stops
		// the emitter and gives the ball some upward velocity.
		Assert.Equal(0.895f, light.intensity, 4);
		Host.Touches = new Touch[] { new Touch(512, 384, TouchPhase.Stationary) };
		Host.Frame(0.02f);
		Assert.False(zzz.particleEmitter.emit);
		Assert.Equal(1f, light.intensity);
		Assert.True(Fresh.Player.rigidbody.velocity.y > 0f);
	}
}
