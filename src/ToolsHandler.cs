using UnityEngine;

/// <summary>
/// Drives one attachable tool: working and rest poses, reattach triggers, tilling and harvesting
/// contacts, filling storage, and the timed unloading sequence.
/// </summary>
public class ToolsHandler : StorageProperties
{
    [SerializeField]
    GameObject g_Truck;
    [SerializeField]
    GameObject g_Rod;
    [SerializeField]
    GameObject g_TruckDoor;

    /// <summary>
    /// Set in saveDatasOnStart from the first child of g_Rod. It stays null for tool types that
    /// skip that call.
    /// </summary>
    GameObject g_InnerRod;

    [SerializeField]
    float _fRodRotation;
    /// <summary>
    /// The truck, rod and door tween to these local X angles while unloading. Their starting angles
    /// are restored afterwards.
    /// </summary>
    [SerializeField]
    float _fTruckRotation;
    [SerializeField]
    float _fTruckDoorRotation;
    /// <summary>
    /// A value of zero or below skips the inner rod tween in both directions of the unload.
    /// </summary>
    [SerializeField]
    float _fRodMovementInY;
    [SerializeField]
    GameObject g_JointTrigger;
    [SerializeField]
    GameObject g_CombinerLoaderTrigger;
    [SerializeField]
    GameObject g_loadForTrailor;



    [Space(10)]
    [SerializeField]
    GameObject _gToolParticle;
    /// <summary>
    /// The m attachable vehicle,for which vehicle should this tool be attachable
    /// </summary>
    public eVEHICLETYPES mAttachableVehicle;
    /// <summary>
    /// The type of the m tool,tool type
    /// </summary>
    public eTOOLTYPE mToolTypeLocal;
    /// <summary>
    /// The b_IsToolRemoved,check if tool is removed from the vehicle
    /// </summary>
    [HideInInspector]
    public bool b_IsToolRemoved;
    /// <summary>
    /// The b_IsToolEnabedForItsFunctions,This togglee checks if the tool is enabled for its function or not
    /// </summary>
    [HideInInspector]
    public bool b_IsToolEnabedForItsFunctions;

    /// <summary>
    /// The v_InitialRotationOfTruck,Storing the initial value of storage(Truck)
    /// </summary>
    Vector3 v_InitialRotationOfTruck;
    /// <summary>
    /// The v_InitialRotationOfRod,Storing the initial value of rod
    /// </summary>
    Vector3 v_InitialRotationOfRod;
    /// <summary>
    /// The v_InitialRotationOfTruckDoor,Storing the initial value of truck door
    /// </summary>
    Vector3 v_InitialRotationOfTruckDoor;
    /// <summary>
    /// The v_InitialPositionOfInnerRod,Storing the initial value of inner rod
    /// </summary>
    Vector3 v_InitialPositionOfInnerRod;

    /// <summary>
    /// The g_DeviceName,This is just a text, object is added at last part of the tool
    /// </summary>
    public GameObject g_DeviceName;


    //This is a particle system, change this particle while changing the trailer
    public ParticleSystem _TrailorParticle;

    /// <summary>
    /// The distance to enable trigger.
    /// </summary>
	float distanceToEnableTrigger = 10;

    /// <summary>
    /// The b_IsTractorUnloading,To check if tractor is unloading or not
    /// </summary>
    bool b_IsTractorUnloading;
    /// <summary>
    /// The f delay for unloading.
    /// </summary>
    float fDelayForUnloading = 6;

    /// <summary>
    /// The timer for tractor unloading mesh,timer
    /// </summary>
    float timerForTractorUnloadingMesh;
    /// <summary>
    /// The targert timer for tractor unloading.
    /// </summary>
    float targertTimerForTractorUnloading;
    /// <summary>
    /// The scale value for load mesh,This is to update the load which is being displayed on the top of trailor while unloading
    /// </summary>
    float scaleValForLoadMesh = 0;

    /// <summary>
    /// The b_IsstorageFull,if tool is attached to combiner check this bool value to see if its full or not
    /// </summary>
    [SerializeField]
    bool b_IsstorageFull = false;

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        // saveDatasOnStart needs g_Truck, g_TruckDoor and a g_Rod with at least one child. It runs
        // only for these types, which are also the only ones OnTriggerEnter unloads.
        if (mToolTypeLocal == eTOOLTYPE.TROLLY || mToolTypeLocal == eTOOLTYPE.TIPPINGTRAILER || mToolTypeLocal == eTOOLTYPE.HARVESTERCHUTE)
        {
            saveDatasOnStart();
        }

