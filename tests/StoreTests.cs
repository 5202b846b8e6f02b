/*
 * Tests the in-app store flow using simulated billing events. StoreTests drives the store scene,
 * raises purchase success and failure events through GoogleIABManager, and checks wallet text,
 * saved coins, ad suppression and bullet refills. PauseTests opens the pause dialog over a started
 * pistol level and checks its buttons, the airstrike and the scene loads. Most assertions read the
 * text Log returns for an action, so positions within that text show the order in which things
 * happened. Engine.Run advances time where timing matters.
 */
using Prime31;
using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
    /// <summary>
    /// Counts non-overlapping matches: n matches split the log into n + 1 pieces, so "aXbXc" split
    /// on "X" gives 3 pieces and a count of 2, and a log without the text gives one piece and 0.
    /// </summary>
    static int Count(string log, string text)
    {
        return log.Split(text).Length - 1;
    }

    [Fact]
    public void BillingStartsOnceAndItsUnpaidAnswerChangesNothing()
    {
        string log = Log(() =>
        {
            Scene.Store();
            Engine.Run(0.1f);
        });
        // Opening the store and running for 0.1 s must report billing support exactly once and
        // list the sab.5000cash product.
        Assert.Equal(1, Count(log, "billingSupportedEvent"));
        Assert.Contains("sab.5000cash", log);
        InAppHandler inapp = Find<InAppHandler>("InAppHandler");
        // In this setup buying Cash2 fails, so coins and the top bar must stay at 1500, and the
        // failure must not trigger a restore of sab.noads.
        log = Log(() => inapp.purchasItem(Constants.InAppID_Cash2));
        Assert.Contains("purchaseFailedEvent", log);
        Assert.Equal(1500, PreferenceManager.GetGameCoins());
        Assert.Equal("1500", Find<TopBarScript>("TopBar").txtCash.text);
        Assert.DoesNotContain("sab.noads", log);
        // A failure reported as "Item Already Owned" with code 7 does reach sab.noads, as an
        // explicit restore does.
        Assert.Contains("sab.noads", Log(() => GoogleIABManager.raisePurchaseFailed("Item Already Owned", 7)));
        Assert.Contains("sab.noads", Log(inapp.restorePurchase));
        Assert.Contains("consumePurchaseFailedEvent", Log(() => inapp.consumeProduct(Constants.InAppID_Cash2)));
    }

    [Fact]
    public void PaidPurchasesAddCashAndGoldRemoveAdsAndRefillBullets()
    {
        Level level = Start(Constant.Guns.Pistol);
        Scene.Store();
        Engine.Run(0.1f);
        TopBarScript topBar = Find<TopBarScript>("TopBar");
        // The other store tests see 1500 cash and 1000 gold, so Cash2 adds 500 and Gold2 adds 50
        // to the top bar.
        GoogleIABManager.raisePurchaseSucceeded(Constants.InAppID_Cash2);
        GoogleIABManager.raisePurchaseSucceeded(Constants.InAppID_Gold2);
        Assert.Equal("2000", topBar.txtCash.text);
        Assert.Equal("1050", topBar.txtGold.text);
        // Before removal a banner call logs an ad; after the AdRemoval purchase, all three ad
        // entry points below log nothing.
        Assert.Contains("Ad shown", Log(AdManager.showAdmob));
        GoogleIABManager.raisePurchaseSucceeded(Constants.InAppID_AdRemoval);
        Assert.True(InAppHandler.areAdsDisabled && PreferenceManager.getIsAdsRemoved());
        Assert.Equal("", Log(() =>
        {
            AdManager.showAdmob();
            AdManager.ShowPHContent("store_open");
            AdManager.ShowAdmonInterstitial();
        }));
        Pistol pistol = level.gun.GetComponent<Pistol>();
        // A refill resets counterBullet from 5 to 0, sets the global refill flag and shows x5 on
        // txtBullets.
        pistol.counterBullet = 5;
        GoogleIABManager.raisePurchaseSucceeded(Constants.InAppID_RefillBullets);
        Assert.Equal(0, pistol.counterBullet);
        Assert.True(Constant.isBulletsRefilled);
        Assert.Equal("x5", Find<TextMesh>("txtBullets").text);
    }

    [Fact]
    public void StoreScreenShowsTheWalletAndItsPanelsAndGoesBack()
    {
        InAppScreenHandler store = Scene.Store();
        // Opening the store shows a PlayHaven ad for "store_open" and sets Current_Scene to Store.
        string log = Log(() => Engine.Run(0.1f));
        Assert.Contains("Ad shown: PlayHaven store_open", log);
        Assert.Equal(Constant.Scenes.Store, Constant.Current_Scene);
        Assert.Equal("1000", Find<TopBarScript>("TopBar").txtGold.text);
        GameObject main = store.transform.FindChild("MainContainer").gameObject;
        GameObject cash = store.transform.FindChild("CashPanel").gameObject;
        GameObject gold = store.transform.FindChild("GoldPanel").gameObject;
        Assert.True(main.activeSelf && !cash.activeSelf && !gold.activeSelf);
        // SendMessage calls the handler by name, as a button would. Each panel swap updates
        // Current_Scene and toggles the main container.
        store.gameObject.SendMessage("showCashPanel");
        Assert.Equal(Constant.Scenes.BuyCash, Constant.Current_Scene);
        Assert.True(cash.activeSelf && !main.activeSelf);
        store.hideCashPanel();
        Assert.True(main.activeSelf && !cash.activeSelf);
        store.gameObject.SendMessage("showGoldPanel");
        Assert.Equal(Constant.Scenes.BuyGold, Constant.Current_Scene);
        Assert.True(gold.activeSelf && !main.activeSelf);
        store.hideGoldPanel();
        Assert.Equal(Constant.Scenes.Store, Constant.Current_Scene);
        // In this setup the removal purchase is declined, so AdManager.AdsRemoved stays false.
        Assert.Contains("declines sab.noads", Log(() => store.gameObject.SendMessage("removeADs")));
        Assert.False(AdManager.AdsRemoved);
        Assert.Contains("sab.noads", Log(() => store.gameObject.SendMessage("restorePurchase")));
        log = Log(store.BackButtonPressed);
        // The lower bound of 0 requires the banner to be logged, and the upper bound places it
        // before the LevelSelect load.
        Assert.InRange(log.IndexOf("Ad shown: AdMob banner"), 0, log.IndexOf("Loading level LevelSelect"));
        Assert.Equal("LevelSelect", Application.loadedLevelName);
        // The InAppHandler object survives the scene change, while the Store object does not.
        Assert.NotNull(GameObject.Find("InAppHandler"));
        Assert.Null(GameObject.Find("Store"));
    }
}

