/*
 * Flips this object vertically by alternating iTween y-scale tweens between 0 and 1.
 */
using UnityEngine;

public class type2script : MonoBehaviour {

	private float flipSpeed;
	// Use this for initialization
	void Start () {

		flipSpeed = 0.6f;
		scaleOut ();
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void scaleIn(){
		
		// scaleIn and scaleOut schedule each other 0.6 seconds apart, and each tween lasts 0.5
		// seconds, so each one finishes before the next begins.
		Invoke ("scaleOut",flipSpeed);
		iTween.ScaleTo(transform.gameObject,iTween.Hash("y",1.0f,"time",0.5f,"easetype",iTween.EaseType.linear));
	}
	public void scaleOut(){
		
		Invoke ("scaleIn",flipSpeed);
		iTween.ScaleTo(transform.gameObject,iTween.Hash("y",-0.0f,"time",0.5f,"easetype",iTween.EaseType.linear));
	}
}
