/*
 * Base behaviour for level items: Awake caches the GameObject and Transform, and subclasses
 * override the flags and the Reset and Activate hooks.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
	protected GameObject _go;
	protected Transform _transform;

	public virtual bool IsCollidable
	{
		get { return false; }
	}

	public virtual bool IsCollectible
	{
		get { return false; }
	}

	public Vector3 Position
	{
		get { return _transform.position; }
	}

	public virtual float GetRightMostPosition()
	{
		// Uses the renderer bounds of the cached transform, so Awake must run before this.
		return RendererBounds.ComputeBounds(_transform).max.x;
	}

	public virtual void Awake()
	{
		_go = gameObject;
		_transform = transform;
	}

	public virtual void Reset()
	{

	}

	public virtual void Activate()
	{

	}
}
