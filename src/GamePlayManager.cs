/*
 * Runs one gameplay scene. Awake spawns the chosen vehicles and tools at their spawn points, and
 * Start then looks them up by name and selects the tractor. Update turns each finished touch into
 * a raycast from the main camera, and OnButtonClick dispatches on the hit collider's name and on
 * the shared GlobalVariables.mGameState. Every pop-up follows one pattern: opening sets a state,
 * hides the gameplay UI and moves the pop-up onto the visible layer. Closing sets GAME_GO,
 * restores play, runs the reverse animation and lets WaitBeforeStarting hide the pop-up after a
 * delay. Coins live in PlayerPrefs and go through ChangeCoinCount, while instructions, hand hints,
 * fuel lights, engine sound and level results all read and write the same global state.
 */
using UnityEngine;
using System.Collections;
public class GamePlayManager : MonoBehaviour
{
	/// <summary>
	/// Assigned in both Awake and Start. Other classes reach this manager through it, and
	/// ShowInstruction also calls through it for tag 10.
	/// </summary>
	public static GamePlayManager Instance;
	[HideInInspector]
	public HandInsEnum _mHandInsEnum = HandInsEnum.NoIns;
	public GameObject VideoCanvas;
	/// <summary>
	/// Activated on level completion in every scene except IntroScene; VideoCanvas is closed by
	/// VideoCancel and VideoAdd15Sec.
	/// </summary>
	public GameObject LCVideoCanvas; 
	#region UI Data
	[SerializeField]
	private GameObject g_CoinsText = null;
	[SerializeField]
	private GameObject g_BreakJointButton = null;
	[SerializeField]
	private GameObject g_StartToolActivityButton = null, g_StartToolActivityLight = null;
	
	[HideInInspector]
	public GameObject g_CurrentlySelectedObj = null;
	/// <summary>
	/// Hidden while first-time hints run, while the map is open and on result screens; shown again
	/// once the hint sequence is done.
	/// </summary>
	[SerializeField]
	private GameObject g_CoinShopUI;
	#endregion
	#region Controls UI
	/// <summary>
	/// Three control roots, of which OnInputChangeVehicleController leaves exactly one active.
	/// </summary>
	[Space(20)]
	[SerializeField]
	private GameObject g_VehicleInputHandler_Button = null;
	[SerializeField]
	private GameObject g_VehicleInputHandler_Steering = null;
	[SerializeField]
	private GameObject g_VehicleInputHandler_Tilt = null;
	#endregion
	#region VehicleGearBoxVariable
	[SerializeField]
	private GameObject g_VehicleGearBox = null;
	[SerializeField]
	private GameObject g_GearBoxLight = null;
	[SerializeField]
	private GameObject g_PetrolLightParent = null;
	/// <summary>
	/// Filled in SetDataOnGameStart from the children of g_PetrolLightParent, in the order
	/// GetComponentsInChildren returns them; light i is on while i is at most the fuel level in
	/// tenths.
	/// </summary>
	private GUITexture[] _PetrolLights = null;

	#endregion
	#region Vehicles
	/// <summary>
	/// Prefab arrays indexed by the IDs stored in GlobalVariables; an ID outside an array's length
	/// throws in SetSelectedVehiclesForGame.
	/// </summary>
	[Space(20)]
	[SerializeField]
	private GameObject[] Tractors = null;
	[SerializeField]
	private GameObject[] MiniTruck = null;
	[SerializeField]
	private GameObject[] Plower = null;
	[SerializeField]
	private GameObject[] Seeder = null;
	[SerializeField]
	private GameObject[] Trailor = null;
	[SerializeField]
	private GameObject[] WheatHarvester = null;
	[SerializeField]
	private GameObject[] CornHarvester = null;
	/// <summary>
	/// Default spawn points; for some levels SetSelectedVehiclesForGame replaces them with scene
	/// objects found by name.
	/// </summary>
	[SerializeField]
	private Transform t_TractorPos = null;
	[SerializeField]
	private Transform t_MiniTruck = null;
	[SerializeField]
	private Transform t_Trailor = null, t_Plower = null, t_Seeder = null, t_WheatHar = null, t_CornHar = null;
	[SerializeField]
	private Transform t_Combiner = null;
	/// <summary>
	/// Found by name in Start, so the names given in SetSelectedVehiclesForGame and the scene
	/// object Combiner1 must not change.
	/// </summary>
	private GameObject g_Truck, g_Tractor, g_Combiner, g_Trailor;
	/// <summary>
	/// Toggled by OnChangeGearClick, which puts the gear light at _GearPos[0] while this is false
	/// and _GearPos[1] while it is true.
	/// </summary>
	[HideInInspector]
	public bool mb_IsReverse = false;
	[SerializeField]
	private Vector3[] _GearPos;
	[Space(10)]
	[SerializeField]
	private GameObject g_ChangeVehicleButton = null;	
	/// <summary>
	/// Index 0 is shown while the truck is selected, 1 for the tractor and 2 for the combiner.
	/// </summary>
	[SerializeField]
	private Texture2D[] _ChangeVehicleTexture = null;
	#endregion

	[Space(10)]
	[SerializeField]
	private GameObject g_ChangeControlsButton = null;
	/// <summary>
	/// Index 1 is shown for button controls, 2 for steering and 0 for tilt.
	/// </summary>
	[SerializeField]
	private Texture2D[] _ChangeControlsTexture = null;

	#region Tools

	[SerializeField]
	[Space(10)]
	private GUIText _PercentageFinished = null;
	#endregion
	#region AnimalPage

	[SerializeField]
	private GameObject _tickImg;

	/// <summary>
	/// Tick image positions: index 0 marks hens and index 1 marks cows in the purchase pop-up.
	/// </summary>
	[SerializeField]
	private Vector3[] _TickPos;
	#endregion
	#region ShopPage
	[SerializeField]
	private ButtonAnims _pausePage;

	// All Gameplay UI 
	[SerializeField]
	private GameObject gGameplayUI;
	#endregion
	#region Level Complete UI
	[SerializeField]
	private GUIText _LevelCompleteReward = null;
	/// <summary>
	/// Added both to the coin balance and to the lifetime TotalRewardsInGame in OnLevelCompleted.
	/// </summary>
	public int iLevelCompleteReward = 0;
	public GameObject SteeringWheel = null;
	/// <summary>
	/// Carries a LookAtDestination pointer. It is parented to whichever vehicle the current level
	/// guides, and ShowInstruction and Start choose its destination index.
	/// </summary>
	public GameObject gParkingTrigger = null;
	[SerializeField]
	private GameObject _HandTexture = null;
	/// <summary>
	/// Indexed by (int)HandInsEnum, so it needs seven entries: Maps is 6, and NoIns still reads
	/// index 5.
	/// </summary>
	[SerializeField]
	private Vector3[] _HandPos;
	/// <summary>
	/// True while a hand hint other than NoIns is shown; most GAME_GO buttons are blocked
	/// meanwhile.
	/// </summary>
	[HideInInspector]
	public bool isHandInsAvaliable = false;
	[SerializeField]
	private Texture2D _CameraFadeTexture = null;
	/// <summary>
	/// Counts the hand-hint stages. It is 0 until the first hint after the instructions, then 1,
	/// and instruction 10 on level 3 sets it to 5; ChangeVehicleButtonClick clears hints by
	/// matching it.
	/// </summary>
	[HideInInspector]
	public int handInsCount = 0;
	/// <summary>
	/// The fuel level last drawn, so the lights are redrawn only when the level changes. Starting
	/// at 0 means a fuel level of 0 at first leaves the lights as authored.
	/// </summary>
	private int previousEnableDcount = 0;
	/// <summary>
	/// Seconds of GAME_GO play outside freestyle mode since the last free-roam exit pop-up.
	/// </summary>
	private float _ftimerForCheckFreeroam = 0.0f;
	private bool isTaskOpened = false;
	#endregion
	#region Wood
	[HideInInspector]
	public bool isCorn = false;
	#endregion

	[SerializeField]
	private ButtonAnims _RefillPopUp;
	[SerializeField]
	private ButtonAnims _WoodLoadPopUp;
	[SerializeField]
	private ButtonAnims _AnimalPurchasePopUp;
	[SerializeField]
	private ButtonAnims _AnimalsPurchaseFinsihedPopUp;
	[SerializeField]
	private ButtonAnims _SellingPointPopUp;
	/// <summary>
	/// Debounce for OnEnablePopUp: set to 5 on each accepted request and counted down in Update.
	/// </summary>
	private float enablePopUpTimer = 0.0f;
	public eCrop mSelectedSeed = eCrop.None;
	[SerializeField]
	private ButtonAnims _SeederPopUp;
	/// <summary>
	/// Set when the delivery pop-up opens and paid when it closes, so the amount shown is the
	/// amount credited.
	/// </summary>
	private int rewardAmount = 0;
	[SerializeField]
	private GUIText _rewardAmountText = null;
	/// <summary>
	/// Records which animal was delivered, so the delayed goal check after the pop-up closes calls
	/// the hen or the cow update.
	/// </summary>
	private bool isHen = false;
	#region Wood loading Page
	[SerializeField]
	private GameObject _MapsUI;
	[SerializeField]
	private GUIText gAvailableWood, gLoadedWood, gMaxWoodLoaded = null;
	/// <summary>
	/// Wood stock at the wood point. AddWood moves one bunch onto the vehicle and RemoveWood moves
	/// one back; closing the loading pop-up returns the whole load to stock.
	/// </summary>
	public int mi_AvailableWood = 0;
	[SerializeField]
	private GUIText _gSellingCost, _gSellingCount, _gSellingTotalCost = null;
	/// <summary>
	/// totalCoinGained is computed when the selling pop-up opens and paid by OnSellWoodClick;
	/// deliveredCount holds the last delivered amount for the delayed goal checks.
	/// </summary>
	private int totalCoinGained = 0, deliveredCount = 0;
	// The UI shown last, so a pop-up's delayed hide can tell that it was opened again.
	private GameObject _lastEnabledUI;
	#endregion
	[SerializeField]
	private ButtonAnims _UIExitPopUp;
	/// <summary>
	/// The result state that was showing when the exit pop-up opened, restored by CloseExitPopUp.
	/// </summary>
	eGAME_STATE _prevState = eGAME_STATE.GAME_GO;
	[SerializeField]
	private ButtonAnims _ShopPage;
	[SerializeField]
	private GameObject _TaskPopUp = null;
	#region Level Failed
	[SerializeField]
	private ButtonAnims LevelFailed;
	/// <summary>
	/// Seconds of play before the next free-roam exit pop-up: 120, then 180, then 170, then 20000.
	/// </summary>
	private float _fTargetTimerforFreeRoamCheck = 120.0f;
	[SerializeField]
	private ButtonAnims LevelCompleted = null;
	[SerializeField]
	private ButtonAnims InGameExitPopUp = null;
	[SerializeField]
	private ButtonAnims FreeRoamExitPopUp = null;
	[SerializeField]
	private GUITexture _NextLevelBtn = null;
	#endregion
	/// <summary>
	/// Cleared when a scene change starts, so taps during the fade are ignored.
	/// </summary>
	private bool isTouchEnabled = true;
	[SerializeField]
	private ButtonAnims _ratePopUP = null;
	/// <summary>
	/// Tracks whether the idle or the moving clip family is playing, so PlaySoundForVehicle swaps
	/// clips only when the throttle crosses its threshold.
	/// </summary>
	private bool isIdleSound = true;
	#region AudioData
	[SerializeField]
	private AudioClip _TractorIdle = null;
	[SerializeField]
	private AudioClip _TractorMoving = null;
	[SerializeField]
	private AudioClip _carIdle = null;
	[SerializeField]
	private AudioClip _carMoving = null;
		
	[SerializeField]
	private AudioSource _AudSource = null;
	#endregion

	/// <summary>
	/// Hint counter: CheckForShowInstructions raises it before each use, so the first button hint
	/// shown is 101.
	/// </summary>
	private int insVal = 100;


	/// <summary>
	/// The numeric values double as indices into _HandPos.
	/// </summary>
	public enum HandInsEnum
	{
		Accel=0,
		Break,
		Gear,
		ToolAction,
		ChangeVehicle,
		NoIns,
		Maps
	}

	/// <summary>
	/// Sets Instance before spawning, spawns before SetDataOnGameStart resets the globals, and
	/// refreshes the coin text last.
	/// </summary>
	private void Awake()
	{
		// Cleared on every load, so within one scene this key only records that instruction 1 has
		// already been shown in free roam.
		PlayerPrefs.SetInt ("ISFirstTimeIns",0);
		// Forces the button-hint sequence back on for first-time players, for the first freestyle
		// level until ShowInstructionOnce is saved, and for every free-roam run. In those cases
		// the coin shop stays hidden until the hints finish.
		if (PlayerPrefs.GetInt (GlobalVariables.sShowButtonIns) == 0 || (GlobalVariables.iCurrentLevel == 1 && GlobalVariables.mGameMode == eGAMEPLAY_MODE.FREESTYLE && PlayerPrefs.GetInt ("ShowInstructionOnce") == 0) || GlobalVariables.mGameMode == eGAMEPLAY_MODE.FREEROAM) {
			PlayerPrefs.SetInt (GlobalVariables.sShowButtonIns, 0);
			SetDisablingUI (g_CoinShopUI);
		} else {
			SetEnablingUI (g_CoinShopUI);
		}
		GlobalVariables.mGameScene = eCURRENTSCENE.GAME_SCENE;
		if (GlobalVariables.mGameMode == eGAMEPLAY_MODE.FREEROAM) {
			// Free roam runs as level 0, so every level-specific branch in Start and
			// ShowInstruction falls through to its default.
			GlobalVariables.iCurrentLevel = 0;
		}
		Instance = this;
		SetSelectedVehiclesForGame ();
		SetDataOnGameStart ();       
		setCoinsData ();
	}

