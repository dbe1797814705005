/*
 * Builds a reward popup page as a vertical layout: a title row with an optional pair of mirrored
 * icons, a subtitle, and then either a row of clickable crates (one per reward, in shuffled order)
 * or a next button. A closure counts crate clicks, and once the count reaches the number of
 * rewards it swaps the instructions label for the next button and reflows the page. The next
 * button pops the menu stack and then runs the optional dismiss callback.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

public class MetroPopupRewards : MetroPopupPage
{
	public MetroPopupRewards Setup (string titleStr, string subtitleStr, List<Reward> rewards, Action onDismiss, string iconName = null)
	{
		MetroLayout layout = MetroLayout.Create(Direction.vertical);
		Add(layout);
		layout.Add(MetroSpacer.Create(0.05f));
		
		MetroLayout titleLayout = MetroLayout.Create(Direction.horizontal);
		titleLayout.SetMass(0.15f);
		layout.Add(titleLayout);
		
		if (iconName != null) {	// Header
			MetroIcon leftIcon = MetroIcon.Create(iconName, 1.0f);
			titleLayout.Add(leftIcon);
		}
		titleLayout.Add(MetroLabel.Create (titleStr).SetStyle (MetroStyle.UnderlinedCenteredTitle));		
		if (iconName != null) {
			MetroIcon rightIcon = MetroIcon.Create(iconName, 1.0f);
			Vector3 scale = rightIcon.transform.localScale;
			// Negating the x scale mirrors the right icon so that the two icons face each other
			// across the title.
			scale.x = -scale.x;
			rightIcon.transform.localScale = scale;
			titleLayout.Add(rightIcon);
		}
		
		MetroLabel subtitle = MetroLabel.Create (subtitleStr);
		subtitle.SetMass(0.2f);
		subtitle.SetStyle(MetroStyle.WarningPopupMsg);
		layout.Add(subtitle);
	
		if (rewards != null && rewards.Count > 0) {	// Rewards
			int numberOfRewards = rewards.Count;
			// The format argument is "s" when there are two or more rewards: for example, 3
			// rewards passes "s" and 1 reward passes an empty string.
			MetroLabel instructions = MetroLabel.Create (string.Format( "txt_popupRewardsInstructions".Localize(), numberOfRewards >= 2 ? "s" : string.Empty ));
			instructions.SetMass(0.2f);
			instructions.SetStyle(MetroStyle.WarningPopupMsg);
		
			// If this is the last crate, the instructions go away, and the dismiss button appears
			MetroLayout crateLayout = MetroLayout.Create(Direction.horizontal);
			crateLayout.SetMass(0.3f);
			layout.Add(crateLayout);
			crateLayout.Add(MetroSpacer.Create(0.5f));
			int brokenCrates = 0;
			Action onCrateClick = null;
			onCrateClick = () => {
				brokenCrates++;
				// The swap happens only when the count equals the reward count exactly, so clicks
				// after that point do nothing.
				if (brokenCrates == numberOfRewards) {
					layout.Replace(instructions, MakeNextButton(onDismiss)).Destroy();
					Reflow();
				}
			};
			
			// Randomize rewards so that the first clicked is random.  Prevents hint of better prize in first spot.
			rewards.Shuffle();
			foreach(Reward reward in rewards) {
				// Crates are drawn at scale 1.6 when there are up to three rewards and at 1.2 when
				// there are four or more.
				crateLayout.Add (MetroWidgetCrate.Create(reward, onCrateClick, numberOfRewards <= 3 ? 1.6f : 1.2f));
			}
		
			crateLayout.Add(MetroSpacer.Create(0.5f));
		
			// The instructions are added after the crate row so they appear below the crates, in
			// the slot the next button later takes.
			layout.Add(instructions);
		} else {
			layout.Add(MakeNextButton(onDismiss));
		}
		
		return this;
	}
	
	// Builds the next button, which closes the popup when clicked
	private MetroWidget MakeNextButton(Action onDismiss) {
		MetroLayout layout = MetroLayout.Create(Direction.horizontal);
		layout.SetMass(0.2f);
		layout.Add(MetroSpacer.Create(1.0f));
		
		MetroButton button = MetroButton.Create("txt_next");
		button.SetStyle(MetroStyle.Highlight);
		// ClosePopup is subscribed first, so the popup is popped before onDismiss runs.
		button.OnButtonClicked += ClosePopup;
		if(onDismiss != null) {
			button.OnButtonClicked += onDismiss;
		}
		layout.Add(button);
		
		layout.Add(MetroSpacer.Create(1.0f));
		
		return layout;
	}
	
	private void ClosePopup() {
		AutoSingleton<MetroMenuStack>.Instance.Pop(MetroAnimation.popup);
	}
}
