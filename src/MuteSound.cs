/*
 * Keeps a sound flag in PlayerPrefs, with 0 meaning play and any other value meaning mute, and
 * applies it to the listener volume and button texture on Awake and after each toggle.
 */
using UnityEngine;

public class MuteSound : MonoBehaviour {
	public Texture2D _soundOnTexture;
	public Texture2D _soundOffTexture;
	public GUITexture _soundButton;

	// Use this for initialization
	void Awake () {
		SetSoundButton();
	}

	void SetSoundButton()
	{
		if(PlayerPrefs.GetInt(GlobalVariables.sSound) == 0){
			AudioListener.volume=1;	// Playing Sound
		}else{
			AudioListener.volume=0;	// Muted Sound
		}
		
		if(_soundButton == null) return;
		if(PlayerPrefs.GetInt(GlobalVariables.sSound) == 0){
			// While sound plays, the button shows the off texture, offering to mute.
			_soundButton.texture = _soundOffTexture;
		}else{
			_soundButton.texture = _soundOnTexture;
		}
	}

	public void OnSoundButtonclick()
	{
		int isSound = PlayerPrefs.GetInt(GlobalVariables.sSound);
		if(isSound == 0){
			isSound = 1;
		}else{
			isSound = 0;
		}
		PlayerPrefs.SetInt(GlobalVariables.sSound, isSound);
		SetSoundButton();
	}
}
