/*
 * Runs the hub scene: coins kept under the PlayerPrefs "coins" key and shown in coinText, a play
 * limit with a timed cooldown per level, coin-bought unlocks, after-win popups and level
 * launching. The door trigger writes the static level name and id while the player stands at a
 * door. StartGame spends 50 coins, counts the play and stamps the time when the limit is reached.
 * The next Start shows that level's lock and runs a once-per-second countdown coroutine until the
 * cooldown ends or a video unlock clears it. Static fields keep their values across scene loads
 * and carry this state between visits.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using System.Collections.Generic;
using Backtory.Core.Public;
public class ghasrManager : MonoBehaviour
{
    /// <summary>
    /// Plays allowed per level before its lock appears; StartGame stamps the time only when a
    /// level's count equals this value exactly.
    /// </summary>
    public int maxPlayTimes;
    /// <summary>
    /// Cooldown in seconds, measured as a difference of ConvertDateTimeToSeconds values, that a
    /// level stays locked after its count reaches maxPlayTimes.
    /// </summary>
    public int requiredTime;
    public Transform charTransform;
    public Text coinText;
    public Text lifeText;
    /// <summary>
    /// Static, so it survives scene loads; 0 means no door has been visited yet and Start falls
    /// back to x = 15.
    /// </summary>
    public static float lastCharX;
    public GameObject[] PowerButtons;
    public static string gameLevelName;
    /// <summary>
    /// Set by the door trigger; StartGame, BuyGame and SavePlayData use it as a key suffix and as
    /// an index into mainLocks and dbId, so it must be in range for both arrays.
    /// </summary>
    public static int gameLevelId;
    public static int currentLockedId;
    /// <summary>
    /// Cooldown lock per level, indexed by level id; each lock's parent holds the BoxCollider that
    /// is re-enabled when the lock lifts.
    /// </summary>
    public GameObject[] locks;
    /// <summary>
    /// Purchase locks per level id; Start hides only indexes 0, 3, 4 and 5, when their unlockGame
    /// key is 1.
    /// </summary>
    public GameObject[] mainLocks;
    /// <summary>
    /// Countdown labels, one per lock index, each written only by the matching TimerN coroutine.
    /// </summary>
    public TextMesh[] lockTimeerTexts;
    /// <summary>
    /// Seconds left in each level's cooldown; each counter is decremented once per second by its
    /// own TimerN coroutine.
    /// </summary>
    int remainingSec0;
    int remainingSec1;
    int remainingSec2;
    int remainingSec3;
    int remainingSec4;
    int remainingSec5;
    /// <summary>
    /// Backtory object ids per level id, used by SavePlayData to fetch that level's stats object.
    /// </summary>
    public string[] dbId;
    public myBacktory backtoryManager;
    public GameObject noCoinUI;
    public GameObject descUI;

    public GameObject registerUI;
    public GameObject rateUI;
    public GameObject specialOfferUI;
    public GameObject specialOfferButton;
    
    
    /// <summary>
    /// Start reads and then clears wonGame, so a win counts once; the seen flags keep each popup to
    /// one showing per app run because statics outlive scene loads.
    /// </summary>
    public static bool wonGame;
    public static bool seenRegPopup;
    public static bool seenRatePopup;
    public static bool seenSpecialOffer;
	// Use this for initialization
	void Start ()
    {
        // Each win adds one to winCount; from the third win on, until the specialOffer key exists,
        // the offer button shows, while the offer popup opens only the first time in this run.
        if (wonGame)
        {
            PlayerPrefs.SetInt("winCount", PlayerPrefs.GetInt("winCount") + 1);
            if (PlayerPrefs.GetInt("winCount") > 2 && !PlayerPrefs.HasKey("specialOffer"))
            {
                if (!seenSpecialOffer)
                {
                    specialOfferUI.SetActive(true);
                }
                seenSpecialOffer = true;

                specialOfferButton.SetActive(true);
            }
        }

        // Same check without requiring a win, so the offer button also shows on ordinary visits.
        if (PlayerPrefs.GetInt("winCount") > 2 && !PlayerPrefs.HasKey("specialOffer"))
        {
            specialOfferButton.SetActive(true);
        }

        // The register popup needs a win and an unregistered player; the rate popup also needs
        // more than three sessions and no rate key, which Ratecafe writes.
        if (PlayerPrefs.GetInt("registered") != 1 && wonGame && !seenRegPopup)
        {
            seenRegPopup = true;
            registerUI.SetActive(true);
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Register:Start");
        }
        if (PlayerPrefs.GetInt("session") > 3 && wonGame && !seenRatePopup && !PlayerPrefs.HasKey("rate"))
        {
            seenRatePopup = true;
            rateUI.SetActive(true);
        }
        // Cleared here so later Starts without a new win skip every win-only step above.
        wonGame = false;
        // Levels 1 and 2 are marked unlocked on every Start; the purchase locks of 0, 3, 4 and 5
        // follow the unlockGame keys that BuyGame writes.
        PlayerPrefs.SetInt("unlockGame1",1);
        PlayerPrefs.SetInt("unlockGame2", 1);
        if (PlayerPrefs.GetInt("unlockGame0") == 1)
        {
            mainLocks[0].SetActive(false);
        }
        if (PlayerPrefs.GetInt("unlockGame3") == 1)
        {
            mainLocks[3].SetActive(false);
        }
        if (PlayerPrefs.GetInt("unlockGame4") == 1)
        {
            mainLocks[4].SetActive(false);
        }
        if (PlayerPrefs.GetInt("unlockGame5") == 1)
        {
            mainLocks[5].SetActive(false);
        }
        RefreshCoinUI();
        // A static float starts at 0, so the first visit places the character and camera at x =
        // 15; later visits use the x saved by the door trigger.
        if (lastCharX == 0)
        {
            lastCharX = 15;
        }

        charTransform.position = new Vector3(lastCharX, charTransform.position.y, charTransform.position.z);
        Camera.main.transform.position = new Vector3(lastCharX, Camera.main.transform.position.y, Camera.main.transform.position.z);

        // Branches exist only for ids 0 to 5, so a lock at a higher index is shown here but never
        // timed or cleared.
        for (int i = 0; i < locks.Length; i++)
        {
            if (PlayerPrefs.GetInt("playedTime"+i) >= maxPlayTimes)
            {
                locks[i].SetActive(true);
                if (i == 0)
                {
                    // The lastPlayed stamp is written by StartGame when the count reaches
                    // maxPlayTimes; the elapsed time is now minus that stamp, both from
                    // ConvertDateTimeToSeconds.
                    double lastT = double.Parse(PlayerPrefs.GetString("lastPlayed0"));
                    // Still inside the cooldown, so the countdown starts; otherwise it ran out
                    // while the scene was not loaded, and the count, lock and collider are reset
                    // at once.
                    if (ConvertDateTimeToSeconds(System.DateTime.Now) - lastT < requiredTime)
                    {
                        Debug.Log("is lock "+ lastT);
                        // Example: with requiredTime 3600 and the last play 600 s ago,
                        // remainingSec0 = 3000.
                        remainingSec0 = requiredTime - System.Convert.ToInt32(ConvertDateTimeToSeconds(System.DateTime.Now) - lastT);
                        StartCoroutine(Timer0());
                    }
                    else
                    {
                        PlayerPrefs.SetInt("playedTime0", 0);
                        locks[0].SetActive(false);
                        locks[0].transform.parent.GetComponent<BoxCollider>().enabled = true;
                    }
                }
                else if (i == 1)
                {
                    // Same steps as level 0, with level 1's keys, counter and coroutine.
                    double lastT = double.Parse(PlayerPrefs.GetString("lastPlayed1"));
                    if (ConvertDateTimeToSeconds(System.DateTime.Now) - lastT < requiredTime)
                    {
                        Debug.Log("is lock " + lastT);
                        remainingSec1 = requiredTime - System.Convert.ToInt32(ConvertDateTimeToSeconds(System.DateTime.Now) - lastT);
                        StartCoroutine(Timer1());
                    }
                    else
                    {
                        PlayerPrefs.SetInt("playedTime1", 0);
                        locks[1].SetActive(false);
                        locks[1].transform.parent.GetComponent<BoxCollider>().enabled = true;
                    }
                }
                else if (i == 2)
                {
                    double lastT = double.Parse(PlayerPrefs.GetString("lastPlayed2"));
                    if (ConvertDateTimeToSeconds(System.DateTime.Now) - lastT < requiredTime)
                    {
                        Debug.Log("is lock " + lastT);
                        remainingSec2 = requiredTime - System.Convert.ToInt32(ConvertDateTimeToSeconds(System.DateTime.Now) - lastT);
                        StartCoroutine(Timer2());
                    }
                    else
                    {
                        PlayerPrefs.SetInt("playedTime2", 0);
                        locks[2].SetActive(false);
                        locks[2].transform.parent.GetComponent<BoxCollider>().enabled = true;
                    }
                }
                else if (i == 3)
                {
                    double lastT = double.Parse(PlayerPrefs.GetString("lastPlayed3"));
                    if (ConvertDateTimeToSeconds(System.DateTime.Now) - lastT < requiredTime)
                    {
                        Debug.Log("is lock " + lastT);
                        remainingSec3 = requiredTime - System.Convert.ToInt32(ConvertDateTimeToSeconds(System.DateTime.Now) - lastT);
                        StartCoroutine(Timer3());
                    }
                    else
                    {
                        PlayerPrefs.SetInt("playedTime3", 0);
                        locks[3].SetActive(false);
                        locks[3].transform.parent.GetComponent<BoxCollider>().enabled = true;
                    }
                }
                else if (i == 4)
                {
                    double lastT = double.Parse(PlayerPrefs.GetString("lastPlayed4"));
                    if (ConvertDateTimeToSeconds(System.DateTime.Now) - lastT < requiredTime)
                    {
                        Debug.Log("is lock " + lastT);
                        remainingSec4 = requiredTime - System.Convert.ToInt32(ConvertDateTimeToSeconds(System.DateTime.Now) - lastT);
                        StartCoroutine(Timer4());
                    }
                    else
                    {
                        PlayerPrefs.SetInt("playedTime4", 0);
                        locks[4].SetActive(false);
                        locks[4].transform.parent.GetComponent<BoxCollider>().enabled = true;
                    }
                }
                else if (i == 5)
                {
                    double lastT = double.Parse(PlayerPrefs.GetString("lastPlayed5"));
                    if (ConvertDateTimeToSeconds(System.DateTime.Now) - lastT < requiredTime)
                    {
                        Debug.Log("is lock " + lastT);
                        remainingSec5 = requiredTime - System.Convert.ToInt32(ConvertDateTimeToSeconds(System.DateTime.Now) - lastT);
                        StartCoroutine(Timer5());
                    }
                    else
                    {
                        PlayerPrefs.SetInt("playedTime5", 0);
                        locks[5].SetActive(false);
                        locks[5].transform.parent.GetComponent<BoxCollider>().enabled = true;
                    }
                }  
            }
        }
        // descShown starts at 0, so the description popup and its two design events fire once
        // until PlayerPrefs is cleared; Step_08 is sent on every Start.
        if (PlayerPrefs.GetInt("descShown") < 1)
        {
            descUI.SetActive(true);
            PlayerPrefs.SetInt("descShown", PlayerPrefs.GetInt("descShown") + 1);
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("openScreen:castle");
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("NewStart:Step_09");
        }
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("NewStart:Step_08");
	}

    /// <summary>
    /// Canvas is hidden before the map loads; GameObject.Find returns only active objects, so
    /// LoadingObject must not sit under Canvas.
    /// </summary>
    public void ExitDoor()
    {
        GameObject.Find("Canvas").SetActive(false);
        GameObject.Find("LoadingObject").SendMessage("LoadNextLevelWithName", "M_Map");
    }

    /// <summary>
    /// The door trigger sends this via SendMessage; every button is hidden first, so only
    /// PowerButtons[id] stays active, and id must be below PowerButtons.Length.
    /// </summary>
    void SetPowerButton(int id)
    {
        for (int i = 0; i < PowerButtons.Length; i++)
        {
            PowerButtons[i].SetActive(false);
        }
        PowerButtons[id].SetActive(true);
    }

    /// <summary>
    /// Works on the same coins key that coinText shows.
    /// </summary>
    public void BuyPower(int price)
    {
        // When the balance is short nothing happens, not even the no-coin popup.
        if (PlayerPrefs.GetInt("coins") >= price)
        {
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - price);
            coinText.text = "" + PlayerPrefs.GetInt("coins");
        }
    }

    public void SellPower(int price)
    {
        // The price is added back with no check and the label is reread from PlayerPrefs.
        PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + price);
        coinText.text = "" + PlayerPrefs.GetInt("coins");
    }

    public void StartGame()
    {
        // Each start costs 50 coins. Example with maxPlayTimes 3: the third start raises
        // playedTime to 3, equal to the limit, so the time is stamped and the lock shows on the
        // next Start.
        if (PlayerPrefs.GetInt("coins")>=50)
        {
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 50);
            PlayerPrefs.SetInt("playedTime" + gameLevelId, PlayerPrefs.GetInt("playedTime" + gameLevelId) + 1);
            if (PlayerPrefs.GetInt("playedTime" + gameLevelId) == maxPlayTimes)
            {
                PlayerPrefs.SetString("lastPlayed" + gameLevelId, "" + ConvertDateTimeToSeconds(System.DateTime.Now));
            }
            // gameLevelName is the one written by the door trigger the player last entered.
            GameObject.Find("Canvas").SetActive(false);
            GameObject.Find("LoadingObject").SendMessage("LoadNextLevelWithName", gameLevelName);
            GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Sink, "coin", 50, "game", "start");
        }
        else
        {
            noCoinUI.SetActive(true);
        }
    }

    /// <summary>
    /// Builds a seconds count from calendar fields: Year × 31,536,000 + DayOfYear × 86,400 + Hour ×
    /// 3,600 + Minute × 60 + Second. Callers only subtract two results; 10:00:00 and 10:10:00 on
    /// the same day differ by 600.
    /// </summary>
    public double ConvertDateTimeToSeconds(System.DateTime dateTimeToConvert)
    {

        const int SECS_IN_MINUTE = 60;
        const int SECS_IN_HOUR = SECS_IN_MINUTE * 60;
        const int SECS_IN_DAY = SECS_IN_HOUR * 24;
        // Declared double so that Year × SECS_IN_YEAR, around 6.3e10, is computed in floating
        // point rather than in int, whose range it exceeds.
        const double SECS_IN_YEAR = SECS_IN_DAY * 365;

        double dtSeconds = (dateTimeToConvert.Year * SECS_IN_YEAR)
            + (dateTimeToConvert.DayOfYear * SECS_IN_DAY)
            + (dateTimeToConvert.Hour * SECS_IN_HOUR)
            + (dateTimeToConvert.Minute * SECS_IN_MINUTE)
            + dateTimeToConvert.Second;

        return dtSeconds;

    }

    /// <summary>
    /// Counts down by starting a fresh copy of itself each second rather than looping. Example:
    /// 3725 drops to 3724 and shows as "1 : 2 : 4", without zero padding. At 0 the play count
    /// resets, the lock hides and the door collider is re-enabled.
    /// </summary>
    IEnumerator Timer0()
    {
        yield return new WaitForSeconds(1);
        remainingSec0--;
        int remainingHours = remainingSec0 / 3600;
        int remainingMins = (remainingSec0 % 3600) / 60;
        int remainingSecs = (remainingSec0 % 60);

        lockTimeerTexts[0].text = "" + remainingHours + " : " + remainingMins + " : " + remainingSecs;
        if (remainingSec0 > 0)
        {
            StartCoroutine(Timer0());
        }
        else
        {
            PlayerPrefs.SetInt("playedTime0", 0);
            locks[0].SetActive(false);
            locks[0].transform.parent.GetComponent<BoxCollider>().enabled = true;
        }
    }

    /// <summary>
    /// Timer0's countdown, for lock index 1.
    /// </summary>
    IEnumerator Timer1()
    {
        yield return new WaitForSeconds(1);
        remainingSec1--;
        int remainingHours = remainingSec1 / 3600;
        int remainingMins = (remainingSec1 % 3600) / 60;
        int remainingSecs = (remainingSec1 % 60);

        lockTimeerTexts[1].text = "" + remainingHours + " : " + remainingMins + " : " + remainingSecs;
        if (remainingSec1 > 0)
        {
            StartCoroutine(Timer1());
        }
        else
        {
            PlayerPrefs.SetInt("playedTime1", 0);
            locks[1].SetActive(false);
            locks[1].transform.parent.GetComponent<BoxCollider>().enabled = true;
        }
    }

    /// <summary>
    /// Timer0's countdown, for lock index 2.
    /// </summary>
    IEnumerator Timer2()
    {
        yield return new WaitForSeconds(1);
        remainingSec2--;
        int remainingHours = remainingSec2 / 3600;
        int remainingMins = (remainingSec2 % 3600) / 60;
        int remainingSecs = (remainingSec2 % 60);

        lockTimeerTexts[2].text = "" + remainingHours + " : " + remainingMins + " : " + remainingSecs;
        if (remainingSec2 > 0)
        {
            StartCoroutine(Timer2());
        }
        else
        {
            PlayerPrefs.SetInt("playedTime2", 0);
            locks[2].SetActive(false);
            locks[2].transform.parent.GetComponent<BoxCollider>().enabled = true;
        }
    }

    /// <summary>
    /// Timer0's countdown, for lock index 3.
    /// </summary>
    IEnumerator Timer3()
    {
        yield return new WaitForSeconds(1);
        remainingSec3--;
        int remainingHours = remainingSec3 / 3600;
        int remainingMins = (remainingSec3 % 3600) / 60;
        int remainingSecs = (remainingSec3 % 60);

        lockTimeerTexts[3].text = "" + remainingHours + " : " + remainingMins + " : " + remainingSecs;
        if (remainingSec3 > 0)
        {
            StartCoroutine(Timer3());
        }
        else
        {
            PlayerPrefs.SetInt("playedTime3", 0);
            locks[3].SetActive(false);
            locks[3].transform.parent.GetComponent<BoxCollider>().enabled = true;
        }
    }

    /// <summary>
    /// Timer0's countdown, for lock index 4.
    /// </summary>
    IEnumerator Timer4()
    {
        yield return new WaitForSeconds(1);
        remainingSec4--;
        int remainingHours = remainingSec4 / 3600;
        int remainingMins = (remainingSec4 % 3600) / 60;
        int remainingSecs = (remainingSec4 % 60);

        lockTimeerTexts[4].text = "" + remainingHours + " : " + remainingMins + " : " + remainingSecs;
        if (remainingSec4 > 0)
        {
            StartCoroutine(Timer4());
        }
        else
        {
            PlayerPrefs.SetInt("playedTime4", 0);
            locks[4].SetActive(false);
            locks[4].transform.parent.GetComponent<BoxCollider>().enabled = true;
        }
    }

    /// <summary>
    /// Timer0's countdown, for lock index 5.
    /// </summary>
    IEnumerator Timer5()
    {
        yield return new WaitForSeconds(1);
        remainingSec5--;
        int remainingHours = remainingSec5 / 3600;
        int remainingMins = (remainingSec5 % 3600) / 60;
        int remainingSecs = (remainingSec5 % 60);

        lockTimeerTexts[5].text = "" + remainingHours + " : " + remainingMins + " : " + remainingSecs;
        if (remainingSec5 > 0)
        {
            StartCoroutine(Timer5());
        }
        else
        {
            PlayerPrefs.SetInt("playedTime5", 0);
            locks[5].SetActive(false);
            locks[5].transform.parent.GetComponent<BoxCollider>().enabled = true;
        }
    }

    /// <summary>
    /// The amount is added unchecked, so a negative value such as -10 takes coins away.
    /// </summary>
    public void GetCoin(int amount)
    {
        PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + amount);
        coinText.text = "" + PlayerPrefs.GetInt("coins");
    }

    public void RefreshCoinUI()
    {
        coinText.text = "" + PlayerPrefs.GetInt("coins");
    }

    /// <summary>
    /// Shows the given number only; the stored coins key is left unchanged.
    /// </summary>
    void GetYourCoin(int currentCoins)
    {
        coinText.text = "" + currentCoins;
    }

    public void SaveCoins()
    {
    }

    /// <summary>
    /// The reward flags are statics on myTapsell; only isVideoForCoin ends up true, marking this
    /// video as a coin reward.
    /// </summary>
    public void PlayAddVideo()
    {
        myTapsell.isVideoUnlockChah = false;
        myTapsell.isVideoUnlockGhar = false;
        myTapsell.isVideoForSpin = false;
        myTapsell.isVideoForUnlockGame = false;
        myTapsell.isVideoForCoin = true;
        FindObjectOfType<myTapsell>().ShowVideo("YOUR_TAPSELL_ZONE_ID");
    }

    /// <summary>
    /// Clears the other reward flags so the video unlocks the locked door the player stands at.
    /// </summary>
    public void PlayUnlockVideo()
    {
        myTapsell.isVideoUnlockChah = false;
        myTapsell.isVideoUnlockGhar = false;
        myTapsell.isVideoForSpin = false;
        myTapsell.isVideoForCoin = false;
        myTapsell.isVideoForUnlockGame = true;
        FindObjectOfType<myTapsell>().ShowVideo("YOUR_TAPSELL_ZONE_ID");
    }

    /// <summary>
    /// Applies the same reset a finished countdown does, for the id recorded when the player
    /// entered a locked door.
    /// </summary>
    public void UnlockGameWithVideo()
    {
        PlayerPrefs.SetInt("playedTime" + currentLockedId, 0);
        locks[currentLockedId].SetActive(false);
        locks[currentLockedId].transform.parent.GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// Ids 0 and 5 cost 1000 coins, 3 and 4 cost 2000, and any other id keeps a price of 0. On
    /// success the unlockGame key makes Start hide this purchase lock on later visits.
    /// </summary>
    public void BuyGame()
    {
        int price = 0;
        if (gameLevelId == 0 || gameLevelId == 5)
        {
            price = 1000;
        }
        else if (gameLevelId == 4 || gameLevelId == 3)
        {
            price = 2000;
        }
        if (PlayerPrefs.GetInt("coins") >= price)
        {
            PlayerPrefs.SetInt("unlockGame" + gameLevelId, 1);
            mainLocks[gameLevelId].SetActive(false);
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - price);
            coinText.text = "" + PlayerPrefs.GetInt("coins");
            GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Sink, "coin", price, "unlock", "game" + gameLevelId);
        }
        else
            noCoinUI.SetActive(true);
    }

    /// <summary>
    /// Read-modify-write of the current level's stats object: fetch by dbId, add 1 to count and to
    /// cp1 to cp3 for each active power, then save. Both steps finish in background callbacks, and
    /// failures are only logged.
    /// </summary>
    void SavePlayData()
    {
        Backtory.Core.Public.BacktoryQuery query = new Backtory.Core.Public.BacktoryQuery("games");
        query.GetInBackground(dbId[gameLevelId], delegate (Backtory.Core.Public.IBacktoryResponse<Backtory.Core.Public.BacktoryObject> response)
        {
            if (response.Successful)
            {
                Backtory.Core.Public.BacktoryObject body = response.Body;
                // Fields are parsed from their string form, so each must hold an integer.
                body["count"] = int.Parse(body["count"].ToString()) + 1;
                if (myBacktory.power1Active)
                {
                    body["cp1"] = int.Parse(body["cp1"].ToString()) + 1;
                }
                if (myBacktory.power2Active)
                {
                    body["cp2"] = int.Parse(body["cp2"].ToString()) + 1;
                }
                if (myBacktory.power3Active)
                {
                    body["cp3"] = int.Parse(body["cp3"].ToString()) + 1;
                }
                body.SaveInBackground(delegate (Backtory.Core.Public.IBacktoryResponse response2)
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

    /// <summary>
    /// The rate key is written first, so Start never offers the rate popup again; the store page
    /// then opens through Android's JNI bridge, which exists only on Android builds.
    /// </summary>
    public void Ratecafe()
    {
        PlayerPrefs.SetInt("rate", 1);
        AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent");

        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");

        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");

        intent.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_EDIT"));
        intent.Call<AndroidJavaObject>("setData", uriClass.CallStatic<AndroidJavaObject>("parse", "bazaar://details?id=com.example.castlegame"));
        // Restricting the intent to one package means only that app can receive it.
        intent.Call<AndroidJavaObject>("setPackage", "com.farsitel.bazaar");

        AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        // startActivity must be called on the running Unity activity.
        AndroidJavaObject currentActivity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");

        currentActivity.Call("startActivity", intent);

    }
}
