/*
 * A plant that hides itself when a tool hits it and reports each hit to the CropsManager on its
 * parent object.
 */
using UnityEngine;


public class CropsScript : MonoBehaviour {

    public eCrop mCropTypeLocal = eCrop.Corn;

    float scaleX;
    bool isStart = true;

    public bool mb_IsHarvested = false;
    public bool mb_IsPlowed = false;
    public bool mb_IsSeeded = false;

    CropsManager _parentScript;

    // Use this for initialization
    void Start () {
        isStart = true;
        SetCropScale();

        // The parent is looked up after the first SetCropScale call, so only reports from
        // OnTriggerWithTools reach it.
        _parentScript = transform.parent.gameObject.GetComponent<CropsManager>();
	}
	
    void SetCropScale()
    {
        if (_parentScript)
        {
            _parentScript.CheckForPercentageHarvested();
        }
    }

    public void OnTriggerWithTools(float scaleVal)
    {
        isStart = false;
      
        GetComponent<Collider>().enabled = false;
        GetComponent<Renderer>().enabled = false;
        SetCropScale();
    }
}
