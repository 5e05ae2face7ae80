using UnityEngine;

/// <summary>
/// Keeps this object at the target's position, so a skybox stays around the camera.
/// </summary>
public class FollowTransform : MonoBehaviour
{
	public Transform targetTransform;

	void LateUpdate()
	{
		transform.position = targetTransform.position;
	}
}
