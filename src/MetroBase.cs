/*
 * Gives widgets a virtual Destroy that removes the whole GameObject, and subclasses may override
 * it.
 */
using UnityEngine;

public class MetroBase : MonoBehaviour {

	public virtual void Destroy() {
		Destroy(gameObject);
	}
}
