/*
 * Checks one achievement per call against values saved in PlayerPrefs and, when its condition
 * holds, reports it through AdsManager.mee.UnlockAchivement with the matching GSConfig id. Callers
 * reach it through the static Instance set in Awake and pass an eACHIEVEMENT_TAGS value; the
 * switch runs a single case, so only that tag's condition is examined. Every case first requires
 * the achievement's own PlayerPrefs int to read 0, then tests level counts, vehicle unlock strings
 * or purchase and sale counters stored under keys this class names. No PlayerPrefs value is
 * written here.
 */
using UnityEngine;

public class AchievementsHandler : MonoBehaviour
{
    /// <summary>
    /// Holds whichever instance ran Awake last, and stays null until one has, so calls through it
    /// before any Awake would fail.
    /// </summary>
    public static AchievementsHandler Instance;
    public int mi_TotalAchievements;


    int completedAchievement;
    /// <summary>
    /// PlayerPrefs int keys that gate each achievement: a case goes on only while its key reads 0,
    /// which is also what GetInt returns for a key that was never saved.
    /// </summary>
    string Achievement1 = "Complete1stLevel";
    string Achievement2 = "Unlock5Levels";
    string Achievement3 = "Unlock10Levels";
    string Achievement4 = "UnlockVehicles";
    string Achievement5 = "UnlockPlower";
    string Achievement6 = "unlockSeeder";
    string Achievement7 = "unlockTrailer";
    string Achievement8 = "unlockwheatharvester";
    string Achievement9 = "unlockcornharvester";
    string Achievement10 = "buycows";
    string Achievement11 = "buyhen";
    string Achievement12 = "sellwood";
    string Achievement13 = "sellcorn";
    string Achievement14 = "sellwheat";
    string Achievement15 = "fuelit";
    /// <summary>
    /// Public PlayerPrefs key names for the counters read by the Buy_Cows, Buy_Hens, Sell_Wood and
    /// fuel cases.
    /// </summary>
    public string purchasedCowCount = "Achie_PurchasedCowCount";
    public string purchasedHenCount = "Achie_PurchasedHenCount";
    public string SellWoodCount = "Achie_SellWoodCount";
    public string FuelCount = "Achie_FuelCount";


    void Awake()
    {
        Instance = this;
    }




    /// <summary>
    /// A tag with no case does nothing. A call made after a condition already holds reports the
    /// same achievement again, unless its gate key has become nonzero.
    /// </summary>
    public void CheckForAchievements(eACHIEVEMENT_TAGS achievementNo)
    {
        switch (achievementNo)
        {
            case eACHIEVEMENT_TAGS.Com_1st_Levels:
                // This case has no condition beyond the gate key, so the call itself is the
                // trigger.
                if (PlayerPrefs.GetInt(Achievement1) == 0)
                {
                    AdsManager.mee.UnlockAchivement(GSConfig.ACH_1);
                    Debug.Log("Achievement 1 completed");
                }
                break;
           
            case eACHIEVEMENT_TAGS.Unlock_5Levels:

                if (PlayerPrefs.GetInt(Achievement2) == 0)
                {
                    // Example: a saved total of 4 leaves the achievement locked, while 5 or more
                    // unlocks it. A missing key reads 0.
                    int unlockedLevelCount = PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels);
                    if (unlockedLevelCount >= 5)
                    {
                        AdsManager.mee.UnlockAchivement(GSConfig.ACH_2);
                        Debug.Log("Achievement 2 completed");
                    }

                }
                break;
            case eACHIEVEMENT_TAGS.Unlock_AllLevels:

                if (PlayerPrefs.GetInt(Achievement3) == 0)
                {
                    int unlockedLevelCount = PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels);
                    // The threshold is GlobalVariables.iTotalLevels rather than a fixed count, so
                    // it moves with that value.
                    if (unlockedLevelCount >= GlobalVariables.iTotalLevels)
                    {
                        AdsManager.mee.UnlockAchivement(GSConfig.ACH_3);
                        Debug.Log("Achievement 3 completed");
                    }

                }
                break;
            case eACHIEVEMENT_TAGS.Unlock_Vehicles:
                // The HasKey checks keep this case idle until both strings have been saved at
                // least once.
                if (PlayerPrefs.GetInt(Achievement4) == 0 && PlayerPrefs.HasKey("EnabledMiniTruckString") && PlayerPrefs.HasKey("EnabledTractorsString"))
                {

                    string enabledTractorString = PlayerPrefs.GetString("EnabledTractorsString");
                    string enabledMiniTruckString = PlayerPrefs.GetString("EnabledMiniTruckString");

                    // Only an exact match passes: "110", "1111" or an empty string all leave the
                    // achievement locked.
                    if (enabledTractorString == "111" && enabledMiniTruckString == "11")
                    {
                        AdsManager.mee.UnlockAchivement(GSConfig.ACH_4);
                        Debug.Log("Achievement 4 completed");
                    }
                }
                break;
            case eACHIEVEMENT_TAGS.Unlock_Plowers:
                if (PlayerPrefs.GetInt(Achievement5) == 0 && PlayerPrefs.HasKey("EnabledPlowersString"))
                {

                    string enabledPlowersString = PlayerPrefs.GetString("EnabledPlowersString");


                    // The remaining vehicle cases follow the same rule: the key must exist and its
                    // string must equal "111" exactly.
                    if (enabledPlowersString == "111")
                    {
                        AdsManager.mee.UnlockAchivement(GSConfig.ACH_5);
                        Debug.Log("Achievement 5 completed");
                    }
                }
                break;
            case eACHIEVEMENT_TAGS.Unlock_Seeders:
                if (PlayerPrefs.GetInt(Achievement6) == 0 && PlayerPrefs.HasKey("EnabledSeedersString"))
                {

                    string enabledSeedersString = PlayerPrefs.GetString("EnabledSeedersString");


                    if (enabledSeedersString == "111")
                    {
                        AdsManager.mee.UnlockAchivement(GSConfig.ACH_6);
                        Debug.Log("Achievement 6 completed");
                    }
                }
                break;
            case eACHIEVEMENT_TAGS.Unlock_Trailers:
                if (PlayerPrefs.GetInt(Achievement7) == 0 && PlayerPrefs.HasKey("EnabledTrailorString"))
                {

                    string enabledTrailorString = PlayerPrefs.GetString("EnabledTrailorString");


                    if (enabledTrailorString == "111")
                    {
                        AdsManager.mee.UnlockAchivement(GSConfig.ACH_7);
                        Debug.Log("Achievement 7 completed");
                    }
                }
                break;
            case eACHIEVEMENT_TAGS.Unlock_WheatHarvesters:
                if (PlayerPrefs.GetInt(Achievement8) == 0 && PlayerPrefs.HasKey("EnabledWheatHarvesterString"))
                {

                    string enabledWheatHarvesterString = PlayerPrefs.GetString("EnabledWheatHarvesterString");


                    if (enabledWheatHarvesterString == "111")
                    {
                        AdsManager.mee.UnlockAchivement(GSConfig.ACH_8);
                        Debug.Log("Achievement 8 completed");
                    }
                }
                break;
            case eACHIEVEMENT_TAGS.Unlock_CornHarvesters:
                if (PlayerPrefs.GetInt(Achievement9) == 0 && PlayerPrefs.HasKey("EnabledCornHarvesterString"))
                {

                    string enabledCornHarvesterString = PlayerPrefs.GetString("EnabledCornHarvesterString");


                    if (enabledCornHarvesterString == "111")
                    {
                        AdsManager.mee.UnlockAchivement(GSConfig.ACH_9);
                        Debug.Log("Achievement 9 completed");
                    }
                }
                break;

