/*
 * Exercises what happens when a level ends or the ball lands hard: fall damage, dizziness, level
 * completion and scoring, the results panel and its buttons, incoming challenges, tutorial popups,
 * and the race timer and HUD fades. Land and Finish are the shared drivers; each test starts from
 * Fresh.Play and then reads static game fields, player prefs, logged host calls and the fake
 * device's vibrator, score and achievement records. Most timing checks count frames of 0.02 s
 * rather than reading clocks.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ResultsTests
{
	/// <summary>
	/// Lifts the player height units above its resting y of 1 and sends a collision exit, then puts
	/// it back and sends a collision enter. The order matters: the landing tests expect the fall
	/// height to pick between puffs, dizziness and death.
	/// </summary>
	static void Land(float height)
	{
		Fresh.Player.transform.position = new Vector3(0, 1 + height, 0);
		Fresh.Contact("OnCollisionExit");
		Fresh.Player.transform.position = new Vector3(0, 1, 0);
		Fresh.Contact("OnCollisionEnter");
	}

	static void Finish(float seconds)
	{
		// Setting the start that far back makes the timer read exactly seconds, and the
		// zero-length frame updates without adding time before LevelCompleted runs.
		GUITimer.startTime = Time.time - seconds;
		Host.Frame(0f);
		((LevelStatus)GameObject.Find("LevelStatus").GetComponent(typeof(LevelStatus))).LevelCompleted();
	}

	[Fact]
	public void Job12_Landing_KillsOverFiveMakesDizzyOverThreeElsePuffs()
	{
		Fresh.Play();
		// After this checkpoint is entered, the respawn that follows the fatal landing is expected
		// at (0,1,40) instead of the start at (0,1,0).
		GameObject.Find("Checkpoint").SendMessage("OnTriggerEnter", Fresh.Player.collider);
		Host.Logged.Clear();
		AndroidDevice.VibratorCalls.Clear();
		// 2 is below both thresholds, so only the struck sound and two visible puffs are expected.
		Land(2f);
		Assert.Contains("PlayOneShot: struck", Host.Logged);
		Assert.Equal(2, Host.Objects.Count(g => g.name == "Puff_Particles(Clone)" && g.renderer.enabled));
		// 4 is over three but not over five, so isDrunk starts at 1 and two bird clones plus the
		// drunk clip appear.
		Land(4f);
		Assert.Equal(1, RigidController.isDrunk);
		Assert.Equal(2, Host.Objects.Count(g => g.name == "Drunk_Birds(Clone)"));
		Assert.Equal("drunk", GameObject.Find("One shot audio").audio.clip.name);
		// isDrunk grows by one per frame: 1 + 499 = 500. The next frame ends the spell, resets it
		// to 0 and removes the birds.
		Host.Frames(499, 0.02f);
		Assert.Equal(500, RigidController.isDrunk);
		Host.Frame(0.02f);
		Assert.Equal(0, RigidController.isDrunk);
		Assert.False(GameObject.Find("Drunk_Birds(Clone)"));
		// 6 is over five, so the landing is fatal and spawns the crumble clone.
		Land(6f);
		Assert.True(GameObject.Find("sbriciola(Clone)"));
		// The player stays hidden at the rest position for 49 frames. The 50th frame shows it
		// again at the checkpoint and removes the crumble clone.
		Host.Frames(49, 0.02f);
		Assert.False(GameObject.Find("Grey_color").renderer.enabled);
		Assert.Equal(new Vector3(0, 1, 0), Fresh.Player.transform.position);
		Host.Frame(0.02f);
		Assert.True(GameObject.Find("Grey_color").renderer.enabled);
		Assert.Equal(new Vector3(0, 1, 40), Fresh.Player.transform.position);
		Assert.False(GameObject.Find("sbriciola(Clone)"));
		// Assert.Equal compares the whole sequence, so both the number of vibrator calls over the
		// three landings and their order are fixed.
		Assert.Equal(new[] { "vibrate 50", "vibrate 20,25,20,25,44,30,25,40,25,50,25,70,77,60,50,55,50,40,20,30,77,50,10,250,50,40,25,50,25,70,77,60,50,55,50,40,20,30,77,50,10,300,40,25,50,25,70,77,60,50,55,50,40,20,30,77,50,10 repeat -1", "cancel", "vibrate 250" }, AndroidDevice.VibratorCalls);
	}

	[Fact]
	public void Job15_LevelCompleted_ScoresUnderTargetSavesReportsAndOffersResults()
	{
		Fresh.Play();
		Finish(45.505f);
		// 45.505 is shown as "0'45''.50": the hundredths are cut off, not rounded.
		Host.Frame(0.02f);
		Assert.Equal("0'45''.50", GameObject.Find("ENDtime").guiText.text);
		Assert.True(GameObject.Find("GUIendOK").guiTexture.enabled);
		Assert.Contains("PlayClipAtPoint: complete", Host.Logged);
		// The LocalBest data shows that 20 more seconds (65.505 instead of 45.505) costs exactly
		// 6000 points.
		Assert.Equal(5450, AndroidDevice.Scores["736377"]);
		Assert.Equal(100f, AndroidDevice.Achievements[958402]);
		// 20 here comes from level 1 alone. WorldProgress shows three counted levels giving 60, so
		// each counted level is worth 20.
		Assert.Equal(20f, AndroidDevice.Achievements[958442]);
		Assert.Equal(1, PlayerPrefs.GetInt("East1_unlocked"));
		Assert.Equal(5450, PlayerPrefs.GetInt("East1_score"));
		Assert.Equal("0'45''.50", PlayerPrefs.GetString("East1_time"));
		Host.Frames(6, 0.02f);
		Assert.False(GameObject.Find("GUIHUD").guiTexture.enabled);
		Assert.False(GameObject.Find("GUImphg").guiTexture.enabled);
		// Counting the finish frame, 1 + 6 + 157 = 164 frames show no results buttons, and the
		// 165th frame draws them.
		Host.Frames(157, 0.02f);
		Assert.DoesNotContain(Host.Drawn, r => r.Text == "NEXT TRACK");
		Host.Frame(0.02f);
		Assert.Contains(Host.Drawn, r => r.Text == "NEXT TRACK");
		// These two screen points open the level's leaderboard and the general dashboard. Each
		// click needs a frame before its log entry appears.
		Host.ClickAt(890, 130);
		Host.Frame(0.02f);
		Assert.Contains("OpenFeint: LaunchDashboardWithLeaderboardID 736377", Host.Logged);
		Host.ClickAt(100, 120);
		Host.Frame(0.02f);
		Assert.Contains("OpenFeint: LaunchDashboard", Host.Logged);
		Host.Click("NEXT TRACK");
		Host.Frame(0.02f);
		// From level 1, NEXT TRACK moves to level 2 and asks for exactly one scene load.
		Assert.Equal(2, GameController.ActualLevel);
		Assert.Equal(new[] { "DummyScene" }, Host.LevelsAsked);
	}

	[Fact]
	public void Job15_LevelCompleted_TutorialMarksItselfFinishedAndExitsToTheMenu()
	{
		// World 5 level 1 is the tutorial track, so finishing it marks the tutorial done, and its
		// results offer EXIT TUTORIAL instead of the track buttons.
		Fresh.Play(5, 1);
		Finish(30f);
		Assert.Equal(1, PlayerPrefs.GetInt("HasFinishedTutorial"));
		Assert.Contains("PlayClipAtPoint: complete", Host.Logged);
		Host.Frames(200, 0.02f);
		Host.Click("EXIT TUTORIAL");
		Host.Frame(0.02f);
		Assert.Equal(new[] { "DummyMenu" }, Host.LevelsAsked);
	}

	[Fact]
	public void Job16_IncomingChallenge_TakesWorldLevelAndSenderAndReloadsOnce()
	{
		Fresh.Play();
		PlayerPrefs.SetInt("IncomingChallengeWorld", 1);
		PlayerPrefs.SetInt("IncomingChallengeLevel", 2);
		PlayerPrefs.SetString("IncomingChallengeUser", "Bob");
		PlayerPrefs.SetString("IncomingChallengeTime", "0'50''.00");
		// Clearing challengeLaunched together with ChallengeActive lets the challenge be picked
		// up. The single entry in LevelsAsked shows the scene is reloaded only once in five
		// frames.
		GameController.ChallengeActive = true;
		GameController.challengeLaunched = false;
		Host.Frames(5, 0.02f);
		Assert.Equal(1, GameController.ActualWorld);
		Assert.Equal(2, GameController.ActualLevel);
		Assert.Equal("Bob", GameController.ChallengeSender);
		Assert.Equal("Beat Bob on Urban time to beat: 0'50''.00", GameController.myString);
		Assert.Equal("challenge_ipad", GameController.smartDeviceLoadPic.name);
		Assert.Equal(new[] { "DummyScene" }, Host.LevelsAsked);
	}

	[Fact]
	public void Job17_TutorialPopups_StopTimeUntilOkMovesEveryShownFlagOn()
	{
		Fresh.Play(5, 1);
		// The danger trigger and the time bonus each raise a tutorial flag. Both popups show in
		// the same window, hence two labels.
		GameObject.Find("Danger").SendMessage("OnTriggerEnter", Fresh.Player.collider);
		((ThirdPersonStatus)Fresh.Player.GetComponent(typeof(ThirdPersonStatus))).GiveTime(1);
		Host.Frame(0.02f);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(0f, Time.fixedDeltaTime);
		Assert.Contains(Host.Drawn, r => r.Kind == "Window");
		// While the popup is open, timeScale and fixedDeltaTime are both 0, so physics stops as
		// well as time.
		Assert.Equal(2, Host.Drawn.Count(r => r.Kind == "Label"));
		// A single OK moves both shown flags from 1 to 2 and restores timeScale 1 and
		// fixedDeltaTime 0.02.
		Host.Click("OK, LET'S ROLL!");
		Host.Frame(0.02f);
		Assert.Equal(2, RigidController.tutHole);
		Assert.Equal(2, RigidController.tutTimeBonus);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0.02f, Time.fixedDeltaTime);
		Host.Frame(0.02f);
		// The window is gone from the draw list one frame after OK.
		Assert.DoesNotContain(Host.Drawn, r => r.Kind == "Window");
	}

	[Fact]
	public void Job18_RaceTimer_ShowsPlayTimeFadesAndTakesBonusesOff()
	{
		Fresh.Play();
		GameObject time = GameObject.Find("GUItime");
		GUITimer timer = (GUITimer)time.GetComponent(typeof(GUITimer));
		// On the default 1024x768 screen the timer sits 334 pixels up and uses the iPad font.
		Assert.Equal(new Vector2(0, 334), time.guiText.pixelOffset);
		Assert.Same(timer.iPadfont, time.guiText.font);
		Host.Frames(100, 0.02f);
		// 100 frames is 2 s, and alpha is about halfway. By 210 frames the fade-in is complete and
		// fadeIn is cleared.
		Assert.InRange(time.guiText.material.color.a, 0.4f, 0.6f);
		Host.Frames(110, 0.02f);
		Assert.Equal(1f, time.guiText.material.color.a);
		Assert.False(GUITimer.fadeIn);
		GUITimer.startTime = Time.time - 75.435f;
		Host.Frame(0f);
		// 75.435 s is 1 minute 15.435 s, shown with truncated hundredths.
		Assert.Equal("1'15''.43", time.guiText.text);
		((ThirdPersonStatus)Fresh.Player.GetComponent(typeof(ThirdPersonStatus))).GiveTime(5);
		Host.Frame(0f);
		// GiveTime(5) takes 5 s off the displayed time, so 1'15''.43 becomes 1'10''.43.
		Assert.Equal("1'10''.43", time.guiText.text);
		// Fade after a completed fade-in starts a fade-out, which reaches 0 within 200 frames and
		// clears fadeOut.
		timer.Fade();
		Host.Frames(200, 0.02f);
		Assert.Equal(0f, time.guiText.material.color.a);
		Assert.False(GUITimer.fadeOut);
	}

	[Fact]
	public void Job19_HUD_LaysOutPerDeviceFadesAndShowsSpeedUntilStopped()
	{
		Fresh.Play();
		GameObject hud = GameObject.Find("GUIHUD");
		GUIHUD script = (GUIHUD)hud.GetComponent(typeof(GUIHUD));
		Assert.Equal(new Rect(-512, 284, 1024, 98), hud.guiTexture.pixelInset);
		Assert.Equal(new Rect(412, -384, 100, 100), GameObject.Find("GUImphg").guiTexture.pixelInset);
		Assert.Equal(new Rect(-512, -384, 100, 100), GameObject.Find("GUIflashbut").guiTexture.pixelInset);
		Assert.Same(script.iPadgSkin.customStyles[0], script.redStyle);
		Assert.Same(script.iPadgSkin.customStyles[7], script.blueStyle);
		// The red style comes from custom style 0 of the iPad skin, and its top overflow is
		// expected to be -8.
		Assert.Equal(-8, script.redStyle.overflow.top);
		Host.Frames(50, 0.02f);
		// The HUD fades in toward 0.33 and the speed gauge toward 0.66. 110 frames is enough for
		// both to finish.
		Assert.InRange(hud.guiTexture.color.a, 0.1f, 0.23f);
		Host.Frames(60, 0.02f);
		Assert.Equal(0.33f, hud.guiTexture.color.a);
		Assert.Equal(0.66f, GameObject.Find("GUImphg").guiTexture.color.a);
		script.Fade();
		Host.Frames(100, 0.02f);
		Assert.Equal(0f, hud.guiTexture.color.a);
		Fresh.Player.rigidbody.angularVelocity = new Vector3(3, 0, 1);
		Host.Frame(0.02f);
		GameObject mph = GameObject.Find("GUImph");
		Assert.Equal("8", mph.guiText.text);
		((GUImph)mph.GetComponent(typeof(GUImph))).StopMph();
		Fresh.Player.rigidbody.angularVelocity = Vector3.zero;
		Host.Frame(0.02f);
		Assert.Equal("8", mph.guiText.text);
	}

	[Theory]
	[InlineData(5.055f, 0, "0'05''.05")]
	[InlineData(4.495f, 5, "-0'00''.50")]
	[InlineData(3.995f, 5, "-0'01''.00")]
	[InlineData(4.565f, 80, "-1'15''.43")]
	public void RaceTime_PadsSecondsAndHundredthsAndSignsATimeBelowZero(float seconds, int bonus, string text)
	{
		Fresh.Play();
		GUITimer.startTime = Time.time - seconds;
		((ThirdPersonStatus)Fresh.Player.GetComponent(typeof(ThirdPersonStatus))).GiveTime(bonus);
		Host.Frame(0f);
		Assert.Equal(text, GameObject.Find("GUItime").guiText.text);
	}

	[Theory]
	[InlineData(0, 45.505f, 5450)]
	[InlineData(5000, 45.505f, 5450)]
	[InlineData(6000, 45.505f, 6000)]
	[InlineData(0, 65.505f, -550)]
	public void LocalBest_KeptUnlessBeatenOrUnset_PanelByTarget(int stored, float seconds, int best)
	{
		Fresh.Play();
		PlayerPrefs.SetInt("East1_score", stored);
		PlayerPrefs.SetString("East1_time", "old");
		Finish(seconds);
		Assert.Equal(best, PlayerPrefs.GetInt("East1_score"));
		Assert.Equal(best == stored ? "old" : GameObject.Find("ENDtime").guiText.text, PlayerPrefs.GetString("East1_time"));
		Assert.Equal(seconds < 60, GameObject.Find("GUIendOK").guiTexture.enabled);
		Assert.Equal(seconds > 60, GameObject.Find("GUIendBAD").guiTexture.enabled);
	}

	[Fact]
	public void WorldProgress_CountsLevelsOneTwoSixSevenEightOnly()
	{
		Fresh.Play();
		// With level 1 unlocked by the finish, the unlocked set is 1,2,3,4,5,8. Only 1, 2 and 8
		// count, so 3 × 20 = 60.
		foreach (int level in new[] { 2, 3, 4, 5, 8 })
			PlayerPrefs.SetInt("East" + level + "_unlocked", 1);
		Finish(30f);
		Assert.Equal(60f, AndroidDevice.Achievements[958442]);
	}

	[Theory]
	[InlineData("NEXT TRACK", 2, 6, "DummyScene")]
	[InlineData("NEXT TRACK", 8, 9, "logoscreen")]
	[InlineData("RESTART", 6, 6, "DummyScene")]
	[InlineData("MAIN MENU", 6, 6, "logoscreen")]
	public void ResultsButtons_LoadTheNextTrackInOrderOrTheMenu(string button, int level, int nextLevel, string scene)
	{
		Fresh.Play(3, level);
		Finish(30f);
		// 170 frames is past the 165 frames it takes for the results buttons to appear.
		Host.Frames(170, 0.02f);
		Host.Click(button);
		Host.Frame(0.02f);
		Assert.Equal(nextLevel, GameController.ActualLevel);
		Assert.Equal(new[] { scene }, Host.LevelsAsked);
	}

	[Theory]
	[InlineData(5.01f, 0, 1)]
	[InlineData(4.99f, 1, 0)]
	[InlineData(3.01f, 1, 0)]
	[InlineData(2.99f, 0, 0)]
	public void Landing_KillsJustOverFiveAndMakesDizzyJustOverThree(float height, int dizzy, int dying)
	{
		Fresh.Play();
		Land(height);
		Assert.Equal(dizzy, RigidController.isDrunk);
		Assert.Equal(dying, RigidController.AboutToDie);
	}

	[Fact]
	public void Dizzy_MixesThenReversesThenPushesAndEndsAfterFiveHundredSteps()
	{
		Fresh.Play();
		// 60 frames of steady tilt let the filter settle. This tilt mirrors the one in the
		// steering test, so normal gravity here would be (6.75, -3).
		Host.Acceleration = new Vector3(-0.1f, -0.5f, -0.86f);
		Host.Frames(60, 0.02f);
		Land(4f);
		// The landing counts as step 1. Steps 2-99 use a fixed mixed gravity of (3, -3), and steps
		// 100-249 reverse the tilt to (-6.75, 3). From step 250 normal gravity returns with a
		// sideways push on x and z until step 499, and the spell ends after step 501.
		for (int step = 2; step <= 501; step++)
		{
			Vector3 before = Fresh.Player.rigidbody.velocity;
			Host.Frame(0.02f);
			Vector3 push = Fresh.Player.rigidbody.velocity - before;
			float x = step < 100 ? 3f : step < 250 ? -6.75f : 6.75f;
			Assert.Equal(x, Physics.gravity.x, 2);
			Assert.Equal(step < 100 ? -3f : step < 250 ? 3f : -3f, Physics.gravity.z, 2);
			Assert.Equal(step == 2 || step >= 250 && step < 500, push.x != 0 && push.z != 0);
		}
		Assert.Equal(0, RigidController.isDrunk);
	}

	[Theory]
	[InlineData("GUItime", 1f)]
	[InlineData("GUIHUD", 0.33f)]
	public void Fade_ReversedMidFade_ContinuesFromTheCurrentAlpha(string name, float shown)
	{
		// Fade reversed partway continues from the current alpha instead of jumping. 250 frames
		// first makes sure the fade-in is finished.
		Fresh.Play();
		GameObject g = GameObject.Find(name);
		Host.Frames(250, 0.02f);
		g.SendMessage("Fade");
		Host.Frames(50, 0.02f);
		// GUItime fades its text material, and GUIHUD fades its texture color.
		float alpha = g.guiText ? g.guiText.material.color.a : g.guiTexture.color.a;
		Assert.InRange(alpha, 0.1f, shown - 0.1f);
		g.SendMessage("Fade");
		Host.Frame(0f);
		Assert.Equal(alpha, g.guiText ? g.guiText.material.color.a : g.guiTexture.color.a, 3);
		Host.Frames(250, 0.02f);
		Assert.Equal(shown, g.guiText ? g.guiText.material.color.a : g.guiTexture.color.a);
	}

	[Theory]
	[InlineData("tutStarted", "To control the ball")]
	[InlineData("tutHud", "Up in the left corner")]
	[InlineData("tutCheck", "Life is better")]
	[InlineData("tutCurve", "This means that")]
	[InlineData("tutHole", "This advice means")]
	[InlineData("tutSlope", "You can get a lot")]
	[InlineData("tutDanger", "Right after this")]
	[InlineData("tutTimeBonus", "This clocks give")]
	public void TutorialPopup_EachFlagShowsItsOwnTextAndOkMovesItOn(string flag, string text)
	{
		Fresh.Play(5, 1);
		// Each tutorial flag is a public static field. Setting it to 1 makes its popup show on the
		// next frame with exactly one label, and OK moves it to 2.
		FieldInfo field = typeof(RigidController).GetField(flag);
		field.SetValue(null, 1);
		Host.Frame(0.02f);
		Assert.StartsWith(text, Host.Drawn.Single(r => r.Kind == "Label").Text);
		Host.Click("OK, LET'S ROLL!");
		Host.Frame(0.02f);
		Assert.Equal(2, field.GetValue(null));
	}
}
