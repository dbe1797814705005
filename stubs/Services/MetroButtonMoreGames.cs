// Stand-in for the cross-promotion's "more games" button: the maker's other games are offered only
// when the cross-promotion has an offer, and here it never has one, so the button shows nothing.
using UnityEngine;

public class MetroButtonMoreGames : MetroWidget {

	public static MetroButtonMoreGames Create() {
		return new GameObject("MetroButtonMoreGames").AddComponent<MetroButtonMoreGames>();
	}
}
