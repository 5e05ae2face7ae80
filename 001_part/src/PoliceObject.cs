using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(SphereCollider))]
[AddComponentMenu("Third Person Props/PoliceRigidbody")]
public class PoliceObject : MonoBehaviour {
	
	
	void Start () {
		// Starts kinematic, so physics forces do not move it until something clears the flag.
		rigidbody.isKinematic = true;
	}
	
	void Update () {
		
	
	}
	void OnBecameVisible() {
    }
 
    void OnBecameInvisible() {
    }
	
	void Reset()
    {
        // once added to a component, make sure the collider is not a trigger
        if (collider == null)
            gameObject.AddComponent(typeof(SphereCollider));

        // A solid collider is kept so it collides and does not act as a trigger.
        collider.isTrigger = false;
    }
}
