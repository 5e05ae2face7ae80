using UnityEngine;
using System;

public class Vibrator: IDisposable
{
	AndroidJavaObject obj_Vibrator;

	//Public Methods
	public void Init()
	{
		using(AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject objActivity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				obj_Vibrator = objActivity.Call<AndroidJavaObject>("getSystemService", "vibrator");
			}
		}
	}

	public void Vibrate(long ms)
	{
		obj_Vibrator.Call("vibrate", ms);
	}

	// Android's pattern: off and on times in milliseconds, repeated from index repeat, or once if -1.
	public void VibratePattern(long[] pattern, int repeat)
	{
		obj_Vibrator.Call("vibrate", pattern, repeat);
	}

	public void Cancel()
	{
		obj_Vibrator.Call("cancel");
	}

	public void Dispose()
	{
		obj_Vibrator.Dispose();
	}
}