        //The area in which the tools could be attach is big when it is using a tractor vehicle, 10f triger area is to be kept
        //While other vehicle need only 7f area
        if (mAttachableVehicle == eVEHICLETYPES.TRACTOR_WITH_TRAILOR)
        {
            distanceToEnableTrigger = 10f;
        }
        else
        {
            distanceToEnableTrigger = 7f;
        }
    }
    /// <summary>
    /// Saves the data on start.
    /// </summary>
    void saveDatasOnStart()
    {
        g_InnerRod = g_Rod.transform.GetChild(0).gameObject;
        // These must be read before any tween moves the parts, since StartUnloadFinishAnimation
        // tweens back to exactly these values.
        v_InitialRotationOfTruck = g_Truck.transform.localEulerAngles;
        v_InitialRotationOfRod = g_Rod.transform.localEulerAngles;
        v_InitialRotationOfTruckDoor = g_TruckDoor.transform.localEulerAngles;
        v_InitialPositionOfInnerRod = g_InnerRod.transform.localPosition;
    }
    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {
        /*The below if only works only when a tool is removed drom its place(not in combination with vehicle),
        if the tool is removed, wait till the tool moved to a certain distance from the currently selected vehicle, and then enable the "trigger" so that user can join the 
        tool with vehilce and these tools changes to "local object". The trigger gameojbect is present in the tool and named as "JointTrigger"
        */
        if (b_IsToolRemoved && GlobalVariables.mGameState == eGAME_STATE.GAME_GO &&
            mAttachableVehicle == GamePlayManager.Instance.g_CurrentlySelectedObj.GetComponent<VehicleUserController>().mVehicleTypeLocal)
        {
            //Find distance between the player selected vehicle and the tool,if its above a certain limit, change the truck value or the vehicle tool connecter name
            float l_Distance = Vector3.Distance(this.transform.position, GamePlayManager.Instance.g_CurrentlySelectedObj.transform.position);
            // The tool can only be re-joined after it is more than 10 units (tractor) or 7 units
            // (other vehicles) from the selected vehicle. This stops it from snapping straight
            // back on.
            if (l_Distance > distanceToEnableTrigger)
            {
                //b_IsToolRemoved bool value set to false after the tool is moved much to a certain limit, after that user can again select the tool
                //and it can be local object
                b_IsToolRemoved = false;
                // Clearing b_IsToolRemoved first makes this branch run once per removal.
                g_JointTrigger.GetComponent<Collider>().enabled = true;
            }
        }

        //When the tractor is unloading/"Trigger_For_Unloading" is touched. change the mesh after some interval,probably the same amount of time,the animation is currently playing
        //The variables initialized for the mesh change is "timerForTractorUnloadingMesh,targertTimerForTractorUnloading,scaleValForLoadMesh"
        if (GlobalVariables.mGameState == eGAME_STATE.UnloadingProcess)
        {
            // This runs every frame only while both the UnloadingProcess state and the unload flag
            // hold. The flag is cleared after fDelayForUnloading.
            if (b_IsTractorUnloading)
            {
                OnUnloadingChangeMesh();
            }
        }

    }

    void OnTriggerEnter(Collider _col)
    {
        //If collider gameobject name is "UnloadArea" and the percentage value of the storage is greater than 5,then unload it.
        //If the load on storage is 4% or so unloading it is not necessary, hence its not included
        if (_col.gameObject.name == "UnloadArea" && mp_PercentageStored > 5f)
        {
            //reset the storage percentage Value
            mp_PercentageStored = 0f;
            // Zeroing the percentage first means a second enter event during unloading fails the
            // >5 check and cannot restart the sequence.
            if (mToolTypeLocal == eTOOLTYPE.TROLLY || mToolTypeLocal == eTOOLTYPE.TIPPINGTRAILER || mToolTypeLocal == eTOOLTYPE.HARVESTERCHUTE)
            {
                StartUnloadingAnimation();
            }
        }
        else //if the tractor is touched the trigger for running the unloading animation, change the gameplay phase to unloading
        if (_col.gameObject.name == "TriggerForUnloading")
        {
            // This is reached only when the UnloadArea branch did not apply, because of the else.
            GamePlayManager.Instance.OnUnloadEntryAnimation();
        }

        //If the tractor has true value for "GlobalVariables.mbIsToolActivityStarted", then only these collider control
        if (!GlobalVariables.mbIsToolActivityStarted)
        {
            // The unload triggers above are handled whatever this flag says. Only land and crop
            // contacts depend on it.
            return;
        }
        //IF the tractor has just started plowing and is currently touching the land triggers, plow the lands
        if (_col.gameObject.tag == "LandTrigger")
        {
            // The LandTrigger object must carry a FarmLandScript.
            onCollisionWithLandObjects(_col);
        }
        //If the tractor has just started plowing and is currently touching the crop triggers, destroy the crops
        if (_col.gameObject.tag == "CropTrigger")
        {
            OnCollisionWithCrops(_col);
        }
    }

    void CheckForUnloadingValuesFromCombiner(GameObject _collidedObj)
    {
        //These code manipulates the combiner load value based on the trailor load and unload factor
        GameObject _connectedjoint = _collidedObj.transform.parent.gameObject;//Getting the Combiner Joint
        GameObject _combinerObj = null; //Getting the Combiner gameobject. 
        if (_connectedjoint.GetComponent<HingeJoint>() == null)
        {
            return;
        }
        _combinerObj = _connectedjoint.GetComponent<HingeJoint>().connectedBody.gameObject;
        if (mf_FilledStorageCapacity > 0)
        {
        }
    }
    void OnTriggerExit(Collider _col)
    {
        if (_col.gameObject.name == "TriggerForUnloading")
        {
            GamePlayManager.Instance.OnUnloadExitAnimation(false);
            // This clears the full flag only if the fill is below capacity. A full trailer-fed
            // combiner stays blocked.
            ResetStorageBool();//Is combiner? reset fullstorage bool to false
        }
    }
    /// <summary>
    /// On being attached to a vehilce set the rotation of tool to default rotation, this is called from other script
    /// </summary>
    public void OnToolAttachedSetToDefalutAnimation()
    {
        StopPlowingAnimation();
        b_IsToolEnabedForItsFunctions = false;
    }
    /// <summary>
    /// Starts the plowing animation.
    /// </summary>
    public void StartPlowingAnimation()
    {
        //if we use tool while its enabled, just disable it
        if (b_IsToolEnabedForItsFunctions)
        {
            // A second call while working acts as a toggle and returns the tool to its rest pose.
            StopPlowingAnimation();
            return;
        }
        b_IsToolEnabedForItsFunctions = true;

        //starts animation here, these offset values are manipulated based on tools,here we check it using a enumerator
        if (mToolTypeLocal == eTOOLTYPE.PLOWER)
        {
            // These are local working-pose targets. StopPlowingAnimation holds the matching rest
            // pose, so the two must be changed together. The plow keeps z and drops y from 0 to
            // -0.21.
            iTween.RotateTo(g_Rod, iTween.Hash("rotation", new Vector3(-6, 0, 0), "time", 1f, "easetype", iTween.EaseType.linear, "islocal", true));
            iTween.MoveTo(g_Truck, iTween.Hash("position", new Vector3(0f, -0.21f, -0.2723093f), "time", 1f, "easetype", iTween.EaseType.linear, "islocal", true));
        }
        else if (mToolTypeLocal == eTOOLTYPE.GESTIMPAL_PLOWER)
        {
            iTween.RotateTo(g_Rod, iTween.Hash("rotation", new Vector3(-7, 0, 0), "time", 1f, "easetype", iTween.EaseType.linear, "islocal", true));
            iTween.MoveTo(g_Truck, iTween.Hash("position", new Vector3(0f, -0.13f, -0.55f), "time", 1f, "easetype", iTween.EaseType.linear, "islocal", true));
        }
        else if (mToolTypeLocal == eTOOLTYPE.CORN_HARVESTER)
        {
            iTween.RotateTo(g_Truck, iTween.Hash("rotation", new Vector3(10, 0, 0), "time", 1f, "easetype", iTween.EaseType.linear, "islocal", true));
            // The corn harvester spins its rod through RotationScript instead of tweening it.
            g_Rod.GetComponent<RotationScript>().isStartRotation = true;
        }
        else if (mToolTypeLocal == eTOOLTYPE.WHEAT_HARVESTER)
        {
            iTween.RotateTo(g_Truck, iTween.Hash("rotation", new Vector3(10, 0, 0), "time", 1f, "easetype", iTween.EaseType.linear, "islocal", true));
        }

        //Start Particle
        if (_gToolParticle)
        {
            // The isPlaying guard keeps repeated calls from restarting the particle effect.
            if (!_gToolParticle.GetComponent<ParticleSystem>().isPlaying)
            {
                _gToolParticle.GetComponent<ParticleSystem>().Play();
            }
        }
    }
    /// <summary>
    /// Stops the plowing animation.
    /// </summary>
    public void StopPlowingAnimation()
    {
        // This also runs on attach, so these targets are the rest poses. Tool types not listed
        // here only stop the particle and clear the flag.
        if (mToolTypeLocal == eTOOLTYPE.PLOWER)
        {
            iTween.RotateTo(g_Rod, iTween.Hash("rotation", new Vector3(6, 0, 0), "time", 1f, "easetype", iTween.EaseType.linear, "islocal", true));
            iTween.MoveTo(g_Truck, iTween.Hash("position", new Vector3(0f, 0, -0.2723093f), "time", 1f, "easetype", iTween.EaseType.linear, "islocal", true));
        }
        else if (mToolTypeLocal == eTOOLTYPE.GESTIMPAL_PLOWER)
        {
            iTween.RotateTo(g_Rod, iTween.Hash("rotation", new Vector3(4, 0, 0), "time", 1f, "easetype", iTween.EaseType.linear, "islocal", true));
            iTween.MoveTo(g_Truck, iTween.Hash("position", new Vector3(0f, 0.017f, -0.55f), "time", 1f, "easetype", iTween.EaseType.linear, "islocal", true));
        }
        else if (mToolTypeLocal == eTOOLTYPE.CORN_HARVESTER)
        {
            iTween.RotateTo(g_Truck, iTween.Hash("rotation", new Vector3(-20, 0, 0), "time", 1f, "easetype", iTween.EaseType.linear, "islocal", true));
            g_Rod.GetComponent<RotationScript>().isStartRotation = false;
        }
        else if (mToolTypeLocal == eTOOLTYPE.WHEAT_HARVESTER)
        {
            iTween.RotateTo(g_Truck, iTween.Hash("rotation", new Vector3(-20, 0, 0), "time", 1f, "easetype", iTween.EaseType.linear, "islocal", true));
        }

        //stop particle
        if (_gToolParticle)
        {
            if (_gToolParticle.GetComponent<ParticleSystem>().isPlaying)
            {
                _gToolParticle.GetComponent<ParticleSystem>().Stop();
            }
        }

        // The flag is cleared last, so the next StartPlowingAnimation call starts work instead of
        // toggling off.
        b_IsToolEnabedForItsFunctions = false;
    }

    /// <summary>
    /// Starts the unloading animation.
    /// </summary>
    void StartUnloadingAnimation()
    {
        // Setting the state first enables the mesh shrink in Update. It also pauses the
        // tool-removal check there, which needs GAME_GO.
        GlobalVariables.mGameState = eGAME_STATE.UnloadingProcess;
        GamePlayManager.Instance.OnUnloadingStopVehicleMovement();

        //Start the trailor and rod unloading animation
        iTween.RotateTo(g_Truck, iTween.Hash("rotation", new Vector3(_fTruckRotation, 0, 0), "time", 3f, "easetype", iTween.EaseType.linear, "islocal", true));
        iTween.RotateTo(g_Rod, iTween.Hash("rotation", new Vector3(_fRodRotation, 0, 0), "time", 3f, "easetype", iTween.EaseType.linear, "islocal", true));
        iTween.RotateTo(g_TruckDoor, iTween.Hash("rotation", new Vector3(_fTruckDoorRotation, 0, 0), "time", 3f, "easetype", iTween.EaseType.linear, "islocal", true));
        //PARTICLE
        if (_TrailorParticle)
        {
            _TrailorParticle.Play();
        }

        //IF THE TRAILOR LOAD IS NOT ON Y POSITION, PROCEED
        if (_fRodMovementInY > 0f)
        {
            iTween.MoveTo(g_InnerRod, iTween.Hash("position", new Vector3(0, _fRodMovementInY, 0), "time", 3f, "easetype", iTween.EaseType.linear, "islocal", true));
        }
        if (g_loadForTrailor)
        {
            // Shrinking starts from the current x scale, and that value is then applied uniformly
            // to all axes.
            scaleValForLoadMesh = g_loadForTrailor.transform.localScale.x;
        }
        // 6 / 100 = 0.06 s per step, with each step removing 0.01 of scale. A full scale of 1
        // reaches zero after 100 steps, or 6 s, which is the same delay used for the Invoke below.
        targertTimerForTractorUnloading = fDelayForUnloading / 100;


        //NEW ACHIEVEMENT
        if (GamePlayManager.Instance.isCorn)
        {
            AchievementsHandler.Instance.CheckForAchievements(eACHIEVEMENT_TAGS.Sell_Corn);
        }
        else
        {
            AchievementsHandler.Instance.CheckForAchievements(eACHIEVEMENT_TAGS.Sell_Wheat);
        }



        // The scale and step time are prepared before this flag lets Update start shrinking.
        b_IsTractorUnloading = true;
        // The method is found by its string name, so renaming StartUnloadFinishAnimation breaks
        // this call silently.
        this.Invoke("StartUnloadFinishAnimation", fDelayForUnloading);

    }

    /// <summary>
    /// Ons the unloading change mesh, change mesh's scale value after a certain time, so that the load on it looks like its being reduced
    /// </summary>
    void OnUnloadingChangeMesh()
    {
        timerForTractorUnloadingMesh += Time.deltaTime;
        if (timerForTractorUnloadingMesh >= targertTimerForTractorUnloading)
        {
            // Resetting to zero drops any overshoot, so at low frame rates fewer than 100 steps
            // fit into the 6 s. The finish step zeroes the scale anyway.
            timerForTractorUnloadingMesh = 0;
            scaleValForLoadMesh -= 0.01f;
            if (scaleValForLoadMesh <= 0)
            {
                scaleValForLoadMesh = 0;
            }
            if (g_loadForTrailor)
            {
                g_loadForTrailor.transform.localScale = new Vector3(scaleValForLoadMesh, scaleValForLoadMesh, scaleValForLoadMesh);
            }

        }
    }

    /// <summary>
    /// Starts the unload finish animation.
    /// </summary>
    void StartUnloadFinishAnimation()
    {

        // This is cleared first so Update stops shrinking the load mesh.
        b_IsTractorUnloading = false;

        //Unloading is finished, reset the storage percentage value to zero
        mf_FilledStorageCapacity = 0;
        // With zero fill this reports 0% and cannot meet the level 3 completion check.
        SetStoragePercentage();
        scaleValForLoadMesh = 0;

        if (g_loadForTrailor)
        {
            g_loadForTrailor.transform.localScale = new Vector3(scaleValForLoadMesh, scaleValForLoadMesh, scaleValForLoadMesh);
        }

        //Start the trailor and rod unloading animation
        //run the animation in anti clockwise just reverse,intital value is stored, set the truck to its starting position once unloading is finished
        iTween.RotateTo(g_Truck, iTween.Hash("rotation", v_InitialRotationOfTruck, "time", 3f, "easetype", iTween.EaseType.linear, "islocal", true));
        // All return tweens take 3 s, which matches the 3 s Invoke below. Gameplay resumes only
        // after the parts are back at their Start values.
        iTween.RotateTo(g_Rod, iTween.Hash("rotation", v_InitialRotationOfRod, "time", 3f, "easetype", iTween.EaseType.linear, "islocal", true));
        iTween.RotateTo(g_TruckDoor, iTween.Hash("rotation", v_InitialRotationOfTruckDoor, "time", 3f, "easetype", iTween.EaseType.linear, "islocal", true));
        //PARTICLE

        if (_TrailorParticle)
        {
            _TrailorParticle.Stop();
        }


        if (_fRodMovementInY > 0)
        {
            iTween.MoveTo(g_InnerRod, iTween.Hash("position", v_InitialPositionOfInnerRod, "time", 3f, "easetype", iTween.EaseType.linear, "islocal", true));
        }
        //change the gameplay to default
        this.Invoke("EnableGameplayAfterStorageUnloaded", 3);

    }
    /// <summary>
    /// This Function is main enabling garma play
    /// </summary>
    void EnableGameplayAfterStorageUnloaded()
    {
        if (g_loadForTrailor)
        {
            g_loadForTrailor.transform.localScale = Vector3.zero;
        }

        // The state goes back to GAME_GO before vehicle movement resumes, which re-enables the
        // tool-removal check in Update.
        GlobalVariables.mGameState = eGAME_STATE.GAME_GO;
        GamePlayManager.Instance.OnUnloadingFinishStartVehicleMovement();
    }

    /// <summary>
    /// Ons the collision with land objects, trigger the land objects
    /// </summary>
    /// <param name="_col">Col.</param>
    void onCollisionWithLandObjects(Collider _col)
    {
        _col.gameObject.GetComponent<FarmLandScript>().OnTriggerWithTools();
    }

    /// <summary>
    /// Ons the collision with crops.
    /// </summary>
    /// <param name="_col">Col.</param>
    void OnCollisionWithCrops(Collider _col)
    {
        //If the storage is full, dont proceed, but for tractor it doesnt matter because tractor has no storage,alwyas pass false for tractor vehicle
        if (b_IsstorageFull)
        {
            // Harvesting stops here until ResetStorageBool runs. Only CheckIsCombiner sets this
            // flag, so tools without storage never stop here.
            return;
        }
        //Trigger the crops, when trigger value is less than 0, destroy the crop gameobject
        _col.gameObject.GetComponent<CropsScript>().OnTriggerWithTools(0.15f);
        //check from combiner storage,if it has combiner
        CheckIsCombiner();
    }


    /// <summary>
    /// Resets the storage bool.
    /// </summary>
    public void ResetStorageBool()
    {
        //If the filled capacity is less than Total storage capacity, proceed with the storage value
        if (mf_FilledStorageCapacity < mf_TotalStorageCapacity)
        {
            b_IsstorageFull = false;
        }
    }
    /// <summary>
    /// Checks if is combiner.
    /// </summary>
    void CheckIsCombiner()
    {
        //TRAILOR IS ALSO STORAGE. so first check is it storage
        if (b_IsStorageAvaliable)
        {
            //if the storage is filled with 100 percent, declare the storage is full,stop harvesting crop, and wait until the tractor comes and unload the storage
            if (mf_FilledStorageCapacity >= mf_TotalStorageCapacity)
            {
                // While the flag is set, OnCollisionWithCrops returns before reaching this point.
                // OnCombinerLoaded therefore fires once per fill.
                GamePlayManager.Instance.OnCombinerLoaded();
                b_IsstorageFull = true;
                return;
            }
            //increment the storage vaule by 1, and update the percentage text object
            mf_FilledStorageCapacity++;
            // The check runs before the increment. With a capacity of 50, the fill goes from 49 to
            // 50, and the next crop marks the storage full.
            SetStoragePercentage();
        }
        //the value is false untill its declared as true, until then storage is not full
        b_IsstorageFull = false;
    }

    /// <summary>
    /// Ons the trailor increase loader value.
    /// </summary>
    public void OnTrailorIncreaseLoaderValue()
    {
        // Once full, the loader trigger is disabled, so no further loading calls arrive from it.
        if (mf_FilledStorageCapacity >= mf_TotalStorageCapacity)
        {
            g_CombinerLoaderTrigger.SetActive(false);
            GamePlayManager.Instance.OnUnloadExitAnimation(true);
            //On the 6th level, point the direction indicator to the parking area once the trailer is full
            if (GlobalVariables.iCurrentLevel == 6)
            {
                Debug.Log("Change showing direction --- ");
                GamePlayManager.Instance.gParkingTrigger.GetComponent<LookAtDestination>().SetDestination(5);
                GamePlayManager.Instance.gParkingTrigger.GetComponent<LookAtDestination>().EnableAndDisable(true);
            }
        }
        else
        {
            mf_FilledStorageCapacity++;
            SetStoragePercentage();

            //Load value for combiner is displayed on the top of the combiner, so this is just an animation to show how the bar is increasing
            float _sacleValue = mf_FilledStorageCapacity / mf_TotalStorageCapacity;
            // The load mesh scale follows the fill fraction: 25 of 50 gives a scale of 0.5.
            g_loadForTrailor.transform.localScale = new Vector3(_sacleValue, _sacleValue, _sacleValue);
        }
    }
    /// <summary>
    /// Sets the storage percentage.
    /// </summary>
    void SetStoragePercentage()
    {
        // Example: 35 of 50 gives 70. The result is float division, so a capacity of zero produces
        // Infinity or NaN instead of an exception.
        float _tempPercentage = (mf_FilledStorageCapacity / mf_TotalStorageCapacity) * 100f;
        mp_PercentageStored = _tempPercentage; //stores the value

        //Updates the text and shows like "30%"
        GamePlayManager.Instance.UpdatePercentage(((int)_tempPercentage).ToString());
        //If its the 3rd level, the level is finished once the percentage value reaches 70
        if (GlobalVariables.mGameMode == eGAMEPLAY_MODE.FREESTYLE && GlobalVariables.iCurrentLevel == 3)
        {
            // The untruncated value is compared, and completion fires again on every later update
            // while the value is at or above 70.
            if (_tempPercentage >= 70)
            {
                GamePlayManager.Instance.OnLevelCompleted();
            }
        }
    }
}
