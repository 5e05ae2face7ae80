/*
 * Forwards each call by name to the static methods of the Java class com.unity3d.Plugin.openFeint,
 * held in one AndroidJavaClass created with the object, so construction throws
 * AndroidJavaException when that class cannot be found. Init comes first; calledInit records only
 * that Init returned, while isUserLoggedIn asks the Java side. After Dispose, every call on the
 * held class throws.
 */
using UnityEngine;
using System;

public class OpenFeintFacade: IDisposable
{
	AndroidJavaClass cls_OpenFeint = new AndroidJavaClass("com.unity3d.Plugin.openFeint");

	bool calledInit = false;

	//Public Methods
	// orientation as a ScreenOrientation value: the game passes 3 (LandscapeLeft), the test 1 (Portrait).
	public void Init(string gameName, string productKey, string productSecret, string appID, int orientation)
	{
		using(AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject objActivity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				// The activity wrapper is unwrapped to the activity itself for the Java call, and
				// the using blocks release both wrappers afterwards.
				cls_OpenFeint.CallStatic("Init", objActivity, gameName, productKey, productSecret, appID, orientation);
			}
		}
		// Set after the call, so an Init that throws leaves isInitialized false.
		calledInit = true;
	}

	public bool isInitialized()
	{
		return calledInit;
	}

	public bool isUserLoggedIn()
	{
		return cls_OpenFeint.CallStatic<bool>("isUserLoggedIn");
	}

	public void OpenDashboard()
	{
		cls_OpenFeint.CallStatic("OpenDashboard");
	}

	public void LaunchDashboard()
	{
		cls_OpenFeint.CallStatic("LaunchDashboard");
	}

	public void LaunchDashboardWithLeaderboardID(string leaderboardID)
	{
		cls_OpenFeint.CallStatic("LaunchDashboardWithLeaderboardID", leaderboardID);
	}

	public void SubmitScore(string leaderboardID, int score)
	{
		cls_OpenFeint.CallStatic("SubmitScore", leaderboardID, score);
	}

	public void SubmitHighScore(int score, string displayText, string leaderboardID, bool showNotification)
	{
		cls_OpenFeint.CallStatic("SubmitHighScore", score, displayText, leaderboardID, showNotification);
	}

	public void SubmitAchievement(int achievementID)
	{
		cls_OpenFeint.CallStatic("SubmitAchievement", achievementID);
	}

	public void UnlockAchievement(int achievementID)
	{
		cls_OpenFeint.CallStatic("UnlockAchievement", achievementID);
	}

	public void UpdateAchievement(int achievementID, float percent, bool showNotification)
	{
		cls_OpenFeint.CallStatic("UpdateAchievement", achievementID, percent, showNotification);
	}

	public void Dispose()
	{
		cls_OpenFeint.Dispose();
	}
}