	/// <summary>
	/// Hides the steering wheel and the gameplay UI but leaves the game state as it is.
	/// </summary>
	public void OntimeZero()
	{
		SteeringWheel.SetActive (false);
		DisableGameplay ();
	}

	/// <summary>
	/// Leaving the video path counts as a failure: the state is set to LEVEL_FAIL and the fail
	/// screen follows.
	/// </summary>
	public void VideoCancel()
	{
		VideoCanvas.SetActive (false);
		GlobalVariables.mGameState = eGAME_STATE.LEVEL_FAIL;
		OnLevelFailed ();
	}

	/// <summary>
	/// Restores play and asks GameTimerHandler for 15 more seconds.
	/// </summary>
	public void VideoAdd15Sec()
	{
		SteeringWheel.SetActive (true);
		EnableGamePlay ();
		VideoCanvas.SetActive (false);
		GameTimerHandler.Instance.Add15Sec ();
	}

	/// <summary>
	/// Rewrites the coin label from the value stored in PlayerPrefs, not from a cached count.
	/// </summary>
	public void setCoinsData()
	{
		g_CoinsText.GetComponent<GUIText>().text = "" +  PlayerPrefs.GetInt(GlobalVariables.sCoinsAvaliable);
	}

    /// <summary>
    /// Instantiates one prefab of each kind from the IDs in GlobalVariables and places it at its
    /// spawn transform. Levels 1 to 3 move some spawns to scene objects found by name, and
    /// GameObject.Find returning null for a missing object makes the .transform access throw. The
    /// combiner is not instantiated: it is the scene object Combiner1.
    /// </summary>
    private void SetSelectedVehiclesForGame()
    {
        // Tractor Object Instantiation
        GameObject _TractorObj = Instantiate(Tractors[GlobalVariables.iTractorID]);
        // Start finds the tractor under this exact name.
        _TractorObj.gameObject.name = "Tractor";
        if (GlobalVariables.iCurrentLevel == 2)
        {
            // Level 2 places the tractor at TractorPosL1.
            t_TractorPos = GameObject.Find("TractorPosL1").transform;
        }
        _TractorObj.transform.position = t_TractorPos.position;
        _TractorObj.transform.rotation = t_TractorPos.rotation;

        // Car Object Instantiation
        GameObject _TruckObj = Instantiate(MiniTruck[GlobalVariables.iTruckID]);
        _TruckObj.gameObject.name = "Truck";
        _TruckObj.transform.position = t_MiniTruck.position;
        _TruckObj.transform.rotation = t_MiniTruck.rotation;

        // Trailor Object Instantiation
        GameObject _TrailorObj = Instantiate(Trailor[GlobalVariables.iTrailorID]);
        // Start finds this object as g_Trailor, and IncreaseStorageForTrailor calls into it.
        _TrailorObj.gameObject.name = "Tractor_Trailor";
        _TrailorObj.transform.position = t_Trailor.position;
        _TrailorObj.transform.rotation = t_Trailor.rotation;

        // Plower Object Instantiation
        GameObject _PlowerObj = Instantiate(Plower[GlobalVariables.iPlowerID]);
        _PlowerObj.gameObject.name = "Plower";
        if (GlobalVariables.iCurrentLevel == 1 || GlobalVariables.iCurrentLevel == 2)
        {
            // Levels 1 and 2 spawn the plower at PlowerPosL1 instead of the serialized point.
            t_Plower = GameObject.Find("PlowerPosL1").transform;
        }
        _PlowerObj.transform.position = t_Plower.position;
        _PlowerObj.transform.rotation = t_Plower.rotation;

        // Seeder Object Instantiation
        GameObject _SeederObj = Instantiate(Seeder[GlobalVariables.iSeederID]);
        _SeederObj.gameObject.name = "Seeder";
        _SeederObj.transform.position = t_Seeder.position;
        _SeederObj.transform.rotation = t_Seeder.rotation;

        // Wheat Combiner Object Instantiation
        GameObject _WheatCombObj = Instantiate(WheatHarvester[GlobalVariables.iWheatHarID]);
        _WheatCombObj.gameObject.name = "WheatHarvester";
        _WheatCombObj.transform.position = t_WheatHar.position;
        _WheatCombObj.transform.rotation = t_WheatHar.rotation;

        // CornCombiner Object Instantiation
        GameObject _CornCombObj = Instantiate(CornHarvester[GlobalVariables.iCornHarID]);
        _CornCombObj.gameObject.name = "CornHarvester";
        if (GlobalVariables.iCurrentLevel == 3)
        {
            t_CornHar = GameObject.Find("CornHarvesterPosL1").transform;
        }
        _CornCombObj.transform.position = t_CornHar.position;
        _CornCombObj.transform.rotation = t_CornHar.rotation;

		// The guide pointer starts on the tractor; on level 3, Start moves it onto the combiner.
		gParkingTrigger.transform.parent = _TractorObj.transform;

		if (GlobalVariables.iCurrentLevel == 3) {
			t_Combiner = GameObject.Find ("CombinerPosL1").transform;
			// g_Combiner has not been assigned during Awake, so this lookup runs whenever level 3
			// loads.
			if (g_Combiner == null) {
				g_Combiner = GameObject.Find ("Combiner1");
			}

			g_Combiner.transform.position = t_Combiner.position;
			g_Combiner.transform.rotation = t_Combiner.rotation;
			
		}
    }
    /// <summary>
    /// Resets the shared selection to a tractor with trailer and no tool, whatever a previous scene
    /// left in GlobalVariables, and clears the wood labels.
    /// </summary>
    private void SetDataOnGameStart()
    {
        GlobalVariables.mHarverterType = eHARVESTER.WHEAT_HARVESTER;
        GlobalVariables.mToolType = eTOOLTYPE.NONE;
        GlobalVariables.mTractor = eTRACTOR.TRACTOR_ONE;
        GlobalVariables.mTruck = eTRUCK.TRUCK_ONE;
        GlobalVariables.mVehicleType = eVEHICLETYPES.TRACTOR_WITH_TRAILOR;
        UpdateWoodCount(0);
        // Collects the fuel lights once; UpdateFunctionalities skips the fuel display when none
        // are found.
        _PetrolLights = g_PetrolLightParent.GetComponentsInChildren<GUITexture>();
    }

    private void ParseDataSavedFromJSON()
    {
    }
    private void saveDataToJSONFile()
    {
    }
    /// <summary>
    /// Shows the steering wheel object and moves the gameplay UI onto the visible layer.
    /// </summary>
    private void EnableGamePlay()
    {
        SteeringWheel.SetActive(true);
        SetEnablingUI(gGameplayUI);
    }
    /// <summary>
    /// Hides the steering wheel object and moves the gameplay UI onto the invisible layer.
    /// </summary>
    private void DisableGameplay()
    {        
        SteeringWheel.SetActive(false);
        SetDisablingUI(gGameplayUI);
    }
    /// <summary>
    /// Waits so the pop-up's reverse animation can play before it is moved off the visible layer.
    /// After the wait it restores the gameplay UI if play is still running, and for the delivery
    /// pop-up it reports the delivered animals to the level goals.
    /// </summary>
    IEnumerator WaitBeforeStarting(float delayTime, GameObject _obj)
    {
        yield return new WaitForSeconds(delayTime);
		// The wait can outlast a level ending, whose result screen then stays as it is.
		if (GlobalVariables.mGameState == eGAME_STATE.LEVEL_COMPLETE || GlobalVariables.mGameState == eGAME_STATE.LEVEL_FAIL) {
			yield break;
		}
		// A pop-up opened during the wait keeps its state, and its screen if it is this one again.
		if (GlobalVariables.mGameState == eGAME_STATE.GAME_GO) {
	        EnableGamePlay();
		}
		if (_lastEnabledUI != _obj) {
	        SetDisablingUI(_obj);
		}
		// isHen and deliveredCount are set by the animal delivery, which the delivery pop-up's close
		// reports once.
		if (_obj == _AnimalsPurchaseFinsihedPopUp.gameObject) {
			if (isHen) {
				CehckForLevleCompleteHen ();
			} else {
				CehckForLevleCompleteCow ();
			}
		}
    }
    
    /// <summary>
    /// Shows a UI tree by moving it and its active descendants onto the visible layer, without
    /// activating anything. It records the object so a pending WaitBeforeStarting can tell the
    /// pop-up was reopened.
    /// </summary>
    private void SetEnablingUI(GameObject _Obj)
    {
        _lastEnabledUI = _Obj;
        _Obj.layer = GlobalVariables.iVisibleLayer;
        // GetComponentsInChildren<Transform> includes the root and skips inactive children, so
        // inactive children keep their old layer.
        Transform[] _Trans = _Obj.transform.GetComponentsInChildren<Transform>();
        foreach (Transform trans in _Trans)
        {
            trans.gameObject.layer = GlobalVariables.iVisibleLayer;
        }
    }

