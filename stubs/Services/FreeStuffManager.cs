// Stand-in for the ad network's free-stuff offers: the placements the game asks about. No offer is ever
// available (see FreeStuffUIHandler).
public class FreeStuffManager {

	public enum FreeStuffPlacementId {
		menuEndRunFrenzy
	}
}
