/*
 * Checks the coin store, purchases and restores through BillingStore, the out-of-coins screen,
 * rewarded videos finished or failed through UpdateUnityAdStatus, the wait between rewarded
 * videos, and interstitials. Each SetPaid(true) is undone in a finally block, because SetPaid is
 * static and later tests expect unpaid purchases to fail.
 */
using System;
using Billing;
using UnityEngine;
using Xunit;
using State_ = GameManager.GameState;

/// <summary>Store and purchases, out of coins, rewarded videos, interstitials.</summary>
public class StoreTests : GameTest
{
	[Fact]
	public void TheStoreListsThePacksAndAnUnpaidPurchaseAddsNothing()
	{
		// Without SetPaid(true) the purchase fails: the result label names the pack's 30000 coins,
		// and the coins stay at 10.
		UserPrefs.totalCoins = 10;
		Tap("Menus ShowShopMenu");
		Assert.Equal("5,000", Text("Pack1Coins"));
		Assert.Equal("$0.99", Text("Pack1Price"));
		Assert.Equal("160,000", Text("Pack5Coins"));
		Assert.Equal("$9.99", Text("Pack5Price"));
		Assert.Equal("10", Child("STORE", "Coins").GetComponent<UILabel>().text);

		Tap("STORE coinsPackage3Pressed");
		Assert.Equal("Unable to buy 30000 coins.", Text("IAP_Result"));
		Assert.Equal(10, UserPrefs.totalCoins);
		Assert.False(UserPrefs.isIgnoreAds);
		Tap("IAP_Result OnClickCross");
		Assert.False(Shown("IAP_Result"));
		Tap("STORE BackBtn");
		Assert.Equal(State_.MAINMENU, State);
		Assert.False(Shown("STORE"));
	}

	[Theory]
	[InlineData("coinsPackage1Pressed", 5000)]
	[InlineData("coinsPackage2Pressed", 16000)]
	[InlineData("coinsPackage3Pressed", 30000)]
	[InlineData("bcoinsPackage4Pressed", 66000)]
	[InlineData("coinsPackage5Pressed", 160000)]
	public void APaidPackAddsItsCoinsRemovesAdsAndIsLogged(string button, int coins)
	{
		Tap("Menus ShowShopMenu");
		Printed();
		BillingStore.SetPaid(true);
		try
		{
			Tap("STORE " + button);
		}
		finally
		{
			BillingStore.SetPaid(false);
		}
		// The pack's coins reach both UserPrefs and the saved PlayerPrefs, ads are removed, and
		// the logged product id ends with the coin count.
		Assert.Equal(coins, UserPrefs.totalCoins);
		Assert.Equal(coins, PlayerPrefs.GetInt("totalCoins"));
		Assert.True(UserPrefs.isIgnoreAds && UserPrefs.isCoinsPurchsed);
		string printed = Printed();
		Assert.Contains("plays IAPSuccess once", printed);
		Assert.Contains("[analytics] business CoinsPack com.brilaro.driving.academy.reloaded." + coins + "coins amount " + coins, printed);
		Assert.Equal("Successfully added " + coins + " coins.", Text("IAP_Result"));
	}

	[Fact]
	public void RestoreCreditsWhatTheStoreRestoresAndAnUnverifiedPurchaseNothing()
	{
		BillingStore.SetPaid(true);
		try
		{
			// Buying pack 1 (5000) and then restoring while still paid credits the pack again, for
			// 10000.
			Tap("Menus ShowShopMenu", "STORE coinsPackage1Pressed", "Menus onClickRestore");
		}
		finally
		{
			BillingStore.SetPaid(false);
		}
		Assert.Equal(10000, UserPrefs.totalCoins);

		// A result for the 16000 pack with these arguments is expected to credit nothing and to
		// show an unverified-purchase label somewhere in the scene.
		Game.PurchaseProductResult("com.brilaro.driving.academy.reloaded.16000coins", true, true, "", "", null);
		Tap("wait 0.1");
		Assert.Equal(10000, UserPrefs.totalCoins);
		Assert.Contains(GameObject.FindObjectsOfType<UILabel>(), label => label.text == "Unable to verifiy purchase.");
	}

	[Fact]
	public void OutOfCoinsYesVisitsTheStoreAndBackReturnsToTheScreenItCameFrom()
	{
		Tap("Menus Play", "GameManager ChangeState OUTOFCOINS");
		Assert.True(Shown("OUTOFCOINS"));
		Tap("OUTOFCOINS YesBtnOnBuyCoinClicked");
		Assert.Equal(State_.STORE, State);
		Assert.False(Shown("OUTOFCOINS"));
		Tap("STORE BackBtn");
		Assert.Equal(State_.MODESELECTIONMENU, State);
		Assert.True(Shown("ModeSelection"));

		Tap("GameManager ChangeState OUTOFCOINS", "OUTOFCOINS NoBtnOnBuyCoin");
		Assert.Equal(State_.MODESELECTIONMENU, State);
		Assert.False(Shown("OUTOFCOINS"));
	}

