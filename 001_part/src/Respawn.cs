using UnityEngine;

[System.Serializable]
public class Respawn : MonoBehaviour
{
    public Respawn initialRespawn; //there is an initial respawn point for each scene
    public AudioClip SFXPlayerRespawn; //sound produced by the player when dying
    public AudioClip SFXRespawnActivate; //sound when a checkpoint is activated
    private GameObject guiObj; //variable declaration
    public float SFXVolume;
    private ParticleEmitter emitterActive;
    private Transform visualMesh;
    private Light respawnLight;
    
    [System.NonSerialized] 
    public static Respawn currentRespawn; //current respawn that is activated. static, so we can cal it from any script with Respawn.currentRespawn...  (as long as there is only one onsrcene)

    public virtual void OnDrawGizmos()
    {
        //to write on componetn icons on editor
        if (this != initialRespawn)
            Gizmos.DrawIcon(transform.position, "griglia"); //there is an icon on the editor to indicate the checkpoint position
    }

    public virtual void Awake()
    {
        // The initial spawn point needs no "spawnCheckVisual" child, since it is not looked up
        // for it; every spawn point shows the GUI object when the player passes it.
        guiObj = GameObject.Find("GUIFcheckpoint");
        if (this != initialRespawn) //if it is a real respawn
        {
            visualMesh = transform.Find("spawnCheckVisual"); //this is to make the triangle blink

            Vector2 offset = new Vector2(1, 1); //the texture offset, which SetActive moves

            visualMesh.renderer.material.SetTextureOffset("_MainTex", offset);
        }
    }
    
    public virtual void Start()
    {
        emitterActive = (ParticleEmitter) GetComponent(typeof(ParticleEmitter));
        // Every checkpoint's Start writes this, so all Respawns in a scene must share the same
        // initialRespawn, or whichever Start runs last decides the first spawn.
        currentRespawn = initialRespawn;
        if (currentRespawn == this)
            SetActive(); //actiavte current spawn point
    }
    
    public virtual void OnTriggerEnter(Collider whopassed) //trigger to get a new checkpoint
    {
        // A "Player" object with a Collider must exist whenever anything enters the trigger.
        var playerGO = GameObject.Find("Player");
        Collider playerCollider = (Collider) playerGO.GetComponent(typeof(Collider));
        if (currentRespawn != this && whopassed == playerCollider)
        {
            guiObj.active = true;
            guiObj.renderer.enabled = true;
            checkpoint_animation.TheTime = 0;
			
            // This must run before currentRespawn is reassigned, or the new checkpoint would be
            // switched off instead of the old one.
            currentRespawn.SetInactive(); //deactivate current Respawn Point
            if (SFXRespawnActivate) //sound if one set in the editor
                AudioSource.PlayClipAtPoint(SFXRespawnActivate, transform.position, SFXVolume);
            currentRespawn = this; //we assign a new checkpoint              
            SetActive(); //the new checkpoint is activated calling the SetActive method
            
			
            //to trigger the timer again when passin a checkpoint
            var allObjects = FindObjectsOfType(typeof(DangerTrigger));
            for (int i=0; i<allObjects.Length; i++)        
            {          
                var dangerTrigger = (DangerTrigger) allObjects[i];
                dangerTrigger.elapsedTime = 500; //to make the trigger "blink" again
            }
        }
    }

    public virtual void SetActive()
    {
        if (this != initialRespawn)
        {
            emitterActive.emit = true; //ctivate the particle emitter
            audio.Play(); //and the audio source
            Vector2 offset = new Vector2(1, 0.5f);
                   
            // The offset drops from y 1, set in Awake, to 0.5, moving the texture by half its
            // height.
            visualMesh.renderer.material.SetTextureOffset("_MainTex", offset);
        }
    } //to set Respawn point active

    public virtual void SetInactive()
    {
        
        if (this != initialRespawn)
        {
            emitterActive.emit = false; //stop particle emitter
        }
        // This runs even for initialRespawn, so every Respawn needs an AudioSource.
        audio.Stop();
    }//to set Respawn point inactive
}
