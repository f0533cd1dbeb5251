/*
 * Rotates this object along the direction from a chosen destination to itself, and hides it when
 * it is within 5 units of that destination while enabled.
 */
using UnityEngine;

public class LookAtDestination : MonoBehaviour {

    GameObject mg_ParkingBase;
    public GameObject[] _destinations;

    bool isEnabledVal = false;

	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// An out-of-range index keeps the previous target; on level 1, index 0 is redirected to the
    /// third entry, which must exist.
    /// </summary>
    public void SetDestination(int destination)
    {
        if (destination < _destinations.Length)
        {
            mg_ParkingBase = _destinations[destination];
        }

        Debug.Log("Destination  --- " + destination);
        if (destination == 0 && GlobalVariables.iCurrentLevel == 1)
        {
            mg_ParkingBase = _destinations[2];
        }
        
    }

    public void EnableAndDisable(bool isEnabled)
    {
        transform.GetComponent<Renderer>().enabled = isEnabled;
        isEnabledVal = isEnabled;
    }

	// Update is called once per frame
	void Update () {

        // While disabled, Update does nothing, so the renderer stays as EnableAndDisable left it.
        if (mg_ParkingBase && isEnabledVal)
        {
            Vector3 _dir = this.transform.position - mg_ParkingBase.transform.position;
            transform.rotation = Quaternion.LookRotation(_dir);

            if (Vector3.Distance(mg_ParkingBase.transform.position, transform.position) < 5)
            {
                transform.GetComponent<Renderer>().enabled = false;
            }
            else
            {
                transform.GetComponent<Renderer>().enabled = true;
            }
        }
	}
}
