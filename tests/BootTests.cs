/*
 * Tests of the boot flow: the splash timing, device class and scale from the screen size,
 * first-launch settings and their save on quit, accelerometer calibration, the menu tilt marker,
 * and the OpenFeint test scene. Each test first restores the game's static fields through Fresh,
 * then resets or boots the engine, then steps game time with Host.Frame or Host.Frames. Assertions
 * read scene objects, static GameController fields, PlayerPrefs and the AndroidDevice fakes.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BootTests
{
	[Fact]
	public void Job01_Splash_FadesInShowsLoadplaneAndAsksForLogoscreenOnceAfterFourSeconds()
	{
		// Static fields are restored before Host.Reset, and the splash scene is loaded directly
		// without the menu boot that Fresh.Boot would run.
		Fresh.Process();
		Host.Reset(1024, 768);
		Scenes.Register();
		Host.LoadLevel("splash");
		GameObject plane = GameObject.Find("pureplane");
		// Frame counts as game time: 15 × 0.02 = 0.3 s fading in; at 2.9 s no loadplane yet; at
		// 3.3 s it exists but no level is asked for; at 4.1 s exactly one request, for logoscreen.
		Host.Frames(15, 0.02f);
		Assert.Equal(0.6f, plane.renderer.material.color.a, 2);
		Host.Frames(130, 0.02f);
		Assert.False(GameObject.Find("loadplane"));
		Host.Frames(20, 0.02f);
		Assert.True(GameObject.Find("loadplane"));
		Assert.Empty(Host.LevelsAsked);
		Host.Frames(40, 0.02f);
		Assert.Equal(new[] { "logoscreen" }, Host.LevelsAsked);
	}

	[Fact]
	public void Job02_Boot_SetsDeviceClassWorldsShopTextStartsServicesAndSurvivesLoads()
	{
		// With 1280×752, multipw = 1280 / 480 ≈ 2.667 and multiph = 752 / 320 = 2.35.
		// samsungTablet is expected true here, while the theory row for 1280×800 expects it false.
		Fresh.Boot(1280, 752);
		Assert.True(GameController.oniPad);
		Assert.False(GameController.fourthGen);
		Assert.True(GameController.samsungTablet);
		Assert.Equal(1280 / 480f, GameController.multipw);
		Assert.Equal(752 / 320f, GameController.multiph);
		Assert.Equal(4, GameController.loginOffset);
		Assert.Equal(new[] { "South", "West", "North", "East", "OuterSpace", "Tutorial" }, GameController.WorldStrings);
		Assert.Equal(3, GameController.ActualWorld);
		// With no network, item 9 gets the price "NA" and a title that is also written to
		// PlayerPrefs under "Item9Title".
		Assert.Equal("NA", GameController.priceShopItems[9]);
		Assert.Equal("Network not reachable", GameController.titleShopItems[9]);
		Assert.Equal("Network not reachable", PlayerPrefs.GetString("Item9Title"));
		Assert.True(GameController.openFeint.isInitialized());
		Assert.True(AndroidDevice.LoggedIn);
		Assert.True(GameController.adManager.isAdVisible());
		Assert.True(AndroidDevice.BannerShown);
		GameController.vibration.Vibrate(100);
		Assert.Equal(new[] { "vibrate 100" }, AndroidDevice.VibratorCalls);
		GameObject controller = GameObject.Find("GameControllerObj");
		// Reloading a scene must keep the controller: Assert.Same checks that it is the very same
		// object, not a new one.
		Host.LoadLevel("splash");
		Assert.True(GameObject.Find("pureplane"));
		Assert.Same(controller, GameObject.Find("GameControllerObj"));
	}

	[Fact]
	public void Job03_Settings_FirstLaunchWritesDefaultsQuitSavesAndLaterLaunchReadsThem()
	{
		Fresh.Boot();
		// A first launch is expected to write these defaults to PlayerPrefs.
		Assert.Equal(1, PlayerPrefs.GetInt("FirstLaunch"));
		Assert.Equal(30f, PlayerPrefs.GetFloat("Sensit"));
		Assert.Equal(20f, PlayerPrefs.GetFloat("CamSensi"));
		Assert.Equal(1, PlayerPrefs.GetInt("CameraTiltBolInt"));
		Assert.Equal(100, PlayerPrefs.GetInt("NumSvL"));
		Assert.Equal(1, PlayerPrefs.GetInt("ffE"));
		Assert.Equal(0, PlayerPrefs.GetInt("unlocked_East"));
		GameController.Sensib = 12;
		GameController.CameraTilt = false;
		GameController.HydrogenLeft = 40;
		// Quit is expected to save the changed statics to PlayerPrefs. Afterwards, calls to each
		// of the three Android plugins are expected to throw AndroidJavaException.
		Host.Quit();
		Assert.Equal(12f, PlayerPrefs.GetFloat("Sensit"));
		Assert.Equal(0, PlayerPrefs.GetInt("CameraTiltBolInt"));
		Assert.Equal(40, PlayerPrefs.GetInt("NumSvL"));
		Assert.Equal(1, PlayerPrefs.GetInt("ffE"));
		Assert.Throws<AndroidJavaException>(() => GameController.openFeint.OpenDashboard());
		Assert.Throws<AndroidJavaException>(() => GameController.adManager.RefreshAd());
		Assert.Throws<AndroidJavaException>(() => GameController.vibration.Cancel());

		// A second launch is simulated by destroying the controller and restoring statics.
		// PlayerPrefs must keep what was saved at quit, and one frame lets the loaded scene's
		// scripts run before the fields are read.
		Object.Destroy(GameObject.Find("GameControllerObj"));
		Fresh.Process();
		Host.LoadLevel("logoscreen");
		Host.Frame(0.02f);
		Assert.Equal(1, GameController.FirstLaunch);
		Assert.Equal(12f, GameController.Sensib);
		Assert.Equal(20f, GameController.CamSensib);
		Assert.False(GameController.CameraTilt);
		Assert.Equal(40, GameController.HydrogenLeft);
	}

	[Fact]
	public void Job04_Calibration_MapsThePoseToFlatKeepsLengthsAndSetsInvertedZ()
	{
		Fresh.Boot();
		GameController gc = (GameController)GameObject.Find("GameControllerObj").GetComponent(typeof(GameController));
		// The pose is a unit vector: 0.1296 + 0.2304 + 0.64 = 1. Calibration must map it, scaled
		// by 2, to (0, 0, -2), straight down z.
		Vector3 pose = new Vector3(0.36f, -0.48f, -0.8f);
		Host.Acceleration = pose;
		gc.CalibrateAccelerometer();
		gc.CalibrateAccelerometerByQuaternion();
		Near(new Vector3(0, 0, -2), gc.FixAcceleration(pose * 2));
		Near(new Vector3(0, 0, -2), gc.FixAccelerationByQuaternion(pose * 2));
		Vector3 other = new Vector3(1.5f, 0.5f, 0);
		// Both calibrations must agree on another vector, and the mapping keeps lengths: |(1.5,
		// 0.5, 0)| = √2.5 ≈ 1.581.
		Near(gc.FixAccelerationByQuaternion(other), gc.FixAcceleration(other));
		Assert.Equal(other.magnitude, gc.FixAcceleration(other).magnitude, 4);
		Assert.False(GameController.invertedZ);
		// A pose with positive z is expected to flip the matrix (m00 < 0) and set invertedZ.
		Host.Acceleration = new Vector3(0.8f, 0, 0.6f);
		gc.CalibrateAccelerometer();
		Assert.True(GameController.calibrationMatrix.m00 < 0);
		Assert.True(GameController.invertedZ);
	}

	[Fact]
	public void Job05_MenuTiltMarker_FilteredTiltOrMouseSetsGravityAndMovesMarker()
	{
		Fresh.Boot(1024, 600);
		Host.Acceleration = new Vector3(0.12f, -0.18f, -0.976f);
		Host.Frame(0.02f);
		// one filter step from flat moves a sixth of the way: x 0.02, y -0.03; gravity 0.03 * Sensib 30 * 10
		Assert.Equal(9f, Physics.gravity.x, 3);
		// At 1024×600 the marker moves 144 pixels per unit of filtered tilt: x = 379 + 0.03 × 144
		// = 383.32 and y = 170 + 0.02 × 144 = 172.88. Its width is 19.
		Rect inset = GameObject.Find("GUIXZmenu").guiTexture.pixelInset;
		Assert.Equal(379 + 0.03f * 144, inset.x, 3);
		Assert.Equal(170 + 0.02f * 144, inset.y, 3);
		Assert.Equal(19f, inset.width);

		// On a desktop player the mouse axes take the place of the accelerometer.
		Fresh.Boot(480, 320, RuntimePlatform.WindowsPlayer);
		Host.SetAxis("Mouse X", 0.1f);
		Host.SetAxis("Mouse Y", -0.05f);
		Host.Frame(0.02f);
		Assert.Equal(-3f, Physics.gravity.x, 4);
		inset = GameObject.Find("GUIXZmenu").guiTexture.pixelInset;
		// At 480×320 the scale is 64: x = 201 − 0.1 × 64 = 194.6, y = 90 + 0.05 × 64 = 93.2, and
		// the marker is 13 wide.
		Assert.Equal(201 - 0.1f * 64, inset.x, 3);
		Assert.Equal(90 + 0.05f * 64, inset.y, 3);
		Assert.Equal(13f, inset.width);
	}

	[Fact]
	public void Job33_OpenFeintTestScene_FourButtonsFollowLoginAndSayWhenCredentialsAreMissing()
	{
		// The test scene is built directly with no boot. Before login, all four buttons are drawn
		// disabled and the first reports missing login data.
		Fresh.Process();
		Host.Reset(1024, 768);
		Host.Build(Scenes.OpenFeintScene);
		Host.Frame(0.02f);
		Assert.Equal(new[] { "Error: Provide OpenFeint login data", "Open OpenFeint Dashboard", "Submit score (42) to ", "Submit achievement (1337) to OpenFeint" },
			Host.Drawn.Select(r => r.Text));
		Assert.All(Host.Drawn, r => Assert.False(r.Enabled));
		AndroidDevice.LoggedIn = true;
		Host.Click("Open OpenFeint Dashboard");
		Host.Frame(0.02f);
		Assert.Equal("OpenFeint Initialized", Host.Drawn[0].Text);
		// After login and a click, buttons one and three stay disabled, two and four are enabled,
		// and the dashboard call is logged.
		Assert.Equal(new[] { false, true, false, true }, Host.Drawn.Select(r => r.Enabled));
		Assert.Contains("OpenFeint: OpenDashboard", Host.Logged);
	}

	/// <summary>
	/// Rows give the expected scale as width / 480 and height / 320. For example, 1024×768 gives
	/// 2.1333 and 2.4. Widths of 1024 and over count as iPad, 960×640 as fourth generation, and
	/// loginOffset is 7, 2 or 4 accordingly.
	/// </summary>
	[Theory]
	[InlineData(480, 320, false, false, 1f, 1f, 7)]
	[InlineData(960, 640, false, true, 2f, 2f, 2)]
	[InlineData(1024, 768, true, false, 2.1333f, 2.4f, 4)]
	[InlineData(1280, 800, true, false, 2.6667f, 2.5f, 4)]
	[InlineData(1024, 600, true, false, 2.1333f, 1.875f, 4)]
	public void Rule_DeviceClassAndScale_FromScreenSize(int width, int height, bool oniPad, bool fourthGen, float multipw, float multiph, int loginOffset)
	{
		Fresh.Boot(width, height);
		Assert.Equal(oniPad, GameController.oniPad);
		Assert.Equal(fourthGen, GameController.fourthGen);
		Assert.Equal(multipw, GameController.multipw, 3);
		Assert.Equal(multiph, GameController.multiph, 3);
		Assert.Equal(loginOffset, GameController.loginOffset);
		Assert.False(GameController.samsungTablet);
	}

	/// <summary>
	/// Passes when the two vectors lie within 1e-4 of each other.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 1e-4f, expected + " != " + actual);
	}
}
