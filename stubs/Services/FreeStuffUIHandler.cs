// Stand-in for the ad network's free-stuff buttons: a button exists only for an available offer, and no
// offer is ever available, so there is never a button.
public static class FreeStuffUIHandler {

	public static MetroButton GetEndrunButton(FreeStuffManager.FreeStuffPlacementId placement) {
		return null;
	}

	public static MetroButton GetFreeStuffStoreButton() {
		return null;
	}

	public static MetroButton GetFreeStuffPlayMenuButton(bool withFrame) {
		return null;
	}
}
