// Stand-in for the app store's billing service behind IAPManager.Buy. No store answers here, so every
// purchase fails, unless test code sets Paid, which makes the store take the payment.
using System;

public static class StoreBilling {

	public static bool Paid;

	public static void Purchase(string productId, Action onPaid, Action<string> onFailed) {
		if (Paid) {
			onPaid();
		} else {
			onFailed("the store declined the payment for " + productId);
		}
	}
}
