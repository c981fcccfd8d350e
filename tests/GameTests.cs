/*
 * Tests drive the game through a simulated engine. Each test boots the scenes, advances simulated
 * seconds with Engine.Run, taps buttons by label and reads the rendered lines from Engine.Screen.
 * Results are checked against captured log messages, Time.timeScale, coins, achievement progress
 * and values kept across Engine.Reset. The constructor rebuilds the engine, preferences, store and
 * game-service singletons, platform and log buffer before every test. Because that state is static
 * and shared, parallel execution is switched off for the assembly.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Welrinor;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Every received log message is appended here; many assertions read the last entry or the
    /// whole list.
    /// </summary>
    private static readonly List<string> logs = new List<string>();

    /// <summary>
    /// A static constructor subscribes once for the type, so the handler is not added again for
    /// each test instance.
    /// </summary>
    static GameTests() => Application.logMessageReceived += logs.Add;

    /// <summary>
    /// xUnit creates a new instance per test, so this reset runs before every test.
    /// </summary>
    public GameTests()
    {
        Engine.Reset();
        // Engine.Reset alone keeps saved values, which is why the theme and best-score tests
        // survive it; deleting preferences stops them leaking between tests.
        PlayerPrefs.DeleteAll();
        // A fresh store does not take payment, so purchases log "Purchase not paid" until a test
        // sets takesPayment.
        UM_InAppPurchaseManager.instance = new UM_InAppPurchaseManager();
        UM_GameServiceManager.instance = new UM_GameServiceManager();
        // Android is the default; tests that need the iOS path switch the platform themselves.
        Application.platform = RuntimePlatform.Android;
        logs.Clear();
    }

    /// <summary>
    /// The default of 1 s lets the loader fill completely: 0.7 s gives 0.2, and a further 0.3 s
    /// gives 1.
    /// </summary>
    private static Loader Launch(double seconds = 1)
    {
        var loader = GameScenes.Start();
        Engine.Run(seconds);
        return loader;
    }

    /// <summary>
    /// Taps every confirm label the purchase dialogs use, in turn, so one helper completes
    /// whichever flow is open.
    /// </summary>
    private static void TapBuy()
    {
        foreach (var label in new[] { "BUY", "YES", "Buy", "Yes", "$0.99" })
            Engine.Tap(label);
    }

    private static float Progress(string achievement) => UM_GameServiceManager.instance.GetAchievementProgress(achievement);

    [Fact]
    public void StartSendsSystemInfoOnceSignsInAfterAFirstSignInReschedulesTheReminderAndLoadsGame()
    {
        var loader = Launch(0.7);
        Assert.Equal(0.2f, loader.progressImg.fillAmount);
        Engine.Run(0.3);
        Assert.Equal(1f, loader.progressImg.fillAmount);
        Assert.Contains("[AddGold]", Engine.Screen());
        Assert.False(LoginManager.Instance.IsConnected);
        LoginManager.Instance.Connect();
        // A fresh game-service instance means the second launch must sign in by itself rather than
        // inherit a connection.
        UM_GameServiceManager.instance = new UM_GameServiceManager();
        // Engine.Reset followed by Launch acts as a restart: the session count reaches 2 and
        // SystemInfo hits come only from the first start.
        Engine.Reset();
        Launch();
        Assert.True(LoginManager.Instance.IsConnected);
        Assert.Equal(2, LocalAnalytics.Instance.GetAppSessionCount());
        Assert.Equal(5, logs.Count(l => l.StartsWith("Analytics hit SystemInfo/")));
        // A notification log containing " in 86400 s" (24 × 3600) counts as a 24-hour schedule;
        // any other counts as a cancellation.
        Assert.Equal(new[] { "in 24 h", "cancelled", "in 24 h" }, logs.Where(l => l.StartsWith("Notification ")).Select(l => l.Contains(" in 86400 s") ? "in 24 h" : "cancelled"));
    }

    [Fact]
    public void BuyItemShowsTheOfferPausesAndAwardsAPaidBuyTap()
    {
        Launch();
        BuyDialog.Instance.BuyItem("bollywoodslots.gold.pile");
        TapBuy();
        Assert.Equal("BillingManager : Purchase not paid: bollywoodslots.gold.pile", logs.Last());
        UM_InAppPurchaseManager.instance.takesPayment = true;
        BuyDialog.Instance.BuyItem("bollywoodslots.gold.pile");
        // The paid offer pauses the game until the purchase completes, when the scale returns to
        // 1.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(new[] { "Gold", "Get Pile of 1000 gold", "Image goldPile" }, Engine.Screen().SkipWhile(l => l != "Gold").Take(3));
        TapBuy();
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1000, CoinManager.Instance.GetCoins());
        Assert.Equal(1, LocalAnalytics.Instance.getEvent(LocalAnalytics.ProfilerEventType.ITEMS_PURCHASED).value);
    }

    [Fact]
    public void CloseBuysNothingStopTimeFalseLeavesTimeAloneUnknownSkuShowsNothingAndBillingOffAsksToEnableIt()
    {
        Launch();
        BuyDialog.Instance.BuyItem("unknown");
        // After this call, Close leaves the 0.5 scale untouched, so this dialog did not pause.
        BuyDialog.Instance.BuyItem("bollywoodslots.gold.bag", null, false, null, false);
        Time.timeScale = 0.5f;
        Engine.Tap("Close");
        Assert.Equal(0.5f, Time.timeScale);
        Assert.DoesNotContain("[Close]", Engine.Screen());
        Assert.Equal("BuyDialog : Invalid sku:unknown", logs.Last());

        // This store instance has not gone through launch, and for it the dialog shows "Enable
        // Billing" instead of the offer.
        UM_InAppPurchaseManager.instance = new UM_InAppPurchaseManager();
        BuyDialog.Instance.BuyItem("bollywoodslots.gold.pile");
        Assert.Contains("Enable Billing", Engine.Screen());
        Engine.Tap("Close");
        Assert.Equal(0.5f, Time.timeScale);
    }

    [Fact]
    public void GoldOfferIsTheBagOrTheChestUpToThreePurchasesThenTheChest()
    {
        Launch();
        var offers = new HashSet<string>();
        // Purchases are logged at i = 0, 1, 2 and 25. The 22 openings at i = 3..24 happen with
        // three purchases; the 21 from i = 26 on happen with four. The " after 4" suffix keeps the
        // two phases apart in the set.
        for (int i = 0; i < 47; i++)
        {
            if (i < 3 || i == 25)
                LocalAnalytics.Instance.logEvent(LocalAnalytics.ProfilerEventType.ITEMS_PURCHASED);
            else
            {
                Engine.Tap("AddGold");
                offers.Add(Engine.Screen().Single(l => l.StartsWith("Get ")) + (i < 25 ? "" : " after 4"));
                Engine.Tap("Close");
            }
        }
        Assert.Equal(new[] { "Get Bag full of 5000 gold", "Get Chest full of 20000 gold", "Get Chest full of 20000 gold after 4" }, offers.OrderBy(o => o));
    }

    [Fact]
    public void ScreensStartSignInWhenSignedOutAndShowWhenSignedInAndAchievementsUnlockAboveTheirThresholdOnce()
    {
        Launch();
        // Signed out, even a value above the threshold reports nothing.
        Assert.False(GameServiceManager.Instance.ReportBettor(6000));
        logs.Clear();
        // Tapping while signed out signs in and logs nothing, which is why the expected log list
        // starts with Achievements.
        Engine.Tap("Leaderboard");
        Assert.True(LoginManager.Instance.IsConnected);
        // 5000 is not above the threshold; 5001 unlocks, and repeating it returns false because
        // the achievement is already unlocked.
        Assert.False(GameServiceManager.Instance.ReportBettor(5000));
        Assert.True(GameServiceManager.Instance.ReportBettor(5001));
        Assert.False(GameServiceManager.Instance.ReportBettor(5001));
        Engine.Tap("Achievements");
        Engine.Tap("Leaderboards");
        Engine.Tap("Leaderboard");
        Assert.Equal(new[] { "Achievements: Bettor 100%", "Leaderboards: ", "Leaderboard Richest: 0" }, logs);
    }

    [Fact]
    public void ShowAdButtonBuysAdRemovalOnIosAfterBuyOrRestoreAndHidesOnceOwned()
    {
        Launch();
        Engine.Tap("ShowAd");
        Assert.Equal("BillingManager : Purchase not paid: bollywoodslots.removeads", logs.Last());
        UM_InAppPurchaseManager.instance.takesPayment = true;
        // On iOS the button opens a dialog offering Restore and Buy; restoring with nothing owned
        // logs an empty list.
        Application.platform = RuntimePlatform.IPhonePlayer;
        Engine.Tap("ShowAd");
        Engine.Tap("Restore");
        Assert.Equal("Restored purchases: ", logs.Last());
        Engine.Tap("ShowAd");
        Engine.Tap("Buy");
        Assert.DoesNotContain("[ShowAd]", Engine.Screen());
    }

    [Fact]
    public void SubmitStatsPostsCoinsAfter15SecondsThenEveryTwoMinutesButNotWhilePaused()
    {
        Launch();
        LoginManager.Instance.Connect();
        CoinManager.Instance.AddCoins(6000);
        // The first submission falls between 14.5 s and 15.5 s after connecting. The next one
        // falls between 134.5 s and 135.5 s, about two minutes later.
        Engine.Run(14.5);
        Assert.Equal(0, Progress("Bettor"));
        Engine.Run(1);
        Assert.Equal(100, Progress("Bettor"));
        CoinManager.Instance.AddCoins(20000);
        Engine.Run(119);
        Assert.Equal(0, Progress("Risk Taker"));
        Engine.Run(1);
        Assert.Equal(100, Progress("Risk Taker"));
        // While stopped, 300 s pass without a post, so the leaderboard keeps 6000 + 20000 = 26000
        // rather than 26001.
        TimeScalor.Instance.StopTime();
        CoinManager.Instance.AddCoins(1);
        Engine.Run(300);
        Engine.Tap("Leaderboard");
        Assert.Equal("Leaderboard Richest: 26000", logs.Last());
    }

    [Fact]
    public void RollMovesTilesUpOneSlotAndTileZeroToTheBottomWithANewType()
    {
        Launch();
        var tiles = GameScenes.Reel.items;
        // Clearing the sprite proves that Roll assigns one from the tile's own list.
        tiles[0].GetComponent<SpriteRenderer>().sprite = null;
        Engine.Tap("Roll");
        Assert.Equal(tiles.Skip(1).Append(tiles[0]), GameScenes.Reel.items);
        Assert.Equal(Enumerable.Range(0, 7), GameScenes.Reel.items.Select(tile => tile.idx));
        // The rolled tile starts one slot below the last position, -6, and all tiles settle at -i
        // after 0.5 s.
        Assert.Equal(-7, tiles[0].transform.localPosition.y);
        Assert.Contains(tiles[0].GetComponent<SpriteRenderer>().sprite, tiles[0].sprites);
        Engine.Run(0.5);
        Assert.Equal(Enumerable.Range(0, 7).Select(i => -i * 1f), GameScenes.Reel.items.Select(tile => tile.transform.localPosition.y));
    }

    [Fact]
    public void HighlightDrawsEachSegmentBetweenConsecutivePathPointsAndHides()
    {
        Launch();
        Engine.Tap("Highlight");
        var line = GameScenes.WinLine;
        // Equal sequence lengths force six path points and five renderers: segment i runs from
        // point i to point i + 1.
        Assert.Equal(line.path.Take(5), line.lineRenderers.Select(l => l.GetPosition(0)));
        Assert.Equal(line.path.Skip(1), line.lineRenderers.Select(l => l.GetPosition(1)));
        line.SetVisible(false);
        Assert.DoesNotContain(Engine.Screen(), l => l.StartsWith("Line "));
    }

    [Fact]
    public void ThemeIsSavedAndTheImagesFollowIt()
    {
        Launch();
        Assert.Contains("Image curtainBackground", Engine.Screen());
        ThemeManager.Instance.SetTheme(ThemeManager.Theme.NONE);
        // NONE has no logo image, so an error is logged and the image is shown with an empty name.
        Assert.Equal("Logo : Cannot find image for theme: NONE", logs.Last());
        Assert.Contains("Image ", Engine.Screen());
        Engine.Tap("Theme");
        Engine.Tap("Theme");
        Assert.Contains("Image movieBackground", Engine.Screen());
        Assert.Contains("Sprite movieLogo at (0, 0, 0)", Engine.Screen());
        // The theme chosen by the two taps survives Engine.Reset.
        Engine.Reset();
        Assert.Equal(ThemeManager.Theme.YELLOW_MOVIE, ThemeManager.Instance.theme);
    }

    [Fact]
    public void NestedPausesUnwindInOrder()
    {
        // Each StopTime stacks the current scale: 0.5, then 0. StartTime unwinds to 0, then 0.5,
        // and with nothing left it sets 1.
        var scalor = TimeScalor.Instance;
        Time.timeScale = 0.5f;
        scalor.StopTime();
        scalor.StopTime();
        scalor.StartTime();
        Assert.Equal(0, Time.timeScale);
        scalor.StartTime();
        Assert.Equal(0.5f, Time.timeScale);
        scalor.StartTime();
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void DebugButtonsOpenTheOffersTheToastAndTheDialog()
    {
        // Engine.Frame after each tap lets every panel open before the next button is tapped.
        Launch();
        foreach (var label in new[] { "buy Gold", "buy GoldGeneric", "Toast", "dialog" })
        {
            Engine.Tap(label);
            Engine.Frame();
        }
        Assert.Equal(2, Engine.Screen().Count(l => l.StartsWith("Get ")));
        Assert.Contains("Get Bag full of 5000 gold", Engine.Screen());
        Engine.Tap("but2");
        Assert.Equal("second button pressed", logs.Last());
        Engine.Tap("Close");
        Engine.Tap("Close");
        // The toast is still shown 1.9 s after the closes and is gone 0.2 s later.
        Engine.Run(1.9);
        Assert.Contains("Toast", Engine.Screen());
        Engine.Run(0.2);
        Assert.DoesNotContain("Toast", Engine.Screen());
    }

    [Fact]
    public void WelcomeGoesAfterTwoSecondsAndSetResolutionRemovesOnlyItself()
    {
        var loader = Launch(0.02);
        // After 0.02 s the SetResolution component is gone while the loader object still exists.
        Assert.Null(loader.GetComponent<SetResolution>());
        Assert.True(loader);
        Engine.Run(2.6);
        Assert.Contains("Welcome!", Engine.Screen());
        Engine.Run(0.3);
        Assert.DoesNotContain("Welcome!", Engine.Screen());
    }

    [Fact]
    public void BestScoreIsKeptAndPostedOnlyWhenSignedIn()
    {
        // 700 is stored as the best score while signed out, so the leaderboard then shows 0.
        ScoreManager.Instance.Initialize();
        ScoreManager.Instance.SubmitScore(700);
        LoginManager.Instance.Connect();
        GameServiceManager.Instance.ShowLeaderboardHighScoreUI();
        Engine.Reset();
        ScoreManager.Instance.Initialize();
        // 300 is below the kept best, so after the restart the leaderboard shows 700. Logs are not
        // cleared by Engine.Reset, so both entries remain.
        ScoreManager.Instance.SubmitScore(300);
        GameServiceManager.Instance.ShowLeaderboardHighScoreUI();
        Assert.Equal(new[] { "Leaderboard Richest: 0", "Leaderboard Richest: 700" }, logs);
    }
}
