/*
 * Sizes and places a full-width HUD strip, a speed gauge and a boost button for the current device
 * and screen resolution, then fades all three in and out together. Start picks textures, insets
 * and GUI styles once, then calls StartTimer, which arms a fade-in. Update runs FadeIn or FadeOut
 * each frame while the static fadeIn or fadeOut flag is set, and Fade switches between them. The
 * static flags and FadeSpeed are shared by every instance.
 */
using UnityEngine;
using System;


[RequireComponent(typeof(GUITexture))]

[System.Serializable]
public class GUIHUD : MonoBehaviour
{
	public static int minutes;
	public static int seconds;
	public static int fraction;
	public static float startTime;
	float FadeStartTime;
	float FadeTime;
	public static float playTime;
	bool go;
	public static bool fadeIn;
	public static bool fadeOut;
	/// <summary>
	/// Fade progress grows by FadeSpeed per second, so 0.5 gives a two-second fade; Start replaces
	/// zero with 1.
	/// </summary>
	public static float FadeSpeed=0.5f;
	/// <summary>
	/// Gray at alpha 0, so the strip stays invisible until the first fade-in raises alpha toward
	/// 0.33.
	/// </summary>
	public Color HUDColor = new Color(0.5f,0.5f,0.5f,0.0f);
	public GUIStyle redStyle;
    public GUIStyle greenOFStyle;
	public GUIStyle greenBigStyle;
	public GUIStyle greyStyle;
	public GUIStyle blueStyle;
	public GUIStyle WindowTutorial;
	public GUIStyle whiteTextStyle;
	public GUIStyle blueTextStyle;
	public GUISkin gSkin;
	public GUISkin iPadgSkin;
	GameController o_script;
	GameObject mphGauge;
	Texture iPadHUDtexture;
	GameObject flashButton;

