using UnityEngine;

public class FarmLandScript : MonoBehaviour {


    public eLandState mLandStateLocal = eLandState.EMPTY;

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
        // Tool hits are ignored unless the parent manager reports land and tool in matching
        // states.
        if (_parentScript.CheckForLAndAndToolInSameState() == false)
        {
            return;
        }

        // State order is EMPTY or ALLHARVESTED, then PLOWED, then SEEDED, then ALLHARVESTED; a
        // tool used out of order changes nothing.
        switch(GlobalVariables.mToolType)
        {
            case eTOOLTYPE.Plough:
                if(mLandStateLocal == eLandState.EMPTY || mLandStateLocal == eLandState.ALLHARVESTED)
                {
                    mLandStateLocal = eLandState.PLOWED;
                    _tempMat = _parentScript.getMaterialForState(eLandState.PLOWED);
                }
            break;
            case eTOOLTYPE.Seeder:
                if (mLandStateLocal == eLandState.PLOWED)
                {      
                    // The seed is captured at seeding time so only the matching pickup tool can
                    // harvest this tile later.
                    mHarvestedSeed = GamePlayManager.Instance.mSelectedSeed;
                    mLandStateLocal = eLandState.SEEDED;
                   _tempMat = _parentScript.getMaterialForState(eLandState.SEEDED);
                }
               
            break;

            

            case eTOOLTYPE.CornPickUp:
                    if (mLandStateLocal == eLandState.SEEDED && mHarvestedSeed == eCrop.Corn)
                    {
                        mHarvestedSeed = eCrop.None;
                        mLandStateLocal = eLandState.ALLHARVESTED;
                        _tempMat = _parentScript.getMaterialForState(eLandState.ALLHARVESTED);
                    }
            break;
            case eTOOLTYPE.WheatPickUp:
                if (mLandStateLocal == eLandState.SEEDED && mHarvestedSeed == eCrop.Wheat)
                {
                    mHarvestedSeed = eCrop.None;
                    mLandStateLocal = eLandState.ALLHARVESTED;
                    _tempMat = _parentScript.getMaterialForState(eLandState.ALLHARVESTED);
                }
               break;
        }

        // The material is replaced only when a transition happened, and the renderer is re-enabled
        // in case it was hidden.
        if(_tempMat != null)
        {            
            GetComponent<Renderer>().material = _tempMat;
            GetComponent<Renderer>().enabled = true;
        }
        

    }

    /// <summary>
    /// Writing the same state again keeps the current material untouched.
    /// </summary>
    public void setTilesNewValue(eLandState mState, Material _mat)
    {
        if (mState != mLandStateLocal)
        {
            mLandStateLocal = mState;
            GetComponent<Renderer>().material = _mat;
        }
    }

}
