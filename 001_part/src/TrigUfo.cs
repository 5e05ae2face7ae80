using UnityEngine;

[System.Serializable]
public class TrigUfo : MonoBehaviour {
//setta la velocit di rotazione del sup shuttle.
public int rotationspeed = 15;
//click camera follow script references.
SpecialFollow CameraMono;
GameObject oplayer;
GameObject cam;
Rigidbody rplayer;
float heightChange = 6.0f; //y offset.
//variabile di attivazione dello shuttle.
[System.NonSerialized]
public static bool activated = false;

	public void Start () {
	}
	
	public void Update () {
	//rotazione delshipF.ufoN
		if(activated)
			transform.Rotate (0, rotationspeed * Time.deltaTime, 0);
	}
	
	public void OnCollisionEnter(Collision col){
		activated = true;
	}
	
	public void OnCollisionExit(Collision col){
	}
	//riattiva lo script quando il GO torna visibile.
	public void OnBecameVisible()
	{
		enabled = true;
	}
	//disattiva la visibilit del GO quando non  nella cpu.
	public void OnBecameInvisible()
	{
		// The object named UFOsel keeps spinning when off screen; the others pause.
		if(transform.name != "UFOsel")
			enabled = false;
	}
}