	public virtual void Start()
	{
		if(!this.guiTexture)
		{
			Debug.Log("This timer requires a GUITexture component");
			this.enabled = false;
		}
		else
		{
			mphGauge = GameObject.Find("GUImphg");
			flashButton = GameObject.Find("GUIflashbut");
			o_script = (GameController)GameObject.Find("GameControllerObj").GetComponent(typeof(GameController));
			// iPad and fourthGen devices share the larger textures, 100 by 100 insets and the
			// styles from iPadgSkin; other devices only take their styles from gSkin.
			if(GameController.oniPad || GameController.fourthGen)
			{
				mphGauge.guiTexture.texture = (Texture)Resources.Load("speedga_ipad");
				flashButton.guiTexture.texture = (Texture)Resources.Load("boost_ipad");

				Rect gaugeInset = mphGauge.guiTexture.pixelInset;
				gaugeInset.width = 100;
				gaugeInset.height = 100;
				mphGauge.guiTexture.pixelInset = gaugeInset;

				Rect flashInset = flashButton.guiTexture.pixelInset;
				flashInset.width = 100;
				flashInset.height = 100;
				flashButton.guiTexture.pixelInset = flashInset;

				iPadHUDtexture = (Texture)Resources.Load("maingui");
				guiTexture.texture = iPadHUDtexture;

				redStyle = iPadgSkin.customStyles[0];
				greenOFStyle = iPadgSkin.customStyles[1];
				greenBigStyle = iPadgSkin.customStyles[2];
				greyStyle = iPadgSkin.customStyles[3];
				WindowTutorial = iPadgSkin.customStyles[4];
				whiteTextStyle = iPadgSkin.customStyles[5];
				blueTextStyle = iPadgSkin.customStyles[6];
				blueStyle = iPadgSkin.customStyles[7];
				if(GameController.oniPad)
				{
					// Stretches the strip to the screen width and shifts it left by half a screen
					// so it is centred on the object's position.
					Rect hudInset = guiTexture.pixelInset;
					hudInset.width = Screen.width;
					hudInset.x = (-Screen.width/2);
					guiTexture.pixelInset = hudInset;
					// At these widths, heights of 600, 552, 580 or 768 get a fixed strip height
					// and style overflows set per resolution; any other height keeps only the
					// full-width inset set above.
					if(Screen.width == 1024 || Screen.width ==1004 || Screen.width==976)
					{
						if(Screen.height == 600)
						{
							hudInset.height = 98;
							hudInset.y = (Screen.height/2)- 92;
							guiTexture.pixelInset = hudInset;
							redStyle.overflow.left = -4;
							redStyle.overflow.right = -4;
							redStyle.overflow.top = -12;
							redStyle.overflow.bottom = -12;
							iPadgSkin.button.overflow.top = 12;
							iPadgSkin.button.overflow.bottom = -12;
						}
						if(Screen.height == 552)
						{
							hudInset.height = 98;
							hudInset.y = (Screen.height/2)- 92;
							guiTexture.pixelInset = hudInset;
							redStyle.overflow.left = -4;
							redStyle.overflow.right = -4;
							redStyle.overflow.top = -12;
							redStyle.overflow.bottom = -12;
							iPadgSkin.button.overflow.top = 12;
							iPadgSkin.button.overflow.bottom = -16;
						}
						if(Screen.height == 580)
						{
							hudInset.height = 98;
							hudInset.y = (Screen.height/2)- 92;
							guiTexture.pixelInset = hudInset;
							redStyle.overflow.left = -4;
							redStyle.overflow.right = -4;
							redStyle.overflow.top = -14;
							redStyle.overflow.bottom = -14;
							iPadgSkin.button.overflow.top = 14;
							iPadgSkin.button.overflow.bottom = -14;
						}
						if(Screen.height == 768)
						{
							hudInset.height = 98;
							hudInset.y = 284;
							guiTexture.pixelInset = hudInset;
							redStyle.overflow.left = -4;
							redStyle.overflow.right = -4;
							redStyle.overflow.top = -8;
							redStyle.overflow.bottom = -8;
						}
					}
					else
					{
						// At width 1196 the height follows the width, giving 119.6; every other
						// width gets 125.
						if(Screen.width == 1196)
						{
							hudInset.height = (Screen.width/10f);
						}
						else
						{
							hudInset.height = 125;
						}
						hudInset.y = (Screen.height/2)- 100;
						guiTexture.pixelInset = hudInset;
						redStyle.overflow.left = -2;
						redStyle.overflow.right = -2;
						redStyle.overflow.top = -12;
						redStyle.overflow.bottom = -12;
						iPadgSkin.button.overflow.top = 16;
						iPadgSkin.button.overflow.bottom = -16;
					}
					// Puts the gauge half a screen right, less its 100-pixel width, and half a
					// screen down; the boost button goes to the matching bottom-left corner.
					gaugeInset.x = (Screen.width/2)-100;
					gaugeInset.y = (-Screen.height/2);
					mphGauge.guiTexture.pixelInset = gaugeInset;
					flashInset.x = (-Screen.width/2);
					flashInset.y = (-Screen.height/2);
					flashButton.guiTexture.pixelInset = flashInset;
				}
				else
				{
					redStyle.overflow.left = -8;
					redStyle.overflow.right = -8;
					redStyle.overflow.top = -16;
					redStyle.overflow.bottom = -32;

					Rect hudInset = guiTexture.pixelInset;
					hudInset.width = Screen.width;
					hudInset.x = (-Screen.width/2);
					guiTexture.pixelInset = hudInset;
					if(Screen.width == 960)
					{
						// Scales 98 pixels by 480 over the screen height, so a 640-pixel-high
						// screen gives 73.5.
						hudInset.height = 98*(480f /  Screen.height);
						hudInset.y = 200;
						guiTexture.pixelInset = hudInset;
					}
					if(Screen.width == 854)
					{
						hudInset.height = 77;
						hudInset.y = 176;
						guiTexture.pixelInset = hudInset;
					}
					if(Screen.width == 848)
					{
						hudInset.height = 77;
						hudInset.y = 176;
						guiTexture.pixelInset = hudInset;
					}
					if(Screen.width == 800)
					{
						hudInset.height = 77;
						hudInset.y = 176;
						guiTexture.pixelInset = hudInset;
					}
					gaugeInset.x= Screen.width/2 - 100;
					gaugeInset.y = -Screen.height/2;
					mphGauge.guiTexture.pixelInset = gaugeInset;
					flashInset.x = -Screen.width/2;
					flashInset.y = -Screen.height/2;
					flashButton.guiTexture.pixelInset = flashInset;
				}

			}
			else
			{
				redStyle = gSkin.customStyles[0];
				greenOFStyle = gSkin.customStyles[1];
				greenBigStyle = gSkin.customStyles[2];
				greyStyle = gSkin.customStyles[3];
				WindowTutorial = gSkin.customStyles[4];
				whiteTextStyle = gSkin.customStyles[5];
				blueTextStyle = gSkin.customStyles[6];
				blueStyle = gSkin.customStyles[7];
			}
			// With a zero speed FadeTime would stay at 0, so no fade could finish, and Fade would
			// divide by it.
			if (FadeSpeed == 0)
				FadeSpeed = 1.0f;
			guiTexture.color = HUDColor;
			StartTimer();
		}
	}
	
