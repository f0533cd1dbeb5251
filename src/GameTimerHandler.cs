using UnityEngine;

/// <summary>
/// A level's countdown. It runs only in level mode while the game is playing; at zero the game
/// stops and offers a video for 15 more seconds.
/// </summary>
public class GameTimerHandler : MonoBehaviour
{
    public static GameTimerHandler Instance;
    [SerializeField]
    private float mf_LevelSeconds = 300f;
    [SerializeField]
    private GUIText _TimerText;
    private float mf_TimeLeft;

    void Awake()
    {
        Instance = this;
        mf_TimeLeft = mf_LevelSeconds;
    }

    void Update()
    {
        if (GlobalVariables.mGameMode != eGAMEPLAY_MODE.FREESTYLE || GlobalVariables.mGameState != eGAME_STATE.GAME_GO)
        {
            return;
        }
        mf_TimeLeft -= Time.deltaTime;
        if (mf_TimeLeft <= 0f)
        {
            mf_TimeLeft = 0f;
            // Play stops under the video offer until Add15Sec gives it back.
            GlobalVariables.mGameState = eGAME_STATE.PopUp;
            GamePlayManager.Instance.OntimeZero();
            GamePlayManager.Instance.VideoCanvas.SetActive(true);
        }
        _TimerText.text = "" + Mathf.CeilToInt(mf_TimeLeft);
    }

    public void Add15Sec()
    {
        mf_TimeLeft += 15f;
        GlobalVariables.mGameState = eGAME_STATE.GAME_GO;
    }
}
