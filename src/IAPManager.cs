using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The packs of the IAP table, bought through the store's billing: a purchase paid grants the pack's
/// rewards and raises SystemEvents.PurchaseSuccessful; one that fails is only logged.
/// </summary>
public class IAPManager : AutoSingleton<IAPManager> {

	public List<IAP> GetPurchases(string lootItemId) {
		return Database.IAPDB.GetIAPConfigs(lootItemId).ConvertAll(config => new IAP(config));
	}

	public string GetPurchasePriceString(IAP iap) {
		return iap.DefaultPrice;
	}

	public void Buy(IAP iap) {
		StoreBilling.Purchase(iap.ProductId, delegate {
			foreach (Reward reward in iap.GetRewards()) {
				reward.Redeem();
			}
			SystemEvents.OnPurchaseSuccessful(iap);
		}, delegate (string error) {
			Debug.LogWarning("Purchase of " + iap.ProductId + " failed: " + error);
		});
	}
}
