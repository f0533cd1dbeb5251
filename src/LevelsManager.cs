using UnityEngine;

/// <summary>
/// Keeps this level's progress and completes the level once its task, as the task pop-up words
/// it, is met. Levels 2 and 3 are completed by LandPlowingManager and ToolsHandler. It also sets the
/// level's reward where its task names one other than the scene's.
/// </summary>
public class LevelsManager : MonoBehaviour
{
    public static LevelsManager Instance;
    /// <summary>
    /// The field level 6 asks to seed with corn.
    /// </summary>
    [SerializeField]
    private LandPlowingManager _LandManager;
    private int mi_CoinsEarned;
    private int mi_WoodSold;
    private int mi_HensDelivered;
    /// <summary>
    /// OnLevelCompleted moves iCurrentLevel on, so later checks would read the next level's task.
    /// </summary>
    private bool mb_IsLevelCompleted;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // The scene's reward is level 1's; level 2's task names its own.
        if (GlobalVariables.iCurrentLevel == 2)
        {
            GamePlayManager.Instance.iLevelCompleteReward = 1500;
        }
    }

    public void UpdateCoin(int coins)
    {
        mi_CoinsEarned += coins;
        CheckForLevelComplete();
    }

    public void UpdateWood(int wood)
    {
        mi_WoodSold += wood;
        CheckForLevelComplete();
    }

    public void UpdateHen(int hens)
    {
        mi_HensDelivered += hens;
        CheckForLevelComplete();
    }

    /// <summary>
    /// No level's task counts cows: a delivery only checks the task again.
    /// </summary>
    public void UpdateCow(int cows)
    {
        CheckForLevelComplete();
    }

    public void CheckForLevelComplete()
    {
        if (mb_IsLevelCompleted || GlobalVariables.mGameMode != eGAMEPLAY_MODE.FREESTYLE)
        {
            return;
        }
        bool _isTaskDone = false;
        switch (GlobalVariables.iCurrentLevel)
        {
            case 1:
                _isTaskDone = GlobalVariables.mVehicleType == eVEHICLETYPES.TRACTOR_WITH_TRAILOR && (GlobalVariables.mToolType == eTOOLTYPE.PLOWER || GlobalVariables.mToolType == eTOOLTYPE.GESTIMPAL_PLOWER);
                break;
            case 4:
                _isTaskDone = mi_WoodSold >= 10;
                break;
            case 5:
                _isTaskDone = mi_HensDelivered >= 10;
                break;
            case 6:
                _isTaskDone = _LandManager.mTotalLandState == eLandState.LAND_SEEDED && _LandManager.mCropSeeded == eCrop.Corn;
                break;
            case 7:
                _isTaskDone = mi_CoinsEarned >= 1000;
                break;
            case 8:
                _isTaskDone = mi_WoodSold >= 50 && mi_HensDelivered >= 50;
                break;
            case 9:
                _isTaskDone = mi_CoinsEarned >= 1500;
                break;
            case 10:
                _isTaskDone = mi_CoinsEarned >= 3000;
                break;
        }
        if (_isTaskDone)
        {
            mb_IsLevelCompleted = true;
            GamePlayManager.Instance.OnLevelCompleted();
        }
    }
}
