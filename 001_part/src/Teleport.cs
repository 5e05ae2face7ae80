using UnityEngine;

[System.Serializable]
public class Teleport : MonoBehaviour {
int degreesTime = 10; //serve per specificare la velocit del rotate.
GameObject MainCam;
GameObject oplayer;
Rigidbody rplayer;
float heightChange = 7.0f; //y offset.
public Transform destination;
float speedstep = 0.5f;
int spawnDelay = 100;

    public void Start () {
	//serve per intercettare col giocatore.
    	oplayer = GameObject.Find ("Player");
        rplayer = (Rigidbody) oplayer.GetComponent(typeof(Rigidbody));
		MainCam=GameObject.Find("Main Camera");
	}

	/// <summary>
	/// Spins faster as the countdown runs: idle it turns 10 degrees a second, and with spawnDelay
	/// at 40 it turns 10 * 60 = 600 degrees a second.
	/// </summary>
	public void Update () {
	//va ad agire sulla cerchia degli swapper per portarlo a ruotare nel tempo specificato.
	if (spawnDelay == 100)
		transform.Rotate(0, degreesTime * Time.deltaTime, 0);
	else
		transform.Rotate(0, degreesTime * (100 - spawnDelay) * Time.deltaTime, 0);
	}

	/// <summary>
	/// Each physics step the player stays inside counts spawnDelay down from 100, then moves the
	/// player to destination and resets the count.
	/// </summary>
	public void OnTriggerStay(Collider col) {
	//va ad agire sul giocatore trasportandolo nel teleport specificato in transform.
		if(col == oplayer.collider){
			Vector3 destPos = destination.position;
			if(spawnDelay == 100)
			{
				rplayer.velocity=Vector3.zero;
				rplayer.angularVelocity=Vector3.zero;
				rplayer.useGravity = false;
				audio.Play();
			}
			if(spawnDelay == 0)
			{
				rplayer.isKinematic = true;
				audio.Play();
			}
			if(spawnDelay > 0)
			{
				// While counting down, the camera sits 5 units above and 1.5 along x from the
				// player, and the player is held still.
				MainCam.transform.position=oplayer.transform.position + Vector3.up*5;
				Vector3 temp=MainCam.transform.position;
				temp.x += 1.5f;
				MainCam.transform.position = temp;
				rplayer.velocity=Vector3.zero;
				rplayer.angularVelocity=Vector3.zero;				
				spawnDelay--;
			}
			else
			{
				rplayer.isKinematic = true;
				oplayer.transform.position = destPos + Vector3.up;
				MainCam.transform.position = destPos + Vector3.up*3.5f;
				// Going back to 100 also puts the pad back to its idle spin speed.
				spawnDelay = 100;
				rplayer.isKinematic = false;
				oplayer.rigidbody.useGravity = true;
			}
		}
	}

	/// <summary>
	/// The pad only spins while some camera sees it.
	/// </summary>
	public void OnBecameVisible()
	{
		enabled = true;
	}

	public void OnBecameInvisible()
	{
		enabled = false;
	}
	}
