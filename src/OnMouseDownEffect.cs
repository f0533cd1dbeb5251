/*
 * On a click, plays short iTween effects chosen by the scale, fade and posY flags, each animating
 * from an offset back to the current value.
 */
using UnityEngine;

public class OnMouseDownEffect : MonoBehaviour {

	bool tweenExist = false;
	public bool scale = false;
	public bool fade = false;
	public bool posY = false;
	
	void OnMouseDown()
	{		
		if( GetComponent<iTween>() ) return; //Don't override existing tweens
		if ( scale )
		{
			// Starts at 80 percent of the current size and grows back over half a second.
			iTween.ScaleFrom(gameObject, iTween.Hash("x", gameObject.transform.localScale.x * 0.8f, "y", gameObject.transform.localScale.y * 0.8f, "z", gameObject.transform.localScale.z * 0.8f, "time", 0.5f ));
		}
		if ( fade ) {
			iTween.FadeFrom(gameObject,iTween.Hash("a",.5f,"time",.5f));
		}
		if ( posY ) {
			iTween.MoveFrom(gameObject,iTween.Hash("y", gameObject.transform.localPosition.y -0.1f,"time", 0.5f));
		}
	}
}
