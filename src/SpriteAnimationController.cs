/*
 * Shrinks the object to half its starting local scale and bounces it back on Start or on request,
 * and then logs and checks the current scene without acting.
 */
using UnityEngine;

public class SpriteAnimationController : MonoBehaviour {

	private Vector3 _ObjSclae;
	private Vector3 _newScale;
	
	void Start()
	{
		// The scale is captured once, so a later call restores this size rather than a
		// mid-animation one.
		_ObjSclae = transform.localScale;
		// Example: a scale of (2,2,2) gives a target of (1,1,1).
		_newScale = _ObjSclae - (_ObjSclae/2);
		StartSpriteTouchAniamtion();
	}	

	public void StartSpriteTouchAniamtion()
	{
		// The grow back waits for the shrink to finish.
		iTween.ScaleTo(gameObject, iTween.Hash("scale",_newScale,"time",0.25f,"delay",0.0f,"islocal",true,"easetype",iTween.EaseType.linear));
		iTween.ScaleTo(gameObject, iTween.Hash("scale",_ObjSclae,"time",0.25f,"delay",0.25f,"islocal",true,"easetype",iTween.EaseType.easeInBounce,"oncomplete","OnAniamtionComplete","oncompletetarget",gameObject));
	}

	public void OnAniamtionComplete()
	{
		Debug.Log("On Aniamtiuon Complete");
		if(GlobalVariables.mGameScene == eCURRENTSCENE.GAME_SCENE)
		{	// Animation Ojt Game Play Scene only
			
		}
		else if(GlobalVariables.mGameScene == eCURRENTSCENE.MENU)
		{
		}
		else if(GlobalVariables.mGameScene == eCURRENTSCENE.LOAD_SHOP)
		{
		}
		
	}
}
