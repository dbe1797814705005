/*
 * Gives items a single hit that can be reset. Activate clears the collided flag and turns the
 * collider on. A trigger entry or a direct Collide call sets the flag and starts the subclass's
 * coroutine. Reset stops that coroutine and turns the collider off again.
 */
using UnityEngine;
using System.Collections;

public abstract class CollidableItem : Item
{
    private Collider _collider;

    private Rigidbody _rigidbody;

    /// <summary>
    /// This flag is true from the first hit until Activate, and it blocks any further hits.
    /// </summary>
    protected bool _collided;

    public override bool IsCollidable
    {
        get { return true; }
    }

    public Collider Collider
    {
        get
        {
            // The component is cached on first access, and the lookup is repeated while it is
            // still null.
            if (_collider == null)
            {
                _collider = collider;
            }
            return _collider;
        }
    }

    public Rigidbody Rigidbody
    {
        get
        {
            if (_rigidbody == null)
            {
                _rigidbody = rigidbody;
            }
            return _rigidbody;
        }
    }

    public override void  Reset()
    {
        // Stopping the coroutines here keeps a running flight or push from acting on an item that
        // has been reset.
        StopAllCoroutines();
		if (Collider != null)
		{
	        Collider.enabled = false;
		}
        base.Reset();
    }
	
	public override void  Activate()
    {
        _collided = false;
		if (Collider != null)
		{
	        Collider.enabled = true;
		}
        base.Activate();
    }

    public void Collide(BikeController bike, RiderController rider)
    {
        if (!_collided)
        {
            // The flag is set before the coroutine starts, so a second trigger in the same frame
            // is ignored.
            _collided = true;
            StartCoroutine(CollideImpCR(bike, rider));
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (!_collided)
        {
            // The magnet collider only counts for collectibles; the bumper and ragdoll colliders
            // count for every item.
            if ((other.CompareTag("BikeMagnetCollider") && IsCollectible) || other.CompareTag("BikeBumperCollider") || other.CompareTag("RagdollCollider"))
            {
                // The controllers are searched for from the root of the touching object, so a hit
                // on any child part still finds the bike or rider.
                Transform root = other.transform.root;
                BikeController bike = root.GetComponentInChildren<BikeController>();
                RiderController rider = root.GetComponentInChildren<RiderController>();
                if (bike != null || rider != null)
                {
                    Collide(bike, rider);
                }
            }
        }
    }

    protected abstract IEnumerator CollideImpCR(BikeController bike, RiderController rider);
}
