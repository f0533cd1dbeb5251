using UnityEngine;
using System.Collections;

public class MiniMapHandler : MonoBehaviour 
{
	

	public float mf_MiniMapDistance = 20;
	public GameObject mg_RefPos; // Reference of the area to be shown
	
	// Room for addition of other Point on Map
	public GameObject mg_TractorIndicator;
	public GameObject mg_TruckIndicator;
	public GameObject mg_CombinerIndicator;
	public GameObject mg_PlowerIndicator;
	public GameObject mg_SeederIndicator;
	public GameObject mg_TrailerIndicator;
	public GameObject mg_WheatIndicator;
	public GameObject mg_CornIndicator;

	public GameObject mg_Tractor;
	public GameObject mg_Truck;
	public GameObject mg_Combiner;
	public GameObject mg_Plower;
	public GameObject mg_Seeder;
	public GameObject mg_Trailer;
	public GameObject mg_Wheat;
	public GameObject mg_Corn;


	private Vector2 v_centerPos = new Vector2 ();

	private GameObject mg_CurrentLevel;
	
	
	[SerializeField] private GameObject[] _VehiclesArray;
	[SerializeField] private GameObject[] _VehiclesUIArray;
	
	
	ArrayList _arrEnemyIndicator = null;




	void Start () 
	{
	}

	void LateUpdate () 
	{
		UpdateMinimapPositionBasedOnDistanceBetweenEnemyAndPlayer();
	}
	
	
	/// <summary>
	/// Each vehicle's indicator takes the entry at the same index in _VehiclesUIArray, so both
	/// arrays must line up; a null vehicle is skipped and its indicator left where it is.
	/// </summary>
	void UpdateMinimapPositionBasedOnDistanceBetweenEnemyAndPlayer()
	{
		Vector3 v3_Indicator = mg_RefPos.transform.position;
		
		
		if(_VehiclesArray == null)
			return;
		
		int iVehicle=0;
		foreach (GameObject _Veh in _VehiclesArray) 
		{
			if(_Veh == null)
			{
				iVehicle++;
				continue;
			}
			Vector3 CarPos = _Veh.transform.position;
			//calculating angle of the vehicle from the reference point
			float angle = Mathf.Atan2 (v3_Indicator.z - _Veh.transform.position.z,v3_Indicator.x -_Veh.transform.position.x);
			
			// Converts radians to degrees, then folds the result into the range 0 to 360.
			float _currAngle = Mathf.Rad2Deg*angle; 
			//keep the angle between 0-360
			if(_currAngle<0f)
				_currAngle = _currAngle+360f;
			else if(_currAngle>360f)
				_currAngle = _currAngle - 360f;
			
			
			//find the x and z axis gap
			float xDiff = (v3_Indicator.x-CarPos.x);
			float zDiff =(v3_Indicator.z-CarPos.z);
			
			// World offsets are scaled down by mf_MiniMapDistance: 40 units away with the default
			// 20 gives 2 units on the map.
			xDiff=xDiff/mf_MiniMapDistance;
			zDiff=zDiff/mf_MiniMapDistance;
			// Negated so the indicator sits on the vehicle's side of the reference point.
			_VehiclesUIArray[iVehicle].transform.localPosition = new Vector3(-xDiff,-zDiff,1);
			
			iVehicle++;
		}
	}
}
