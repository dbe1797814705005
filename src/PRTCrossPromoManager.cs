/// <summary>
/// Promo bikes are the bikes of the PRT licence; they are offered only while the cross-promotion
/// has them on offer.
/// </summary>
public class PRTCrossPromoManager : AutoSingleton<PRTCrossPromoManager> {

	public bool ArePromoBikesAvailable() {
		return CrossPromo.IsOfferAvailable("promoBikes");
	}

	public bool IsPromoBike(Bike bike) {
		return bike.BikeConfig.LicenseID == LicenseID.PRT;
	}
}
