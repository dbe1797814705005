/*
 * A purchase popup for more bucks or stars. Setup builds a title, one card per IAP listed by
 * IAPManager for the item's ID (icon, loot rewards, bonus, price button that calls Buy), and a
 * back button. For bucks it also adds a one-time Facebook like offer and, when available, a
 * free-stuff store button. Setup subscribes to SystemEvents.PurchaseSuccessful and Cleanup
 * unsubscribes. A success pops the popup, runs _onSuccess and shows a confirmation, while back
 * pops it and runs _onFailure.
 */
using System.Collections.Generic;
using UnityEngine;

public class MetroMenuIAP : MetroPopupPage
{
	/// <summary>
	/// When true, a successful purchase pauses the game (if it is not already paused) while the
	/// confirmation shows, and the OK button resumes it.
	/// </summary>
	private bool _pauseOnFocus;

	private MetroLabel _messageLabel;

	private System.Action _onSuccess;

	private System.Action _onFailure;

	public MetroMenuPage Setup(Price price, System.Action onSuccess, System.Action onFailure, bool pauseOnFocus = false)
	{
		_pauseOnFocus = pauseOnFocus;
		_onSuccess = onSuccess;
		_onFailure = onFailure;
		_width = 1f;
		_height = 1f;
		// Each Setup call adds this handler, and it is removed only in Cleanup. While it stays
		// subscribed, any successful purchase closes this popup.
		SystemEvents.PurchaseSuccessful += OnPurchaseSuccessful;
		MetroLayout centerLayout = MetroLayout.Create("center", Direction.vertical);
		Add(centerLayout);
		MetroWidget column = MetroLayout.Create(Direction.vertical).SetMass(9f);
		centerLayout.Add(column);
		// Only the ID "buck" gets the bucks title. Every other loot item ID gets the stars title.
		MetroLabel title = MetroLabel.Create("txt_IAPPurchaseMore".Localize() + " " + ((price.LootItem.ID != "buck") ? "txt_IAPStars".Localize() : "txt_IAPBucks".Localize()));
		title.SetStyle(MetroStyle.UnderlinedCenteredTitle);
		title.SetMass(0.15f);
		column.Add(title);
		column.Add(MetroSpacer.Create(0.05f));
		MetroWidget packsColumn = MetroLayout.Create(Direction.vertical).SetMass(0.65f);
		column.Add(packsColumn);
		MetroLayout packsRow = MetroLayout.Create(Direction.horizontal);
		packsColumn.Add(packsRow);
		_messageLabel = MetroLabel.Create(string.Empty);
		_messageLabel.SetMass(3f);
		LootItem lootItem = price.LootItem;
		if (lootItem.ID == "buck")
		{
			CreateFacebookFreeOfferButton(packsRow);
		}
		List<IAP> purchases = AutoSingleton<IAPManager>.Instance.GetPurchases(price.LootItem.ID);
		foreach (IAP item in purchases)
		{
			// The per-iteration copy gives each buy button's delegate its own IAP to capture.
			IAP iapCopy = item;
			MetroLayout card = MetroLayout.Create(Direction.vertical);
			card.AddSlice9Background(MetroSkin.Slice9MenuFrame, MetroSlice9.Slice9Content.full);
			card.SetPadding(0.25f, 1f);
			packsRow.Add(card);
			MetroIcon icon = MetroIcon.Create(iapCopy.Icon, Device.IsTablet() ? 0.75f : 1f);
			if (icon != null)
			{
				icon.SetMass(2f);
				card.Add(icon);
			}
			else
			{
				// When no icon is created, a spacer of the same mass 2 keeps this card aligned
				// with the others.
				card.Add(MetroSpacer.Create(2f));
			}
			foreach (Reward reward in iapCopy.GetRewards())
			{
				// Only loot-item rewards get a price widget. Rewards of any other type are not
				// shown on the card.
				if (reward is LootItemReward)
				{
					LootItemReward lootItemReward = (LootItemReward)reward;
					MetroWidgetPrice priceWidget = MetroWidgetPrice.Create(new Price(lootItemReward.Inventory.LootItem, reward.GetAmount()), false, 1f);
					card.Add(priceWidget);
				}
			}
			if (iapCopy.Bonus > 0)
			{
				// A bonus of 20 gives "20% BONUS!". On tablets the text is wrapped at 8, and cards
				// with no positive bonus get a 0.5 spacer instead.
				string bonusText = iapCopy.Bonus + "% BONUS!";
				MetroLabel bonusLabel = MetroLabel.Create(Device.IsTablet() ? bonusText.Wrap(8) : bonusText);
				bonusLabel.SetFont(MetroSkin.FontVerySmall);
				bonusLabel.SetColor(Color.yellow);
				bonusLabel.SetMass(0.6f);
				card.Add(bonusLabel);
			}
			else
			{
				card.Add(MetroSpacer.Create(0.5f));
			}
			MetroButton buyButton = MetroButton.Create(AutoSingleton<IAPManager>.Instance.GetPurchasePriceString(iapCopy));
			card.Add(buyButton);
			buyButton.SetPadding(0f, 0f);
			buyButton.OnButtonClicked += delegate
			{
				AutoSingleton<IAPManager>.Instance.Buy(iapCopy);
			};
		}
		column.Add(MetroSpacer.Create(0.03f));
		MetroLayout bottomRow = MetroLayout.Create(Direction.horizontal);
		bottomRow.SetMass(0.17f);
		column.Add(bottomRow);
		MetroButton backButton = MetroButton.Create("txt_back");
		backButton.AddSpecialKey(KeyCode.Escape);
		backButton.SetMass(0.4f);
		// Backing out pops the popup with a slide-up and then reports failure to the caller, if a
		// callback was given.
		backButton.OnButtonClicked += delegate
		{
			AutoSingleton<MetroMenuStack>.Instance.Pop(MetroAnimation.slideUp);
			if (_onFailure != null)
			{
				_onFailure();
			}
		};
		bottomRow.Add(backButton);
		bottomRow.Add(MetroSpacer.Create(0.6f));
		if (price.LootItem.ID == "buck")
		{
			MetroButton freeStuffStoreButton = FreeStuffUIHandler.GetFreeStuffStoreButton();
			if (freeStuffStoreButton != null)
			{
				freeStuffStoreButton.SetMass(0.6f);
				bottomRow.Add(freeStuffStoreButton);
			}
		}
		return this;
	}

