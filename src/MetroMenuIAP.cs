using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Store popup listing currency packs for the item in the given price.
/// </summary>
public class MetroMenuIAP : MetroPopupPage
{
	private bool _pauseOnFocus;

	private MetroLabel _messageLabel;

	private System.Action _onSuccess;

	private System.Action _onFailure;

	public MetroMenuPage Setup(Price price, System.Action onSuccess, System.Action onFailure, bool pauseOnFocus = false)
	{
		_pauseOnFocus = pauseOnFocus;
		_onSuccess = onSuccess;
		_onFailure = onFailure;
		base._width = 1f;
		base._height = 1f;
		// Cleanup removes this handler. Each Setup call adds one more subscription, so Setup
		// should run once per page.
		SystemEvents.PurchaseSuccessful += OnPurchaseSuccessful;
		MetroLayout val = MetroLayout.Create("center", Direction.vertical);
		Add(val);
		MetroWidget val2 = MetroLayout.Create(Direction.vertical).SetMass(9f);
		val.Add(val2);
		// Any item ID other than "buck" is titled as stars.
		MetroLabel val3 = MetroLabel.Create(StringLocalizationExtension.Localize("txt_IAPPurchaseMore") + " " + ((price.LootItem.ID != "buck") ? StringLocalizationExtension.Localize("txt_IAPStars") : StringLocalizationExtension.Localize("txt_IAPBucks")));
		val3.SetStyle(MetroStyle.UnderlinedCenteredTitle);
		val3.SetMass(0.15f);
		val2.Add(val3);
		val2.Add(MetroSpacer.Create(0.05f));
		MetroWidget val4 = MetroLayout.Create(Direction.vertical).SetMass(0.65f);
		val2.Add(val4);
		MetroLayout val5 = MetroLayout.Create(Direction.horizontal);
		val4.Add(val5);
		_messageLabel = MetroLabel.Create(string.Empty);
		_messageLabel.SetMass(3f);
		LootItem lootItem = price.LootItem;
		// The Facebook like offer appears only in the bucks store, added before the packs so it
		// comes first in the row.
		if (lootItem.ID == "buck")
		{
			CreateFacebookFreeOfferButton(val5);
		}
		List<IAP> purchases = AutoSingleton<IAPManager>.Instance.GetPurchases(price.LootItem.ID);
		foreach (IAP item in purchases)
		{
			// Per-iteration copy so each Buy closure gets its own pack; older C# compilers share
			// one foreach variable across closures.
			IAP iapCopy = item;
			MetroLayout val6 = MetroLayout.Create(Direction.vertical);
			val6.AddSlice9Background(MetroSkin.Slice9MenuFrame, MetroSlice9.Slice9Content.full);
			val6.SetPadding(0.25f, 1f);
			val5.Add(val6);
			MetroIcon val7 = MetroIcon.Create(iapCopy.Icon, (!Device.IsTablet()) ? 1f : 0.75f);
			// A spacer of the same mass stands in for a missing icon so the cards stay aligned.
			if ((Object)(object)val7 != (Object)null)
			{
				val7.SetMass(2f);
				val6.Add(val7);
			}
			else
			{
				val6.Add(MetroSpacer.Create(2f));
			}
			foreach (Reward current in iapCopy.GetRewards())
			{
				// Only loot-item rewards get a price widget; other reward types are not listed.
				if (current is LootItemReward)
				{
					LootItemReward lootItemReward = (LootItemReward)current;
					MetroWidgetPrice val8 = MetroWidgetPrice.Create(new Price(lootItemReward.Inventory.LootItem, current.GetAmount()), false, 1f);
					val6.Add(val8);
				}
			}
			if (iapCopy.Bonus > 0)
			{
				// E.g. Bonus 20 gives "20% BONUS!", wrapped at 8 characters on tablets.
				string text = iapCopy.Bonus + "% BONUS!";
				MetroLabel val9 = MetroLabel.Create(Device.IsTablet() ? text.Wrap(8) : text);
				val9.SetFont(MetroSkin.FontVerySmall);
				val9.SetColor(Color.yellow);
				val9.SetMass(0.6f);
				val6.Add(val9);
			}
			else
			{
				val6.Add(MetroSpacer.Create(0.5f));
			}
			MetroButton val10 = MetroButton.Create(AutoSingleton<IAPManager>.Instance.GetPurchasePriceString(iapCopy));
			val6.Add(val10);
			val10.SetPadding(0f, 0f);
			((MetroWidget)val10).OnButtonClicked += delegate
			{
				AutoSingleton<IAPManager>.Instance.Buy(iapCopy);
			};
		}
		val2.Add(MetroSpacer.Create(0.03f));
		MetroLayout val11 = MetroLayout.Create(Direction.horizontal);
		val11.SetMass(0.17f);
		val2.Add(val11);
		MetroButton val12 = MetroButton.Create("txt_back");
		val12.AddSpecialKey(KeyCode.Escape);
		val12.SetMass(0.4f);
		((MetroWidget)val12).OnButtonClicked += delegate
		{
			// Leaving with Back counts as failure for the caller.
			AutoSingleton<MetroMenuStack>.Instance.Pop(MetroAnimation.slideUp);
			if (_onFailure != null)
			{
				_onFailure();
			}
		};
		val11.Add(val12);
		val11.Add(MetroSpacer.Create(0.6f));
		if (price.LootItem.ID == "buck")
		{
			MetroButton freeStuffStoreButton = FreeStuffUIHandler.GetFreeStuffStoreButton();
			if ((Object)(object)freeStuffStoreButton != (Object)null)
			{
				freeStuffStoreButton.SetMass(0.6f);
				val11.Add(freeStuffStoreButton);
			}
		}
		return this;
	}

