/*
 * Provides an Android public key property that always returns null.
 */
using UnityEngine;

public class GoogleMobileAdsDemoHandler : MonoBehaviour
{
   
    public string AndroidPublicKey
    {
        get
        {
            return null;
        }
    }
}
