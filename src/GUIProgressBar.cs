using UnityEngine;

/// <summary>
/// A bar drawn by this object's GUITexture, whose width follows mf_Percentage.
/// </summary>
public class GUIProgressBar : MonoBehaviour
{
    /// <summary>
    /// From 0 to 100.
    /// </summary>
    [HideInInspector]
    public float mf_Percentage;
    /// <summary>
    /// Width in pixels of the bar at 100 %.
    /// </summary>
    [SerializeField]
    private float mf_FullWidth = 400f;
    private GUITexture _Bar;

    void Awake()
    {
        _Bar = GetComponent<GUITexture>();
    }

    void Update()
    {
        Rect _r = _Bar.pixelInset;
        _Bar.pixelInset = new Rect(_r.x, _r.y, mf_FullWidth * mf_Percentage / 100f, _r.height);
    }
}
