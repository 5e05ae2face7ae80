/*
 * Drives an Android ad plugin through static calls on one Java class, fetching Unity's current
 * activity for each call that needs it. Init runs the plugin's Init with the IDs, then
 * SetupListener. Visibility is tracked locally from the last Init, ShowAd or HideAd call.
 */
using UnityEngine;
using System;											

public class AdMobGoogle: IDisposable
{
	AndroidJavaClass cls_AdMob = new AndroidJavaClass("com.unity3d.Plugin.adMobGoogle");

	/// <summary>
	/// AdVisible records the last request made here, not whether the Java side actually shows an
	/// ad.
	/// </summary>
	bool AdVisible; bool calledInit = false;

	//Public Methods
	public void Init(string adMobID, string deviceID)
	{
		using(AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			// This using has no braces, so the activity reference spans the whole if/else and is
			// released right after it.
			using (AndroidJavaObject objActivity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			if (deviceID != string.Empty && deviceID != null) {
				cls_AdMob.CallStatic ("Init", objActivity, adMobID, deviceID);
			} else {
				cls_AdMob.CallStatic ("Init", objActivity, adMobID, string.Empty);
			}
		}
		calledInit = true;
		AdVisible = true;
		cls_AdMob.CallStatic("SetupListener");
	}

	public bool isInitialized()
	{
		return calledInit;
	}

	public bool isAdVisible()
	{
		return AdVisible;
	}

	public void RefreshAd()
	{
		using(AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject objActivity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				cls_AdMob.CallStatic("RefreshAd",objActivity);
			}
		}
	}
	
	public void ShowAd()
	{
		AdVisible = true;
		using(AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject objActivity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				cls_AdMob.CallStatic("ShowAd",objActivity);
			}
		}
	}
	
	public void HideAd()
	{
		AdVisible = false;
		using(AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject objActivity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				cls_AdMob.CallStatic("HideAd",objActivity);
			}
		}
	}
	
	public void Dispose()
	{
		cls_AdMob.Dispose();
	}
}
