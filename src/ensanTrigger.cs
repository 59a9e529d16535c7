/*
 * When the player enters this trigger, it plays a hit animation, freezes the side-scroll
 * controller, plays the active character's death animation and stamps lastUseAbr with the current
 * time. Two delayed calls follow: at 0.8 s a camera shake and the character's sound, and at 3 s
 * the switch to the abr scene. That switch also increments a counter in a remote games record.
 */
using Backtory.Core.Public;
using UnityEngine;

public class ensanTrigger : MonoBehaviour
{
    public SidescrollControl2 controller;
    public AudioClip[] akhClips;

    // Use this for initialization
    void Start()
    {

    }

    void OnTriggerEnter(Collider obj)
    {

        if (obj.tag == "Player")
        {

            GetComponent<Animator>().CrossFade("Zadan2", 0);
            // Movement and all three input flags are cleared, so the controller is left idle
            // during the animation.
            controller.canMove = false;

            controller.isL = false;
            controller.isR = false;
            controller.isChatr = false;

            // myBacktory.myChar picks both the child model here and the clip in CameraShake, so it
            // must be a valid index into the children and into akhClips.
            controller.gameObject.transform.GetChild(myBacktory.myChar).GetComponent<Animator>().CrossFade("die_rooh2", 0);

            // Stored in the same seconds format that dailyMoney uses for lastPrize.
            PlayerPrefs.SetString("lastUseAbr", string.Empty + ConvertDateTimeToSeconds(System.DateTime.Now));

            Invoke("CameraShake", 0.8f);
            Invoke("GotoAbrLevel", 3);
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("openScreen:cave");
        }
    }

    void CameraShake()
    {
        GameObject.Find("Main Camera").SendMessage("DoShake");

        GetComponent<AudioSource>().clip = akhClips[myBacktory.myChar];
        GetComponent<AudioSource>().Play();
    }


    void GotoAbrLevel()
    {

        GameObject.Find("Canvas").SetActive(false);
        GameObject.Find("LoadingObject").SendMessage("LoadNextLevelWithName", "abr");
        SavePlayData();
    }

    public double ConvertDateTimeToSeconds(System.DateTime dateTimeToConvert)
    {
        var secondsInMinute = 60;
        var secondsInHour = 60 * secondsInMinute;
        var secondsInADay = 24 * secondsInHour;
        double secondsInAYear = 365 * secondsInADay;

        double totalSeconds =
            dateTimeToConvert.Year * secondsInAYear
            + dateTimeToConvert.DayOfYear * secondsInADay
            + dateTimeToConvert.Hour * secondsInHour
            + dateTimeToConvert.Minute * secondsInMinute
            + dateTimeToConvert.Second;


        return totalSeconds;
    }

    private void SavePlayData()
    {

        BacktoryQuery gameDataQuery = new BacktoryQuery("games");
        gameDataQuery.GetInBackground("5a41ee85c7501400013a6a4a", response =>
        {
            if (response.Successful)
            {
                BacktoryObject game = response.Body;

                // Reads the count, adds one and saves the whole record. The save starts only after
                // the read succeeds, and both results are only logged.
                game["count"] = int.Parse(game["count"].ToString()) + 1;

                game.SaveInBackground(response2 =>
                {
                    if (response2.Successful)
                    {
                        Debug.Log(response2.Successful);
                    }
                    else
                    {
                        Debug.Log(response2.Code);
                    }
                });
            }
            else
            {
                Debug.Log("failed; " + response.Message);
            }
        });

    }
}
