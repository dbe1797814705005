/*
 * Plays a crash particle effect named by the bike's paint job. Start gets the Bike from the
 * BikeController, or from a ReplayPuppet when there is none, and instantiates the prefab. OnCrash
 * plays the effect only when that prefab produced a particle system.
 */
using System;
using UnityEngine;

public class BikeCrashBehaviour : MonoBehaviour
{
    private Bike _bike;
    private ParticleSystem _particleSystem;
    private bool _isValid;

    private void Start()
    {
        // Stays false when the prefab name is empty or the instance has no particle system, which
        // turns OnCrash into a no-op.
        _isValid = false;

        if (gameObject.GetComponent<BikeController>() != null)
        {
            _bike = gameObject.GetComponent<BikeController>().Bike;
        }
        else
        {
            // BikeController not found.
            // We can get the Bike object from the ReplayPuppet script if it exists
            _bike = gameObject.GetComponent<ReplayPuppet>().Bike;
        }
        
        if (!string.IsNullOrEmpty(_bike.PaintJobConfig.CrashPrefab))
        {
            SetupEmitter(_bike.PaintJobConfig.CrashPrefab, 0, -1);
        }
    }

    private void Explode()
    {
        if (_particleSystem != null)
        {
            //Keeps the particle FX from plaing high up(Trick Crashes)
            var newPos = transform.position;
            // The effect is moved to one unit above the bike's current position just before it
            // plays.
            newPos.y += 1;
            _particleSystem.gameObject.transform.position = newPos;

            _particleSystem.Play();
        }
    }

    private void SetupEmitter(String prefab, float offsetX, float offsetZ)
    {
        GameObject go = Instantiate(Resources.Load(prefab)) as GameObject;

        if (go != null)
        {
            _particleSystem = go.particleSystem;
            _isValid = _particleSystem != null;
        }
    }

    public void OnCrash()
    {
        if (_isValid)
        {
            Explode();
        }
    }
}
