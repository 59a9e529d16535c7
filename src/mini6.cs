/*
 * Runs a two-player race across rows of blocks. Start numbers and names every block, marks one
 * soosi block (type 1) and one reward block (type 2) in each row but the last, and then joins the
 * match after three seconds. A local tap comes in through SendPos, and the opponent's pick arrives
 * by block name through OpponentPick; each pick starts a jump animation. The StartMove and EndMove
 * hooks place the player on the picked block and pass it to that block's component. The
 * two-argument EndMove overloads record the row reached and the last mover, which EndGame uses to
 * show the winner.
 */
using UnityEngine;
using UnityEngine.UI;
using OnlineMatch;

/// <summary>
/// The online tile game. rows holds the board's rows from the start side; each row's children are
/// its blocks. Player 1 picks a block of the next row by tapping it, player 2's picks come through
/// the match; whoever lands on bl0, the single block of the last row, ends the round.
/// </summary>
public class mini6 : MonoBehaviour
{
    public static bool onlineGameStarted;
    public bool selected;

    public Transform[] rows;
    public Transform player1;
    public Transform player2;
    public Animator player1Anim;
    public Animator player2Anim;
    public GameObject soosiPrefab;
    public Text reward1Text;
    public Text reward2Text;
    public GameObject endMenu;
    public GameObject player1Won;
    public GameObject player2Won;

    /// <summary>
    /// row1 and row2 hold the last row each player reached, with 0 meaning the start side.
    /// </summary>
    int row1;
    int row2;
    int reward1;
    int reward2;
    int lastTurn;
    GameObject picked1;
    GameObject picked2;
    Vector3 start1;
    Vector3 start2;

    void Start()
    {
        onlineGameStarted = false;
        start1 = player1.position;
        start2 = player2.position;
        int blockNumber = 1;
        for (int r = 0; r < rows.Length; r++)
        {
            Transform row = rows[r];
            int soosi = Random.Range(0, row.childCount);
            // Adding an offset of 1 to childCount-1, modulo the count, keeps reward off soosi when
            // a row has at least two blocks: with 3 blocks, soosi 2 and offset 1 give reward 0.
            // With one block both are 0, and the type test below makes that block soosi.
            int reward = (soosi + Random.Range(1, row.childCount)) % row.childCount;
            for (int i = 0; i < row.childCount; i++)
            {
                GameObject b = row.GetChild(i).gameObject;
                b.SendMessage("GetRow", r + 1);
                if (r == rows.Length - 1)
                {
                    b.SendMessage("GetName", "bl0");
                    b.SendMessage("GetType", 0);
                }
                else
                {
                    // blockNumber runs across all rows, so every name is unique; OpponentPick
                    // relies on this to find a block by name.
                    b.SendMessage("GetName", "bl" + blockNumber++);
                    b.SendMessage("GetType", i == soosi ? 1 : i == reward ? 2 : 0);
                }
                b.SendMessage("Show");
            }
        }
        Invoke("StartRound", 3);
    }

    void StartRound()
    {
        onlineGameStarted = true;
        Match.Join(OpponentPick);
    }

    public void SendPos(Vector3 pos, GameObject b)
    {
        // Accepts only blocks of the next row: from row 0, only row 1 blocks.
        if (b.GetComponent<block>().row != row1 + 1)
            return;
        selected = true;
        picked1 = b;
        Match.SendPick(b.name);
        player1Anim.CrossFade("jump", 0);
    }

    void OpponentPick(string blockName)
    {
        GameObject b = GameObject.Find(blockName);
        // Ignores picks that arrive before StartRound or after EndGame, and names that match no
        // object.
        if (!onlineGameStarted || !b)
            return;
        picked2 = b;
        player2Anim.CrossFade("jump", 0);
    }

    public void StartMove1()
    {
        player1.position = picked1.transform.position;
    }

    public void StartMove2()
    {
        player2.position = picked2.transform.position;
    }

    public void EndMove1()
    {
        picked1.GetComponent<block>().EndMove(1);
    }

    public void EndMove2()
    {
        picked2.GetComponent<block>().EndMove(2);
    }

    public void EndMove1(int row, int soosi)
    {
        // lastTurn decides which win panel EndGame shows.
        lastTurn = 1;
        row1 = row;
        // Landing on a soosi block sends the player back to the start position and row 0.
        if (soosi == 1)
        {
            player1.position = start1;
            row1 = 0;
        }
        selected = false;
    }

    public void EndMove2(int row, int soosi)
    {
        lastTurn = 2;
        row2 = row;
        if (soosi == 1)
        {
            player2.position = start2;
            row2 = 0;
        }
    }

    public void makeSoosi(Vector3 pos)
    {
        Instantiate(soosiPrefab, pos, Quaternion.identity);
    }

    public void GetReward1()
    {
        reward1++;
        // Concatenating with an empty string turns the count into its decimal text.
        reward1Text.text = string.Empty + reward1;
    }

    public void GetReward2()
    {
        reward2++;
        reward2Text.text = string.Empty + reward2;
    }

    public void EndGame()
    {
        onlineGameStarted = false;
        selected = true;
        Match.Leave();
        endMenu.SetActive(true);
        player1Won.SetActive(lastTurn == 1);
        player2Won.SetActive(lastTurn == 2);
    }
}
