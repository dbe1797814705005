using UnityEngine;

/// <summary>
/// Explosions: the effect and the sound where asked, and, when asked, a push away from that point
/// on every moving body within _radius metres.
/// </summary>
public class ExplosionManager : AutoSingleton<ExplosionManager>
{
	public float _radius = 8f;
	public float _force = 15f;

	public void Explode(Vector3 position, bool playFX, bool playSound, bool push)
	{
		if (playFX)
		{
			PrefabSingleton<GameSpecialFXManager>.Instance.PlayExplosionFX(position);
		}
		if (playSound)
		{
			PrefabSingleton<GameSoundManager>.Instance.PlayExplosionSound();
		}
		if (push)
		{
			foreach (Rigidbody body in FindObjectsOfType(typeof(Rigidbody)))
			{
				if (!body.isKinematic)
				{
					body.AddExplosionForce(_force * body.mass, position, _radius, 1f, ForceMode.Impulse);
				}
			}
		}
	}
}