    /// <summary>
    /// The counterpart of SetEnablingUI. It does not touch _lastEnabledUI.
    /// </summary>
    private void SetDisablingUI(GameObject _Obj)
    {
        _Obj.layer = GlobalVariables.iInvisibleLayer;
        Transform[] _Trans = _Obj.transform.GetComponentsInChildren<Transform>();
        foreach (Transform trans in _Trans)
        {
            trans.gameObject.layer = GlobalVariables.iInvisibleLayer;
        }
    }
    /// <summary>
    /// Picks the message for a tag, stores the tag as the instruction count, pauses play and passes
    /// both to InstructionHandler. Tags 1 to 10 are tutorial steps, 101 to 105 button hints, 201
    /// the current level's task and 301 the intro welcome. An unknown tag still pauses play, with
    /// an empty message.
    /// </summary>
    public void ShowInstruction(int insTag)
    {
        string _message = string.Empty;
        GlobalVariables.iInstructionCount = insTag;
        switch (insTag)
        {
            case 1:
                _message = "Welcome Farmer, Lets do farming together \n attach the plower with tractor which is \n behind tractor.";
				// Only freestyle level 1 points the guide at destination 0 here; every other case
				// hides the pointer.
				if (GlobalVariables.iCurrentLevel == 1 && GlobalVariables.mGameMode == eGAMEPLAY_MODE.FREESTYLE) {

					gParkingTrigger.GetComponent<LookAtDestination> ().EnableAndDisable (true);
					gParkingTrigger.GetComponent<LookAtDestination> ().SetDestination (0);

				} else {
					gParkingTrigger.GetComponent<LookAtDestination> ().EnableAndDisable (false);
				}
				if (GlobalVariables.mGameMode == eGAMEPLAY_MODE.FREEROAM && PlayerPrefs.GetInt("ISFirstTimeIns") != 0
					&& PlayerPrefs.GetInt("ShowAdOnInsComplete") == 0 )
				{
					PlayerPrefs.SetInt("adShownInFreeMode",1);
					PlayerPrefs.SetInt("ShowAdOnInsComplete", 1);
					Debug.Log("ShowAdd");
				}
				if (GlobalVariables.mGameMode == eGAMEPLAY_MODE.FREEROAM) {
					PlayerPrefs.SetInt ("ISFirstTimeIns", 1);

				}
                break;
            case 2:
                _message = "Good, now we need a land to plow \n and cultivate crops, So let's move to land.";
				if (GlobalVariables.iCurrentLevel == 2 && GlobalVariables.mGameMode == eGAMEPLAY_MODE.FREESTYLE) {

					gParkingTrigger.GetComponent<LookAtDestination> ().EnableAndDisable (true);
					gParkingTrigger.GetComponent<LookAtDestination> ().SetDestination (1);

				} else {
					gParkingTrigger.GetComponent<LookAtDestination> ().EnableAndDisable (false);
				}
                break;
            case 3:
                _message = "Welldone, You are learning faster. Now we have \n a big task ahead.Lets plow land first.\n Click enable plowing(Right Top) button to start.";
                break;
            case 4:
                _message = "Excellent, Now detach plower from vehicle (use \n left top button) then find seeder machine and \n seed land where we have done plowing";
                break;
            case 5:
                _message = "You are becoming master in farming. Lets wait \n for sometime so crops can grow. Until that let's \n find petrol bunk and refill vehicle fuel.";
                break;
            case 10:
                _message = "Combiner capacity is full.Now select the TRACTOR\nthen attach it to the TRAILER to transport the crops\nto the selling point.";
				// On level 3 a full combiner starts the vehicle-change hint and moves the pointer
				// 3 units above the tractor, aimed at destination 4. handInsCount 5 lets
				// ChangeVehicleButtonClick clear the hint once the tractor is selected.
				if (GlobalVariables.iCurrentLevel == 3) {
					GamePlayManager.Instance.HandInstructions (GamePlayManager.HandInsEnum.ChangeVehicle);
							gParkingTrigger.transform.parent = g_Tractor.transform;
							gParkingTrigger.transform.localPosition = new Vector3 (0f, 3f, 0f);

							gParkingTrigger.GetComponent<LookAtDestination> ().EnableAndDisable (true);
							gParkingTrigger.GetComponent<LookAtDestination> ().SetDestination (4);
							handInsCount = 5;
				}
               
                break;

            // Tags 101 to 105 are the button hints that CheckForShowInstructions walks through one
            // close at a time.
            case 101:
                _message = "Tap to Change Controls";
                break;
            case 102:
				// Reset here so the free-roam branch under tag 1 can fire again later in the hint
				// sequence.
				PlayerPrefs.SetInt("ShowAdOnInsComplete", 0);
                _message = "Tap to Change Vehicles";
                break;
            case 103:
                _message = "If you dont have enough coins to buy tools.\nTap to inApp Purchase";
                break;
            case 104:
                _message = "Indicates available fuel percentage  and task\ncompletion percentage";
                break;
            case 105:
                _message = "To pause game";
                break;
			// Levels outside 1 to 10 get no task text and leave the message empty.
			case 201:
				if(GlobalVariables.iCurrentLevel == 1)
				{
					_message = "TASK : Attach the PLOWER to the Tractor.\n                     REWARD:$1000";
				}
				else if(GlobalVariables.iCurrentLevel == 2)
				{
					_message = "TASK : Attach the PLOWER to the Tractor then\nplow the field.\n                     REWARD:$1500\n\nNote:You don't have to seed the whole field,\nseed it till PERCENTAGE reaches 20%.";
				}else if(GlobalVariables.iCurrentLevel == 3)
				{
					_message = "TASK : Crops are ready.Use HARVEST COMBINER\nwith CORN HARVESTER to Harvest the Crop.\n\nNote:You don't have to harvest the whole field,\nharvest it till PERCENTAGE reaches 70%.";
				}else if(GlobalVariables.iCurrentLevel == 4)
				{
					_message = "Task : Buy 10 WOOD LOGS from WOOD POINT and\nSELL them at SELLING POINT to earn PROFIT.\n\nNote:Look at the MAP to find WOOD POINT.";
				}else if(GlobalVariables.iCurrentLevel == 5)
				{
					_message = "Task : Buy 10 HENS from ANIMAL POINT and\ntransport to your ANIMAL FARM to get REWARD.\n\nNote:Look at the MAP to find ANIMAL FARM.";
				}else if(GlobalVariables.iCurrentLevel == 6)
				{
					_message = "TASK : Time to do more work Farmer.\nLets plow and seed land with Corn plant.";
				}else if(GlobalVariables.iCurrentLevel == 7)
				{
					_message = "TASK : Crops are ready to harvest.\nLets make money by harvesting and selling it.\nSell crops for atleast $1000 ";
				}else if(GlobalVariables.iCurrentLevel == 8)
				{
					_message = "TASK : Sell 50 wood, Add 50 hen in your\nfarm.";
				}else if(GlobalVariables.iCurrentLevel == 9)
				{
					_message = "TASK : Make $1500  by Plowing ,Seeding and\ncultivating crops and selling it.";
				}else if(GlobalVariables.iCurrentLevel == 10)
				{
					_message = "TASK : Make $3000  by Plowing ,Seeding and\ncultivating crops and selling it.";
				}
                break;
            case 301:
                // The welcome still passes tag 301 to InstructionHandler but records an
                // instruction count of 1.
                GlobalVariables.iInstructionCount = 1;
                _message = "Welcome Farmer, play Farming Simulator and\nimmerse yourself into the lives of agriculturist\nto become a real farmer.";
                break;
            default:
                break;
        }
        // Every tag pauses play, so a closeInstruction must follow to resume.
        DisableGameplay();
        GlobalVariables.mGameState = eGAME_STATE.GAME_INSTRUCTION;
        InstructionHandler.Instance.ShowInstruction(_message, insTag);
    }
    /// <summary>
    /// Records the hint and moves the hand to _HandPos[(int)insTag], including NoIns, which still
    /// reads index 5. Any running tween is removed, and for every hint except NoIns a new pulse
    /// starts that ping-pongs the scale toward (-0.03, -0.03, -0.02) every 0.25 s.
    /// </summary>
    public void HandInstructions(HandInsEnum insTag)
    {
        _mHandInsEnum = insTag;
        isHandInsAvaliable = true;
        _HandTexture.transform.position = _HandPos[(int)insTag];

        // Removing the old tween first keeps a single pulse on the hand when hints follow each
        // other.
        if (_HandTexture.GetComponent<iTween>())
            DestroyObject(_HandTexture.GetComponent<iTween>());
        switch (_mHandInsEnum)
        {
            case HandInsEnum.Accel:
            case HandInsEnum.Break:
            case HandInsEnum.Gear:
            case HandInsEnum.ToolAction:
            case HandInsEnum.ChangeVehicle:
            case HandInsEnum.Maps:
                iTween.ScaleTo(_HandTexture, iTween.Hash("scale", new Vector3(-0.03f, -0.03f, -0.02f), "time", 0.25f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
                break;
            // NoIns clears the flag, which unblocks the buttons that OnButtonClick gates on
            // isHandInsAvaliable.
            case HandInsEnum.NoIns:
                isHandInsAvaliable = false;
                if (_HandTexture.GetComponent<iTween>())
                    DestroyObject(_HandTexture.GetComponent<iTween>());
                break;
        }
    }
    /// <summary>
    /// Resumes play and then checks for the next instruction, which may set GAME_INSTRUCTION again
    /// straight away. The state must be GAME_GO before that call, or the next instruction's state
    /// would be overwritten.
    /// </summary>
    public void closeInstruction()
    {
        EnableGamePlay();
        InstructionHandler.Instance.CloseInstruction();
        GlobalVariables.mGameState = eGAME_STATE.GAME_GO;
        // Each close of an instruction advances the hint chain here.
        CheckForShowInstructions();
    }
    private void CheckForShowInstructions()
    {
        if (PlayerPrefs.GetInt(GlobalVariables.sShowButtonIns) == 0)
        {
            insVal++;
            // insVal starts at 100, so successive closes show button hints 101 to 105. The close of
            // 105 saves the flag so the hints never repeat, and the level task or first tip follows.
            if (insVal <= 105)
            {
                ShowInstruction(insVal);
            }
            else
            {
                PlayerPrefs.SetInt(GlobalVariables.sShowButtonIns, 1);
                PlayerPrefs.SetInt("ShowInstructionOnce", 1);
                if (GlobalVariables.mGameMode == eGAMEPLAY_MODE.FREESTYLE)
                {
                    ShowInstruction(201);
                }
                else
                {
                    ShowInstruction(1);
                }
            }
        }
        else
        {
            // Once the button hints are saved as seen, the first instruction close in a scene
            // shows the coin shop and gives a level hint. Level 1 gets Accel, and levels 3 and 4
            // get ChangeVehicle.
            SetEnablingUI(g_CoinShopUI);
            if (handInsCount == 0)
            {
                if (GlobalVariables.iCurrentLevel == 1)
                {
                    HandInstructions(HandInsEnum.Accel);
                }
                else if (GlobalVariables.iCurrentLevel == 3)
                {
                    HandInstructions(HandInsEnum.ChangeVehicle);
                }
				else if (GlobalVariables.iCurrentLevel == 4)
				{
					HandInstructions(HandInsEnum.ChangeVehicle);
				}
                // Set for every level, so this first-close hint happens at most once per scene.
                handInsCount = 1;
            }
        }
    }
	/// <summary>
	/// Fades in from _CameraFadeTexture over 0.75 s, finds the spawned vehicles and selects the
	/// tractor with button controls. It then shows the opening instruction and aims the guide
	/// pointer for the level. Awake must have spawned the vehicles first, because the lookups here
	/// are by name.
	/// </summary>
	private void Start()
	{
		iTween.CameraFadeAdd (_CameraFadeTexture);
		iTween.CameraFadeFrom (1, 0.75f);
		// Clears any hint state so the buttons start unblocked.
		HandInstructions (HandInsEnum.NoIns);
		Instance = this;
        // Setting Game State
        GlobalVariables.mGameState = eGAME_STATE.GAME_GO;

        // Setting Tractors
        g_Tractor = GameObject.Find("Tractor");
        // These names come from SetSelectedVehiclesForGame, except Combiner1, which is a scene
        // object.
        g_Truck = GameObject.Find("Truck");
        g_Combiner = GameObject.Find("Combiner1");
        g_Trailor = GameObject.Find("Tractor_Trailor");

		// On level 3 the pointer rides the combiner, which is 6 units tall in the offset below.
		if (GlobalVariables.iCurrentLevel == 3) {
			gParkingTrigger.transform.parent = g_Combiner.transform;
		} 
        // Only the driven vehicle gets wheel physics switched on; ChangeVehicleButtonClick keeps
        // this rule on every switch.
        g_Truck.GetComponent<VehicleUserController>().ChangeVehiclesWheelPhysics(false);
        g_Combiner.GetComponent<VehicleUserController>().ChangeVehiclesWheelPhysics(false);
        g_Tractor.GetComponent<VehicleUserController>().ChangeVehiclesWheelPhysics(true);

        g_CurrentlySelectedObj = g_Tractor;
		GlobalVariables.mToolType = eTOOLTYPE.NONE;
		CameraTouchMovementControl.Instance.OnChangeCameraPosition(false);

        OnInputChangeVehicleController(eVEHICLECONTROLS.BUTTONS);
        SetBreakJointButtonVisibilityBasedOnVehicles();
        SetStartActivityButtonVisibilityBasedOnCollision();
        if (GlobalVariables.mGameMode == eGAMEPLAY_MODE.FREESTYLE)
        {
            ShowInstruction(201);
        }
        else
        {
            ShowInstruction(1);
        }
        // The intro welcome is issued after the level instruction, so it is the last one handed to
        // InstructionHandler.
        if (GlobalVariables.mb_IsIntroScene)
        {
            ShowInstruction(301);
        }
		// The pointer aims at destination 0 on level 1, 2 on level 2 and 3 on level 3; free roam
		// and later levels hide it.
		if (GlobalVariables.iCurrentLevel == 1) 
		{
			gParkingTrigger.transform.localPosition = new Vector3 (0f, 3f, 0f);
			gParkingTrigger.GetComponent<LookAtDestination> ().EnableAndDisable (true);
			gParkingTrigger.GetComponent<LookAtDestination> ().SetDestination (0);
		} 
		else if (GlobalVariables.iCurrentLevel == 2) 
		{
			gParkingTrigger.transform.localPosition = new Vector3 (0f, 3f, 0f);
			gParkingTrigger.GetComponent<LookAtDestination> ().EnableAndDisable (true);
			gParkingTrigger.GetComponent<LookAtDestination> ().SetDestination (2);
		}
		else if (GlobalVariables.iCurrentLevel == 3) 
		{
			gParkingTrigger.transform.localPosition = new Vector3 (0f, 6f, 0f);
			gParkingTrigger.GetComponent<LookAtDestination> ().EnableAndDisable (true);
			gParkingTrigger.GetComponent<LookAtDestination> ().SetDestination (3);
		}
		else 
		{
			gParkingTrigger.GetComponent<LookAtDestination> ().EnableAndDisable (false);
		}
		PlaySoundForVehicle ();
		AdsManager.mee.IngameAd (GlobalVariables.iCurrentLevel);

		// The key includes the level number, so the analytics event is sent once per level on a
		// device.
		if (PlayerPrefs.GetInt (("SC1LV" + GlobalVariables.iCurrentLevel), 0) == 0) {
			Analytics.gua.sendEventHit ("InGameUnique", "SC1LV" + GlobalVariables.iCurrentLevel, null, -1);
			PlayerPrefs.SetInt (("SC1LV" + GlobalVariables.iCurrentLevel), 1);
			Debug.Log ("done tracking for SC1 level No=" + GlobalVariables.iCurrentLevel);
		}
    }
	/// <summary>
	/// Handles at most one tap per frame, reads only the first touch, and acts when that finger
	/// lifts.
	/// </summary>
	private void Update()
	{		
        if (Input.touchCount > 0)
        {
            Touch[] _touches = Input.touches;
            if (_touches[0].phase == TouchPhase.Ended)
            {
                InputHandler(_touches[0].position);
            }
        }
		// Counts down the pop-up debounce from OnEnablePopUp; it may go slightly below 0, which
		// reads as expired.
		if (enablePopUpTimer > 0)
		{
			enablePopUpTimer -= Time.deltaTime;
		}
		UpdateFunctionalities();
    }
	/// <summary>
	/// Engine sound updates every frame, even while paused; the free-roam timer and the fuel lights
	/// update only while the state is GAME_GO.
	/// </summary>
	private void UpdateFunctionalities()
	{
		PlaySoundForVehicle ();
		if (GlobalVariables.mGameState != eGAME_STATE.GAME_GO)
		{
			return;
		} 
		// In free roam the timer counts GAME_GO play time. Freestyle keeps it at 0, so the exit
		// pop-up never appears there.
		if(GlobalVariables.mGameMode != eGAMEPLAY_MODE.FREESTYLE)
		{
			_ftimerForCheckFreeroam += Time.deltaTime;
		}
		else 
		{
			_ftimerForCheckFreeroam = 0;
		}
		// With the thresholds 120, 180 and 170, pop-ups come after 120 s of play, then 180 s more,
		// then 170 s more. The 20000 s that follows leaves no further pop-up in an ordinary
		// session.
		if(_ftimerForCheckFreeroam >= _fTargetTimerforFreeRoamCheck)
		{
			_ftimerForCheckFreeroam = 0;
			if(_fTargetTimerforFreeRoamCheck == 120)
			{
				_fTargetTimerforFreeRoamCheck = 180;
			}
			else if(_fTargetTimerforFreeRoamCheck == 180)
			{
				_fTargetTimerforFreeRoamCheck = 170;
			}
			else 
			{
				_fTargetTimerforFreeRoamCheck = 20000;
			}
			ShowInFreeRoamExitPopUp();
		}

		// Fuel percent becomes whole tenths by integer division: 57.4 rounds to 57, and 57 / 10
		// gives 5, lighting indices 0 to 5. A value like 3 gives 0 and is bumped to 1, so any fuel
		// left shows two lights. Index 0 stays lit even at empty.
		if (_PetrolLights != null && _PetrolLights.Length > 0)
		{
			float _petrol = g_CurrentlySelectedObj.GetComponent<VehicleUserController>().mf_PetrolAvaliablePercentage;
			int _fuelLevel = Mathf.RoundToInt(_petrol)/10;
			if(_fuelLevel == 0 && _petrol > 0)
			{
				_fuelLevel = 1;
			}
			if (previousEnableDcount == _fuelLevel)
			{
				return;
			}
			previousEnableDcount = _fuelLevel;
			for (int i = 0; i < _PetrolLights.Length; i++)
			{
				if(i <= _fuelLevel)
				{
					_PetrolLights[i].enabled = true;

				}
				else
				{
					_PetrolLights[i].enabled = false;
				}
			}
		}
	}

    public void UpdatePercentage(string _percentage)
    {
        _PercentageFinished.text = _percentage;
    }
    /// <summary>
    /// Casts up to 100 units from the main camera through the tap. Each button needs a collider
    /// whose GameObject name is the button name used in OnButtonClick.
    /// </summary>
    private void InputHandler(Vector3 pos)
    { 
        Ray ray = Camera.main.ScreenPointToRay(pos);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 100))
        {
            OnButtonClick(hit.collider.name);
        }
    }
    /// <summary>
    /// Requires that the selected vehicle has an attached tool with a ToolsHandler. The camera
    /// switches to its towing view and the tool resets to its default animation.
    /// </summary>
    public void OnAttachingToolWithVehicle()
    {
		CameraTouchMovementControl.Instance.OnChangeCameraPosition(true);
        g_CurrentlySelectedObj.GetComponent<VehicleUserController>().mg_AttachedTool.GetComponent<ToolsHandler>().OnToolAttachedSetToDefalutAnimation();
    }

