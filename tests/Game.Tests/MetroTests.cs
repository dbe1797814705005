/*
 * Drives menu pages, reward groups, layouts, input and pause through the test host, then checks
 * what reaches the screen and the singletons. Every test calls Boot first, so it starts from a
 * reset host with a newly created database. Open pushes a page on the shared menu stack and runs
 * frames before any tap or screen check. Shows, Amount and Rewards read the screen listing, the
 * loot counts and the game's own reward factory, so each assertion compares against what the game
 * produced.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Sharing the Engine collection with the other engine-backed test class makes xUnit run these
/// tests one at a time, which the shared AutoSingleton instances and static flags need.
/// </summary>
[Collection("Engine")]
public class MetroTests {

	private static MetroMenuStack Stack {
		get { return AutoSingleton<MetroMenuStack>.Instance; }
	}

	/// <summary>
	/// Resets the host before the database is created, then takes one step, so no page or loot from
	/// an earlier test is seen.
	/// </summary>
	private static void Boot() {
		TestHost.Fresh();
		AutoSingleton<Database>.Instance.Create();
		Host.Step();
	}

	/// <summary>
	/// The tests expect the page to be laid out and listed after these two frames, before the next
	/// tap or Shows.
	/// </summary>
	private static void Open(MetroMenuPage page) {
		Stack.Push(page);
		Host.RunFrames(2);
	}

	/// <summary>
	/// The screen listing gives each entry as its name followed by " at (" and a position, so the
	/// suffix stops a query from matching inside a longer entry.
	/// </summary>
	private static bool Shows(string what) {
		return Host.ListScreen().Contains(what + " at (");
	}

	private static int Amount(string lootItemId) {
		return AutoSingleton<LootManager>.Instance.Get(LootItemFactory.Create(lootItemId)).Amount;
	}

	private static List<Reward> Rewards(string json) {
		return RewardFactory.FromArrayList(json.arrayListFromJson()).GetRewards();
	}

	/// <summary>
	/// Builds one lootItemReward entry; Loot("buck", 50) yields Amount 50 and Weight 1, and the
	/// weight only matters inside a "random" group.
	/// </summary>
	private static string Loot(string id, int amount, int weight = 1) {
		return "{\"RewardType\":\"lootItemReward\",\"Weight\":" + weight + ",\"Inventory\":{\"LootItemID\":\"" + id + "\",\"Amount\":" + amount + "}}";
	}

	// ---- jobs ----

	[Fact]
	public void CreditsOpenFromOptionsAndBackOrEscapeReplacesThemWithOptions() {
		Boot();
		Open(MetroMenuPage.Create<MetroMenuOptions>());
		TestHost.TapOn("text \"Credits\"");
		Assert.IsType<MetroMenuCredits>(Stack.Peek());
		Assert.True(Shows("text \"Programming\""));
		// Escape and Back both replace Credits with Options rather than leaving both pages on the
		// stack.
		TestHost.Press(KeyCode.Escape);
		Assert.IsType<MetroMenuOptions>(Stack.Peek());
		Assert.False(Shows("text \"Programming\""));
		TestHost.TapOn("text \"Credits\"");
		TestHost.TapOn("text \"Back\"");
		Assert.IsType<MetroMenuOptions>(Stack.Peek());
	}

	[Fact]
	public void RewardsFromJsonAreRedeemedExpensedAndOpenedCrateByCrate() {
		Boot();
		// Rewards of an unknown RewardType are left out, in a fixed list and in a weighted one.
		List<Reward> rewards = Rewards("[{\"Type\":\"fix\",\"Rewards\":[" + Loot("buck", 50) + ",{\"RewardType\":\"bikeReward\",\"BikeID\":\"dirt450\"},{\"RewardType\":\"mystery\"}]},"
			+ "{\"Type\":\"random\",\"Rewards\":[" + Loot("star", 5) + ",{\"RewardType\":\"mystery\"}]},{\"Type\":\"random\",\"Rewards\":[{}]},{\"Type\":\"surprise\",\"Rewards\":[" + Loot("star", 9) + "]}]");
		// The "mystery" entries, the empty {} group and the whole "surprise" group are dropped;
		// the fix group keeps its order, and the random group yields star because its only other
		// entry was dropped.
		Assert.Equal(new[] { "buck - 50", "dirt450 - 1", "star - 5" }, rewards.Select(r => r.ToString()));
		rewards.ForEach(r => r.Redeem());
		Assert.Equal(50, Amount("buck"));
		Assert.Contains(AutoSingleton<BikesManager>.Instance.GetUnlockedBikes(), b => b.BikeConfig.BikeID == "dirt450");
		// Expense takes back what Redeem gave, so the 50 bucks return to 0.
		rewards[0].Expense();
		Assert.Equal(0, Amount("buck"));

		bool dismissed = false;
		Open(MetroMenuPage.Create<MetroPopupRewards>().Setup("txt_popupRewardsLevelUpTitle", "txt_otherNewReward", rewards, () => dismissed = true));
		// The popup draws one crate per reward, three here.
		Assert.Equal(3, Host.ListScreen().Split('\n').Count(l => l.StartsWith("sprite " + GameSpriteID.CRATE)));
		Assert.True(Shows("text \"Tap the crates to open.\""));
		// Opens the crates one tap at a time; Next must stay hidden until the last crate is open.
		while (Shows("sprite " + GameSpriteID.CRATE)) {
			Assert.False(Shows("text \"Next\""));
			TestHost.TapOn("sprite " + GameSpriteID.CRATE);
		}
		Assert.True(Shows("text \"Bucks x50\""));
		Assert.False(Shows("text \"Tap the crates to open.\""));
		// Next pops the popup and runs the dismiss callback, leaving the stack empty.
		TestHost.TapOn("text \"Next\"");
		Assert.True(dismissed);
		Assert.Null(Stack.Peek());

		// With no rewards and a null callback there are no crates, so Next shows at once.
		Open(MetroMenuPage.Create<MetroPopupRewards>().Setup("txt_popupRewardsLevelUpTitle", "txt_otherNewReward", new List<Reward>(), null));
		Assert.True(Shows("text \"Next\""));
	}

	[Fact]
	public void StoreListsPacksBillingFailsBackReportsFailureAndTheLikeCardStaysUntilCollected() {
		Boot();
		bool succeeded = false, failed = false;
		Open(MetroMenuPage.Create<MetroMenuIAP>().Setup(new Price(LootItemFactory.Create("buck"), 100), () => succeeded = true, () => failed = true));
		Assert.True(Shows("text \"Get more Bucks\""));
		Assert.True(Shows("text \"12000\"") && Shows("text \"20% BONUS!\"") && Shows("text \"$9.99\""));
		// StoreBilling.Paid is false, so billing fails: the page stays on top and no bucks are
		// added.
		TestHost.TapOn("text \"$9.99\"");
		Assert.IsType<MetroMenuIAP>(Stack.Peek());
		Assert.Equal(0, Amount("buck"));

		// The like card pays 500 bucks once and then leaves the page.
		TestHost.TapOn("text \"Like us on Facebook\"");
		Assert.Equal(500, Amount("buck"));
		Assert.False(Shows("text \"Like us on Facebook\""));

		// Back reports the failure through the second callback and never through the success one.
		TestHost.TapOn("text \"Back\"");
		Assert.True(failed);
		Assert.False(succeeded);
		Assert.Null(Stack.Peek());

		// Reopened with a null failure callback; the like card stays gone because it was already
		// collected.
		Open(MetroMenuPage.Create<MetroMenuIAP>().Setup(new Price(LootItemFactory.Create("buck"), 100), () => succeeded = true, null));
		Assert.False(Shows("text \"Like us on Facebook\""));
		// Paid is static and shared with later tests, so it is set only around this one tap and
		// cleared right after.
		StoreBilling.Paid = true;
		TestHost.TapOn("text \"$0.99\"");
		StoreBilling.Paid = false;
		Assert.True(succeeded);
		// 1500 is the 500 from the like card plus 1000 from the $0.99 pack.
		Assert.Equal(1500, Amount("buck"));
		Assert.IsType<MetroPopupMessage>(Stack.Peek());
		Assert.True(Shows("text \"Purchase complete\""));
	}

	[Fact]
	public void SpecialOfferShowsItsPartsAndItsButtonPopsItThenRunsTheAction() {
		Boot();
		bool ran = false;
		// The page is expected to show this IAP's DefaultPrice as its price text.
		IAP iap = new IAP(Database.IAPDB.GetIAPConfig("star_doubler"));
		Open(MetroMenuPage.Create<MetroPopupOffer>().Setup("Special offer", MetroIcon.Create(MenuSpriteID.ICONSTARS, 1f), "txt_quitMsg", "txt_continue", () => ran = true, "50% OFF", iap));
		// Each part is checked on its own and passed as the failure message, so a failure names
		// the missing part.
		foreach (string part in new[] { "text \"Special offer\"", "sprite " + MenuSpriteID.ICONSTARS, "text \"Do you really want to quit?\"", "text \"50% OFF\"", "text \"" + iap.DefaultPrice + "\"" }) {
			Assert.True(Shows(part), part);
		}
		TestHost.TapOn("text \"Continue\"");
		Assert.True(ran);
		Assert.Null(Stack.Peek());

		// With a null icon, no badge and no IAP, neither the stars sprite nor the badge text is
		// drawn, and X closes the popup.
		Open(MetroMenuPage.Create<MetroPopupOffer>().Setup("Special offer", null, "txt_quitMsg", "txt_continue", null));
		Assert.False(Shows("sprite " + MenuSpriteID.ICONSTARS));
		Assert.False(Shows("text \"50% OFF\""));
		TestHost.TapOn("text \"X\"");
		Assert.Null(Stack.Peek());
	}

	[Fact]
	public void TutorialsShowOnceAndLeadToBikeSelectionOrTheSlammingGame() {
		Boot();
		int continued = 0;
		// The first call returns true and runs the continuation once the tutorial ends, which
		// leads to bike selection in the Menu level.
		Assert.True(AutoSingleton<TutorialManager>.Instance.MaybeShowTutorial(TutorialType.firstGame, () => continued++));
		Host.RunFrames(3);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.IsType<MetroMenuSelectBike>(Stack.Peek());
		// Once shown, the tutorial is skipped and false is returned, but the continuation still
		// runs, which brings continued to 2.
		Assert.False(AutoSingleton<TutorialManager>.Instance.MaybeShowTutorial(TutorialType.firstGame, () => continued++));
		Assert.Equal(2, continued);

		new FirstLobbyTutorial().Show(() => continued++);
		Host.RunFrames(2);
		Assert.True(Shows("sprite " + TutorialSpriteID.TUTORIALLOBBY));
		// OK closes the lobby tutorial, runs its continuation and leaves bike selection on top.
		TestHost.TapOn("text \"OK\"");
		Assert.Equal(3, continued);
		Assert.IsType<MetroMenuSelectBike>(Stack.Peek());

		BikeConfig bike = AutoSingleton<BikesManager>.Instance.GetUnlockedBikes()[0].BikeConfig;
		TestHost.TapOn("text \"" + bike.DisplayName + "\"");
		// Tapping a bike's name stores its BikeID under "lastSelectedBike".
		Assert.Equal(bike.BikeID, Preference.GetString("lastSelectedBike", null));
		new SlamTutorial().Show(() => continued++);
		Host.RunFrames(2);
		Assert.True(Shows("text \"Slamming\""));
		// Choosing "Driving test" in the slam tutorial loads the Game level.
		TestHost.TapOn("text \"Driving test\"");
		Host.RunFrames(2);
		Assert.Equal("Game", Application.loadedLevelName);
	}

	// ---- rules ----

	[Fact]
	public void LayoutsShareTheirZoneByMassAlongTheirDirectionAndPaddingAndOffsetMoveChildren() {
		Boot();
		MetroLayout row = MetroLayout.Create(Direction.horizontal);
		MetroSpacer a = MetroSpacer.Create(1f), b = MetroSpacer.Create(3f);
		row.Add(a);
		row.Add(b);
		// The 400-wide zone is shared 1:3 by mass, so a gets 100 and b 300; the row sits at the
		// zone centre (200, 50), putting a's centre at 50 - 200 = -150 and b's at 250 - 200 = 50.
		row.Layout(new Rect(0f, 0f, 400f, 100f));
		Assert.Equal(new Vector3(200f, 50f, 0f), row.transform.localPosition);
		Assert.Equal(-150f, a.transform.localPosition.x);
		Assert.Equal(50f, b.transform.localPosition.x);

		MetroLayout column = MetroLayout.Create(Direction.vertical);
		MetroLabel top = MetroLabel.Create("top"), bottom = MetroLabel.Create("bottom");
		column.Add(top);
		column.Add(bottom);
		// The offset is set before Layout and moves bottom by 5 on x without changing its share of
		// the column.
		bottom.SetOffset(new Vector3(5f, 0f, 0f));
		column.SetPadding(10f, 20f);
		// The zone is centred on (0, 0), so with padding applied the two equal labels are expected
		// at y = 40 and y = -40.
		column.Layout(new Rect(-50f, -100f, 100f, 200f));
		Assert.Equal(new Vector3(0f, 40f, 0f), top.transform.localPosition);
		Assert.Equal(new Vector3(5f, -40f, 0f), bottom.transform.localPosition);
	}

	[Fact]
	public void ATapGoesOnlyToTheButtonItFallsInOnTheTopPageAndPopGivesTheFocusBack() {
		Boot();
		int below = 0, above = 0;
		MetroMenuPage first = MetroMenuPage.Create<MetroMenuPage>();
		MetroLayout row = MetroLayout.Create(Direction.horizontal);
		first.Add(row);
		MetroButton firstButton = MetroButton.Create("first");
		firstButton.OnButtonClicked += () => below++;
		// Spacers on both sides keep the button in the middle of the row, so a tap at (100, 320)
		// misses it and one at (480, 320) hits it.
		row.Add(MetroSpacer.Create());
		row.Add(firstButton);
		row.Add(MetroSpacer.Create());
		Open(first);
		Host.Tap(100f, 320f);
		Host.RunFrames(2);
		Assert.Equal(0, below);
		Host.Tap(480f, 320f);
		Host.RunFrames(2);
		Assert.Equal(1, below);

		MetroPopupPage popup = MetroMenuPage.Create<MetroPopupPage>();
		MetroButton popupButton = MetroButton.Create("popup");
		popupButton.OnButtonClicked += () => above++;
		popup.Add(popupButton);
		// With the popup on top, only its button takes the tap at (480, 320), and the tap at (20,
		// 20) reaches neither button.
		Open(popup);
		Host.Tap(480f, 320f);
		Host.RunFrames(2);
		Host.Tap(20f, 20f);
		Host.RunFrames(2);
		Assert.Equal(1, below);
		Assert.Equal(1, above);

		// Popping the popup gives the taps back to the first page, so the same tap clicks its
		// button again.
		Stack.Pop();
		Host.RunFrames(2);
		Assert.Same(first, Stack.Peek());
		Assert.False(Shows("text \"popup\""));
		Host.Tap(480f, 320f);
		Host.RunFrames(2);
		Assert.Equal(2, below);
		Assert.Equal(1, above);
	}

	[Fact]
	public void WeightedRewardsArePickedInProportionToTheirWeights() {
		Boot();
		// Weights 1, 3 and 0 over 400 picks give about 100 bucks and 300 stars, with ±30 allowed
		// for chance; weight 0 is never picked.
		RewardGroup group = RewardFactory.FromArrayList(("[{\"Type\":\"random\",\"Rewards\":[" + Loot("buck", 1, 1) + "," + Loot("star", 1, 3) + "," + Loot("battery", 1, 0) + "]}]").arrayListFromJson());
		List<string> picks = Enumerable.Range(0, 400).Select(i => group.GetRewards().Single().ToString()).ToList();
		Assert.InRange(picks.Count(p => p == "star - 1"), 270, 330);
		Assert.InRange(picks.Count(p => p == "buck - 1"), 70, 130);
		Assert.DoesNotContain("battery - 1", picks);

		// Saved and read back, a group still gives one pick per weighted list, and a bike its ID.
		group = RewardFactory.FromArrayList(("[{\"Type\":\"fix\",\"Rewards\":[{\"RewardType\":\"bikeReward\",\"BikeID\":\"dirt450\"}]},"
			+ "{\"Type\":\"random\",\"Rewards\":[" + Loot("buck", 1) + "]},{\"Type\":\"random\",\"Rewards\":[" + Loot("star", 1) + "]}]").arrayListFromJson());
		// ToJsonData fed back into FromArrayList rebuilds the groups, and each single-entry random
		// group gives its one pick.
		Assert.Equal(new[] { "dirt450 - 1", "buck - 1", "star - 1" }, RewardFactory.FromArrayList(group.ToJsonData()).GetRewards().Select(r => r.ToString()));
		// A BikeID not found in the database prints as an empty ID with amount 1.
		Assert.Equal(" - 1", RewardFactory.Create("{\"RewardType\":\"bikeReward\",\"BikeID\":\"gone\"}".hashtableFromJson()).ToString());
	}

	[Fact]
	public void AWatchedKeyRaisesKeyPressedAndAButtonsSpecialKeyClicksIt() {
		Boot();
		List<KeyCode> pressed = new List<KeyCode>();
		SystemEvents.KeyPressedEvent += pressed.Add;
		// Only registered keys raise KeyPressedEvent, so Space is reported and A is not.
		AutoSingleton<InputManager>.Instance.RegisterKeyToWatch(KeyCode.Space);
		TestHost.Press(KeyCode.Space);
		TestHost.Press(KeyCode.A);
		Assert.Equal(new[] { KeyCode.Space }, pressed);

		int clicks = 0;
		MetroMenuPage page = MetroMenuPage.Create<MetroMenuPage>();
		MetroButton button = MetroButton.Create("ok");
		// Return clicks the button on the top page without any tap.
		button.AddSpecialKey(KeyCode.Return);
		button.OnButtonClicked += () => clicks++;
		page.Add(button);
		Open(page);
		TestHost.Press(KeyCode.Return);
		Assert.Equal(1, clicks);
	}

	[Fact]
	public void PauseStopsGameTimeAndResumeLetsItRun() {
		Boot();
		PauseManager pause = AutoSingleton<PauseManager>.Instance;
		pause.Pause();
		// Time is read after Pause, so five frames must leave it unchanged until Resume.
		float time = Time.time;
		Host.RunFrames(5);
		Assert.True(pause.IsPaused());
		Assert.Equal(time, Time.time);
		pause.Resume();
		Host.RunFrames(5);
		Assert.False(pause.IsPaused());
		Assert.True(Time.time > time);
	}
}
