using UnityEngine;

/// <summary>
/// The ball's health and sounds, on the object named Player. Health counts air time: the ball
/// vanishes at 2 and dies at 0, and a jump sets it to 13 so a jump never kills.
/// </summary>
public class ThirdPersonStatus : MonoBehaviour
{
	public static int health;
	// Full health: at one KillHealth every 11 steps the ball dies after about 1.3 s in the air.
	private int maxHealth = 6;

	public AudioClip deathCrashSound;
	public AudioClip drunkSound;
	public AudioClip struckSound;
	public AudioClip boostSound;
	public AudioClip boostStart;
	public AudioClip mainSound;
	public AudioClip jumpSound;
	public AudioClip levelCompleteSound;
	public AudioClip levelUncompleteSound;

	// health is static, so each scene starts full.
	void Awake()
	{
		health = maxHealth;
	}

	// The ball vanished at health 2: a landing or a death shows it again, but not the crash,
	// whose countdown shows it itself.
	public void RestoreHealth()
	{
		if (health <= 2 && RigidController.AboutToDie == 0)
		{
			if (GameController.PhysMat == 0 || GameController.PhysMat == 4)
			{
				GameObject.Find("Grey_color").renderer.enabled = true;
				GameObject.Find("blue_glow").renderer.enabled = true;
			}
			else
				GameObject.Find("playerobj").renderer.enabled = true;
		}
		health = maxHealth;
	}

	public void KillHealth()
	{
		health--;
		if (health == 0)
			Die();
	}

	/// <summary>
	/// Puts the ball back one unit above the current checkpoint, still.
	/// </summary>
	public void Die()
	{
		transform.position = Respawn.currentRespawn.transform.position + Vector3.up;
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		RestoreHealth();
	}

	public void AddHealth(int amount)
	{
		// Never lowers a jump's higher health.
		if (health < maxHealth)
			health = Mathf.Min(health + amount, maxHealth);
	}

	/// <summary>
	/// Takes seconds off the race time, since the timer shows Time.time - startTime.
	/// </summary>
	public void GiveTime(int seconds)
	{
		GUITimer.startTime += seconds;
		// The tutorial explains the time bonus once.
		if (GameController.ActualWorld == (int)Worlds.Tutorial && RigidController.tutTimeBonus == 0)
			RigidController.tutTimeBonus = 1;
	}
}
