using UnityEngine;

public class ObjectRotator : MonoBehaviour {
	
     // Update is called once per frame
     void Update () {
		// Turns 90 degrees per second around z.
		transform.Rotate(0,0,90 * Time.deltaTime);
		
	}
	
	/// <summary>
	/// Update runs only while a camera sees the object, so it stops turning offscreen.
	/// </summary>
	void OnBecameVisible() {
        enabled = true;
    }
 
    void OnBecameInvisible() {
        enabled = false;
    }
}
