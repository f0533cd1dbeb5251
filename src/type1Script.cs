/*
 * Swaps this object's sprite from type1SpirteList every 1.2 seconds, and loops an arrow's x
 * movement toward 0.9 with iTween.
 */
using UnityEngine;

public class type1Script : MonoBehaviour {

	public GameObject arrowImg;
	public Sprite[] type1SpirteList;
	private int textureCount;

	// Use this for initialization
	void Start () {
	
		arrowMoveMent ();
		textureCount = 1;
		 
		Invoke ("changeTexture",1.2f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void changeTexture()
	{
		// The index starts at 1 and wraps to 0 after 3, so indexes 0 to 3 are used and the list
		// needs at least four sprites.
		transform.gameObject.GetComponent <SpriteRenderer>().sprite =type1SpirteList[textureCount];
		if (textureCount < 3) {
			textureCount++;
		} else {
		textureCount = 0;
		}
		Invoke ("changeTexture",1.2f);
	}
	public void arrowMoveMent()
	{

		iTween.MoveTo (arrowImg, iTween.Hash ("x", 0.9f, "time",0.6f,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.loop));
	}
	public void arrowInitialPos()
	{
		// Puts the arrow back at x 1.08 and restarts its looping move.
		arrowImg.transform.position = new Vector3 (1.08f,arrowImg.transform.position.y,arrowImg.transform.position.z);
		arrowMoveMent();
	}
	
}
