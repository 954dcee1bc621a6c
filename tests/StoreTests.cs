/*
 * Tests for the in-menu store, each starting from the menu with a given coin balance and upgrade
 * levels. They check that store pages turn and close, and that coin prices and caps are kept.
 * Real-money products are checked to go through billing, which prints its answer. Paid billing
 * answers are faked by calling the billing callback's private static handler directly, and the
 * tests then check the coins and prefs they grant.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class StoreTests : Play {
	static void OpenStore(params (string key, int value)[] prefs) {
		// Opens the menu with the given prefs, then the store, which lands on its front page.
		Start("Menu", prefs);
		Do("click Store");
	}

	// The test's own paid answer from billing; nothing in the project gives one.
	static void Paid(string product) {
		// The field is private and static, so it is looked up by reflection and read with a null
		// instance. The delegate it holds is then called with the product id, as a successful
		// purchase would be.
		FieldInfo answer = typeof(RRInappBillingCallback).GetField("purchaseSuccessful", BindingFlags.Static | BindingFlags.NonPublic);
		((Action<string>)answer.GetValue(null))(product);
	}

	[Fact]
	public void StorePagesTurnAndClose() {
		OpenStore();
		Assert.True(Flag("StoreMenu", "In") && Flag("MainMenu", "Out"));
		Assert.NotNull(Find("Purchaseable"));
		// The first page has no Left arrow, and the last upgrades page has no Right arrow.
		Assert.Null(Find("Left"));
		Do("click Right");
		Assert.NotNull(Find("InGame"));
		Assert.Null(Find("Purchaseable"));
		Do("click Left", "click UpgradesButton");
		Assert.NotNull(Find("Objects"));
		Assert.Null(Find("FrontPage"));
		Do("click Right");
		Assert.Equal("x0", Text("FourLivesAmount"));
		Assert.Null(Find("Objects"));
		Do("click Right");
		Assert.NotNull(Find("ShieldStore"));
		Assert.Null(Find("Right"));
		Do("click Left");
		Assert.NotNull(Find("LivesStore"));
		// StoreClose on a sub-page goes back to the front page. From there Right and then
		// MoreLives open the lives page directly.
		Do("click StoreClose", "click Right", "click MoreLives");
		Assert.NotNull(Find("LivesStore"));
		Do("click StoreClose", "click PowerupsButton");
		Assert.Equal("0%", Text("PercentageAmount"));
		// With empty prefs both durations show 3 seconds and the chance shows 0%.
		Assert.Equal("3s", Text("TimeDurationShadow"));
		Assert.Equal("3s", Text("ShieldDurationAmount"));
		Do("click StoreClose", "click CoinsButton");
		Assert.NotNull(Find("SmallCoins"));
		Do("click Right");
		Assert.NotNull(Find("LargeCoins"));
		Assert.Null(Find("SmallCoins"));
		Do("click StoreClose");
		Assert.NotNull(Find("Purchaseable"));
		Do("click StoreClose");
		Assert.True(Flag("StoreMenu", "Out") && Flag("MainMenu", "In"));
	}

	[Fact]
	public void CoinsBuyLifeStartsShieldsAndTheDuck() {
		OpenStore(("Coins", 1000));
		Do("click UpgradesButton", "click Right", "click FourLives1");
		// One life costs 150, since 1000 - 150 = 850. The three-pack brings the total to four
		// lives, and one shield then leaves 250 coins.
		Assert.Equal("x1", Text("FourLivesAmount"));
		Assert.Equal("850", Text("Coins Text"));
		Do("click FourLives3");
		Assert.Equal("x4", Text("FourLivesShadow"));
		Assert.Equal(4, PlayerPrefs.GetInt("StartFourLivesAmount"));
		Do("click Right", "click Shield1");
		Assert.Equal("x1", Text("ShieldAmount"));
		Assert.Equal("250", Text("Coins Shadow"));
		Do("click Left", "click Left", "click FacebookLike");
		Assert.Contains("phone: com.slingshot.bomber.Bridge.OpenFacebook()", Printed);
		Assert.Null(Find("PurchasedLike"));
		Do("wait 1.7");
		Assert.Equal(1, PlayerPrefs.GetInt("UnlockedQuacky"));
		Assert.NotNull(Find("PurchasedLike"));
	}

	[Fact]
	public void DearItemsNeedEnoughCoinsAndAlwaysFourLivesEndsLifePurchases() {
		OpenStore(("Coins", 25600));
		Do("click UpgradesButton", "click DoublePower");
		Assert.Equal(1, PlayerPrefs.GetInt("DoublePower"));
		Assert.NotNull(Find("PurchasedDouble"));
		Do("click Right", "click FourLivesEvery");
		Assert.Equal("x∞", Text("FourLivesAmount"));
		// Buying lives for every game saves -5 and shows x∞. After that, further life buys leave
		// the count at -5.
		Assert.Equal(-5, PlayerPrefs.GetInt("StartFourLivesAmount"));
		Do("click FourLives1", "click Right", "click Shield5", "click Shield3");
		Assert.Equal(-5, PlayerPrefs.GetInt("StartFourLivesAmount"));
		// The shield buys are refused and ShieldAmount stays 0, while the balance drops from 25600
		// to 600.
		Assert.Equal(0, PlayerPrefs.GetInt("ShieldAmount"));
		Assert.Equal("600", Text("Coins Text"));
		Assert.Equal(600, PlayerPrefs.GetInt("Coins"));
	}

	[Fact]
	public void UpgradesRaiseChanceShieldAndSlowTime() {
		OpenStore(("Coins", 2500), ("PowerupLevel", 1));
		Do("click PowerupsButton", "click PercentageUpgrade");
		// From PowerupLevel 1 one upgrade sets the chance to 20%, and the button's sprite then
		// shows the next step, 30%.
		Assert.Equal(20, PlayerPrefs.GetInt("PowerupPercentage"));
		Assert.Equal("20%", Text("PercentageAmount"));
		Assert.Equal("30%", Sprite("PercentageUpgrade"));
		Do("click ShieldUpgrade");
		Assert.Equal(4, PlayerPrefs.GetFloat("ShieldDuration"));
		Assert.Equal("4s", Text("ShieldDurationAmount"));
		Do("click TimeUpgrade");
		Assert.Equal(3, PlayerPrefs.GetFloat("TimeDuration"));
		// The three upgrades cost 2000 in all, going from 2500 to 500.
		Assert.Equal(500, PlayerPrefs.GetInt("Coins"));
		Do("click PercentageUpgrade");
		// With 500 coins left the next chance upgrade is refused, so the chance and coins stay the
		// same.
		Assert.Equal(20, PlayerPrefs.GetInt("PowerupPercentage"));
		Assert.Equal("500", Text("Coins Text"));
	}

	[Fact]
	public void TopUpgradeLevelsShowPurchasedAndCostNoMore() {
		OpenStore(("Coins", 2000000), ("PowerupLevel", 6), ("ShieldLevel", 4), ("TimeLevel", 4));
		Do("click PowerupsButton", "click PercentageUpgrade", "click ShieldUpgrade", "click TimeUpgrade");
		// At the top levels the clicks show the highest values, the purchased markers are on, and
		// no coins are spent.
		Assert.Equal(90, PlayerPrefs.GetInt("PowerupPercentage"));
		Assert.Equal("10s", Text("TimeDurationAmount"));
		Assert.Equal(10, PlayerPrefs.GetFloat("ShieldDuration"));
		Assert.True(Find("PercentagePurchased").renderer.enabled && Find("ShieldPurchased").renderer.enabled);
		Assert.Equal(2000000, PlayerPrefs.GetInt("Coins"));
		Assert.Null(Find("PercentageHand"));
	}

	[Fact]
	public void RealMoneyPurchasesGoToBillingWhichAnswersUnpaid() {
		OpenStore(("Coins", 5));
		// Without a paid answer, each real-money product ends as "not paid" and grants nothing.
		Do("click Right", "click NoAds", "click TryAgain", "click Left", "click CoinsButton", "click Coins2000");
		Assert.Contains("billing: com.slingshot.noads not paid", Printed);
		Assert.Contains("billing: com.slingshot.tryagain not paid", Printed);
		Assert.Contains("billing: com.slingshot.2000 not paid", Printed);
		Assert.Contains("log: Purchase Failed: com.slingshot.2000 not paid", Printed);
		Assert.Equal(5, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(0, PlayerPrefs.GetInt("NoAds"));
		Assert.True(RRInappBillingPluginKit.ready);
	}

	[Fact]
	public void PaidAnswersGrantCoinsNoAdsAndContinues() {
		OpenStore(("Coins", 5));
		Paid("com.slingshot.2000");
		// The 2000-coin pack adds to the balance on screen: 5 + 2000 = 2005.
		Assert.Equal("2005", Text("Coins Text"));
		Paid("com.slingshot.noads");
		Paid("com.slingshot.tryagain");
		Assert.Equal(1, PlayerPrefs.GetInt("NoAds"));
		// Paid answers set NoAds and three continues without touching the coin balance.
		Assert.Equal(3, PlayerPrefs.GetInt("TryAgainAmount"));
		Assert.Equal(2005, PlayerPrefs.GetInt("Coins"));
	}
}
