/*
 * Button handlers that route UI taps to Play Games sign-in, more games, a social page, Facebook
 * share and login, in-app purchases and rewarded video. Awake puts the instance in a static field
 * so other code can reach it.
 */
using UnityEngine;

public class BtnAct_AdsRelated : MonoBehaviour {
	
	public static BtnAct_AdsRelated myScript;
	// Use this for initialization
	void Awake () {
		myScript = this;
	}
	
	public void Call_Authenticate(){
		// Works as a toggle: the achievements flag is cleared when signing out and set before
		// authenticating.
		if(Prime31.PlayGameServices.isSignedIn())
		{
			GameConfigs2015.ShowAchievementsOnSignIn = false;
			Prime31.PlayGameServices.signOut();
		}
		else
		{
			GameConfigs2015.ShowAchievementsOnSignIn = true;
			Prime31.PlayGameServices.authenticate();
		}
	}
	
	public void Call_Share(){
	}
	public void Call_MoreGames(){
		GameConfigs2015.moreGames();
		print("MG Here");
	}
	public void Call_Like(){
		Application.OpenURL ("https://www.facebook.com/examplestudio/");
		print("Like Here");
	}
	public void Call_FbShare(){
		FBLoginButton.Obj.extClick ("shareOnly");
		print("Fb Share Here");
	}
	public void Call_Feedback(){
		print("Feed Back Here");
	}
	
	public void Call_AchShow(){
	}
	public void Call_LbShow(){
	}

	public void Call_Promo(){
	}

	public void Puchase_Check(int Count){
		// Count indexes InAppPurchaseManager.allSkus, so an out-of-range value throws.
		GoogleIAB.purchaseProduct( InAppPurchaseManager.allSkus[Count] );
	}

	public void Call_FBWithOutId(){
		FB.Login ("public_profile,email", null);
	}
	
	public void Call_RewardVideo(int Count){
		// The type is set before the video is shown so the ad script knows which reward was
		// chosen.
		GoogleMobileAdsDemoScript.myScript.SelectedRewardVideoType = Count;
		GoogleMobileAdsDemoScript.myScript.ShowRewardBasedVideo ();
	}

}
