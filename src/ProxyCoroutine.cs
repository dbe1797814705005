/*
 * Runs coroutines on a singleton, so code without a MonoBehaviour can start one.
 */
using System.Collections;

public class ProxyCoroutine : AutoSingleton<ProxyCoroutine> {

	public static void Go(IEnumerator routine) {
		Instance.StartCoroutine(routine);
	}
}
