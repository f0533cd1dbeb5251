/*
 * Pans this object by mouse drags measured in the main camera's viewport coordinates, and keeps it
 * within a circle of radius 2 around the world origin. Update records the press point. On each
 * held or release frame it calls CalculateTransformMovePos, which moves the cached position by the
 * drag scaled by fResponse and then resets the start point.
 */
using UnityEngine;

public class CollideFreeCamera : MonoBehaviour {
	private Transform _transform;
	private Camera _camera;
	
	[SerializeField]
	private Vector2 lowerLimit;
	[SerializeField]
	private Vector2 upperLimit;
	
	
	private Vector2 _touchStart;
	private Vector2 _touchCurrent;
	private Vector3 _transformPos,_transformOldPos;
	[Range(0f,10f)]
	[SerializeField]
	private float fResponse=0.5f;
	float radius = 2.0f;

	void Start () {
		// Cache for better performance
		_transform = transform;
		_camera = Camera.main;
		// The position is tracked in _transformPos, so any change made to the transform elsewhere
		// is overwritten by the next drag.
		_transformPos = _transform.position;
		
	}
	
	// Update is called once per frame
	void Update () {
		// Get touch start point
		if (Input.GetMouseButtonDown(0)) 
		{
			_touchStart = _camera.ScreenToViewportPoint(Input.mousePosition);
			Debug.Log(_touchStart);
		}
		// Get touch end point
		else if (Input.GetMouseButtonUp(0)) 
		{
			_touchCurrent = _camera.ScreenToViewportPoint(Input.mousePosition);
			CalculateTransformMovePos();
			Debug.Log(_touchCurrent);
		}
		else if (Input.GetMouseButton(0))
		{
			_touchCurrent = _camera.ScreenToViewportPoint(Input.mousePosition);
			CalculateTransformMovePos();
		}
		
	}
	
	private void CalculateTransformMovePos()
	{
		// Drags under 0.001 viewport units return before _touchStart is reset, so small movements
		// build up until they pass the threshold.
		if (Vector2.Distance(_touchStart,_touchCurrent)<=0.001f)
		{
			return;
		}
		
		_transformOldPos=_transformPos;
		
		// The drag is start minus current, so subtracting it moves the object with the pointer: a
		// 0.1 rightward drag with fResponse 0.5 raises x by 0.05.
		Vector2 _drag=_touchStart-_touchCurrent;
		_transformPos-=new Vector3(_drag.x*fResponse, _drag.y * fResponse,0f);
		// A step that would leave the circle is undone entirely rather than clamped: from (1.9,0),
		// a step of 0.2 in x reaches 2.1, so the position stays at (1.9,0).
		if ( Vector3.Distance(_transformPos,Vector3.zero) > radius ) {
			_transformPos = _transformOldPos;
		}
		
		_transform.position=_transformPos;
		// The start point moves to the current point so that the next frame measures only its own
		// movement.
		_touchStart=_touchCurrent;
	}
}