	public virtual void Update ()
	{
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
	
	/// <summary>
	/// With no fade running, the HUD fades out if it is fully shown at 0.33; otherwise its three
	/// textures are enabled and it fades in.
	/// </summary>
	public virtual void Fade()
	{
		if(!fadeIn && !fadeOut)
		{
			FadeStartTime =Time.time;
			if(HUDColor.a == 0.33f)
				fadeOut = true;
			else
			{
				guiTexture.enabled = true;
				mphGauge.guiTexture.enabled = true;
				flashButton.guiTexture.enabled = true;
				fadeIn = true;
			}
		}
		else 
		{
			// Reverses a running fade from the same alpha: moving the start time makes the new
			// FadeTime 1 minus the old one, and SmoothStep is symmetric. A fade-in at FadeTime 0.3
			// has alpha 0.33 × 0.216 ≈ 0.071, and the fade-out then starts at 0.7, where
			// SmoothStep(0.33, 0, 0.7) gives the same 0.071.
			FadeStartTime =Time.time - (1-FadeTime) / FadeSpeed;
			fadeIn = !fadeIn;
			fadeOut = !fadeOut;
		}
	}
	public virtual void FadeIn()
	{
		// SmoothStep clamps FadeTime to 1 and then returns exactly its end value, which is what
		// lets the equality test below end the fade.
		FadeTime = (Time.time - FadeStartTime)*FadeSpeed;
		HUDColor.a = Mathf.SmoothStep(0.0f,0.33f,FadeTime);
		guiTexture.color = HUDColor;
		// Gauge and button use twice the strip's alpha, so they reach 0.66 while the strip stops
		// at 0.33.
		mphGauge.guiTexture.color = new Color(0.5f,0.5f,0.5f,HUDColor.a*2);
		flashButton.guiTexture.color = new Color(0.5f,0.5f,0.5f,HUDColor.a*2);
		if(HUDColor.a == 0.33f )
			fadeIn = false;
	}
	public virtual void FadeOut()
	{
		FadeTime = (Time.time - FadeStartTime)*FadeSpeed;
		HUDColor.a = Mathf.SmoothStep(0.33f,0.0f,FadeTime);
		guiTexture.color = HUDColor;
		mphGauge.guiTexture.color = new Color(0.5f,0.5f,0.5f,HUDColor.a*2);
		flashButton.guiTexture.color = new Color(0.5f,0.5f,0.5f,HUDColor.a*2);
		if(HUDColor.a == 0) 
			fadeOut = false;
	}
}
