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
    /// <summary>
    /// OntimeZero leaves the state at GAME_GO, so this keeps the zero from firing every frame.
    /// </summary>
    private bool mb_IsTimeOver;

    void Awake()
    {
        Instance = this;
        mf_TimeLeft = mf_LevelSeconds;
    }

    void Update()
    {
        if (mb_IsTimeOver || GlobalVariables.mGameMode != eGAMEPLAY_MODE.FREESTYLE || GlobalVariables.mGameState != eGAME_STATE.GAME_GO)
        {
            return;
        }
        mf_TimeLeft -= Time.deltaTime;
        if (mf_TimeLeft <= 0f)
        {
            mf_TimeLeft = 0f;
            mb_IsTimeOver = true;
            GamePlayManager.Instance.OntimeZero();
            GamePlayManager.Instance.VideoCanvas.SetActive(true);
        }
        _TimerText.text = "" + Mathf.CeilToInt(mf_TimeLeft);
    }

    public void Add15Sec()
    {
        mf_TimeLeft += 15f;
        mb_IsTimeOver = false;
    }
}
