using UnityEngine;

/// <summary>
/// The backdrop behind the game: it keeps to the game camera's x and y.
/// </summary>
public class CameraBackground : PrefabSingleton<CameraBackground>
{
	void LateUpdate()
	{
		Vector3 position = PrefabSingleton<CameraGame>.Instance.transform.position;
		transform.position = new Vector3(position.x, position.y, 100f);
	}
}
