/*
 * Holds the game's shared state as public static fields on one static class, followed by the enums
 * that type several of those fields. Fields fall into groups: fixed name strings, level counters,
 * coin costs and rewards, vehicle and game-state selections, layer numbers, counters and flags,
 * equipment IDs, and store prices with their display text. None of the fields is const or
 * readonly, so any caller can overwrite any of them. A value written anywhere is seen everywhere
 * for the rest of the process. The class has no methods, so its fields hold only their initializer
 * values until something assigns them.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

//Global Variables
public static class GlobalVariables
{

    #region StringValues
    /// <summary>
    /// These name strings are ordinary static fields and can be reassigned at runtime, so code that
    /// looks up a value by one of these names depends on it staying unchanged.
    /// </summary>
    public static  string sSound = "SoundEnableCheck";
    public static   string sSceneToBeLoaded		  =	"MenuScene";
	public static	string sCoinsAvaliable		  =	"TotalCoinsAvaliableInGame";
	public static	string sRemoveAdsPurchased	  =	"RemoveAdsInappFinished";
	public static	string sUnlockAllLevels		  =	"RemoveLocksForLevels";
	public static	string sUnlockAllVehicles	  =	"UnlockAllVehicles";
	public static	string sTotalUnlockedLevels    = "LevelsEnabledInGame";
    /// <summary>
    /// This bool has no initializer, so it starts false.
    /// </summary>
    public static bool mb_IsGPGSSignedIn;
    public static string _dailyBonusStrin = "DailyBonusDate";
    public static string _dailyBonusDaysCount = "DailyBonusDaysCount";
    public static string _dailyBonusClaimed = "DailyBonusClaimed";
    #endregion
    
    #region IntValues
    /// <summary>
    /// The level counter starts at 1 rather than 0, while the level total is 10.
    /// </summary>
    public static int iTotalLevels                = 10;
	public static int iCurrentLevel			      = 1;
    #endregion

    #region Cost and Rewards

    /// <summary>
    /// These coin amounts are plain ints with no code here tying a cost to its matching reward, so
    /// changing one does not adjust any other.
    /// </summary>
    public static int iCoinsRequiredForPetrol = 500;
    public static int iCoinRequiredForBuyingCow = 1000;
    public static int iCoinRequiredForBuyingHen = 200;
    public static int iCoinRequiredForWood = 100;
    public static int iCoinRequiredForSellingWood = 120;
    public static int iRewardForHen = 150;
    public static int iRewardForCow = 750;
    public static int iWoodSellingCost = 15;
    #endregion

    #region BoolValues
    public static string sIsInstruction = "showInstruction";
    public static string sShowButtonIns = "ShowButtonIns";
    #endregion

    #region VehicleConfigurationValues

    /// <summary>
    /// These enum fields have no initializer, so each starts at the member with value zero, which
    /// is the first member listed in its enum.
    /// </summary>
    public static eVEHICLECONTROLS mVehicleControls;
    public static eGAME_STATE mGameState;
    /// <summary>
    /// Unlike the other enum fields, which start at their first member (GAME_GO, BUTTONS,
    /// FREEROAM, NONE), this one is set explicitly and does not start at MENU.
    /// </summary>
    public static eCURRENTSCENE mGameScene = eCURRENTSCENE.GAME_SCENE;
    public static eGAMEPLAY_MODE mGameMode;
    public static eTOOLTYPE mToolType;
    public static eVEHICLETYPES mVehicleType;
    public static eHARVESTER mHarverterType;
    public static eTRACTOR mTractor;
    public static eTRUCK mTruck;

    //Visible and Invisible Layers     
    public static int iVisibleLayer;
    /// <summary>
    /// Unity layer numbers range from 0 to 31. This one is 29, and the visible-layer field above
    /// has no initializer, so it starts at 0.
    /// </summary>
    public static int iInvisibleLayer = 29;

    /// <summary>
    /// These counters and flags start at 0 or false until assigned.
    /// </summary>
    public static int iAvailableCow;
    public static int iAvaliableHen;
    public static int iInstructionCount;
    public static bool mbIsToolActivityStarted;
    public static bool isDailyBonusAvaliable;
    public static bool mb_IsIntroScene;

    //TouchPermission
    public static bool mb_TouchEnabled = true;

    /// <summary>
    /// Each equipment ID starts at 0.
    /// </summary>
    public static int iTractorID = 0;
    public static int iTruckID = 0;
    public static int iPlowerID = 0;
    public static int iSeederID = 0;
    public static int iTrailorID = 0;
    public static int iWheatHarID = 0;
    public static int iCornHarID = 0;
    #endregion

    #region IAP
    /// <summary>
    /// The costs rise from 5000 to 65000, and the display strings below are separate fields, so
    /// updating a cost does not update its shown price.
    /// </summary>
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
/// Members take implicit values from 0 upward in listed order, so inserting or reordering members
/// shifts the integer value of every later member, including GAME_GO at 0.
/// </summary>
public enum eGAME_STATE
{
    GAME_GO,
    InitialDelay,
    AttachingTool,
    RemovingTool,
    ChangeInVehicle,
    GAME_PAUSE,
    LEVEL_COMPLETE,
    LEVEL_FAIL,
    GameComplete,
    UnloadingProcess,
    REFILL_POPUP,
    PopUp,
    GAME_INSTRUCTION,
    SHOW_ANIMAL_PURCHASE,
    AnimalProductSelling,
    SHOW_ANIMAL_PURCHASE_FINISHED,
    SHOW_WOOD_LOADING_AREA,
    SHOW_SELLING_POINT,
    SHOW_SHOP,
    WHEAT_CORN_POPUP,
    SHOW_MAPS,
    SHOW_EXIT_POPUP,
    SHOW_RATE,
    SHOW_ANIMAL_PURCHASE_CLICK,
    INGAME_EXIT,
    FREEROAM_EXIT
}
public enum eCURRENTSCENE
{
    MENU,
    GAME_SCENE,
    LOAD_SHOP,
    Level
}

public enum eVEHICLETYPES
{
    /// <summary>
    /// None is value 0 here, so an unassigned field of this type reads as None.
    /// </summary>
    None,
    TRACTOR_WITH_TRAILOR,
    HARVESTER_COMBINER,
    MINI_TRUCK,
}


public enum eTOOLTYPE
{
    NONE,
    PLOWER,
    SEEDER_WHEAT,
    WHEAT_HARVESTER,
    CORN_HARVESTER,
    TROLLY,
    TIPPINGTRAILER,
    HARVESTERCHUTE,
    Truck_1,
    GESTIMPAL_PLOWER,
    SEEDER_CORN,
}

public enum eVEHICLECONTROLS
{
    BUTTONS,
    STEERING,
    TILT
}

public enum eTRACTOR
{
    TRACTOR_ONE ,
    Tractor_2
}

public enum eHARVESTER
{
    WHEAT_HARVESTER ,
    Harvester_2
    
}

public enum eTRUCK
{
    TRUCK_ONE ,Truck_2
}

public enum eGAMEPLAY_MODE
{
    FREEROAM,
    FREESTYLE
}

/// <summary>
/// The land states run from 0 to 3 in this order.
/// </summary>
public enum eLandState
{
    LAND_NORMAL,
    LAND_PLOWED,
    LAND_SEEDED,
    LAND_GROWN
}
public enum eCrop
{
    None,
    Corn,
    Wheat
}

/// <summary>
/// None is value 0, as in the crop enum above.
/// </summary>
public enum eLOADER
{
    None,
    Hen,
    Cow,
    Wood
}

public enum eACHIEVEMENT_TAGS
{
    Com_1st_Levels,
    Unlock_5Levels,
    Unlock_AllLevels,
    Unlock_Vehicles,
    Unlock_Plowers,
    Unlock_Seeders,
    Unlock_Trailers,
    Unlock_WheatHarvesters,
    Unlock_CornHarvesters,
    Buy_Cows,
    Buy_Hens,
    Sell_Wood,
    Sell_Corn,
    Sell_Wheat,
    fuel
}

/// <summary>
/// Unlike the other enums that have a None member, None here is listed last and has value 9, so a
/// default value of this type is Menu.
/// </summary>
public enum ePAGESELECTED
{
    Menu,
    Mode,
    Level,
    Settings,
    Store,
    Shop,
    Exit,
    Rate,
    DailyBonus,
    None
}
