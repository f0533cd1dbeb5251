using UnityEngine;

/// <summary>
/// The camera rig: it stands on its target every frame and turns towards the target's heading.
/// </summary>
public class AutoCam : MonoBehaviour
{
    public static AutoCam Instance;
    public Transform target;
    /// <summary>
    /// How fast the rig's yaw catches up with the target's.
    /// </summary>
    [SerializeField]
    private float mf_TurnSpeed = 3f;

    void Awake()
    {
        Instance = this;
    }

    void LateUpdate()
    {
        if (!target)
        {
            // Until a vehicle change names one, the rig follows the vehicle tagged Player (the tractor).
            GameObject _player = GameObject.FindGameObjectWithTag("Player");
            if (!_player)
            {
                return;
            }
            target = _player.transform;
        }
        transform.position = target.position;
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0f, target.eulerAngles.y, 0f), mf_TurnSpeed * Time.deltaTime);
    }
}
