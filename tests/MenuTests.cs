/*
 * Drives the menu scene end to end. Helpers seed PlayerPrefs, load "MenuScene" and wait for touch
 * to return; tests then tap named buttons, advance simulated time, and check the selected page,
 * the saved preferences and the lines the harness writes to Log for dialogs, billing, URLs and
 * services. Many steps depend on a page transition having finished, so waits of 5 to 7 seconds
 * come before the next tap, and taps made while touch is off are expected to do nothing. The daily
 * bonus tests store a date, a streak day and a claimed flag before entering, so the menu's
 * start-up code decides whether the bonus is open and which day it is.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Read on each use, so it is the handler of the menu that was loaded last.
    /// </summary>
    static MenuPageHandler Menu => MenuPageHandler.Instance;
    static Vector3 At(string name) => Find(name).transform.position;
    /// <summary>
    /// Counts the lines of the log that contain the text, so an event logged twice counts as two.
    /// </summary>
    int Count(string line) => Log.Split('\n').Count(l => l.Contains(line));

    /// <summary>A later entry to the menu (intro already seen): touch is back 1.5 s after the load.</summary>
    void Enter(int unlocked = 1)
    {
        // Without this flag the menu plays the first-entry fly-in, which keeps touch off until
        // about 9.6 s, as the first Fact shows.
        PlayerPrefs.SetInt("ISFromLoadingPage", 1);
        // Levels that are locked and unlocked depend on this count; the default of 1 leaves only
        // the first level open.
        PlayerPrefs.SetInt(GlobalVariables.sTotalUnlockedLevels, unlocked);
        Engine.LoadScene("MenuScene");
        // Two seconds covers the 1.5 s before touch returns, with a margin.
        Run("wait 2");
    }

    void ToLevels(int unlocked)
    {
        Enter(unlocked);
        // Play opens the mode page and Level opens the level list. The 5 s and 7 s waits let each
        // transition finish so the next tap is not ignored. Entering the level list also advances
        // the unlock-all pop-up counter tested below.
        Run("tap Play", "wait 5", "tap Level", "wait 7");
    }

    void StoreBonus(int daysAgo, int count, int claimed)
    {
        // The date is stored as the local DateTime.ToString text, the same format read back by the
        // check of the stored date in the launch-date Theory.
        PlayerPrefs.SetString(GlobalVariables._dailyBonusStrin, DateTime.Today.AddDays(-daysAgo).ToString());
        PlayerPrefs.SetInt(GlobalVariables._dailyBonusDaysCount, count);
        PlayerPrefs.SetInt(GlobalVariables._dailyBonusClaimed, claimed);
    }

    // ---- Menu start ----

    [Fact]
    public void TheFirstEntryFliesInAndGivesTouchBackAtNinePointSix()
    {
        // With no saved preferences, this load is the first entry and plays the full intro.
        Engine.LoadScene("MenuScene");
        Run("wait 2.5");
        // At 2.5 s the camera is still on its way to the final pose.
        Assert.NotEqual(At("CameraFinalPos"), At("MainCamera"));
        Run("wait 7");
        Assert.Equal(At("CameraFinalPos"), At("MainCamera"));
        Assert.Equal(At("TractorFinalPos"), At("TitleTractor"));
        // Touch is still off at 9.5 s and back on at 9.7 s, so it returns between the two.
        Assert.False(GlobalVariables.mb_TouchEnabled);
        Run("wait 0.2");
        Assert.True(GlobalVariables.mb_TouchEnabled);
        // The first entry seeds one unlocked level, 100 coins and an entry count of 1.
        Assert.Equal(1, PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels));
        Assert.Equal(100, PlayerPrefs.GetInt(GlobalVariables.sCoinsAvaliable));
        Assert.Equal(1, PlayerPrefs.GetInt("GameEntryCount"));
    }

    [Fact]
    public void ALaterEntryJumpsToTheFinalPosesAndCountsNoEntry()
    {
        PlayerPrefs.SetInt("GameEntryCount", 2);
        PlayerPrefs.SetInt("ISFromLoadingPage", 1);
        Engine.LoadScene("MenuScene");
        // No frame has been run yet, so the final poses are set during the load itself.
        Assert.Equal(At("CameraFinalPos"), At("MainCamera"));
        Assert.Equal(At("TractorFinalPos"), At("TitleTractor"));
        // 1.6 s is just past the 1.5 s after which a later entry gives touch back.
        Run("wait 1.6");
        Assert.True(GlobalVariables.mb_TouchEnabled);
        Assert.Equal(2, PlayerPrefs.GetInt("GameEntryCount"));
        Assert.DoesNotContain("rate the game", Log);
    }

    /// <summary>
    /// After the intro, the entry count goes up by one. The prompt appears when the count becomes
    /// 3, 5 or 15, but not when it becomes 4, and it never appears once RateGame is 1.
    /// </summary>
    [Theory]
    [InlineData(2, 0, true)]
    [InlineData(3, 0, false)]
    [InlineData(4, 0, true)]
    [InlineData(14, 0, true)]
    [InlineData(2, 1, false)]
    public void TheIntroEntryCountPicksTheRatePrompt(int before, int rated, bool prompted)
    {
        PlayerPrefs.SetInt("GameEntryCount", before);
        PlayerPrefs.SetInt("RateGame", rated);
        Engine.LoadScene("MenuScene");
        // The prompt does not appear at 8 s, but it does by 8.2 s.
        Run("wait 8");
        Assert.DoesNotContain("rate the game", Log);
        Run("wait 0.2");
        Assert.Equal(prompted, Log.Contains("Native dialog shown: rate the game"));
        Assert.Equal(before + 1, PlayerPrefs.GetInt("GameEntryCount"));
    }

    // ---- Page flow ----

    [Fact]
    public void PagesFollowTheirButtonsAndTapsWhileTouchIsOffDoNothing()
    {
        Enter();
        // Store is tapped during the Play transition, and Level at 4.7 s is still too early, so
        // both taps are ignored and the mode page stays selected.
        Run("tap Play", "tap Store", "wait 4.7", "tap Level");
        Assert.Equal(ePAGESELECTED.Mode, Menu.mSelectedPage);
        Assert.True(Find("ModePage").activeSelf);
        // The same Level tap, 0.2 s later at 4.9 s, is accepted.
        Run("wait 0.2", "tap Level", "wait 7");
        Assert.Equal(ePAGESELECTED.Level, Menu.mSelectedPage);
        Assert.True(Find("LevelsPage").activeSelf);
        var pages = new List<ePAGESELECTED>();
        // Each tap is followed by 6 s. Back leads from Level to Mode and from Mode to Menu; the
        // Unity back button leads from Settings to Menu.
        foreach (var tap in new[] { "Back", "Back", "Store", "Back", "Settings", "UnityBackButton" })
        {
            Run("tap " + tap, "wait 6");
            pages.Add(Menu.mSelectedPage);
        }
        Assert.Equal(new[] { ePAGESELECTED.Mode, ePAGESELECTED.Menu, ePAGESELECTED.Store, ePAGESELECTED.Menu,
            ePAGESELECTED.Settings, ePAGESELECTED.Menu }, pages);
        Assert.True(GlobalVariables.mb_TouchEnabled);
    }

    // ---- Level selection ----

    [Fact]
    public void ACentredUnlockedLevelStartsInLevelModeThroughTheLoadingPage()
    {
        ToLevels(3);
        // A swipe from x 600 to x 480 moves one level along, from level 1 to level 2, which is
        // unlocked when three levels are open, and the tap on the centred collider starts it.
        Run("touch began 600 400", "touch ended 480 400", "tap LevelCollider", "wait 1.1");
        Assert.Equal("LoadingScene", Application.loadedLevelName);
        Assert.Equal(2, GlobalVariables.iCurrentLevel);
        Assert.Equal(eGAMEPLAY_MODE.FREESTYLE, GlobalVariables.mGameMode);
        // After the loading page, the vehicle selection scene is requested; the harness has no
        // such scene, so the request shows up only as a load failure in the log.
        Run("wait 3");
        Assert.Contains("Scene 'VehicleSelectionPage' couldn't be loaded", Log);
    }

    /// <summary>
    /// With three levels unlocked, three swipes reach level 4, which is locked: touch stays on, the
    /// menu stays loaded and iCurrentLevel stays at 1. With ten unlocked, twelve swipes still end
    /// on level 10, which starts.
    /// </summary>
    [Theory]
    [InlineData(3, 3, 0)]
    [InlineData(10, 12, 10)]
    public void TheLevelLockRefusesLevelsAboveTheUnlockedCount(int unlocked, int swipes, int started)
    {
        ToLevels(unlocked);
        for (int i = 0; i < swipes; i++)
            Run("touch began 600 400", "touch ended 480 400", "wait 0.4");
        Run("tap LevelCollider");
        // Tapping a level that starts turns touch off at once, before any wait.
        Assert.Equal(started == 0, GlobalVariables.mb_TouchEnabled);
        Run("wait 1.1");
        Assert.Equal(started == 0 ? "MenuScene" : "LoadingScene", Application.loadedLevelName);
        Assert.Equal(started == 0 ? 1 : started, GlobalVariables.iCurrentLevel);
    }

    [Fact]
    public void FreeModeStartsFreeRoamThroughTheLoadingPage()
    {
        Enter();
        Run("tap Play", "wait 5", "tap FreeMode", "wait 1.1");
        Assert.Equal("LoadingScene", Application.loadedLevelName);
        Assert.Equal(eGAMEPLAY_MODE.FREEROAM, GlobalVariables.mGameMode);
        // Free mode sets the vehicle selection page as the target itself, without picking a level.
        Assert.Equal("VehicleSelectionPage", GlobalVariables.sSceneToBeLoaded);
    }

    /// <summary>
    /// The counter is read before it goes up by one. The offer shows when the new value is 3 or 6
    /// with 3 or 9 levels unlocked. It does not show when the value is 2, nor with 2 or 10 levels
    /// unlocked.
    /// </summary>
    [Theory]
    [InlineData(2, 3, true)]
    [InlineData(5, 9, true)]
    [InlineData(1, 3, false)]
    [InlineData(2, 2, false)]
    [InlineData(2, 10, false)]
    public void EveryThirdLevelListEntryWithSomeLevelsLockedOffersToUnlockAll(int before, int unlocked, bool offered)
    {
        PlayerPrefs.SetInt("Farming_LevelUnlockPopUp", before);
        ToLevels(unlocked);
        Assert.Equal(offered, Log.Contains("Native dialog shown: unlock all levels"));
        // The counter goes up on every entry to the level list, whether the offer shows or not.
        Assert.Equal(before + 1, PlayerPrefs.GetInt("Farming_LevelUnlockPopUp"));
    }

    // ---- Daily bonus ----

    [Fact]
    public void TheFirstDayPaysOnceAndTheNextLaunchDayMovesOnToDayTwo()
    {
        Enter();
        Assert.True(GlobalVariables.isDailyBonusAvaliable);
        // A Claim 0.8 s after the pop-up opens pays nothing; the one at 1.0 s pays the first day's
        // 250, taking the coins from 100 to 350.
        Run("tap DailyBonus", "wait 0.8", "tap Claim");
        Assert.Equal(100, PlayerPrefs.GetInt(GlobalVariables.sCoinsAvaliable));
        Run("wait 0.2", "tap Claim", "wait 0.6");
        Assert.Equal(350, PlayerPrefs.GetInt(GlobalVariables.sCoinsAvaliable));
        Assert.Equal(1, PlayerPrefs.GetInt(GlobalVariables._dailyBonusClaimed));
        Assert.False(Menu._DailyRewardsBtn.GetComponent<GUITexture>().enabled);
        Assert.Equal(ePAGESELECTED.Menu, Menu.mSelectedPage);
        // The engine's raycast still hits the button's collider.
        Menu.OnButtonClick("DailyBonus");
        // Neither the direct click nor a later tap and Claim pays a second time on the same day.
        Run("tap DailyBonus", "wait 1", "tap Claim");
        Assert.Equal(350, PlayerPrefs.GetInt(GlobalVariables.sCoinsAvaliable));

        // Stored as yesterday, day 1, claimed: the next entry moves the streak to day 2 and shows
        // the button again.
        StoreBonus(1, 1, 1);
        Enter();
        Assert.Equal(2, PlayerPrefs.GetInt(GlobalVariables._dailyBonusDaysCount));
        Assert.True(Menu._DailyRewardsBtn.GetComponent<GUITexture>().enabled);
        // Close returns to the menu and slides the pop-up to x = 1 without paying.
        Run("tap DailyBonus", "wait 1", "tap Close", "wait 0.6");
        Assert.Equal(ePAGESELECTED.Menu, Menu.mSelectedPage);
        Assert.Equal(new Vector3(1, 0, 0), Find("DailyBonusPopUp").transform.localPosition);
        Assert.Equal(350, PlayerPrefs.GetInt(GlobalVariables.sCoinsAvaliable));
    }

    /// <summary>
    /// The cases: yesterday, day 3, claimed moves to day 4, open; today, day 3, unclaimed stays day
    /// 3, open; today and claimed stays closed; two days ago, day 5, resets to day 1, open. An open
    /// bonus has its claimed flag reset to 0.
    /// </summary>
    [Theory]
    [InlineData(1, 3, 1, true, 4)]
    [InlineData(0, 3, 0, true, 3)]
    [InlineData(0, 3, 1, false, 3)]
    [InlineData(2, 5, 1, true, 1)]
    public void TheLaunchDateDecidesTheStreakAndWhetherTheBonusIsOpen(int daysAgo, int count, int claimed, bool open, int day)
    {
        StoreBonus(daysAgo, count, claimed);
        Enter();
        Assert.Equal(open, GlobalVariables.isDailyBonusAvaliable);
        Assert.Equal(open, Menu._DailyRewardsBtn.GetComponent<GUITexture>().enabled);
        Assert.Equal(day, PlayerPrefs.GetInt(GlobalVariables._dailyBonusDaysCount));
        Assert.Equal(open ? 0 : 1, PlayerPrefs.GetInt(GlobalVariables._dailyBonusClaimed));
        // Every entry rewrites the stored date to today.
        Assert.Equal(DateTime.Today.ToString(), PlayerPrefs.GetString(GlobalVariables._dailyBonusStrin));
    }

    /// <summary>
    /// Days 2 to 7 pay from 500 to 2500 coins, and day 8 pays nothing. The expected total adds the
    /// pay to the starting balance of 100.
    /// </summary>
    [Theory]
    [InlineData(2, 500)]
    [InlineData(3, 750)]
    [InlineData(4, 1000)]
    [InlineData(5, 1500)]
    [InlineData(6, 2000)]
    [InlineData(7, 2500)]
    [InlineData(8, 0)]
    public void TheClaimPaysByTheDayOfTheStreak(int day, int pay)
    {
        StoreBonus(0, day, 0);
        Enter();
        Run("tap DailyBonus", "wait 1", "tap Claim");
        Assert.Equal(100 + pay, PlayerPrefs.GetInt(GlobalVariables.sCoinsAvaliable));
        Assert.Equal(1, PlayerPrefs.GetInt(GlobalVariables._dailyBonusClaimed));
    }

    // ---- Settings ----

    [Fact]
    public void SoundFlipsTheSavedFlagVolumeAndTextureAndCreditsSlideInAndOut()
    {
        Enter();
        // The first tap saves 1, mutes the listener and shows the SoundOn texture; the second tap
        // reverses all three.
        Run("tap Settings", "wait 5", "tap Sound");
        var button = Find("SettingsPage/Sound").GetComponent<GUITexture>();
        Assert.Equal((1, 0f, "SoundOn"), (PlayerPrefs.GetInt(GlobalVariables.sSound), AudioListener.volume, button.texture.name));
        Run("tap Sound");
        Assert.Equal((0, 1f, "SoundOff"), (PlayerPrefs.GetInt(GlobalVariables.sSound), AudioListener.volume, button.texture.name));

        var credits = Find("SettingsPage/CreditsButton").transform;
        // The harness logs shader property sets as "name: _ProgressRev = value", so the last
        // matching line gives the value currently set.
        string shader = Get<Material>(Menu, "_progressBarShader").name + ": _ProgressRev = ";
        // The second tap lands 0.4 s in, while touch is off, and is ignored. By 0.6 s the credits
        // have slid in, the shader value is 0 and touch is back.
        Run("tap CreditsButton", "wait 0.4", "tap CreditsButton");
        Assert.False(GlobalVariables.mb_TouchEnabled);
        Run("wait 0.2");
        Assert.Equal(new Vector3(-0.26f, 1.128412f, 0.6550345f), credits.localPosition);
        Assert.Equal(shader + "0", Log.Split('\n').Last(l => l.StartsWith(shader)));
        Assert.True(GlobalVariables.mb_TouchEnabled);
        // The next tap slides the credits back out and sets the shader value to 1.
        Run("tap CreditsButton", "wait 0.6");
        Assert.Equal(new Vector3(-0.15f, 1.11148f, -1.925833f), credits.localPosition);
        Assert.Equal(shader + "1", Log.Split('\n').Last(l => l.StartsWith(shader)));
    }

    // ---- Exit pop-up ----

    [Fact]
    public void TheBackButtonOpensTheExitPopUpWhichClosesSendsFeedbackOrQuits()
    {
        Enter();
        // FeedBack opens a mail link, and PlayOn closes the pop-up and leaves the menu selected.
        Run("tap UnityBackButton", "wait 0.6", "tap FeedBack", "tap PlayOn", "wait 0.6");
        Assert.Contains("Application.OpenURL: mailto:", Log);
        Assert.Equal(ePAGESELECTED.Menu, Menu.mSelectedPage);
        // A second back press closes the pop-up; only Exit asks the engine to quit.
        Run("tap UnityBackButton", "wait 0.6", "tap UnityBackButton", "wait 0.6");
        Assert.Equal(ePAGESELECTED.Menu, Menu.mSelectedPage);
        Assert.False(Engine.QuitRequested);
        Run("tap UnityBackButton", "wait 0.6", "tap Exit");
        Assert.True(Engine.QuitRequested);
    }

    // ---- Store and unlocks ----

    [Fact]
    public void EveryPurchaseAsksBillingWhichAnswersUnpaidSoNothingIsGranted()
    {
        ToLevels(3);
        // The taps below produce six purchase requests in all. The harness refuses each one, so
        // the coins, the level count and the purchase keys stay as they were.
        Run("tap UnlockAll", "send MenuPageHandler OnYesUnlockClick", "wait 0.2", "tap Back", "wait 6", "tap Back", "wait 5",
            "tap RemoveAds", "tap Store", "wait 5", "tap NoAdsPurchase", "tap AllVehicles", "tap AllVehiclesAndLevels");
        Assert.Equal(6, Count("Billing: purchase of"));
        Assert.Equal(100, PlayerPrefs.GetInt(GlobalVariables.sCoinsAvaliable));
        Assert.Equal(3, PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels));
        Assert.False(PlayerPrefs.HasKey(GlobalVariables.sUnlockAllVehicles) || PlayerPrefs.HasKey("NoAds"));
        Assert.True(Find("StorePage/AllVehicles").activeSelf && Find("StorePage/NoAdsPurchase").activeSelf);
    }

    [Fact]
    public void PriceLabelsComeFromTheGameAndTheStoredPrices()
    {
        // A price stored under the SKU at index 5 fills the first label, and the labels with no
        // stored price read "Buy".
        PlayerPrefs.SetString(InAppPurchaseManager.allSkus[5], "0.99");
        Enter();
        Assert.Equal(new[] { GlobalVariables._sNoAdsString, GlobalVariables._sAllVehiclesString, GlobalVariables._sAllLevelsAndVehiclesString },
            new[] { Menu._NoAdsCost.text, Menu._AllVehiclesCost.text, Menu._AllVehAndLevelCost.text });
        Assert.Equal(new[] { "0.99", "Buy", "Buy", "Buy", "Buy" }, Menu.BuyPricesMesh.Select(t => t.text));
    }

    // ---- Sign-in ----

    [Fact]
    public void SignInTogglesThroughTheServiceAndTheButtonFollows()
    {
        Enter();
        var button = Find("MenuPage/SignIn").GetComponent<GUITexture>();
        // Tapping SignIn signs in, and Call_Authenticate while signed in signs out; the button
        // texture follows each change.
        Run("tap SignIn", "wait 1");
        Assert.True(Prime31.PlayGameServices.isSignedIn());
        Assert.Equal("SignedIn", button.texture.name);
        Run("send AdsButtons Call_Authenticate", "wait 1");
        Assert.False(Prime31.PlayGameServices.isSignedIn());
        Assert.Equal("SignedOut", button.texture.name);
        Run("tap LeaderBoard", "tap Achievements");
        Assert.Contains("Play Games: leaderboard shown", Log);
        Assert.Contains("Play Games: achievements shown", Log);
    }

    // ---- Unlock state ----

    [Fact]
    public void LevelSpritesAboveTheUnlockedCountAreHalfTransparent()
    {
        // Ten level sprites: with three unlocked, the first three are opaque and the other seven
        // are at half alpha.
        Enter(3);
        var alphas = Get<SpriteRenderer[]>(Menu, "_SpritesToChangeOpacity").Select(s => s.color.a);
        Assert.Equal(new[] { 1f, 1f, 1f, .5f, .5f, .5f, .5f, .5f, .5f, .5f }, alphas);
    }

    /// <summary>
    /// Five or more unlocked levels add the achievement ending in 2, and ten add the one ending in
    /// 3. Ten levels hide UnlockAll, and a vehicles flag of 1 hides AllVehicles; both together hide
    /// all three buttons.
    /// </summary>
    [Theory]
    [InlineData(4, 0, "", "")]
    [InlineData(5, 0, "", "2")]
    [InlineData(10, 0, "UnlockAll", "23")]
    [InlineData(9, 1, "AllVehicles", "2")]
    [InlineData(10, 1, "AllVehicles AllVehiclesAndLevels UnlockAll", "23")]
    public void UnlockButtonsHideAndAchievementsFollowTheUnlocks(int unlocked, int vehicles, string hidden, string achievements)
    {
        PlayerPrefs.SetInt(GlobalVariables.sUnlockAllVehicles, vehicles);
        Enter(unlocked);
        var buttons = new[] { "_unlockAllVehiclesButton", "_UnloackAllLevelsButton_shop", "_UnloackAllLevelsButton_LevleSelect" };
        Assert.Equal(hidden, string.Join(" ", buttons.Select(b => Get<GameObject>(Menu, b)).Where(b => !b.activeSelf).Select(b => b.name)));
        // Only the last character of each unlocked achievement's id is compared.
        Assert.Equal(achievements, string.Concat(AdsManager.mee.unlockedAchievements.Select(a => a.Last())));
    }

    // ---- The ads buttons and Share ----

    [Fact]
    public void TheAdsButtonsAndShareReachTheirServices()
    {
        Enter();
        // None of these calls adds coins: the purchase is refused and the reward video is not
        // shown.
        Run("send AdsButtons Call_FbShare", "wait 0.6", "send AdsButtons Call_MoreGames", "send AdsButtons Call_Like",
            "send AdsButtons Puchase_Check 5", "send AdsButtons Call_RewardVideo 2", "tap Share");
        Assert.Contains("Facebook: shared the level result", Log);
        Assert.Contains("Application.OpenURL: https://example.com/more-games", Log);
        Assert.Contains("Application.OpenURL: https://www.facebook.com/", Log);
        Assert.Contains("Billing: purchase of " + InAppPurchaseManager.allSkus[5] + " refused", Log);
        Assert.Contains("Ads: reward video 2 not shown, no reward", Log);
        Assert.Contains("Share: " + gameConfigs.mee.gameName, Log);
        Assert.Equal(100, PlayerPrefs.GetInt(GlobalVariables.sCoinsAvaliable));
        Run("send AdsButtons Call_FBWithOutId");
        // Two logins in all: one from the earlier share while logged out, and one from
        // Call_FBWithOutId.
        Assert.Equal(2, Count("Facebook: logged in"));
    }
}
