using UnityEngine;

/// <summary>
/// The checkpoint sign on GUIFcheckpoint. Respawn shows it and zeroes TheTime; it pulses for two
/// seconds and hides again. Only the renderer is hidden, since Respawn finds the object in Awake.
/// </summary>
public class checkpoint_animation : MonoBehaviour
{
	// Seconds since the sign was shown.
	public static float TheTime;

	void Start()
	{
		renderer.enabled = false;
	}

	void Update()
	{
		if (renderer.enabled)
		{
			TheTime += Time.deltaTime;
			// About four pulses in the two seconds.
			Color color = renderer.material.color;
			color.a = Mathf.Abs(Mathf.Sin(TheTime * 6));
			renderer.material.color = color;
			if (TheTime > 2)
				renderer.enabled = false;
		}
	}
}
