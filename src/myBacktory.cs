using UnityEngine;
using Backtory.Core.Public;

/// <summary>
/// Holds the player's choices that every scene reads (character, powers bought for the next game,
/// login, the game being played) and sends scores to the Backtory rows of the current user.
/// </summary>
public class myBacktory : MonoBehaviour
{
    public static int myChar;
    public static bool power1Active;
    public static bool power2Active;
    public static bool power3Active;
    public static bool isLogin;
    public static int gameLevelIndex;
    public static string gameLevelName;

    /// <summary>
    /// Stores the score in the given field of the current user's row of the game's class.
    /// </summary>
    public void SendScore(string game, string field, int score)
    {
        BacktoryQuery query = new BacktoryQuery(game);
        query.GetInBackground(BacktoryUser.CurrentUser.Username, response =>
        {
            if (response.Successful)
            {
                response.Body[field] = score;
                response.Body.SaveInBackground(response2 => Debug.Log("SendScore " + response2.Successful));
            }
            else
            {
                Debug.Log("SendScore failed; " + response.Message);
            }
        });
    }

    public void CallEndGame(int point, int score)
    {
        SendScore(gameLevelName, "point", point);
        SendScore(gameLevelName, "score", score);
    }
}
