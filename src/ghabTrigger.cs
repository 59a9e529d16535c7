/*
 * Door trigger for one hub level: when the player walks in and its lock object is hidden, it
 * publishes the level name, id and leaderboard ids to shared statics and shows the enter button,
 * title and optional popup. When the lock is showing, it records its id and shows the video button
 * instead. Leaving hides whichever button was shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class ghabTrigger : MonoBehaviour
{
    public string levelName;
    public GameObject enterButton;
    public int id;
    public string levelTitle;
    public Text levelTitleText;
    public lbManager lbManager;
    public string lbId;
    public string lbIdDaily;
    public string lbIdWeekly;
    public string lbIdMonthly;
    public GameObject popUp;
    public Text descText;
    public GameObject lockObject;
    public GameObject videoButton;

    void OnTriggerEnter(Collider obj)
    {
        if (obj.tag == "Player")
        {
            if (!lockObject.activeSelf)
            {
                myBacktory.gameLevelName = levelName;
                ghasrManager.gameLevelName = levelName;
                ghasrManager.gameLevelId = id;
                enterButton.SetActive(true);
                levelTitleText.text = levelTitle;
                // Saving the player's x lets the hub manager put the character and camera back at
                // this door when the scene loads again.
                ghasrManager.lastCharX = obj.transform.position.x;
                GameObject.Find("manager").SendMessage("SetPowerButton", id);
                lbManager.lbID = lbId;
                lbManager.lbIdDaily = lbIdDaily;
                lbManager.lbIdWeekly = lbIdWeekly;
                lbManager.lbIdMonthly = lbIdMonthly;
                if (popUp)
                {
                    popUp.SetActive(true);
                    descText.text = levelTitle;
                }
            }
            else
            {
                // UnlockGameWithVideo in the manager reads this id, so it must be set before the
                // video button is used.
                ghasrManager.currentLockedId = id;
                videoButton.SetActive(true);
            }
        }
    }

    void OnTriggerExit(Collider obj)
    {
        if (obj.tag == "Player")
        {
            if (!lockObject.activeSelf)
            {
                enterButton.SetActive(false);
                weeklyGame.isWeekly = false;
                if (popUp)
                    popUp.SetActive(false);
            }
            else
            {
                videoButton.SetActive(false);
            }
        }
    }
}
