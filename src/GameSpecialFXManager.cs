/*
 * Attached effects are new instances of a prefab, placed at the parent's origin with its rotation,
 * so they move and are destroyed with the parent. Each Add call makes another instance. Positioned
 * effects go through PlayAt, which keeps one instance per prefab under the manager, made on first
 * use. Each later call moves that instance and plays it again, so repeated calls reuse it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's effects, from the prefabs its own prefab holds: effects attached to a transform, and
/// one-shot effects played where asked.
/// </summary>
public class GameSpecialFXManager : PrefabSingleton<GameSpecialFXManager>
{
	public Transform _slamLinesPrefab;
	public Transform _accelLinesPrefab;
	public Transform _springLinesPrefab;
	public Transform _megaBoostPrefab;
	public Transform _boostTrailPrefab;
	public Transform _shadowPrefab;
	public Transform _collectibleTrailPrefab;
	public Transform _collectPrefab;
	public Transform _sparksPrefab;
	public Transform _explosionPrefab;

	/// <summary>
	/// One pooled ParticleSystem per prefab, keyed by the prefab asset.
	/// </summary>
	private Dictionary<Transform, ParticleSystem> _oneShots = new Dictionary<Transform, ParticleSystem>();

	private Transform Attach(Transform prefab, Transform parent)
	{
		Transform instance = Instantiate(prefab) as Transform;
		instance.parent = parent;
		instance.localPosition = Vector3.zero;
		instance.localRotation = Quaternion.identity;
		return instance;
	}

	private void PlayAt(Transform prefab, Vector3 position)
	{
		if (!_oneShots.ContainsKey(prefab))
		{
			// Created the first time it is needed, under this manager, so it lives as long as the
			// manager does.
			_oneShots[prefab] = Attach(prefab, transform).GetComponent<ParticleSystem>();
		}
		_oneShots[prefab].transform.position = position;
		_oneShots[prefab].Play();
	}

	public ParticleSystem AddSlamLinesFX(Transform parent)
	{
		return Attach(_slamLinesPrefab, parent).GetComponent<ParticleSystem>();
	}

	public ParticleSystem AddAccelLinesFX(Transform parent)
	{
		return Attach(_accelLinesPrefab, parent).GetComponent<ParticleSystem>();
	}

	public ParticleSystem AddSpringLinesFX(Transform parent)
	{
		return Attach(_springLinesPrefab, parent).GetComponent<ParticleSystem>();
	}

	public ParticleSystem AddBikeMegaBoostFX(Transform parent)
	{
		return Attach(_megaBoostPrefab, parent).GetComponent<ParticleSystem>();
	}

	public void AddBikeShadow(BikeController bike)
	{
		Attach(_shadowPrefab, bike.transform);
	}

	public Transform AddCollectibleTrail(Transform parent, CollectibleType type)
	{
		return Attach(_collectibleTrailPrefab, parent);
	}

	public void AddCollectibleCollectFX(Vector3 position, CollectibleType type)
	{
		PlayAt(_collectPrefab, position);
	}

	public void PlaySparksFX(Vector3 position, Vector3 velocity)
	{
		PlayAt(_sparksPrefab, position);
	}

	public void PlayMenuSparksFX(Vector3 position)
	{
		// Shares the sparks instance with PlaySparksFX, so either call moves the other's effect.
		PlayAt(_sparksPrefab, position);
	}

	public void PlayExplosionFX(Vector3 position)
	{
		PlayAt(_explosionPrefab, position);
	}
}
