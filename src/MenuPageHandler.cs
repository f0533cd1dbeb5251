/*
 * Runs a 3D main menu: touches are raycast against scene colliders, and the hit collider's name is
 * handled according to the page stored in mSelectedPage. Moving between pages reverses one
 * ButtonAnims set, tweens the camera and a tractor with iTween, and uses timed Invoke calls to
 * bring in the next UI and turn input back on. The static flag GlobalVariables.mb_TouchEnabled
 * blocks input while these animations run. Unlocked levels, coins, rate-prompt counters and
 * daily-bonus state are kept in PlayerPrefs. Purchases start through GoogleIAB, and a sign-in
 * toggle texture follows the Play Games sign-in state.
 */
using UnityEngine;
using Prime31;
public class MenuPageHandler : MonoBehaviour {
	/// <summary>
	/// Set in Awake, so it points at the most recently awakened menu handler.
	/// </summary>
	public static MenuPageHandler Instance;
	/// <summary>
	/// OnButtonClick chooses its button set from this value. Transitions set it to None, which has
	/// no case, so taps are ignored until a delayed setter assigns the target page.
	/// </summary>
	public ePAGESELECTED mSelectedPage;
	public GameObject _RemoveAdsButton,_DailyRewardsBtn;
	[SerializeField]
	[Space(10)]
	private GameObject _gTractorWithBoard;
	[SerializeField]
	private GameObject[] _Wheels;
	[Space(10)]
	[SerializeField]
	private GameObject _gSwipeCamera;
	[SerializeField]
	private SwipeControl _sSwipeControl;
	[Space(10)]
	[SerializeField]
	private GameObject _gCameraObj;
	[SerializeField]
	private GameObject _gSettings;
	[SerializeField]
	private GameObject _gStore;
	[SerializeField]
	private GameObject _gLevels;
	[SerializeField]
	private GameObject _gMode;
	[Space(10)]
	[SerializeField]
	private ButtonAnims _UIMenu;
	[SerializeField]
	private ButtonAnims _UISettings;
	[SerializeField]
	private ButtonAnims _UIStore;
	[SerializeField]
	private ButtonAnims _UILevels;
	[SerializeField]
	private ButtonAnims _UIMode;
	[SerializeField]
	private ButtonAnims _UIExit;
	[SerializeField]
	private GameObject _UIDailyBonus;
	[Space(10)]
	[SerializeField]
	private Transform posMainCamera;
	[SerializeField]
	private Transform posTractorZoomOutCamera;
	[SerializeField]
	private Transform posTractorZoomInCamera;
	[SerializeField]
	private Transform posTractorStart;
	[SerializeField]
	private Transform posTractorCenter;
	[SerializeField]
	private Transform posTractorEnd;
	[SerializeField]
	private GUITexture _SignInToggleButton;
	[SerializeField]
	private Texture2D[] _SignInButtons;
	[SerializeField]
	private Texture2D _CameraFadeTexture;
	[SerializeField]
	private GameObject GreenTactor,RedTractor;
	public GameObject _CameraFinalPos, _TractorFinalPos,_TRactorMenu,_CameraMenu;
	public GameObject[] _WheelForTitleTractor;
	/// <summary>
	/// Set to 2 in Awake when the entry count is a multiple of 5.
	/// </summary>
	private int ratepopNo=1;
	private bool CheckForRatePopUp;
	private bool isTouchDrag,isTouch,isShowCredits;
	[SerializeField]
	private Material _progressBarShader;
	[SerializeField]
	private GameObject _CreditsButton;
	/// <summary>
	/// Screen positions where the first touch began and ended. Update compares them to tell a tap
	/// from a drag.
	/// </summary>
	private Vector3 _stPos=Vector3.zero,_enPos=Vector3.zero;
	[SerializeField]
	private GameObject _gMenuRemoveAds, _gLevelSelectionUnlock, _gStoreRemoveAds, _gStoreUnlockVehicles, _gStoreUnlockAll;
	[SerializeField]
	private SpriteRenderer[] _SpritesToChangeOpacity;
	[SerializeField]
	private GameObject _unlockAllVehiclesButton, _UnloackAllLevelsButton_shop, _UnloackAllLevelsButton_LevleSelect,_RemoveAdsMenu,_RemoveAdsStore;
	public TextMesh _NoAdsCost,_AllVehiclesCost,_AllVehAndLevelCost;
	public TextMesh[] BuyPricesMesh;
	[SerializeField]
	private ButtonAnims _ratePopUP;
	/// <summary>
	/// When true, OnButtonClick handles "Yes"/"No" for the unlock-levels popup before its page
	/// switch runs.
	/// </summary>
	private bool isUnlockPopup;
	public GameObject _LevelsUnlockPopUp;
	/// <summary>
	/// On first launch, seeds one unlocked level and 100 coins. Awake runs before Start, so these
	/// defaults exist before Start reads them.
	/// </summary>
	void Awake(){
		GlobalVariables.mb_IsIntroScene=false;	
		if(!PlayerPrefs.HasKey(GlobalVariables.sTotalUnlockedLevels))
		{
			PlayerPrefs.SetInt(GlobalVariables.sTotalUnlockedLevels, 1);
		}
		if(!PlayerPrefs.HasKey(GlobalVariables.sCoinsAvaliable))
		{
			PlayerPrefs.SetInt(GlobalVariables.sCoinsAvaliable, 100);
		}
		_gSwipeCamera.GetComponent<Camera>().enabled=false;
		Instance=this;
		GlobalVariables.mGameScene=eCURRENTSCENE.MENU;
		CheckForRatePopUp = false;
		// Plays the intro flyover only while this key reads 0, then sets it to 1. Later loads take
		// SetCameraOnStart unless the key is cleared again.
		if(PlayerPrefs.GetInt("ISFromLoadingPage")==0){
			PlayerPrefs.SetInt("ISFromLoadingPage",1);
			// Timeline: the camera moves for 5s after a 0.1s delay and rotates for 4s. dTime then
			// becomes 8 for the wheels and the tractor path, menu animations start at 8.1s and
			// touch is enabled at 9.6s.
			float dTime=5;

			iTween.MoveTo(_CameraMenu,iTween.Hash("position",_CameraFinalPos.transform.position,"time",dTime,"delay",.1f,"easetype",iTween.EaseType.easeOutQuad));
			iTween.RotateTo(_CameraMenu,iTween.Hash("rotation",_CameraFinalPos.transform.eulerAngles,"time",dTime-1,"delay",0f,"easetype",iTween.EaseType.linear));
			dTime+=3f;
			for(int i=0;i<_WheelForTitleTractor.Length;i++){
				// iTween RotateBy treats the amount as whole turns, so each title wheel spins
				// eight times around x.
				iTween.RotateBy(_WheelForTitleTractor[i],iTween.Hash("amount",new Vector3(8,0,0),"time",dTime,"easetype",iTween.EaseType.easeOutQuad));
			}

			iTween.MoveTo(_TRactorMenu,iTween.Hash("path",iTweenPath.GetPath("TractorPath"),"time",dTime,"delay",.1f,"easetype",iTween.EaseType.easeOutQuad,"orienttopath",true));
			// The entry counter grows on every intro. While RateGame is 0, entries 3, 5, 6, 9 and
			// 10 flag the rate prompt (5 and 10 also set ratepopNo to 2), and entries 4, 7 and 8
			// do not.
			int _entryCount = PlayerPrefs.GetInt("GameEntryCount");
			_entryCount++;
			if(PlayerPrefs.GetInt("RateGame")==0 && _entryCount!=0 ){
				if(_entryCount%3==0 || _entryCount%5==0){
					if(_entryCount%5==0)
						ratepopNo=2;
					CheckForRatePopUp=true;
				}else{
					CheckForRatePopUp=false;}
			}else{			CheckForRatePopUp=false;
			}
			PlayerPrefs.SetInt("GameEntryCount",_entryCount);
			dTime+= .1f;
			// Invoke looks methods up by name, so renaming any method used in Invoke or an iTween
			// callback silently stops it from firing.
			Invoke("MainMenuAnimation",dTime);
			dTime+= 1.5f;
			Invoke("EnableTouch",dTime);
		}else{
			SetCameraOnStart();
		}
	
	}
	/// <summary>
	/// Skips the flyover by snapping the camera and tractor to their final poses. Menu animations
	/// start at 0.1s and touch is enabled at 1.5s.
	/// </summary>
	void SetCameraOnStart(){
		_CameraMenu.transform.position=_CameraFinalPos.transform.position;
		_TRactorMenu.transform.position=_TractorFinalPos.transform.position;
		_CameraMenu.transform.rotation=_CameraFinalPos.transform.rotation;
		_TRactorMenu.transform.rotation=_TractorFinalPos.transform.rotation;
		Invoke("EnableTouch",1.5f);
		Invoke("MainMenuAnimation",.1f);
		CheckDailyBonusButton();
	}
	/// <summary>
	/// Turns input off first. The EnableTouch calls scheduled in Awake or SetCameraOnStart turn it
	/// back on later.
	/// </summary>
	void Start () {
		GlobalVariables.mb_TouchEnabled=false;
		CheckForButtonVisibilities();
		ResetShaderForCredits();
		onSetUnlocked();
		ChangeSignInButton();
		Invoke("ChangeSignInButton",1);
		Invoke("runActionss",2.5f);
		AdsManager.mee.MenuAd(GlobalVariables.iCurrentLevel);
		PlusButtonsAPIExample.mee.ShoweButtons();
		SetCostForInappButtons();
		CheckDailyBonusButton();
		// Sends the analytics event only once per install, guarded by the StartMenu key.
		if(PlayerPrefs.GetInt("StartMenu",0)==0){Analytics.gua.sendEventHit("StartUnique" ,"StartMenu",null,-1);PlayerPrefs.SetInt("StartMenu",1);Debug.Log( "done tracking for StartMenu=" );}
	}
	void  runActionss(){
	}
	/// <summary>
	/// These subscriptions are paired with the removals in OnDisable, so a disabled menu stops
	/// receiving sign-in events.
	/// </summary>
	void OnEnable() {
		GPGManager.authenticationSucceededEvent += HandleauthenticationSucceededEvent;
		GPGManager.authenticationFailedEvent += HandleauthenticationFailedEvent;
		GPGManager.userSignedOutEvent += ChangeSignInButton;

	}
	void HandleauthenticationFailedEvent (string obj)
	{
		Debug.Log("Authentication failed :: "+obj);
	}
	// remove the listeners when the object is disabled
	void OnDisable() {
		GPGManager.authenticationSucceededEvent -= HandleauthenticationSucceededEvent;
		GPGManager.authenticationFailedEvent -= HandleauthenticationFailedEvent;
		GPGManager.userSignedOutEvent -= ChangeSignInButton;
	}

