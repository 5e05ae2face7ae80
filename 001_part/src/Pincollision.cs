/*
 * Handles a pin's sound and physics. Its first collision plays the sound and hands the Rigidbody
 * over to physics. A trigger entry by an object with ThirdPersonStatus plays the sound only once,
 * and is ignored while an enabled DroppableMover sits on the same object.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
[AddComponentMenu("Third Person Props/Pin Collision")]
public class Pincollision : MonoBehaviour {

    public AudioClip sound;
    public float soundVolume = 1.0f;
    
    private bool used = false;
	
	private DroppableMover mover;
   
	
    void Start () {
		// mover stays null when there is no DroppableMover, so the test in OnTriggerEnter lets the
		// trigger through.
		mover = (DroppableMover) GetComponent(typeof(DroppableMover));
	}
    
    void OnCollisionEnter(){
        if (sound)
         AudioSource.PlayClipAtPoint(sound, transform.position, soundVolume);
		 
		Rigidbody childRigidbody =  (Rigidbody)gameObject.GetComponent(typeof(Rigidbody));
		// Clearing isKinematic lets gravity and collisions move the pin from this hit on, and
		// every later collision clears it again.
		childRigidbody.isKinematic = false;
	}
	
    void OnTriggerEnter(Collider col) {
		
		
		if (mover && mover.enabled) return;
		
		
	
        ThirdPersonStatus playerStatus = (ThirdPersonStatus)col.GetComponent(typeof(ThirdPersonStatus));

        if (used || playerStatus == null)
            return;
        used = true;

        if (sound)
            AudioSource.PlayClipAtPoint(sound, transform.position, soundVolume);
		
    }

    void Reset()
    {
        // once added to a component, make sure the collider is not a trigger
        if (collider == null)
            gameObject.AddComponent(typeof(BoxCollider));

        collider.isTrigger = false;
    }
 
}
