/*
 * Moves the object up and down between ylimitmin and ylimitmax, pausing at each end with a clang.
 * While the player rests on it, it changes the player's rigidbody damping and the static
 * SpecialFollow.altezza. Start must find the object named Player before any collision arrives,
 * because both collision handlers write to its Rigidbody.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent (typeof (BoxCollider))]
public class LiftMover : MonoBehaviour
{
	/// <summary>
	/// 0 means rising and 1 means falling, so the default of 0 makes the lift rise first.
	/// </summary>
	private int ldirection;
	private SpecialFollow CameraMono;
	private GameObject oplayer;
	private GameObject cam;
	private Rigidbody rplayer;
	private float heightChange = 7.0F;
	private int stopTimer = 0;
	public AudioClip ClangSfx;
	public float ylimitmin;
	public float ylimitmax;
	private float speedstep = 0.5F;
	// Use this for initialization
	public virtual void Start ()
	{
		oplayer = GameObject.Find ("Player");
		rplayer = (Rigidbody)oplayer.GetComponent (typeof (Rigidbody));
		cam = GameObject.Find ("Main Camera");
		CameraMono = (SpecialFollow)GetComponent (typeof (SpecialFollow));
	}

	// Update is called once per frame
	public virtual void Update ()
	{
		if(ldirection == 0) {
			if(transform.position.y < ylimitmax) {
				Vector3 position = transform.position;
				position.y = transform.position.y + (speedstep * Time.deltaTime);
				transform.position = position;
			}
			else {
				// At the limit, stopTimer counts Update calls, not seconds. On the first call the
				// looping sound pauses and on the second the clang plays. When the count passes
				// 150, on the 151st call, the loop resumes and the direction flips.
				if(stopTimer == 0) {
					audio.Pause ();
				}
				if(stopTimer == 1) {
					audio.PlayOneShot (ClangSfx);
				}
				stopTimer += 1;
				if(stopTimer > 150) {
					stopTimer = 0;
					audio.Play ();
					ldirection = 1;
				}
			}
		}
		// This is not an else. On the call where the rising branch flips ldirection to 1, this
		// block also runs, so the lift starts down in that same frame.
		if(ldirection == 1) {
			if(transform.position.y > ylimitmin) {
				Vector3 position = transform.position;
				position.y = transform.position.y - (speedstep * Time.deltaTime);
				transform.position = position;
			}
			else {
				if(stopTimer == 0) {
					audio.Pause ();
				}
				if(stopTimer == 1) {
					audio.PlayOneShot (ClangSfx);
				}
				stopTimer += 1;
				if(stopTimer > 150) {
					stopTimer = 0;
					audio.Play ();
					ldirection = 0;
				}
			}
		}
	}

	public virtual void OnCollisionStay (Collision col)
	{
		if(col.gameObject == oplayer)
		{
			rplayer.maxAngularVelocity = 4.0F;
			rplayer.drag = 1.0F;
			rplayer.angularDrag = 2.0F;
			SpecialFollow.altezza = heightChange;
			gameObject.layer = 0;
		}
	}

	/// <summary>
	/// Restores the values that OnCollisionStay set, and sets the camera height back to 3.
	/// </summary>
	public virtual void OnCollisionExit (Collision col)
	{
		if(col.gameObject == oplayer)
		{
			gameObject.layer = 10;
			rplayer.maxAngularVelocity = 17.0F;
			rplayer.drag = 0.05F;
			rplayer.angularDrag = 0.5F;
			SpecialFollow.altezza = 3.0F;
		}
	}
}