            case eACHIEVEMENT_TAGS.Buy_Cows:
                {

                    if (PlayerPrefs.GetInt(Achievement10) == 0)
                    {
                        // The cow count must reach 10, so 9 does nothing and 10 unlocks.
                        int cowCount = PlayerPrefs.GetInt(purchasedCowCount);
                        if (cowCount >= 10)
                        {
                            AdsManager.mee.UnlockAchivement(GSConfig.ACH_10);
                            Debug.Log("Achievement 10 unlocked");
                        }
                    }
                }
                break;
            case eACHIEVEMENT_TAGS.Buy_Hens:
                {

                    if (PlayerPrefs.GetInt(Achievement11) == 0)
                    {
                        int henCount = PlayerPrefs.GetInt(purchasedHenCount);
                        // The threshold here is 30 purchased hens.
                        if (henCount >= 30)
                        {
                            AdsManager.mee.UnlockAchivement(GSConfig.ACH_11);
                            Debug.Log("Achievement 11 unlocked");
                        }
                    }
                }
                break;
            case eACHIEVEMENT_TAGS.Sell_Wood:
                {

                    if (PlayerPrefs.GetInt(Achievement12) == 0)
                    {
                        int sellWoodCount = PlayerPrefs.GetInt(SellWoodCount);
                        // The threshold here is 50 wood sales.
                        if (sellWoodCount >= 50)
                        {
                            AdsManager.mee.UnlockAchivement(GSConfig.ACH_12);
                            Debug.Log("Achievement 12 unlocked");
                        }
                    }
                }
                break;
            case eACHIEVEMENT_TAGS.Sell_Corn:
                {

                    if (PlayerPrefs.GetInt(Achievement13) == 0)
                    {

                        // No counter is read, so any call made while the gate key reads 0 unlocks;
                        // the wheat case below works the same way.
                        AdsManager.mee.UnlockAchivement(GSConfig.ACH_13);
                        Debug.Log("Achievement 13 unlocked");

                    }
                }
                break;
            case eACHIEVEMENT_TAGS.Sell_Wheat:
                {

                    if (PlayerPrefs.GetInt(Achievement14) == 0)
                    {

                        AdsManager.mee.UnlockAchivement(GSConfig.ACH_14);
                        Debug.Log("Achievement 14 unlocked");

                    }
                }
                break;
            case eACHIEVEMENT_TAGS.fuel:
                {

                    if (PlayerPrefs.GetInt(Achievement15) == 0)
                    {
                        // The threshold here is 5, read from the FuelCount key.
                        int FuelCounts = PlayerPrefs.GetInt(FuelCount);
                        if (FuelCounts >= 5)
                        {
                            AdsManager.mee.UnlockAchivement(GSConfig.ACH_15);
                            Debug.Log("Achievement 15 unlocked");
                        }
                    }
                }
                break;
        }

    }
}
