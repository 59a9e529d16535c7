/*
 * Registers a player account and reads and writes one remote leaderboard. Each call is a
 * form-encoded POST run as a coroutine, started by a public Try method for UI buttons. Every
 * request carries the two token fields as headers. A successful registration saves the returned
 * user id to PlayerPrefs, then submits the stored trophy count, and finally loads the top eight
 * scores into the text rows, so submitting and showing both depend on that saved id. Registration
 * failures show a message in the error panel, while failures of submit and show are only logged or
 * ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LeaderboardApi : MonoBehaviour
{
    public string DeveloperToken;
    public string GameToken;
    public string leaderBoardID;

    public GameObject loadingUI;
    public GameObject RegisterUI;

    public GameObject errorUI;
    public Text errorText;

    public InputField usernameInput;
    public InputField passwordInput;


    public GameObject lbUI;

    /// <summary>
    /// Parents whose first eight children each hold a Text component; row i of the board is child i
    /// of all three.
    /// </summary>
    public Transform ranksUI;
    public Transform namesUI;
    public Transform scoresUI;
    public Text myRank;


    void Start()
    {

    }

    public void TryRegister()
    {
       StartCoroutine(Register());
    }

    IEnumerator Register()
    {
        // The loading panel stays up for the whole request and is hidden before the response is
        // examined, so it closes on every outcome.
        loadingUI.SetActive(true);

        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers["Content-Type"] = "application/x-www-form-urlencoded";
        headers["DeveloperToken"] = DeveloperToken;
        headers["GameToken"] = GameToken;

        WWWForm body = new WWWForm();

        body.AddField("Username", usernameInput.text);
        body.AddField("Password", passwordInput.text);

        string url = "https://api.bazibaaz.ir/api/v1/account/register/username";

        WWW www = new WWW(url, body.data, headers);

        yield return www;
        loadingUI.SetActive(false);

        if (www.error == null)
        {
            SimpleJSON.JSONNode response = SimpleJSON.JSON.Parse(www.text);

            if (int.Parse(response["code"]) == 1)   //success
            {
                Debug.Log("reg Done:" + response["data"]["userId"]);

                // The id has to be stored before SubmitScore and ShowLB run, since both read it
                // back from PlayerPrefs rather than from this response. registered=1 is what later
                // lets lbManager skip the register popup.
                PlayerPrefs.SetString("userId", response["data"]["userId"]);
                PlayerPrefs.SetString("userName", usernameInput.text);
                PlayerPrefs.SetInt("registered", 1);

                RegisterUI.SetActive(false);
                // The board is fetched once the submit has returned, so it includes the score sent.
                yield return StartCoroutine(SubmitScore());
                StartCoroutine(ShowLB());

            }
            else if (int.Parse(response["code"]) == 2)
            {
                // Code 2 and code -16 each get their own fixed message; any other code, and a
                // network error below, get the same generic one.
                errorUI.SetActive(true);
                errorText.text = "نام کاربری تکراری است";

            }
            else if (int.Parse(response["code"]) == -16)
            {
                errorUI.SetActive(true);
                errorText.text = "پسورد باید حداقل 6 حرف باشد";
            }
            else
            {
                errorUI.SetActive(true);
                errorText.text = "خطا دوباره تلاش کنید";
            }
        }
        else
        {
            errorUI.SetActive(true);
            errorText.text = "خطا دوباره تلاش کنید";
        }

    }

    public void TrySubmitScore()
    {
        StartCoroutine(SubmitScore());
    }

    IEnumerator SubmitScore()
    {
        Debug.Log("SubmitScore");


        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers["Content-Type"] = "application/x-www-form-urlencoded";
        headers["DeveloperToken"] = DeveloperToken;
        headers["GameToken"] = GameToken;

        WWWForm body = new WWWForm();
        body.AddField("UserId", PlayerPrefs.GetString("userId"));
        body.AddField("LeaderboardId", leaderBoardID);

        body.AddField("Score", PlayerPrefs.GetInt("trophy"));

        string url = "https://lb.bazibaaz.ir/api/leaderboard/v1/game/score/submit";

        WWW www = new WWW(url, body.data, headers);

        yield return www;

        // A body of four characters or fewer counts as failure without being parsed, as does any
        // transport error. The outcome is only logged and nothing in the UI changes.
        if (www.text.Length > 4 && www.error == null)
        {
            SimpleJSON.JSONNode response = SimpleJSON.JSON.Parse(www.text);
            if (int.Parse(response["code"]) == 1)
            {
                Debug.Log("success SubmitScore");
            }
            else
            {
                Debug.Log("fail SubmitScore" + response["message"]);
            }
        }
        else
        {
            Debug.Log("fail SubmitScore");
        }
    }

    public void TryShowLB()
    {
        StartCoroutine(ShowLB());
    }

    IEnumerator ShowLB()
    {
        loadingUI.SetActive(true);

        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers["Content-Type"] = "application/x-www-form-urlencoded";
        headers["DeveloperToken"] = DeveloperToken;
        headers["GameToken"] = GameToken;

        WWWForm body = new WWWForm();
        body.AddField("UserId", PlayerPrefs.GetString("userId"));
        body.AddField("LeaderboardId", leaderBoardID);

        body.AddField("Count", 8);

        string url = "https://lb.bazibaaz.ir/api/leaderboard/v1/game/score/get/top/unmasked";

        WWW www = new WWW(url, body.data, headers);

        yield return www;
        loadingUI.SetActive(false);
        Debug.Log(www.text);

        if (www.text.Length > 4 && www.error == null)
        {
            string responseText = www.text;
            Debug.Log(responseText);
            // Every occurrence of the text null is removed from the raw body before it is parsed.
            responseText = responseText.Replace("null", string.Empty);

            SimpleJSON.JSONNode response = SimpleJSON.JSON.Parse(responseText);
            if (int.Parse(response["code"]) == 1)
            {
                Debug.Log("getBoard Done:" + response["message"].ToString());

                // Rows are cleared first, so when fewer than eight scores come back, for example
                // three, rows 4 to 8 show a dash instead of names from an earlier load.
                int usersCount = response["data"]["scores"].Count;
                ClearLB();

                for (int i = 0; i < usersCount; i++)
                {
                    // Rank is the position in the returned list plus one, so the first entry shows
                    // 1.
                    ranksUI.GetChild(i).GetComponent<Text>().text = string.Empty + (i+1);
                    namesUI.GetChild(i).GetComponent<Text>().text = response["data"]["scores"][i]["userName"];
                    scoresUI.GetChild(i).GetComponent<Text>().text = response["data"]["scores"][i]["score"];
                }
                myRank.text = response["data"]["myPlace"]["rank"];
            }
        }

    }

    void ClearLB()
    {
        // Resets exactly eight rows and the player's rank to a dash, so each row parent needs at
        // least eight children.
        for (int i = 0; i < 8; i++)
        {
            ranksUI.GetChild(i).GetComponent<Text>().text = "-";
            namesUI.GetChild(i).GetComponent<Text>().text = "-";
            scoresUI.GetChild(i).GetComponent<Text>().text = "-";
            
        }

        myRank.text = "-";
    }

}
