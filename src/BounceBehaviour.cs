/*
 * Once Setup has supplied a rigidbody, each hit on a GroundCollider-tagged collider pushes that
 * rigidbody away from the first contact point.
 */
using UnityEngine;

public class BounceBehaviour : MonoBehaviour {

	private Rigidbody _rigidbody;

	public void Setup( Rigidbody rigidbody )
	{
		_rigidbody = rigidbody;
	}

	private void OnCollisionEnter(Collision collision)
	{
		Debug.Log ("HELLO");
		if (_rigidbody != null)
		{
			Debug.Log ( collision.collider.tag + " - GroundCollider");
			if( collision.collider.CompareTag("GroundCollider"))
			{
				Debug.Log ("HELLO");
				Vector3 pointOfCollision = collision.contacts[0].point;
				// Normalizing and then scaling fixes the impulse size at 2, whatever the distance.
				Vector3 bounceDirection = (transform.position - collision.contacts[0].point).normalized * 2.0f;
				_rigidbody.AddForceAtPosition(bounceDirection, pointOfCollision, ForceMode.Impulse);
			}
		}
	}
}
