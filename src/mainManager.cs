/*
 * Runs the main menu. On start it counts one session per app run, caps the frame rate, starts
 * looping menu music after seven seconds, gives 450 coins on the first launch ever and initializes
 * analytics. Its button handlers open the registration or level panels, load the map scene or
 * quit, and Escape quits at any time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class mainManager : MonoBehaviour {

    public InputField usernameLoginInput;
    public InputField passwordLoginInput;

    public GameObject registerPage;
    public GameObject loginPage;
    public GameObject fisrPage;

    public GameObject levelUI;

    public myBacktory myBacktory;

    public GameObject loadingPage;

    public AudioClip menuClip;

    public GameObject vasRegPage;

    public GameObject myText;

    public GameObject video;
    float videoStartTime;
    float videoFinishTime;
    float duration;

    public static bool appOpen;


    void Start()
    {
        // appOpen is static, so it survives scene reloads, and returning to this menu does not
        // count another session.
        if (!appOpen)
        {
            appOpen = true;
            PlayerPrefs.SetInt("session", (PlayerPrefs.GetInt("session") + 1));
        }

        Application.targetFrameRate = 60;
        StartCoroutine(PlayMusic());

        // newUser is written together with the coins, so the 450-coin grant happens only while
        // that key has never been set.
        if (!PlayerPrefs.HasKey("newUser"))
        {
            PlayerPrefs.SetInt("coins",450);
            PlayerPrefs.SetInt("newUser",1);
        }

        GameAnalyticsSDK.GameAnalytics.Initialize();
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Start:Step_01");
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("NewStart:Step_01");
    }

    IEnumerator PlayMusic()
    {
        yield return new WaitForSeconds(7);
        GetComponent<AudioSource>().clip = menuClip;
        GetComponent<AudioSource>().loop = true;
        GetComponent<AudioSource>().Play();
    }


    public void ButtonStart()
    {
        vasRegPage.SetActive(true);
    }

    public void ButtonOnline()
    {
        levelUI.SetActive(true);
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Start:Step_02");
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Start:Step_03");
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Start:Step_04");

        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("NewStart:Step_02");
    }


    public void GotoMain()
    {
        Debug.Log("mychar"+myBacktory.myChar);

        // Find returns only active objects, so the Canvas must still be active here; it is hidden
        // before LoadingObject is told to load M_Map.
        GameObject.Find("Canvas").SetActive(false);
        GameObject.Find("LoadingObject").SendMessage("LoadNextLevelWithName","M_Map");
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            Quit();
        }
    }

    public void Quit()
    {
        Application.Quit();
    }

    int closeCount = 0;

    public void ClosePage2()
    {
        // The text appears on exactly the fifth call and never again, since closeCount keeps counting.
        closeCount++;
        if (closeCount == 5)
        {
            myText.SetActive(true);
        }
    }

}
