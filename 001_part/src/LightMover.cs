/*
 * Moves this object back and forth along x between -32 and 32 at 10 units per second.
 */
using UnityEngine;

public class LightMover : MonoBehaviour { 
	int ldirection;
    
    // Update is called once per frame
    void Update () {
		
	 // A direction flip moves the object in the same frame: at x=32.1 with ldirection 0, the first
	 // test fails, ldirection becomes 1 and the second block steps left.
	 if (transform.position.x < 32 && ldirection == 0)
	 {
		       Vector3 position = transform.position;
		       position.x = transform.position.x + 10 * Time.deltaTime;
		       transform.position = position;
	 }
	 else
		   ldirection = 1;
		  
       if (transform.position.x > -32 && ldirection == 1)
       {
		       Vector3 position = transform.position;
		       position.x = transform.position.x - 10 * Time.deltaTime;
		       transform.position = position;
       }
	 else
		   ldirection = 0;
		
	}
}