    public void OnRemovingToolFromVehicle()
    {
		CameraTouchMovementControl.Instance.OnChangeCameraPosition(false);
    }
    /// <summary>
    /// Acts only while the tractor with trailer is selected: it plays the unloading sound and
    /// passes true to ChangeRigidBodyStatus until unloading finishes.
    /// </summary>
    public void OnUnloadingStopVehicleMovement()
    {
        if (GlobalVariables.mVehicleType == eVEHICLETYPES.TRACTOR_WITH_TRAILOR)
        {
            SoundsManager.Instance.PlayTractorUnloading();
            g_Tractor.GetComponent<VehicleUserController>().ChangeRigidBodyStatus(true);
        }
    }

    /// <summary>
    /// Completes the level after unloading, whatever vehicle type is selected.
    /// </summary>
    public void OnUnloadingFinishStartVehicleMovement()
    {
        if (GlobalVariables.mVehicleType == eVEHICLETYPES.TRACTOR_WITH_TRAILOR)
        {
            g_Tractor.GetComponent<VehicleUserController>().ChangeRigidBodyStatus(false);
        }
        OnLevelCompleted();
       
    }

	public void OnChangeGearClick()
	{
        if (mb_IsReverse)
        {
            mb_IsReverse = false;
            g_GearBoxLight.transform.position = _GearPos[0];
        }
        else
        {
            mb_IsReverse = true;
            g_GearBoxLight.transform.position = _GearPos[1];
        }
	}
    /// <summary>
    /// The remove-joint button shows only when the selected vehicle has a tool attached; an object
    /// without a VehicleUserController hides it.
    /// </summary>
    public void SetBreakJointButtonVisibilityBasedOnVehicles()
    {
        bool _isToolAttached = false;
        if (g_CurrentlySelectedObj.GetComponent<VehicleUserController>())
        {
            _isToolAttached = g_CurrentlySelectedObj.GetComponent<VehicleUserController>().mb_IsToolAttached;
        }
        if (_isToolAttached)
        {
            g_BreakJointButton.GetComponent<GUITexture>().enabled = true;
        }
        else
        {
            g_BreakJointButton.GetComponent<GUITexture>().enabled = false;
        }
    }
    /// <summary>
    /// Refreshes the activity flag and light first, then hides the start button for seeders and the
    /// trolley, whatever the vehicle reports.
    /// </summary>
    public void SetStartActivityButtonVisibilityBasedOnCollision()
    {
        bool _isStartVisible = false;
        if (g_CurrentlySelectedObj.GetComponent<VehicleUserController>())
        {
            _isStartVisible = g_CurrentlySelectedObj.GetComponent<VehicleUserController>().mb_IsToolStartActivityVisible;
        }
        ChangeTextureForStartActivityButton();
        if (_isStartVisible && (GlobalVariables.mToolType != eTOOLTYPE.SEEDER_WHEAT && GlobalVariables.mToolType != eTOOLTYPE.SEEDER_CORN && GlobalVariables.mToolType != eTOOLTYPE.TROLLY))
        {
            g_StartToolActivityButton.GetComponent<GUITexture>().enabled = true;
            g_StartToolActivityLight.GetComponent<GUITexture>().enabled = GlobalVariables.mbIsToolActivityStarted;
        }
        else
        {
            g_StartToolActivityButton.GetComponent<GUITexture>().enabled = false;
            g_StartToolActivityLight.GetComponent<GUITexture>().enabled = false;
        }
    }
    /// <summary>
    /// Copies the vehicle's farming flag into the shared mbIsToolActivityStarted and the light, so
    /// the button reflects farming already under way.
    /// </summary>
    public void ChangeTextureForStartActivityButton()
    {
        bool _isFarming = false;
        if (g_CurrentlySelectedObj.GetComponent<VehicleUserController>())
        {
            _isFarming = g_CurrentlySelectedObj.GetComponent<VehicleUserController>().mb_IsToolStartActivityFarming;
        }
        if (_isFarming)
        {
            GlobalVariables.mbIsToolActivityStarted = true;
            g_StartToolActivityLight.GetComponent<GUITexture>().enabled = true;
        }
        else
        {
            GlobalVariables.mbIsToolActivityStarted = false;
            g_StartToolActivityLight.GetComponent<GUITexture>().enabled = false;
        }
    }

    /// <summary>
    /// Dispatches on the hit collider's name within the current state, so the same name does
    /// different things in different states, and a name not listed for a state is ignored. During
    /// GAME_GO an active hand hint blocks RemoveJoint, ChangeControls, Pause, Shop, Task and back.
    /// ChangeVehicle, StartToolActivity, GearBox and Maps still work when they match the hint.
    /// </summary>
    public void OnButtonClick(string _sButtonName)
    {
       
		Debug.Log("STATE :" + GlobalVariables.mGameState);
        // Cleared once a scene change is under way, so taps during the fade do nothing.
        if (!isTouchEnabled)
        {
            return;
        }
        switch (GlobalVariables.mGameState)
        {
            case eGAME_STATE.GAME_GO:
                if (_sButtonName == "RemoveJoint" && !isHandInsAvaliable)
                {
                    SoundsManager.Instance.OnJointSound();
                    OnRemoveJointClick();
					UpdatePercentage (string.Empty);
                }
                else if (_sButtonName == "ChangeControls" && !isHandInsAvaliable)
                {
                    SoundsManager.Instance.OnButtonClickPlaySound();
                    ChangeInputControls();
                }
                else if ((_sButtonName == "ChangeVehicle"))
                {
                    // Reduces to "no hint shown, or the hint is for this button"; the hint itself
                    // is cleared later in ChangeVehicleButtonClick.
                    if (!isHandInsAvaliable || (isHandInsAvaliable && _mHandInsEnum == HandInsEnum.ChangeVehicle))
                    {
                        ChangeVehicleButtonClick();
                        // Flipping the flag makes PlaySoundForVehicle restart a clip for the new
                        // vehicle on the next frame whenever the throttle stays on the same side
                        // of its threshold.
                        isIdleSound = !isIdleSound;
                    }
                }
                else if ((_sButtonName == "StartToolActivity"))
                {
                    if (!isHandInsAvaliable || (isHandInsAvaliable && _mHandInsEnum == HandInsEnum.ToolAction))
                    {
                        SoundsManager.Instance.OnButtonClickPlaySound();
                        OnStartToolActivityClick();
                        HandInstructions(HandInsEnum.NoIns);
                    }
                }
                else if ((_sButtonName == "GearBox"))
                {
                    if (!isHandInsAvaliable || (isHandInsAvaliable && _mHandInsEnum == HandInsEnum.Gear))
                    {
                        SoundsManager.Instance.OnGearSound();
                        HandInstructions(HandInsEnum.NoIns);
                        OnChangeGearClick();
                    }
                }
                else if (_sButtonName == "Pause" && !isHandInsAvaliable)
                {
                    SoundsManager.Instance.OnButtonClickPlaySound();
                    OnPauseClick();
                }
                else if (_sButtonName == "ShopButton" && !isHandInsAvaliable)
                {
                    SoundsManager.Instance.OnButtonClickPlaySound();
                    ShowShopPopUp();
                }
                else if (_sButtonName == "TaskButton" && !isHandInsAvaliable)
                {
                    SoundsManager.Instance.OnButtonClickPlaySound();
                    if (isTaskOpened == true)
                        OnCloseTask();
                    else
                        OnOpenTask();
                }
                else if (_sButtonName == "Maps")
                {
                    if (!isHandInsAvaliable || (isHandInsAvaliable && _mHandInsEnum == HandInsEnum.Maps))
                    {
                        if (isHandInsAvaliable && _mHandInsEnum == HandInsEnum.Maps)
                        {
                            HandInstructions(HandInsEnum.NoIns);
                        }
                        OnEnablePopUp(eGAME_STATE.SHOW_MAPS);
                    }
                }
                else if (_sButtonName == "UnityBackButton" && !isHandInsAvaliable && !GlobalVariables.mb_IsIntroScene)
                {
                    ShowInGameExitPopUp();
                }
                break;
            case eGAME_STATE.REFILL_POPUP:
                if (_sButtonName == "Yes")
                {
                    SoundsManager.Instance.OnButtonClickPlaySound();
                    OnRefillYesClick();
                }
                else if (_sButtonName == "No" || _sButtonName == "UnityBackButton")
                {
                    SoundsManager.Instance.OnButtonClickPlaySound();
                    OnRefillNoClick();
                }
                break;
            case eGAME_STATE.SHOW_ANIMAL_PURCHASE:
                if (_sButtonName == "BuyHen")
                {
                    SoundsManager.Instance.OnButtonClickPlaySound();
                    OnBuyHenClick();
                }
                else if (_sButtonName == "BuyCow")
                {
                    SoundsManager.Instance.OnButtonClickPlaySound();
                    OnBuyCowClick();
                }
                else if (_sButtonName == "Cancel" || _sButtonName == "UnityBackButton")
                {
                    SoundsManager.Instance.OnButtonClickPlaySound();
                    CloseAnimalPurchasePopUp();
                }
                else if (_sButtonName == "OK")
                {
                    SoundsManager.Instance.OnButtonClickPlaySound();
                    OnAnimalPurchaseOkClick();
                }
                break;
            case eGAME_STATE.SHOW_ANIMAL_PURCHASE_FINISHED:
                if (_sButtonName == "Close")
                {
                    SoundsManager.Instance.OnButtonClickPlaySound();
                    OnAnimalPurchaseFinishedClose();
                }
                break;
            case eGAME_STATE.SHOW_WOOD_LOADING_AREA:
                if (_sButtonName == "AddWood")
                {
                    SoundsManager.Instance.OnButtonClickPlaySound();
                    AddWood();
                }
                else if (_sButtonName == "RemoveWood")
                {
                    SoundsManager.Instance.OnButtonClickPlaySound();
                    RemoveWood();
                }
                else if (_sButtonName == "Close" || _sButtonName == "UnityBackButton")
                {
                    SoundsManager.Instance.OnButtonClickPlaySound();
                    WoodLoadingPopUpClose();
                }
                else if (_sButtonName == "ok")
                {
                    SoundsManager.Instance.OnButtonClickPlaySound();
                    WoodLoadOkClick();
                }
                break;
            case eGAME_STATE.SHOW_SELLING_POINT:

                if (_sButtonName == "Sell")
                {
                    SoundsManager.Instance.OnButtonClickPlaySound();
                    OnSellWoodClick();
                }
                else if (_sButtonName == "Close" || _sButtonName == "UnityBackButton")
                {
                    SoundsManager.Instance.OnButtonClickPlaySound();
                    closeWoodSellingPopUp();
                }
                break;
            case eGAME_STATE.GAME_PAUSE:
                if (_sButtonName == "Resume" || _sButtonName == "UnityBackButton")
                {
                    SoundsManager.Instance.OnButtonClickPlaySound();
                    OnResumeClick();
                }
                else if (_sButtonName == "Retry")
                {
                    // Retry from pause goes through the in-game exit pop-up, whose Exit fails the
                    // level.
                    SoundsManager.Instance.OnButtonClickPlaySound();
                    ShowInGameExitPopUp();
                }
                else if (_sButtonName == "Home")
                {
                    SoundsManager.Instance.OnButtonClickPlaySound();
                    OnHomeClick();
                }
                else if (_sButtonName == "Sound")
                {
                    SoundsManager.Instance.OnButtonClickPlaySound();
                    OnSoundClick();
                }
                break;
            case eGAME_STATE.SHOW_SHOP:
                if (_sButtonName == "Close" || _sButtonName == "UnityBackButton")
                {
                    SoundsManager.Instance.OnButtonClickPlaySound();
                    OnShopClose();
                }
                break;
            case eGAME_STATE.GAME_INSTRUCTION:
                if (_sButtonName == "OkButton" || _sButtonName == "UnityBackButton")
                {
                    closeInstruction();
                }
                break;
            case eGAME_STATE.LEVEL_FAIL:

                if (_sButtonName == "Home")
                {
                    SoundsManager.Instance.OnButtonClickPlaySound();
                    OnHomeClick();
                }
                else if (_sButtonName == "Retry")
                {
                    SoundsManager.Instance.OnButtonClickPlaySound();
                    OnRetryClick();
                }
                else if (_sButtonName == "UnityBackButton" && !GlobalVariables.mb_IsIntroScene)
                {
                    // Saves the result state so closing the exit pop-up brings the same result
                    // screen back.
                    _prevState = GlobalVariables.mGameState;
                    showExitPopUp();
                }
                else if (_sButtonName == "FeedBack")
                {
                    SoundsManager.Instance.OnButtonClickPlaySound();
                    ShowFeedBackPopUp();
                }
                break;
			case eGAME_STATE.LEVEL_COMPLETE:
				if (_sButtonName == "Share")
				{
					SoundsManager.Instance.OnButtonClickPlaySound();
					OnShareClick();
				}
				else if (_sButtonName == "NextLevel")
				{
					SoundsManager.Instance.OnButtonClickPlaySound();
					OnNextLevel();
				}
				else if (_sButtonName == "Home")
				{
					SoundsManager.Instance.OnButtonClickPlaySound();
					OnHomeClick();
				}
				else if (_sButtonName == "Retry")
				{
                        // Completion advanced the counter unless that was the last level, whose
                        // next button is hidden, or the scene has no next button: retry steps it
                        // back to replay the same level.
                        if (_NextLevelBtn && _NextLevelBtn.enabled)
                        {
                            GlobalVariables.iCurrentLevel--;
                        }
                        // Keeps the counter at 0 or above; free roam runs as level 0.
                        if (GlobalVariables.iCurrentLevel <0)
                        {
                            GlobalVariables.iCurrentLevel = 0;
                        }
					SoundsManager.Instance.OnButtonClickPlaySound();
					OnRetryClick();
				}
				else if (_sButtonName == "UnityBackButton" && !GlobalVariables.mb_IsIntroScene)
				{
					_prevState = GlobalVariables.mGameState;
					showExitPopUp();
				}
				else if (_sButtonName == "Like")
				{
					OnLikeClick();
				}
				break;
            // Only a seed choice leaves this pop-up; back is not handled in this state.
            case eGAME_STATE.WHEAT_CORN_POPUP:
                {
                    if (_sButtonName == "Wheat")
                    {
                        SoundsManager.Instance.OnButtonClickPlaySound();
                        OnWheatClick();
                    }
                    else if (_sButtonName == "Corn")
                    {
                        SoundsManager.Instance.OnButtonClickPlaySound();
                        OnCornClick();
                    }
                }
                break;

		// Maps close on Close or back and skip the pop-up animation.
		case eGAME_STATE.SHOW_MAPS:
			if (_sButtonName == "Close" || _sButtonName == "UnityBackButton") {
				OnCloseMaps ();
			}
			break;

		case eGAME_STATE.SHOW_EXIT_POPUP:
			if (_sButtonName == "Exit") {
				Debug.Log ("ExitGame");
			} else if (_sButtonName == "PlayOn" || _sButtonName == "UnityBackButton") {
				CloseExitPopUp ();
			} else if (_sButtonName == "FeedBack") {
				GameConfigs2015.mee.sendGmailFeebBack ("Feedback Farming Simualtor 3D", "");
			}
			break;

			// Yes opens the rating; No and Later both suppress the rating prompt shown after level
			// completion.
			case eGAME_STATE.SHOW_RATE:
				if (_sButtonName == "Yes") {
					OnRateItclick ();
				} else if (_sButtonName == "No") {
					OnNoclick ();
				} else if (_sButtonName == "Later" || _sButtonName == "UnityBackButton") {
					OnLaterclick ();
				}
				break;

			case eGAME_STATE.INGAME_EXIT:
				if (_sButtonName == "Exit") {
					OnInGameExitYes ();
				} else if (_sButtonName == "PlayOn" || _sButtonName == "UnityBackButton") {
					CloseInGameExitPopUp ();
				}
				break;

			case eGAME_STATE.FREEROAM_EXIT:
				// In this pop-up Exit restarts through selection and PlayOn plays on.
				if (_sButtonName == "Exit") {
					OnRetryClick();
				} else if (_sButtonName == "PlayOn") {
					OnContinueFreeRoamClick ();
				}
				break;


        }
    }

