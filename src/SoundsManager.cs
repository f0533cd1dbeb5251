/*
 * Plays the game's sound effects through one AudioSource. Other code reaches the static Instance
 * and calls one method per effect, and each method fires its clip with PlayOneShot, so effects can
 * overlap.
 */
using UnityEngine;

public class SoundsManager : MonoBehaviour {

	public static SoundsManager Instance;
	public AudioClip _buttonClip;
	public AudioClip _shutterClose;
	public AudioClip _shutterOpen;
	public AudioClip _JointSound;
	public AudioClip _GearSound;
	public AudioClip _CarEngine;
	public AudioClip _TractorEngine;
	public AudioClip _UnloadingTrailor;
	
	public AudioSource _source;
	
	/// <summary>
	/// Instance is replaced by whichever object wakes last. Any AudioSource assigned in the
	/// inspector is replaced by this object's own, which must exist before any play call.
	/// </summary>
	void Awake () {
		Instance = this;
		_source = GetComponent<AudioSource>();
	}
	
	public void OnButtonClickPlaySound(){
		_source.PlayOneShot(_buttonClip);
	}
	
	
	public void OnShutterCloseSound(){
		_source.PlayOneShot(_shutterClose);
		
	}
	
	
	public void OnShutterOpenSound(){
		_source.PlayOneShot(_shutterOpen);
		
	}	
	
	public void OnJointSound(){
		_source.PlayOneShot(_JointSound);
		
	}	
	
	public void OnGearSound(){
		_source.PlayOneShot(_GearSound);
		
	}	
	
	public void PlayCarEngineStart(){
		_source.PlayOneShot(_CarEngine);
		
	}	
	
	public void PlayTractorEngineStart(){
		_source.PlayOneShot(_TractorEngine);
		
	}
	
	public  void PlayTractorUnloading(){
		_source.PlayOneShot(_UnloadingTrailor);

	}
	
	
	
}