	/// <summary>
	/// After a successful sign-in, refreshes the toggle texture right away instead of waiting for
	/// the next one-second poll.
	/// </summary>
	void HandleauthenticationSucceededEvent (string obj)
	{
		ChangeSignInButton();
		if(GameConfigs2015.ShowAchievementsOnSignIn){
		}
		if(GameConfigs2015.ShowLeaderBoardsOnSignIn){
		}
	}
/// <summary>
/// Exactly one of the two tractor models is active at a time.
/// </summary>
void SetGreenTractor(bool isGreen){
		GreenTactor.SetActive(isGreen);
		RedTractor.SetActive(!isGreen);
	}
	/// <summary>
	/// Shows the native rate popup first when Awake flagged it, then plays the menu button
	/// animations.
	/// </summary>
	void MainMenuAnimation(){
		if(CheckForRatePopUp){
			NativePopUp.myScript.Show_Rate1();
		}
		Invoke("InvokeAnimationAfterDelay",1.85f);
		_UIMenu.CallAllAnims();

	}
	void InvokeAnimationAfterDelay(){
		EnableREmoveAdsbuttonAnimation(true);

	}
	void EnableREmoveAdsbuttonAnimation(bool IStrue){
	}
	void EnableTouch(){
		GlobalVariables.mb_TouchEnabled=true;
	}

