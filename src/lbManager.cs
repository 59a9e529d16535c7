/*
 * Drives a leaderboard page with eight rows. Enabling it either asks LeaderboardApi to load its
 * board, for registered players, or opens the register popup. ShowLb and LoadLB instead fetch the
 * top eight from a Backtory leaderboard and fill the rows. They set the player's rank from a row
 * whose name matches the current user; if none matches, they fall back to GetCurrentRank, which
 * asks the server for the rank.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Backtory.Core.Public;

public class lbManager : MonoBehaviour {

    public string lbID;
    public string lbIdDaily;
    public string lbIdWeekly;
    public string lbIdMonthly;

    public Text myRankText;

    public Transform ranksUI;
    public Transform namesUI;
    public Transform scoresUI;

    bool loaded;

    public bool isGhasr;

    public GameObject registerPopup;
    public GameObject loadingPage;

    void Start ()
    {

	}


    void OnEnable() {

        // Reads the flag that LeaderboardApi sets after a successful registration.
        if (PlayerPrefs.GetInt("registered") == 1)
        {
            FindObjectOfType<LeaderboardApi>().TryShowLB();
        }
        else
        {
            registerPopup.SetActive(true);
        }
    }

    public void ShowLb()
    {
        loadingPage.SetActive(true);
        // Clear empties the rank text, which lets the callback tell whether the current user was
        // found in the top list.
        Clear();

        // Always uses the monthly board; LoadLB is the variant that picks a board by type.
        string lbId = lbIdMonthly;
        BacktoryLeaderBoard leaderboard = new BacktoryLeaderBoard(lbId);
        leaderboard.GetTopPlayersInBackground(8, leaderboardResponse =>
        {
            loadingPage.SetActive(false);
            if (leaderboardResponse.Successful)
            {
                for (int i = 0; i < leaderboardResponse.Body.UsersProfile.Count; i++)
                {
                    BacktoryLeaderBoard.UserProfile user = leaderboardResponse.Body.UsersProfile[i];
                    string username = user.UserBriefProfile.UserName;
                    IList<int> scores = user.Scores;

                    ranksUI.GetChild(i).GetComponent<Text>().text = string.Empty + (i + 1);
                    namesUI.GetChild(i).GetComponent<Text>().text = username;
                    // Only the first of the user's score values is shown.
                    scoresUI.GetChild(i).GetComponent<Text>().text = string.Empty + scores[0];

                    if (username == BacktoryUser.CurrentUser.Username)
                    {
                        myRankText.text = string.Empty + (i + 1);
                    }
                }

                // Still empty means no returned row matched the current username, so the rank is
                // fetched separately.
                if (myRankText.text == string.Empty)
                    GetCurrentRank(lbId);
            }
            else
            {
                Debug.Log("ShowLb Error " + leaderboardResponse.Code);
            }
        });



    }

    void Clear()
    {
        // Rows are emptied here rather than set to a dash as in LeaderboardApi.
        for (int i = 0; i < 8; i++)
        {
            ranksUI.GetChild(i).GetComponent<Text>().text = string.Empty;
            namesUI.GetChild(i).GetComponent<Text>().text = string.Empty;
            scoresUI.GetChild(i).GetComponent<Text>().text = string.Empty;
        }
        myRankText.text = string.Empty;
    }


    public void LoadLB(int type)//0: all , 1:daily , 2:weekly , 3monthly
    {
        loadingPage.SetActive(true);
        Clear();

        // Any type other than 0 to 3 leaves the id empty and still sends the request.
        string lbId = string.Empty;
        if (type == 0)
            lbId = lbID;
        else if (type == 1)
            lbId = lbIdDaily;
        else if (type == 2)
            lbId = lbIdWeekly;
        else if (type == 3)
            lbId = lbIdMonthly;

        BacktoryLeaderBoard leaderboard = new BacktoryLeaderBoard(lbId);
        leaderboard.GetTopPlayersInBackground(8, leaderboardResponse =>
        {
            loadingPage.SetActive(false);
            // Unlike ShowLb, a failed response here is not logged and leaves the cleared rows as
            // they are.
            if (leaderboardResponse.Successful)
            {
                for (int i = 0; i < leaderboardResponse.Body.UsersProfile.Count; i++)
                {
                    BacktoryLeaderBoard.UserProfile user = leaderboardResponse.Body.UsersProfile[i];
                    string username = user.UserBriefProfile.UserName;
                    IList<int> scores = user.Scores;

                    ranksUI.GetChild(i).GetComponent<Text>().text = string.Empty + (i + 1);
                    namesUI.GetChild(i).GetComponent<Text>().text = username;
                    scoresUI.GetChild(i).GetComponent<Text>().text = string.Empty + scores[0];

                    if (username == BacktoryUser.CurrentUser.Username)
                    {
                        myRankText.text = string.Empty + (i + 1);
                    }
                }

                if (myRankText.text == string.Empty)
                    GetCurrentRank(lbId);
            }
        });

    }

    void GetCurrentRank(string lbId)
    {
        BacktoryLeaderBoard leaderboard = new BacktoryLeaderBoard(lbId);
        leaderboard.GetPlayerRankInBackground(rankResponse =>
        {
            if (rankResponse.Successful)
            {
                myRankText.text = string.Empty+rankResponse.Body.Rank;
            }
            else
            {
                Debug.Log("GetCurrentScore Error: " + rankResponse.Code);

                // On failure the rank shows 0 instead of staying blank.
                myRankText.text = "0";



            }
        });
    }
}
