/*
 * Tests the menus, shop, purchase rules, ads test scene and storage path by driving the game
 * through timed waits, clicks and key presses. `Play` returns the log text produced by its
 * commands, and `Show` returns a text dump of the current scene, or of one named object. Each test
 * first waits 1.5 seconds so that the splash scene can hand over to the main menu.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void SplashGoesOnToTheMainMenuWhichAsksForItsStartAd()
    {
        Assert.Contains("scene MASHStartLoading", Show());
        Assert.Contains("AdInitializer: game started ad", Play("wait 1.5"));
        Assert.Contains("scene MainMenu", Show());
    }

    [Fact]
    public void SceneChangesPassThroughTheLoadingSceneAndAnEmptyNameChangesNothing()
    {
        // A scene change shows the loading scene first, and the target scene only appears about
        // 0.1 seconds later.
        Play("wait 1.5", "click StoreButton");
        Assert.Contains("scene MASHInGameLoading", Show());
        Play("wait 0.1");
        Assert.Contains("scene Store", Show());

        // An empty name is logged as unloadable, and the game stays on the loading scene rather
        // than returning to Store.
        MASHApplication.LoadLevel("");
        Assert.Contains("Scene '' couldn't be loaded", Play("wait 0.1"));
        Assert.Contains("scene MASHInGameLoading", Show());
        // Loading an unknown name straight through `Application` also leaves the loading scene
        // showing.
        Application.LoadLevel("Nowhere");
        Play("wait 0.1");
        Assert.Contains("scene MASHInGameLoading", Show());
    }

    [Fact]
    public void RateUsShowsOnTheSecondVisitAndMultiplesOfThreeAndItsButtonsWork()
    {
        Play("wait 1.5");
        // Each pass after the first goes to the store and back, so the menu is entered seven times
        // in all; the dialogue must appear on the 2nd, 4th and 7th entries and nowhere else.
        for (int visit = 1; visit <= 7; visit++)
        {
            if (visit > 1) Play("click StoreButton", "wait 0.1", "click BackButton", "wait 0.1");
            Assert.Equal(visit == 2 || visit == 4 || visit == 7, Show().Contains("RateUsDialogueText"));
        }
        Assert.Contains("rate us page", Play("click RateUsButton"));
        Play("click CloseRateUsButton");
        Assert.DoesNotContain("RateUsDialogueText", Show());

        // Each button must log its own page or ad line through `AdInitializer`.
        foreach (var (button, shown) in new[] { ("MoreAppsButton", "more apps page"), ("MoreAppsCBButton", "more apps ad"),
            ("PrivacyPolicyButton", "privacy policy page"), ("FBButton", "Facebook page"), ("TwitterButton", "Twitter page"),
            ("GPlusButton", "Google+ page"), ("GameCompleteAdButton", "game complete ad") })
            Assert.Contains("AdInitializer: " + shown, Play("click " + button));
    }

    [Fact]
    public void BackKeyOpensClosesAndReopensTheExitDialogue()
    {
        Play("wait 1.5");
        Assert.Contains("Instantiating Exit Dialogue", Play("key Escape"));
        Assert.Contains("Do you want to exit?", Show());
        // Escape toggles the dialogue: a second press destroys it, and a third builds a fresh one.
        Assert.Contains("Destroy Exit Dialogue", Play("key Escape"));
        Assert.DoesNotContain("Do you want to exit?", Show());
        Assert.Contains("Instantiating Exit Dialogue", Play("key Escape"));
        Assert.Contains("Do you want to exit?", Show());
    }

    [Fact]
    public void LevelsPastTheUnlockedCountAreLockedAndAnOpenOneStarts()
    {
        Play("wait 1.5", "click StartButton", "wait 0.1");
        Assert.Contains("button Level1\n", Show());
        Assert.Contains("button Level2 (locked)", Show());
        // With two levels counted, only the first is open, so `Level2` is drawn locked and ignores
        // clicks.
        Assert.Equal(2, PlayerPrefs.GetInt("TotalLevels"));
        Assert.Contains("Level2 is not interactable", Play("click Level2"));
        Play("click Level1", "wait 0.1");
        Assert.Contains("scene Gameplay", Show());
        // The saved level index is zero-based, so `Level1` is stored as 0.
        Assert.Equal(0, PlayerPrefs.GetInt("SelectedLevel"));
    }

    [Fact]
    public void ShopLoadsSavedCountsBuysWithCoinsAndDiamondsAndGoesBack()
    {
        PlayerPrefs.SetInt("TotalCoins", 150);
        PlayerPrefs.SetInt("TotalDiamonds", 50);
        PlayerPrefs.SetInt("Product0", 3);
        Play("wait 1.5", "click ProductsButton", "wait 0.1");
        Assert.Contains("text Product0Count: 3", Show());

        // A coin purchase costs 100 here (150 → 50) and raises the saved count from 3 to 4.
        Assert.Contains("RatingSystem: AnyCoinPurchase", Play("click BuyWithCoins0"));
        Assert.Contains("text Product0Count: 4", Show());
        Assert.Equal(50, PlayerPrefs.GetInt("TotalCoins"));
        // The diamond purchase costs all 50 diamonds and turns on the `Product1Purchased` marker.
        Play("click BuyWithDiamonds1");
        Assert.Equal(0, PlayerPrefs.GetInt("TotalDiamonds"));
        Assert.Contains("Product1Purchased active", Show("Product1Purchased"));

        // With only 50 coins left, the second coin purchase is refused and the count stays at 4.
        Assert.Contains("Out 2", Play("click BuyWithCoins0"));
        Assert.Equal(4, PlayerPrefs.GetInt("Product0"));
        Play("click BackButton", "wait 0.1");
        Assert.Contains("scene MainMenu", Show());
    }

    [Fact]
    public void PurchaseChecksRefuseWhatTheRulesForbid()
    {
        PlayerPrefs.SetInt("TotalCoins", 500);
        PlayerPrefs.SetInt("TotalDiamonds", 20);
        var diamondsOnly = new ProductInfo { Consumeable = true, PurchaseWithDiamonds = true, PriceInDiamonds = 20 };
        // A product sold only for diamonds refuses coins even when 500 are available.
        Assert.False(diamondsOnly.TryPurchaseWithCoins());
        Assert.True(diamondsOnly.TryPurchaseWithDiamonds());
        Assert.Equal(0, PlayerPrefs.GetInt("TotalDiamonds"));
        // The balance is now 0, so a second 20-diamond purchase fails.
        Assert.False(diamondsOnly.TryPurchaseWithDiamonds());

        var bucket = new ProductInfo { ProductId = 1, PurchaseWithCoins = true, PriceInCoins = 200 };
        Assert.True(bucket.TryPurchaseWithCoins());
        // `bucket` is not consumable, so once it is owned a second purchase fails even though 300
        // coins remain.
        Assert.False(bucket.TryPurchaseWithCoins());
        Assert.Equal(300, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal(1, PlayerPrefs.GetInt("Product1"));
    }

    [Fact]
    public void StoreOpensFromTheMainMenuAndGoesBack()
    {
        Play("wait 1.5", "click StoreButton", "wait 0.1");
        // Opening the store records the scene that Back returns to.
        Assert.Equal("MainMenu", PlayerPrefs.GetString("StoreBackScene"));
        Assert.Contains("text StoreText: Store", Show());
        Play("click BackButton", "wait 0.1");
        Assert.Contains("scene MainMenu", Show());
    }

    [Fact]
    public void AdsTestSceneShowsOnlyRequestedAds()
    {
        Play("wait 1.5", "click AdsTestButton", "wait 0.1");
        // Showing a banner before one is requested logs a reason, while an unrequested
        // interstitial logs no ad line at all.
        Assert.Contains("Ad not shown: no banner is loaded", Play("click ShowBanner"));
        Assert.DoesNotContain("Ad ", Play("click ShowInterstitial"));
        Assert.Contains("Ad shown: banner", Play("click RequestBanner", "click ShowBanner"));
        Assert.Contains("Ad shown: interstitial", Play("click RequestInterstitial", "click ShowInterstitial"));
    }

    [Fact]
    public void PersistanceStoragePathHoldsTheSavedDataFolder()
    {
        Play("wait 1.5");
        // `MainMenuHandler` reports the data folder as its `PPath` value.
        Assert.Contains("PPath=" + DataPath, Show("MainMenuHandler"));
    }
}
