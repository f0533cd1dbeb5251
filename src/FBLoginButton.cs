/*
 * Facebook button that acts half a second after a tap or extClick. When logged out it sets
 * FBMainMenu flags so the share, the lives popup or the scores follow login, then raises
 * LoginEvent. When logged in it shares or invites. While enabled it listens to
 * FBMainMenu.LoggedInEvent to change its label and usually hide itself.
 */
using UnityEngine;

public class FBLoginButton : MonoBehaviour {
	
	public delegate void Login();
	public static event Login LoginEvent;	
	public TextMesh LoginText;	
	public GameObject[] RefBtn;	
	
	public bool IsAskForLives;	
	public bool IsShare;	
	public bool IsBeatShare;	
	public bool IsFactShare;	
	public bool ShouldBeActive;	
	public bool InviteFbShare;	
	public bool InviteOnly;	
	public bool ShowFriendsOnLoggedIn;	
	public static FBLoginButton Obj;	
	
	void Awake()	
	{		
		Obj=this;	
	}	
	
	void Start () 
	{		
		// Sets the label from the current state, since the event only reports later changes.
		LoggedInEventHandler(FB.IsLoggedIn);	
	}
	
	private void openLvlselection()
	{
		if(PlusButtonsAPIExample.mee)
		{
			PlusButtonsAPIExample.mee.HideButtons();
		}
	}

	public void extClick(string action="aa")
	{
		if(action=="shareOnly"){
			IsShare=true;
			// Uses the same delay as a tap, where the punch-scale animation plays first.
			Invoke("AfterClick", 0.5f);
		}
	}

	void AfterClick()
	{
		// A tap does nothing while the Facebook popup is open.
		if(FBMainMenu.IsFBPopupOpened)
			return;
		
		Debug.Log(" fb : " + FB.IsLoggedIn);
		// IsAskForLives, IsShare and ShowFriendsOnLoggedIn are checked on their own, so more than
		// one flag can be set before LoginEvent fires.
		if (!FB.IsLoggedIn)
		{	
			if(IsShare)
			{
				FBMainMenu.IsShareOnLoggedIn=true;
			}
			if(IsAskForLives)
			{
				FBMainMenu.OpenPopupOnLoggedIn=true;
				
			}
			if(ShowFriendsOnLoggedIn)
			{
				FBMainMenu.ShoouldShowScores=true;
			}
			
			if(LoginEvent!=null)
			{									
				LoginEvent();		
			}		
		}	
		else
		{//if already logged in, share/
			if(IsAskForLives)
			{
							
				if(FBMainMenu.IsFBPopupOpened)
					return;
			}	
			else if(IsShare)
			{
				//share
				if(!InviteFbShare)
				{
					// Beat and fact shares only log here; just a plain share posts level
					// completion.
					if(!IsBeatShare && !IsFactShare)
					{
						Debug.Log("lshare");
						FBMainMenu.Instance.ShareLevelComplete();
					}
					
					Debug.Log("sharing..");
				}
				else
				{
					
					Debug.Log("invitesharing..");
					FBMainMenu.Instance.InviteShare();
				}
			}
			
			
			else if(!InviteOnly)
			{
				// With no lives or share role and not invite-only, a logged-in tap raises
				// LoginEvent again, which fits the Disconnect label.
				if(LoginEvent!=null)
					LoginEvent();	
			}
		}
	}
	
	
	void OnMouseDown(){
		if(!gameConfigs.IsSubscribePopupOpened ){
			iTween.PunchScale(this.gameObject, iTween.Hash("x", 0.2, "y", 0.2, "time", 0.5));
			Invoke("AfterClick", 0.5f);
		}
	}
	void OnEnable()	
	{		
		FBMainMenu.LoggedInEvent+=LoggedInEventHandler;	
		
	}
	
	void OnDisable(){	
		FBMainMenu.LoggedInEvent -= LoggedInEventHandler;	
	}		
	
	void OnDestroy(){	
		// The handler is removed on both disable and destroy, so the static event does not keep
		// pointing at this button.
		FBMainMenu.LoggedInEvent -= LoggedInEventHandler;	
	}	
	
	void LoggedInEventHandler(bool isLoggedIn){		
		if(!LoginText)			
			return;		
		
		if(isLoggedIn)		
		{						
			if(IsAskForLives)			
			{				
				LoginText.text="Get Lives";			
			}			
			else if(IsShare)			
			{				
				LoginText.text="Share It";			
			}			
			else			
			{				
				LoginText.text="Disconnect";			
			}		
			
			
			
			// Once logged in, the button hides unless ShouldBeActive, or it has RefBtn entries on
			// the "MenuScene" scene.
			if( this.gameObject.activeInHierarchy && !ShouldBeActive){			
				
				
				if(RefBtn.Length>0 && Application.loadedLevelName == "MenuScene"){}				
				
				else{					
					this.gameObject.SetActive(false);				
				}		
			}	
		}	
		else		{			
			// A share button keeps its label when logged out, and a lives button shows Get Lives.
			if(!IsShare)		
				LoginText.text="Connect";
			if(IsAskForLives)			
				LoginText.text="Get Lives";				
		}	
	}
}
