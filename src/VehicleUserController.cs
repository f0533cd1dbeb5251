using UnityEngine;

/// <summary>
/// One vehicle (tractor, truck or combiner): driving, fuel, attaching tools, the places it drives
/// into, the truck's load and the combiner's unloader.
/// </summary>
public class VehicleUserController : MonoBehaviour
{
    public eVEHICLETYPES mVehicleTypeLocal;
    /// <summary>
    /// The root of the attached tool, which holds its ToolsHandler.
    /// </summary>
    [HideInInspector]
    public GameObject mg_AttachedTool;
    [HideInInspector]
    public bool mb_IsToolAttached;
    [HideInInspector]
    public bool mb_IsToolStartActivityVisible;
    [HideInInspector]
    public bool mb_IsToolStartActivityFarming;
    /// <summary>
    /// From 0 to 100.
    /// </summary>
    [HideInInspector]
    public float mf_PetrolAvaliablePercentage = 100f;
    /// <summary>
    /// This frame's throttle, negative backwards; 0 while the vehicle is not driven.
    /// </summary>
    [HideInInspector]
    public float f_VerticalInput;
    [HideInInspector]
    public int mi_FilledCapacityOfTruck;
    public int mi_TotalCapacityOfTruck = 100;

    [Space(10)]
    [SerializeField]
    private float mf_Speed = 8f;
    /// <summary>
    /// Degrees per second at full throttle.
    /// </summary>
    [SerializeField]
    private float mf_TurnSpeed = 60f;
    /// <summary>
    /// Percent of the tank burnt per unit of distance.
    /// </summary>
    [SerializeField]
    private float mf_PetrolPerUnit = 0.05f;

    /// <summary>
    /// The combiner's "TriggerForUnloading", inactive in the scene until the combiner is full.
    /// </summary>
    [Space(10)]
    [SerializeField]
    private GameObject g_UnloadingTrigger;
    [SerializeField]
    private GameObject g_UnloaderPipe;
    [SerializeField]
    private Vector3 v_PipeRestRotation = Vector3.zero;
    [SerializeField]
    private Vector3 v_PipeOutRotation = new Vector3(0f, -90f, 0f);
    /// <summary>
    /// Seconds between two units handed over to the trailer.
    /// </summary>
    [SerializeField]
    private float mf_UnloadStepTime = 0.1f;

    private bool mb_IsWheelPhysicsOn;
    private bool mb_IsHeld;
    private VehiclesAnimalLoader _loader;
    /// <summary>
    /// The full harvester the unloader was enabled for: it may be detached before the trailer comes.
    /// </summary>
    private ToolsHandler _UnloadingTool;

    void Awake()
    {
        _loader = GetComponent<VehiclesAnimalLoader>();
    }

    void Update()
    {
        if (!mb_IsWheelPhysicsOn || mb_IsHeld || GlobalVariables.mGameState != eGAME_STATE.GAME_GO || mf_PetrolAvaliablePercentage <= 0f)
        {
            f_VerticalInput = 0f;
            return;
        }
        f_VerticalInput = Input.GetAxis("Vertical");
        if (GamePlayManager.Instance.mb_IsReverse)
        {
            f_VerticalInput = -f_VerticalInput;
        }
        // Driving forward is what the level's "Accel" hand hint asks for, so it ends the hint.
        if (f_VerticalInput > 0f && GamePlayManager.Instance._mHandInsEnum == GamePlayManager.HandInsEnum.Accel)
        {
            GamePlayManager.Instance.HandInstructions(GamePlayManager.HandInsEnum.NoIns);
        }
        // Turning scales with the throttle, so a standing vehicle does not spin and reversing
        // steers the other way.
        transform.Rotate(new Vector3(0f, Input.GetAxis("Horizontal") * mf_TurnSpeed * f_VerticalInput * Time.deltaTime, 0f));
        float _distance = f_VerticalInput * mf_Speed * Time.deltaTime;
        transform.position += transform.forward * _distance;
        mf_PetrolAvaliablePercentage = Mathf.Max(0f, mf_PetrolAvaliablePercentage - Mathf.Abs(_distance) * mf_PetrolPerUnit);
    }

