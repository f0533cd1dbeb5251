using UnityEngine;

/// <summary>
/// Level selection: a horizontal swipe centres the next or previous level of the list.
/// </summary>
public class SwipeControl : MonoBehaviour
{
    public static SwipeControl mee;
    /// <summary>
    /// Index of the centred level. Below 0 the list is parked and swipes are ignored; the menu sets
    /// it to 0 when the level page opens.
    /// </summary>
    [HideInInspector]
    public int currentValue = -10;
    /// <summary>
    /// The row of levels, slid along its local X.
    /// </summary>
    [SerializeField]
    private Transform t_LevelList;
    /// <summary>
    /// Local distance between two levels of the list.
    /// </summary>
    [SerializeField]
    private float mf_Spacing = 2f;
    /// <summary>
    /// Screen pixels a finger must travel sideways to count as a swipe.
    /// </summary>
    [SerializeField]
    private float mf_MinSwipeDistance = 50f;
    private float mf_TouchStartX;
    private int mi_ShownValue;

    void Awake()
    {
        mee = this;
    }

    void Update()
    {
        if (currentValue < 0)
        {
            return;
        }
        if (Input.touchCount > 0)
        {
            Touch _touch = Input.touches[0];
            if (_touch.phase == TouchPhase.Began)
            {
                mf_TouchStartX = _touch.position.x;
            }
            else if (_touch.phase == TouchPhase.Ended)
            {
                float _dx = _touch.position.x - mf_TouchStartX;
                if (Mathf.Abs(_dx) >= mf_MinSwipeDistance)
                {
                    // A finger moving left brings the next level in from the right.
                    currentValue = Mathf.Clamp(currentValue + (_dx < 0f ? 1 : -1), 0, GlobalVariables.iTotalLevels - 1);
                }
            }
        }
        // The menu also sets currentValue, so the list follows whatever changed it.
        if (currentValue != mi_ShownValue)
        {
            mi_ShownValue = currentValue;
            Vector3 _pos = t_LevelList.localPosition;
            iTween.MoveTo(t_LevelList.gameObject, iTween.Hash("position", new Vector3(-currentValue * mf_Spacing, _pos.y, _pos.z), "time", 0.3f, "easetype", iTween.EaseType.easeOutQuad, "islocal", true));
        }
    }
}
