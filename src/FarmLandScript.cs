/*
 * One land tile that advances through plowed, seeded and grown states when a tool hits it. The
 * LandPlowingManager on its parent decides whether a hit counts and supplies the material for each
 * state. Other code can call setTilesNewValue to force a state and material directly.
 */
using UnityEngine;

public class FarmLandScript : MonoBehaviour {


    public eLandState mLandStateLocal = eLandState.LAND_NORMAL;

    public eCrop   mHarvestedSeed = eCrop.None;

    Material _mat;

    GameObject rootObj;
    LandPlowingManager _parentScript;


    // Use this for initialization
    void Start()
    {
        rootObj = transform.parent.gameObject;
        _parentScript = rootObj.GetComponent<LandPlowingManager>();
    }

    public void OnTriggerWithTools()
    {
        Material _tempMat = null;   
        // The parent's check must pass before any tool has an effect.
        if (_parentScript.CheckForLAndAndToolInSameState() == false)
        {
            return;
        }

        // State order is LAND_NORMAL or LAND_GROWN, then LAND_PLOWED, then LAND_SEEDED, then
        // LAND_GROWN; a tool used out of order changes nothing.
        switch(GlobalVariables.mToolType)
        {
            case eTOOLTYPE.PLOWER:
            case eTOOLTYPE.GESTIMPAL_PLOWER:
                if(mLandStateLocal == eLandState.LAND_NORMAL || mLandStateLocal == eLandState.LAND_GROWN)
                {
                    mLandStateLocal = eLandState.LAND_PLOWED;
                    _tempMat = _parentScript.getMaterialForState(eLandState.LAND_PLOWED);
                }
            break;
            case eTOOLTYPE.SEEDER_WHEAT:
            case eTOOLTYPE.SEEDER_CORN:
                if (mLandStateLocal == eLandState.LAND_PLOWED)
                {      
                    // The seed chosen in GamePlayManager is recorded so that only the matching
                    // harvester can finish this tile.
                    mHarvestedSeed = GamePlayManager.Instance.mSelectedSeed;
                    mLandStateLocal = eLandState.LAND_SEEDED;
                   _tempMat = _parentScript.getMaterialForState(eLandState.LAND_SEEDED);
                }
               
            break;

            

            case eTOOLTYPE.CORN_HARVESTER:
                    // Harvesting clears the seed and marks the tile grown, which a plower can turn
                    // back into plowed land.
                    if (mLandStateLocal == eLandState.LAND_SEEDED && mHarvestedSeed == eCrop.Corn)
                    {
                        mHarvestedSeed = eCrop.None;
                        mLandStateLocal = eLandState.LAND_GROWN;
                        _tempMat = _parentScript.getMaterialForState(eLandState.LAND_GROWN);
                    }
            break;
            case eTOOLTYPE.WHEAT_HARVESTER:
                if (mLandStateLocal == eLandState.LAND_SEEDED && mHarvestedSeed == eCrop.Wheat)
                {
                    mHarvestedSeed = eCrop.None;
                    mLandStateLocal = eLandState.LAND_GROWN;
                    _tempMat = _parentScript.getMaterialForState(eLandState.LAND_GROWN);
                }
               break;
        }

        // This is set only when a transition happened; enabling the renderer shows the tile again
        // if it was hidden.
        if(_tempMat != null)
        {            
            GetComponent<Renderer>().material = _tempMat;
            GetComponent<Renderer>().enabled = true;
        }
        

    }

    public void setTilesNewValue(eLandState mState, Material _mat)
    {
        // Calls with the current state are ignored, so the material is not reassigned.
        if (mState != mLandStateLocal)
        {
            mLandStateLocal = mState;
            GetComponent<Renderer>().material = _mat;
        }
    }

}
