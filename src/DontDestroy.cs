using UnityEngine;

public class DontDestroy : MonoBehaviour {
	
	// Use this for initialization
	void Awake () {
		// Keeps this GameObject and its children alive across scene loads.
		DontDestroyOnLoad (this.gameObject);
	}
}
