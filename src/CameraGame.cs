using UnityEngine;

/// <summary>
/// The game camera: follows its target (centred between it and a secondary target when there is
/// one), a little ahead of it, showing _halfHeight metres above and below its centre.
/// </summary>
public class CameraGame : PrefabSingleton<CameraGame>
{
	public Vector3 _offset = new Vector3(8f, 3f, -30f);
	public float _halfHeight = 15f;

	private Transform _target;
	private Transform _secondaryTarget;

	public void SetTarget(Transform target)
	{
		_target = target;
	}

	public void SetSecondaryTarget(Transform target)
	{
		_secondaryTarget = target;
	}

	public bool IsBelowScreen(float y)
	{
		return y < transform.position.y - _halfHeight;
	}

	void LateUpdate()
	{
		if (_target != null)
		{
			Vector3 position = _secondaryTarget != null ? (_target.position + _secondaryTarget.position) * 0.5f : _target.position;
			transform.position = position + _offset;
		}
	}
}
