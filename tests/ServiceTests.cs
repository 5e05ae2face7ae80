/*
 * Calls the ad banner, vibrator and score service wrappers directly, without a scene, and checks
 * that each call reaches the fake device plugin in order. For the ad and vibrator wrappers, any
 * call after Dispose is expected to throw AndroidJavaException.
 */
using UnityEngine;
using Xunit;

public class ServiceTests
{
	[Fact]
	public void Job30_AdBanner_CallsReachThePluginAndVisibilityFollows()
	{
		Fresh.Process();
		Host.Reset(1024, 768);
		AdMobGoogle ad = new AdMobGoogle();
		ad.Init("pub-1", "dev-9");
		Assert.True(ad.isInitialized());
		Assert.True(ad.isAdVisible());
		// Init alone makes the banner visible, and the log shows the plugin's listener being set
		// up right after.
		Assert.True(AndroidDevice.BannerShown);
		ad.HideAd();
		Assert.False(ad.isAdVisible());
		Assert.False(AndroidDevice.BannerShown);
		ad.RefreshAd();
		ad.ShowAd();
		Assert.True(ad.isAdVisible());
		Assert.True(AndroidDevice.BannerShown);
		Assert.Equal(new[] { "AdMob: Init pub-1 device dev-9", "AdMob: SetupListener", "AdMob: HideAd", "AdMob: RefreshAd", "AdMob: ShowAd" }, Host.Logged);
		ad.Dispose();
		// Dispose releases the plugin object, so later calls throw instead of passing silently.
		Assert.Throws<AndroidJavaException>(() => ad.RefreshAd());
	}

	[Fact]
	public void Job31_Vibration_OnePatternAndCancelReachTheVibrator()
	{
		Fresh.Process();
		Host.Reset(1024, 768);
		Vibrator v = new Vibrator();
		v.Init();
		v.Vibrate(250);
		v.VibratePattern(new long[] { 0, 100, 50, 100 }, -1);
		v.Cancel();
		// The pattern is passed through unchanged with its repeat index, and calls are recorded in
		// the order they were made.
		Assert.Equal(new[] { "vibrate 250", "vibrate 0,100,50,100 repeat -1", "cancel" }, AndroidDevice.VibratorCalls);
		v.Dispose();
		Assert.Throws<AndroidJavaException>(() => v.Cancel());
	}

	[Fact]
	public void Job32_OpenFeint_InitLoginDashboardsScoresAndAchievementsReachThePlugin()
	{
		Fresh.Process();
		Host.Reset(1024, 768);
		OpenFeintFacade of = new OpenFeintFacade();
		of.Init("Game", "key", "secret", "", 3);
		Assert.True(of.isInitialized());
		Assert.False(of.isUserLoggedIn());
		of.Init("Game", "key", "secret", "app", 3);
		Assert.True(of.isUserLoggedIn());
		of.OpenDashboard();
		of.LaunchDashboard();
		of.LaunchDashboardWithLeaderboardID("117443");
		of.SubmitScore("117443", 1200);
		// SubmitHighScore stores the score under its third argument, the leaderboard id.
		of.SubmitHighScore(1500, "1500 pts", "126413", false);
		of.SubmitAchievement(205703);
		of.UnlockAchievement(206343);
		of.UpdateAchievement(206423, 40f, false);
		Assert.Contains("OpenFeint: OpenDashboard", Host.Logged);
		Assert.Contains("OpenFeint: LaunchDashboard", Host.Logged);
		Assert.Contains("OpenFeint: LaunchDashboardWithLeaderboardID 117443", Host.Logged);
		Assert.Equal(1200, AndroidDevice.Scores["117443"]);
		Assert.Equal(1500, AndroidDevice.Scores["126413"]);
		Assert.Equal(100f, AndroidDevice.Achievements[205703]);
		Assert.Equal(100f, AndroidDevice.Achievements[206343]);
		Assert.Equal(40f, AndroidDevice.Achievements[206423]);
	}
}
