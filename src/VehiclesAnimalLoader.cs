using UnityEngine;

/// <summary>
/// What the truck carries. Its VehicleUserController loads and empties it.
/// </summary>
public class VehiclesAnimalLoader : MonoBehaviour
{
    [HideInInspector]
    public eLOADER mLoadedObj = eLOADER.None;
    [HideInInspector]
    public int mi_LoadedObjectCount;
    /// <summary>
    /// One bunch of logs per log loaded, shown in order; 20, the most the loading pop-up shows.
    /// </summary>
    public GameObject[] WoodBunchArray;

    void Awake()
    {
        // The truck starts empty.
        for (int i = 0; i < WoodBunchArray.Length; i++)
        {
            WoodBunchArray[i].SetActive(false);
        }
    }
}
