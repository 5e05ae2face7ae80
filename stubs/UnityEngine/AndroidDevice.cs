// Stand-in for the Java side of an Android device, as the game's scripts reach it through
// AndroidJavaClass: the player's activity, the vibrator, and the AdMob and OpenFeint plugins.
// The device and the ad and sign-in services are not rebuilt: each stand-in keeps and logs
// what it was asked, in public static state that tests read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class AndroidDevice
	{
		// What the vibrator was asked, in order: "vibrate 250", "vibrate 20,25,... repeat -1", "cancel".
		public static List<string> VibratorCalls = new List<string>();
		// Whether the ad banner shows: set by the plugin's Init and ShowAd, cleared by HideAd.
		public static bool BannerShown;
		// Whether OpenFeint's Init got four non-empty credentials.
		public static bool LoggedIn;
		// The last score submitted to each leaderboard id.
		public static Dictionary<string, int> Scores = new Dictionary<string, int>();
		// The percent complete of each achievement id; unlocking sets 100.
		public static Dictionary<int, float> Achievements = new Dictionary<int, float>();

		public static void Reset()
		{
			VibratorCalls.Clear();
			BannerShown = false;
			LoggedIn = false;
			Scores.Clear();
			Achievements.Clear();
		}

		// The Java classes AndroidJavaClass can find, by name.
		internal static Dictionary<string, Type> Classes = new Dictionary<string, Type>
		{
			{ "com.unity3d.player.UnityPlayer", typeof(UnityPlayer) },
			{ "com.unity3d.Plugin.adMobGoogle", typeof(AdMobPlugin) },
			{ "com.unity3d.Plugin.openFeint", typeof(OpenFeintPlugin) },
		};

		class UnityPlayer
		{
			public static Activity currentActivity = new Activity();
		}

		class Activity
		{
			Vibrator vibrator = new Vibrator();

			public object getSystemService(string name)
			{
				return name == "vibrator" ? vibrator : null;
			}
		}

		class Vibrator
		{
			public void vibrate(long ms)
			{
				Record("vibrate " + ms);
			}

			public void vibrate(long[] pattern, int repeat)
			{
				Record("vibrate " + string.Join(",", pattern) + " repeat " + repeat);
			}

			public void cancel()
			{
				Record("cancel");
			}

			static void Record(string call)
			{
				VibratorCalls.Add(call);
				Debug.Log("Vibrator: " + call);
			}
		}

		class AdMobPlugin
		{
			public static void Init(Activity activity, string adMobID, string deviceID)
			{
				BannerShown = true;
				Debug.Log("AdMob: Init " + adMobID + " device " + deviceID);
			}

			public static void SetupListener()
			{
				Debug.Log("AdMob: SetupListener");
			}

			public static void ShowAd(Activity activity)
			{
				BannerShown = true;
				Debug.Log("AdMob: ShowAd");
			}

			public static void HideAd(Activity activity)
			{
				BannerShown = false;
				Debug.Log("AdMob: HideAd");
			}

			public static void RefreshAd(Activity activity)
			{
				Debug.Log("AdMob: RefreshAd");
			}
		}

		class OpenFeintPlugin
		{
			public static void Init(Activity activity, string gameName, string productKey, string productSecret, string appID, int orientation)
			{
				LoggedIn = !string.IsNullOrEmpty(gameName) && !string.IsNullOrEmpty(productKey) && !string.IsNullOrEmpty(productSecret) && !string.IsNullOrEmpty(appID);
				Debug.Log("OpenFeint: Init " + gameName + (LoggedIn ? ", user logged in" : ", no user"));
			}

			public static bool isUserLoggedIn()
			{
				return LoggedIn;
			}

			public static void OpenDashboard()
			{
				Debug.Log("OpenFeint: OpenDashboard");
			}

			public static void LaunchDashboard()
			{
				Debug.Log("OpenFeint: LaunchDashboard");
			}

			public static void LaunchDashboardWithLeaderboardID(string leaderboardID)
			{
				Debug.Log("OpenFeint: LaunchDashboardWithLeaderboardID " + leaderboardID);
			}

			public static void SubmitScore(string leaderboardID, int score)
			{
				Scores[leaderboardID] = score;
				Debug.Log("OpenFeint: SubmitScore " + score + " to " + leaderboardID);
			}

			public static void SubmitHighScore(int score, string displayText, string leaderboardID, bool showNotification)
			{
				Scores[leaderboardID] = score;
				Debug.Log("OpenFeint: SubmitHighScore " + score + " (" + displayText + ") to " + leaderboardID);
			}

			public static void SubmitAchievement(int achievementID)
			{
				Achievements[achievementID] = 100f;
				Debug.Log("OpenFeint: SubmitAchievement " + achievementID);
			}

			public static void UnlockAchievement(int achievementID)
			{
				Achievements[achievementID] = 100f;
				Debug.Log("OpenFeint: UnlockAchievement " + achievementID);
			}

			public static void UpdateAchievement(int achievementID, float percent, bool showNotification)
			{
				Achievements[achievementID] = percent;
				Debug.Log("OpenFeint: UpdateAchievement " + achievementID + " to " + percent + "%");
			}
		}
	}
}
