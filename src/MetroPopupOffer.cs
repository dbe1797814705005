/*
 * Builds a special-offer popup from one vertical layout that holds a title, an optional icon, a
 * localized message, an optional discount line and a confirm button. The close button is added at
 * the end of Setup. Clicking confirm first pops the popup off the menu stack and then runs the
 * caller's action.
 */
using UnityEngine;

public class MetroPopupOffer : MetroPopupPage 				// SPECIAL OFFER POPUP
{
	private void DefaultAction()								// ON CONFIRM
	{
		AutoSingleton<MetroMenuStack>.Instance.Pop(MetroAnimation.popup);
	}

	/// <summary>
	/// Returns the same instance, so a caller can chain it right after creating the page.
	/// </summary>
	public MetroPopupOffer Setup(string titleString, MetroIcon icon, string messageString, string btnString, System.Action onAction, string discountString = null, IAP iap = null)
	{
		MetroLayout contentLayout = MetroLayout.Create("content", Direction.vertical);
		Add(contentLayout);
		
		// TITLE
		contentLayout.Add(MetroSpacer.Create(0.2f));
		MetroWidget titleRow = MetroLayout.Create(Direction.horizontal).SetMass(2.5f);
		contentLayout.Add(titleRow);
		MetroLabel titleLabel = MetroLabel.Create(titleString);
		titleLabel.SetStyle(MetroStyle.UnderlinedCenteredTitle);
		titleRow.Add(titleLabel);
		contentLayout.Add(MetroSpacer.Create(0.8f));
		
		// ICON
		if (icon != null)
		{
			icon.SetMass(2.0f);
			contentLayout.Add(icon);
		}
		else contentLayout.Add(MetroSpacer.Create(2.0f));
		
		// MESSAGE
		string message = messageString.Localize().Wrap(GetPopupMsgWrapLength());
		MetroLabel messageTextLabel = MetroLabel.Create(message);
		messageTextLabel.SetMass(7);
		messageTextLabel.SetStyle(MetroStyle.PopupMsg);
		messageTextLabel.SetAlignment(MetroAlign.Center);
		contentLayout.Add(messageTextLabel);
		
		// DISCOUNT
		if (!string.IsNullOrEmpty(discountString))
		{
			// With a discount, the message drops from mass 7 to 4 and the discount takes 3, so
			// together they fill the same 7.
			messageTextLabel.SetMass(4);
			MetroLabel discountLabel = MetroLabel.Create(discountString);
			discountLabel.SetMass(3);
			discountLabel.SetFont(MetroSkin.FontBig);
			discountLabel.SetColor(Color.yellow);
			discountLabel.SetAlignment(MetroAlign.Center);
			discountLabel.AddOutline();
			contentLayout.Add(discountLabel);
		}
		
		// CONFIRM
		MetroLayout buttonLayout = MetroLayout.Create(Direction.horizontal);
		contentLayout.Add(buttonLayout);
		buttonLayout.SetMass(3);
		
		buttonLayout.Add(MetroSpacer.Create(0.25f));
		MetroButton confirmButton = MetroButton.Create(btnString);
		confirmButton.SetStyle(MetroStyle.Highlight);
		// Handlers run in the order they were added, so the popup closes before onAction runs.
		confirmButton.OnButtonClicked += DefaultAction;
		confirmButton.OnButtonClicked += onAction;
		buttonLayout.Add(confirmButton);
		
		if (iap != null)
		{
			MetroLabel priceLabel = MetroLabel.Create(iap.DefaultPrice);
			priceLabel.AddOutline();
			priceLabel.SetAlignment(MetroAlign.Right);
			priceLabel.SetFont(MetroSkin.FontSmall);
			priceLabel.SetPadding(2.5f, 0);
			confirmButton.Add(priceLabel);
		}
		
		buttonLayout.Add(MetroSpacer.Create(0.25f));
		
		// END
		contentLayout.Add(MetroSpacer.Create(0.3f));
		AddPopupCloseButton();
		return this;
	}
	
	protected override Rect ViewRect()
	{
		// With a half width of 500 and a full width of 1000, x runs from -400 to 400, centred on
		// the origin.
		return new Rect(-Camera.HalfScreenWidth * 0.8f, -Camera.HalfScreenHeight * 0.9f, Camera.ScreenWidth * 0.8f, Camera.ScreenHeight * 0.9f);
	}
}