    void OnTriggerEnter(Collider _col)
    {
        if (GamePlayManager.Instance.g_CurrentlySelectedObj != gameObject)
        {
            return;
        }
        switch (_col.gameObject.name)
        {
            case "JointTrigger":
                AttachTool(_col);
                break;
            case "PetrolPump":
                GamePlayManager.Instance.OnEnablePopUp(eGAME_STATE.REFILL_POPUP);
                break;
        }
        if (mVehicleTypeLocal != eVEHICLETYPES.MINI_TRUCK)
        {
            return;
        }
        switch (_col.gameObject.name)
        {
            // The truck carries one kind of load: animals and wood never share it.
            case "AnimalPoint":
                if (_loader.mLoadedObj != eLOADER.Wood)
                {
                    GamePlayManager.Instance.OnEnablePopUp(eGAME_STATE.SHOW_ANIMAL_PURCHASE);
                }
                break;
            case "AnimalFarm":
                if (_loader.mLoadedObj == eLOADER.Hen || _loader.mLoadedObj == eLOADER.Cow)
                {
                    GamePlayManager.Instance.OnEnablePopUp(eGAME_STATE.SHOW_ANIMAL_PURCHASE_FINISHED);
                }
                break;
            case "WoodPoint":
                if (_loader.mLoadedObj == eLOADER.None || _loader.mLoadedObj == eLOADER.Wood)
                {
                    GamePlayManager.Instance.OnEnablePopUp(eGAME_STATE.SHOW_WOOD_LOADING_AREA);
                }
                break;
            case "SellingPoint":
                if (_loader.mLoadedObj == eLOADER.Wood)
                {
                    GamePlayManager.Instance.OnEnablePopUp(eGAME_STATE.SHOW_SELLING_POINT);
                }
                break;
        }
    }

    /// <summary>
    /// The trigger is a child of the tool's root, which holds the ToolsHandler and the Rigidbody.
    /// </summary>
    private void AttachTool(Collider _col)
    {
        GameObject _toolObj = _col.transform.parent.gameObject;
        ToolsHandler _tool = _toolObj.GetComponent<ToolsHandler>();
        if (mb_IsToolAttached || _tool.mAttachableVehicle != mVehicleTypeLocal)
        {
            return;
        }
        HingeJoint _joint = gameObject.AddComponent<HingeJoint>();
        _joint.connectedBody = _toolObj.GetComponent<Rigidbody>();
        mg_AttachedTool = _toolObj;
        mb_IsToolAttached = true;
        mb_IsToolStartActivityVisible = true;
        mb_IsToolStartActivityFarming = false;
        GlobalVariables.mToolType = _tool.mToolTypeLocal;
        // ToolsHandler turns it back on once the tool is removed and left behind.
        _col.enabled = false;
        GamePlayManager.Instance.OnAttachingToolWithVehicle();
        GamePlayManager.Instance.SetBreakJointButtonVisibilityBasedOnVehicles();
        GamePlayManager.Instance.SetStartActivityButtonVisibilityBasedOnCollision();
        // A seeder has no start button: it works from the moment it is attached, once the seed is
        // chosen.
        if (_tool.mToolTypeLocal == eTOOLTYPE.SEEDER_WHEAT || _tool.mToolTypeLocal == eTOOLTYPE.SEEDER_CORN)
        {
            mb_IsToolStartActivityFarming = true;
            GlobalVariables.mbIsToolActivityStarted = true;
            GamePlayManager.Instance.OnEnablePopUp(eGAME_STATE.WHEAT_CORN_POPUP);
        }
        if (GlobalVariables.mGameMode == eGAMEPLAY_MODE.FREESTYLE)
        {
            LevelsManager.Instance.CheckForLevelComplete();
        }
    }

    public void OnRemoveJoint()
    {
        Destroy(GetComponent<HingeJoint>());
        mg_AttachedTool.GetComponent<ToolsHandler>().b_IsToolRemoved = true;
        mg_AttachedTool = null;
        mb_IsToolAttached = false;
        mb_IsToolStartActivityVisible = false;
        mb_IsToolStartActivityFarming = false;
        GlobalVariables.mToolType = eTOOLTYPE.NONE;
        GamePlayManager.Instance.OnRemovingToolFromVehicle();
        GamePlayManager.Instance.SetBreakJointButtonVisibilityBasedOnVehicles();
        GamePlayManager.Instance.SetStartActivityButtonVisibilityBasedOnCollision();
    }

    /// <summary>
    /// Only the vehicle being driven moves.
    /// </summary>
    public void ChangeVehiclesWheelPhysics(bool isDriven)
    {
        mb_IsWheelPhysicsOn = isDriven;
    }

    /// <summary>
    /// Holds the vehicle still while true (the trailer unloading).
    /// </summary>
    public void ChangeRigidBodyStatus(bool isHeld)
    {
        mb_IsHeld = isHeld;
    }

    public void RefillPetrol()
    {
        mf_PetrolAvaliablePercentage = 100f;
    }

    /// <summary>
    /// The start button toggles the tool's work.
    /// </summary>
    public void StartFarming()
    {
        mb_IsToolStartActivityFarming = !mb_IsToolStartActivityFarming;
    }

    #region Truck
    public void OnBuyHen()
    {
        LoadAnimals(eLOADER.Hen, 10, AchievementsHandler.Instance.purchasedHenCount, eACHIEVEMENT_TAGS.Buy_Hens);
    }

    public void OnBuyCow()
    {
        LoadAnimals(eLOADER.Cow, 2, AchievementsHandler.Instance.purchasedCowCount, eACHIEVEMENT_TAGS.Buy_Cows);
    }

