/*
 * Runs a timed splash where a grey plane fades in over half a second and holds, then from three
 * seconds the loading plane shows and the grey plane fades out, and after four seconds the
 * logoscreen level loads. Start finds and hides both objects, and FixedUpdate drives each step
 * from the time elapsed since Awake.
 */
using System;
using UnityEngine;

[Serializable]
public class startup : MonoBehaviour
{
    private float elapsed;
    private float startTime;
    private Transform plane;
    private GameObject loadplane;

    public virtual void Awake()
    {
        this.startTime = Time.time;
    }

    public virtual void FixedUpdate()
    {
        this.elapsed = Time.time - this.startTime;
        if (this.elapsed > 0.01f && !this.plane.gameObject.active)
        {
            this.plane.gameObject.active = true;
            this.plane.renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 0.0f);
        }
        if (this.elapsed < 0.5f && this.elapsed > 0.0001f)
        {
            // Alpha is twice the elapsed time, so at 0.25 s it is 0.5; it then keeps its last
            // value until three seconds.
            this.plane.renderer.material.color = new Color(0.5f, 0.5f, 0.5f, this.elapsed * 2f);
        }
        if (this.elapsed > 3f)
        {
            if (!this.loadplane.active)
            {
                this.loadplane.active = true;
            }
            this.plane.renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 1f - (this.elapsed - 3f));
        }
        if (this.elapsed > 4f && !Application.isLoadingLevel)
        {
            Application.LoadLevel("logoscreen");
        }
    }

    public virtual void Start()
    {
        this.plane = GameObject.Find("pureplane").transform;
        this.loadplane = GameObject.Find("loadplane");
        this.plane.renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 0.0f);
        this.loadplane.active = false;
        this.plane.gameObject.active = false;
    }
    public virtual void Main()
    {
    }
}
