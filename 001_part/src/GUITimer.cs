/*
 * Shows the time elapsed since StartTimer as minutes, seconds and hundredths in a GUIText placed
 * for the device and resolution, and fades the text by changing its material's alpha. Update
 * rebuilds the string while go is set, then advances whichever static fade flag is on. Fade
 * switches direction in the same way as on the HUD, with full alpha at 1.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(GUIText))]

[System.Serializable]
public class GUITimer : MonoBehaviour
{
	public static int minutes;
	public static int seconds;
	public static int fraction;
	public static float startTime;
	public Font iPadfont;
	public Material iPadfontmat;
	public float FadeStartTime;
	public float FadeTime;
	public static float playTime;
	GameController o_script;
	bool go;
	public static bool fadeIn;
	public static bool fadeOut;
	/// <summary>
	/// A speed of 0.25 per second makes each fade last four seconds.
	/// </summary>
	public static float FadeSpeed=0.25f;
	public Color TimerColor = new Color(1,1,1,0);
	
	public virtual void Start()
		{
		o_script = (GameController)GameObject.Find("GameControllerObj").GetComponent(typeof(GameController));
		if(!this.guiText)
		{
			Debug.Log("This timer requires a GUIText component");
			this.enabled = false;
		}
		else
		{
			Vector2 offset = this.guiText.pixelOffset;
			if(GameController.oniPad)
			{
				this.guiText.font = iPadfont;
				this.guiText.material =  iPadfontmat;
				// At these widths, heights 580, 552 and 600 subtract a fixed amount from the
				// screen height, 768 uses half the height less 50, and other heights keep the
				// offset from the scene; other iPad widths use half the height less 30.
				if(Screen.width == 1024 || Screen.width ==1004 || Screen.width==976)
				{
					if(Screen.height == 580)
					{
						offset.y = Screen.height - 325;
					}
					if(Screen.height == 552)
					{
						offset.y = Screen.height - 310;
					}
					if(Screen.height == 600)
					{
						offset.y = Screen.height - 335;
					}
					if(Screen.height == 768)
					{
						offset.y = Screen.height /2 -50;
					}
				}
				else
				{
					offset.y = Screen.height/2 -30;
				}
			}
			else if(GameController.fourthGen)
			{
				this.guiText.font = iPadfont;
				this.guiText.material =  iPadfontmat;
				if(Screen.width == 960)
				{
					offset.y = 252;
				}
				if(Screen.width == 854)
				{
					offset.y = 221;
				}	
				if(Screen.width == 848)
				{
					offset.y = 221;
				}
				if(Screen.width == 800)
				{
					offset.y = 221;
				}
			}
			else
			{
				offset.y = 149;
			}
			// The text is centred horizontally on every device.
			offset.x= 0;
			this.guiText.pixelOffset = offset;
			if (FadeSpeed == 0)
				FadeSpeed = 1.0f;
			this.guiText.material.color = TimerColor;
			StartTimer();
		}
	}
	
	public virtual void Update ()
	{
		if(go)
		{
			// The int cast truncates toward zero and % keeps the sign, so 62.5 seconds gives 1, 2
			// and 50, shown as 1'02''.50.
			playTime = (Time.time - startTime);
			minutes = (int)(playTime / 60);
			seconds = (int)(playTime % 60);
			fraction = (int)((playTime * 100) % 100);
			string minutes_;
			string seconds_;
			string fraction_;
			
			if(Mathf.Abs(seconds)>9)
				seconds_ = Mathf.Abs(seconds).ToString();
			else
				seconds_ = "0"+Mathf.Abs(seconds).ToString();
			if(Mathf.Abs(fraction)>9)
				fraction_ = Mathf.Abs(fraction).ToString();
			else
				fraction_ = "0"+Mathf.Abs(fraction).ToString();
			// A negative time such as -5.5 gives minutes 0, seconds -5 and fraction -50, so the
			// minus is added here because minutes alone would lose it, giving -0'05''.50.
			if((seconds<0)||(fraction<0)||(minutes<0))
				minutes_ = "-"+Mathf.Abs(minutes).ToString();
			else
				minutes_ = minutes.ToString();
			guiText.text = minutes_ + "'" + seconds_ + "''." + fraction_;
		}
		if(fadeIn)
			FadeIn();
		if(fadeOut)
			FadeOut();
	}
	public virtual void StartTimer()
	{
		startTime = Time.time;
		go = true;
		FadeStartTime =Time.time;
		fadeIn = true;
	}
	public virtual void StopTimer()
	{
		go = false;
	}
	public virtual void Fade()
	{
		if(!fadeIn && !fadeOut)
		{
			FadeStartTime =Time.time;
			if(TimerColor.a == 1)
			{
				Debug.Log(TimerColor.a);
				fadeOut = true;
			}
			else
			{
				guiText.enabled = true;
				fadeIn = true;
			}
		}
		else 
		{
			// Reverses a running fade from its current alpha by making the new FadeTime equal 1
			// minus the old one.
			FadeStartTime =Time.time - (1-FadeTime) / FadeSpeed;
			fadeIn = !fadeIn;
			fadeOut = !fadeOut;
		}
	}
	public virtual void FadeIn()
	{
		FadeTime = (Time.time - FadeStartTime)*FadeSpeed;
		TimerColor.a = Mathf.SmoothStep(0.0f,1.0f,FadeTime);
		this.guiText.material.color = TimerColor;
		if(TimerColor.a == 1 )
			fadeIn = false;
	}
	public virtual void FadeOut()
	{
		FadeTime = (Time.time - FadeStartTime)*FadeSpeed;
		TimerColor.a = Mathf.SmoothStep(1,0.0f,FadeTime);
		this.guiText.material.color = TimerColor;
		if(TimerColor.a == 0) 
			fadeOut = false;
	}
}