    private void LoadAnimals(eLOADER _animal, int _count, string _counterKey, eACHIEVEMENT_TAGS _tag)
    {
        _loader.mLoadedObj = _animal;
        _loader.mi_LoadedObjectCount = _count;
        PlayerPrefs.SetInt(_counterKey, PlayerPrefs.GetInt(_counterKey) + _count);
        AchievementsHandler.Instance.CheckForAchievements(_tag);
    }

    /// <summary>
    /// Used both for the undo of a purchase and for the delivery.
    /// </summary>
    public void OnSellHen()
    {
        EmptyAnimals(AchievementsHandler.Instance.purchasedHenCount);
    }

    public void OnSellCow()
    {
        EmptyAnimals(AchievementsHandler.Instance.purchasedCowCount);
    }

    private void EmptyAnimals(string _counterKey)
    {
        // In the purchase pop-up this is an undo, a swap or a refund: that purchase no longer counts.
        if (GlobalVariables.mGameState == eGAME_STATE.SHOW_ANIMAL_PURCHASE)
        {
            PlayerPrefs.SetInt(_counterKey, PlayerPrefs.GetInt(_counterKey) - _loader.mi_LoadedObjectCount);
        }
        _loader.mLoadedObj = eLOADER.None;
        _loader.mi_LoadedObjectCount = 0;
    }

    public void OnLoadWood()
    {
        _loader.WoodBunchArray[_loader.mi_LoadedObjectCount].SetActive(true);
        _loader.mi_LoadedObjectCount++;
        _loader.mLoadedObj = eLOADER.Wood;
    }

    public void OnUnloadWood()
    {
        _loader.mi_LoadedObjectCount--;
        _loader.WoodBunchArray[_loader.mi_LoadedObjectCount].SetActive(false);
        if (_loader.mi_LoadedObjectCount == 0)
        {
            _loader.mLoadedObj = eLOADER.None;
        }
    }

    public void SellWood()
    {
        int _sold = _loader.mi_LoadedObjectCount;
        for (int i = 0; i < _loader.WoodBunchArray.Length; i++)
        {
            _loader.WoodBunchArray[i].SetActive(false);
        }
        _loader.mi_LoadedObjectCount = 0;
        _loader.mLoadedObj = eLOADER.None;
        mi_FilledCapacityOfTruck = 0;
        // Closing the loading pop-up also empties the truck here, after handing the logs back:
        // that is no sale.
        if (GlobalVariables.mGameState != eGAME_STATE.SHOW_WOOD_LOADING_AREA)
        {
            string _key = AchievementsHandler.Instance.SellWoodCount;
            PlayerPrefs.SetInt(_key, PlayerPrefs.GetInt(_key) + _sold);
            AchievementsHandler.Instance.CheckForAchievements(eACHIEVEMENT_TAGS.Sell_Wood);
        }
    }
    #endregion

    #region Combiner unloader
    public void OnUnoaderEnable()
    {
        g_UnloadingTrigger.SetActive(true);
        _UnloadingTool = mg_AttachedTool.GetComponent<ToolsHandler>();
    }

    /// <summary>
    /// The trailer has met the unloading trigger: the pipe swings out and the load goes over one
    /// unit a step until the trailer is full or leaves.
    /// </summary>
    public void UnloaderEntryAnimation()
    {
        iTween.RotateTo(g_UnloaderPipe, iTween.Hash("rotation", v_PipeOutRotation, "time", 1f, "easetype", iTween.EaseType.linear, "islocal", true));
        // The trailer's unload reads this to pick the corn or wheat achievement.
        GamePlayManager.Instance.isCorn = _UnloadingTool.mToolTypeLocal == eTOOLTYPE.CORN_HARVESTER;
        InvokeRepeating("HandOverLoad", mf_UnloadStepTime, mf_UnloadStepTime);
    }

    private void HandOverLoad()
    {
        GamePlayManager.Instance.IncreaseStorageForTrailor();
    }

    public void UnloaderDisableAnimation(bool trailerFull)
    {
        CancelInvoke("HandOverLoad");
        iTween.RotateTo(g_UnloaderPipe, iTween.Hash("rotation", v_PipeRestRotation, "time", 1f, "easetype", iTween.EaseType.linear, "islocal", true));
        if (trailerFull)
        {
            OnUnloaderDisable();
        }
    }

    /// <summary>
    /// The load is all handed over: the harvester is emptied so that harvesting goes on.
    /// </summary>
    public void OnUnloaderDisable()
    {
        g_UnloadingTrigger.SetActive(false);
        _UnloadingTool.mf_FilledStorageCapacity = 0;
        _UnloadingTool.mp_PercentageStored = 0;
        _UnloadingTool.ResetStorageBool();
    }
    #endregion
}
