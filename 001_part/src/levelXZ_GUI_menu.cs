/*
 * Reads tilt each frame, either from the low-pass filtered accelerometer on Android or from the
 * negated mouse axes elsewhere. It writes the X part into Physics.gravity.x and moves a GUITexture
 * marker to show the tilt. The axes are smoothed with GameController.Smoothing before the marker
 * is placed, while gravity gets the unsmoothed value. Awake finds the GameController that the
 * Android path calls FixAcceleration on, and Start seeds the filter and sizes the marker from the
 * oniPad and fourthGen flags.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof (GUITexture))]
public class levelXZ_GUI_menu : MonoBehaviour
{
	int ScreenWidth = 480;
	int ScreenHeight = 320;
	[NonSerialized]
	public static Vector3 IphoneAcc = Vector3.zero;
	/// <summary>
	/// PositiveInfinity marks that there is no previous frame yet, so the first Update uses the raw
	/// value instead of lerping from it.
	/// </summary>
	private float lastX = float.PositiveInfinity;
	private float lastZ = float.PositiveInfinity;
	private float smooth;
	private GUITexture gui;
	private float LowPassKernelWidthInSeconds = 0.1F;
private float AccelerometerUpdateInterval = 1.0F / 60.0F;
private float LowPassFilterFactor;
private Vector3 lowPassValue = Vector3.zero;
	private GameController o_script;

	public levelXZ_GUI_menu ()
	{
		// 1/60 divided by 0.1 gives about 0.1667, so each sample moves the filtered value one
		// sixth of the way toward it.
		LowPassFilterFactor = AccelerometerUpdateInterval / LowPassKernelWidthInSeconds;
	}

	// Awake is called when the script instance is being loaded.
	public virtual void Awake ()
	{
		gui = (GUITexture)GetComponent (typeof (GUITexture));
		Rect pixInset = gui.pixelInset;
		// This is integer division: 480 / 2 = 240, so an inset 13 wide starts at x = 227 until
		// Start and Update resize and move it.
		pixInset.x = (ScreenWidth / 2) - gui.pixelInset.width;
		gui.pixelInset = pixInset;
		Rect pixInsetH = gui.pixelInset;
		pixInsetH.y = 0;
		gui.pixelInset = pixInsetH;
		o_script = (GameController)GameObject.FindObjectOfType (typeof (GameController));
		if(!o_script) {
			Debug.Log ("No link to Game Status");
		}
	}

	public virtual void Start ()
	{
		// Seeding the filter with the current reading keeps it from ramping up from zero over its
		// first frames.
		lowPassValue = Input.acceleration;
		// oniPad wins over fourthGen because its branch returns first. Both of those paths load
		// the point_ipad texture and tint it mid grey at half alpha, while the fallback keeps its
		// texture and uses a 13-pixel size.
		if(GameController.oniPad)
		{
			gui.texture = (Texture)Resources.Load ("point_ipad");
			if(Screen.width == 1280) {
			Rect rwi = gui.pixelInset;
			rwi.width = 21;
			gui.pixelInset = rwi;
			Rect rhi = gui.pixelInset;
			rhi.height = 21;
			gui.pixelInset = rhi;
			}
			else {
				Rect rwi = gui.pixelInset;
				rwi.width = 19;
				gui.pixelInset = rwi;
				Rect rhi = gui.pixelInset;
				rhi.height = 19;
				gui.pixelInset = rhi;
			}
			gui.color = new Color (0.5F, 0.5F, 0.5F, 0.5F);
			return;
		}
		if(GameController.fourthGen)
		{
			gui.texture = (Texture)Resources.Load ("point_ipad");
			Rect rwi = gui.pixelInset;
			rwi.width = 19;
			gui.pixelInset = rwi;
			Rect rhi = gui.pixelInset;
			rhi.height = 19;
			gui.pixelInset = rhi;
			gui.color = new Color (0.5F, 0.5F, 0.5F, 0.5F);
			return;
		}
		
		Rect rwi2 = gui.pixelInset;
		rwi2.width = 13;
		gui.pixelInset = rwi2;
		Rect rhi2 = gui.pixelInset;
		rhi2.height = 13;
		gui.pixelInset = rhi2;
	}

	public virtual void Update ()
	{
		float xx = 0;
		float zz = 0;
		smooth = GameController.Smoothing;
		if(Application.platform == RuntimePlatform.Android) {
			IphoneAcc = Input.acceleration;
			IphoneAcc = LowPassFilterAccelerometer (IphoneAcc);
			Vector3 accRawVector = o_script.FixAcceleration (IphoneAcc);
			zz = accRawVector.x;
			xx = -accRawVector.y;
			// The axes are swapped and the Y axis is negated, and each is clamped to ±0.225. So an
			// accRawVector.y of 0.3 gives xx = -0.225, and with Sensib 2 that gives gravity.x =
			// -0.225 * 2 * 10 = -4.5.
			zz = Mathf.Clamp (accRawVector.x, -0.225F, 0.225F);
			xx = -Mathf.Clamp (accRawVector.y, -0.225F, 0.225F);
			Vector3 gravity = Physics.gravity;
			gravity.x = xx * GameController.Sensib * 10;
			Physics.gravity = gravity;
		}
		else {
			xx = -Input.GetAxis ("Mouse X");
			zz = -Input.GetAxis ("Mouse Y");
			Vector3 gravity = Physics.gravity;
			// Mouse input gets neither the clamp nor the factor of 10.
			gravity.x = xx * GameController.Sensib;
			Physics.gravity = gravity;
		}
		// Mathf.Lerp clamps t to the range 0 to 1. With Smoothing 5 and a deltaTime of 0.02, t is
		// 0.1, so xx moves a tenth of the way from lastX toward the new value. A Smoothing of 0 or
		// less turns the lag off.
		if(smooth > 0 && lastX != float.PositiveInfinity){
			xx = Mathf.Lerp (lastX, xx, smooth * Time.deltaTime);
		}
		lastX = xx;
		if(smooth > 0 && lastZ != float.PositiveInfinity){
			zz = Mathf.Lerp (lastZ, zz, smooth * Time.deltaTime);
		}
		lastZ = zz;
		// At width 1280 the height tests overlap, and later blocks overwrite earlier ones. For
		// example, height 800 first gets y from the greater-than-720 block and then gets an x base
		// of 191. Heights up to 720 use bases 171 and 91.
		if(GameController.oniPad){
			if(Screen.width == 1280){
				Rect rx = gui.pixelInset;
				rx.x = 179f * GameController.multipw + xx * 144;
				gui.pixelInset = rx;
				if(Screen.height > 720) {
					Rect ry = gui.pixelInset;
					ry.y = 92f * GameController.multiph + zz * 144;
					gui.pixelInset = ry;
				}
				if(Screen.height == 768) {
					Rect ry = gui.pixelInset;
					ry.y = 92f * GameController.multiph + zz * 144;
					gui.pixelInset = ry;
				}
				if(Screen.height == 752) {
					rx = gui.pixelInset;
					rx.x = 179f * GameController.multipw + xx * 144;
					gui.pixelInset = rx;
					Rect ry = gui.pixelInset;
					ry.y = 92f * GameController.multiph + zz * 144;
					gui.pixelInset = ry;
				}
				if(Screen.height == 800) {
					rx = gui.pixelInset;
					rx.x = 191f * GameController.multipw + xx * 144;
					gui.pixelInset = rx;
					Rect ry = gui.pixelInset;
					ry.y = 92f * GameController.multiph + zz * 144;
					gui.pixelInset = ry;
				}
				if(Screen.height <= 720) {
					rx = gui.pixelInset;
					rx.x = 171f * GameController.multipw + xx * 144;
					gui.pixelInset = rx;
					Rect ry = gui.pixelInset;
					ry.y = 91f * GameController.multiph + zz * 144;
					gui.pixelInset = ry;
				}
			}
			if(Screen.width == 1196) {
				Rect rx = gui.pixelInset;
				rx.x = 184f * GameController.multipw + xx * 144;
				gui.pixelInset = rx;
				Rect ry = gui.pixelInset;
				ry.y = 92f * GameController.multiph + zz * 144;
				gui.pixelInset = ry;
			}
			// At width 1024 the bases are fixed pixels with no multipw or multiph, and only
			// heights 600, 552 and 580 move the marker.
			if(Screen.width == 1024) {
				if(Screen.height == 600) {
					Rect rx = gui.pixelInset;
					rx.x = 379 + xx * 144;
					gui.pixelInset = rx;
					Rect ry = gui.pixelInset;
					ry.y = 170 + zz * 144;
					gui.pixelInset = ry;
				}
				if(Screen.height == 552) {
					Rect rx = gui.pixelInset;
					rx.x = 349 + xx * 144;
					gui.pixelInset = rx;
					Rect ry = gui.pixelInset;
					ry.y = 156 + zz * 144;
					gui.pixelInset = ry;
				}
				if(Screen.height == 580) {
					Rect rx = gui.pixelInset;
					rx.x = 367 + xx * 144;
					gui.pixelInset = rx;
					Rect ry = gui.pixelInset;
					ry.y = 165 + zz * 144;
					gui.pixelInset = ry;
				}
				
			}
		}
		
		else if(GameController.fourthGen){
			if(Screen.width == 960){
				Rect rx = gui.pixelInset;
				rx.x = 341 + xx * 144;
				gui.pixelInset = rx;
				Rect ry = gui.pixelInset;
				ry.y = 153 + zz * 144;
				gui.pixelInset = ry;
			}
			if(Screen.width == 854){
				Rect rx = gui.pixelInset;
				rx.x = 302 + xx * 144;
				gui.pixelInset = rx;
				Rect ry = gui.pixelInset;
				ry.y = 135 + zz * 144;
				gui.pixelInset = ry;
			}
			// Widths 848 and 800 use a scale of 128, whereas 960 and 854 use 144.
			if(Screen.width == 848){
				Rect rx = gui.pixelInset;
				rx.x = 302 + xx * 128;
				gui.pixelInset = rx;
				Rect ry = gui.pixelInset;
				ry.y = 135 + zz * 128;
				gui.pixelInset = ry;
			}
			if(Screen.width == 800){
				Rect rx = gui.pixelInset;
				rx.x = 302 + xx * 128;
				gui.pixelInset = rx;
				Rect ry = gui.pixelInset;
				ry.y = 135 + zz * 128;
				gui.pixelInset = ry;
			}
		}
		
		else {
			// The fallback uses bases 201 and 90 with a scale of 64, so on Android the ±0.225
			// clamp limits the marker to about ±14.4 pixels.
			Rect rx = gui.pixelInset;
			rx.x = 201 + xx * 64;
			gui.pixelInset = rx;
			Rect ry = gui.pixelInset;
			ry.y = 90 + zz * 64;
			gui.pixelInset = ry;
		}
	}

	/// <summary>
	/// Each call applies exponential smoothing. Starting from 0 with a sample of 0.6, the value
	/// steps to 0.1 and then to about 0.183, closing one sixth of the remaining gap per call, so
	/// the rate of change depends on how often it is called.
	/// </summary>
	public virtual Vector3 LowPassFilterAccelerometer (Vector3 newSample)
	{
		lowPassValue = Vector3.Lerp (lowPassValue, newSample, LowPassFilterFactor);
		return lowPassValue;
	}
}
