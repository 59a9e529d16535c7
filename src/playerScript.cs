using UnityEngine;

/// <summary>
/// One player of the board football game: its cell, its moves for a turn, its trap state and goals.
/// The left player starts on row 2, column 0 and the right one on row 2, column 7.
/// </summary>
public class playerScript : MonoBehaviour
{
    public bool leftplayer;
    public int lastPosRow = 2;
    public int lastPosCol;
    public int numOfMovesAvailable = 3;
    public int trapRound = 1;
    public bool isTrapped;
    public int playerGoals;

    void Awake()
    {
        lastPosCol = leftplayer ? 0 : 7;
    }

    public void resetPlayer()
    {
        numOfMovesAvailable = 3;
        isTrapped = false;
        trapRound = 1;
    }
}
