/*
 * Runs a four-runner race in which the king jumps between four rows every 2 seconds and, while
 * canPull is set, applies a pull to the runner on its row. Start chooses skins and assist mode,
 * and CountDown sets started after about 4 seconds. From then on Update moves each runner by the
 * speed array, rebuilds opponent speeds from the king's row and checks both lines. The player
 * advances with RunButton taps, Hold and Release and three timed powers; reaching x -9.2 calls
 * EndWin, while an opponent reaching it or the player passing 6.6 calls EndLose.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Backtory.Core.Public;
using ArabicSupport;
using GameAnalyticsSDK;

public class norunMain : MonoBehaviour
{
    /// <summary>
    /// Each runner transform holds four skin children indexed like myBacktory.myChar, and Start
    /// leaves only one active; char1 is the player.
    /// </summary>
    public Transform char1;
    public Transform char2;
    public Transform char3;
    public Transform char4;
    public Transform king;

    public Animator char1Anim;
    public Animator char2Anim;
    public Animator char3Anim;
    public Animator char4Anim;
    public Animator girlAnim;

    /// <summary>
    /// Per-runner x velocity in units per second, index 0 for the player and 1 to 3 for char2 to
    /// char4; Update applies it each frame, so negative values move toward the -9.2 finish.
    /// </summary>
    public float[] speed;
    /// <summary>
    /// The king's y for each row: index 0 is the player's row, 1 to 3 the opponents'. Row checks
    /// compare king.position.y to these entries with exact equality.
    /// </summary>
    public float[] kingPos;

    public float speedRun;
    public float speedWalk;
    /// <summary>
    /// Opponent speed while the king pulls its row; in assist mode it is multiplied by 1.5.
    /// </summary>
    public float speedPuniush;

    /// <summary>
    /// Row chosen by the last RandomKing call; it starts at 0, so the king's first random pick is
    /// never the player's row.
    /// </summary>
    int prevKingPos;

    bool started;
    bool isHolding;

    bool p1finish;
    bool p2finish;
    bool p3finish;
    bool p4finish;

    bool isPower1;
    bool isPower2;
    /// <summary>
    /// Timed power flags: isPower1 makes the player immune to pulls, isPower2 freezes opponents
    /// that are not being pulled, is2X doubles RunButton steps.
    /// </summary>
    bool is2X;

    bool p1won;
    bool p2won;
    bool p3won;
    bool p4won;

    /// <summary>
    /// Count of opponents pushed past x 6.6; each finish flag makes sure a runner is counted once.
    /// </summary>
    public int finished;

    /// <summary>
    /// Grows by 20 per second of racing until the player finishes; the end handlers turn it into
    /// the trophy change.
    /// </summary>
    float score;

    public Text endText;
    public Text scoreText;
    public Text highscoretTxt;
    public Text trophyText;
    public Text xpText;
    public Text hudNameText;
    public Text prizeText;

    public AudioSource tashvigh;
    public AudioSource start;
    public AudioSource music;

    public Animator buttonPowerAnim1;
    public Animator buttonPowerAnim2;
    public Animator buttonPowerAnim3;

    public myBacktory backtory;
    public string dbId;

    public Sprite[] avatarSprites;
    public Sprite[] avatarLoseSprites;

    public Image avatarImage1;
    public Image avatarImageEnd;



    public GameObject endPage;

    public Animator kingAnim;

    public GameObject cd3;
    public GameObject cd2;
    public GameObject cd1;
    public GameObject cdStart;
    public GameObject endEffect;

    public GameObject prizeUI;

    /// <summary>
    /// Cleared by each king move; no pull applies in Update until it is set true again.
    /// </summary>
    public bool canPull;

    public string lbID;

    /// <summary>
    /// Skin indices of the three opponents, also used to pick each one's hurt voice from
    /// charAyClips.
    /// </summary>
    public int rndChar2;
    public int rndChar3;
    public int rndChar4;

    /// <summary>
    /// Assist mode: isFirst before any win, isSecond after exactly one, tracked through the
    /// firstWin and secondWin keys that EndWin writes. Either one weakens pulls on the player,
    /// makes taps go further, boosts pulls on opponents and biases the king toward leading
    /// opponents.
    /// </summary>
    bool isFirst;
    bool isSecond;

    void Start()
    {
        if (!PlayerPrefs.HasKey("firstWin"))
        {
            isFirst = true;
        }
        else if (!PlayerPrefs.HasKey("secondWin"))
        {
            isSecond = true;
        }



        char1Anim = char1.GetChild(myBacktory.myChar).GetComponent<Animator>();
        kingAnim = king.transform.GetChild(0).GetComponent<Animator>();

        for (int i = 0; i < 4; i++)
        {
            if (i != myBacktory.myChar)
            {
                char1.GetChild(i).gameObject.SetActive(false);
            }
        }

        List<int> rndChar = new List<int>();
        rndChar.Add(0);
        rndChar.Add(1);
        rndChar.Add(2);
        rndChar.Add(3);
        // The list is 0 to 3, so rndChar[myChar] equals myChar and removing it leaves the other
        // three skins in ascending order; with myChar 2 the opponents get skins 0, 1 and 3.
        // Nothing here is random.
        rndChar.Remove(rndChar[myBacktory.myChar]);

        rndChar2 = rndChar[0];
        char2Anim = char2.GetChild(rndChar2).GetComponent<Animator>();

        for (int i = 0; i < 4; i++)
        {
            if (i != rndChar2)
            {
                char2.GetChild(i).gameObject.SetActive(false);
            }
        }

        rndChar3 = rndChar[1];
        char3Anim = char3.GetChild(rndChar3).GetComponent<Animator>();

        for (int i = 0; i < 4; i++)
        {
            if (i != rndChar3)
            {
                char3.GetChild(i).gameObject.SetActive(false);
            }
        }

        rndChar4 = rndChar[2];
        char4Anim = char4.GetChild(rndChar4).GetComponent<Animator>();

        for (int i = 0; i < 4; i++)
        {
            if (i != rndChar4)
            {
                char4.GetChild(i).gameObject.SetActive(false);
            }
        }

        char1Anim.CrossFade("amade", 0);
        char2Anim.CrossFade("amade", 0);
        char3Anim.CrossFade("amade", 0);
        char4Anim.CrossFade("amade", 0);



        avatarImage1.sprite = avatarSprites[myBacktory.myChar];
        avatarImageEnd.sprite = avatarSprites[myBacktory.myChar];

        highscoretTxt.text = "" + PlayerPrefs.GetInt("hscore_nado");


        // Power buttons whose myBacktory flags are off are hidden for this round.
        if (!myBacktory.power1Active)
        {
            buttonPowerAnim2.gameObject.SetActive(false);
        }

        if (!myBacktory.power2Active)
        {
            buttonPowerAnim1.gameObject.SetActive(false);
        }

        if (!myBacktory.power3Active)
        {
            buttonPowerAnim3.gameObject.SetActive(false);
        }



        // Runners stay in their ready pose until CountDown sets started.
        StartCoroutine(CountDown());

        if (myBacktory.isLogin)
        {
            hudNameText.text = BacktoryUser.CurrentUser.Username;
        }

        GameAnalytics.NewDesignEvent("openScreen:nado");

        GameAnalytics.NewDesignEvent("NewStart:Step_05");
    }

    IEnumerator CountDown()
    {
        // Five 0.8 s steps show 3, 2, 1 and the start sign, so racing begins about 4 s after
        // Start.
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
        start.Play();

        yield return new WaitForSeconds(0.8f);
        cdStart.SetActive(false);

        started = true;
        char1Anim.CrossFade("run", 0);
        // First king move; RandomKing then reschedules itself every 2 s until CancelInvoke in an
        // end handler stops it.
        Invoke("RandomKing", 2);
        music.Play();

        girlAnim.CrossFade("shadi_gool", 0);
        girlAudio.clip = girlClips[3];
        girlAudio.Play();

    }

    void RandomCharVoice()
    {
        // Random.Range with ints excludes the upper bound, so rnd is 0, 1 or 2, picking one of
        // three clip sets, each indexed by the player's skin.
        int rnd = Random.Range(0, 3);
        if (rnd == 0)
        {
            charAudio.clip = charNemikhamClips[myBacktory.myChar];

        }
        else if (rnd == 1)
        {
            charAudio.clip = charMagarClips[myBacktory.myChar];

        }
        else if (rnd == 2)
        {
            charAudio.clip = charVelamClips[myBacktory.myChar];
        }

        charAudio.Play();
    }

    /// <summary>
    /// Holding stops the player's own drift and, through isHolding, blocks the king's pull in
    /// Update; Release restores a slow -0.3 drift toward the finish.
    /// </summary>
    public void Hold()
    {
        if (started)
        {
            isHolding = true;
            speed[0] = 0;
        }
    }

    public void Release()
    {
        if (started)
        {
            isHolding = false;
            speed[0] = -.3f;
        }
    }

    /// <summary>
    /// Each tap steps the player 0.1 toward the finish, or 0.2 with 2X or in assist mode, when the
    /// king is on another row. A tap while the king is on the player's row pushes back 0.1 unless
    /// power 1 is on; neither case checks canPull.
    /// </summary>
    public void RunButton()
    {
        if (started && king.position.y != kingPos[0])
        {
            char1.Translate(Vector2.left * .1f);
            if (is2X || isFirst || isSecond)
            {
                char1.Translate(Vector2.left * .1f);
            }
        }

        if (started && king.position.y == kingPos[0] && !isPower1)
        {
            char1.Translate(Vector2.right * .1f);
        }

    }


    void RandomKing()
    {
        canPull = false;
        kingAnim.CrossFade("idel_jaroo_keshi", 0);
        int rnd = Random.Range(0, 4);

        // Rerolls until the row differs from the last one, so a random pick never leaves the king
        // where it was.
        while (rnd == prevKingPos)
        {
            rnd = Random.Range(0, 4);
        }

        // In assist mode the first opponent in order that has passed x -1.3 is targeted instead,
        // even if that repeats the last row; with char2 at -0.5 and char3 at -2, row 2 is chosen.
        if (isFirst || isSecond)
        {
            if (char2.position.x < -1.3f)
            {
                rnd = 1;
            }
            else if (char3.position.x < -1.3f)
            {
                rnd = 2;
            }
            else if (char4.position.x < -1.3f)
            {
                rnd = 3;

            }
        }

        if (!isPower1)
        {
            char1Anim.CrossFade("run", 0);
        }

        if (isPower1)
        {
            char1Anim.CrossFade("walk_ahani", 0);
        }


        prevKingPos = rnd;

        // Only y changes; the row equality checks in Update, RunButton and PullAnim rely on this
        // assigned value.
        king.position = new Vector2(king.position.x, kingPos[rnd]);


        // Voice lines cycle through kingClips 0, 1 and 2, so kingClips needs at least three
        // entries.
        kingAudio.clip = kingClips[currentKingClip];

        currentKingClip++;
        if (currentKingClip > 2)
        {
            currentKingClip = 0;
        }

        kingAudio.Play();
        Invoke("RandomKing", 2);
    }

    /// <summary>
    /// Plays the pulled reaction for the runner on the king's row. The player's branch adds a
    /// random voice line, while the opponent branches use the hurt clip of that opponent's skin and
    /// skip runners that have already finished.
    /// </summary>
    public void PullAnim()
    {
        if (started && king.position.y == kingPos[0])
        {
            if (!isPower1)
            {
                char1Anim.CrossFade("keshide_shodan3", 0);
            }

            if (isPower1)
            {
                char1Anim.CrossFade("walk_ahani", 0);
            }

            RandomCharVoice();
        }
        else if (king.position.y == kingPos[1])
        {
            if (started && !p2finish)
            {
                char2Anim.CrossFade("keshide_shodan3", 0);
                charAudio.clip = charAyClips[rndChar2];
                charAudio.Play();
            }
        }
        else if (king.position.y == kingPos[2])
        {
            if (started && !p3finish)
            {
                char3Anim.CrossFade("keshide_shodan3", 0);
                charAudio.clip = charAyClips[rndChar3];
                charAudio.Play();
            }
        }
        else if (king.position.y == kingPos[3])
        {
            if (started && !p4finish)
            {
                char4Anim.CrossFade("keshide_shodan3", 0);
                charAudio.clip = charAyClips[rndChar4];
                charAudio.Play();
            }

        }


    }

    int plusScore;

    void EndLose()
    {
        // The race ends once: a runner finishing after it has ended changes nothing.
        if (!started)
        {
            return;
        }
        // Trophy loss grows with race length: score 320 gives -4 - 2 = -6.
        plusScore = -4 - Mathf.FloorToInt(score / 150);
        trophyText.text = "" + plusScore;

        char1Anim.CrossFade("idle", 0);
        char2Anim.CrossFade("idle", 0);
        char3Anim.CrossFade("idle", 0);
        char4Anim.CrossFade("idle", 0);
        girlAnim.CrossFade("dast_zadan", 0);
        kingAnim.CrossFade("idel_jaroo", 0);
        started = false;
        start.Play();
        // Stops RandomKing and any pending power timers, so power flags and buttons stay as they
        // are.
        CancelInvoke();
        endPage.gameObject.SetActive(true);
        endText.text = "!ﻰﺘﺧﺎﺑ";


        avatarImageEnd.sprite = avatarLoseSprites[myBacktory.myChar];

        girlAudio.clip = girlClips[2];
        girlAudio.Play();
        prizeText.text = "0";

        PlayerPrefs.SetInt("trophy", PlayerPrefs.GetInt("trophy") + plusScore);

        // Trophies are floored at 0 after the loss is applied.
        if (PlayerPrefs.GetInt("trophy") < 0)
        {
            PlayerPrefs.SetInt("trophy", 0);
        }

        FindObjectOfType<LeaderboardApi>().TrySubmitScore();

        GameAnalytics.NewDesignEvent("result:lose:nado");
    }

    /// <summary>
    /// Runs once, on the player's first crossing of x -9.2. The first two wins set firstWin and
    /// then secondWin, which ends assist mode for later rounds.
    /// </summary>
    void EndWin()
    {
        if (!PlayerPrefs.HasKey("firstWin"))
        {
            PlayerPrefs.SetInt("firstWin", 1);
        }
        else if (!PlayerPrefs.HasKey("secondWin"))
        {
            PlayerPrefs.SetInt("secondWin", 1);
        }

        ghasrManager.wonGame = true;
        // The award shrinks with race time: score 450 gives 12 - 4 = 8 trophies.
        plusScore = 12 - Mathf.FloorToInt(score / 100);
        trophyText.text = "+" + plusScore;

        PlayerPrefs.SetInt("xp", PlayerPrefs.GetInt("xp") + 10);
        xpText.text = "+ 10";




        char1Anim.CrossFade("idle", 0);
        char2Anim.CrossFade("idle", 0);
        char3Anim.CrossFade("idle", 0);
        char4Anim.CrossFade("idle", 0);

        girlAnim.CrossFade("lose2_gol", 0);
        kingAnim.CrossFade("idel_jaroo", 0);

        started = false;
        start.Play();
        CancelInvoke();
        endPage.gameObject.SetActive(true);
        endEffect.SetActive(true);
        prizeUI.SetActive(true);
        endText.text = "!ﻯﺩﺮﺑ";

        girlAudio.clip = girlClips[0];
        girlAudio.Play();

        PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 100);
        prizeText.text = "+100";

        PlayerPrefs.SetInt("trophy", PlayerPrefs.GetInt("trophy") + plusScore);

        FindObjectOfType<LeaderboardApi>().TrySubmitScore();

        GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "coin", 100, "win", "nado");

        GameAnalytics.NewDesignEvent("result:win:nado");
        GameAnalytics.NewDesignEvent("NewStart:Step_07");
    }

    /// <summary>
    /// Sends the given score plus the last plusScore, floored at 0, so current 3 with plusScore -6
    /// sends 0. plusScore is 0 until EndWin or EndLose sets it.
    /// </summary>
    void RecieveCurrentScore(int currentScore)
    {
        Debug.Log("RecieveCurrentScore :" + currentScore);

        if (currentScore + plusScore > 0)
        {
            backtory.SendScore("nado", "score", currentScore + plusScore);

        }
        else
        {
            backtory.SendScore("nado", "score", 0);
        }
    }

    /// <summary>
    /// For 10 s the player walks and ignores both the king's pull in Update and RunButton's
    /// push-back; EndPower1 then hides the button.
    /// </summary>
    public void Power1()
    {
        isPower1 = true;
        char1Anim.CrossFade("walk_ahani", 0);
        buttonPowerAnim1.CrossFade("actived", 0);
        Invoke("EndPower1", 10);
    }

    void EndPower1()
    {
        isPower1 = false;
        buttonPowerAnim1.CrossFade("notactived", 0);
        buttonPowerAnim1.gameObject.SetActive(false);
        char1Anim.CrossFade("run", 0);
    }

    /// <summary>
    /// For 6 s, opponents that are not being pulled stand still; a pulled opponent still gets
    /// speedPuniush in Update.
    /// </summary>
    public void Power2()
    {
        isPower2 = true;
        char2Anim.CrossFade("chasb", 0);
        char3Anim.CrossFade("chasb", 0);
        char4Anim.CrossFade("chasb", 0);
        buttonPowerAnim2.CrossFade("actived", 0);
        Invoke("EndPower2", 6);
    }

    void EndPower2()
    {
        isPower2 = false;
        buttonPowerAnim2.CrossFade("notactived", 0);
        buttonPowerAnim2.gameObject.SetActive(false);
    }

    /// <summary>
    /// For 4 s RunButton moves 0.2 per tap instead of 0.1.
    /// </summary>
    public void Power2X()
    {
        is2X = true;
        buttonPowerAnim3.CrossFade("actived", 0);
        Invoke("End2X", 4);
    }

    void End2X()
    {
        is2X = false;
        buttonPowerAnim3.gameObject.SetActive(false);
    }

    /// <summary>
    /// Loads the games record with id dbId, adds 1 to the integer field named by data and saves it
    /// back; both steps run asynchronously and only log their outcome. int.Parse throws if the
    /// stored value is not an integer string.
    /// </summary>
    void SaveWinLoseData(string data)
    {
        BacktoryQuery query = new BacktoryQuery("games");


        query.GetInBackground(dbId, response =>
        {
            if (response.Successful)
            {

                BacktoryObject game = response.Body;
                game[data] = int.Parse(game[data].ToString()) + 1;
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

    // Update is called once per frame
    void Update()
    {
        // Movement uses the speeds set in the previous frame, since the speed updates below take
        // effect on the next frame.
        if (started)
        {
            char1.Translate(speed[0] * Time.deltaTime, 0, 0);
            char2.Translate(speed[1] * Time.deltaTime, 0, 0);
            char3.Translate(speed[2] * Time.deltaTime, 0, 0);
            char4.Translate(speed[3] * Time.deltaTime, 0, 0);

        }


        if (started)
        {

            // The king on row 0 drags the player toward x 6.6 at 2 units per second, or 1 in
            // assist mode, unless the player is holding, power 1 is active or canPull is off.
            if (king.position.y == kingPos[0] && !isHolding && !isPower1 && canPull)
            {
                if (isFirst || isSecond)
                {
                    char1.Translate(Vector2.right * 1 * Time.deltaTime);
                }
                else
                {
                    char1.Translate(Vector2.right * 2 * Time.deltaTime);

                }



            }
        }

        // Opponent speeds are rebuilt every frame: speedPuniush while the king pulls their row,
        // otherwise speedRun, or 0 under power 2.
        if (king.position.y == kingPos[1] && canPull)
        {
            if (started && !p2finish)
            {
                if (isFirst || isSecond)
                {
                    speed[1] = speedPuniush * 1.5f;

                }
                else
                {
                    speed[1] = speedPuniush;
                }
            }

        }
        else
        {
            if (started && !p2finish)
            {
                if (!isPower2)
                {
                    char2Anim.CrossFade("run", 0);
                    speed[1] = speedRun;
                }
                else if (isPower2)
                {
                    char2Anim.CrossFade("chasb", 0);
                    speed[1] = 0;
                }

            }
        }


        if (king.position.y == kingPos[2] && canPull)
        {
            if (started && !p3finish)
            {

                if (isFirst || isSecond)
                {
                    speed[2] = speedPuniush * 1.5f;

                }
                else
                {
                    speed[2] = speedPuniush;
                }


            }

        }
        else
        {
            if (started && !p3finish)
            {

                if (!isPower2)
                {
                    char3Anim.CrossFade("run", 0);
                    speed[2] = speedRun;
                }
                else if (isPower2)
                {
                    char3Anim.CrossFade("chasb", 0);
                    speed[2] = 0;
                }

            }
        }


        if (king.position.y == kingPos[3] && canPull)
        {
            if (started && !p4finish)
            {
                if (isFirst || isSecond)
                {
                    speed[3] = speedPuniush * 1.5f;

                }
                else
                {
                    speed[3] = speedPuniush;
                }


            }

        }
        else
        {
            if (started && !p4finish)
            {


                if (!isPower2)
                {
                    char4Anim.CrossFade("run", 0);
                    speed[3] = speedRun;
                }
                else if (isPower2)
                {
                    char4Anim.CrossFade("chasb", 0);
                    speed[3] = 0;
                }

            }
        }

        // x above 6.6 is the losing back line and x below -9.2 is the finish line. Each runner's
        // finish flag lets its end action run once, while its speed is zeroed again every frame.
        if (char1.position.x > 6.6f)
        {
            if (!p1finish)
            {
                EndLose();
            }
            p1finish = true;
            speed[0] = 0;
            char1Anim.CrossFade("idle", 0);
        }

        if (char1.position.x < -9.2f)
        {
            if (!p1finish)
            {
                EndWin();
            }
            p1finish = true;
            p1won = true;
            speed[0] = 0;
            char1Anim.CrossFade("idle", 0);
        }

        // An opponent pushed past the back line only counts toward finished; one that reaches the
        // finish ends the race as a loss for the player.
        if (char2.position.x > 6.6f)
        {
            if (!p2finish)
            {
                finished++;
            }
            p2finish = true;
            speed[1] = 0;
            char2Anim.CrossFade("idle", 0);
        }

        if (char2.position.x < -9.2f)
        {
            if (!p2finish)
            {
                EndLose();
            }
            p2finish = true;
            p2won = true;
            speed[1] = 0;
            char2Anim.CrossFade("idle", 0);
        }

        if (char3.position.x > 6.6f)
        {
            if (!p3finish)
            {
                finished++;
            }
            p3finish = true;
            speed[2] = 0;
            char3Anim.CrossFade("idle", 0);
        }

        if (char3.position.x < -9.2f)
        {
            if (!p3finish)
            {
                EndLose();
            }
            p3finish = true;
            p3won = true;
            speed[2] = 0;
            char3Anim.CrossFade("idle", 0);
        }

        if (char4.position.x > 6.6f)
        {
            if (!p4finish)
            {
                finished++;
            }
            p4finish = true;
            speed[3] = 0;
            char4Anim.CrossFade("idle", 0);
        }

        if (char4.position.x < -9.2f)
        {
            if (!p4finish)
            {
                EndLose();
            }
            p4finish = true;
            p4won = true;
            speed[3] = 0;
            char4Anim.CrossFade("idle", 0);
        }


        // 20 points per second, so a 22.5 s race gives 450.
        if (!p1finish && started)
        {

            score += Time.deltaTime * 20;

            scoreText.text = "" + Mathf.FloorToInt(score);
        }


    }


    /// <summary>
    /// Index of the next king voice clip; RandomKing wraps it back to 0 after index 2.
    /// </summary>
    int currentKingClip;

    public AudioSource kingAudio;
    public AudioSource girlAudio;
    public AudioSource charAudio;

    public AudioClip[] kingClips;
    public AudioClip[] girlClips;
    public AudioClip[] charAlfaraClips;
    public AudioClip[] charMagarClips;
    public AudioClip[] charVelamClips;
    public AudioClip[] charNemikhamClips;
    public AudioClip[] charAyClips;
    public AudioClip[] winSfx;
    public AudioClip[] loseSfx;
}
