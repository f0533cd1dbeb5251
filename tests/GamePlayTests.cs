/*
 * Plays each gameplay job of the farm scene through the example's typed commands and checks the
 * state it leaves: level start and hints, driving and fuel, vehicles and controls, tools, the
 * field from plowing to harvest, the trailer, the pump, animal and wood trading, pause and exit,
 * level results and achievements. GamePlayTest builds on GameTest, whose constructor gives each
 * test its own prefs file and the statics as at launch. It adds readers for the values the asserts
 * use, and command runs that assume where play stands: ToTruck and HarvestUntilFull start from the
 * tractor, and PlowAndSeed from a tractor with no tool. The readers built on Find throw unless
 * exactly one object has the name, so the many plants are read through Engine.Live, and tiles and
 * plants are named in commands with a trailing *.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The gameplay scene as the example builds it, with what its tests read.</summary>
public abstract class GamePlayTest : GameTest
{
    protected static GamePlayManager Game => GamePlayManager.Instance;
    protected static eGAME_STATE State => GlobalVariables.mGameState;
    /// <summary>
    /// Reads the saved coin count, so it sees whatever a purchase, refill, sale or reward wrote; a
    /// key never set reads 0.
    /// </summary>
    protected static int Coins => PlayerPrefs.GetInt(GlobalVariables.sCoinsAvaliable);
    /// <summary>
    /// Tests compare this list whole, so one unlock more than expected fails them.
    /// </summary>
    protected static List<string> Unlocked => AdsManager.mee.unlockedAchievements;
    /// <summary>
    /// Car, Tool, Load and Text all go through Find, which throws unless exactly one object has the
    /// name, and then take the component.
    /// </summary>
    protected static VehicleUserController Car(string name) => Find(name).GetComponent<VehicleUserController>();
    protected static ToolsHandler Tool(string name) => Find(name).GetComponent<ToolsHandler>();
    /// <summary>
    /// Always the truck's loader, which holds what the truck carries: its kind (animal or wood),
    /// its count and the wood bunches.
    /// </summary>
    protected static VehiclesAnimalLoader Load => Find("Truck").GetComponent<VehiclesAnimalLoader>();
    protected static string Text(string name) => Find(name).GetComponent<GUIText>().text;

    /// <summary>A button as `show` lists it: on the visible layer with its texture on.</summary>
    protected static bool Shown(string name) =>
        Find(name).layer == GlobalVariables.iVisibleLayer && Find(name).GetComponent<GUITexture>().enabled;

    /// <summary>Free roam, past its welcome and the button hints it shows on every entry.</summary>
    protected void FreeRoam(int coins = 0)
    {
        // Level 0 makes Play pick FREEROAM mode. Play's own OkButton tap is followed by six more,
        // one for each pop-up free roam opens on entry.
        Play(0, coins);
        Run("tap OkButton", "tap OkButton", "tap OkButton", "tap OkButton", "tap OkButton", "tap OkButton");
    }

    /// <summary>Tractor → combiner → truck.</summary>
    protected void ToTruck() => Run("tap ChangeVehicle", "tap ChangeVehicle");

    /// <summary>The tractor plows the whole field, then seeds it with the seed named.</summary>
    protected void PlowAndSeed(string seed) =>
        Run("enter Tractor Plower/JointTrigger", "tap StartToolActivity", "enter Plower LandTile*", "tap RemoveJoint",
            "enter Tractor Seeder/JointTrigger", "tap " + seed, "wait 1.5", "enter Seeder LandTile*");

    /// <summary>The combiner with its corn harvester through the field until its storage is full.</summary>
    protected void HarvestUntilFull() =>
        Run("wait 0.1", "tap ChangeVehicle", "enter Combiner1 CornHarvester/JointTrigger", "tap StartToolActivity", "enter CornHarvester CornPlant*");
}

/// <summary>Each gameplay job from the start, one test a job.</summary>
public class GamePlayTests : GamePlayTest
{
    [Fact]
    public void LevelStartPlacesTheVehiclesAndANewProfileSeesTheHintsOnce()
    {
        // The level and mode are set here instead of through Play, so the hint prefs Play writes
        // stay unset and the profile counts as new.
        GlobalVariables.iCurrentLevel = 2;
        GlobalVariables.mGameMode = eGAMEPLAY_MODE.FREESTYLE;
        // No OkButton tap yet: the task text (instruction 201) is up and the tractor stands at its
        // start point.
        Run("scene GamePlay", "wait 0.5");
        Assert.Equal(new Vector3(0, 0, 50), Find("Tractor").transform.position);
        Assert.Equal(Find("PlowerPosL1").transform.position, Find("Plower").transform.position);
        Assert.Same(Find("Tractor"), Game.g_CurrentlySelectedObj);
        Assert.Same(Find("Tractor").transform, AutoCam.Instance.target);
        Assert.Equal(eGAME_STATE.GAME_INSTRUCTION, State);
        Assert.Equal(201, GlobalVariables.iInstructionCount);
        // Driving while the task text is up must leave the tractor where it is, as the next assert
        // checks.
        Run("drive 1 0", "wait 0.2", "drive 0 0");
        Assert.Equal(new Vector3(0, 0, 50), Find("Tractor").transform.position);
        var seen = new List<int>();
        // The count is read after each tap: the first tap turns the task 201 into hint 101, and
        // the sixth turns hint 105 back into 201.
        for (int i = 0; i < 6; i++)
        {
            Run("tap OkButton");
            seen.Add(GlobalVariables.iInstructionCount);
        }
        // Hint 105 shows until it is closed, and the task follows it.
        Assert.Equal(new[] { 101, 102, 103, 104, 105, 201 }, seen);
        // This seventh tap closes the task. After the reload below, one tap reaches GAME_GO,
        // because the hints are not shown again to this profile.
        Run("tap OkButton");
        Assert.Equal(eGAME_STATE.GAME_GO, State);
        Run("scene GamePlay", "wait 0.5", "tap OkButton");
        Assert.Equal(eGAME_STATE.GAME_GO, State);
    }

    [Fact]
    public void TheAxesDriveTheTractorBurningPetrolAndTheGearBoxReversesIt()
    {
        Play(2);
        var tractor = Car("Tractor");
        var sound = Get<AudioSource>(Game, "_AudSource");
        // Half throttle for 1 s moves 4 units, and full reversed throttle for 0.5 s moves the same
        // 4 back. Both fit 8 units a second times the axis value. Petrol falls by 0.2% in that
        // second.
        Run("drive 0.5 0", "wait 1");
        Assert.Equal(54f, tractor.transform.position.z, 2);
        Assert.Equal(99.8f, tractor.mf_PetrolAvaliablePercentage, 2);
        // The moving clip plays at the throttle's value, 0.5 here.
        Assert.Equal(("TractorMoving", 0.5f), (sound.clip.name, sound.volume));
        // The axis goes back to 0 before the GearBox tap; after it, a positive axis drives the
        // tractor backwards.
        Run("drive 0 0", "tap GearBox", "drive 1 0", "wait 0.5");
        Assert.True(Game.mb_IsReverse);
        Assert.Equal(new Vector3(0.9f, 0.15f, 1), Find("GearLight").transform.position);
        Assert.Equal(50f, tractor.transform.position.z, 2);
        Run("drive 0 0", "wait 0.1");
        // Once the tractor stops, the idle clip returns at full volume.
        Assert.Equal(("TractorIdle", 1f), (sound.clip.name, sound.volume));
    }

    [Fact]
    public void ChangeVehicleCyclesTheDrivenVehicleAndChangeControlsTheInput()
    {
        Play(2);
        // One tap moves from the tractor to the combiner, which then joins its corn harvester, so
        // the combiner's pass below reports CORN_HARVESTER while the other two report NONE.
        Run("tap ChangeVehicle", "enter Combiner1 CornHarvester/JointTrigger");
        // Each tap moves to the next vehicle in the cycle: combiner, truck, tractor, combiner.
        // Each vehicle has its own ChangeVehicle texture.
        foreach (var (name, texture, tool) in new[] { ("Truck", "Vehicle0", eTOOLTYPE.NONE), ("Tractor", "Vehicle1", eTOOLTYPE.NONE),
            ("Combiner1", "Vehicle2", eTOOLTYPE.CORN_HARVESTER) })
        {
            Run("tap ChangeVehicle");
            // The other two vehicles' positions are taken before driving. Only the selected
            // vehicle may move, and the camera must follow it.
            var others = new[] { "Truck", "Tractor", "Combiner1" }.Where(n => n != name).Select(n => Find(n).transform.position).ToList();
            var before = Find(name).transform.position;
            Run("drive 1 0", "wait 0.2", "drive 0 0");
            Assert.NotEqual(before, Find(name).transform.position);
            Assert.Equal(others, new[] { "Truck", "Tractor", "Combiner1" }.Where(n => n != name).Select(n => Find(n).transform.position));
            Assert.Equal((texture, tool), (Find("ChangeVehicle").GetComponent<GUITexture>().texture.name, GlobalVariables.mToolType));
            Assert.Same(Find(name).transform, AutoCam.Instance.target);
        }
        // Each ChangeControls tap moves to the next scheme and turns on that scheme's input
        // handler, which is read by field name through Engine.Get.
        foreach (var (controls, input) in new[] { (eVEHICLECONTROLS.STEERING, "g_VehicleInputHandler_Steering"),
            (eVEHICLECONTROLS.TILT, "g_VehicleInputHandler_Tilt"), (eVEHICLECONTROLS.BUTTONS, "g_VehicleInputHandler_Button") })
        {
            Run("tap ChangeControls");
            Assert.Equal(controls, GlobalVariables.mVehicleControls);
            Assert.True(Get<GameObject>(Game, input).activeSelf);
        }
    }

    [Fact]
    public void AToolAttachesWorksAndDetachesAndJoinsAgainFarAway()
    {
        Play(2);
        var camera = Find("MainCamera").transform;
        Run("enter Tractor Plower/JointTrigger");
        Assert.Equal(eTOOLTYPE.PLOWER, GlobalVariables.mToolType);
        Assert.True(Shown("RemoveJoint") && Shown("StartToolActivity"));
        // While a tool is joined, the camera sits higher and further back (0, 4.5, -11); after
        // detaching it returns to (0, 3, -7).
        Assert.Equal(new Vector3(0, 4.5f, -11), camera.localPosition);
        // StartToolActivity toggles: one tap enables the tool's work and lights its button, and
        // the next tap turns both off.
        Run("tap StartToolActivity");
        Assert.True(Shown("StartToolActivityLight") && Tool("Plower").b_IsToolEnabedForItsFunctions);
        Run("tap StartToolActivity");
        Assert.False(Shown("StartToolActivityLight") || Tool("Plower").b_IsToolEnabedForItsFunctions);
        Run("tap RemoveJoint", "wait 0.1");
        Assert.Null(Find("Tractor").GetComponent<HingeJoint>());
        Assert.Equal(eTOOLTYPE.NONE, GlobalVariables.mToolType);
        Assert.False(Shown("RemoveJoint") || Shown("StartToolActivity"));
        Assert.Equal(new Vector3(0, 3, -7), camera.localPosition);
        // The first enter comes right after detaching, while the trigger's collider is off, and
        // the log line shows it found no contact. After a second at full throttle the tractor is
        // far enough away for the second enter to join the plower again.
        Run("enter Tractor Plower/JointTrigger", "drive 1 0", "wait 1", "drive 0 0", "enter Tractor Plower/JointTrigger");
        Assert.Contains("0 contact(s): a collider is off", Log);
        Assert.Same(Find("Plower"), Car("Tractor").mg_AttachedTool);
    }

    [Fact]
    public void TheFieldIsPlowedSeededWithCornAndHarvestedUntilTheCombinerIsFull()
    {
        FreeRoam();
        var land = Find("Land").GetComponent<LandPlowingManager>();
        // The expected 22 fits eleven tiles (LandTile1 and LandTile10 to 19) at 2% each. That is
        // the rate level two's test shows, with nine tiles giving 18.
        Run("enter Tractor Plower/JointTrigger", "tap StartToolActivity", "enter Plower LandTile1*");
        Assert.Equal("22", Text("Percentage"));
        Run("enter Plower LandTile*");
        Assert.Equal(eLandState.LAND_PLOWED, land.mTotalLandState);
        Assert.Equal("LandPlowed", Find("LandPlane").GetComponent<Renderer>().material.name);
        // Joining the seeder opens the wheat-or-corn choice before any seeding.
        Run("tap RemoveJoint", "enter Tractor Seeder/JointTrigger");
        Assert.Equal(eGAME_STATE.WHEAT_CORN_POPUP, State);
        Run("tap Corn", "wait 1.5", "enter Seeder LandTile*");
        Assert.Equal((eLandState.LAND_SEEDED, eCrop.Corn), (land.mTotalLandState, land.mCropSeeded));
        // The seeding contact's frame brings the plants up at once: their growth reads the wall clock.
        Assert.True(Engine.Live().First(g => g.name == "CornPlant").GetComponent<Collider>().enabled);
        HarvestUntilFull();
        // HarvestUntilFull stops when the storage is filled to 10. The full harvester then shows
        // instruction 10, and one unloading trigger is present.
        Assert.Equal(10f, Tool("CornHarvester").mf_FilledStorageCapacity);
        Assert.Equal((eGAME_STATE.GAME_INSTRUCTION, 10), (State, GlobalVariables.iInstructionCount));
        Assert.Single(Commands.Objects("TriggerForUnloading"));
        Run("tap OkButton");
        Assert.Equal("100", Text("Percentage"));
    }

    [Fact]
    public void TheTrailerTakesTheCombinersLoadAndItsSaleCompletesTheLevel()
    {
        // Level 7 starts with no coins, so every coin counted at the end comes from this run.
        Play(7, 0);
        // The trailer's rod movement is set to 0.5 through Engine.Set, so the rod's height during
        // unloading can be checked between 0.45 and 0.5.
        Engine.Set(Tool("Tractor_Trailor"), "_fRodMovementInY", 0.5f);
        var rod = Find("Tractor_Trailor/Rod/InnerRod").transform;
        HarvestUntilFull();
        // The full harvester is left behind; the tractor takes the trailer to the combiner.
        Run("tap OkButton", "tap RemoveJoint", "tap ChangeVehicle", "tap ChangeVehicle", "enter Tractor Tractor_Trailor/JointTrigger",
            "enter Tractor_Trailor TriggerForUnloading", "wait 1.5");
        // 1.5 s in the trigger moves the whole 10. LevelTests finds 2 moved after 0.25 s, a rate
        // of 8 a second, which empties 10 in 1.25 s.
        Assert.Equal(10f, Tool("Tractor_Trailor").mf_FilledStorageCapacity);
        Assert.Equal(0f, Tool("CornHarvester").mf_FilledStorageCapacity);
        // The unloading trigger is gone once the harvester reads empty.
        Assert.Empty(Commands.Objects("TriggerForUnloading"));
        // After three seconds at full throttle in the unload area the tractor stands at the
        // origin, so driving is held while the trailer unloads.
        Run("enter Tractor_Trailor UnloadArea", "drive 1 0", "wait 3");
        Assert.Equal(eGAME_STATE.UnloadingProcess, State);
        // Selling corn unlocks ACH_13, which the achievement theory below ties to Sell_Corn.
        Assert.Equal(new[] { GSConfig.ACH_13 }, Unlocked);
        Assert.Equal(Vector3.zero, Find("Tractor").transform.position);
        Assert.InRange(rod.localPosition.y, 0.45f, 0.5f);
        // After 6.5 s more (9.5 s after entering the unload area) the level completes and the
        // current level becomes 8.
        Run("wait 6.5");
        Assert.Equal((eGAME_STATE.LEVEL_COMPLETE, 1000, 8), (State, Coins, GlobalVariables.iCurrentLevel));
    }

    [Fact]
    public void YesAtThePumpPaysAndFillsTheTankAndNoOnlyCloses()
    {
        // A saved refuel count of 4 makes this refill the fifth. The achievement theory shows that
        // 4 alone unlocks nothing, so ACH_15 comes with the fifth refill.
        PlayerPrefs.SetInt("Achie_FuelCount", 4);
        Play(2, 500);
        Run("drive 1 0", "wait 1", "drive 0 0", "enter Tractor PetrolPump");
        Assert.Equal(eGAME_STATE.REFILL_POPUP, State);
        // Yes charges 500 coins (all 500 held here), fills the tank to 100 and raises the refuel
        // count to 5.
        Run("tap Yes");
        Assert.Equal((0, 100f, 5), (Coins, Car("Tractor").mf_PetrolAvaliablePercentage, PlayerPrefs.GetInt("Achie_FuelCount")));
        Assert.Equal(new[] { GSConfig.ACH_15 }, Unlocked);
        // 5.5 s clears the five-second gap between place pop-ups; No then closes the pop-up
        // without charging.
        Run("wait 5.5", "enter Tractor PetrolPump", "tap No");
        Assert.Equal((eGAME_STATE.GAME_GO, 0), (State, Coins));
    }

    [Fact]
    public void HensBoughtAtTheAnimalPointAreDeliveredForTheRewardAndTheLevelGoal()
    {
        // Level 5, whose goal in LevelTests is ten hens, starts with 1000 coins.
        Play(5, 1000);
        ToTruck();
        // A hen purchase costs 200 (1000 to 800), loads ten hens and turns the Tick on.
        Run("enter Truck AnimalPoint", "tap BuyHen");
        Assert.Equal((800, eLOADER.Hen, 10), (Coins, Load.mLoadedObj, Load.mi_LoadedObjectCount));
        Assert.True(Find("Tick").GetComponent<GUITexture>().enabled);
        Run("tap OK", "wait 5.5", "enter Truck AnimalFarm");
        Assert.Equal((eGAME_STATE.SHOW_ANIMAL_PURCHASE_FINISHED, "150"), (State, Text("AnimalReward")));
        // Closing the reward screen pays its 150 (800 to 950), empties the truck and adds the ten
        // hens to those available.
        Run("tap Close");
        Assert.Equal((950, eLOADER.None, 10), (Coins, Load.mLoadedObj, GlobalVariables.iAvaliableHen));
        // 1.5 s later the level completes, and the coins rise by 1000 to 1950.
        Run("wait 1.5");
        Assert.Equal((eGAME_STATE.LEVEL_COMPLETE, 1950), (State, Coins));
    }

    [Fact]
    public void LogsLoadedAtTheWoodPointSellForFifteenEach()
    {
        // A saved count of 48 sold logs plus the two sold here reaches 50, which unlocks ACH_12;
        // the theory below shows 49 does not.
        PlayerPrefs.SetInt("Achie_SellWoodCount", 48);
        Play(2, 0);
        ToTruck();
        // Three adds and one remove leave 2 loaded from a stock of 100 (98 left), under a limit of
        // 20, with two wood bunches shown.
        Run("enter Truck WoodPoint", "tap AddWood", "tap AddWood", "tap AddWood", "tap RemoveWood");
        Assert.Equal(("98", "2", "20"), (Text("AvailableWood"), Text("LoadedWood"), Text("MaxWood")));
        Assert.Equal(2, Load.WoodBunchArray.Count(b => b.activeSelf));
        Run("tap ok", "wait 5.5", "enter Truck SellingPoint");
        // Logs sell at 15 each, so two give 30, which is all the coins, since the level started at
        // 0.
        Assert.Equal(("15", "2", "30"), (Text("SellingCost"), Text("SellingCount"), Text("SellingTotal")));
        Run("tap Sell");
        Assert.Equal((30, 0, 50), (Coins, Load.mi_LoadedObjectCount, PlayerPrefs.GetInt("Achie_SellWoodCount")));
        Assert.Equal(new[] { GSConfig.ACH_12 }, Unlocked);
        Assert.DoesNotContain(Load.WoodBunchArray, b => b.activeSelf);
    }

    [Fact]
    public void PauseAndTheInGameExitPopUpHoldPlayUntilClosed()
    {
        Play(2);
        Run("tap Pause");
        Assert.Equal(eGAME_STATE.GAME_PAUSE, State);
        Assert.True(Shown("Resume"));
        // Muting sets the listener volume to 0 and saves 1 under the sound key.
        Run("tap Sound");
        Assert.Equal((0f, 1), (AudioListener.volume, PlayerPrefs.GetInt(GlobalVariables.sSound)));
        // Pausing again 0.3 s after resuming works, and the pause holds through a second of
        // waiting.
        Run("tap Resume", "wait 0.3", "tap Pause", "wait 1");
        Assert.Equal((eGAME_STATE.GAME_PAUSE, true), (State, Shown("Resume")));
        Run("tap Resume", "wait 1.5", "tap UnityBackButton");
        Assert.Equal(eGAME_STATE.INGAME_EXIT, State);
        Run("tap PlayOn", "wait 1", "tap Pause", "tap Retry");
        Assert.Equal(eGAME_STATE.INGAME_EXIT, State);
        Run("tap Exit");
        Assert.Equal(eGAME_STATE.LEVEL_FAIL, State);
        // The failed screen shows FeedBack, whose tap opens a mailto address through
        // Application.OpenURL, which only logs here.
        Assert.True(Shown("LevelFailedPopUp/FeedBack"));
        Run("tap FeedBack");
        Assert.Contains("Application.OpenURL: mailto:", Log);
        // Home goes to the loading scene, with the menu named as the scene to load next.
        Run("tap Home", "wait 1");
        Assert.Equal(("LoadingScene", "MenuScene"), (Application.loadedLevelName, GlobalVariables.sSceneToBeLoaded));
    }

    [Fact]
    public void LevelOneCompletesOnAttachingThePlowerAndPaysItsReward()
    {
        // Level 1's goal is joining the plower. Its 1000 reward raises the 100 starting coins to
        // 1100, and the unlocked levels become 2.
        Play(1);
        Run("enter Tractor Plower/JointTrigger");
        Assert.Equal((eGAME_STATE.LEVEL_COMPLETE, 1100, 2), (State, Coins, GlobalVariables.iCurrentLevel));
        Assert.Equal((1000, 2), (PlayerPrefs.GetInt("TotalRewardsInGame"), PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels)));
        Assert.Contains("Play Games: leaderboard score 1000 sent", Log);
        Assert.Equal(("$1000", true), (Text("LevelReward"), Shown("NextLevel")));
        // Share and Like are both logged; Like opens a page through Application.OpenURL.
        Run("tap Share", "wait 1", "tap Like");
        Assert.Contains("Facebook: shared the level result", Log);
        Assert.Contains("Application.OpenURL: https://studio.example/", Log);
        // NextLevel goes to the loading scene, with vehicle selection to follow.
        Run("tap NextLevel", "wait 0.1");
        Assert.Equal(("LoadingScene", "VehicleSelectionPage"), (Application.loadedLevelName, GlobalVariables.sSceneToBeLoaded));
    }

    [Fact]
    public void LevelFourCompletesWhenTenLogsAreSold()
    {
        Play(4, 0);
        ToTruck();
        // The map pop-up is opened and closed first, and the wood point is entered only after the
        // 5.5 s gap that follows.
        Run("wait 1.5", "tap Maps", "tap Close", "wait 5.5", "enter Truck WoodPoint");
        Run(Enumerable.Repeat("tap AddWood", 10).ToArray());
        // 1.4 s after the sale the level has not completed yet; by 1.6 s it has. The 1150 coins
        // are ten logs at 15 (150) plus 1000.
        Run("tap ok", "wait 5.5", "enter Truck SellingPoint", "tap Sell", "wait 1.4");
        Assert.Equal(eGAME_STATE.GAME_GO, State);
        Run("wait 0.2");
        Assert.Equal((eGAME_STATE.LEVEL_COMPLETE, 1150, 5), (State, Coins, GlobalVariables.iCurrentLevel));
    }

    [Theory]
    [InlineData(eACHIEVEMENT_TAGS.Com_1st_Levels, "", "", GSConfig.ACH_1)]
    [InlineData(eACHIEVEMENT_TAGS.Com_1st_Levels, "Complete1stLevel", "1", null)]
    [InlineData(eACHIEVEMENT_TAGS.Unlock_5Levels, "LevelsEnabledInGame", "4", null)]
    [InlineData(eACHIEVEMENT_TAGS.Unlock_5Levels, "LevelsEnabledInGame", "5", GSConfig.ACH_2)]
    [InlineData(eACHIEVEMENT_TAGS.Unlock_AllLevels, "LevelsEnabledInGame", "9", null)]
    [InlineData(eACHIEVEMENT_TAGS.Unlock_AllLevels, "LevelsEnabledInGame", "10", GSConfig.ACH_3)]
    [InlineData(eACHIEVEMENT_TAGS.Unlock_Vehicles, "EnabledTractorsString", "11", null)]
    [InlineData(eACHIEVEMENT_TAGS.Unlock_Vehicles, "EnabledTractorsString", "111", GSConfig.ACH_4)]
    [InlineData(eACHIEVEMENT_TAGS.Unlock_Plowers, "EnabledPlowersString", "1111", null)]
    [InlineData(eACHIEVEMENT_TAGS.Unlock_Plowers, "EnabledPlowersString", "111", GSConfig.ACH_5)]
    [InlineData(eACHIEVEMENT_TAGS.Unlock_Seeders, "EnabledSeedersString", "111", GSConfig.ACH_6)]
    [InlineData(eACHIEVEMENT_TAGS.Unlock_Trailers, "EnabledTrailorString", "111", GSConfig.ACH_7)]
    [InlineData(eACHIEVEMENT_TAGS.Unlock_WheatHarvesters, "EnabledWheatHarvesterString", "111", GSConfig.ACH_8)]
    [InlineData(eACHIEVEMENT_TAGS.Unlock_CornHarvesters, "EnabledCornHarvesterString", "011", null)]
    [InlineData(eACHIEVEMENT_TAGS.Unlock_CornHarvesters, "EnabledCornHarvesterString", "111", GSConfig.ACH_9)]
    [InlineData(eACHIEVEMENT_TAGS.Buy_Cows, "Achie_PurchasedCowCount", "9", null)]
    [InlineData(eACHIEVEMENT_TAGS.Buy_Cows, "Achie_PurchasedCowCount", "10", GSConfig.ACH_10)]
    [InlineData(eACHIEVEMENT_TAGS.Buy_Hens, "Achie_PurchasedHenCount", "29", null)]
    [InlineData(eACHIEVEMENT_TAGS.Buy_Hens, "Achie_PurchasedHenCount", "30", GSConfig.ACH_11)]
    [InlineData(eACHIEVEMENT_TAGS.Sell_Wood, "Achie_SellWoodCount", "49", null)]
    [InlineData(eACHIEVEMENT_TAGS.Sell_Corn, "", "", GSConfig.ACH_13)]
    [InlineData(eACHIEVEMENT_TAGS.Sell_Wheat, "", "", GSConfig.ACH_14)]
    [InlineData(eACHIEVEMENT_TAGS.fuel, "Achie_FuelCount", "4", null)]
    public void EachAchievementUnlocksWhenItsSavedStateMeetsItsRule(eACHIEVEMENT_TAGS tag, string key, string value, string id)
    {
        // The prefs below are written after Play, so they are what CheckForAchievements reads.
        Play(2);
        PlayerPrefs.SetString("EnabledMiniTruckString", "11");
        // A numeric value is saved as an int unless its key ends in String; LevelsEnabledInGame
        // "5" becomes the int 5, and EnabledTractorsString "111" stays a string. An empty key
        // writes nothing, so the Sell_Corn, Sell_Wheat and first Com_1st_Levels rows run on the
        // prefs Play left.
        if (int.TryParse(value, out int n) && !key.EndsWith("String"))
            PlayerPrefs.SetInt(key, n);
        else if (key != "")
            PlayerPrefs.SetString(key, value);
        AchievementsHandler.Instance.CheckForAchievements(tag);
        // The list must hold exactly the expected id, or nothing. For Unlock_Plowers, "1111"
        // unlocks nothing while "111" unlocks ACH_5.
        Assert.Equal(id == null ? new string[0] : new[] { id }, Unlocked);
    }
}
