using UnityEngine;
using UnityEngine.SocialPlatforms;

//Global Variables
public static class GlobalVariables
{

    #region StringValues
    /// <summary>
    /// Except sSceneToBeLoaded, these strings are key names, not stored values; renaming one stops
    /// reads under the old name. Static fields here keep their values across scene loads.
    /// </summary>
    public static  string sSound = "SoundEnableCheck";
    public static   string sSceneToBeLoaded		  =	"MenuScene";
	public static	string sCoinsAvaliable		  =	"TotalCoinsAvaliableInGame";
	public static	string sRemoveAdsPurchased	  =	"RemoveAdsInappFinished";
	public static	string sUnlockAllLevels		  =	"RemoveLocksForLevels";
	public static	string sUnlockAllVehicles	  =	"UnlockAllVehicles";
	public static	string sTotalUnlockedLevels    = "LevelsEnabledInGame";
    public static bool mb_IsGPGSSignedIn;
    #endregion
    
    #region IntValues
    public static int iTotalLevels                = 10;
	/// <summary>
	/// Starts at 1, not 0.
	/// </summary>
	public static int iCurrentLevel			      = 1;
    #endregion

    #region Cost and Rewards

    public static int iCoinsRequiredForPetrol = 500;
    public static int iCoinRequiredForBuyingCow = 1000;
    public static int iCoinRequiredForBuyingHen = 200;
    public static int iCoinRequiredForWood = 100;
    public static int iCoinRequiredForSellingWood = 120;
    /// <summary>
    /// Each reward is 75% of the matching price: 150 of 200 for a hen, 750 of 1000 for a cow.
    /// </summary>
    public static int iRewardForHen = 150;
    public static int iRewardForCow = 750;
    public static int iWoodSellingCost = 15;
    #endregion

    #region BoolValues
    /// <summary>
    /// Key names for flags, though grouped as bool values.
    /// </summary>
    public static string sIsInstruction = "showInstruction";
    public static string sShowButtonIns = "ShowButtonIns";
    #endregion

    #region VehicleConfigurationValues

    public static eVEHICLECONTROLS mVehicleControls;
    public static eGAME_STATE mGameState;
    /// <summary>
    /// Unlike the other enum fields, which start at their first member (GamePlay, Buttons,
    /// FreeMode, None), this one is set explicitly and does not start at Menu.
    /// </summary>
    public static eCURRENTSCENE mGameScene = eCURRENTSCENE.GamePlay;
    public static eGAMEPLAY_MODE mGameMode;
    public static eTOOLTYPE mToolType;
    public static eVEHICLETYPES mVehicleType;
    public static eHARVESTER mHarverterType;
    public static eTRACTOR mTractor;
    public static eTRUCK mTruck;

    //Visible and Invisible Layers     
    public static int iVisibleLayer;
    /// <summary>
    /// Unity layer index, so it must stay within 0 to 31; iVisibleLayer starts at 0.
    /// </summary>
    public static int iInvisibleLayer = 29;

    public static int iAvailableCow;
    public static int iAvaliableHen;
    public static int iInstructionCount;
    public static bool mbIsToolActivityStarted;

    //TouchPermission
    public static bool mb_TouchEnabled = true;

    public static int iTractorID = 0;
    public static int iTruckID = 0;
    public static int iPlowerID = 0;
    public static int iSeederID = 0;
    public static int iTrailorID = 0;
    public static int iWheatHarID = 0;
    public static int iCornHarID = 0;
    #endregion

    #region IAP
    public static int iBuy1Cost                   = 5000;
    public static int iBuy2Cost                   = 11000;
    public static int iBuy3Cost                   = 17000;
    public static int iBuy4Cost                   = 30000;
    public static int iBuy5Cost                   = 65000;

    public static string _sBuy1String                = "Rs 100";
    public static string _sBuy2String                = "Rs 250";
    public static string _sBuy3String                = "Rs 350";
    public static string _sBuy4String                = "Rs 5000";
    public static string _sBuy5String                = "Rs 6500";
    public static string _sNoAdsString               = "$ 0.99";
    public static string _sAllVehiclesString         = "$ 1.99";
    public static string _sAllLevelsAndVehiclesString= "$ 4.99";
    #endregion
}


/// <summary>
/// Members take implicit values from 0 in declaration order, so inserting or reordering members
/// here or in the other enums shifts every later value.
/// </summary>
public enum eGAME_STATE
{
    GamePlay,
    InitialDelay,
    AttachingTool,
    RemovingTool,
    ChangeInVehicle,
    Pause,
    LevelComplete,
    LevelFailed,
    GameComplete,
    Unloading,
    PetrolRefill,
    PopUp,
    Instructions,
    AnimalPurchase,
    AnimalProductSelling,
    AnimalPurchaseFinished,
    WoodLoading,
    WoodSelling,
    ShopPage,
    SeederSelect,
    Map,
    ExitPopUp,
    RatePopUp
}
public enum eCURRENTSCENE
{
    Menu,
    GamePlay,
    VehicleSelection,
    Level
}

public enum eVEHICLETYPES
{
    None,
    Tractor,
    HarvestCombiner,
    Truck,
}


public enum eTOOLTYPE
{
    None,
    Plow,
    Seeding,
    Harvest_Wheat,
    Harvest_Corn,
    TractorTrailor_1,
    TractorTrailor_2,
    TractorTrailor_3,
    Truck_1,
}

public enum eVEHICLECONTROLS
{
    Buttons,
    Steering,
    Tilt
}

public enum eTRACTOR
{
    Tractor_1 ,
    Tractor_2
}

public enum eHARVESTER
{
    Harvester_1 ,
    Harvester_2
    
}

public enum eTRUCK
{
    Truck_1 ,Truck_2
}

public enum eGAMEPLAY_MODE
{
    FreeMode,
    Levels
}

public enum eLandState
{
    Normal,
    Plowed,
    Seeded,
    Harvested
}
public enum eCrop
{
    None,
    Corn,
    Wheat
}
