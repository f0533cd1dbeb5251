/*
 * Checks the rules under the gameplay jobs one branch at a time, mostly as theories whose rows sit
 * on either side of a limit: distances, percentages, coins, seconds and counts. Each test starts a
 * level through Play, then reaches the edge without playing up to it, either by setting a field
 * directly (petrol, storage capacity, wood stock, a tool's position) or by calling a manager
 * method such as OnLevelCompleted or the LevelsManager updates. Results are read through the
 * GamePlayTest helpers, and private fields through Engine.Get.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules and branches the gameplay jobs rest on.</summary>
public class LevelTests : GamePlayTest
{
    // ---- Level start and driving ----

    [Theory]
    [InlineData(1, GamePlayManager.HandInsEnum.Accel, "PlowerPosL1")]
    [InlineData(2, GamePlayManager.HandInsEnum.NoIns, "PlowerPosL1")]
    [InlineData(3, GamePlayManager.HandInsEnum.ChangeVehicle, "CornHarvesterPosL1")]
    [InlineData(4, GamePlayManager.HandInsEnum.ChangeVehicle, null)]
    public void EachLevelStartsWithItsHandHintAndGuideDestination(int level, GamePlayManager.HandInsEnum hint, string destination)
    {
        // Each level sets its own hand hint: level 2 has none, and level 4 has no guide target,
        // which leaves the arrow off.
        Play(level);
        var guide = Find("GuideArrow").GetComponent<LookAtDestination>();
        Assert.Equal(hint, Game._mHandInsEnum);
        // A null target gives a null name, matching the null row.
        Assert.Equal(destination != null, Get<bool>(guide, "isEnabledVal"));
        Assert.Equal(destination, Get<GameObject>(guide, "mg_ParkingBase")?.name);
    }

    [Fact]
    public void TheAccelHintHoldsTheButtonsUntilTheTractorDrivesForward()
    {
        Play(1);
        // While the Accel hint is up, two Pause taps around a reverse drive leave the game in
        // GAME_GO.
        Run("tap Pause", "drive -1 0", "wait 0.2", "drive 0 0", "tap Pause");
        Assert.Equal(eGAME_STATE.GAME_GO, State);
        // A forward drive clears the hint, and then one Pause tap pauses.
        Run("drive 1 0", "wait 0.1", "drive 0 0", "tap Pause");
        Assert.Equal(eGAME_STATE.GAME_PAUSE, State);
        Assert.False(Game.isHandInsAvaliable);
    }

    [Theory]
    [InlineData(47.6f, 5)]
    [InlineData(4.4f, 2)]
    [InlineData(0f, 1)]
    public void TheFuelLightsFollowThePetrolLevel(float petrol, int lit)
    {
        Play(2);
        // The waits before and after setting the petrol let the scene run with the new value
        // before the lights are counted: 47.6% lights five, 4.4% lights two and an empty tank
        // lights one.
        Run("wait 0.1");
        Car("Tractor").mf_PetrolAvaliablePercentage = petrol;
        Run("wait 0.1");
        Assert.Equal(lit, Find("PetrolLights").GetComponentsInChildren<GUITexture>().Count(l => l.enabled));
    }

    // ---- Tools, land and storage ----

    [Theory]
    [InlineData("Tractor", "Plower", 10f, false)]
    [InlineData("Tractor", "Plower", 10.5f, true)]
    [InlineData("Combiner1", "CornHarvester", 7f, false)]
    [InlineData("Combiner1", "CornHarvester", 7.5f, true)]
    public void ADetachedToolCanBeJoinedAgainOnlyBeyondItsVehiclesDistance(string vehicle, string tool, float distance, bool joinable)
    {
        Play(2);
        // The combiner is one ChangeVehicle tap from the tractor.
        if (vehicle == "Combiner1")
            Run("tap ChangeVehicle");
        Run($"enter {vehicle} {tool}/JointTrigger", "tap RemoveJoint");
        // The detached tool is moved along x by the given distance. The tractor's limit lies
        // between 10 and 10.5, and the combiner's between 7 and 7.5.
        Find(tool).transform.position = Find(vehicle).transform.position + new Vector3(distance, 0, 0);
        Run("wait 0.1");
        // The joint trigger's collider is on only when the tool may be joined.
        Assert.Equal(joinable, Find(tool + "/JointTrigger").GetComponent<Collider>().enabled);
    }

    [Fact]
    public void LevelTwoCompletesOnceAtTwentyPercentPlowedWhenEveryTileIsHitAtOnce()
    {
        Play(2);
        Run("enter Tractor Plower/JointTrigger", "tap StartToolActivity");
        // Each tile is 2% of the field here: nine tiles give 18, and the tenth reaches the 20%
        // goal.
        for (int i = 0; i < 9; i++)
            Run("enter Plower LandTile" + i);
        Assert.Equal((eGAME_STATE.GAME_GO, "18"), (State, Text("Percentage")));
        Run("enter Plower LandTile9");
        Assert.Equal(eGAME_STATE.LEVEL_COMPLETE, State);
        // Plowing the rest afterwards must not complete the level again: 100 + 1500 = 1600 coins,
        // and the level goes up once, to 3.
        Run("enter Plower LandTile*");
        Assert.Equal((eGAME_STATE.LEVEL_COMPLETE, 1600, 3), (State, Coins, GlobalVariables.iCurrentLevel));
        Assert.Equal((1500, 3), (PlayerPrefs.GetInt("TotalRewardsInGame"), PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels)));
    }

    [Theory]
    [InlineData("Corn", 58, eCrop.Corn, true)]
    [InlineData("Wheat", 35, eCrop.None, false)]
    public void CropsGrowForTheirSeedsTimeAndAreReadyInItsLastTwentieth(string seed, int secondsAgo, eCrop growing, bool ready)
    {
        FreeRoam();
        var crops = Find("Crops").GetComponent<CropsManager>();
        // Wheat's growth time is set to 30 s for this test.
        Engine.Set(crops, "mf_TimeRequiredForGrowningWheatPlants", 30f);
        PlowAndSeed(seed);
        // Moving mTimeLandSeeded back in wall-clock time ages the crop without waiting. Corn 58 s
        // after seeding reads as grown and ready; wheat 35 s after, past its 30 s, reads no crop
        // and an unready plant.
        crops.mTimeLandSeeded = System.DateTime.Now.AddSeconds(-secondsAgo);
        Run("wait 0.1");
        // Engine.Live().First is used because there are many CornPlant objects, and Find would
        // throw.
        Assert.Equal((growing, ready), (crops.mCropSeeded, Engine.Live().First(g => g.name == "CornPlant").GetComponent<CropsScript>().mb_IsSeeded));
    }

    [Theory]
    [InlineData(28, true)]
    [InlineData(29, false)]
    public void LevelThreeCompletesAtSeventyPercentStored(int capacity, bool completes)
    {
        Play(3, 0);
        Run("wait 0.1", "tap ChangeVehicle", "enter Combiner1 CornHarvester/JointTrigger", "tap StartToolActivity");
        // The capacity is set after joining and before harvesting. The field fills 20, which is
        // 71.4% of 28 and meets the 70% goal, but only 69.0% of 29.
        Tool("CornHarvester").mf_TotalStorageCapacity = capacity;
        Run("enter CornHarvester CornPlant*");
        Assert.Equal(20f, Tool("CornHarvester").mf_FilledStorageCapacity);
        Assert.Equal(completes ? eGAME_STATE.LEVEL_COMPLETE : eGAME_STATE.GAME_GO, State);
    }

    [Fact]
    public void LevelThreesCompleteScreenStaysWhileTheCombinerGoesOnToFull()
    {
        Play(3, 0);
        // Level 3 completes at 70% along the way. The combiner still fills, but neither
        // instruction 10 nor the unloading trigger appears while the complete screen is up.
        HarvestUntilFull();
        Assert.Equal((eGAME_STATE.LEVEL_COMPLETE, 1000, 4), (State, Coins, GlobalVariables.iCurrentLevel));
        Assert.NotEqual(10, GlobalVariables.iInstructionCount);
        Assert.Empty(Commands.Objects("TriggerForUnloading"));
        Assert.True(Shown("NextLevel"));
    }

    [Fact]
    public void TheLastPlantHarvestedTurnsTheLandBackToBePlowed()
    {
        Play(7);
        Run("wait 0.1", "tap ChangeVehicle", "enter Combiner1 CornHarvester/JointTrigger", "tap StartToolActivity");
        // A capacity of 30 is more than the 20 the field gives, so every plant is harvested
        // without the storage filling.
        Tool("CornHarvester").mf_TotalStorageCapacity = 30;
        Run("enter CornHarvester CornPlant*", "wait 0.1");
        // With every plant gone, the land and tile 0 both read LAND_GROWN, and the tile can be
        // plowed again.
        Assert.Equal(eLandState.LAND_GROWN, Find("Land").GetComponent<LandPlowingManager>().mTotalLandState);
        Assert.Equal(eLandState.LAND_GROWN, Find("LandTile0").GetComponent<FarmLandScript>().mLandStateLocal);
        // The two taps go combiner, truck, tractor.
        Run("tap ChangeVehicle", "tap ChangeVehicle", "enter Tractor Plower/JointTrigger", "tap StartToolActivity", "enter Plower LandTile0");
        Assert.Equal(eLandState.LAND_PLOWED, Find("LandTile0").GetComponent<FarmLandScript>().mLandStateLocal);
    }

    [Fact]
    public void ATrailerLeavingTheCombinerEarlyKeepsWhatItGotAndTheCombinerStaysFull()
    {
        Play(7);
        HarvestUntilFull();
        // There is no RemoveJoint here. The trailer leaves the trigger after 0.25 s with 2 of the
        // 10 (8 a second), while the harvester keeps reading 10.
        Run("tap OkButton", "tap ChangeVehicle", "tap ChangeVehicle", "enter Tractor Tractor_Trailor/JointTrigger",
            "enter Tractor_Trailor TriggerForUnloading", "wait 0.25", "exit Tractor_Trailor TriggerForUnloading", "wait 1");
        Assert.Equal(2f, Tool("Tractor_Trailor").mf_FilledStorageCapacity);
        Assert.Equal(10f, Tool("CornHarvester").mf_FilledStorageCapacity);
        // The trigger stays while the harvester still reads full.
        Assert.Single(Commands.Objects("TriggerForUnloading"));
    }

    [Theory]
    [InlineData(5f, false)]
    [InlineData(5.5f, true)]
    public void TheTrailerUnloadsAtTheUnloadAreaOnlyAboveFivePercent(float stored, bool unloads)
    {
        Play(2);
        // At 5 the trailer does not start unloading, and at 5.5 it does: the limit is strictly
        // above 5.
        Tool("Tractor_Trailor").mp_PercentageStored = stored;
        Run("enter Tractor_Trailor UnloadArea");
        Assert.Equal(unloads ? eGAME_STATE.UnloadingProcess : eGAME_STATE.GAME_GO, State);
    }

    // ---- Places and pop-ups ----

    [Theory]
    [InlineData("4.9", false)]
    [InlineData("5.1", true)]
    public void APlaceOpensItsPopUpOnlyFiveSecondsAfterTheLastOne(string seconds, bool opens)
    {
        Play(2);
        // No closes the pump pop-up. A second entry opens it again only after 5 s: 4.9 s is too
        // soon, 5.1 s is enough.
        Run("enter Tractor PetrolPump", "tap No", "wait " + seconds, "enter Tractor PetrolPump");
        Assert.Equal(opens ? eGAME_STATE.REFILL_POPUP : eGAME_STATE.GAME_GO, State);
    }

    [Fact]
    public void ASeederJoinedRightAfterAnotherPopUpStillAsksForItsSeed()
    {
        Play(2);
        // Unlike the five-second gap between places, the seeder's seed choice opens one second
        // after the map pop-up closes.
        Run("tap Maps", "tap Close", "wait 1", "enter Tractor Seeder/JointTrigger");
        Assert.Equal(eGAME_STATE.WHEAT_CORN_POPUP, State);
    }

    [Fact]
    public void TheTruckCarriesAnimalsOrWoodNeverBoth()
    {
        Play(2, 1000);
        ToTruck();
        // With hens loaded, the wood point opens nothing, and the truck keeps its hens.
        Run("enter Truck AnimalPoint", "tap BuyHen", "tap OK", "wait 5.5", "enter Truck WoodPoint");
        Assert.Equal((eGAME_STATE.GAME_GO, eLOADER.Hen), (State, Load.mLoadedObj));
        // After the hens are delivered and one log is loaded, the animal point opens nothing
        // either.
        Run("enter Truck AnimalFarm", "tap Close", "wait 5.5", "enter Truck WoodPoint", "tap AddWood", "tap ok", "wait 5.5", "enter Truck AnimalPoint");
        Assert.Equal((eGAME_STATE.GAME_GO, eLOADER.Wood), (State, Load.mLoadedObj));
    }

    [Fact]
    public void YesAtThePumpWithFewerThanFiveHundredCoinsDoesNothing()
    {
        // 499 is one coin short of the 500 a refill costs.
        Play(2, 499);
        Run("drive 1 0", "wait 1", "drive 0 0", "enter Tractor PetrolPump", "tap Yes");
        // Yes changes nothing: the coins, the open pop-up and the refuel count all stay, and the
        // tank stays below 100 after the drive.
        Assert.Equal((499, eGAME_STATE.REFILL_POPUP, 0), (Coins, State, PlayerPrefs.GetInt("Achie_FuelCount")));
        Assert.True(Car("Tractor").mf_PetrolAvaliablePercentage < 100f);
    }

    [Theory]
    [InlineData(1000, "BuyHen BuyHen", 1000, eLOADER.None, 0, 0)]
    [InlineData(1000, "BuyHen BuyCow", 0, eLOADER.Cow, 0, 2)]
    [InlineData(1000, "BuyCow BuyHen", 800, eLOADER.Hen, 10, 0)]
    [InlineData(1000, "BuyHen Cancel", 1000, eLOADER.None, 0, 0)]
    [InlineData(1000, "BuyCow", 0, eLOADER.Cow, 0, 2)]
    [InlineData(999, "BuyCow", 999, eLOADER.None, 0, 0)]
    public void BuyingAgainUndoesTheOtherAnimalSwapsAndCancelRefunds(int coins, string taps, int left, eLOADER load, int hens, int cows)
    {
        // Ten hens cost 200 and two cows cost 1000, so 999 cannot buy the cows.
        Play(2, coins);
        ToTruck();
        Run("enter Truck AnimalPoint");
        // The taps run in order. A second BuyHen undoes the first and refunds it. BuyCow after
        // BuyHen refunds 200 and pays 1000 (1000 to 0), BuyHen after BuyCow refunds 1000 and pays
        // 200 (800), and Cancel refunds.
        Run(taps.Split(' ').Select(t => "tap " + t).ToArray());
        Assert.Equal((left, load), (Coins, Load.mLoadedObj));
        // The saved purchase counts keep only the animal still loaded.
        Assert.Equal((hens, cows), (PlayerPrefs.GetInt("Achie_PurchasedHenCount"), PlayerPrefs.GetInt("Achie_PurchasedCowCount")));
        // The Tick is on exactly when an animal is loaded.
        Assert.Equal(load != eLOADER.None, Find("Tick").GetComponent<GUITexture>().enabled);
    }

    [Theory]
    [InlineData(1, 3, 1)]
    [InlineData(100, 21, 20)]
    public void LogsLoadWhileTheStockAndTheTwentyBunchesLastAndCloseHandsThemBack(int stock, int adds, int loaded)
    {
        Play(2);
        ToTruck();
        // The stock is set before the wood point opens.
        Game.mi_AvailableWood = stock;
        Run("enter Truck WoodPoint");
        // Loading stops at whichever runs out first. A stock of 1 takes 1 of 3 taps; a stock of
        // 100 stops at the 20 bunches after 21 taps, leaving 80.
        Run(Enumerable.Repeat("tap AddWood", adds).ToArray());
        Assert.Equal((loaded, stock - loaded), (Load.mi_LoadedObjectCount, Game.mi_AvailableWood));
        // Close puts every loaded log back into the stock, and the sold-log count stays 0.
        Run("tap Close");
        Assert.Equal((0, stock, 0), (Load.mi_LoadedObjectCount, Game.mi_AvailableWood, PlayerPrefs.GetInt("Achie_SellWoodCount")));
    }

    [Theory]
    [InlineData("Exit", "LoadingScene", eGAME_STATE.FREEROAM_EXIT)]
    [InlineData("PlayOn", "GamePlay", eGAME_STATE.GAME_GO)]
    public void AfterTwoMinutesOfFreeRoamTheExitPopUpLeavesOrPlaysOn(string button, string scene, eGAME_STATE state)
    {
        FreeRoam();
        // Play already waited 0.5 s before its first tap; had that half second counted, 119.9 s
        // would be past two minutes. The pop-up opens between 119.9 and 120.1 s.
        Run("wait 119.9");
        Assert.Equal(eGAME_STATE.GAME_GO, State);
        Run("wait 0.2");
        Assert.Equal(eGAME_STATE.FREEROAM_EXIT, State);
        // Exit leaves for the loading scene and keeps the exit state; PlayOn stays in GamePlay and
        // resumes play.
        Run("tap " + button, "wait 1");
        Assert.Equal((scene, state), (Application.loadedLevelName, State));
    }

    [Fact]
    public void TheShopShowsTheCoinPacksAndTheMapAndTheTaskOpenAndClose()
    {
        Play(2);
        // The shop shows the third pack's coins and price as GlobalVariables holds them.
        Run("tap ShopButton");
        Assert.Equal(eGAME_STATE.SHOW_SHOP, State);
        Assert.Equal((GlobalVariables.iBuy3Cost.ToString(), GlobalVariables._sBuy3String),
            (Find("ShopCoins3").GetComponent<TextMesh>().text, Find("ShopPrice3").GetComponent<TextMesh>().text));
        Run("tap Close", "wait 1.5", "tap Maps");
        Assert.Equal((eGAME_STATE.SHOW_MAPS, GlobalVariables.iVisibleLayer), (State, Find("MapsUI").layer));
        // TaskButton moves the task pop-up between the origin and (0, 0.4, 0), and play goes on
        // while it is open.
        Run("tap Close", "tap TaskButton", "wait 0.5");
        Assert.Equal((eGAME_STATE.GAME_GO, Vector3.zero), (State, Find("TaskPopUp").transform.position));
        Run("tap TaskButton", "wait 0.5");
        Assert.Equal(new Vector3(0, 0.4f, 0), Find("TaskPopUp").transform.position);
    }

    // ---- Level results ----

    [Theory]
    [InlineData(3, 3, false, true, "rate the game")]
    [InlineData(4, 4, false, true, null)]
    [InlineData(4, 4, true, true, "unlock all levels")]
    [InlineData(4, 10, true, true, null)]
    [InlineData(10, 10, true, false, null)]
    public void LevelCompleteOffersTheRatePromptOrTheUnlockOfferByLevel(int level, int unlocked, bool declined, bool next, string dialog)
    {
        // CallRateAfterExit is 1 in the declined rows. Level 3 asks for a rating. Level 4 offers
        // to unlock all levels only when declined and fewer than 10 levels are unlocked. Level 10
        // shows neither.
        PlayerPrefs.SetInt("CallRateAfterExit", declined ? 1 : 0);
        PlayerPrefs.SetInt(GlobalVariables.sTotalUnlockedLevels, unlocked);
        Play(level);
        // The completion is called straight on the manager instead of meeting the level's goal.
        Game.OnLevelCompleted();
        Run("wait 1.1");
        // The level goes up by one but not past 10, and at 10 NextLevel is hidden.
        Assert.Equal((next, Math.Min(level + 1, 10)), (Find("NextLevel").GetComponent<GUITexture>().enabled, GlobalVariables.iCurrentLevel));
        if (dialog == null)
            Assert.DoesNotContain("Native dialog shown", Log);
        else
            Assert.Contains("Native dialog shown: " + dialog, Log);
    }

    [Theory]
    [InlineData(2, true, "LevelCompletePopUp")]
    [InlineData(10, true, "LevelCompletePopUp")]
    [InlineData(2, false, "LevelFailedPopUp")]
    public void BackOnEitherResultOpensTheExitPopUpAndRetryReplaysTheLevel(int level, bool complete, string screen)
    {
        Play(level);
        // A completed level is reached through OnLevelCompleted, and a failed one through Back and
        // then Exit in the in-game exit pop-up.
        if (complete)
            Game.OnLevelCompleted();
        else
            Run("tap UnityBackButton", "tap Exit");
        var result = State;
        // Back on the result screen opens the exit pop-up and hides that screen; PlayOn restores
        // both.
        Run("tap UnityBackButton");
        Assert.Equal((eGAME_STATE.SHOW_EXIT_POPUP, GlobalVariables.iInvisibleLayer), (State, Find(screen).layer));
        Run("tap PlayOn");
        Assert.Equal((result, GlobalVariables.iVisibleLayer), (State, Find(screen).layer));
        // Retry reloads through vehicle selection, with iCurrentLevel back at the played level
        // even after a completion has raised it.
        Run("tap Retry", "wait 1");
        Assert.Equal(("LoadingScene", "VehicleSelectionPage", level), (Application.loadedLevelName, GlobalVariables.sSceneToBeLoaded, GlobalVariables.iCurrentLevel));
    }

    // ---- Level goals and the timer ----

    [Theory]
    [InlineData(4, 9, 0, 0, 0, false)]
    [InlineData(4, 10, 0, 0, 0, true)]
    [InlineData(5, 0, 0, 10, 0, false)]
    [InlineData(5, 0, 10, 0, 0, true)]
    [InlineData(7, 0, 0, 0, 999, false)]
    [InlineData(7, 0, 0, 0, 1000, true)]
    [InlineData(8, 50, 40, 0, 0, false)]
    [InlineData(8, 50, 50, 0, 0, true)]
    [InlineData(9, 0, 0, 0, 1499, false)]
    [InlineData(9, 0, 0, 0, 1500, true)]
    [InlineData(10, 0, 0, 0, 2999, false)]
    [InlineData(10, 0, 0, 0, 3000, true)]
    public void EachLevelsGoalCompletesItOnceAndNotBefore(int level, int wood, int hens, int cows, int coins, bool done)
    {
        // The level starts with no coins, and the Update calls below feed the goal counters
        // directly.
        Play(level, 0);
        var goals = LevelsManager.Instance;
        goals.UpdateWood(wood);
        goals.UpdateHen(hens);
        goals.UpdateCow(cows);
        goals.UpdateCoin(coins);
        // Level 4 needs 10 logs; level 5 needs 10 hens (10 cows do not count); level 7 needs 1000
        // coins; level 8 needs 50 logs and 50 hens; level 9 needs 1500 coins and level 10 needs
        // 3000.
        Assert.Equal(done, State == eGAME_STATE.LEVEL_COMPLETE);
        // Every counter is then pushed past its goal. The saved coins still end at 1000 whatever
        // UpdateCoin reported, so the completion pays once.
        goals.UpdateWood(100);
        goals.UpdateHen(100);
        goals.UpdateCoin(5000);
        Assert.Equal((eGAME_STATE.LEVEL_COMPLETE, 1000), (State, Coins));
    }

    [Fact]
    public void ADeliveryCountsOnceTowardTheGoalWhateverPopUpsCloseAfterIt()
    {
        // Level 8 wants 50 hens, so ten delivered hens leave the level running.
        Play(8, 1000);
        ToTruck();
        Run("enter Truck AnimalPoint", "tap BuyHen", "tap OK", "wait 5.5", "enter Truck AnimalFarm", "tap Close");
        // Closing four pump pop-ups after the delivery must not count the ten hens again.
        for (int i = 0; i < 4; i++)
            Run("wait 5.5", "enter Truck PetrolPump", "tap No");
        Run("wait 1.5");
        Assert.Equal(10, Get<int>(LevelsManager.Instance, "mi_HensDelivered"));
    }

    [Theory]
    [InlineData("Corn", true)]
    [InlineData("Wheat", false)]
    public void LevelSixCompletesWhenTheLandIsSeededWithCorn(string seed, bool done)
    {
        Play(6);
        // Both seeds leave the land seeded; only corn meets level six's goal.
        PlowAndSeed(seed);
        Assert.Equal(eLandState.LAND_SEEDED, Find("Land").GetComponent<LandPlowingManager>().mTotalLandState);
        Assert.Equal(done, State == eGAME_STATE.LEVEL_COMPLETE);
    }

    [Fact]
    public void LevelOneIsNotCompletedByAttachingTheSeeder()
    {
        Play(1);
        // The seeder and its corn choice do not meet level one's goal, which is joining the
        // plower.
        Run("enter Tractor Seeder/JointTrigger", "tap Corn", "wait 1.5");
        Assert.Equal((eGAME_STATE.GAME_GO, 1), (State, GlobalVariables.iCurrentLevel));
    }

    [Fact]
    public void AtTimeZeroPlayStopsForTheVideoOfferWhichGivesFifteenSecondsOrFailsTheLevel()
    {
        Play(2);
        // Play returns 0.5 s after the scene loads. After 299 s more the offer is not up; 1.1 s
        // later it is, with the game UI hidden and the steering wheel off.
        Run("wait 299");
        Assert.False(Game.VideoCanvas.activeSelf);
        Run("wait 1.1");
        Assert.True(Game.VideoCanvas.activeSelf);
        Assert.Equal((GlobalVariables.iInvisibleLayer, false), (Find("GameplayUI").layer, Game.SteeringWheel.activeSelf));
        // Driving while the offer is up leaves the tractor at its start and the state at PopUp.
        Run("drive 1 0", "wait 0.5");
        Assert.Equal((eGAME_STATE.PopUp, new Vector3(0, 0, 50)), (State, Find("Tractor").transform.position));
        // VideoAdd15Sec resumes play for 15 s: at 14.8 s play goes on, by 15.2 s the offer is
        // back, and VideoCancel then fails the level.
        Run("drive 0 0", "send GamePlayManager VideoAdd15Sec", "wait 14.8");
        Assert.Equal((false, GlobalVariables.iVisibleLayer, eGAME_STATE.GAME_GO), (Game.VideoCanvas.activeSelf, Find("GameplayUI").layer, State));
        Run("wait 0.4");
        Assert.True(Game.VideoCanvas.activeSelf);
        Run("send GamePlayManager VideoCancel");
        Assert.Equal(eGAME_STATE.LEVEL_FAIL, State);
    }
}
