/*
 * Swaps the material's main texture between the first two indicatorTexture entries every half
 * second.
 */
using UnityEngine;

public class IndicatorBlinkOnCar : MonoBehaviour {

    Material _material;
    public Texture[] indicatorTexture;
    float mfTimer = 0.0f;
    float mfTargetTimer = 0.5f;
    int indicatorCount = 0;

    // Use this for initialization
    void Start () {
        // Renderer.material gives this renderer its own material instance, so the texture swap
        // leaves other objects alone.
        _material = GetComponent<Renderer>().material;
    }
	
	// Update is called once per frame
	void Update () {
        mfTimer += Time.deltaTime;
        if(mfTimer > mfTargetTimer)
        {
            mfTimer = 0.0f;

            indicatorCount ++;
            // The index cycles 0, 1, 0 and is 1 after the first switch.
            if (indicatorCount > 1)
            {
                indicatorCount = 0;
            }

            _material.mainTexture = indicatorTexture[indicatorCount];
        }
	}
}
