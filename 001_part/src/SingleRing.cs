using UnityEngine;

/// <summary>
/// The start spawn point's ring: a single burst at play start, where a checkpoint's ring emits
/// until Respawn.SetInactive.
/// </summary>
public class SingleRing : MonoBehaviour
{
	public void SpawnRing()
	{
		particleEmitter.Emit();
		audio.Play();
	}
}
