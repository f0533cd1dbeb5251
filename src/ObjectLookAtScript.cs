using UnityEngine;

public class ObjectLookAtScript : MonoBehaviour {

	[SerializeField] private Transform lookAtObj;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Runs every frame, so the object keeps facing lookAtObj while either one moves.
		this.transform.LookAt (lookAtObj);
	}
}
