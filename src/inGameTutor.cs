/*
 * Shows the tutorial and pauses time the first time each scene is played, using a flag named
 * played plus the scene name; Close resumes time and hides this object.
 */
using UnityEngine;

public class inGameTutor : MonoBehaviour {

    public GameObject tutorUI;
	// Use this for initialization
	void Start ()
    {
        if (PlayerPrefs.GetInt("played" + Application.loadedLevelName) == 0)
        {
            PlayerPrefs.SetInt("played" + Application.loadedLevelName, 1);
            tutorUI.SetActive(true);
            Time.timeScale = 0;
        }

    }
	
    public void Close()
    {
        Time.timeScale = 1;
        gameObject.SetActive(false);
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("NewStart:Step_06");
    }


}
