using UnityEngine;

/// <summary>
/// Emits single particles of its object's ParticleEmitter at given points and velocities (skid
/// marks); Reset clears those emitted so far.
/// </summary>
public class EmitterController : MonoBehaviour
{
	public void Reset()
	{
		particleEmitter.ClearParticles();
	}

	public void EmitWithVelocity(Vector3 position, Vector3 velocity)
	{
		particleEmitter.transform.position = position;
		particleEmitter.worldVelocity = velocity;
		particleEmitter.Emit();
	}
}
