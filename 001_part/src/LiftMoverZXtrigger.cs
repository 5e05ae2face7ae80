using UnityEngine;

/// <summary>
/// A bank that starts moving once Player enters its trigger, then goes back and forth in the
/// z–x plane between the limits. Its metroSponda child raises speedstep when the ball is near.
/// </summary>
public class LiftMoverZXtrigger : MonoBehaviour
{
	int ldirection;
	bool activated;
	public float xlimitmin;
	public float xlimitmax;
	public float zlimitmin;
	public float zlimitmax;
	// Units per second, read every frame.
	public float speedstep = 10;

	void Update()
	{
		if (!activated)
			return;
		// Direction 0 heads for the max limits and 1 for the min limits. Each axis stops at its
		// own limit, which it may pass by one frame's step, and the direction turns once both
		// have been reached.
		Vector3 position = transform.position;
		float step = speedstep * Time.deltaTime;
		if (ldirection == 0)
		{
			if (position.x < xlimitmax)
				position.x += step;
			if (position.z < zlimitmax)
				position.z += step;
			if (position.x >= xlimitmax && position.z >= zlimitmax)
				ldirection = 1;
		}
		else
		{
			if (position.x > xlimitmin)
				position.x -= step;
			if (position.z > zlimitmin)
				position.z -= step;
			if (position.x <= xlimitmin && position.z <= zlimitmin)
				ldirection = 0;
		}
		transform.position = position;
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject == GameObject.Find("Player"))
			activated = true;
	}
}
