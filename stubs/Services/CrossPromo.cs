// Stands in for the cross-promotion SDK: no offer is ever available, whatever the placement.
public static class CrossPromo {

	public static bool IsOfferAvailable(string placement) {
		return false;
	}
}
