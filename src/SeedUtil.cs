/// <summary>
/// Holds one shared System.Random: GetSeed draws the next seed from it, SetSeed makes later draws
/// repeatable, and ResetSeed reseeds it from Unity's generator.
/// </summary>
public static class SeedUtil {

	private static System.Random _random = new System.Random(GetRandomSeed());

	public static void ResetSeed() {
		_random = new System.Random(GetRandomSeed());
	}

	public static void SetSeed(int seed) {
		_random = new System.Random(seed);
	}

	public static int GetSeed() {
		return _random.Next();
	}

	public static int GetRandomSeed() {
		return UnityEngine.Random.Range(0, int.MaxValue);
	}
}
