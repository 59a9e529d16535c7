/*
 * Forwards a store purchase as a "buyPack" message with the id appended.
 */
using UnityEngine;
using UnityEngine.UI;

public class ghasrStore : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
    {	
	}

    public void BuyItem(int id)
    {
        GameObject.Find("").SendMessage("buyPack" + id );
    }
}
