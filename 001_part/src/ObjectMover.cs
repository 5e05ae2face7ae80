/*
 * Moves this object back and forth along x between -12 and 12 at 6 units per second.
 */
using UnityEngine;

public class ObjectMover : MonoBehaviour { 
	int ldirection;
    
    // Update is called once per frame
    void Update () {
		
	 // ldirection 0 moves right and 1 moves left; after a flip, the second block moves the object
	 // in that same frame.
	 if (transform.position.x < 12 && ldirection == 0)
	 {
		       Vector3 position = transform.position;
		       position.x = transform.position.x + 6 * Time.deltaTime;
		       transform.position = position;
	 }
	 else
		   ldirection = 1;
		  
       if (transform.position.x > -12 && ldirection == 1)
       {
		       Vector3 position = transform.position;
		       position.x = transform.position.x - 6 * Time.deltaTime;
		       transform.position = position;
       }
	 else
		   ldirection = 0;
		
	}
}
