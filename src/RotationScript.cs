using UnityEngine;

/// <summary>
/// Spins its object around the local X axis while isStartRotation is set (the corn harvester's rod).
/// </summary>
public class RotationScript : MonoBehaviour
{
    [HideInInspector]
    public bool isStartRotation;
    /// <summary>
    /// Degrees per second.
    /// </summary>
    [SerializeField]
    private float mf_RotationSpeed = 360f;

    void Update()
    {
        if (isStartRotation)
        {
            transform.Rotate(new Vector3(mf_RotationSpeed * Time.deltaTime, 0f, 0f));
        }
    }
}
