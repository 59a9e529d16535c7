/*
 * Polls a fixed web page while the player is logged in: each success hides the retry panel and
 * schedules the next check five seconds later. The first failure clears the login flag, stops
 * polling and shows the no-connection panel, from which Retry restarts the check and ReturnHome
 * loads the main scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class connectionChecker : MonoBehaviour {

    public GameObject noConnectionUI;
    public GameObject retryUI;

    public static bool isRetrying;
    // Use this for initialization
    void Start ()
    {
        if (myBacktory.isLogin)
        {
            StartCoroutine(ConnectionCheck());
        }
    }
	
    IEnumerator ConnectionCheck()
    {
        WWW request = new WWW("http://www.google.com/");
        yield return request;

        if (request.error == null)
        {
            retryUI.SetActive(false);

            yield return new WaitForSeconds(5);
            StartCoroutine(ConnectionCheck());
        }
        else
        {
            myBacktory.isLogin = false;
            retryUI.SetActive(false);

            Debug.Log("connection error");

            noConnectionUI.SetActive(true);
        }
    }

    public void Retry()
    {
        noConnectionUI.SetActive(false);
        retryUI.SetActive(true);

        StartCoroutine(ConnectionCheck());
    }

    public void ReturnHome()
    {
        GameObject.Find("Canvas").SetActive(false);
        GameObject.Find("LoadingObject").SendMessage("LoadNextLevelWithName", "m_main");
    }

}