    /// <summary>
    /// Chooses the tractor or the combiner by vehicle type. With the truck selected none is chosen,
    /// so only the tool animation stops.
    /// </summary>
    private void OnRemoveJointClick()
    {
        VehicleUserController _vehCtrl = null;
        switch (GlobalVariables.mVehicleType)
        {
            case eVEHICLETYPES.TRACTOR_WITH_TRAILOR:
                _vehCtrl = g_Tractor.GetComponent<VehicleUserController>();
                break;
            case eVEHICLETYPES.HARVESTER_COMBINER:
                _vehCtrl = g_Combiner.GetComponent<VehicleUserController>();
                break;
            default:
                break;
        }
        // Requires an attached tool with a ToolsHandler; the button is only visible when a tool is
        // attached.
        g_CurrentlySelectedObj.GetComponent<VehicleUserController>().mg_AttachedTool.GetComponent<ToolsHandler>().StopPlowingAnimation();
        if (_vehCtrl)
        {
            _vehCtrl.OnRemoveJoint();
        }
    }
    /// <summary>
    /// Cycles the controls from buttons to steering to tilt and back to buttons.
    /// </summary>
    private void ChangeInputControls()
    {
        eVEHICLECONTROLS _ctrl = eVEHICLECONTROLS.BUTTONS;
        switch (GlobalVariables.mVehicleControls)
        {
            case eVEHICLECONTROLS.BUTTONS:
                _ctrl = eVEHICLECONTROLS.STEERING;
                break;
            case eVEHICLECONTROLS.STEERING:
                _ctrl = eVEHICLECONTROLS.TILT;
                break;
            case eVEHICLECONTROLS.TILT:
                _ctrl = eVEHICLECONTROLS.BUTTONS;
                break;
        }
        OnInputChangeVehicleController(_ctrl);
    }
    /// <summary>
    /// Hides all three control roots before showing the chosen one and setting the matching button
    /// texture.
    /// </summary>
    private void OnInputChangeVehicleController(eVEHICLECONTROLS _ctrl)
    {
        // Hiding All Contrller Buttons First
        g_VehicleInputHandler_Button.SetActive(false);
        g_VehicleInputHandler_Steering.SetActive(false);
        g_VehicleInputHandler_Tilt.SetActive(false);

        GlobalVariables.mVehicleControls = _ctrl;
        switch (GlobalVariables.mVehicleControls)
        {
            case eVEHICLECONTROLS.BUTTONS:
                g_ChangeControlsButton.GetComponent<GUITexture>().texture = _ChangeControlsTexture[1];
                g_VehicleInputHandler_Button.SetActive(true);
                break;
            case eVEHICLECONTROLS.STEERING:
                g_ChangeControlsButton.GetComponent<GUITexture>().texture = _ChangeControlsTexture[2];
                g_VehicleInputHandler_Steering.SetActive(true);
                break;
            case eVEHICLECONTROLS.TILT:
                g_ChangeControlsButton.GetComponent<GUITexture>().texture = _ChangeControlsTexture[0];
                g_VehicleInputHandler_Tilt.SetActive(true);
                break;
        }
    }
    /// <summary>
    /// Only plowers and harvesters start farming; other tools leave this tap without effect.
    /// </summary>
    private void OnStartToolActivityClick()
    {
        if (GlobalVariables.mToolType == eTOOLTYPE.PLOWER || GlobalVariables.mToolType == eTOOLTYPE.GESTIMPAL_PLOWER || GlobalVariables.mToolType == eTOOLTYPE.WHEAT_HARVESTER || GlobalVariables.mToolType == eTOOLTYPE.CORN_HARVESTER)
        {
            g_CurrentlySelectedObj.GetComponent<VehicleUserController>().StartFarming();
            g_CurrentlySelectedObj.GetComponent<VehicleUserController>().mg_AttachedTool.GetComponent<ToolsHandler>().StartPlowingAnimation();
            ChangeTextureForStartActivityButton();
        }
    }
    /// <summary>
    /// Cycles the selection from tractor to combiner to truck and back to tractor. Each step
    /// switches wheel physics on only for the new vehicle, plays its engine start and sets the
    /// button texture. On levels 3 and 4 the hand hint is cleared once the selection matches the
    /// hint stage in handInsCount.
    /// </summary>
    private void ChangeVehicleButtonClick()
    {
        if (GlobalVariables.mVehicleType == eVEHICLETYPES.TRACTOR_WITH_TRAILOR)
        {
            g_CurrentlySelectedObj = g_Combiner;
            GlobalVariables.mVehicleType = eVEHICLETYPES.HARVESTER_COMBINER;
            SoundsManager.Instance.PlayTractorEngineStart();
            g_Truck.GetComponent<VehicleUserController>().ChangeVehiclesWheelPhysics(false);
            g_Tractor.GetComponent<VehicleUserController>().ChangeVehiclesWheelPhysics(false);
            g_Combiner.GetComponent<VehicleUserController>().ChangeVehiclesWheelPhysics(true);
            g_ChangeVehicleButton.GetComponent<GUITexture>().texture = _ChangeVehicleTexture[2];
        }
        else if (GlobalVariables.mVehicleType == eVEHICLETYPES.MINI_TRUCK)
        {
            g_CurrentlySelectedObj = g_Tractor;
            GlobalVariables.mVehicleType = eVEHICLETYPES.TRACTOR_WITH_TRAILOR;
            SoundsManager.Instance.PlayTractorEngineStart();
            g_Truck.GetComponent<VehicleUserController>().ChangeVehiclesWheelPhysics(false);
            g_Combiner.GetComponent<VehicleUserController>().ChangeVehiclesWheelPhysics(false);
            g_Tractor.GetComponent<VehicleUserController>().ChangeVehiclesWheelPhysics(true);
            g_ChangeVehicleButton.GetComponent<GUITexture>().texture = _ChangeVehicleTexture[1];
        }
        else if (GlobalVariables.mVehicleType == eVEHICLETYPES.HARVESTER_COMBINER)
        {
            g_CurrentlySelectedObj = g_Truck;
            GlobalVariables.mVehicleType = eVEHICLETYPES.MINI_TRUCK;
            SoundsManager.Instance.PlayCarEngineStart();
            g_Combiner.GetComponent<VehicleUserController>().ChangeVehiclesWheelPhysics(false);
            g_Tractor.GetComponent<VehicleUserController>().ChangeVehiclesWheelPhysics(false);
            g_Truck.GetComponent<VehicleUserController>().ChangeVehiclesWheelPhysics(true);
            g_ChangeVehicleButton.GetComponent<GUITexture>().texture = _ChangeVehicleTexture[0];
        }
        // Retargets the camera and rereads the tool type for the new vehicle before the hint
        // checks below.
        OnChangeVehicle();
        if (isHandInsAvaliable)
        {
            if (GlobalVariables.iCurrentLevel == 3)
            {
                if ((handInsCount == 1 && GlobalVariables.mVehicleType == eVEHICLETYPES.HARVESTER_COMBINER) || (handInsCount == 5 && GlobalVariables.mVehicleType == eVEHICLETYPES.TRACTOR_WITH_TRAILOR))
                {
                    HandInstructions(HandInsEnum.NoIns);
                }
            }
            else if (GlobalVariables.iCurrentLevel == 4)
            {
                if (handInsCount == 1 && GlobalVariables.mVehicleType == eVEHICLETYPES.MINI_TRUCK)
                {
                    HandInstructions(HandInsEnum.NoIns);
                    // Invoke calls by name, so renaming invokdeMapIns breaks it without a compile
                    // error. After 1 s the Maps hint replaces the cleared one.
                    Invoke("invokdeMapIns", 1);
                }
            }
        }
    }

	private void invokdeMapIns()
	{
		HandInstructions (HandInsEnum.Maps);
	}

