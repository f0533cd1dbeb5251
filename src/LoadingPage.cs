/*
 * Runs a loading screen in one of two modes chosen by the serialized IsRestMenuAnimation flag. In
 * the loading mode it waits 2 seconds, starts an async load of GlobalVariables.sSceneToBeLoaded
 * with activation held back, and Update drives the progress bar and text until activation is
 * allowed. In the other mode it only writes a PlayerPrefs flag and cycles a dotted "Loading"
 * label.
 */
using UnityEngine;
using System.Collections;


public class LoadingPage : MonoBehaviour {

	AsyncOperation _async;
	bool ChangeScene;
	float timerVal;
	[SerializeField] GUIText _loadingText;
	[SerializeField] GUIProgressBar _ProgressBar;
    [SerializeField] GUIText _loadingString;
    int loadingDotCount;
    [SerializeField]
    bool IsRestMenuAnimation;
    float targeTimer=1f;
    void Start () {

        AdsManager.mee.HideGplus();
        loadingDotCount = 0;
		ChangeScene = false;
		timerVal = 0;
		if(_loadingText)
		{
			_loadingText.text = "Loading 0%";
		}

        if (IsRestMenuAnimation)
        {

            PlayerPrefs.GetInt("CallRateAfterExit", 0);
            PlayerPrefs.SetInt("ISFromLoadingPage", 0);
        }
        else
        {
            _ProgressBar.mf_Percentage = 0;
            Invoke("LoadNextScene", 2f);
        }
	}

	void LoadNextScene()
	{
        StartCoroutine(loadLEvelTest());
    }


    IEnumerator loadLEvelTest()
    {
        // With an empty scene name the coroutine stops and _async stays null, so Update leaves the
        // bar at 0.
        if (GlobalVariables.sSceneToBeLoaded == string.Empty)
        {
            yield break;
        }
         _async = Application.LoadLevelAsync(GlobalVariables.sSceneToBeLoaded);
        // Holding activation makes Unity pause the reported progress at 0.9, which is why Update
        // releases it at 0.85 and scales by 0.9.
        _async.allowSceneActivation = false;
        yield return _async;

    }

	
	void Update () {
        if (!IsRestMenuAnimation)
        {
            if (!ChangeScene && _async != null)
            {
                if (_async.progress >= 0.85f)
                {
                    // ChangeScene stops further updates after this frame, so the bar is written
                    // one last time below.
                    _async.allowSceneActivation = true;
                    ChangeScene = true;

                }
                // Example: progress 0.45 gives 50%, and 0.9 gives 100%.
                _ProgressBar.mf_Percentage = (int)(_async.progress / 0.9f * 100);
                if (_loadingText)
                {
                    _loadingText.text = "Loading " + _ProgressBar.mf_Percentage + "%";
                }
            }
        }
        else
        {
            timerVal += Time.deltaTime;
            // One step per targeTimer seconds cycles through one, two and three dots, and the next
            // step returns to plain "Loading".
            if (timerVal > targeTimer)
            {
                timerVal = 0f;
                loadingDotCount++;
                if (loadingDotCount == 0)
                {
                    _loadingString.text = "Loading";
                }
                else if (loadingDotCount == 1)
                {
                    _loadingString.text = "Loading.";
                }
                else if (loadingDotCount == 2)
                {
                    _loadingString.text = "Loading..";
                }
                else if (loadingDotCount == 3)
                {
                    _loadingString.text = "Loading...";
                }
                else
                {
                    loadingDotCount = 0;
                    _loadingString.text = "Loading";
                }
                

            }
        }

	}

    public void OnSupportButtonClick()
    {
        GameConfigs2015.mee.sendGmailFeebBack("Feedback Farming Simualtor 3D", string.Empty);
    }

   
}
