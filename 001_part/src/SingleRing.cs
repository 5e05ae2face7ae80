using UnityEngine;

/// <summary>
/// The start spawn point's ring, set off at play start as a checkpoint's is in Respawn.SetActive.
/// </summary>
public class SingleRing : MonoBehaviour
{
	public void SpawnRing()
	{
		particleEmitter.emit = true;
		audio.Play();
	}
}
