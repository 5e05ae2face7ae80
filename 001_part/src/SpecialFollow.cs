using UnityEngine;

/// <summary>
/// The play camera, on Main Camera. It follows the ball once the intro clip has finished.
/// </summary>
public class SpecialFollow : MonoBehaviour
{
	// Height above the ball: 3 on the track, 7 on a lift, 2 in the pause menu.
	public static float altezza = 3;
	public static GameObject hlevelgui;
	private float distance = 5;
	private float tiltAngle = 40;
	private Transform target;

	// Set in Awake, since RigidController reads it in its Start.
	void Awake()
	{
		hlevelgui = GameObject.Find("GUIhlevel");
	}

	void Start()
	{
		target = GameObject.Find("Player").transform;
	}

	void LateUpdate()
	{
		if (animation.IsPlaying(RigidController.animationString))
			return;
		// Eases toward a point above and behind the ball (world -z); CamSensib sets the rate.
		Vector3 wanted = target.position + Vector3.up * altezza - Vector3.forward * distance;
		transform.position = Vector3.Lerp(transform.position, wanted, GameController.CamSensib * 0.1f * Time.deltaTime);
		transform.LookAt(target);
		// With tilt on the view rolls with the sideways input (dir.x is at most 0.225).
		if (GameController.CameraTilt)
			transform.Rotate(0, 0, RigidController.dir.x * tiltAngle);
	}
}
