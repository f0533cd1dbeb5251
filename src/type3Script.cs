/*
 * Pulses MGIcon between scales 0.7 and 1 every half second, and moves two spark objects around a
 * rectangle set relative to this object's start position. moveTo1 to moveTo4 each tween both
 * sparks along one axis and schedule the next step after that tween's duration, which makes an
 * endless loop. The sparks move in mirrored x directions and share the same y.
 */
using UnityEngine;

public class type3Script : MonoBehaviour {

	public GameObject type3Spark1;
	public GameObject type3Spark2;
	public GameObject MGIcon;
	private float sparkMoveSpeed;
	float posX;
	float posY;
	

	
	// Use this for initialization

	void Start () {
		
		posX = this.transform.position.x;
		// posY is 0.9 below the object, so the y targets of +0.48 and +1.25 put the sparks 0.42
		// below and 0.35 above it.
		posY = this.transform.position.y - 0.9f;
		
		print ("pos::"+posX+"::"+posY);
		scaleOut ();
		// This is set before moveTo1 reads it. Horizontal legs take 1 second and vertical legs
		// take half of that.
		sparkMoveSpeed = 1f;
		moveTo1 ();
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void scaleIn(){
		
		Invoke ("scaleOut",0.5f);
		iTween.ScaleTo(MGIcon,iTween.Hash("x",1.0f,"y",1.0f,"time",0.5f,"easetype",iTween.EaseType.linear));
	}
	public void scaleOut(){
		
		Invoke ("scaleIn",0.5f);
		iTween.ScaleTo(MGIcon,iTween.Hash("x",0.7f,"y",0.7f,"time",0.5f,"easetype",iTween.EaseType.linear));
	}
	
	public void moveTo1(){
		
		Invoke ("moveTo2",sparkMoveSpeed);
		// Spark1 heads 1.18 left of the object and spark2 heads 1.13 right of it; moveTo3 swaps
		// these targets.
		iTween.MoveTo(type3Spark1,iTween.Hash("x",posX-1.18f,"time",sparkMoveSpeed,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(type3Spark2,iTween.Hash("x",posX+1.13f,"time",sparkMoveSpeed,"easetype",iTween.EaseType.linear));
	}
	
	public void moveTo2(){
		Invoke ("moveTo3",sparkMoveSpeed/2);
		iTween.MoveTo(type3Spark1,iTween.Hash("y",posY+0.48f,"time",sparkMoveSpeed/2,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(type3Spark2,iTween.Hash("y",posY+0.48f,"time",sparkMoveSpeed/2,"easetype",iTween.EaseType.linear));
	}
	public void moveTo3(){
		Invoke ("moveTo4",sparkMoveSpeed);
		iTween.MoveTo(type3Spark1,iTween.Hash("x",posX+1.13f,"time",sparkMoveSpeed,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(type3Spark2,iTween.Hash("x",posX-1.18f,"time",sparkMoveSpeed,"easetype",iTween.EaseType.linear));
	}
	
	public void moveTo4(){
		Invoke ("moveTo1",sparkMoveSpeed/2);
		iTween.MoveTo(type3Spark1,iTween.Hash("y",posY+1.25f,"time",sparkMoveSpeed/2,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(type3Spark2,iTween.Hash("y",posY+1.25f,"time",sparkMoveSpeed/2,"easetype",iTween.EaseType.linear));
	}

}
