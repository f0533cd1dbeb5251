using UnityEngine;

/// <summary>
/// Fill state shared by storage tools. mp_PercentageStored is derived from the other two as a value
/// from 0 to 100.
/// </summary>
public abstract class StorageProperties : MonoBehaviour
{
    /// <summary>
    ///Storage availity check
    /// </summary>
    [Space(30)]
    public bool b_IsStorageAvaliable;
    /// <summary>
    ///Storage max load value
    /// </summary>
    public float mf_TotalStorageCapacity;
    /// <summary>
    ///Storage progressive load
    /// </summary>
    public float mf_FilledStorageCapacity;
    /// <summary>
    ///Storage progress percentage value
    /// </summary>
    public float mp_PercentageStored;   
}
