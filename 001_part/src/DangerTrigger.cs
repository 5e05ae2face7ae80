using UnityEngine;

/// <summary>
/// A warning on the track. When Player passes, the balloon for its danger type blinks for a few
/// seconds. It fires once until Respawn re-arms it by setting elapsedTime back to 500.
/// </summary>
public class DangerTrigger : MonoBehaviour
{
	public DangerType dangerType;
	// Seconds since the balloon was shown; 500 or more means armed.
	public float elapsedTime = 500;
	float blinkTime = 3;
	GameObject balloon;

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject == GameObject.Find("Player") && elapsedTime >= 500)
		{
			elapsedTime = 0;
			// In the tutorial each type's popup is shown once.
			bool tutorial = GameController.ActualWorld == (int)Worlds.Tutorial;
			switch (dangerType)
			{
			case DangerType.Hole:
				balloon = GameObject.Find("BalloonHoleDanger");
				if (tutorial && RigidController.tutHole == 0)
					RigidController.tutHole = 1;
				break;
			case DangerType.Slope:
				balloon = GameObject.Find("BalloonSlopeDanger");
				if (tutorial && RigidController.tutSlope == 0)
					RigidController.tutSlope = 1;
				break;
			case DangerType.Curve:
				balloon = GameObject.Find("BalloonCurveDanger");
				if (tutorial && RigidController.tutCurve == 0)
					RigidController.tutCurve = 1;
				break;
			default:
				balloon = GameObject.Find("BalloonGenericDanger");
				if (tutorial && RigidController.tutDanger == 0)
					RigidController.tutDanger = 1;
				break;
			}
		}
	}

	void Update()
	{
		// Counts only while the balloon shows, so it stops at blinkTime, below 500.
		if (elapsedTime < blinkTime)
		{
			elapsedTime += Time.deltaTime;
			// On and off four times a second, hidden once blinkTime has passed.
			balloon.guiTexture.enabled = elapsedTime < blinkTime && (int)(elapsedTime * 4) % 2 == 0;
		}
		// Re-armed by Respawn, maybe mid-blink: the balloon hides until the next entry.
		else if (elapsedTime >= 500 && balloon)
		{
			balloon.guiTexture.enabled = false;
			balloon = null;
		}
	}
}
