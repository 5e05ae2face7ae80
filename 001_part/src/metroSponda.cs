using UnityEngine;

[System.Serializable]
public class metroSponda : MonoBehaviour {
GameObject oplayer;
Collider cplayer;
//Gestione trigonometrica dello spostamento della sponda in relazione al raggio del
//giocatore sulla sponda specifica.
LiftMoverZXtrigger metrop;


	public void Start () {
    	//intercettazione di oggetti e animazioni della sponda.
        oplayer = GameObject.Find("Player");
        cplayer = (Collider) oplayer.GetComponent(typeof(Collider));
        Transform currTransform = transform.parent;
   		// The parent must carry a LiftMoverZXtrigger.
   		metrop = (LiftMoverZXtrigger)currTransform.GetComponent(typeof(LiftMoverZXtrigger));	
	}

	public void Update () {
	    float distance = Vector3.Distance(oplayer.transform.position, transform.position);
	    //trigonometria della variazione sulla velocit della sponda.
  	    if(distance < 1)
  	    {
      		// At distance 0.5 the speed becomes 15, at 0 it becomes 20; beyond 1 unit it is not
      		// written, so the last value stays.
      		metrop.speedstep = 10 + (1-distance)*10;
		}
	}
	//va ad attivare l'audio della sponda.
	public void OnCollisionEnter(Collision col){     
        if(col.collider == cplayer)
            audio.Play();
	}
	
	public void OnCollisionExit(Collision col){
	}
}