	[Fact]
	public void AFinishedFreeCoinsVideoPaysTheRewardAndReturnsToThePreviousScreen()
	{
		Tap("GameManager ChangeState FREECOINS", "GameManager UpdateUnityAdStatus FINISHED");
		// The reward is Constants.rewardedCashAmount, and the screen goes back to the main menu it
		// came from.
		Assert.Equal(Constants.rewardedCashAmount, UserPrefs.totalCoins);
		Assert.Equal(State_.MAINMENU, State);
		Assert.Contains("[analytics] design RewardedVideos:Success", Printed());
	}

	[Fact]
	public void AFinishedVideoUnlocksTheNextLockedLevel()
	{
		// Tapping level 3 with two levels open offers a video, and finishing the video opens level
		// 3 and drops its lock.
		UserPrefs.unlockLevelsArrays[0] = 2;
		Tap("Menus Play", "Menus NormalModeClicked", "3 OnClick");
		Assert.True(Child("3", "Lock").activeSelf);
		Tap("GameManager UpdateUnityAdStatus FINISHED");
		Assert.Equal(3, UserPrefs.unlockLevelsArrays[0]);
		Assert.False(Child("3", "Lock").activeSelf);
		Assert.Equal(State_.LEVELSELECTIONMENU, State);
	}

	[Fact]
	public void AFailedRewardedVideoSaysSoAndChangesNothing()
	{
		Tap("GameManager ChangeState FREECOINS", "GameManager UpdateUnityAdStatus FAILED");
		Assert.True(Shown("NoVideoAvailable"));
		Assert.Equal(0, UserPrefs.totalCoins);
		Assert.Equal(State_.MAINMENU, State);
		Assert.Contains("RewardedVideos:Failed", Printed());
	}

	[Fact]
	public void AFinishedVideoRevivesTheCar()
	{
		PlayLevel(1);
		Transform car = GameObject.Find("Player").transform;
		Tap("Hud onPressAccelerateForward true", "wait 2", "Hud onReleaseAccelerateForward");
		// Two seconds of driving puts the car past z 5, so its return to 0 shows that the revive
		// respawned it.
		Assert.True(car.position.z > 5);
		Tap("GameManager ChangeState REVIVE", "GameManager UpdateUnityAdStatus FINISHED");
		Assert.Equal(0, car.position.z);
		Assert.Equal(State_.GAMEPLAY, State);
		Assert.False(WheelControllerGenericNew.isLevelFinished);
	}

	[Fact]
	public void AFinishedVideoGivesAnOutOfTimeRunNinetySecondsMore()
	{
		HUDMenuEventListner hud = PlayLevel(1);
		hud.time = 0.1f;
		Tap("wait 1");
		Assert.Equal(State_.LEVELOUTOFTIME, State);
		Assert.False(Find<EVP.VehicleController>("Player").enabled);

		// The clock is reset to 90 s and checked within 89 to 90 to allow for time already run;
		// the car is enabled again and the HUD shown.
		Tap("GameManager UpdateUnityAdStatus FINISHED");
		Assert.InRange(hud.time, 89f, 90f);
		Assert.True(Find<EVP.VehicleController>("Player").enabled);
		Assert.Equal(State_.GAMEPLAY, State);
		Assert.Equal(1, Find<UIPanel>("Hud").alpha);
	}

	[Theory]
	[InlineData(true, "", true)]
	[InlineData(true, "now", false)]
	[InlineData(true, "6 minutes ago", true)]
	[InlineData(false, "now", true)]
	public void RewardedVideosWaitTheirTimeSinceTheLastOne(bool rewarded, string last, bool shown)
	{
		DateTime now = DateTime.Now;
		// adLastTime holds DateTime.ToBinary as text, or empty for never. Rewarded videos are
		// refused when the last one was just now and allowed six minutes later, while other videos
		// are allowed even right after one.
		UserPrefs.adLastTime = last == "" ? "" : (last == "now" ? now : now.AddMinutes(-6)).ToBinary().ToString();
		UnityAdsHelper.isRewardedAd = rewarded;
		try
		{
			Assert.Equal(shown, GameManager.ShowVideoAdToUser());
		}
		finally
		{
			// Set back to rewarded so that later tests see the default.
			UnityAdsHelper.isRewardedAd = true;
		}
	}

	[Fact]
	public void ShowAdShowsAnInterstitialUnlessAdsWereRemoved()
	{
		Tap("GameManager ChangeState SHOWAD");
		// The interstitial is logged unless isIgnoreAds is set.
		Assert.Contains("[ads] interstitial shown", Printed());
		UserPrefs.isIgnoreAds = true;
		Tap("GameManager ChangeState SHOWAD");
		Assert.DoesNotContain("[ads]", Printed());
	}
}
