/*
 * Moves a small GUITexture marker every frame so its pixel offset follows RigidController.dir. The
 * X component drives the horizontal position and Z drives the vertical one. Start sizes the marker
 * once from the GameController.oniPad and fourthGen flags. LateUpdate picks a base position and
 * scale from the same flags plus the exact screen size, and running in LateUpdate places the
 * marker after every Update of that frame.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof (GUITexture))]
public class levelXZGUI : MonoBehaviour
{
	private GameObject theplayer;
    private RigidController rctrl;
	private GameController o_script;
	private GUITexture gui;
	public virtual void Start ()
	{
		o_script = (GameController)GameObject.Find ("GameControllerObj").GetComponent (typeof (GameController));
		theplayer = GameObject.Find ("Player");
        rctrl = (RigidController)theplayer.GetComponent(typeof (RigidController));
		gui = (GUITexture)GetComponent (typeof (GUITexture));
		// oniPad is tested first and returns, so it wins when both flags are set. The square
		// marker is 21 pixels on that path, 17 for fourthGen and 11 otherwise.
		if(GameController.oniPad)
		{
			// pixelInset is a struct property, so each change is made on a copy and then written
			// back.
			Rect rwi = gui.pixelInset;
			rwi.width = 21;
			gui.pixelInset = rwi;
			Rect rhi = gui.pixelInset;
			rhi.height = 21;
			gui.pixelInset = rhi;
			return;
		}
		
		if(GameController.fourthGen)
		{
			Rect rwi = gui.pixelInset;
			rwi.width = 17;
			gui.pixelInset = rwi;
			Rect rhi = gui.pixelInset;
			rhi.height = 17;
			gui.pixelInset = rhi;
			return;
		}
		
		Rect rwi2 = gui.pixelInset;
		rwi2.width = 11;
		gui.pixelInset = rwi2;
		Rect rhi2 = gui.pixelInset;
		rhi2.height = 11;
		gui.pixelInset = rhi2;
	}

	public virtual void LateUpdate ()
	{
		// On the oniPad path the base is scaled by multipw or multiph, but the dir offset of 144
		// pixels per unit is not. For example, 1280x800 with multipw 1 and dir.x 0.5 gives x = 210
		// + 72 = 282.
		if(GameController.oniPad){
			// At width 1024, x is always set, but y is set only for heights 580, 552, 600 and 768.
			// Any other height leaves y where the last frame put it.
			if(Screen.width == 1024){
				Rect rx = gui.pixelInset;
				rx.x = 209 * GameController.multipw + RigidController.dir.x * 144;
				gui.pixelInset = rx;
				if(Screen.height == 580) {
					Rect ry = gui.pixelInset;
					ry.y = 125 * GameController.multiph + RigidController.dir.z * 144;
					gui.pixelInset = ry;
				}
				if(Screen.height == 552) {
					Rect ry = gui.pixelInset;
					ry.y = 123 * GameController.multiph + RigidController.dir.z * 144;
					gui.pixelInset = ry;
				}
				if(Screen.height == 600) {
					Rect ry = gui.pixelInset;
					ry.y = 126 * GameController.multiph + RigidController.dir.z * 144;
					gui.pixelInset = ry;
				}
				if(Screen.height == 768) {
					Rect ry = gui.pixelInset;
					ry.y = 132 * GameController.multiph + RigidController.dir.z * 144;
					gui.pixelInset = ry;
				}
			}
			else if(Screen.width == 1280){
				// At width 1280, both coordinates are set only for heights 752, 800 and 720; any
				// other height leaves the marker where it was.
				if(Screen.height == 752) {
				Rect rx = gui.pixelInset;
				rx.x = 210 * GameController.multipw + RigidController.dir.x * 144;
				gui.pixelInset = rx;
				Rect ry = gui.pixelInset;
				ry.y = 134 * GameController.multiph + RigidController.dir.z * 144;
				gui.pixelInset = ry;
				}
				if(Screen.height == 800) {
					Rect rx = gui.pixelInset;
					rx.x = 210 * GameController.multipw + RigidController.dir.x * 144;
					gui.pixelInset = rx;
					Rect ry = gui.pixelInset;
					ry.y = 136 * GameController.multiph + RigidController.dir.z * 144;
					gui.pixelInset = ry;
				}
				if(Screen.height == 720) {
					Rect rx = gui.pixelInset;
					rx.x = 210 * GameController.multipw + RigidController.dir.x * 144;
					gui.pixelInset = rx;
					Rect ry = gui.pixelInset;
					ry.y = 133 * GameController.multiph + RigidController.dir.z * 144;
					gui.pixelInset = ry;
				}
			}
			else if(Screen.height == 720) {
					Rect rx = gui.pixelInset;
					rx.x = 209 * GameController.multipw + RigidController.dir.x * 144;
					gui.pixelInset = rx;
					Rect ry = gui.pixelInset;
					ry.y = 132 * GameController.multiph + RigidController.dir.z * 144;
					gui.pixelInset = ry;
			}
			else {
					Rect rx = gui.pixelInset;
					rx.x = 208 * GameController.multipw + RigidController.dir.x * 144;
					gui.pixelInset = rx;
					Rect ry = gui.pixelInset;
					ry.y = 132 * GameController.multiph + RigidController.dir.z * 144;
					gui.pixelInset = ry;
			}
		}
		
		else if(GameController.fourthGen){
			if(Screen.width == 960){
				Rect rx = gui.pixelInset;
				rx.x = 419 + RigidController.dir.x * 128;
				gui.pixelInset = rx;
				Rect ry = gui.pixelInset;
				ry.y = 226 + RigidController.dir.z * 128;
				gui.pixelInset = ry;
			}
			if(Screen.width == 854){
				Rect rx = gui.pixelInset;
				rx.x = 372 + RigidController.dir.x * 128;
				gui.pixelInset = rx;
				Rect ry = gui.pixelInset;
				ry.y = 198 + RigidController.dir.z * 128;
				gui.pixelInset = ry;
			}
			if(Screen.width == 848){
				Rect rx = gui.pixelInset;
				rx.x = 369 + RigidController.dir.x * 128;
				gui.pixelInset = rx;
				Rect ry = gui.pixelInset;
				ry.y = 198 + RigidController.dir.z * 128;
				gui.pixelInset = ry;
			}
			if(Screen.width == 800){
				Rect rx = gui.pixelInset;
				rx.x = 348 + RigidController.dir.x * 128;
				gui.pixelInset = rx;
				Rect ry = gui.pixelInset;
				ry.y = 198 + RigidController.dir.z * 128;
				gui.pixelInset = ry;
			}
		}
		
		else {
			// For other devices the bases are 209 and 132 with a scale of 64, so a dir.z of -1
			// puts y at 68.
			Rect rx = gui.pixelInset;
			rx.x = 209 + RigidController.dir.x * 64;
			gui.pixelInset = rx;
			Rect ry = gui.pixelInset;
			ry.y = 132 + RigidController.dir.z * 64;
			gui.pixelInset = ry;
		}
	}
}
