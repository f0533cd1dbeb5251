/*
 * Provides coroutines that slide a popup in and out along local x. Entry jumps to x = -1, waits
 * briefly, eases to the origin over 0.75 s, and after 0.8 s sets MenuPageHandler's selected page.
 * Exit eases to x = 1 over 0.5 s.
 */
using UnityEngine;
using System.Collections;

public class PopUpEntryAnimation : MonoBehaviour {

	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    public IEnumerator PopUpEntry(ePAGESELECTED _selectedPage)
    {

        transform.localPosition = new Vector3(-1f, 0, 0);

		yield return new WaitForSeconds (0.1f);

        iTween.MoveTo(gameObject, iTween.Hash("position", Vector3.zero, "time", 0.75f, "easetype", iTween.EaseType.easeOutQuad, "islocal", true));
        yield return new WaitForSeconds(0.8f);

        // The page is switched only after the slide has finished, so it does not change while the
        // popup is still moving.
        MenuPageHandler.Instance.mSelectedPage = _selectedPage;
    }
    
    public IEnumerator PopUpExit()
    {
        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(1f, 0, 0), "time", 0.5f, "easetype", iTween.EaseType.easeInQuad, "islocal", true));
        // Waiting slightly longer than the tween lets a caller that yields on this coroutine
        // resume after the popup has left.
        yield return new WaitForSeconds(0.55f);
    }

}
