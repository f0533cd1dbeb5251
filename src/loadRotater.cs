/*
 * Spins this object every frame, cycles a loading label's dots if one is assigned, and fades in a
 * background if one is assigned, using iTween.
 */
using UnityEngine;

public class loadRotater : MonoBehaviour {


	public GameObject bg;
	public TextMesh loadingTxt;

	void Awake () {

		if (loadingTxt)
		{
			loadingTxt.text = "Loading.";
			InvokeRepeating("loadingprogress",1,0.5f);
		}

		if (bg) {
			iTween.FadeFrom(bg,iTween.Hash("a",0,"time",2,"delay",1));
		}
	
	}



	// Update is called once per frame
	void Update () {
		transform.Rotate (Vector3.back * 3);
	}


	void loadingprogress()
	{
		loadingTxt.text = loadingTxt.text + ".";
		// "Loading." has eight characters, so the text resets after the third dot and cycles from
		// one to three dots.
		if (loadingTxt.text.Length > 10)
		{
			loadingTxt.text = "Loading.";
		}
	}
}
