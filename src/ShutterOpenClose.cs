using UnityEngine;

/// <summary>
/// Adds nothing at runtime, since both Unity callbacks below have empty bodies.
/// </summary>
public class ShutterOpenClose : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
