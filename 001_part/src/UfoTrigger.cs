using UnityEngine;

[System.Serializable]
[AddComponentMenu ("Third Person Props/SlavinaTrigger")]
[RequireComponent (typeof (BoxCollider))]
public class UfoTrigger : MonoBehaviour {

public void OnTriggerEnter (Collider col) { //on enter
	GameObject Player = GameObject.Find("Player");
	// Only the object named Player counts; the activation is shared by all TrigUfo objects.
	if (col.gameObject == Player) { //if player
		TrigUfo.activated = true; //attiva il GO
		UfoObj.audio.Play(); //si attiva la canzoncina
	}
}

public Transform UfoObj;

/// <summary>
/// Runs when the component is added or reset, so the object always gets a trigger collider.
/// </summary>
public void Reset () {
	if (collider == null) //comportamento di default
		gameObject.AddComponent (typeof (BoxCollider));
	collider.isTrigger = true;
}
}
