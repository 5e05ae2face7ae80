using System;
using UnityEngine;

[Serializable]
public class Hammerover : MonoBehaviour
{
	private int counter;
	// Use this for initialization
	public virtual void Awake ()
	{
		// One large push at load starts the hammer moving.
		this.rigidbody.AddForce (Vector3.right * 100000);
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		counter++;
		// The push repeats every 10000 frames, so its period depends on frame rate.
		if(counter == 10000)
			{
				this.rigidbody.AddForce (Vector3.right * 25000);
				counter = 0;
			}
	}
}