	protected override void Cleanup()
	{
		SystemEvents.PurchaseSuccessful -= OnPurchaseSuccessful;
		base.Cleanup();
	}

	/// <summary>
	/// Adds nothing if the like reward was already collected or if the configured
	/// FACEBOOK.LIKE_REWARD list is null or empty. Only the first reward is shown and passed on,
	/// and it is cast to LootItemReward.
	/// </summary>
	private void CreateFacebookFreeOfferButton(MetroWidget parent)
	{
		if (AutoSingleton<PersistenceManager>.Instance.FacebookLikeRewardCollected)
		{
			return;
		}
		string likeRewardJson = Database.KeyValuesDB.Get<string>(FACEBOOK.LIKE_REWARD, string.Empty);
		List<Reward> rewards = RewardFactory.FromArrayList(likeRewardJson.arrayListFromJson()).GetRewards();
		if (rewards == null || rewards.Count <= 0)
		{
			return;
		}
		MetroLayout content = MetroLayout.Create(Direction.vertical);
		content.AddSlice9Background(MetroSkin.Slice9MenuFrame, MetroSlice9.Slice9Content.full);
		content.SetPadding(0.25f, 1f);
		parent.Add(content);
		MetroIcon bucksIcon = MetroIcon.Create(MenuSpriteID.BUCKS, 1f);
		bucksIcon.SetMass(2f);
		content.Add(bucksIcon);
		LootItemReward lootReward = (LootItemReward)rewards[0];
		MetroWidgetPrice priceWidget = MetroWidgetPrice.Create(new Price(lootReward.Inventory.LootItem, rewards[0].GetAmount()), false, 1f);
		content.Add(priceWidget);
		content.Add(MetroSpacer.Create(0.5f));
		MetroButton likeButton = MetroButton.Create();
		likeButton.SetStyle(MetroStyle.Facebook);
		content.Add(likeButton);
		likeButton.SetPadding(0f, 0f);
		MetroLayout likeRow = MetroLayout.Create(Direction.horizontal);
		likeButton.Add(likeRow);
		likeRow.Add(MetroSpacer.Create(Device.IsTablet() ? 0.2f : 0.4f));
		likeRow.Add(MetroIcon.Create(MenuSpriteID.ICONFACEBOOK, 1.5f));
		MetroWidget likeLabel = MetroLabel.Create("txt_otherFacebookLike").SetFont(Device.IsTablet() ? MetroSkin.FontVerySmall : MetroSkin.FontSmall);
		likeRow.Add(likeLabel);
		likeRow.Add(MetroSpacer.Create(0.4f));
		FacebookLikeReward fb = likeButton.gameObject.AddComponent<FacebookLikeReward>();
		// When FacebookLikeReward completes, the card is destroyed and the parent row reflowed, so
		// the other packs close the gap.
		fb.Setup(rewards[0], delegate
		{
			content.Destroy();
			parent.Reflow();
		});
		likeButton.OnButtonClicked += delegate
		{
			fb.LikeBikeTrip();
		};
	}

	public override void OnFocus()
	{
		base.OnFocus();
	}

	/// <summary>
	/// Steps run in a fixed order: pop this popup, run _onSuccess, optionally pause, then push the
	/// success message on top.
	/// </summary>
	private void OnPurchaseSuccessful(IAP p)
	{
		AutoSingleton<MetroMenuStack>.Instance.Pop(MetroAnimation.slideUp);
		if (_onSuccess != null)
		{
			_onSuccess();
		}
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