public class PauseTests : GameTest
{
    [Fact]
    public void PauseDialogShowsScoreAndLevelResumesAndRefills()
    {
        Level level = Start(Constant.Guns.Pistol);
        GameObject dialog = Scene.PauseDialog();
        // The score is set before the dialog opens, so the dialog must read it on opening. Opening
        // the dialog hides the ButtonPause object.
        Constant.totalScore = 750;
        Scene.OpenPause(dialog);
        Assert.Null(GameObject.FindGameObjectWithTag("ButtonPause"));
        Assert.Equal("750", Find<TextMesh>("txtScores").text);
        Assert.Equal("1", Find<TextMesh>("txtLevel").text);
        // The fire collider is disabled first so the next assertion proves that resuming turns it
        // back on.
        level.fireButton.collider.enabled = false;
        dialog.SendMessage("onResumePressed");
        Assert.True(level.fireButton.collider.enabled);
        Assert.NotNull(GameObject.FindGameObjectWithTag("ButtonPause"));
        Assert.False(Constant.isGamePaused || dialog.activeSelf);
        Scene.OpenPause(dialog);
        // Refilling from the pause dialog also closes the dialog and unpauses, as well as
        // refilling the gun.
        dialog.SendMessage("refillBullets");
        Assert.Equal("x5", Find<TextMesh>("txtBullets").text);
        Assert.True(Constant.isBulletsRefilled);
        Assert.False(Constant.isGamePaused || dialog.activeSelf);
    }

    [Fact]
    public void BoughtAirstrikeExplodesEveryLivingEnemyASecondLater()
    {
        Level level = Start(Constant.Guns.Pistol);
        Enemy second = Scene.Enemy(300, 300).GetComponent<Enemy>();
        GameObject dialog = Scene.PauseDialog();
        Scene.OpenPause(dialog);
        dialog.GetComponent<PauseScript>().AirstrikePurchased();
        Assert.False(dialog.activeSelf);
        // Splitting the run into 0.9 s and 0.2 s brackets the one-second delay: the enemy is alive
        // at 0.9 s and dead at 1.1 s. Killing both enemies completes the level.
        Engine.Run(0.9f);
        Assert.True(second.isAlive);
        Engine.Run(0.2f);
        Assert.False(second.isAlive || level.enemy.GetComponent<Enemy>().isAlive);
        Assert.True(Find<GameplayScript>("GameRoot").isLevelComplete);
    }

    [Fact]
    public void PauseDialogButtonsLoadTheirScenes()
    {
        Start(Constant.Guns.Pistol);
        GameObject dialog = Scene.PauseDialog();
        Scene.OpenPause(dialog);
        PauseScript pause = dialog.GetComponent<PauseScript>();
        // CURRENT_LEVEL builds the scene names: retry loads "lvl3", and resuming from the store
        // loads "ep1lvl3".
        Constant.CURRENT_LEVEL = 3;
        pause.onRetryPressed();
        Assert.Equal("lvl3", Application.loadedLevelName);
        pause.onUpgradePressed();
        Assert.Equal("UpgradeScene", Application.loadedLevelName);
        pause.onResumePressedFromStore();
        Assert.Equal("ep1lvl3", Application.loadedLevelName);
        Assert.False(Constant.isGamePaused);
        // Pause is set again so the next assertions show that onBackPressed clears it and sets
        // isFromPause.
        Constant.isGamePaused = true;
        string log = Log(pause.onBackPressed);
        // The interstitial must be logged before the LevelSelect load, and afterwards the HUD
        // object is gone.
        Assert.InRange(log.IndexOf("Ad shown: AdMob interstitial"), 0, log.IndexOf("Loading level LevelSelect"));
        Assert.Equal("LevelSelect", Application.loadedLevelName);
        Assert.True(Constant.isFromPause && !Constant.isGamePaused);
        Assert.Null(GameObject.Find("HUD"));
    }
}
