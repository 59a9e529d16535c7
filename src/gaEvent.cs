/*
 * Holds a version number and an object reference; its event method does nothing.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class gaEvent : MonoBehaviour {

    public int version;
    public GameObject adjustGameobject;
    // Use this for initialization
    void Start () {
	}

    public void SendSubEven()
    {
    }
}
