/*
 * Spins this object about its y axis at degreesTime degrees per second, but only while a camera
 * can see it.
 */
using UnityEngine;

public class ObjectRotatorSlow : MonoBehaviour {
	
	public int degreesTime;
	
	public ObjectRotatorSlow() {
		degreesTime = 30;
	}
	
     // Update is called once per frame
     void Update () {
		transform.Rotate(0,degreesTime * Time.deltaTime,0);
		
	}
	
	/// <summary>
	/// Update runs only while the component is enabled, so these two callbacks stop the spinning
	/// while the object is off screen.
	/// </summary>
	void OnBecameVisible() {
        enabled = true;
    }
 
    void OnBecameInvisible() {
        enabled = false;
    }
}
