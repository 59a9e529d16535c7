/*
 * Runs one timed round in which the player's character walks in and then taps word buttons that
 * push a marker left or right along a bar. Update drives the walk-in, the timer hand and the
 * per-frame motion of the tapped word. ButtonText handles each tap: it moves the marker according
 * to whether the word is in goodWordsArray and whether the king is showing, then refreshes the
 * fill bars, checks the ±240 bounds and resets the timer. King visibility, sentence swaps and
 * power-up expiry are chained through Invoke. EndWin and EndLose cancel every pending Invoke,
 * write trophies, coins and xp to PlayerPrefs, and open the end menu four seconds later.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using Backtory.Core.Public;

public class eshghoolaneh : MonoBehaviour {

    public string lbId;

    public Transform chars;
    public Transform king;
    public Transform bar;
    public Transform sentencePos;
    public Animator kingAnim;
    public Animator girlAnim;
    /// <summary>
    /// Animator of the one child of chars picked by myBacktory.myChar; Start sets it, and every
    /// later CrossFade on the player character goes through it.
    /// </summary>
    Animator charAnim;
    int currentChar;
    int score;
    /// <summary>
    /// started turns true once the walk-in ends, gameStarted on the first tap, and ended when
    /// EndWin or EndLose runs; Update needs all three set as started, gameStarted and not ended
    /// before the timer hand moves.
    /// </summary>
    bool started;
    bool gameStarted;
    bool ended;
    bool hasPower1;
    bool hasPower2;
    bool hasPower3;
    public float speed;
    public Text scoreText;
    public Text hudNameText;
    public Text trophyText;
    public Text xpText;
    public Text prizeText;
    public Transform[] buttons;
    public GameObject sentence1;
    public GameObject sentence2;
    public GameObject sentenceMove;
    public GameObject wordsPage;
    public GameObject sentenceBlob;
    bool canMove;
    bool sentence1Shown;
    bool kingSee;

    public AudioSource music;
    public AudioSource button;
    public AudioSource coin;
    public Animator buttonPowerAnim1;
    public Animator buttonPowerAnim2;
    public Animator buttonPowerAnim3;

    /// <summary>
    /// 1 normally and 2 while power 2 runs; it scales only the rightward step for a non-good word
    /// tapped while the king is hidden.
    /// </summary>
    int powerMultiplier = 1;

    public GameObject endMenu;
    public Sprite[] avatarSprites;
    public Sprite[] avatarLoseSprites;
    public Image avatarImage;
    public Image avatarImageEnd;
    public myBacktory backtory;
    public string dbId;

    public AudioSource girlAudio;
    public AudioSource charAudio;

    public AudioClip girlHappyClip;
    public AudioClip girlSadClip;

    public AudioClip[] ahmaghClips;
    public AudioClip[] bahooshClips;
    public AudioClip[] chaghClips;
    public AudioClip[] khoshtipClips;
    public AudioClip[] zeshtClips;
    public AudioClip[] zibaClips;
    public AudioClip[] zanNemikhamClips;
    public AudioClip[] magarZoorClips;

    public string[] words;
    /// <summary>
    /// RandomButtonPoses reorders this list in place, so its order after the first tap is random;
    /// the button labels are copied from it.
    /// </summary>
    List<string> wordsArray = new List<string>()
    {
        "ﭗﯿﺗ ﺵﻮﺧ",
        "ﻖﻤﺣﺍ",
        "ﺎﺒﯾﺯ",
        "ﺖﺷﺯ",
        "ﺵﻮﻫﺎﺑ",
        "ﻕﺎﭼ",
    };

    /// <summary>
    /// ButtonText checks only this list, so any tapped text not found here is treated as a bad
    /// word.
    /// </summary>
    List<string> goodWordsArray = new List<string>()
    {
        "ﭗﯿﺗ ﺵﻮﺧ",
        "ﺎﺒﯾﺯ",
        "ﺵﻮﻫﺎﺑ",
    };

    List<string> badWordsArray = new List<string>()
    {
        "ﻖﻤﺣﺍ",
        "ﺖﺷﺯ",
        "ﻕﺎﭼ",
    };

    public Text[] buttonTexts;
    float health;

    /// <summary>
    /// Marker whose local x holds the score state: CheckWinLose ends the round at x &gt;= 240 as a
    /// win and at x &lt;= -240 as a loss.
    /// </summary>
    public Transform indexTransform;

    public Transform fillR;
    public Transform fillL;
    public Transform timerHand;
    /// <summary>
    /// Trophy change of the last result (+10 or -5), kept so RecieveCurrentScore can add it to the
    /// fetched score.
    /// </summary>
    int plusScore;

	// Use this for initialization
	void Start () {
        currentChar = 0;
        // myChar indexes the children of chars, avatarSprites and every per-character clip array,
        // so each of them needs an entry at that index.
        charAnim = chars.GetChild(myBacktory.myChar).GetComponent<Animator>();
        // Only one of the first four character children stays active, so only the chosen character
        // is drawn.
        for(int i = 0; i < 4; i++)
        {
            if(i != myBacktory.myChar)
            {
                chars.GetChild(i).gameObject.SetActive(false);
            }
        }
        charAnim.CrossFade("vorood_loop", 0);
        charAnim.GetComponent<Spine.Unity.SkeletonAnimator>().Skeleton.SetAttachment("daste_gol", "daste_gol");
        avatarImage.sprite = avatarSprites[myBacktory.myChar];
        avatarImageEnd.sprite = avatarSprites[myBacktory.myChar];
        KingShow();

        Invoke("PlayStartVoice", 0.5f);

        if (myBacktory.isLogin)
        {
            hudNameText.text = BacktoryUser.CurrentUser.Username;
        }

        if(!myBacktory.power1Active)
        {
            buttonPowerAnim1.gameObject.SetActive(false);
        }

        if(!myBacktory.power2Active)
        {
            buttonPowerAnim2.gameObject.SetActive(false);
        }

        if (!myBacktory.power3Active)
        {
            buttonPowerAnim3.gameObject.SetActive(false);
        }

        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("openScreen:eshgh");
    }

    void PlayStartVoice()
    {
        // The integer overload of Random.Range excludes its maximum, so rnd is 0 or 1 and one of
        // the two branches always sets a clip.
        int rnd = UnityEngine.Random.Range(0, 2);
        if (rnd == 0)
        {
            charAudio.clip = zanNemikhamClips[myBacktory.myChar];
        }
        else if (rnd == 1)
        {
            charAudio.clip = magarZoorClips[myBacktory.myChar];
        }
        charAudio.Play();
    }
	
	public void Button(int id)
    {

    }

    /// <summary>
    /// KingShow and KingHide call each other after a random 2–5 s delay, which toggles kingSee
    /// until CancelInvoke at the end of the round stops the chain.
    /// </summary>
    void KingShow()
    {
        kingSee = true;
        kingAnim.CrossFade("sarak_in", 0);
        Invoke("KingHide", UnityEngine.Random.Range(2f, 5f));
    }

    void KingHide()
    {
        kingSee = false;
        kingAnim.CrossFade("sarak_out", 0);
        Invoke("KingShow", UnityEngine.Random.Range(2f, 5f));
    }

    /// <summary>
    /// With the king showing, a good word leaves the marker in place and a bad one moves it 80
    /// left. With the king hidden, a good word moves it 40 left and a bad one 40 × powerMultiplier
    /// right. During power 3 every word moves it 40 right while the king is hidden.
    /// </summary>
    public void ButtonText(Text text)
    {
        gameStarted = true;
        PlayWordAudio(text.text);
        charAnim.CrossFade("harfzadan", 0);
        if(kingSee)
        {
            if(goodWordsArray.Contains(text.text))
            {
                girlAnim.CrossFade("idel5", 0);
                if (indexTransform.localPosition.x >= 240f)
                {
                    EndWin();
                }
                charAnim.CrossFade("ghalb", 0);
                kingAnim.CrossFade("sarak_loop_shad", 0);
            }
            else
            {
                indexTransform.Translate(Vector2.left * 80f);
                charAnim.CrossFade("zarbe_khordan5", 0);
                kingAnim.CrossFade("sarak_loop_narahat", 0);
            }
        }
        else
        {
            if(hasPower3)
            {
                indexTransform.Translate(Vector2.right * 40f);
                girlAnim.CrossFade("idel4", 0);
                charAnim.CrossFade("zarbe_khordan5", 0);
            }
            else
            {
                if (goodWordsArray.Contains(text.text))
                {
                    indexTransform.Translate(Vector2.left * 40f);
                    charAnim.CrossFade("ghalb", 0);
                }
                else
                {
                    indexTransform.Translate(Vector2.right * 40f * powerMultiplier);
                    girlAnim.CrossFade("idel4", 0);
                    charAnim.CrossFade("zarbe_khordan5", 0);
                }
            }
        }
        ChangeFill();
        CheckWinLose();
        ResetTimer();
        // A clear scheduled by an earlier tap is cancelled first, so it cannot blank this new word
        // less than a second after it appears.
        CancelInvoke("RemoveText");
        sentenceMove.GetComponent<Text>().text = text.text;
        sentenceMove.transform.position = text.transform.position;
        canMove = true;
        Invoke("RemoveText", 1);

        // While power 1 runs the button labels keep their places.
        if(!hasPower1)
        RandomButtonPoses();
    }

    void ChangeFill()
    {
        if (indexTransform.localPosition.x > 0)
        {
            // The fill length is a tenth of the marker offset; at x = 120 fillR gets x-scale 12.
            fillR.localScale = new Vector3(indexTransform.localPosition.x / 10,1,1);
            fillL.localScale = new Vector3(0, 1, 1);
        }
        else if (indexTransform.localPosition.x < 0)
        {
            fillR.localScale = new Vector3(0, 1, 1);
            // x is negative here, so fillL gets a negative x-scale, which Unity draws mirrored; at
            // x = -80 the scale is -8.
            fillL.localScale = new Vector3(indexTransform.localPosition.x / 10, 1, 1);
        }
        else if (indexTransform.localPosition.x == 0)
        {
            fillR.localScale = new Vector3(0, 1, 1);
            fillL.localScale = new Vector3(0, 1, 1);
        }
    }

    void CheckWinLose()
    {
        if(indexTransform.localPosition.x <= -240 && started && !ended)
        {
            EndLose();
        }
        if (indexTransform.localPosition.x >= 240 && started && !ended)
        {
            EndWin();
        }
    }

    void ResetTimer()
    {
        timerHand.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// Runs from Update when a full turn of the timer hand passes with no tap. It costs 40 units to
    /// the left and resets the hand so the next punishment is another turn away.
    /// </summary>
    void Punish()
    {
        Debug.Log("ponish");
        indexTransform.Translate(Vector2.left * 40f);
        ChangeFill();
        CheckWinLose();
        ResetTimer();
    }

    void PlayWordAudio(string text)
    {
        // The tapped text is matched against the public words array in a fixed order to pick a
        // clip set. If nothing matches, the previous clip stays assigned.
        if(text == words[0])
        {
            charAudio.clip = khoshtipClips[myBacktory.myChar];
        }
        else if (text == words[1])
        {
            charAudio.clip = ahmaghClips[myBacktory.myChar];
        }
        else if (text == words[2])
        {
            charAudio.clip = zibaClips[myBacktory.myChar];
        }
        else if (text == words[3])
        {
            charAudio.clip = zeshtClips[myBacktory.myChar];
        }
        else if (text == words[4])
        {
            charAudio.clip = bahooshClips[myBacktory.myChar];
        }
        else if (text == words[5])
        {
            charAudio.clip = chaghClips[myBacktory.myChar];
        }

        // A clip that is already playing is not restarted.
        if(!charAudio.isPlaying)
        charAudio.Play();
    }

    void RemoveText()
    {
        sentenceMove.GetComponent<Text>().text = string.Empty;
    }

    void RandomButtonPoses()
    {
        List<string> shuffled = new List<string>();
        // Each pass draws a random remaining entry and removes it, so after six passes wordsArray
        // is empty and shuffled holds all six in a new order; they are then appended back.
        for(int i = wordsArray.Count; i > 0; i --)
        {
            int r = UnityEngine.Random.Range(0, wordsArray.Count);
            shuffled.Add(wordsArray[r]);
            wordsArray.RemoveAt(r);
        }
        for (int i = 0; i < shuffled.Count; i++)
        {
            wordsArray.Add(shuffled[i]);
        }

        // buttonTexts must not be longer than wordsArray (six entries), or the index goes past the
        // list.
        for (int i = 0; i < buttonTexts.Length; i ++)
        {
            buttonTexts[i].text = wordsArray[i];
        }
    }

    void StartGame()
    {
        wordsPage.SetActive(true);
        sentenceBlob.SetActive(true);
        currentChar = 1;
        sentence1.SetActive(true);
        sentence1Shown = true;
    }

    /// <summary>
    /// ChangeChar1 and ChangeChar2 each schedule the other after 1.5–5.5 s; while power 3 is active
    /// neither one reschedules, so the chain stops.
    /// </summary>
    void ChangeChar2()
    {
        currentChar = 2;
        if(!hasPower3)
        Invoke("ChangeChar1", UnityEngine.Random.value * 4 + 1.5f);
    }

    void ChangeChar1()
    {
        currentChar = 1;
        if (!hasPower3)
        Invoke("ChangeChar2", UnityEngine.Random.value * 4 + 1.5f);
    }

    /// <summary>
    /// ChangeSentence1 and ChangeSentence2 swap the two sentence objects every 7 s, and
    /// sentence1Shown follows whichever one is visible.
    /// </summary>
    void ChangeSentence2()
    {
        sentence1.SetActive(false);
        sentence2.SetActive(true);
        sentence1Shown = false;
        Invoke("ChangeSentence1", 7f);
    }

    void ChangeSentence1()
    {
        sentence1.SetActive(true);
        sentence2.SetActive(false);
        sentence1Shown = true;
        Invoke("ChangeSentence2", 7f);
    }

    void EndLose()
    {
        // Moves the first six buttons to the world origin, so buttons must hold at least six
        // entries.
        for (int i = 0; i < 6; i++)
        {
            buttons[i].position = Vector2.zero;
        }
        // With no argument this cancels every pending Invoke on this component: the king loop,
        // sentence and character swaps, RemoveText and any power expiry.
        CancelInvoke();
        wordsPage.SetActive(false);
        sentenceBlob.SetActive(false);
        ended = true;
        Invoke("OpenEndMenu", 4f);
        avatarImageEnd.sprite = avatarLoseSprites[myBacktory.myChar];
        prizeText.text = "0";
        trophyText.text = "-5";
        charAnim.CrossFade("lose", 0);
        kingAnim.CrossFade("raghs", 0);
        girlAnim.CrossFade("shadi_gool", 0);
        girlAudio.clip = girlHappyClip;
        girlAudio.Play();

        plusScore = -5;
        PlayerPrefs.SetInt("trophy", PlayerPrefs.GetInt("trophy") + plusScore);
        // The trophy count is floored at zero; with 3 trophies, 3 − 5 = −2 is stored and then
        // replaced by 0.
        if(PlayerPrefs.GetInt("trophy") < 0)
        {
            PlayerPrefs.SetInt("trophy", 0);
        }

        FindObjectOfType<LeaderboardApi>().TrySubmitScore();

        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("result:lose:eshgh");
    }

    void EndWin()
    {
        // Static flag on ghasrManager, set before anything else in the win path.
        ghasrManager.wonGame = true;
        for (int i = 0; i < 6; i++)
        {
            buttons[i].position = Vector2.zero;
        }
        CancelInvoke();
        wordsPage.SetActive(false);
        sentenceBlob.SetActive(false);
        ended = true;
        Invoke("OpenEndMenu", 4f);
        trophyText.text = "+10";
        // A win adds 15 xp, 100 coins and 10 trophies to PlayerPrefs. Unlike a loss, nothing is
        // clamped here.
        PlayerPrefs.SetInt("xp", PlayerPrefs.GetInt("xp") + 15);
        xpText.text = "+ 15";
        charAnim.CrossFade("win", 0);
        girlAnim.CrossFade("lose2_gol", 0);
        girlAudio.clip = girlSadClip;
        girlAudio.Play();
        prizeText.text = "+100";
        PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 100);

        plusScore = 10;
        PlayerPrefs.SetInt("trophy", PlayerPrefs.GetInt("trophy") + plusScore);

        FindObjectOfType<LeaderboardApi>().TrySubmitScore();

        GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "coin", 100, "win", "eshgh");
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("result:win:eshgh");
    }

    /// <summary>
    /// Sends the fetched score plus plusScore, floored at 0; a current score of 3 after a loss
    /// gives 3 + (−5) = −2, so 0 is sent.
    /// </summary>
    void RecieveCurrentScore(int currentScore)
    {
        Debug.Log("RecieveCurrentScore :" + currentScore);
        if(currentScore + plusScore > 0)
            backtory.SendScore("eshghoolaneh", "score", currentScore + plusScore);
        else
            backtory.SendScore("eshghoolaneh", "score", 0);

    }

    void OpenEndMenu()
    {
        endMenu.SetActive(true);
    }

    /// <summary>
    /// Each power sets its effect, schedules its own end and hides its button when it expires, so
    /// each power can be used once per round. Powers 1 and 2 last 5 s and power 3 lasts 2 s.
    /// </summary>
    public void Powre1Enable()
    {
        hasPower1 = true;
        buttonPowerAnim1.CrossFade("actived", 0);
        Invoke("EndPower1", 5);
    }

    void EndPower1()
    {
        hasPower1 = false;
        buttonPowerAnim1.CrossFade("notactived", 0);
        buttonPowerAnim1.gameObject.SetActive(false);
    }

    public void Powre2Enable()
    {
        powerMultiplier = 2;
        buttonPowerAnim2.CrossFade("actived", 0);
        Invoke("EndPower2", 5);
    }

    void EndPower2()
    {
        powerMultiplier = 1;
        buttonPowerAnim2.CrossFade("notactived", 0);
        buttonPowerAnim2.gameObject.SetActive(false);
    }

    public void Powre3Enable()
    {
        buttonPowerAnim3.CrossFade("actived", 0);
        hasPower3 = true;
        Invoke("EndPower3", 2);
    }

    void EndPower3()
    {
        hasPower3 = false;
        buttonPowerAnim3.CrossFade("notactived", 0);
        buttonPowerAnim3.gameObject.SetActive(false);
    }

    /// <summary>
    /// Reads the games record dbId, adds one to the integer stored under the column named by data,
    /// and saves the record back. int.Parse throws inside the callback if the stored value is not
    /// integer text.
    /// </summary>
    void SaveWinLoseData(string data)
    {
        BacktoryQuery query = new BacktoryQuery("games");
        query.GetInBackground(dbId, (response) =>
        {
            if (response.Successful)
            {
                BacktoryObject obj = response.Body;
                obj[data] = int.Parse(obj[data].ToString()) + 1;
                obj.SaveInBackground((response2) =>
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
    void Update () {
        if(started && !ended && gameStarted)
        {
            // speed rises by 0.02 per second of active play.
            speed += Time.deltaTime * 0.02f;
        }
        if(started && !ended && gameStarted)
        {
            // Rotating about Vector3.back at 120°/s makes eulerAngles.z count down from 360, so a
            // full turn takes 3 s.
            timerHand.Rotate(Vector3.back * Time.deltaTime * 120);
        }
        if (started && !ended && gameStarted)
        {
            // At 60 fps each frame turns the hand 2°, so it spends about four frames between 10°
            // and 2°. The first of those frames calls Punish, which resets the rotation.
            if(timerHand.eulerAngles.z > 2)
            {
                if(timerHand.eulerAngles.z < 10)
                {
                    Punish();
                }
            }
        }
        if(canMove)
        {
            // Each frame moves the tapped word 20% of the remaining distance toward sentencePos,
            // so it slows as it gets closer.
            sentenceMove.transform.position = Vector2.Lerp(sentenceMove.transform.position, sentencePos.position, 0.2f);
        }
        // Walk-in: chars slides left 10 units per second until its local x reaches 0.
        if(chars.localPosition.x > 0 && !started && !ended)
        {
            chars.Translate(Vector2.left * Time.deltaTime * 10);
        }
        // Once started is true this block no longer runs, so StartGame and the music start only
        // once.
        if(chars.localPosition.x <= 0 && !started && !ended)
        {
            charAnim.CrossFade("vorood_end", 0);
            StartGame();
            started = true;
            music.Play();
        }
    }
}