	protected override void Cleanup()
	{
		SystemEvents.PurchaseSuccessful -= OnPurchaseSuccessful;
		base.Cleanup();
	}

	private void CreateFacebookFreeOfferButton(MetroWidget parent)
	{
		// No card if the reward was already collected, or if the configured reward JSON (default
		// empty) gives no rewards.
		if (AutoSingleton<PersistenceManager>.Instance.FacebookLikeRewardCollected)
		{
			return;
		}
		string property = Database.KeyValuesDB.Get<string>(FACEBOOK.LIKE_REWARD, string.Empty);
		List<Reward> rewards = RewardFactory.FromArrayList(MiniJsonExtensions.arrayListFromJson(property)).GetRewards();
		if (rewards == null || rewards.Count <= 0)
		{
			return;
		}
		MetroLayout content = MetroLayout.Create(Direction.vertical);
		content.AddSlice9Background(MetroSkin.Slice9MenuFrame, MetroSlice9.Slice9Content.full);
		content.SetPadding(0.25f, 1f);
		parent.Add(content);
		MetroIcon val = MetroIcon.Create(MenuSpriteID.BUCKS, 1f);
		val.SetMass(2f);
		content.Add(val);
		// Only the first reward is shown and granted, and it must be a LootItemReward or the cast
		// throws.
		LootItemReward obj = (LootItemReward)rewards[0];
		MetroWidgetPrice val2 = MetroWidgetPrice.Create(new Price(obj.Inventory.LootItem, rewards[0].GetAmount()), false, 1f);
		content.Add(val2);
		content.Add(MetroSpacer.Create(0.5f));
		MetroButton val3 = MetroButton.Create();
		val3.SetStyle(MetroStyle.Facebook);
		content.Add(val3);
		val3.SetPadding(0f, 0f);
		MetroLayout val4 = MetroLayout.Create(Direction.horizontal);
		val3.Add(val4);
		val4.Add(MetroSpacer.Create(Device.IsTablet() ? 0.2f : 0.4f));
		val4.Add(MetroIcon.Create(MenuSpriteID.ICONFACEBOOK, 1.5f));
		MetroWidget val5 = MetroLabel.Create("txt_otherFacebookLike").SetFont(Device.IsTablet() ? MetroSkin.FontVerySmall : MetroSkin.FontSmall);
		val4.Add(val5);
		val4.Add(MetroSpacer.Create(0.4f));
		FacebookLikeReward fb = ((Component)val3).gameObject.AddComponent<FacebookLikeReward>();
		// The callback removes the card and reflows the row so the packs close the gap.
		fb.Setup(rewards[0], delegate
		{
			content.Destroy();
			parent.Reflow();
		});
		val3.OnButtonClicked += delegate
		{
			fb.LikeBikeTrip();
		};
	}

	public override void OnFocus()
	{
		base.OnFocus();
	}

	private void OnPurchaseSuccessful(IAP p)
	{
		AutoSingleton<MetroMenuStack>.Instance.Pop(MetroAnimation.slideUp);
		if (_onSuccess != null)
		{
			_onSuccess();
		}
		// Pauses only if not already paused. When pauseOnFocus is set, OK on the success message
		// resumes.
		if (_pauseOnFocus && !AutoSingleton<PauseManager>.Instance.IsPaused())
		{
			AutoSingleton<PauseManager>.Instance.Pause();
		}
		string title = "txt_purchaseSuccessTitle";
		string message = "txt_purchaseSuccessMsg";
		MetroPopupMessage popup = MetroMenuPage.Create<MetroPopupMessage>().Setup(title, message, "txt_ok", delegate
		{
			if (_pauseOnFocus)
			{
				AutoSingleton<PauseManager>.Instance.Resume();
			}
		});
		AutoSingleton<MetroMenuStack>.Instance.Push(popup, MetroAnimation.popup);
	}
}
