using UnityEngine;

/// <summary>
/// The gameplay camera under the follow rig: it sits farther back while a tool is attached, so the
/// tool stays in view.
/// </summary>
public class CameraTouchMovementControl : MonoBehaviour
{
    public static CameraTouchMovementControl Instance;
    [SerializeField]
    private Vector3 v_PositionWithoutTool = new Vector3(0f, 3f, -7f);
    [SerializeField]
    private Vector3 v_PositionWithTool = new Vector3(0f, 4.5f, -11f);

    void Awake()
    {
        Instance = this;
    }

    public void OnChangeCameraPosition(bool toolAttached)
    {
        transform.localPosition = toolAttached ? v_PositionWithTool : v_PositionWithoutTool;
    }
}