	/// <summary>
	/// Only the first touch is read. A touch counts as a tap, and reaches InputHandler, only if it
	/// ends within 10 pixels of where it began.
	/// </summary>
	void Update () {
		if(!GlobalVariables.mb_TouchEnabled)
			return;
		Touch[] _pTouches = Input.touches;
		if(_pTouches.Length > 0)
		{
			Touch _touch = _pTouches[0];		
			if(_touch.phase == TouchPhase.Began)
			{
				_stPos=Input.mousePosition;
				isTouchDrag = false;
			}
	
 
			if(_touch.phase == TouchPhase.Ended)
			{
				_enPos=Input.mousePosition;

				// Example: a touch from (100,200) to (105,200) moves 5 pixels and counts as a tap;
				// one ending at (100,215) moves 15 pixels and is dropped as a drag.
				if(Mathf.Abs(Vector3.Distance(_stPos,_enPos))>10){
					isTouchDrag=true;
				}
				if(!isTouchDrag){
					InputHandler(Input.mousePosition);
				}
				isTouch=false;
				isTouchDrag = false;
			}
		}
	}
	/// <summary>
	/// Casts a ray up to 100 units from the menu camera. The hit collider's GameObject name is used
	/// as the button name.
	/// </summary>
	void InputHandler(Vector3 pos) {
		Ray ray = _gCameraObj.GetComponent<Camera>().ScreenPointToRay(pos);
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit,100)) {
			OnButtonClick(hit.collider.name);
			}
	}
	/// <summary>
	/// "FreeMode" and "Level" only lock input here. Each "ZombieSelect_N" name goes to
	/// checkForLevelsClick.
	/// </summary>
	void OnTouchSprite(string _str){

		switch(_str)
		{
		case "FreeMode":
			GlobalVariables.mb_TouchEnabled=false;
			break;
		case "Level":
			GlobalVariables.mb_TouchEnabled=false;
			break;
		case"ZombieSelect_1":
			checkForLevelsClick(1);
			break;
		case"ZombieSelect_2":
			checkForLevelsClick(2);
			break;
		case"ZombieSelect_3":
			checkForLevelsClick(3);
			break;
		case"ZombieSelect_4":
			checkForLevelsClick(4);
			break;
		case"ZombieSelect_5":
			checkForLevelsClick(5);
			break;
		case"ZombieSelect_6":
			checkForLevelsClick(6);
			break;
		case"ZombieSelect_7":
			checkForLevelsClick(7);
			break;
		case"ZombieSelect_8":
			checkForLevelsClick(8);
			break;
		case"ZombieSelect_9":
			checkForLevelsClick(9);
			break;
		case"ZombieSelect_10":
			checkForLevelsClick(10);
			break;
		case"ZombieSelect_11":
			checkForLevelsClick(11);
			break;
		case"ZombieSelect_12":
			checkForLevelsClick(12);
			break;
		case"ZombieSelect_13":
			checkForLevelsClick(13);
			break;
		case"ZombieSelect_14":
			checkForLevelsClick(14);
			break;
		case"ZombieSelect_15":
			checkForLevelsClick(15);
			break;
				
		}
	}
	/// <summary>
	/// The argument is replaced by the swipe page index plus one, so the level comes from the swipe
	/// control. Example: currentValue 2 selects level 3, which returns without action if only 2
	/// levels are unlocked.
	/// </summary>
	private void checkForLevelsClick(int selected){
		selected=SwipeControl.mee.currentValue+1;
		if(selected == (SwipeControl.mee.currentValue+1)){
			if(selected>PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels))
				return;
			GlobalVariables.mb_TouchEnabled=false;
			GlobalVariables.mGameMode = eGAMEPLAY_MODE.FREESTYLE;
			GlobalVariables.iCurrentLevel = selected;
			OnFreeModeClick();
			// Parking the swipe index at -10 and disabling the swipe camera matches what
			// OnLevelCloseClick does when leaving the levels page.
			_sSwipeControl.currentValue=-10;
			_gSwipeCamera.GetComponent<Camera>().enabled=false;
		}
	}
	/// <summary>
	/// Every tap is ignored while input is locked.
	/// </summary>
	public void OnButtonClick(string _ButtonName){
		if(!GlobalVariables.mb_TouchEnabled){return;}
		// After handling the unlock popup, execution still falls through to the page switch below.
		if(isUnlockPopup){
			if(_ButtonName == "Yes"){
				OnYesUnlockClick();
			}else if(_ButtonName == "No"){
				OnNoUnlockclick();
			}
		}
			// Each case only acts on names that belong to that page, so a collider name from
			// another page does nothing.
			switch(mSelectedPage)
			{
			case ePAGESELECTED.Menu:
				if(_ButtonName == "Play")
				{SoundsManager.Instance.OnButtonClickPlaySound();SetGreenTractor(true);
					OnPlayClick();
				}
				else if(_ButtonName == "Store")
				{SoundsManager.Instance.OnButtonClickPlaySound();SetGreenTractor(false);
					OnStoreButtonClick();
				}
				else if(_ButtonName == "Settings")
				{Debug.Log("Settings -- ");SoundsManager.Instance.OnButtonClickPlaySound();SetGreenTractor(true);
					OnSettingsButtonClick();
				}
				else if(_ButtonName == "LeaderBoard")
				{SoundsManager.Instance.OnButtonClickPlaySound();
					Debug.Log("Move to Leaderboard --");
					AdsManager.mee.ShowLeaderBoard();
				}
				else if(_ButtonName == "Achievements")
				{SoundsManager.Instance.OnButtonClickPlaySound();
					Debug.Log("Move to Achievements --");
					AdsManager.mee.ShowAchievements();
				}
				else if(_ButtonName == "SignIn")
				{SoundsManager.Instance.OnButtonClickPlaySound();
					AdsManager.mee.Authenticate();
						ChangeSignInButton();}
				else if(_ButtonName == "Shop")
				{SoundsManager.Instance.OnButtonClickPlaySound();
					Debug.Log("Move to Shop --");
				}
				else if(_ButtonName == "MoreGames"){SoundsManager.Instance.OnButtonClickPlaySound();
					Debug.Log("MoreGames -- ");
				}
				else if(_ButtonName == "UnityBackButton"){SoundsManager.Instance.OnButtonClickPlaySound();
					ShowExitPopUp();
				}
				else if(_ButtonName == "RemoveAds"){GoogleIAB.purchaseProduct("com.integer.farmingsimulator3d.noads");SoundsManager.Instance.OnButtonClickPlaySound();
					Debug.Log("RemoveAds -- ");
				}
				else if(_ButtonName == "DailyBonus" && _DailyRewardsBtn.gameObject.tag != "BG"){SoundsManager.Instance.OnButtonClickPlaySound();
					ShowDailyBonus();
				}
				else if(_ButtonName == "Share"){gameConfigs.mee.Share(gameConfigs.mee.shareIconLink,gameConfigs.mee.gameName,gameConfigs.mee.description);}
				break;
			case ePAGESELECTED.Store:
				if(_ButtonName == "Back" || _ButtonName == "UnityBackButton"){SoundsManager.Instance.OnButtonClickPlaySound();
					OnStoreClose();
				}
				else if(_ButtonName == "NoAdsPurchase")
				{GoogleIAB.purchaseProduct("com.integer.farmingsimulator3d.noads");SoundsManager.Instance.OnButtonClickPlaySound();
				}
				else if(_ButtonName =="AllVehicles"){
					GoogleIAB.purchaseProduct("com.integer.farmingsimulator3d.unlockallvehicles");SoundsManager.Instance.OnButtonClickPlaySound();
				}

				else if(_ButtonName =="AllVehiclesAndLevels"){
					GoogleIAB.purchaseProduct("com.integer.farmingsimulator3d.unlockalllevelsandallvechiles");SoundsManager.Instance.OnButtonClickPlaySound();

				}
				break;
			case ePAGESELECTED.Level:
				if(_ButtonName == "Back" || _ButtonName == "UnityBackButton"){SoundsManager.Instance.OnButtonClickPlaySound();
					OnLevelCloseClick();
				}
				else if(_ButtonName == "LevelCollider"){
					// The 1 passed here is overwritten inside checkForLevelsClick by the visible
					// swipe page.
					checkForLevelsClick(1);
					SoundsManager.Instance.OnButtonClickPlaySound();
				}
				else if(_ButtonName == "UnlockAll"){


					GoogleIAB.purchaseProduct("com.integer.farmingsimulator3d.unlockalllevels");
				}

				break;
			case ePAGESELECTED.Settings:
				if(_ButtonName == "Back" || _ButtonName == "UnityBackButton"){SoundsManager.Instance.OnButtonClickPlaySound();
					OnSettingsCloseClick();
				}
				else if(_ButtonName == "Sound"){SoundsManager.Instance.OnButtonClickPlaySound();
					GetComponent<MuteSound>().OnSoundButtonclick();


				}
				else if(_ButtonName =="CreditsButton"){SoundsManager.Instance.OnButtonClickPlaySound();
					OnCreditsClick();}
				else if(_ButtonName == "PromoCode"){SoundsManager.Instance.OnButtonClickPlaySound();
				}
					break;
				case ePAGESELECTED.Mode:
				if(_ButtonName == "Back" || _ButtonName == "UnityBackButton"){SoundsManager.Instance.OnButtonClickPlaySound();
					OnModeCloseClick();
				}
				else if(_ButtonName == "Level"){SoundsManager.Instance.OnButtonClickPlaySound();
						OnLevelSelectionEnable();
				}
				else if(_ButtonName == "FreeMode"){SoundsManager.Instance.OnButtonClickPlaySound();
					GlobalVariables.mb_TouchEnabled=false;
					GlobalVariables.mGameMode = eGAMEPLAY_MODE.FREEROAM;
					OnFreeModeClick();
				}
					break;
				case ePAGESELECTED.Shop:
					break;
				case ePAGESELECTED.Exit:
					if(_ButtonName =="Exit"){Debug.Log("Exit");
					// Application.Quit only closes the app in a player build; in the editor it has
					// no effect.
					Application.Quit();}
					else if(_ButtonName =="PlayOn" || _ButtonName == "UnityBackButton"){closeExitPopUp();}
					else if(_ButtonName =="FeedBack"){onFeedBackClick();}
					break;
				case ePAGESELECTED.Rate:
					if(_ButtonName =="Yes"){OnRateItclick();}
					else if (_ButtonName =="No"){OnNoclick();}
					else if (_ButtonName =="Later" || _ButtonName == "UnityBackButton"){OnLaterclick();}
					break;
				case ePAGESELECTED.DailyBonus:
					// Any collider whose name contains "Claim" triggers the claim, so each day's
					// button can have its own name.
					if(_ButtonName.Contains("Claim")){SoundsManager.Instance.OnButtonClickPlaySound();ClaimDailyBonus();}
					else if (_ButtonName =="Close"){SoundsManager.Instance.OnButtonClickPlaySound();CloseDailyBonus();}
					break;

			}
	}
	/// <summary>
	/// Texture 1 shows the signed-in state and texture 0 the signed-out state. The method schedules
	/// itself again every second, so the toggle keeps polling the sign-in state while this object
	/// exists.
	/// </summary>
	public void ChangeSignInButton(){
		if(PlayGameServices.isSignedIn()){
			_SignInToggleButton.texture=_SignInButtons[1];
			
		}else{
			_SignInToggleButton.texture=_SignInButtons[0];

		}
		Invoke("ChangeSignInButton",1);
	}
	/// <summary>
	/// The page stays None for 0.5s while the menu animates out, so taps in that window are ignored
	/// before the Exit buttons become active.
	/// </summary>
	void  ShowExitPopUp(){
		mSelectedPage=ePAGESELECTED.None;
		_UIMenu.ReverseAll();
		_UIExit.CallAllAnims();
		Invoke("SetExitStateAfterDelay",0.5f);
	}
	void closeExitPopUp(){
		mSelectedPage=ePAGESELECTED.None;
		_UIExit.ReverseAll();
		_UIMenu.CallAllAnims();
		Invoke("SetMenuStateAfterDelay",0.5f);
	}
	/// <summary>
	/// The page stays None here. The DailyBonus value is handed to the popup's entry coroutine.
	/// </summary>
	void  ShowDailyBonus(){
		mSelectedPage=ePAGESELECTED.None;
		_UIMenu.ReverseAll();
		StartCoroutine(_UIDailyBonus.GetComponent<PopUpEntryAnimation>().PopUpEntry(ePAGESELECTED.DailyBonus));
	}
	void CloseDailyBonus(){
		mSelectedPage=ePAGESELECTED.None;
		StartCoroutine(_UIDailyBonus.GetComponent<PopUpEntryAnimation>().PopUpExit());
		_UIMenu.CallAllAnims();
		Invoke("SetMenuStateAfterDelay",0.5f);
	}
	/// <summary>
	/// Day counts 1 to 7 pay 250, 500, 750, 1000, 1500, 2000 and 2500 coins. Any other count pays 0
	/// but still marks the bonus as claimed. Example: day 4 with 300 coins saved leaves 1300.
	/// </summary>
	void ClaimDailyBonus(){
		int count=PlayerPrefs.GetInt(GlobalVariables._dailyBonusDaysCount);
		int reward=0;
		switch(count){
		case 1:
			reward=250;
			break;
		case 2:
			reward=500;
			break;
		case 3:
			reward=750;
			break;
		case 4:
			reward=1000;
			break;
		case 5:
			reward=1500;
			break;
		case 6:
			reward=2000;
			break;
		case 7:
			reward=2500;
			break;
		default:
			break;
			
		}
		reward+=PlayerPrefs.GetInt(GlobalVariables.sCoinsAvaliable);
		PlayerPrefs.SetInt(GlobalVariables.sCoinsAvaliable,reward);
		PlayerPrefs.SetInt(GlobalVariables._dailyBonusClaimed,1);
		// Hides the bonus button before closing the popup, so the menu comes back without it.
		CheckDailyBonusButton();
		CloseDailyBonus();
	}
	void CheckDailyBonusButton(){Debug.Log("****is Daily Bonus --"+GlobalVariables.isDailyBonusAvaliable+"----- Days Count "+PlayerPrefs.GetInt(GlobalVariables._dailyBonusClaimed));
		// Retagging the button as "BG" and hiding its texture makes later taps on it no longer
		// open the daily bonus.
		if(!GlobalVariables.isDailyBonusAvaliable || PlayerPrefs.GetInt(GlobalVariables._dailyBonusClaimed)==1){
			_DailyRewardsBtn.gameObject.tag="BG";
			_DailyRewardsBtn.GetComponent<GUITexture>().enabled=false;
		}
	}
	void SetMenuStateAfterDelay( ){
		mSelectedPage = ePAGESELECTED.Menu;
	}
	void SetExitStateAfterDelay( ){
		mSelectedPage = ePAGESELECTED.Exit;
	}
	void SetDailyBonusStateAfterDelay( ){
		mSelectedPage = ePAGESELECTED.DailyBonus;
	}
	/// <summary>
	/// Timeline: the camera takes 3s to reach the zoom-out pose. At 2.5s the tractor drives to the
	/// center, 1.35s later the camera zooms in over 1s, and its completion enables touch at about
	/// 4.85s. The mode buttons animate in at 4s.
	/// </summary>
	void OnPlayClick(){
		GlobalVariables.mb_TouchEnabled=false;
		mSelectedPage=ePAGESELECTED.Mode;
		EnableREmoveAdsbuttonAnimation(false);
		_UIMenu.ReverseAll();
		EnableModeOnZoomOut();
		CameraMovementToModePage();
		Invoke("EnableModeUIAnimation",4f);
	}
	void EnableModeUIAnimation(){
		_UIMode.CallAllAnims();
	}
	/// <summary>
	/// Touch stays off until OnMainMenuCameraMoved, which runs 2.5s into the camera's return,
	/// schedules EnableTouch 1.5s later.
	/// </summary>
	void OnModeCloseClick(){
		_UIMode.ReverseAll();
		GlobalVariables.mb_TouchEnabled=false;
		mSelectedPage=ePAGESELECTED.Menu;
		CameraMoveToMainCameraPos();
	}
	/// <summary>
	/// The camera pulls back over 1.5s. At 1s the tractor drives off to its end point and snaps
	/// back to the start at 3.1s, and the level UI begins at 3.75s.
	/// </summary>
	void OnLevelSelectionEnable(){
		GlobalVariables.mb_TouchEnabled=false;
		_UIMode.ReverseAll();
		mSelectedPage=ePAGESELECTED.Level;
		CameraMoveToZoomOutPos();
		Invoke("EnableLevelsUI",3.75f);
	}
	void EnableLevelsUI(){
		SetGreenTractor(false);
		uiObjectTobeEnabled(ePAGESELECTED.Level);
		EnableTractorCenterMovement();

		// Counts level-page visits. Every third visit shows the unlock-all offer, but only when
		// more than 2 and fewer than all levels are unlocked. Example: 5 of 15 unlocked on visit 6
		// shows it; 2 unlocked does not.
		int _entryCount = PlayerPrefs.GetInt("Farming_LevelUnlockPopUp");
		_entryCount++;
		PlayerPrefs.SetInt("Farming_LevelUnlockPopUp",_entryCount);
		if(_entryCount%3==0 && PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels)<GlobalVariables.iTotalLevels && PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels)>2){
			NativePopUp.myScript.UnLockAllLevels();
		}
		isUnlockPopup=false;
		_LevelsUnlockPopUp.SetActive(false);
		// The level buttons and swipe camera come in 2.3s later, after the tractor has moved in.
		Invoke("EnableLevels",2.3f);
	}
	void EnableLevels(){
		_UILevels.CallAllAnims();

		_gSwipeCamera.GetComponent<Camera>().enabled=true;
		// Resets the swipe to the first level page each time the page opens.
		_sSwipeControl.currentValue=0;
	}
	/// <summary>
	/// Fades the screen to 0.85 opacity over 1s and records the next scene name for the loading
	/// scene, which is loaded after 1s.
	/// </summary>
	void OnFreeModeClick(){
		iTween.CameraFadeAdd(_CameraFadeTexture);
		iTween.CameraFadeTo(.85f,1f);
		GlobalVariables.sSceneToBeLoaded="VehicleSelectionPage";
		Invoke("ChangeScene",1);
	}
	/// <summary>
	/// Turns input back on before loading, because the static flag would otherwise stay false in
	/// the next scene.
	/// </summary>
	void ChangeScene(){
		EnableTouch();
		Application.LoadLevel("LoadingScene");
	}
	/// <summary>
	/// Timeline: mode objects turn on at 3.0s. At 3.5s the green tractor is shown and drives to the
	/// center, so the zoom-in enables touch at about 4.85s. The mode buttons animate at 5.5s.
	/// </summary>
	void OnLevelCloseClick(){
		_sSwipeControl.currentValue=-10;
		_gSwipeCamera.GetComponent<Camera>().enabled=false;
		_UILevels.ReverseAll();
		CameraMoveToZoomOutPos();
		GlobalVariables.mb_TouchEnabled=false;
		mSelectedPage=ePAGESELECTED.Mode;
		Invoke("SetTractorForMode",3.5f);
		Invoke("EnableTractorCenterMovement",3.5f);
		Invoke("EnableModeOnZoomOut",3.0f);
		Invoke("EnableModeUIAnimation",5.5f);
	}
	void SetTractorForMode() {
		SetGreenTractor(true);
	}
	void SetTractorForLevleselection() {
		SetGreenTractor(true);
	}
	/// <summary>
	/// uiObjectTobeEnabled turns off the other page objects, so only the mode object remains
	/// active.
	/// </summary>
	void EnableModeOnZoomOut(){
		uiObjectTobeEnabled(ePAGESELECTED.Mode);
	}
	/// <summary>
	/// Uses the same camera and tractor path as Play, but turns on the settings object at once and
	/// animates its buttons at 4.5s.
	/// </summary>
	void OnSettingsButtonClick(){
		EnableREmoveAdsbuttonAnimation(false);
		_UIMenu.ReverseAll();
		GlobalVariables.mb_TouchEnabled=false;
		mSelectedPage=ePAGESELECTED.Settings;

		CameraMovementToModePage();
		uiObjectTobeEnabled(ePAGESELECTED.Settings);
		Invoke("EnableSettingsUI",4.5f);
	}
	void EnableSettingsUI(){
		_UISettings.CallAllAnims();
	}
	/// <summary>
	/// Hides the credits before leaving, so settings always reopen with the credits closed.
	/// </summary>
	void OnSettingsCloseClick(){
		ResetShaderForCredits();
		_UISettings.ReverseAll();
		GlobalVariables.mb_TouchEnabled=false;
		mSelectedPage=ePAGESELECTED.Menu;
		CameraMoveToMainCameraPos();
	}

	void OnPromoClick() {
	}
	void OnSoundButton(){
	}
	/// <summary>
	/// Toggles the credits. The button slides to a new local position over 0.5s while the shader
	/// value tweens 1→0 when showing or 0→1 when hiding. OnProgressionComplete turns input back on
	/// when the tween ends.
	/// </summary>
	void OnCreditsClick(){
		GlobalVariables.mb_TouchEnabled=false;
		if(isShowCredits){
			isShowCredits=false;
			iTween.MoveTo(_CreditsButton,iTween.Hash("position",new Vector3(-0.15f,1.11148f,-1.925833f),"time",.5f,"easetype",iTween.EaseType.linear,"islocal",true));
			iTween.ValueTo(gameObject,iTween.Hash("from",0f,"to",1.0f,"time",.5f,"easetype",iTween.EaseType.linear,"onupdate","SetValueForShader","oncomplete","OnProgressionComplete","oncompletetarget",gameObject));
		}else{
			isShowCredits=true;
			iTween.MoveTo(_CreditsButton,iTween.Hash("position",new Vector3(-0.26f,1.128412f,0.6550345f),"time",.5f,"easetype",iTween.EaseType.linear,"islocal",true));
			iTween.ValueTo(gameObject,iTween.Hash("from",1.0f,"to",0f,"time",.5f,"easetype",iTween.EaseType.linear,"onupdate","SetValueForShader","oncomplete","OnProgressionComplete","oncompletetarget",gameObject));
		}
	}
	void OnProgressionComplete(){
		GlobalVariables.mb_TouchEnabled=true;
	}
	void SetValueForShader(float val){
		_progressBarShader.SetFloat("_ProgressRev",val);
	}
	/// <summary>
	/// Puts the credits in the hidden state: the closed button position and a shader value of 1,
	/// matching the end of the hiding tween.
	/// </summary>
	void ResetShaderForCredits(){
		isShowCredits=false;
		_CreditsButton.transform.localPosition=new Vector3(-0.15f,1.11148f,-1.925833f);
		_progressBarShader.SetFloat("_ProgressRev",1);
	}
	/// <summary>
	/// Same sequence as settings, but with the store object and store animations.
	/// </summary>
	void OnStoreButtonClick(){
		EnableREmoveAdsbuttonAnimation(false);
		_UIMenu.ReverseAll();
		GlobalVariables.mb_TouchEnabled=false;
		mSelectedPage=ePAGESELECTED.Store;

		CameraMovementToModePage();
		uiObjectTobeEnabled(ePAGESELECTED.Store);
		Invoke("EnableStoreUI",4.5f);
	}
	void EnableStoreUI(){
		_UIStore.CallAllAnims();
	}
	void OnStoreClose(){
		_UIStore.ReverseAll();
		GlobalVariables.mb_TouchEnabled=false;
		
		mSelectedPage=ePAGESELECTED.Menu;
		CameraMoveToMainCameraPos();
	}
	/// <summary>
	/// After 2.5s of the 3s camera move, starts the tractor and zoom-in chain, which ends by
	/// turning touch back on.
	/// </summary>
	void CameraMovementToModePage(){iTween.MoveTo(_gCameraObj,iTween.Hash("position",posTractorZoomOutCamera.position,"time",3f,"easetype",iTween.EaseType.easeOutExpo));
		iTween.RotateTo(_gCameraObj,iTween.Hash("rotation",posTractorZoomOutCamera.eulerAngles,"time",3f,"easetype",iTween.EaseType.easeOutExpo));
		Invoke("EnableTractorCenterMovement",2.5f);
	}
 /// <summary>
 /// Public step in the chain: the tractor takes 2s to reach the center, and 1.35s later the camera
 /// zoom-in begins.
 /// </summary>
 public  void EnableTractorCenterMovement(){
		TractorMoveToCenter();
		Invoke("CameraMovementToTractorZoomInPos",1.35f);
	}
	void CameraMovementToTractorZoomInPos(){
		// The 1s zoom-in calls ZoomInComplete by name when it finishes. That callback is what
		// turns touch back on after the Play, Settings, Store and level-close transitions.
		iTween.MoveTo(_gCameraObj,iTween.Hash("position",posTractorZoomInCamera.position,"time",1f,"easetype",iTween.EaseType.linear,"oncomplete","ZoomInComplete","oncompletetarget",gameObject));
	}
	public void ZoomInComplete(){
		EnableTouch();
	}
	/// <summary>
	/// Only moves the camera, so it keeps its current rotation.
	/// </summary>
	void CameraMoveToZoomOutPos(){
		iTween.MoveTo(_gCameraObj,iTween.Hash("position",posTractorZoomOutCamera.position,"time",1.5f,"easetype",iTween.EaseType.linear));
		Invoke("TractorMoveToEndPoint",1);
	}
	/// <summary>
	/// The return move and rotation last 3s. The menu is restored at 2.5s, shortly before they
	/// finish.
	/// </summary>
	void CameraMoveToMainCameraPos(){
		iTween.MoveTo(_gCameraObj,iTween.Hash("position",posMainCamera.position,"time",3f,"easetype",iTween.EaseType.easeOutExpo));
		iTween.RotateTo(_gCameraObj,iTween.Hash("rotation",posMainCamera.eulerAngles,"time",3f,"easetype",iTween.EaseType.easeOutExpo));
		Invoke("OnMainMenuCameraMoved",2.5f);
	}
	public void OnMainMenuCameraMoved(){
		Invoke("InvokeAnimationAfterDelay",1.85f);
		_UIMenu.CallAllAnims();
		TractorMoveToStartPoint();
		Invoke("EnableTouch",1.5f);
	}
	/// <summary>
	/// Deactivates all four page objects, then activates the one requested. Any other value, such
	/// as Menu, leaves all four off.
	/// </summary>
	void uiObjectTobeEnabled(ePAGESELECTED eSP){
		_gMode.SetActive(false);_gLevels.SetActive(false);_gSettings.SetActive(false);_gStore.SetActive(false);
		switch(eSP){
		case ePAGESELECTED.Level:
			_gLevels.SetActive(true);
			break;
		case ePAGESELECTED.Mode:
			_gMode.SetActive(true);
			break;
		case ePAGESELECTED.Settings:
			_gSettings.SetActive(true);
			break;
		case ePAGESELECTED.Store:
			_gStore.SetActive(true);
			break;
		}
	}
	/// <summary>
	/// The wheels make three turns over the same 2s and easing as the move, so they match the
	/// distance travelled.
	/// </summary>
	void TractorMoveToCenter(){
		iTween.MoveTo(_gTractorWithBoard,iTween.Hash("position",posTractorCenter.position,"time",2f,"easetype",iTween.EaseType.easeOutQuad));
	
		for(int i=0;i<_Wheels.Length;i++){
			iTween.RotateBy(_Wheels[i],iTween.Hash("amount",new Vector3(3,0,0),"time",2f,"easetype",iTween.EaseType.easeOutQuad));
		}
	}
	/// <summary>
	/// The 2.1s delay lets the 2s drive-off finish before the tractor snaps back to the start.
	/// </summary>
	void TractorMoveToEndPoint(){
		iTween.MoveTo(_gTractorWithBoard,iTween.Hash("position",posTractorEnd.position,"time",2f,"easetype",iTween.EaseType.easeInQuad));
		for(int i=0;i<_Wheels.Length;i++){
			iTween.RotateBy(_Wheels[i],iTween.Hash("amount",new Vector3(3,0,0),"time",2f,"easetype",iTween.EaseType.easeInQuad));
		}
		Invoke("TractorMoveToStartPoint",2.1f);
	}
	/// <summary>
	/// An instant jump with no tween, so the tractor is not seen returning.
	/// </summary>
	void TractorMoveToStartPoint(){
		_gTractorWithBoard.transform.position=posTractorStart.position;
	}
	public void resetButtonVisibility(){
		if(PlayerPrefs.GetString(GlobalVariables.sRemoveAdsPurchased)=="TRUE"){
		}
		if(PlayerPrefs.GetString(GlobalVariables.sRemoveAdsPurchased)=="TRUE"){
		}
		if(PlayerPrefs.GetString(GlobalVariables.sRemoveAdsPurchased)=="TRUE"){
		}
	}
	/// <summary>
	/// Sprites below the unlocked count are fully opaque and the rest are half transparent.
	/// Example: 3 unlocked makes indices 0 to 2 opaque.
	/// </summary>
	private void onSetUnlocked(){
		int _totalUnlocked=PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels);
		for(int i=0;i<_SpritesToChangeOpacity.Length;i++){
			if(i>=_totalUnlocked){
				_SpritesToChangeOpacity[i].color=new Color(1,1,1,0.5f);
			}else{
				_SpritesToChangeOpacity[i].color=new Color(1,1,1,1);
			}
		}
	}

	void OnUnlockAllSucceded(){
		Debug.Log("Unlock all");
		// Sets the unlocked count to the total and refreshes the level sprite opacity.
		PlayerPrefs.SetInt(GlobalVariables.sTotalUnlockedLevels,GlobalVariables.iTotalLevels);onSetUnlocked();
	}
	void OnUnlockAllClick(){
		Debug.Log("Unlock all Click");
		PlayerPrefs.SetInt(GlobalVariables.sTotalUnlockedLevels,GlobalVariables.iTotalLevels);
		CheckForButtonVisibilities();
	}
	/// <summary>
	/// The shop's unlock-levels button is hidden only when all levels and all vehicles are both
	/// unlocked. The level-select one hides once all levels are unlocked.
	/// </summary>
	public void CheckForButtonVisibilities(){
		if(PlayerPrefs.GetInt(GlobalVariables.sUnlockAllVehicles)==1)
			_unlockAllVehiclesButton.SetActive(false);
		if(PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels)==GlobalVariables.iTotalLevels)
		{
			_UnloackAllLevelsButton_LevleSelect.SetActive(false);
			if(PlayerPrefs.GetInt(GlobalVariables.sUnlockAllVehicles)==1)
				_UnloackAllLevelsButton_shop.SetActive(false);
		}
		// The comparison is exact, so only the lowercase string "true" hides the remove-ads
		// buttons.
		if(PlayerPrefs.GetString("NoAds")=="true")
		{
			_RemoveAdsMenu.GetComponent<GUITexture>().enabled=false;
			_RemoveAdsStore.SetActive(false);
		}
		// Rechecks the level achievements, then refreshes the level sprite opacity.
		AchievementsHandler.Instance.CheckForAchievements(eACHIEVEMENT_TAGS.Unlock_5Levels);
		AchievementsHandler.Instance.CheckForAchievements(eACHIEVEMENT_TAGS.Unlock_AllLevels);
		onSetUnlocked();
	}
	public void SetCostForInappButtons(){Debug.Log("Cost Change");
		_NoAdsCost.text=GlobalVariables._sNoAdsString;
		_AllVehiclesCost.text=GlobalVariables._sAllVehiclesString;
		_AllVehAndLevelCost.text=GlobalVariables._sAllLevelsAndVehiclesString;
		for(int i=0;i<BuyPricesMesh.Length;i++){
			// Price mesh i shows the stored price for SKU i+5, or "Buy" if none is stored, so
			// allSkus needs at least Length+5 entries.
			BuyPricesMesh[i].text=PlayerPrefs.GetString(InAppPurchaseManager.allSkus[i+5],"Buy");
		}
	}
	/// <summary>
	/// Opens the rate popup and sets the page so Yes/No/Later taps are routed to it.
	/// </summary>
	private void ratePopUpEnable(){
		mSelectedPage=ePAGESELECTED.Rate;
		_ratePopUP.CallAllAnims();

	}
	private void OnRateItclick(){
		// Setting RateGame to 1 stops Awake from ever flagging the rate prompt again.
		PlayerPrefs.SetInt("RateGame",1);CloseRatePopUp();AdsManager.mee.rateMeURL();Debug.Log("Rate called");
	}
	private void OnNoclick(){
		// "No" and "Later" both keep RateGame at 0, so later entries can prompt again, and both
		// record CallRateAfterExit.
		PlayerPrefs.SetInt("RateGame",0);PlayerPrefs.SetInt("CallRateAfterExit",1);
		CloseRatePopUp();
	}
	private void OnLaterclick(){PlayerPrefs.SetInt("RateGame",0);PlayerPrefs.SetInt("CallRateAfterExit",1);
		CloseRatePopUp();
	}
	/// <summary>
	/// Clears the flag before calling MainMenuAnimation, so the menu returns without reopening the
	/// native rate popup.
	/// </summary>
	private void CloseRatePopUp(){
		CheckForRatePopUp=false;
		mSelectedPage=ePAGESELECTED.Menu;
		_ratePopUP.ReverseAll();
		MainMenuAnimation();
	}

	private void OnYesUnlockClick(){
		GoogleIAB.purchaseProduct("com.integer.farmingsimulator3d.unlockalllevels");
		CloseUnlockPopup();
	}
	private void OnNoUnlockclick(){
		CloseUnlockPopup();
	}
	/// <summary>
	/// Hides the popup, restores the level page object and replays the level buttons after 0.1s.
	/// </summary>
	private void CloseUnlockPopup(){
		isUnlockPopup=false;
		_LevelsUnlockPopUp.SetActive(false);
		uiObjectTobeEnabled(ePAGESELECTED.Level);
		Invoke("EnableLevels",.1F);
	}
	private void onFeedBackClick(){
		// Sends feedback through the config helper with a fixed subject and an empty body.
		GameConfigs2015.mee.sendGmailFeebBack("Feedback Farming Simualtor 3D",string.Empty);
	}

}
