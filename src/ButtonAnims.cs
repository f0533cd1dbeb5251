using UnityEngine;

/// <summary>
/// Slides a page's or pop-up's buttons in from an offset to where the scene placed them, and back
/// out again.
/// </summary>
public class ButtonAnims : MonoBehaviour
{
    [SerializeField]
    private GameObject[] _Buttons;
    /// <summary>
    /// Local offset from the rest position where the buttons wait outside the view.
    /// </summary>
    [SerializeField]
    private Vector3 v_Offset = new Vector3(0f, 1f, 0f);
    [SerializeField]
    private float mf_AnimTime = 0.5f;
    private Vector3[] v_RestPositions;

    void Awake()
    {
        v_RestPositions = new Vector3[_Buttons.Length];
        for (int i = 0; i < _Buttons.Length; i++)
        {
            v_RestPositions[i] = _Buttons[i].transform.localPosition;
        }
    }

    public void CallAllAnims()
    {
        for (int i = 0; i < _Buttons.Length; i++)
        {
            _Buttons[i].transform.localPosition = v_RestPositions[i] + v_Offset;
            iTween.MoveTo(_Buttons[i], iTween.Hash("position", v_RestPositions[i], "time", mf_AnimTime, "easetype", iTween.EaseType.easeOutQuad, "islocal", true));
        }
    }

    public void ReverseAll()
    {
        for (int i = 0; i < _Buttons.Length; i++)
        {
            iTween.MoveTo(_Buttons[i], iTween.Hash("position", v_RestPositions[i] + v_Offset, "time", mf_AnimTime, "easetype", iTween.EaseType.easeInQuad, "islocal", true));
        }
    }
}
