/*
 * Drives the character select page and the pre-game booster panel, keeping choices in PlayerPrefs
 * and the static myBacktory fields. In the main scene (isMain), Start unlocks owned characters,
 * Update slides and scales the character strip toward the selected slot, and NextChar and PrevChar
 * move that selection. GotoMain then runs the intro demo, opens the buy page, or loads the map
 * scene, and TryBuyChar spends coins to unlock the selected character. Booster buttons store a
 * choice in currentSelect, which ConfirmPruchase later charges and applies.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class LevelUIController : MonoBehaviour {

    public RectTransform charsPageRect;
    public Transform char1Transform;
    public Transform char2Transform;
    public Transform char3Transform;
    public Transform char4Transform;
    public SkeletonGraphic[] chars;
    /// <summary>
    /// Page anchored positions indexed by currentChar (0 to 3); Update eases charsPageRect toward
    /// the chosen entry.
    /// </summary>
    public Vector2[] charPoses;
    Vector2 targetPos;
    /// <summary>
    /// Position of char2Transform taken in Start; each character's distance from it sets how much
    /// that character shrinks.
    /// </summary>
    Vector2 basePos;
    Vector3 baseScale = new Vector3(0.35f, 0.35f, 0.35f);

    public int currentChar;
    public bool power1active;
    public bool power2active;
    public bool power3active;
    public Image power1Image;
    public Image power2Image;
    public Image power3Image;
    public Image titleImage;

    public GameObject tik1;
    public GameObject tik2;
    public GameObject tik3;

    public GameObject confirmUI;
    public GameObject confirmUIGame;
    public GameObject noCoinUI;
    public GameObject exitButton;

    public Sprite[] titleSprites;

    public exitGhasr exit;
    public bool isMain;
    public Text descText;
    public ghasrManager GhasrManager;

    public GameObject lbUi;
    public lbManager lb;

    public GameObject lock1;
    public GameObject lock2;
    public GameObject lock3;
    public GameObject lock4;

    public GameObject buyPage;
    public GameObject store;

    public GameObject demo;
    public GameObject demoDialog;

    public SkeletonGraphic jalladAnim;
    public SkeletonGraphic mardAnim;
    public SkeletonGraphic lightAnim;
    public AudioSource zanNemikham;

    bool isForBuy1;
    bool isForBuy2;
    bool isForBuy3;

    /// <summary>
    /// Pending booster choice, 1 to 3, set by the ButtonPower methods and read by ConfirmPruchase;
    /// 0 means nothing has been chosen yet.
    /// </summary>
    int currentSelect;

    public Text coinText;
    int coins;

    // Use this for initialization
    void Start () {
        if(isMain)
        {
            // The main scene always starts on character 1 and grants it for free, so lock2 is
            // always hidden below.
            currentChar = 1;
            myBacktory.myChar = currentChar;
            PlayerPrefs.SetInt("HasChar1", 1);
            // Locks are offset by one from the keys: lock1 follows HasChar0 and lock4 follows
            // HasChar3.
            if (PlayerPrefs.GetInt("HasChar0") == 1)
            {
                lock1.SetActive(false);
            }

            if (PlayerPrefs.GetInt("HasChar1") == 1)
            {
                lock2.SetActive(false);
            }

            if (PlayerPrefs.GetInt("HasChar2") == 1)
            {
                lock3.SetActive(false);
            }

            if (PlayerPrefs.GetInt("HasChar3") == 1)
            {
                lock4.SetActive(false);
            }
            
        }
        else
        {
            currentChar = myBacktory.myChar;
        }
        // charPoses must hold an entry for every index myBacktory.myChar can take, or this
        // indexing throws.
        targetPos = charPoses[currentChar];
        if(isMain)
        basePos = char2Transform.position;

        // Boosters start cleared each time this controller starts.
        myBacktory.power1Active = false;

        myBacktory.power2Active = false;

        myBacktory.power3Active = false;

    }

    public void GotoMain()
    {
        Debug.Log("mychar" + myBacktory.myChar);
        // When session equals 1, character 1 plays the intro demo and any other character goes to
        // the buy page whether owned or not; otherwise an owned character goes straight to the
        // map.
        if (PlayerPrefs.GetInt("session") == 1)
        {
            if (myBacktory.myChar == 1)
            {
                demo.SetActive(true);
                // Delayed by name through Invoke, so renaming ChangeDemoAnim silently stops the
                // talk animation and the dialog.
                Invoke("ChangeDemoAnim", 2.1f);
            }
            else
            {
                coinText.text = string.Empty + PlayerPrefs.GetInt("coins");
                buyPage.SetActive(true);
            }
        }
        else
        {
            if (PlayerPrefs.GetInt("HasChar" + myBacktory.myChar) == 1)
            {
                // The Canvas is hidden before LoadingObject receives the scene name by message;
                // both objects are found by name and must be active.
                GameObject.Find("Canvas").SetActive(false);
                GameObject.Find("LoadingObject").SendMessage("LoadNextLevelWithName", "M_Map");
            }
            else
            {
                coinText.text = string.Empty + PlayerPrefs.GetInt("coins");
                buyPage.SetActive(true);
            }
        }

        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("NewStart:Step_03");
    }

    void ChangeDemoAnim()
    {
        jalladAnim.AnimationState.SetAnimation(1, "talk", true);
        demoDialog.SetActive(true);
    }

    public void ContinueDemo()
    {
        jalladAnim.AnimationState.SetAnimation(1, "2_demo", false);
        mardAnim.AnimationState.SetAnimation(1, "2_demo", false);
        lightAnim.AnimationState.SetAnimation(1, "2_demo", false);
        demoDialog.SetActive(false);
        // The audio starts 2 seconds in and the first level loads at 7.6 seconds, timed against
        // the 2_demo animations started above.
        Invoke("playZanNemikhamAudio", 2);
        Invoke("FirstGame", 7.6f);

        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("NewStart:Step_04");
    }

    void playZanNemikhamAudio()
    {
        zanNemikham.Play();
    }

    void FirstGame()
    {
        GameObject.Find("Canvas").SetActive(false);
        GameObject.Find("LoadingObject").SendMessage("LoadNextLevelWithName", "m_nado");
    }

    public void TryBuyChar()
    {
        // A character costs 500 coins; with 620 coins this leaves 120 and sets HasChar plus
        // myBacktory.myChar to 1.
        if(PlayerPrefs.GetInt("coins") >= 500)
        {
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 500);
            PlayerPrefs.SetInt("HasChar" + myBacktory.myChar, 1);
            buyPage.SetActive(false);
            // These lock checks repeat those in Start, so the newly bought character's lock
            // disappears at once.
            if (PlayerPrefs.GetInt("HasChar0") == 1)
            {
                lock1.SetActive(false);
            }

            if (PlayerPrefs.GetInt("HasChar1") == 1)
            {
                lock2.SetActive(false);
            }

            if (PlayerPrefs.GetInt("HasChar2") == 1)
            {
                lock3.SetActive(false);
            }

            if (PlayerPrefs.GetInt("HasChar3") == 1)
            {
                lock4.SetActive(false);
            }
            GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Sink, "coin", 500, "skin", "char" + myBacktory.myChar);
        }
        else
        {
            // Without enough coins the store opens and the buy page stays up.
            store.SetActive(true);
        }
    }

    public void Open()
    {
        Debug.Log("open");
        // In m_main the panel is only shown; elsewhere all three boosters, their ticks and the
        // description are reset first, and exit is told the panel is open.
        if(Application.loadedLevelName == "m_main")
        {
            gameObject.SetActive(true);
        }
        else
        {

            power1active = false;
            myBacktory.power1Active = false;
            tik1.SetActive(false);

            power2active = false;
            myBacktory.power2Active = false;
            tik2.SetActive(false);

            power3active = false;
            myBacktory.power3Active = false;
            tik3.SetActive(false);

            gameObject.SetActive(true);
            exit.levelUIIsopen = true;
            if (descText)
            {
                descText.text = string.Empty;
            }
        }
    }
	
    public void NextChar()
    {
        // The index stays within 0 to 3; at the end the selection is unchanged but is still
        // written back to myBacktory.myChar. All four characters return to idel and only the new
        // one plays lose, so chars needs at least four entries.
        if (currentChar < 3)
        {
            for (int i = 0; i < 4; i++)
            {
                chars[i].AnimationState.SetAnimation(0, "idel", true);
            }
            currentChar += 1;
            chars[currentChar].AnimationState.SetAnimation(0, "lose", true);
        }
        myBacktory.myChar = currentChar;

        targetPos = charPoses[currentChar];
    }

    public void PrevChar()
    {
        // Same as NextChar, stopping at index 0.
        if (currentChar > 0)
        {
            for (int i = 0; i < 4; i++)
            {
                chars[i].AnimationState.SetAnimation(0, "idel", true);
            }
            currentChar -= 1;
            chars[currentChar].AnimationState.SetAnimation(0, "lose", true);
        }
        myBacktory.myChar = currentChar;

        targetPos = charPoses[currentChar];
    }

    public void ButtonPower1(int price)
    {
        // Presses on an already bought booster are ignored; the 30 coin threshold matches what
        // ConfirmPruchase deducts for choice 1.
        if(!power1active)
        {
            if(PlayerPrefs.GetInt("coins") >= 30)
            {
                confirmUI.SetActive(true);
                currentSelect = 1;
            }
            else
            {
                noCoinUI.SetActive(true);
            }
        }
    }

    public void ButtonPower2(int price)
    {
        // Same flow as ButtonPower1, with a 50 coin threshold and choice 2.
        if (!power2active)
        {
            if (PlayerPrefs.GetInt("coins") >= 50)
            {
                confirmUI.SetActive(true);
                currentSelect = 2;
            }
            else
            {
                noCoinUI.SetActive(true);
            }
        }
    }

    public void ButtonPower3(int price)
    {
        // Same flow as ButtonPower1, with a 70 coin threshold and choice 3.
        if (!power3active)
        {
            if (PlayerPrefs.GetInt("coins") >= 70)
            {
                confirmUI.SetActive(true);
                currentSelect = 3;
            }
            else
            {
                noCoinUI.SetActive(true);
            }
        }
    }

    public void ConfirmPruchase()
    {
        Debug.Log("ConfirmPruchase");
        confirmUI.SetActive(false);
        // The exit button is hidden on every confirm, even when currentSelect is 0 and nothing is
        // charged.
        exitButton.SetActive(false);
        if(currentSelect == 1)
        {
            power1active = true;
            myBacktory.power1Active = true;
            tik1.SetActive(true);
            // Coins are read again at confirm time and reduced by the booster price, for example
            // 100 becomes 70.
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 30);
            RefreshCoinUI();
            GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Sink, "coin", 30, "boost", "type1");
        }

        else if (currentSelect == 2)
        {
            power2active = true;
            myBacktory.power2Active = true;
            tik2.SetActive(true);
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 50);
            RefreshCoinUI();
            GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Sink, "coin", 50, "boost", "type2");
        }
        else if (currentSelect == 3)
        {
            power3active = true;
            myBacktory.power3Active = true;
            tik3.SetActive(true);
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 70);
            RefreshCoinUI();
            GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Sink, "coin", 70, "boost", "type3");
        }
    }

    public void SetDescText(string desc)
    {
        descText.text = desc;
    }

    public void RefreshCoinUI()
    {
        coinText.text = string.Empty + PlayerPrefs.GetInt("coins");
    }

    /// <summary>
    /// Receives a coin total, shows and stores it, then replays the booster button whose isForBuy
    /// flag is found set first, checked in order 1, 2, 3.
    /// </summary>
    void GetYourCoin(int currentCoins)
    {
        coinText.text = string.Empty + currentCoins;
        coins = currentCoins;
        if(isForBuy1)
        {
            ButtonPower1(currentCoins);
        }
        else if(isForBuy2)
        {
            ButtonPower2(currentCoins);
        }
        else if(isForBuy3)
        {
            ButtonPower3(currentCoins);
        }
    }

    // Update is called once per frame
    void Update () {
        if(isMain)
        {
            // Moves 10% of the remaining gap each frame, so the slide slows near targetPos and its
            // speed depends on frame rate.
            charsPageRect.anchoredPosition = Vector2.Lerp(charsPageRect.anchoredPosition, targetPos, 0.1f);
            // Each character shrinks by 0.1% of its scale per unit of distance from basePos: 200
            // units away gives 0.35 * (1 - 0.2) = 0.28.
            float dis1 = Vector2.Distance(char1Transform.position, basePos) * 0.001f;
            char1Transform.localScale = baseScale - new Vector3(baseScale.x * dis1, baseScale.y * dis1, baseScale.z * dis1);
            float dis2 = Vector2.Distance(char2Transform.position, basePos) * 0.001f;
            char2Transform.localScale = baseScale - new Vector3(baseScale.x * dis2, baseScale.y * dis2, baseScale.z * dis2);
            float dis3 = Vector2.Distance(char3Transform.position, basePos) * 0.001f;
            char3Transform.localScale = baseScale - new Vector3(baseScale.x * dis3, baseScale.y * dis3, baseScale.z * dis3);
            float dis4 = Vector2.Distance(char4Transform.position, basePos) * 0.001f;
            char4Transform.localScale = baseScale - new Vector3(baseScale.x * dis4, baseScale.y * dis4, baseScale.z * dis4);
        }
    }
}
