using UnityEngine;

/// <summary>
/// Shows the ball's speed. RigidController enables it at play start and stops it at the finish.
/// </summary>
[RequireComponent(typeof(GUIText))]
public class GUImph : MonoBehaviour
{
	void Update()
	{
		guiText.text = GameController.PlayerActualSpeed.ToString();
	}

	public void StopMph()
	{
		enabled = false;
	}
}
