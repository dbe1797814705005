/*
 * A fixed position far outside the play area.
 */
using UnityEngine;

public static class GameSettings {

	public static readonly Vector3 OutOfWorldVector = new Vector3(-10000f, -10000f, 0f);
}
