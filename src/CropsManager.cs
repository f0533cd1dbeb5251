/*
 * Drives the plant objects under one piece of farm land. Awake gathers the children named
 * CornPlant or WheatPlant, and SetPlanMesh gives the corn-list plants a mesh and material, hides
 * them and marks them plowed. Once mCropSeeded and mTimeLandSeeded are set, Update measures growth
 * each frame while the game state is GAME_GO. SetPlantScale picks corn or wheat from mCropSeeded
 * and re-dresses the plants for a given growth value. Each CropsScript report goes to
 * CheckForPercentageHarvested, which marks the LandPlowingManager's land grown once the count
 * reaches the number of corn-list plants.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CropsManager : MonoBehaviour {

    [SerializeField]
    float mf_TimeRequiredForGrowningCornPlants = 0;
    [SerializeField]
    float mf_TimeRequiredForGrowningWheatPlants = 0;

    List<GameObject> _AllCornPlants;
    List<GameObject> _AllWheatPlants;

    [HideInInspector]
    public eCrop mCropSeeded = eCrop.None;
    [HideInInspector]
    public DateTime mTimeLandSeeded;

    [SerializeField]
    Material _WheatMat = null;
    [SerializeField]
    Material _CornMat = null;
    [SerializeField]
    Mesh _WheatMesh = null;
    [SerializeField]
    Mesh _CornMesh = null;

    public bool _IsCorn = false;

    [SerializeField]
    LandPlowingManager _LandManager;
    int toalHarvested = 0;

    void Awake()
    {
        getAllChildOfLand();
        
    }

    void getAllChildOfLand()
    {
        if (_AllCornPlants == null)
        {
            _AllCornPlants = new List<GameObject>();
        }

        if (_AllWheatPlants == null)
        {
            _AllWheatPlants = new List<GameObject>();
        }

        // Only direct children are checked, and names must match exactly, so an instantiated copy
        // carrying a "(Clone)" suffix is not collected.
        int _childCount = transform.childCount;
        for (int i = 0; i < _childCount; i++)
        {
            GameObject _child = transform.GetChild(i).gameObject;

            if (_child.name == "CornPlant")
            {
                _AllCornPlants.Add(_child);
            }
            else if (_child.name == "WheatPlant")
            {
                _AllWheatPlants.Add(_child);
            }
        }

        SetPlanMesh();
    }

    void CalculateTimeRequiredForCropGrow()
    {
        DateTime _currDate = DateTime.Now;
        // Growth length comes from the setting of the crop seeded.
        float _growTime = mCropSeeded == eCrop.Wheat ? mf_TimeRequiredForGrowningWheatPlants : mf_TimeRequiredForGrowningCornPlants;
        // A negative result is the time still left: with 100 s to grow and 40 s since seeding,
        // _diff is -60 s.
        TimeSpan _diff = _currDate - mTimeLandSeeded.AddSeconds(_growTime);

        double _timeLeft = _diff.TotalSeconds;

        if (_timeLeft < 0)
        {
            // Here |-60 / 100| gives 0.6 of the time remaining, and the next line turns it into 1
            // - 0.6 = 0.4 grown.
            float _scaleVal = Mathf.Abs((float)(_timeLeft / _growTime));
            _scaleVal = 1 - _scaleVal;
            // The tenth of growth reached, e.g. 0.37 gives 0.3.
            float _stage = (int)(_scaleVal * 10f) / 10f;

            if (_stage <= 0.1f || _stage == 0.2f
                 || _stage == 0.3f || _stage == 0.4f
                 || _stage == 0.5f || _stage == 0.6f
                 || _stage == 0.7f || _stage == 0.8f
                 || _stage == 0.9f || _scaleVal > 1.0f)
            {
                for (int i = 0; i < _AllCornPlants.Count; i++)
                {
                    GameObject _tempObj = _AllCornPlants[i];

                    _tempObj.GetComponent<Collider>().enabled = true;
                    _tempObj.GetComponent<Renderer>().enabled = true;

                    // Near full growth, above 0.95, the plants are flagged seeded rather than
                    // plowed or harvested.
                    if (_scaleVal > 0.95f)
                    {
                        _tempObj.GetComponent<CropsScript>().mb_IsSeeded = true;
                        _tempObj.GetComponent<CropsScript>().mb_IsPlowed = false;
                        _tempObj.GetComponent<CropsScript>().mb_IsHarvested = false;
                    }
                }
            }
        }
        else
        {
            // Once the grow time is over, clearing the crop makes Update stop calling this method.
            mCropSeeded = eCrop.None;
        }
    }

    /// <summary>
    /// Only the corn list is dressed, with the corn or wheat assets that _IsCorn selects;
    /// visibility and collision need a growth value above 0.5.
    /// </summary>
    void SetPlanMesh(float scaleVal = 0)
    {
        Material _mat = _CornMat;
        Mesh _mesh = _CornMesh;
        if (!_IsCorn)
        {
            _mat = _WheatMat;
            _mesh = _WheatMesh;
        }
        for (int i = 0; i < _AllCornPlants.Count; i++)
        {
            GameObject _tempObj = _AllCornPlants[i];

            _tempObj.GetComponent<MeshFilter>().sharedMesh = _mesh;
            _tempObj.GetComponent<Renderer>().sharedMaterial =  _mat;

            if (scaleVal > 0.5f)
            {
                _tempObj.GetComponent<Collider>().enabled = true;
                _tempObj.GetComponent<Renderer>().enabled = true;
            }
            else
            {
                _tempObj.GetComponent<Collider>().enabled = false;
                _tempObj.GetComponent<Renderer>().enabled = false;
            }

            CropsScript _script = _tempObj.GetComponent<CropsScript>();

            // The three flags are cleared first so at most one is set below: exactly 0 marks
            // plowed, exactly 0.15 harvested, above 0.95 seeded, and any other value leaves all
            // three false.
            _script.mb_IsPlowed = false;
            _script.mb_IsHarvested = false;
            _script.mb_IsSeeded = false;

            if (scaleVal == 0)
            {
                _script.mb_IsPlowed = true;
            }
            else if (scaleVal == 0.15f)
            {
                _script.mb_IsHarvested = true;
            }
            else if (scaleVal > 0.95f)
            {
                _script.mb_IsSeeded = true;
            }
        }
    }

    // Update is called once per frame
    void Update () {
	    // Nothing grows while no crop is seeded or while the game is not in GAME_GO.
	    if(mCropSeeded == eCrop.None || GlobalVariables.mGameState != eGAME_STATE.GAME_GO)
        {
            return;
        }
        CalculateTimeRequiredForCropGrow();
	}

    public void CheckForPercentageHarvested()
    {
        toalHarvested++;
        // Reaching the corn-list count marks the land grown and resets the count for the next
        // cycle; with an empty list, the first report already passes.
        if (toalHarvested >= _AllCornPlants.Count)
        {
           _LandManager.mTotalLandState = eLandState.LAND_GROWN;
           _LandManager.SetLandData();
           toalHarvested = 0;
        }
    }

    /// <summary>
    /// Any crop other than Corn, None included, selects the wheat assets.
    /// </summary>
    public void SetPlantScale(float scaleVal)
    {
        if(mCropSeeded == eCrop.Corn)
        {
            _IsCorn = true;
        }
        else
        {
            _IsCorn = false;
        }

        SetPlanMesh(scaleVal);
    }
}
