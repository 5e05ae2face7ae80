/*
 * Turns a trigger sphere into a spinning pickup. On first contact by an object carrying
 * ThirdPersonStatus, it applies health or time, shows a copy of a time-bonus GUI graphic for
 * coins, plays the sound, hides itself, and then destroys itself together with that copy.
 */
using UnityEngine;

[RequireComponent(typeof(SphereCollider))]
[AddComponentMenu("Third Person Props/Pickup")]
public class Pickup : MonoBehaviour
{
    public PickupType pickupType = PickupType.Coin;

    public int amount = 1;
    public AudioClip sound;
    public float soundVolume = 2.0f;

	private GUITexture guitext;
	private ThirdPersonStatus playerStatus;

    /// <summary>
    /// Guards against applying the pickup twice when several trigger entries arrive before
    /// destruction.
    /// </summary>
    private bool used = false;
	
	private GameObject guiobj;
	
	public virtual void Awake()
    {
		
	}

    // Update is called once per frame
    void Update()
    {
        // rotate in place
        transform.Rotate(0, 90 * Time.deltaTime, 0);
    }

    void OnBecameVisible()
    {
        enabled = true;
    }

    void OnBecameInvisible()
    {
        enabled = false;
    }

    public virtual bool ApplyPickup(ThirdPersonStatus playerStatus)
    {

        // A Coin with amount 1 copies "GUItimebonus_1"; any other amount, such as 5 or 3, copies
        // "GUItimebonus_5". The copy is placed at the template's pose and its GUITexture is
        // enabled before the time is given.
        switch (this.pickupType)
        {
            case PickupType.Health:
                playerStatus.AddHealth(amount);
                break;
            case PickupType.Coin:
				
				GameObject pickupGameObj = null;				
			if (pickupType == PickupType.Coin) {
        		if (amount == 1)
					pickupGameObj = GameObject.Find("GUItimebonus_1");
				else 
					pickupGameObj = GameObject.Find("GUItimebonus_5");
				
				if (!pickupGameObj)
				Debug.Log("fuckoff?");
				
				}

				guiobj = (GameObject) Instantiate(pickupGameObj, pickupGameObj.transform.position, pickupGameObj.transform.rotation);
				
				guitext = (GUITexture) guiobj.GetComponent(typeof(GUITexture));
				guitext.enabled = true;
				
                playerStatus.GiveTime(amount);
                break;
        }


        return true;
    }

    void OnTriggerEnter(Collider col)
    {

        // The field is overwritten on every trigger entry, including null for colliders that lack
        // ThirdPersonStatus.
        playerStatus = (ThirdPersonStatus)col.GetComponent(typeof(ThirdPersonStatus));


        if (used || playerStatus == null)
            return;

        if (!ApplyPickup(playerStatus))
            return;

        used = true;

        // The renderer is hidden at once while destruction waits for the clip; a 1.5 s sound keeps
        // the object and the GUI copy for 1.5 s.
        transform.renderer.enabled = false;
		
		

        if (sound)
        {
            AudioSource.PlayClipAtPoint(sound, transform.position, soundVolume);
			Destroy(guiobj, sound.length); // is subject to the soundlenght
            Destroy(gameObject, sound.length); // is subject to the soundlenght
        }
        else
        {
            Destroy(guiobj);
            Destroy(gameObject);
        }
    }
    void OnDisable()
    {

    }

    void Reset()
    {
        // once added to a component, make sure the collider is a trigger
        if (collider == null)
            gameObject.AddComponent(typeof(SphereCollider));

        collider.isTrigger = true;
    }
}