    /// <summary>
    /// Points AutoCam at the selected vehicle and takes the tool type from the ToolsHandler on the
    /// body its HingeJoint connects to. Without a joint the type is NONE. The camera mode and both
    /// tool buttons are then refreshed.
    /// </summary>
    private void OnChangeVehicle()
    {
        bool _isToolAttached = false;
        AutoCam.Instance.target = g_CurrentlySelectedObj.transform;
        GlobalVariables.mToolType = eTOOLTYPE.NONE;
        // A HingeJoint on the vehicle marks a tool as attached.
        if (g_CurrentlySelectedObj.GetComponent<HingeJoint>())
        {
            GlobalVariables.mToolType = g_CurrentlySelectedObj.GetComponent<HingeJoint>().connectedBody.gameObject.GetComponent<ToolsHandler>().mToolTypeLocal;
            _isToolAttached = true;
        }
		CameraTouchMovementControl.Instance.OnChangeCameraPosition(_isToolAttached);
        SetBreakJointButtonVisibilityBasedOnVehicles();
        SetStartActivityButtonVisibilityBasedOnCollision();
    }
    /// <summary>
    /// A full combiner pauses play with instruction 10, then enables the unloader, but only while
    /// the combiner is selected.
    /// </summary>
    public void OnCombinerLoaded()
    {
        // Once the level is complete its screen stays: the instruction would resume play under it.
        if (GlobalVariables.mGameState == eGAME_STATE.LEVEL_COMPLETE)
        {
            return;
        }
        ShowInstruction(10);
        if (GlobalVariables.mVehicleType == eVEHICLETYPES.HARVESTER_COMBINER)
        {
            g_CurrentlySelectedObj.GetComponent<VehicleUserController>().OnUnoaderEnable();
        }
    }
    /// <summary>
    /// These forwarders do nothing when the combiner or trailer was not found in Start.
    /// </summary>
    public void OnUnloadEntryAnimation()
    {
        if (g_Combiner)
        {
            g_Combiner.GetComponent<VehicleUserController>().UnloaderEntryAnimation();
        }
    }
    public void OnUnloadExitAnimation(bool isUnloader)
    {
        if (g_Combiner)
        {
            g_Combiner.GetComponent<VehicleUserController>().UnloaderDisableAnimation(isUnloader);
        }
    }
    public void OnCombinerUnload()
    {
        if (g_Combiner)
        {
            g_Combiner.GetComponent<VehicleUserController>().OnUnloaderDisable();
        }
    }
    public void IncreaseStorageForTrailor()
    {
        if (g_Trailor)
        {
            g_Trailor.GetComponent<ToolsHandler>().OnTrailorIncreaseLoaderValue();
        }
    }
    /// <summary>
    /// Routes a pop-up request by state. Requests for states with no pop-up, such as
    /// LEVEL_COMPLETE, still start the 5-second debounce. For example, a refill request at 0 s
    /// opens the pop-up, another at 3 s is dropped, and one at 5.1 s opens it again.
    /// </summary>
    public void OnEnablePopUp(eGAME_STATE mPopUpState)
    {
        // Debounce: once a pop-up request is accepted, further requests are ignored for 5 s.
        // Update counts this down. The seed question is never dropped: a seeder asks it before it
        // seeds.
        if (enablePopUpTimer > 0 && mPopUpState != eGAME_STATE.WHEAT_CORN_POPUP)
        {
            return;
        }
        // A seed-question request also restarts the debounce.
        enablePopUpTimer = 5.0f;
        switch (mPopUpState)
        {
            case eGAME_STATE.REFILL_POPUP:
                ShowRefillGasPopUp();
                break;
            case eGAME_STATE.LEVEL_COMPLETE:
                break;
            case eGAME_STATE.LEVEL_FAIL:
                break;
            case eGAME_STATE.GAME_PAUSE:
                break;
            case eGAME_STATE.SHOW_ANIMAL_PURCHASE_CLICK:
                break;
            case eGAME_STATE.SHOW_ANIMAL_PURCHASE_FINISHED:
                ShowAnimalPurchaseFinished();
                break;
            case eGAME_STATE.SHOW_ANIMAL_PURCHASE:
                ShowAnimalPurchaseClick();
                break;
            case eGAME_STATE.SHOW_WOOD_LOADING_AREA:
                ShowWoodLoadingAreaPopUp();
                break;
            case eGAME_STATE.SHOW_SELLING_POINT:
                ShowWoodSellingPopUp();
                break;
            case eGAME_STATE.WHEAT_CORN_POPUP:
                ShowSeederPopUp();
                break;
            case eGAME_STATE.SHOW_MAPS:
                OnShowMaps();
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Spends only when the balance covers the cost. With 500 coins and a cost of 200 the balance
    /// becomes 300 and true is returned; with 150 coins nothing changes and false is returned. A
    /// cost equal to the balance is allowed.
    /// </summary>
    private bool CheckForCoins(int coinReq)
    {
        int _coins = PlayerPrefs.GetInt(GlobalVariables.sCoinsAvaliable);
        if (coinReq > _coins)
        {
            return false;
        }
        ChangeCoinCount(-coinReq);
        setCoinsData();
        return true;
    }
    /// <summary>
    /// Adds a signed amount to the stored coins; a negative value spends and a positive value
    /// earns.
    /// </summary>
    private void ChangeCoinCount(int changeVal)
    {
        int _coins = PlayerPrefs.GetInt(GlobalVariables.sCoinsAvaliable);
        _coins += changeVal;
        PlayerPrefs.SetInt(GlobalVariables.sCoinsAvaliable, _coins);
        // Earnings reach LevelsManager only on freestyle levels 3, 7, 9 and 10, and only while the
        // state is GAME_GO. Whether an earning is reported therefore depends on whether this call
        // comes before or after the caller changes the state.
        if (GlobalVariables.mGameMode == eGAMEPLAY_MODE.FREESTYLE && GlobalVariables.mGameState == eGAME_STATE.GAME_GO && changeVal > 0)
        {
            if (GlobalVariables.iCurrentLevel == 3 || GlobalVariables.iCurrentLevel == 7 || GlobalVariables.iCurrentLevel == 9 || GlobalVariables.iCurrentLevel == 10)
            {
                LevelsManager.Instance.UpdateCoin(changeVal);
            }
        }
        setCoinsData();
    }
    /// <summary>
    /// Asks for the seed type; OnCornClick or OnWheatClick records it in mSelectedSeed and resumes
    /// play.
    /// </summary>
    private void ShowSeederPopUp()
    {
        GlobalVariables.mGameState = eGAME_STATE.WHEAT_CORN_POPUP;
        DisableGameplay();
        _SeederPopUp.CallAllAnims();
        SetEnablingUI(_SeederPopUp.gameObject);
    }
    private void CloseSeederPopUp()
    {
        GlobalVariables.mGameState = eGAME_STATE.GAME_GO;
        EnableGamePlay();
        _SeederPopUp.ReverseAll();
        StartCoroutine(WaitBeforeStarting(1.0f, _SeederPopUp.gameObject));
    }
    private void OnCornClick()
    {
        mSelectedSeed = eCrop.Corn;
        CloseSeederPopUp();
    }
    private void OnWheatClick()
    {
        mSelectedSeed = eCrop.Wheat;
        CloseSeederPopUp();
    }
    /// <summary>
    /// Pauses play and shows the refill pop-up.
    /// </summary>
    private void ShowRefillGasPopUp()
    {
        GlobalVariables.mGameState = eGAME_STATE.REFILL_POPUP;
        DisableGameplay();
        _RefillPopUp.CallAllAnims();
        SetEnablingUI(_RefillPopUp.gameObject);
    }
    private void CloseRefilGasPopUp()
    {
        GlobalVariables.mGameState = eGAME_STATE.GAME_GO;
        EnableGamePlay();
        _RefillPopUp.ReverseAll();
        StartCoroutine(WaitBeforeStarting(1.0f, _RefillPopUp.gameObject));
    }
    /// <summary>
    /// If the balance is short, nothing happens and the pop-up stays open. Otherwise the selected
    /// vehicle is refilled, the fuel achievement counter goes up by one and is checked, and the
    /// pop-up closes.
    /// </summary>
    private void OnRefillYesClick()
    {
        if (!CheckForCoins(GlobalVariables.iCoinsRequiredForPetrol))
        {
            return;
        }
            if (g_CurrentlySelectedObj)
            {
                g_CurrentlySelectedObj.GetComponent<VehicleUserController>().RefillPetrol();
            }
            // The counter is kept in PlayerPrefs under the key AchievementsHandler provides, so it
            // survives across sessions.
            int _fuelCount = PlayerPrefs.GetInt(AchievementsHandler.Instance.FuelCount);
            _fuelCount++;
            PlayerPrefs.SetInt(AchievementsHandler.Instance.FuelCount, _fuelCount);
            AchievementsHandler.Instance.CheckForAchievements(eACHIEVEMENT_TAGS.fuel);
            CloseRefilGasPopUp();
        
    }
    private void OnRefillNoClick()
    {
        CloseRefilGasPopUp();
    }
    /// <summary>
    /// Pauses play and shows the animal purchase pop-up for the selected vehicle.
    /// </summary>
    private void ShowAnimalPurchaseClick()
    {
        GlobalVariables.mGameState = eGAME_STATE.SHOW_ANIMAL_PURCHASE;
        DisableGameplay();
        _AnimalPurchasePopUp.CallAllAnims();
        SetEnablingUI(_AnimalPurchasePopUp.gameObject);
    }
    /// <summary>
    /// Works as a toggle. If cows are loaded, the cow price is refunded, the cows are unloaded and
    /// the tick is hidden. If hens are loaded, they are refunded and unloaded, and the cow purchase
    /// goes ahead. With, say, 1000 coins and a cow price of 300, the balance drops to 700, and the
    /// tick moves to the cow position.
    /// </summary>
    private void OnBuyCowClick()
    {
        VehiclesAnimalLoader _loader = g_CurrentlySelectedObj.GetComponent<VehiclesAnimalLoader>();
        VehicleUserController _vehCtrl = g_CurrentlySelectedObj.GetComponent<VehicleUserController>();       
		if(_loader.mLoadedObj == eLOADER.Cow)
		{
			ChangeCoinCount (GlobalVariables.iCoinRequiredForBuyingCow);
			_vehCtrl.OnSellCow ();
			_tickImg.GetComponent<GUITexture>().enabled = false;
			return;
		}
		else if(_loader.mLoadedObj == eLOADER.Hen)
		{
			ChangeCoinCount (GlobalVariables.iCoinRequiredForBuyingHen);
			_vehCtrl.OnSellHen ();
		}
        // A short balance stops here, after any hen refund above has already been applied.
        if (!CheckForCoins(GlobalVariables.iCoinRequiredForBuyingCow))
        {
            return;
        }
		if (_loader != null) 
		{
			_vehCtrl.OnBuyCow ();
		}
        _tickImg.GetComponent<GUITexture>().enabled = true;
        _tickImg.transform.localPosition = _TickPos[1];
    }
    /// <summary>
    /// Mirrors OnBuyCowClick. Loaded hens are refunded, unloaded and untoggled. Loaded cows are
    /// refunded and unloaded before hens are bought, and the tick marks the hen position.
    /// </summary>
    private void OnBuyHenClick()
    {
          VehiclesAnimalLoader _loader = g_CurrentlySelectedObj.GetComponent<VehiclesAnimalLoader>();
          VehicleUserController _vehCtrl = g_CurrentlySelectedObj.GetComponent<VehicleUserController>();   
        if (_loader.mLoadedObj == eLOADER.Cow)
        {
            ChangeCoinCount(GlobalVariables.iCoinRequiredForBuyingCow);
			_vehCtrl.OnSellCow ();
        }
        else if (_loader.mLoadedObj == eLOADER.Hen)
        {
            ChangeCoinCount(GlobalVariables.iCoinRequiredForBuyingHen);
            _vehCtrl.OnSellHen();
            _tickImg.GetComponent<GUITexture>().enabled = false;
            return;
        }
        // A short balance stops here, after any cow refund above has already been applied.
        if (!CheckForCoins(GlobalVariables.iCoinRequiredForBuyingHen))
        {
            return;
        }
        if (g_CurrentlySelectedObj.GetComponent<VehiclesAnimalLoader>())
        {
            g_CurrentlySelectedObj.GetComponent<VehicleUserController>().OnBuyHen();
        }
        _tickImg.GetComponent<GUITexture>().enabled = true;
        _tickImg.transform.localPosition = _TickPos[0];		
    }
    /// <summary>
    /// Keeps whatever was bought and closes the pop-up without a refund.
    /// </summary>
    private void OnAnimalPurchaseOkClick()
    {
        _tickImg.GetComponent<GUITexture>().enabled = false;
        GlobalVariables.mGameState = eGAME_STATE.GAME_GO;
        EnableGamePlay();
        _AnimalPurchasePopUp.ReverseAll();
        StartCoroutine(WaitBeforeStarting(1.0f, _AnimalPurchasePopUp.gameObject));
    }
    /// <summary>
    /// Cancel refunds the loaded animal type at its price and unloads it before closing, so leaving
    /// this way undoes the purchase.
    /// </summary>
    private void CloseAnimalPurchasePopUp()
    {
        VehiclesAnimalLoader _loader = g_CurrentlySelectedObj.GetComponent<VehiclesAnimalLoader>();
        VehicleUserController _vehCtrl = g_CurrentlySelectedObj.GetComponent<VehicleUserController>();   
        if (_loader.mLoadedObj == eLOADER.Cow)
        {
            ChangeCoinCount(GlobalVariables.iCoinRequiredForBuyingCow);
            _vehCtrl.OnSellCow();
            _tickImg.GetComponent<GUITexture>().enabled = false;
        }
        else if (_loader.mLoadedObj == eLOADER.Hen)
        {
            ChangeCoinCount(GlobalVariables.iCoinRequiredForBuyingHen);
            _vehCtrl.OnSellHen();
            _tickImg.GetComponent<GUITexture>().enabled = false;
        }
        GlobalVariables.mGameState = eGAME_STATE.GAME_GO;
        EnableGamePlay();
        _AnimalPurchasePopUp.ReverseAll();
        StartCoroutine(WaitBeforeStarting(1.0f, _AnimalPurchasePopUp.gameObject));
    }
    /// <summary>
    /// Sets the reward by the loaded animal type, adds a fixed 2 cows or 10 hens to the farm totals
    /// and reads deliveredCount before the vehicle is emptied. A vehicle without a loader, or
    /// carrying something else, leaves rewardAmount at its previous value.
    /// </summary>
    private void ShowAnimalPurchaseFinished()
    {
        if (g_CurrentlySelectedObj.GetComponent<VehiclesAnimalLoader>())
        {
            if (g_CurrentlySelectedObj.GetComponent<VehiclesAnimalLoader>().mLoadedObj == eLOADER.Cow)
            {
                rewardAmount = GlobalVariables.iRewardForCow;
                GlobalVariables.iAvailableCow += 2;
				isHen = false;
				// The goal checks report this count once the pop-up closes.
				deliveredCount = g_CurrentlySelectedObj.GetComponent<VehiclesAnimalLoader>().mi_LoadedObjectCount;
				Debug.Log ("Cow Coujnt-- " + deliveredCount);
                g_CurrentlySelectedObj.GetComponent<VehicleUserController>().OnSellCow();
            }
            else if (g_CurrentlySelectedObj.GetComponent<VehiclesAnimalLoader>().mLoadedObj == eLOADER.Hen)
            {
                rewardAmount = GlobalVariables.iRewardForHen;
                GlobalVariables.iAvaliableHen += 10;
				isHen = true;
				deliveredCount = g_CurrentlySelectedObj.GetComponent<VehiclesAnimalLoader>().mi_LoadedObjectCount;
				Debug.Log ("Hen Coujnt-- " + deliveredCount);
                g_CurrentlySelectedObj.GetComponent<VehicleUserController>().OnSellHen();
            }
        }
        // The text shows exactly the amount that OnAnimalPurchaseFinishedClose will pay.
        _rewardAmountText.text = rewardAmount + "";
        GlobalVariables.mGameState = eGAME_STATE.SHOW_ANIMAL_PURCHASE_FINISHED;
        DisableGameplay();
        SetEnablingUI(_AnimalsPurchaseFinsihedPopUp.gameObject);
        _AnimalsPurchaseFinsihedPopUp.CallAllAnims();
    }
    /// <summary>
    /// Pays the shown reward; the hen or cow goal check runs when WaitBeforeStarting ends, 1 s
    /// later.
    /// </summary>
    private void OnAnimalPurchaseFinishedClose()
    {
        ChangeCoinCount(rewardAmount);
        GlobalVariables.mGameState = eGAME_STATE.GAME_GO;
        EnableGamePlay();
        _AnimalsPurchaseFinsihedPopUp.ReverseAll();
        StartCoroutine(WaitBeforeStarting(1.0f, _AnimalsPurchaseFinsihedPopUp.gameObject));
    }
	/// <summary>
	/// Maps swap layers directly, with no open or close animation, and hide the coin shop
	/// meanwhile.
	/// </summary>
	private void OnShowMaps()
	{
		GlobalVariables.mGameState = eGAME_STATE.SHOW_MAPS;
		SetEnablingUI (_MapsUI);
		SetDisablingUI (g_CoinShopUI);
		DisableGameplay ();

	}
	private void OnCloseMaps()
	{
		SetEnablingUI (g_CoinShopUI);
		SetDisablingUI (_MapsUI);
		EnableGamePlay ();
		GlobalVariables.mGameState = eGAME_STATE.GAME_GO;
	}
    /// <summary>
    /// Shows the loading pop-up with the loaded count reset to 0 on the labels.
    /// </summary>
    private void ShowWoodLoadingAreaPopUp()
    {
        GlobalVariables.mGameState = eGAME_STATE.SHOW_WOOD_LOADING_AREA;
        DisableGameplay();
        SetEnablingUI(_WoodLoadPopUp.gameObject);
        _WoodLoadPopUp.CallAllAnims();
        UpdateWoodCount(0);
        return;
    }
    /// <summary>
    /// Close or back cancels loading: the vehicle's load goes back to the stock and SellWood is
    /// called on the vehicle. OK in WoodLoadOkClick keeps the load instead.
    /// </summary>
    private void WoodLoadingPopUpClose()
    {
        VehiclesAnimalLoader _loader = g_CurrentlySelectedObj.GetComponent<VehiclesAnimalLoader>();
        mi_AvailableWood += _loader.mi_LoadedObjectCount;
        VehicleUserController _vehCtrl = g_CurrentlySelectedObj.GetComponent<VehicleUserController>();
		_vehCtrl.SellWood ();
        UpdateWoodCount(0);
        GlobalVariables.mGameState = eGAME_STATE.GAME_GO;
        EnableGamePlay();
        _WoodLoadPopUp.ReverseAll();
        StartCoroutine(WaitBeforeStarting(1.0f, _WoodLoadPopUp.gameObject));
    }

    private void WoodLoadOkClick()
    {
        GlobalVariables.mGameState = eGAME_STATE.GAME_GO;
        EnableGamePlay();
        _WoodLoadPopUp.ReverseAll();
        StartCoroutine(WaitBeforeStarting(1.0f, _WoodLoadPopUp.gameObject));
    }
    /// <summary>
    /// Loads one bunch while stock remains and the loader has room, then sets the truck's filled
    /// capacity in proportion to the bunches loaded. The labels refresh even when the load is
    /// refused.
    /// </summary>
    private void AddWood()
    {
        VehiclesAnimalLoader _loader = g_CurrentlySelectedObj.GetComponent<VehiclesAnimalLoader>();
        VehicleUserController _vehCtrl = g_CurrentlySelectedObj.GetComponent<VehicleUserController>();
        if (_loader && _vehCtrl && mi_AvailableWood > 0 && _loader.mi_LoadedObjectCount < _loader.WoodBunchArray.Length)
        {
            _vehCtrl.OnLoadWood();
            // The float cast avoids integer division. With 5 of 20 bunches and a total capacity of
            // 100, the result is RoundToInt(0.25 * 100), or 25; without the cast, 5 / 20 would
            // give 0.
            _vehCtrl.mi_FilledCapacityOfTruck = Mathf.RoundToInt((float)_loader.mi_LoadedObjectCount / _loader.WoodBunchArray.Length * _vehCtrl.mi_TotalCapacityOfTruck);
            mi_AvailableWood--;
        }
        UpdateWoodCount(_loader.mi_LoadedObjectCount);
    }
    /// <summary>
    /// Returns one bunch to stock and recomputes the filled capacity the same way as AddWood.
    /// </summary>
    private void RemoveWood()
    {
        VehiclesAnimalLoader _loader = g_CurrentlySelectedObj.GetComponent<VehiclesAnimalLoader>();
        VehicleUserController _vehCtrl = g_CurrentlySelectedObj.GetComponent<VehicleUserController>();
        if (_loader && _vehCtrl && _loader.mi_LoadedObjectCount > 0)
        {
            mi_AvailableWood++;
            _vehCtrl.OnUnloadWood();
            _vehCtrl.mi_FilledCapacityOfTruck = Mathf.RoundToInt((float)_loader.mi_LoadedObjectCount / _loader.WoodBunchArray.Length * _vehCtrl.mi_TotalCapacityOfTruck);
        }
        UpdateWoodCount(_loader.mi_LoadedObjectCount);
    }
    private void updateAvalaibaleWoodCount()
    {
        gAvailableWood.text = "" + mi_AvailableWood;
    }
    private void UpdateWoodCount(int woodLoaded)
    {
        gAvailableWood.text = "" + mi_AvailableWood;
        gLoadedWood.text = "" + woodLoaded;
        // The maximum label is fixed at 20, whatever the length of WoodBunchArray.
        gMaxWoodLoaded.text = "20";
    }
    private void ShowWoodSellingPopUp()
    {
        DisableGameplay();
        SetEnablingUI(_SellingPointPopUp.gameObject);
        _SellingPointPopUp.CallAllAnims();
        GlobalVariables.mGameState = eGAME_STATE.SHOW_SELLING_POINT;
        SetCostForSellingGoods();
    }
    /// <summary>
    /// Prices only a wood load: count times iWoodSellingCost, so 8 bunches at 50 give 400. For any
    /// other load, the labels and the total keep their previous values.
    /// </summary>
    private void SetCostForSellingGoods()
    {
        VehiclesAnimalLoader _loader = g_CurrentlySelectedObj.GetComponent<VehiclesAnimalLoader>();
        VehicleUserController _vehCtrl = g_CurrentlySelectedObj.GetComponent<VehicleUserController>();
        if (_loader && _vehCtrl && (_loader.mLoadedObj == eLOADER.Wood))
        {
            totalCoinGained = _loader.mi_LoadedObjectCount * GlobalVariables.iWoodSellingCost;
            _gSellingCost.text = GlobalVariables.iWoodSellingCost + "";
            _gSellingCount.text = _loader.mi_LoadedObjectCount + "";
            _gSellingTotalCost.text = totalCoinGained + "";
        }
    }

    private void closeWoodSellingPopUp()
    {
        EnableGamePlay();
        _SellingPointPopUp.ReverseAll();
        GlobalVariables.mGameState = eGAME_STATE.GAME_GO;
        StartCoroutine(WaitBeforeStarting(1.0f, _SellingPointPopUp.gameObject));
    }
    /// <summary>
    /// Pays the quoted total and clears it, then closes the pop-up. The coins are credited before
    /// closeWoodSellingPopUp sets GAME_GO.
    /// </summary>
    private void OnSellWoodClick()
    {
        ChangeCoinCount(totalCoinGained);
        totalCoinGained = 0;
        UpdateWoodCount(0);
        closeWoodSellingPopUp();
        // The delivered count must be read before SellWood runs on the last line.
        VehicleUserController _vehCtrl = g_CurrentlySelectedObj.GetComponent<VehicleUserController>();
        if (GlobalVariables.mGameMode == eGAMEPLAY_MODE.FREESTYLE)
        {
            VehiclesAnimalLoader _loader = g_CurrentlySelectedObj.GetComponent<VehiclesAnimalLoader>();
			deliveredCount = _loader.mi_LoadedObjectCount;
            // Invoke by name: the wood goal is updated 1.5 s later, after the pop-up has closed.
            Invoke("CehckForLevleCompleteWood", 1.5f);
        }
        _vehCtrl.SellWood();
    }
    private void CehckForLevleCompleteWood()
    {
        LevelsManager.Instance.UpdateWood(deliveredCount);
    }
	private void CehckForLevleCompleteHen()
	{
		LevelsManager.Instance.UpdateHen(deliveredCount);
	}
	private void CehckForLevleCompleteCow()
	{
		LevelsManager.Instance.UpdateCow(deliveredCount);
	}

	private void ShowFeedBackPopUp()
	{
		GameConfigs2015.mee.sendGmailFeebBack ("Feedback Farming Simualtor 3D", "");
	}

	/// <summary>
	/// Hides whichever result screen _prevState names, so the exit pop-up is shown alone.
	/// </summary>
	private void showExitPopUp()
	{
		GlobalVariables.mGameState = eGAME_STATE.SHOW_EXIT_POPUP;

		if (_prevState == eGAME_STATE.LEVEL_COMPLETE) {
			SetDisablingUI (LevelCompleted.gameObject);
		} else if (_prevState == eGAME_STATE.LEVEL_FAIL) {
			SetDisablingUI (LevelFailed.gameObject);
		}

		SetEnablingUI (_UIExitPopUp.gameObject);
		_UIExitPopUp.CallAllAnims ();
	}

	/// <summary>
	/// Restores the hidden result screen and its state; the pop-up is taken off the visible layer
	/// at once, without waiting for its animation.
	/// </summary>
	private void CloseExitPopUp()
	{
		if (_prevState == eGAME_STATE.LEVEL_COMPLETE) {
			SetEnablingUI (LevelCompleted.gameObject);
		} else if (_prevState == eGAME_STATE.LEVEL_FAIL) {
			SetEnablingUI (LevelFailed.gameObject);
		}

		GlobalVariables.mGameState = _prevState;
		_UIExitPopUp.ReverseAll ();
		SetDisablingUI (_UIExitPopUp.gameObject);
	}
    /// <summary>
    /// Pauses play and shows the pause page; Resume undoes each step.
    /// </summary>
    private void OnPauseClick()
    {
        SteeringWheel.SetActive(false);
        DisableGameplay();
        SetEnablingUI(_pausePage.gameObject);
        _pausePage.CallAllAnims();
        GlobalVariables.mGameState = eGAME_STATE.GAME_PAUSE;
    }

	/// <summary>
	/// Pauses play behind the free-roam exit pop-up and requests an ad 0.75 s later.
	/// </summary>
	private void ShowInFreeRoamExitPopUp()
	{
		Debug.Log ("-------- FR ------ AD");
		SteeringWheel.SetActive (false);
		DisableGameplay();
		SetEnablingUI(FreeRoamExitPopUp.gameObject);
		FreeRoamExitPopUp.CallAllAnims ();
		GlobalVariables.mGameState = eGAME_STATE.FREEROAM_EXIT;
		Invoke ("ShowFreeRoam_Ad",0.75f);
	}

	public void ShowFreeRoam_Ad()
	{
		AdsManager.mee.LF_WITH_DELAY ();
	}

	private void OnExitFreeroamClick()
	{
		OnHomeClick ();
	}

	/// <summary>
	/// Resumes free roam. The pop-up is hidden after 0.5 s, which is shorter than the 1 s other
	/// pop-ups use.
	/// </summary>
	private void OnContinueFreeRoamClick()
	{
		SteeringWheel.SetActive (true);
		EnableGamePlay ();
		FreeRoamExitPopUp.ReverseAll ();
		GlobalVariables.mGameState = eGAME_STATE.GAME_GO;
		StartCoroutine (WaitBeforeStarting (0.5f, FreeRoamExitPopUp.gameObject));
	}

	private void ShowInGameExitPopUp()
	{
		SteeringWheel.SetActive (false);
		DisableGameplay ();
		// The pop-up can be opened from pause, so the pause page is hidden first.
		SetDisablingUI (_pausePage.gameObject);
		SetEnablingUI(InGameExitPopUp.gameObject);
		InGameExitPopUp.CallAllAnims ();
		GlobalVariables.mGameState = eGAME_STATE.INGAME_EXIT;
	}

	/// <summary>
	/// Confirming the exit fails the level rather than leaving the scene.
	/// </summary>
	private void OnInGameExitYes()
	{
		SetDisablingUI (InGameExitPopUp.gameObject);
		GlobalVariables.mGameState = eGAME_STATE.LEVEL_FAIL;
		OnLevelFailed ();
	}

	private void CloseInGameExitPopUp()
	{
		SteeringWheel.SetActive (true);
		EnableGamePlay ();
		InGameExitPopUp.ReverseAll ();
		GlobalVariables.mGameState = eGAME_STATE.GAME_GO;
		StartCoroutine (WaitBeforeStarting (0.5f, InGameExitPopUp.gameObject));
	}

	/// <summary>
	/// Blocks further taps, starts a 0.75 s camera fade and loads LoadingScene after 0.5 s. The
	/// scene to open after loading is passed through GlobalVariables.sSceneToBeLoaded.
	/// </summary>
	private void OnHomeClick()
	{
		isTouchEnabled = false;
		iTween.CameraFadeTo (0.85f, 0.75f);
		GlobalVariables.sSceneToBeLoaded = "MenuScene";
		Invoke ("ChangeScene", 0.5f);
	}

	private void ChangeScene()
	{
		Application.LoadLevel ("LoadingScene");
	}

    private void OnResumeClick()
    {
        SteeringWheel.SetActive(true);
        EnableGamePlay();        
        _pausePage.ReverseAll();
        GlobalVariables.mGameState = eGAME_STATE.GAME_GO;
        StartCoroutine(WaitBeforeStarting(1.0f, _pausePage.gameObject));
    }
    /// <summary>
    /// Same as OnHomeClick, but the next scene is vehicle selection.
    /// </summary>
    private void OnRetryClick()
    {
		isTouchEnabled = false;
		iTween.CameraFadeTo (0.85f, 0.75f);
		GlobalVariables.sSceneToBeLoaded = "VehicleSelectionPage";
		Invoke ("ChangeScene", 0.5f);
	}

	private void OnSoundClick()
	{
		GetComponent<MuteSound>().OnSoundButtonclick ();
	}
    /// <summary>
    /// Loads at once, without a fade, and relies on OnLevelCompleted having already advanced
    /// iCurrentLevel.
    /// </summary>
    private void OnNextLevel()
    {
		Debug.Log ("Next LEvel No -- " + GlobalVariables.iCurrentLevel);
		GlobalVariables.sSceneToBeLoaded = "VehicleSelectionPage";
		Application.LoadLevel ("LoadingScene");
    }
    private void OnShareClick()
    {
        FBLoginButton.Obj.extClick("shareOnly");
		GameConfigs2015.shareNew ();
    }
    private void OnLikeClick()
    {
        Application.OpenURL("https://studio.example/");
    }
    private void ShowShopPopUp()
    {
        GlobalVariables.mGameState = eGAME_STATE.SHOW_SHOP;
        DisableGameplay();
        SetEnablingUI(_ShopPage.gameObject);
        _ShopPage.CallAllAnims();
        _ShopPage.gameObject.GetComponent<ShopPageChangeText>().OnStartChangeTextForShop();
    }
    /// <summary>
    /// The coin label is reread from PlayerPrefs after the shop closes.
    /// </summary>
    private void OnShopClose()
    {
        EnableGamePlay();
        GlobalVariables.mGameState = eGAME_STATE.GAME_GO;
        _ShopPage.ReverseAll();
        StartCoroutine(WaitBeforeStarting(1.0f, _ShopPage.gameObject));
        setCoinsData();
    }
	/// <summary>
	/// Slides the task panel to the origin over 0.25 s; OnCloseTask slides it back to y 0.4, and
	/// TaskButton alternates between the two.
	/// </summary>
	private void OnOpenTask()
	{
		isTaskOpened = true;
		iTween.MoveTo(this._TaskPopUp, iTween.Hash("position", Vector3.zero, "time", 0.25f, "easetype", iTween.EaseType.linear));
	}
	private void OnCloseTask()
	{
		isTaskOpened = false;
		iTween.MoveTo(this._TaskPopUp, iTween.Hash("position", new Vector3(0.0f,0.4f,0.0f), "time", 0.25f, "easetype", iTween.EaseType.linear));
	}
    /// <summary>
    /// Shows the fail screen and stops the engine sound. PlaySoundForVehicle returns early in
    /// LEVEL_FAIL, so the sound stays off. The fail ad is requested 0.9 s later.
    /// </summary>
    public void OnLevelFailed()
    {
		DisableGameplay();
        SoundsManager.Instance.OnShutterOpenSound();
        GlobalVariables.mGameState = eGAME_STATE.LEVEL_FAIL;
        SetDisablingUI(g_CoinShopUI);
        SetEnablingUI(LevelFailed.gameObject);
        LevelFailed.CallAllAnims();
		stopSound ();
        PlayerPrefs.SetString(Mygameprefs.Is_GameNew, "false");
		Invoke ("levelFailAdd",0.9f);

    }
	void levelCompleteAdd()
	{
		Debug.Log("LC ---- AD --- ");
		AdsManager.mee.LC_WITH_DELAY ();
	}

	void levelFailAdd()
	{
		Debug.Log("LF ---- AD --- ");
		AdsManager.mee.LF_WITH_DELAY ();
	}
    /// <summary>
    /// Sets the state first, so engine sound stops updating. It credits the reward to coins and to
    /// the lifetime total, shows the completion screen and pushes the total to the leaderboard.
    /// Scenes without a next button stop there. Otherwise the level counter and the unlocks
    /// advance, and the rate check runs 1 s later.
    /// </summary>
    public void OnLevelCompleted()
    {
        if (Application.loadedLevelName != "IntroScene")
        {
            LCVideoCanvas.SetActive(true);
        }
        GlobalVariables.mGameState = eGAME_STATE.LEVEL_COMPLETE;

        // Calculating All Rewards of Game
        int rewards = PlayerPrefs.GetInt("TotalRewardsInGame");
		rewards += iLevelCompleteReward;
        PlayerPrefs.SetInt("TotalRewardsInGame", rewards);
        _LevelCompleteReward.text = "$" + iLevelCompleteReward;
        // The state is already LEVEL_COMPLETE, so this reward is not reported to LevelsManager.
        ChangeCoinCount(iLevelCompleteReward);
        PlayerPrefs.SetString(Mygameprefs.Is_GameNew, "false");
        DisableGameplay();
        SetDisablingUI(g_CoinShopUI);
        SoundsManager.Instance.OnShutterCloseSound();        
        SetEnablingUI(LevelCompleted.gameObject);
		LevelCompleted.CallAllAnims();
		stopSound ();

		if (GlobalVariables.iCurrentLevel == 1) {
			AchievementsHandler.Instance.CheckForAchievements (eACHIEVEMENT_TAGS.Com_1st_Levels);
		}
		AdsManager.mee.PushLeaderBoardScore (PlayerPrefs.GetInt ("TotalRewardsInGame"));
		// Without a next button the counter, unlocks, achievements and rate prompt are all
		// skipped, and Retry therefore does not step back.
		if (_NextLevelBtn == null) {
			return;
		}
		if(GlobalVariables.iCurrentLevel == GlobalVariables.iTotalLevels)
		{
			_NextLevelBtn.enabled = false;
		}
		else
		{
			_NextLevelBtn.enabled = true;
		}
		// With 10 levels, finishing level 4 moves the counter to 5, and Retry steps it back to 4.
		// Finishing level 10 hides the next button and clamps 11 to 10, so Retry does not
		// decrement it.
		GlobalVariables.iCurrentLevel++;
		if (GlobalVariables.iCurrentLevel > GlobalVariables.iTotalLevels) 
		{
			GlobalVariables.iCurrentLevel = GlobalVariables.iTotalLevels;
		}
		// The unlocked count only grows, so replaying an earlier level never lowers it.
		if (PlayerPrefs.GetInt (GlobalVariables.sTotalUnlockedLevels) < GlobalVariables.iCurrentLevel) 
		{
			PlayerPrefs.SetInt (GlobalVariables.sTotalUnlockedLevels, GlobalVariables.iCurrentLevel);
		}
		AchievementsHandler.Instance.CheckForAchievements (eACHIEVEMENT_TAGS.Unlock_5Levels);
		AchievementsHandler.Instance.CheckForAchievements (eACHIEVEMENT_TAGS.Unlock_AllLevels);
		Invoke ("CallRateAfterLEvelComplete",1.0f);
    }

	/// <summary>
	/// Runs after iCurrentLevel has already advanced, so counter 4 means level 3 was just finished.
	/// The rate prompt appears on counters 4, 7 and 10 until the player rates or declines. After
	/// that, counters 5 and 9 offer unlocking all levels while some are still locked. A completion
	/// ad follows in every case.
	/// </summary>
	private void CallRateAfterLEvelComplete()
	{
		if ((PlayerPrefs.GetInt ("RateGame") == 0 && PlayerPrefs.GetInt ("CallRateAfterExit") == 0)) {
			if(GlobalVariables.iCurrentLevel == 4)
			{
				ratePopUpEnable (1);
			}
			if(GlobalVariables.iCurrentLevel == 7)
			{
				ratePopUpEnable (2);
			}
			if(GlobalVariables.iCurrentLevel == 10)
			{
				ratePopUpEnable (3);
			}
			Invoke ("levelCompleteAdd", 0.5f);
		}
		else 
		{
			if (GlobalVariables.iCurrentLevel == 5 || GlobalVariables.iCurrentLevel == 9) 
			{
				if(PlayerPrefs.GetInt (GlobalVariables.sTotalUnlockedLevels) < GlobalVariables.iTotalLevels)
				{
					NativePopUp.myScript.UnLockAllLevels ();
					Invoke ("levelCompleteAdd", 0.5f);
				}

				else{
					Invoke ("levelCompleteAdd", 0.1f);
				}

					
			} 
			else 
			{
				Invoke ("levelCompleteAdd", 0.1f);
			}
		}
	}

	private void ratePopUpEnable(int ratePopUpNo)
	{
		NativePopUp.myScript.Show_Rate1 ();
	}

	/// <summary>
	/// Setting RateGame to 1 stops the rate prompt that follows level completion.
	/// </summary>
	private void OnRateItclick()
	{
		PlayerPrefs.SetInt ("RateGame", 1);
		CloseRatePopUp ();
		AdsManager.mee.rateMeURL ();
		Debug.Log ("Rate called");
	}

	/// <summary>
	/// No and Later write the same flags, so either one stops the prompt from
	/// CallRateAfterLEvelComplete.
	/// </summary>
	private void OnNoclick()
	{
		PlayerPrefs.SetInt ("RateGame", 0);
		PlayerPrefs.SetInt ("CallRateAfterExit", 1);
		CloseRatePopUp ();
	}

	private void OnLaterclick()
	{
		PlayerPrefs.SetInt ("RateGame", 0);
		PlayerPrefs.SetInt ("CallRateAfterExit", 1);
		CloseRatePopUp ();
	}

	/// <summary>
	/// Returns to the completion screen and its state.
	/// </summary>
	private void CloseRatePopUp()
	{
		GlobalVariables.mGameState = eGAME_STATE.LEVEL_COMPLETE;
		SetDisablingUI (_ratePopUP.gameObject);
		SetEnablingUI (LevelCompleted.gameObject);
		_ratePopUP.ReverseAll ();
	}
    /// <summary>
    /// Plays engine sound based on the absolute vertical input of the selected vehicle. Above 0.05
    /// the moving clip plays at a volume equal to the input, so an input of 0.6 gives volume 0.6.
    /// At 0.05 or below the idle clip plays at volume 1. The truck uses the car clips and every
    /// other type uses the tractor clips.
    /// </summary>
    private void PlaySoundForVehicle()
    {
		if (GlobalVariables.mGameState == eGAME_STATE.LEVEL_FAIL || GlobalVariables.mGameState == eGAME_STATE.LEVEL_COMPLETE || g_CurrentlySelectedObj == null)
        {
			return;
        }

		VehicleUserController _veh = g_CurrentlySelectedObj.GetComponent<VehicleUserController> ();
		if (_veh == null) {
			return;
		}
		float _val = Mathf.Abs (_veh.f_VerticalInput);
		// Clips are swapped only when the input crosses 0.05, so the clip keeps playing while the
		// volume follows the input.
		if (_val > 0.05f) 
		{
			if (isIdleSound) {
				isIdleSound = false;
				if(_veh.mVehicleTypeLocal == eVEHICLETYPES.MINI_TRUCK)
				{
					_AudSource.clip = _carMoving;
				}
				else
				{
					_AudSource.clip = _TractorMoving;
				}
				_AudSource.Play ();
			}
			_AudSource.volume = _val;
			return;
		}
		else
		{
			if(!isIdleSound)
			{
				isIdleSound = true;
				_AudSource.volume = 1;
				if(_veh.mVehicleTypeLocal == eVEHICLETYPES.MINI_TRUCK)
				{
					_AudSource.clip = _carIdle;
				}
				else
				{
					_AudSource.clip = _TractorIdle;
				}
				_AudSource.Play ();
			}
		}
    }

	/// <summary>
	/// Stops whatever clip is playing; PlaySoundForVehicle stays idle afterwards because both
	/// result states return early.
	/// </summary>
	private void stopSound()
	{
		_AudSource.Stop ();
	}


}
