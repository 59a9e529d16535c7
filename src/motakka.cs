/*
 * Runs a tug round: a five-step countdown sets started, then taps on ButtonL push a Spine bone's X
 * toward 1.5 to win, while the girl runs a repeating pull cycle driven by Invoke. Each pull checks
 * isHolding, and not holding when it lands loses. Holding drains the bar each frame in Update,
 * which also loses once X drops below -1.8. Tapping is blocked while holding or while the public
 * isAngry is true. EndWin and EndLose set ended, cancel every pending Invoke, update PlayerPrefs
 * and the leaderboard, and open the end menu 3 s later.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Spine.Unity;
using Spine;
using GameAnalyticsSDK;

public class motakka : MonoBehaviour
{
    Animator charAnim, girlAnim, motakaAnim;
    public Transform chars, girl, motaka;
    /// <summary>
    /// Hold and Release set isHolding. started turns true only when the countdown finishes. ended
    /// is set once by EndWin or EndLose and then blocks input and any second ending.
    /// </summary>
    bool isHolding, started, ended;
    public bool isAngry, hasPower2X;
    public Text endText, prizeText, trophyText, xpText;
    public GameObject plus;
    public Animator buttonPowerAnim1, buttonPowerAnim2, buttonPowerAnim3, barAnim;
    /// <summary>
    /// barEndBone.X is the tug position: it starts at -0.3, rises with taps and power 2, falls
    /// while holding, wins at 1.5 or more and loses below -1.8.
    /// </summary>
    Bone ropeEndBone, barEndBone;
    public SpriteRenderer avatarImage1;
    public Image avatarImageEnd;
    public Sprite[] avatarSprites, avatarLoseSprites;
    public GameObject endMenu, cd3, cd2, cd1, cdStart;
    public myBacktory backtory;
    public AudioSource girlAudio, charAudio;
    public AudioClip[] girlStartClips, girlLoseClips, girlWinClips, tekanmadeClips, arambashClips, oftadamClips, fararClips, zannemikhamClips;
    public AudioClip biapaeinClip;
    /// <summary>
    /// The trophy change from the last ending: +10 on a win, -5 on a loss.
    /// </summary>
    int plusScore;

    public string dbId, lbId;

    void Start()
    {
        // The loop hides children 0 to 3 except the chosen one, so myChar is expected to lie in
        // 0..3.
        charAnim = chars.GetChild(myBacktory.myChar).GetComponent<Animator>();
        for (int i = 0; i < 4; i++)
        {
            if (i != myBacktory.myChar)
                chars.GetChild(i).gameObject.SetActive(false);
        }
        charAnim.CrossFade("motaka_idle", 0);

        girlAnim = girl.GetComponent<Animator>();
        girlAnim.CrossFade("motaka_idle", 0);
        ropeEndBone = girl.GetComponent<SkeletonAnimator>().skeleton.FindBone("bone_target_nakh");
        ropeEndBone.Y = 20;
        ropeEndBone.X = -17;

        barEndBone = barAnim.GetComponent<SkeletonAnimator>().skeleton.FindBone("maye_bone");
        // From -0.3 at +0.04 a tap, it takes about 45 taps to reach 1.5 with no holding, and the
        // next tap then wins.
        barEndBone.X = -0.3f;


        motakaAnim = motaka.GetComponent<Animator>();

        avatarImage1.sprite = avatarSprites[myBacktory.myChar];
        avatarImageEnd.sprite = avatarSprites[myBacktory.myChar];

        // A power button is shown only when its myBacktory flag is set.
        if (!myBacktory.power1Active)
            buttonPowerAnim1.gameObject.SetActive(false);
        if (!myBacktory.power2Active)
            buttonPowerAnim2.gameObject.SetActive(false);
        if (!myBacktory.power3Active)
            buttonPowerAnim3.gameObject.SetActive(false);

        StartCoroutine(CountDown());

        girlAudio.clip = girlStartClips[Random.Range(0, girlStartClips.Length)];
        girlAudio.Play();

        GameAnalytics.NewDesignEvent("openScreen:motakka");
    }

    IEnumerator CountDown()
    {
        // Five steps of 0.8 s each, so input starts about 4 s after Start.
        yield return new WaitForSeconds(0.8f);

        cd3.SetActive(true);

        yield return new WaitForSeconds(0.8f);

        cd3.SetActive(false);
        cd2.SetActive(true);

        yield return new WaitForSeconds(0.8f);

        cd2.SetActive(false);
        cd1.SetActive(true);

        yield return new WaitForSeconds(0.8f);

        cd1.SetActive(false);
        cdStart.SetActive(true);

        yield return new WaitForSeconds(0.8f);

        cdStart.SetActive(false);

        started = true;


        // A freeze pressed during the countdown starts the pull cycle itself when it ends.
        if (!IsInvoking("EndPower3"))
            Invoke("GetAngry", Random.Range(0.5f, 1.5f));

        Invoke("PlaySpeechSound", Random.Range(2.5f, 3.5f));
    }

    /// <summary>
    /// One pull cycle: the angry animation now, the pull animation after 0.3 to 1.3 s, and the
    /// holding check 0.5 s after that; for a delay of 0.8 the check runs at 1.3 s.
    /// </summary>
    void GetAngry()
    {
        girlAnim.CrossFade("motaka_asabani", 0);
        float pullDelay = Random.Range(0.3f, 1.3f);
        Invoke("PullRopeAnim", pullDelay);
        Invoke("PullRope", pullDelay + 0.5f);
    }
    void PullRopeAnim()
    {
        girlAnim.CrossFade("motaka_keshidan", 0);
    }
    /// <summary>
    /// Holding when the pull lands survives it and schedules the next cycle 1.2 to 2.2 s later.
    /// </summary>
    void PullRope()
    {
        if (!isHolding)
        {
            if (!ended)
                EndLose();
        }
        else
            Invoke("GetAngry", Random.Range(1.2f, 2.2f));
    }

    void PlaySpeechSound()
    {
        // The int overload of Random.Range excludes its maximum, so rnd is 0 to 3 and each of the
        // four lines has an equal chance.
        int rnd = Random.Range(0, 4);
        if (rnd == 0)
        {
            girlAudio.clip = biapaeinClip;
            girlAudio.Play();
        }
        if (rnd == 1)
        {
            charAudio.clip = tekanmadeClips[myBacktory.myChar];
            charAudio.Play();
        }
        if (rnd == 2)
        {
            charAudio.clip = arambashClips[myBacktory.myChar];
            charAudio.Play();
        }
        if (rnd == 3)
        {
            charAudio.clip = zannemikhamClips[myBacktory.myChar];
            charAudio.Play();
        }

        // Reschedules itself, so the speech lines repeat until CancelInvoke in EndWin or EndLose.
        Invoke("PlaySpeechSound", Random.Range(3.5f, 5.5f));
    }

    public void Hold()
    {
        if (!ended && started)
        {
            charAnim.CrossFade("motaka_gerftan", 0);
            motakaAnim.CrossFade("motaka_gerftan", 0);
            isHolding = true;
        }
    }
    public void Release()
    {
        if (!ended)
        {
            charAnim.CrossFade("motaka_velkardan", 0);
            motakaAnim.CrossFade("motaka_velkardan", 0);
            isHolding = false;
        }
    }
    public void ButtonL()
    {
        // At 1.5 or more the tap wins instead of moving the bar.
        if (!isAngry && !ended && !isHolding && started)
        {
            if (barEndBone.X < 1.5f)
            {
                charAnim.CrossFade("motaka_zarbe", 0);
                // With power 1 active a tap adds 0.08 in total.
                barEndBone.X += 0.04f;
                if (hasPower2X)
                    barEndBone.X += 0.04f;
            }
            else
            {
                EndWin();
            }
        }
    }
    public void ButtonPower1()
    {
        // Doubles each tap for 5 s, then EndPower1 hides the button.
        hasPower2X = true;
        buttonPowerAnim1.CrossFade("actived", 0);
        Invoke("EndPower1", 5);
    }
    void EndPower1()
    {
        hasPower2X = false;
        buttonPowerAnim1.gameObject.SetActive(false);
    }

    public void ButtonPower2()
    {
        // Capped at 1.45, just below the win mark, so at least one more tap is needed; for
        // example, 0.2 becomes 0.9, and 1.0 becomes 1.45.
        if (barEndBone.X + 0.7f < 1.45f)
            barEndBone.X += 0.7f;
        else
            barEndBone.X = 1.45f;

        buttonPowerAnim2.gameObject.SetActive(false);
    }

    public void ButtonPower3()
    {
        buttonPowerAnim3.CrossFade("actived", 0);
        girlAnim.CrossFade("motaka_chasb", 0);

        // Clears the pending pull cycle so no pull lands during the 5 s. EndPower3 restarts the
        // cycle; a second press restarts the 5 s instead of scheduling another EndPower3.
        CancelInvoke("GetAngry");
        CancelInvoke("PullRopeAnim");
        CancelInvoke("PullRope");
        CancelInvoke("EndPower3");
        Invoke("EndPower3", 5);
    }
    void EndPower3()
    {
        buttonPowerAnim3.gameObject.SetActive(false);
        girlAnim.CrossFade("motaka_idle", 0);
        // The float overload of Random.Range is used here, so the next cycle starts 1 to 2 s
        // later.
        Invoke("GetAngry", Random.Range(1, 2f));
    }

    void EndWin()
    {
        ghasrManager.wonGame = true;
        // CancelInvoke comes before the new Invokes below; otherwise OpenEndWindow and the delayed
        // audio would be cancelled too. It also stops pending pulls, speech and power timers.
        CancelInvoke();
        ended = true;
        Invoke("OpenEndWindow", 3);
        girlAnim.CrossFade("motaka_khoroj", 0);
        charAnim.CrossFade("motaka_khoroj", 0);
        motakaAnim.CrossFade("motaka_khoroj", 0);

        Invoke("PlayGirlEndAudioWin", 0.5f);
        charAudio.clip = fararClips[myBacktory.myChar];
        charAudio.Play();
        trophyText.text = "+10";

        // Rewards go straight to PlayerPrefs: +15 xp, +100 coins and +10 trophies.
        PlayerPrefs.SetInt("xp", PlayerPrefs.GetInt("xp") + 15);
        xpText.text = "+ 15";
        prizeText.text = "+100";
        PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 100);

        plusScore = 10;
        PlayerPrefs.SetInt("trophy", PlayerPrefs.GetInt("trophy") + plusScore);

        FindObjectOfType<LeaderboardApi>().TrySubmitScore();

        GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "coin", 100f, "win", "motakka");
        GameAnalytics.NewDesignEvent("result:win:motakka");
    }

    void EndLose()
    {
        // Clears all pending pulls first, so an EndLose from Update cannot be followed by a pull
        // or a win.
        CancelInvoke();
        ended = true;
        Invoke("OpenEndWindow", 3);
        endText.text = "!ﻰﺘﺧﺎﺑ";
        avatarImageEnd.sprite = avatarLoseSprites[myBacktory.myChar];
        prizeText.text = "0";
        trophyText.text = "-5";
        charAnim.CrossFade("oftadan_ab", 0);
        girlAnim.CrossFade("motaka_shadi", 0);
        motakaAnim.CrossFade("motaka_keshidan_akhar", 0);

        Invoke("PlayGirlEndAudioLose", 0.5f);
        charAudio.clip = oftadamClips[myBacktory.myChar];
        charAudio.Play();

        plusScore = -5;
        PlayerPrefs.SetInt("trophy", PlayerPrefs.GetInt("trophy") + plusScore);

        // The trophy total is clamped at zero; for example, 3 minus 5 is stored as 0.
        if (PlayerPrefs.GetInt("trophy") < 0)
            PlayerPrefs.SetInt("trophy", 0);

        FindObjectOfType<LeaderboardApi>().TrySubmitScore();

        GameAnalytics.NewDesignEvent("result:lose:motakka");
    }


    void RecieveCurrentScore(int currentScore)
    {
        Debug.Log("RecieveCurrentScore :" + currentScore);
        if (currentScore + plusScore > 0)
            backtory.SendScore("motakka", "score", currentScore + plusScore);
        else
            backtory.SendScore("motakka", "score", 0);
    }


    void PlayGirlEndAudioWin()
    {
        girlAudio.clip = girlLoseClips[Random.Range(0, girlLoseClips.Length)];
        girlAudio.Play();
    }
    void PlayGirlEndAudioLose()
    {
        girlAudio.clip = girlWinClips[Random.Range(0, girlWinClips.Length)];
        girlAudio.Play();
    }



    IEnumerator SaveVasScore(int point, int score)
    {
        yield return new WaitForEndOfFrame();

        FindObjectOfType<myBacktory>().CallEndGame(point, score);
    }

    void OpenEndWindow()
    {
        endMenu.SetActive(true);
    }

    void SaveWinLoseData(string data)
    {
        var query = new Backtory.Core.Public.BacktoryQuery("games");
        query.GetInBackground(dbId,
        (response) =>
        {
            if (response.Successful)
            {
                var resultModel = response.Body;
                resultModel[data] = int.Parse(resultModel[data].ToString()) + 1;
                resultModel.SaveInBackground((response2) =>
                    {
                        if (response2.Successful)
                            Debug.Log(response2.Successful);
                        else
                            Debug.Log(response2.Code);
                    });
            }
            else
            {
                Debug.Log("failed; " + response.Message);
            }
        })
        ;
    }

    void Update()
    {
        if (isHolding)
        {
            // Holding drains 0.7 units per second; from 0 it reaches -1.8 in about 2.6 s.
            barEndBone.X -= Time.deltaTime * 0.7f;
        }
        // Update keeps running after the end, so the ended check stops EndLose from running again.
        if (barEndBone.X < -1.8f && !ended)
            EndLose();

        // The later checks override the earlier ones, so above 1 the value is 3. Between 0 and 0.5
        // no check matches, and the previous value stays.
        if (barEndBone.X < 0)
            motakaAnim.SetInteger("power", 1);
        if (barEndBone.X > 0.5f)
            motakaAnim.SetInteger("power", 2);
        if (barEndBone.X > 1)
            motakaAnim.SetInteger("power", 3);
    }

}
