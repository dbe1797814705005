/*
 * Pushes a bike or rider along the item's local x axis while they stay in contact. On a hit it
 * records stats, plays a sound, attaches acceleration-line effects and raises an event. Then it
 * applies acceleration on each physics step until OnTriggerExit clears the trapped flag or there
 * is nothing left to push. After that, LingerFXCR keeps the effect briefly, stops it, raises the
 * event with false, and destroys it.
 */
using UnityEngine;
using System.Collections;

public class ForceItem : CollidableItem
{
    public float _force;

    private bool _isTrapped;

    protected override IEnumerator CollideImpCR(BikeController bike, RiderController rider)
    {
        AutoSingleton<GameStatsManager>.Instance.CurrentRun.RecordForceItemCollision(1, bike != null);
        _isTrapped = true;
        PrefabSingleton<GameSoundManager>.Instance.PlayAccelSound();
		ParticleSystem fx = PrefabSingleton<GameSpecialFXManager>.Instance.AddAccelLinesFX(bike != null ? bike.Rigidbody.transform : rider.Rigidbody.transform);
        fx.Play();
        GameEvents.OnForceItemCollided(true);
        // The push continues while the target is still touching, and while there is an uncrashed
        // bike or a rider.
        while (_isTrapped && ((bike != null && !bike.IsCrashed()) || (rider != null)))
		{
            // While the game is paused no force is applied, but the loop keeps waiting.
            if (!AutoSingleton<PauseManager>.Instance.IsPaused())
            {
                Vector3 force = new Vector3(_force, 0f, 0f);
                Rigidbody rigidbodyToAffect = null;
                if (bike != null && !bike.IsCrashed())
                {
                    rigidbodyToAffect = bike.Rigidbody;
                }
                else if (rider != null)
                {
                    if (rider.IsGadgetEnabled && rider.Gadget.Rigidbody != null)
                    {
                        rigidbodyToAffect = rider.Gadget.Rigidbody;
                        // A rider with a gadget gets 3 times the force; a bare rider gets 10
                        // times. With _force 5, a bare rider gets 50 before the device factor is
                        // applied.
                        force *= 3.0f;
                    }
                    else
                    {
                        rigidbodyToAffect = rider.Rigidbody;
                        force *= 10.0f;
                    }
                }
                force *= Device.GetPhysicsFactor();
                // The x-axis force is rotated into the item's orientation, so turning the item
                // changes the push direction.
                Vector3 resultingForce = transform.rotation * force;
                // Kinematic bodies ignore forces, so they are skipped.
                if (rigidbodyToAffect != null && !rigidbodyToAffect.isKinematic)
                {
                    rigidbodyToAffect.AddForce(resultingForce, ForceMode.Acceleration);
                }
                fx.transform.localRotation = Quaternion.identity;
            }
            // Waiting for the fixed update keeps one push per physics step.
            yield return new WaitForFixedUpdate();
		}

        ProxyCoroutine.Go(this.LingerFXCR(fx));
	}

    private IEnumerator LingerFXCR(ParticleSystem fx)
    { 
        if (fx != null)
        {
            // Linger
            Duration delay = new Duration(0.2f);
            // Unity objects compare equal to null after they are destroyed, so these checks stop
            // work on an effect that is already gone.
            while (!delay.IsDone() && fx != null)
            {
                fx.transform.localRotation = Quaternion.identity;
                yield return null;
            }

            // Stop
            if (fx != null)
            {
                GameEvents.OnForceItemCollided(false);
                fx.Stop();
            }

            // Don't get sucked back on
            yield return new WaitForSeconds(0.1f);

            // Destroy
            if (fx != null)
            {
                Destroy(fx.gameObject);
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        // Any collider leaving after a hit ends the push, not only the one that was caught.
        if (_collided)
        {
            _isTrapped = false;
        }
    }
}
