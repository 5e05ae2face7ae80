using UnityEngine;

/// <summary>
/// Drops its object under Physics.gravity until it touches something, then switches itself off.
/// While it is enabled, Pincollision ignores trigger contacts.
/// </summary>
public class DroppableMover : MonoBehaviour
{
	Vector3 velocity;

	void Update()
	{
		velocity += Physics.gravity * Time.deltaTime;
		transform.position += velocity * Time.deltaTime;
	}

	void OnCollisionEnter()
	{
		enabled = false;
	}
}
