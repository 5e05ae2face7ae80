/*
 * Moves this object back and forth along z between xlimitmin and xlimitmax at speedstep units per
 * second, flipping direction once a limit is passed.
 */
using UnityEngine;

public class ObjectMover2 : MonoBehaviour {
	
	int ldirection;
	public int xlimitmin;
	public int xlimitmax;
	public int speedstep;
	
	/// <summary>
	/// These are only starting values for the public fields (-24 to 24 at 10 units per second); the
	/// Inspector can change them per object.
	/// </summary>
	public ObjectMover2() {
		xlimitmin = -24;
		xlimitmax = 24;
		speedstep = 10;
	}
    
    // Update is called once per frame
    void Update () {
		
		
	 if (transform.position.z < xlimitmax && ldirection == 0)
	 {
		       Vector3 position = transform.position;
		       position.z = transform.position.z + speedstep * Time.deltaTime;
		       transform.position = position;
	 }
	 else
		   ldirection = 1;
		  
       if (transform.position.z > xlimitmin && ldirection == 1)
       {
		       Vector3 position = transform.position;
		       position.z = transform.position.z - speedstep * Time.deltaTime;
		       transform.position = position;
       }
	 else
		   ldirection = 0;
		
	}
}
