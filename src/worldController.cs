/*
 * Runs a two-player grid game: each side queues direction presses through buttonSelectedLeft and
 * buttonSelectedRight, and once both queues are full Update locks input and starts the movePlayer
 * coroutine, which plays up to three steps per player, alternating left then right. Each step
 * consults the FeatureManager's features: stones block, traps cut a player's move count, and holes
 * throw a player to a random cell. A player reaching the ball's cell kicks it two columns toward
 * the far side, or pushes it along its column when both players share it. A kick that starts in
 * the last two columns scores and calls resetGame, which reseats ball and players and unlocks
 * input. Positions live as lastPosRow and lastPosCol on the ball, player and feature scripts, and
 * the shared lockThread flag, the two queues and the arrow arrays are cleared together at the end
 * of each round or on reset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Row indices run 0 to 4 and column indices 0 to 7 in every bounds check below, and
/// rows[r].Coloumn[c] is the cell at row r, column c. The helpers take either (column, row) or
/// (row, column), so check the argument order of each one before calling it.
/// </summary>
public class worldController : MonoBehaviour
{
    /// <summary>
    /// Holds the FeatureManager whose features array every stone, trap and hole check scans, on
    /// each call.
    /// </summary>
    public GameObject featureManager;

    /// <summary>
    /// Arrow prefabs in the order left, up, down, right; index 0 also serves any unrecognised
    /// direction string.
    /// </summary>
    public GameObject[] ArrowSprites;

    /// <summary>
    /// The panels' children are the slots where queued arrows are placed, picked by queue count
    /// minus one.
    /// </summary>
    public GameObject selectedButtonsShowPanelLeft, selectedButtonsShowPanelRight; 

    /// <summary>
    /// Arrow copies shown for queued moves, one per slot; three entries match the three steps
    /// movePlayer plays per round, and clearButtons destroys them and replaces both arrays.
    /// </summary>
    private GameObject[] buttonsBeingShownLeft = new GameObject[3];

    private GameObject[] buttonsBeingShownRight = new GameObject[3];

    /// <summary>
    /// Direction strings pressed by each side, consumed in order by movePlayer and emptied at the
    /// end of a round or by resetGame.
    /// </summary>
    private Queue<string> SelectedButtonsLeft = new Queue<string>();

    private Queue<string> SelectedButtonsRight = new Queue<string>();

    private int hashAnimBall;

    public GameObject ball;

    public GameObject StatusText, leftScore, rightScore;

    //array of rows with coloumns of gameobject.
    public Row[] rows;

    /// <summary>
    /// lockThread is true from when Update starts movePlayer until the round ends or resetGame
    /// runs, and it blocks button input and SeeFeaturesItem. hasShield and shieldRound track how
    /// many rounds a shield lasts; see movePlayer.
    /// </summary>
    private bool lockThread, hasShield;
    private int shieldRound;

    /// <summary>
    /// Found by tag in Start; the methods below read their playerScript for grid position, move
    /// count and trap state.
    /// </summary>
    private GameObject leftPlayer, rightPlayer;

    /// <summary>
    /// lpMoved and rpMoved are written at the end of movePlayer and set back to false by turnMaker
    /// on every frame.
    /// </summary>
    private bool rpMoved = false,
     lpMoved = false,
     leftTurn = false,
     turnChanged,
     rightTurn = false,
     moveBallTowardsGoal = false;

    /// <summary>
    /// Animator on the ball; ballAnimation sets its active trigger each time the ball is moved.
    /// </summary>
    private Animator ballAnim;

    public bool stopIT;


    /// <summary>
    /// Targets for ballGoalAnimation: a goal by the left player sends the ball toward rightGoal,
    /// one by the right player toward leftGoal.
    /// </summary>
    public Transform leftGoal, rightGoal;

    /// <summary>
    /// Sprites shown while the matching player is trapped, hidden again when that player is reset.
    /// </summary>
    public GameObject trapLeft, trapRight;

    public AudioClip kick, goal, trap;

    /// <summary>
    /// Seconds that SeeFeatures keeps all feature sprites visible.
    /// </summary>
    public float ItemTime;


    // Use this for initialization
    void Start()
    {
        hashAnimBall = Animator.StringToHash("ballLTR");
        ballAnim = ball.GetComponent<Animator>();

        ball.transform.position = rows[ball.GetComponent<ballScript>().lastPosRow].Coloumn[ball.GetComponent<ballScript>().lastPosCol].transform.position;

        // Runs before overlapCheck and ballPos, which read the features array held by this
        // manager.
        featureManager.GetComponent<FeatureManager>().startFeatureManager();


        leftPlayer = GameObject.FindGameObjectWithTag("leftPlayer");
        rightPlayer = GameObject.FindGameObjectWithTag("rightPlayer");

        

        // Moves the ball off a stone or hole it starts on, within the nudge cap, then lights the
        // marker block around its cell.
        overlapCheck();
        ballPos();
        // turnMaker runs for the life of this object and clears lpMoved and rpMoved each frame.
        StartCoroutine(turnMaker());
    }

    // Update is called once per frame
    void Update()
    {
        // Movement starts only once both queues are full; a grenade can leave the right queue one
        // over its moves. lockThread blocks further buttons and the see-features item, and while
        // movePlayer runs it keeps the coroutine from being started a second time, as when traps
        // leave both queues at the reduced move counts.
        if (!lockThread && SelectedButtonsLeft.Count == leftPlayer.GetComponent<playerScript>().numOfMovesAvailable && SelectedButtonsRight.Count >= rightPlayer.GetComponent<playerScript>().numOfMovesAvailable)
        {
            lockThread = true;
            // Started by its name as a string, so renaming movePlayer means updating this call as
            // well.
            StartCoroutine("movePlayer");
        }
    }



    /// <summary>
    /// Nudges the ball off stones, then off holes and stones. Rule: column 0 goes to column 1,
    /// column 7 to column 6; otherwise row 0 goes to row 1, row 4 to row 3, and any other row drops
    /// one index. The counter nudges is shared by both loops, so the second loop continues the first
    /// one's count and stops once it passes 4. A nudge can land on another stone or hole, and after
    /// the cap the ball may still rest on one.
    /// </summary>
    private void overlapCheck(){
        int nudges = 0;
        // checkForStone and checkBallForFeatures both uncover what they find, so nudging also
        // reveals the stones and holes the ball bumps into.
        while (checkForStone(ball.GetComponent<ballScript>().lastPosCol, ball.GetComponent<ballScript>().lastPosRow))
        {
            Debug.Log("there is a stone");
            if (ball.GetComponent<ballScript>().lastPosCol == 0)
                ball.GetComponent<ballScript>().lastPosCol = ball.GetComponent<ballScript>().lastPosCol + 1;
            else if (ball.GetComponent<ballScript>().lastPosCol == 7)
                ball.GetComponent<ballScript>().lastPosCol = ball.GetComponent<ballScript>().lastPosCol - 1;
            else if (ball.GetComponent<ballScript>().lastPosRow == 0)
                ball.GetComponent<ballScript>().lastPosRow = ball.GetComponent<ballScript>().lastPosRow + 1;
            else if (ball.GetComponent<ballScript>().lastPosRow == 4)
                ball.GetComponent<ballScript>().lastPosRow = ball.GetComponent<ballScript>().lastPosRow - 1;
            else
                ball.GetComponent<ballScript>().lastPosRow = ball.GetComponent<ballScript>().lastPosRow - 1;

            nudges++;
            if (nudges > 4)
            {
                Debug.Log(nudges);
                break;
            }

        }

        // checkBallForFeatures is true for a hole or stone and false for a trap or an empty cell,
        // so the ball may come to rest on a trap. Example: a hole at column 3, row 2 moves the
        // ball to row 1; a hole at (3,1) too sends it to row 0, and if (3,0) is also blocked the
        // row 0 rule returns it to row 1.
        while (checkBallForFeatures(ball.GetComponent<ballScript>().lastPosCol, ball.GetComponent<ballScript>().lastPosRow))
        {
            if (ball.GetComponent<ballScript>().lastPosCol == 0)
                ball.GetComponent<ballScript>().lastPosCol = ball.GetComponent<ballScript>().lastPosCol + 1;
            else if (ball.GetComponent<ballScript>().lastPosCol == 7)
                ball.GetComponent<ballScript>().lastPosCol = ball.GetComponent<ballScript>().lastPosCol - 1;
            else if (ball.GetComponent<ballScript>().lastPosRow == 0)
                ball.GetComponent<ballScript>().lastPosRow = ball.GetComponent<ballScript>().lastPosRow + 1;
            else if (ball.GetComponent<ballScript>().lastPosRow == 4)
                ball.GetComponent<ballScript>().lastPosRow = ball.GetComponent<ballScript>().lastPosRow - 1;
            else
                ball.GetComponent<ballScript>().lastPosRow = ball.GetComponent<ballScript>().lastPosRow - 1;

            nudges++;
            if (nudges > 4)
            {
                Debug.Log(nudges);
                break;
            }

        }
    }



    /// <summary>
    /// this function handles the selected buttons pressed in the game.
    /// 1- checks for if the player is in lock thread state or not.
    /// 2- checks for if the player has can move based on previous choices.
    /// 3- enqueues the button pressed from the given string.
    /// 4- calls the showing directions function, passes in the string from the button.
    /// </summary>
    /// <param name="buttonDir">direction.</param>
    public void buttonSelectedLeft(string buttonDir)
    {
        
        if (!lockThread)
        {
            int buttonsToBeDecoratedCount = leftPlayer.GetComponent<playerScript>().numOfMovesAvailable;

            // Full once the count reaches the player's current move count; a trap lowers that
            // count, so a trapped player can queue fewer presses.
            if (SelectedButtonsLeft.Count == buttonsToBeDecoratedCount)
            {
                Debug.Log("maximum moves is " + buttonsToBeDecoratedCount.ToString());
                return;
            }
            // Enqueue comes first because showLeftButtons uses the new Count minus one as both the
            // panel child index and the arrow array index; the first press therefore uses slot 0.
            SelectedButtonsLeft.Enqueue(buttonDir);
            showLeftButtons(buttonDir);
        }
    }

    /// <summary>
    /// this function handles the selected buttons pressed in the game.
    /// 1- checks for if the player is in lock thread state or not.
    /// 2- checks for if the player has can move based on previous choices.
    /// 3- enqueues the button pressed from the given string.
    /// 4- calls the showing directions function, passes in the string from the button.
    /// </summary>
    /// <param name="buttonDir">direction.</param>
    public void buttonSelectedRight(string buttonDir)
    {

        if (!lockThread)
        {
            int buttonsToBeDecoratedCount = rightPlayer.GetComponent<playerScript>().numOfMovesAvailable;

            // Uses >= rather than the left side's ==, since DropGrenadeItem can cut the right
            // player's move count after presses were queued, leaving the count above the limit.
            if (SelectedButtonsRight.Count >= buttonsToBeDecoratedCount)
            {
                Debug.Log("maximum moves is " + buttonsToBeDecoratedCount.ToString());
                return;
            }
            // Same order as the left side: the count after enqueuing picks the display slot.
            SelectedButtonsRight.Enqueue(buttonDir);
            showRightButtons(buttonDir);
        }
    }

    private void showLeftButtons(string buttonDir)
    {

        //gets the location of the next panel in the hirearchy.
        Vector3 slotPosition = selectedButtonsShowPanelLeft.GetComponent<Transform>().GetChild(SelectedButtonsLeft.Count - 1).transform.position;

        GameObject arrow;

        //checks if the given direction is some button
        if (buttonDir.Equals("left"))
        {
            arrow = ArrowSprites[0];
        }
        else if (buttonDir.Equals("up"))
        {
            arrow = ArrowSprites[1];
        }
        else if (buttonDir.Equals("down"))
        {
            arrow = ArrowSprites[2];
        }
        else if (buttonDir.Equals("right"))
        {
            arrow = ArrowSprites[3];
        }
        else
        {
            // Unknown strings show the left arrow; movePlayer matches none of its branches for
            // them, so the player stays put for that step.
            arrow = ArrowSprites[0];
        }
        //makes an instantiated instance of the directions arrow in its rest position.
        buttonsBeingShownLeft[SelectedButtonsLeft.Count - 1] = Instantiate(arrow, slotPosition, Quaternion.identity, selectedButtonsShowPanelLeft.transform);
    }

    private void showRightButtons(string buttonDir)
    {

        //gets the location of the next panel in the hirearchy.
        Vector3 slotPosition = selectedButtonsShowPanelRight.GetComponent<Transform>().GetChild(SelectedButtonsRight.Count - 1).transform.position;

        GameObject arrow;

        //checks if the given direction is some button
        if (buttonDir.Equals("left"))
        {
            arrow = ArrowSprites[0];
        }
        else if (buttonDir.Equals("up"))
        {
            arrow = ArrowSprites[1];
        }
        else if (buttonDir.Equals("down"))
        {
            arrow = ArrowSprites[2];
        }
        else if (buttonDir.Equals("right"))
        {
            arrow = ArrowSprites[3];
        }
        else
        {
            arrow = ArrowSprites[0];
        }
        //makes an instantiated instance of the directions arrow in its rest position.
        buttonsBeingShownRight[SelectedButtonsRight.Count - 1] = Instantiate(arrow, slotPosition, Quaternion.identity, selectedButtonsShowPanelRight.transform);
    }

    /// <summary>
    /// Destroys the arrows on both panels and gives each side a fresh three-slot array; called at
    /// the end of each round and from resetGame, each time together with clearing both queues.
    /// </summary>
    private void clearButtons(){
        foreach (GameObject b in buttonsBeingShownLeft)
        {
            Destroy(b);
        }
        foreach (GameObject b in buttonsBeingShownRight)
        {
            Destroy(b);
        }
        buttonsBeingShownLeft = new GameObject[3];
        buttonsBeingShownRight = new GameObject[3];
    }

    /// <summary>
    /// Child 0 of each player is its turn indicator, shown only on the side whose turn it is;
    /// leftTurn then decides which moved flag movePlayer sets at the end of a round.
    /// </summary>
    private void activeLP()
    {
        //toggles the given player's indicator
        rightPlayer.GetComponent<Transform>().GetChild(0).gameObject.SetActive(false);
        leftPlayer.GetComponent<Transform>().GetChild(0).gameObject.SetActive(true);

        //sets the boolean of player's turn
        leftTurn = true;
        rightTurn = false;
    }
    /// <summary>
    /// Mirror of activeLP for the right player.
    /// </summary>
    private void activeRP()
    {

        //toggles the given player's indicator
        leftPlayer.GetComponent<Transform>().GetChild(0).gameObject.SetActive(false);
        rightPlayer.GetComponent<Transform>().GetChild(0).gameObject.SetActive(true);

        //sets the boolean of player's turn
        rightTurn = true;
        leftTurn = false;
    }

    /// <summary>
    /// Resets both moved flags every frame, so a value movePlayer sets at the end of a round lasts
    /// only until this coroutine's next resume.
    /// </summary>
    IEnumerator turnMaker()
    {
        while (true)
        {
            lpMoved = false; rpMoved = false;
            yield return null;

        }
    }



    /// <summary>
    /// Lights a 2x2 block of cell markers: the ball's cell, the cell one column higher, and the two
    /// cells one row index lower. Indexes off the board are folded back by two, so a ball at row 0,
    /// column 7 lights (0,7), (0,6), (1,7) and (1,6) instead of row -1 or column 8. The markers are
    /// the cells' MeshRenderers, which clearLastBallPos turns off.
    /// </summary>
    void ballPos()
    {
        //private variables for converting script to board coordinates in the ball positions rule.
        int ballRow = ball.GetComponent<ballScript>().lastPosRow;
        int ballCol = ball.GetComponent<ballScript>().lastPosCol;

        //iterating on the 2*2 square from the last position the ball was in.
        for (int z = ballRow; z >= ballRow - 1; z--)
        {
            for (int x = ballCol; x <= ballCol + 1; x++)
            {
                //checks for coordinates cases.
                if (z < 0)
                {
                    if (x < 0)
                    {
                        rows[z + 2].Coloumn[x + 2].gameObject.GetComponent<MeshRenderer>().enabled = true;
                    }
                    else if (x >= 0 && x <= 7)
                    {
                        rows[z + 2].Coloumn[x].gameObject.GetComponent<MeshRenderer>().enabled = true;
                    }
                    else if (x > 7)
                    {
                        rows[z + 2].Coloumn[x - 2].gameObject.GetComponent<MeshRenderer>().enabled = true;
                    }
                }
                else if (z > 4)
                {
                    if (x < 0)
                    {
                        rows[z - 2].Coloumn[x + 2].gameObject.GetComponent<MeshRenderer>().enabled = true;
                    }
                    else if (x >= 0 && x <= 7)
                    {
                        rows[z - 2].Coloumn[x].gameObject.GetComponent<MeshRenderer>().enabled = true;
                    }
                    else if (x > 7)
                    {
                        rows[z - 2].Coloumn[x - 2].gameObject.GetComponent<MeshRenderer>().enabled = true;
                    }
                }
                else if (z >= 0 && z <= 4)
                {
                    if (x < 0)
                    {
                        rows[z].Coloumn[x + 2].gameObject.GetComponent<MeshRenderer>().enabled = true;
                    }
                    else if (x >= 0 && x <= 7)
                    {
                        rows[z].Coloumn[x].gameObject.GetComponent<MeshRenderer>().enabled = true;
                    }
                    else if (x > 7)
                    {
                        rows[z].Coloumn[x - 2].gameObject.GetComponent<MeshRenderer>().enabled = true;
                    }
                }
                else
                {
                    rows[z].Coloumn[x].gameObject.GetComponent<MeshRenderer>().enabled = true;
                }

            }
        }
    }

    /// <summary>
    /// Turns off every cell marker on the board; called before the ball's stored cell changes, so
    /// that ballPos afterward lights only the new block.
    /// </summary>
    void clearLastBallPos()
    {
        for (int i = 0; i < rows.Length; i++)
        {
            for (int j = 0; j < rows[i].Coloumn.Length; j++)
            {
                rows[i].Coloumn[j].GetComponent<MeshRenderer>().enabled = false;
            }
        }
    }

    /// <summary>
    /// Plays one round in three passes, each moving the left then the right player one step,
    /// followed by the ball checks and a 0.7 second pause. A goal ends the coroutine early through
    /// yield break after resetGame has already cleared the queues and arrows and released
    /// lockThread, so the trap bookkeeping and moved flags at the end are skipped for that round.
    /// </summary>
    private IEnumerator movePlayer()
    {
        leftPlayer.GetComponent<AudioSource>().Play();
        turnChanged = false;

        // Shield count per round: after ShieldItem, the next two rounds count 1 and 2 with the
        // shield up, and the third reaches 3 and clears it before any step, so a shield covers two
        // rounds. hasShield is a single flag that checkForOtherFeatures applies to either player.
        if(hasShield){
            shieldRound++;
        }
        if(shieldRound == 3){
            hasShield = false;
            shieldRound = 0;
        }
        for (int i = 1; i <= 3; i++)
        {

            // Skips the left player's third step when it has two moves and trapRound is 2, the
            // state in which its queue holds only two presses; a Dequeue on the then empty queue
            // would throw InvalidOperationException.
            if (i == 3 && leftPlayer.GetComponent<playerScript>().numOfMovesAvailable == 2 && leftPlayer.GetComponent<playerScript>().trapRound == 2){

            }
            else{
                string leftButton = SelectedButtonsLeft.Dequeue();
                // A string matching no branch leaves the player where it is for this step.
                if (leftButton.Equals("left"))
                {
                    if (leftPlayer.GetComponent<playerScript>().lastPosCol != 0)
                    {
                        // Features on the target act before the stone test, so a trap or hole on a
                        // cell still triggers even when a stone there then blocks the step.
                        checkForOtherFeatures(leftPlayer, leftPlayer.GetComponent<playerScript>().lastPosCol - 1, leftPlayer.GetComponent<playerScript>().lastPosRow);
                        // After a hole the stone test and the step below read the teleported
                        // position, so the player ends one column lower than the random cell
                        // unless a stone is there; the random column 1 to 6 keeps that index in
                        // range.
                        if (!checkForStone(leftPlayer.GetComponent<playerScript>().lastPosCol - 1, leftPlayer.GetComponent<playerScript>().lastPosRow))
                        {
                            // The position is copied from the target cell before the stored column
                            // changes, which is why the index subtracts one here.
                            leftPlayer.GetComponent<Transform>().position = rows[leftPlayer.GetComponent<playerScript>().lastPosRow].Coloumn[(leftPlayer.GetComponent<playerScript>().lastPosCol) - 1].gameObject.transform.position;
                            leftPlayer.GetComponent<playerScript>().lastPosCol -= 1;
                        }
                    }
                }
                else if (leftButton.Equals("up"))
                {
                    // Up lowers the row index, and row 0 is the edge this direction cannot pass.
                    if (leftPlayer.GetComponent<playerScript>().lastPosRow != 0)
                    {
                        checkForOtherFeatures(leftPlayer, leftPlayer.GetComponent<playerScript>().lastPosCol, leftPlayer.GetComponent<playerScript>().lastPosRow - 1);
                        if (!checkForStone(leftPlayer.GetComponent<playerScript>().lastPosCol, leftPlayer.GetComponent<playerScript>().lastPosRow - 1))
                        {
                            leftPlayer.GetComponent<Transform>().position = rows[(leftPlayer.GetComponent<playerScript>().lastPosRow) - 1].Coloumn[leftPlayer.GetComponent<playerScript>().lastPosCol].gameObject.transform.position;
                            leftPlayer.GetComponent<playerScript>().lastPosRow -= 1;
                        }
                    }
                }
                else if (leftButton.Equals("down"))
                {
                    if (leftPlayer.GetComponent<playerScript>().lastPosRow != 4)
                    {
                        checkForOtherFeatures(leftPlayer, leftPlayer.GetComponent<playerScript>().lastPosCol, leftPlayer.GetComponent<playerScript>().lastPosRow + 1);
                        if (!checkForStone(leftPlayer.GetComponent<playerScript>().lastPosCol, leftPlayer.GetComponent<playerScript>().lastPosRow + 1))
                        {
                            leftPlayer.GetComponent<Transform>().position = rows[(leftPlayer.GetComponent<playerScript>().lastPosRow) + 1].Coloumn[leftPlayer.GetComponent<playerScript>().lastPosCol].gameObject.transform.position;
                            leftPlayer.GetComponent<playerScript>().lastPosRow += 1;
                        }
                    }
                }
                else if (leftButton.Equals("right"))
                {
                    if (leftPlayer.GetComponent<playerScript>().lastPosCol != 7)
                    {

                        checkForOtherFeatures(leftPlayer, leftPlayer.GetComponent<playerScript>().lastPosCol + 1, leftPlayer.GetComponent<playerScript>().lastPosRow);
                        if (!checkForStone(leftPlayer.GetComponent<playerScript>().lastPosCol + 1, leftPlayer.GetComponent<playerScript>().lastPosRow))
                        {
                            leftPlayer.GetComponent<Transform>().position = rows[leftPlayer.GetComponent<playerScript>().lastPosRow].Coloumn[(leftPlayer.GetComponent<playerScript>().lastPosCol) + 1].gameObject.transform.position;
                            leftPlayer.GetComponent<playerScript>().lastPosCol += 1;
                        }
                    }
                }
                // Cell positions carry the cells' own z, so z is fixed at -1 after each step
                // whatever the player was placed on.
                leftPlayer.transform.position = new Vector3(leftPlayer.transform.position.x, leftPlayer.transform.position.y, -1);
            }
            // Same skip for the right player. DropGrenadeItem sets trapRound to 2 directly, so a
            // grenade thrown after three presses were queued still lets the round start; the third
            // press is skipped and dropped by the Clear at the end.
            if (i == 3 && rightPlayer.GetComponent<playerScript>().numOfMovesAvailable == 2 && rightPlayer.GetComponent<playerScript>().trapRound == 2)
            {

            }
            else{
                Debug.Log(i);
                Debug.Log(rightPlayer.GetComponent<playerScript>().numOfMovesAvailable);
                Debug.Log(rightPlayer.GetComponent<playerScript>().trapRound);
                string rightButton = SelectedButtonsRight.Dequeue();
                if (rightButton.Equals("left"))
                {
                    if (rightPlayer.GetComponent<playerScript>().lastPosCol != 0)
                    {
                        checkForOtherFeatures(rightPlayer, rightPlayer.GetComponent<playerScript>().lastPosCol - 1, rightPlayer.GetComponent<playerScript>().lastPosRow);
                        if (!checkForStone(rightPlayer.GetComponent<playerScript>().lastPosCol - 1, rightPlayer.GetComponent<playerScript>().lastPosRow))
                        {
                            rightPlayer.GetComponent<Transform>().position = rows[rightPlayer.GetComponent<playerScript>().lastPosRow].Coloumn[(rightPlayer.GetComponent<playerScript>().lastPosCol) - 1].gameObject.transform.position;
                            rightPlayer.GetComponent<playerScript>().lastPosCol -= 1;
                        }
                    }
                }
                else if (rightButton.Equals("up"))
                {
                    if (rightPlayer.GetComponent<playerScript>().lastPosRow != 0)
                    {
                        checkForOtherFeatures(rightPlayer, rightPlayer.GetComponent<playerScript>().lastPosCol, rightPlayer.GetComponent<playerScript>().lastPosRow - 1);
                        if (!checkForStone(rightPlayer.GetComponent<playerScript>().lastPosCol, rightPlayer.GetComponent<playerScript>().lastPosRow - 1))
                        {
                            rightPlayer.GetComponent<Transform>().position = rows[(rightPlayer.GetComponent<playerScript>().lastPosRow) - 1].Coloumn[rightPlayer.GetComponent<playerScript>().lastPosCol].gameObject.transform.position;
                            rightPlayer.GetComponent<playerScript>().lastPosRow -= 1;
                        }
                    }
                }
                else if (rightButton.Equals("down"))
                {
                    if (rightPlayer.GetComponent<playerScript>().lastPosRow != 4)
                    {
                        checkForOtherFeatures(rightPlayer, rightPlayer.GetComponent<playerScript>().lastPosCol, rightPlayer.GetComponent<playerScript>().lastPosRow + 1);
                        if (!checkForStone(rightPlayer.GetComponent<playerScript>().lastPosCol, rightPlayer.GetComponent<playerScript>().lastPosRow + 1))
                        {
                            rightPlayer.GetComponent<Transform>().position = rows[(rightPlayer.GetComponent<playerScript>().lastPosRow) + 1].Coloumn[rightPlayer.GetComponent<playerScript>().lastPosCol].gameObject.transform.position;
                            rightPlayer.GetComponent<playerScript>().lastPosRow += 1;
                        }

                    }
                }
                else if (rightButton.Equals("right"))
                {
                    if (rightPlayer.GetComponent<playerScript>().lastPosCol != 7)
                    {
                        checkForOtherFeatures(rightPlayer, rightPlayer.GetComponent<playerScript>().lastPosCol + 1, rightPlayer.GetComponent<playerScript>().lastPosRow);
                        if (!checkForStone(rightPlayer.GetComponent<playerScript>().lastPosCol + 1, rightPlayer.GetComponent<playerScript>().lastPosRow))
                        {
                            rightPlayer.GetComponent<Transform>().position = rows[rightPlayer.GetComponent<playerScript>().lastPosRow].Coloumn[(rightPlayer.GetComponent<playerScript>().lastPosCol) + 1].gameObject.transform.position;
                            rightPlayer.GetComponent<playerScript>().lastPosCol += 1;
                        }
                        
                    }
                }
                rightPlayer.transform.position = new Vector3(rightPlayer.transform.position.x, rightPlayer.transform.position.y, -1);

                // Checked only after the right player's step and only when both players share the
                // ball's cell. Each matching checkBallPos call snaps the ball and plays the kick
                // sound, and && skips the left check when the right player is elsewhere.
                if (checkBallPos(rightPlayer.GetComponent<playerScript>().lastPosRow, rightPlayer.GetComponent<playerScript>().lastPosCol) && checkBallPos(leftPlayer.GetComponent<playerScript>().lastPosRow, leftPlayer.GetComponent<playerScript>().lastPosCol))
                {
                    moveBallVertically();
                }
            }
           
            // Kick checks run left, right, left, right, so a kick that leaves the ball on the
            // other player's cell, or back on the kicker's, is kicked again in the same pass. The
            // leftplayer flag picks the direction, and a true result means a goal, which stops the
            // coroutine.
            if (checkBallPos(leftPlayer.GetComponent<playerScript>().lastPosRow, leftPlayer.GetComponent<playerScript>().lastPosCol) && moveBallTowardGoal(leftPlayer.GetComponent<playerScript>().leftplayer))
            {
                yield break;
            }
            if (checkBallPos(rightPlayer.GetComponent<playerScript>().lastPosRow, rightPlayer.GetComponent<playerScript>().lastPosCol) && moveBallTowardGoal(rightPlayer.GetComponent<playerScript>().leftplayer))
            {
                yield break;
            }
            if (checkBallPos(leftPlayer.GetComponent<playerScript>().lastPosRow, leftPlayer.GetComponent<playerScript>().lastPosCol) && moveBallTowardGoal(leftPlayer.GetComponent<playerScript>().leftplayer))
            {
                yield break;
            }
            if (checkBallPos(rightPlayer.GetComponent<playerScript>().lastPosRow, rightPlayer.GetComponent<playerScript>().lastPosCol) && moveBallTowardGoal(rightPlayer.GetComponent<playerScript>().leftplayer))
            {
                yield break;
            }

            // The kick animation lasts 1 second, so it can still be running when the next pass
            // begins.
            yield return new WaitForSeconds(0.7f);

        }

        // Trap lifetime: a trapped player with trapRound 1 moves to 2 here, and one with trapRound
        // 2 goes through resetPlayer and has its trap sprite hidden. checkForOtherFeatures does
        // not set trapRound itself.
        if (leftPlayer.GetComponent<playerScript>().isTrapped)
        {
            if (leftPlayer.GetComponent<playerScript>().trapRound == 1)
            {
                leftPlayer.GetComponent<playerScript>().trapRound++;
            }
            else if (leftPlayer.GetComponent<playerScript>().trapRound == 2)
            {
                leftPlayer.GetComponent<playerScript>().resetPlayer();
                trapLeft.GetComponent<SpriteRenderer>().enabled = false;
            }
        }
        if (rightPlayer.GetComponent<playerScript>().isTrapped)
        {
            if (rightPlayer.GetComponent<playerScript>().trapRound == 1)
            {
                rightPlayer.GetComponent<playerScript>().trapRound++;
            }
            else if (rightPlayer.GetComponent<playerScript>().trapRound == 2)
            {
                rightPlayer.GetComponent<playerScript>().resetPlayer();
                trapRight.GetComponent<SpriteRenderer>().enabled = false;
            }
        }

        // Round cleanup: unlocks input, removes the shown arrows and empties both queues, so
        // Update waits for a fresh set of presses.
        turnChanged = true;
        lockThread = false;
        clearButtons();
        SelectedButtonsLeft.Clear();
        SelectedButtonsRight.Clear();
        // Marks which side just moved according to leftTurn; turnMaker resets both flags on its
        // next frame.
        if (leftTurn)
        {
            lpMoved = true;
            rpMoved = false;
        }
        else
        {
            lpMoved = false;
            rpMoved = true;
        }
    }

    /// <summary>
    /// Takes (column, row). Returns true for the first stone at that cell in the features array and
    /// uncovers it, so every caller that probes a cell also reveals a stone there; other feature
    /// types are ignored.
    /// </summary>
    bool checkForStone(int x, int y)
    {
        GameObject[] features = featureManager.GetComponent<FeatureManager>().features;
        foreach (GameObject f in features)
        {
            if (!f.GetComponent<FeatureItem>().type.Equals("stone"))
                continue;
            if (y == f.GetComponent<FeatureItem>().lastPosRow && x == f.GetComponent<FeatureItem>().lastPosCol)
            {
                f.GetComponent<FeatureItem>().uncover();
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// Applies every non-stone feature at (x = column, y = row) to the given player and uncovers
    /// each; the loop does not stop at a match, so several features on one cell all act.
    /// </summary>
    void checkForOtherFeatures(GameObject player, int x, int y)
    {
        GameObject[] features = featureManager.GetComponent<FeatureManager>().features;
        foreach (GameObject f in features)
        {
            if (f.GetComponent<FeatureItem>().type.Equals("stone"))
                continue;
            if (y == f.GetComponent<FeatureItem>().lastPosRow && x == f.GetComponent<FeatureItem>().lastPosCol)
            {
                f.GetComponent<FeatureItem>().uncover();
                // With hasShield set, a trap is uncovered but does nothing. Without it, a player
                // already at two moves is not trapped again; otherwise one move is taken away, for
                // example three become two, and isTrapped and that side's trap sprite are set.
                if (f.GetComponent<FeatureItem>().type.Equals("trap") && !hasShield)
                {
                    if (player.GetComponent<playerScript>().numOfMovesAvailable != 2)
                    {
                        GetComponent<AudioSource>().PlayOneShot(trap);
                        player.GetComponent<playerScript>().numOfMovesAvailable -= 1;
                        player.GetComponent<playerScript>().isTrapped = true;
                        if (player.GetComponent<playerScript>().leftplayer)
                        {
                            trapLeft.GetComponent<SpriteRenderer>().enabled = true;
                        }
                        else
                        {
                            trapRight.GetComponent<SpriteRenderer>().enabled = true;
                        }
                    }
                }
                else if (f.GetComponent<FeatureItem>().type.Equals("hole"))
                {
                    // Integer Random.Range excludes its upper bound, so a hole sends the player to
                    // rows 1 to 3 and columns 1 to 6, never an edge, redrawing while the drawn
                    // cell holds a stone. The drawn cell is tested only for stones.
                    int posR = Random.Range(1, 4);
                    int posC = Random.Range(1, 7);
                    while(checkForStone(posC, posR)){
                        posR = Random.Range(1, 4);
                        posC = Random.Range(1, 7);
                    }
                    player.GetComponent<Transform>().position = rows[posR].Coloumn[posC].transform.position;
                    player.GetComponent<playerScript>().lastPosCol = posC;
                    player.GetComponent<playerScript>().lastPosRow = posR;
                }

            }
        }
    }

    /// <summary>
    /// Takes (column, row) and looks at every feature type. It answers on the first trap, hole or
    /// stone at the cell in array order, false for a trap and true for a hole or stone; other types
    /// are passed over but still uncovered, and false also means nothing blocking was found.
    /// </summary>
    bool checkBallForFeatures(int x, int y)
    {
        GameObject[] features = featureManager.GetComponent<FeatureManager>().features;
        foreach (GameObject f in features)
        {
            if (y == f.GetComponent<FeatureItem>().lastPosRow && x == f.GetComponent<FeatureItem>().lastPosCol)
            {
                f.GetComponent<FeatureItem>().uncover();
                if (f.GetComponent<FeatureItem>().type.Equals("trap"))
                {
                    return false;
                }
                else if (f.GetComponent<FeatureItem>().type.Equals("hole"))
                {
                    Debug.Log("there is a hole");
                    return true;
                }
                else if (f.GetComponent<FeatureItem>().type.Equals("stone"))
                {
                    Debug.Log("there is a stone");
                    return true;
                }
            }
        }
        return false;
    }
    

    /// <summary>
    /// Takes (row, column), the reverse of the feature checks. On a match it also uncovers the
    /// ball, snaps its sprite to the cell and plays the kick sound, so every matching call site
    /// produces a kick sound.
    /// </summary>
    bool checkBallPos(int pRow, int pCol)
    {
        //checks for ball pos met by players
        int ballRow = ball.GetComponent<ballScript>().lastPosRow;
        int ballCol = ball.GetComponent<ballScript>().lastPosCol;
        if (ballRow == pRow && ballCol == pCol)
        {
            ball.GetComponent<ballScript>().uncover();
            ball.gameObject.transform.position = rows[ballRow].Coloumn[ballCol].gameObject.transform.position;
            GetComponent<AudioSource>().PlayOneShot(kick);


            return true;
        }
        return false;
    }


    /// <summary>
    /// Starts a new point after a goal: a new ball cell from determineFirstPos, nudged off stones
    /// and holes and marked by ballPos; players set back to row 2 at columns 0 and 7 with their
    /// playerScript reset; trap sprites hidden; input unlocked. moveBallTowardGoal clears the
    /// markers before it calls here, so ballPos lights only the new block.
    /// </summary>
    void resetGame()
    {
        ball.GetComponent<ballScript>().determineFirstPos();
        overlapCheck();
        ballPos();
        // The slide coroutines read lastPosRow and lastPosCol every frame, so the cells set on the
        // next lines become their target on later frames.
        StartCoroutine(playerResetAnimation(leftPlayer.transform.position, true));
        StartCoroutine(playerResetAnimation(rightPlayer.transform.position, false));
        leftPlayer.GetComponent<playerScript>().lastPosCol = 0;
        rightPlayer.GetComponent<playerScript>().lastPosCol = 7;
        leftPlayer.GetComponent<playerScript>().lastPosRow = 2;
        rightPlayer.GetComponent<playerScript>().lastPosRow = 2;
        leftPlayer.GetComponent<playerScript>().resetPlayer();
        rightPlayer.GetComponent<playerScript>().resetPlayer();
        trapLeft.GetComponent<SpriteRenderer>().enabled = false;
        trapRight.GetComponent<SpriteRenderer>().enabled = false;
        SelectedButtonsLeft.Clear();
        SelectedButtonsRight.Clear();
        clearButtons();
        lockThread = false;
    }


    /// <summary>
    /// The parameter hides the leftPlayer field, hence this.leftPlayer for the object. True kicks
    /// toward column 7 and scores when the ball already sits in column 6 or 7; false kicks toward
    /// column 0 and scores from column 0 or 1. A kick that does not score moves the ball two
    /// columns, and the goal test keeps it within 0 to 7. Example: a ball at column 4 kicked by the
    /// left player goes to 6, and the next kick there scores.
    /// </summary>
    bool moveBallTowardGoal(bool leftPlayer)
    {
        // Markers go off before the goal test, so on the goal path they stay off until resetGame
        // relights them.
        clearLastBallPos();
        //Checks for if the ball should be moved to the goal of the left player , given that it is true.
        if (leftPlayer)
        {
            //checks for first if the ball has hit the goal
            if (ball.GetComponent<ballScript>().lastPosCol == 7 || ball.GetComponent<ballScript>().lastPosCol == 6)
            {
                // The goal animation starts from the scoring player's position, and resetGame runs
                // in the same call, setting the next ball cell while the sprite is still moving
                // toward the goal.
                StartCoroutine(ballGoalAnimation(this.leftPlayer.transform.position, true));
                this.leftPlayer.GetComponent<playerScript>().playerGoals++;
                leftScore.GetComponent<Text>().text = this.leftPlayer.GetComponent<playerScript>().playerGoals.ToString();
                resetGame();
                GetComponent<AudioSource>().PlayOneShot(goal);


                return true;
            }
            // Started before the column changes; the coroutine reads the cell after its 1 second
            // wait, so the sprite lands on the final cell after the row drift and the nudges
            // below.
            StartCoroutine(ballAnimation());
            ball.GetComponent<ballScript>().lastPosCol = ball.GetComponent<ballScript>().lastPosCol + 2;
        }
        else
        {
            //checks for first if the ball has hit the goal
            if (ball.GetComponent<ballScript>().lastPosCol == 0 || ball.GetComponent<ballScript>().lastPosCol == 1)
            {
                StartCoroutine(ballGoalAnimation(rightPlayer.transform.position, false));
                rightPlayer.GetComponent<playerScript>().playerGoals++;
                rightScore.GetComponent<Text>().text = rightPlayer.GetComponent<playerScript>().playerGoals.ToString();
                GetComponent<AudioSource>().PlayOneShot(goal);
                resetGame();

                return true;
            }
            StartCoroutine(ballAnimation());
            ball.GetComponent<ballScript>().lastPosCol = ball.GetComponent<ballScript>().lastPosCol - 2;
        }

        // Rows 1 to 3 drift by -1, 0 or +1 at random, since the upper bound 2 is excluded; edge
        // rows 0 and 4 keep their row. Example: row 3 can become 2, 3 or 4.
        if (ball.GetComponent<ballScript>().lastPosRow >= 1 && ball.GetComponent<ballScript>().lastPosRow <= 3)
        {
            int rowShift = Random.Range(-1, 2);
            ball.GetComponent<ballScript>().lastPosRow = ball.GetComponent<ballScript>().lastPosRow + rowShift;
        }

        // Same nudge rule as overlapCheck, with a fresh counter for each kick.
        int nudges = 0;
        while (checkForStone(ball.GetComponent<ballScript>().lastPosCol, ball.GetComponent<ballScript>().lastPosRow))
        {
            Debug.Log("there is a stone");
            if (ball.GetComponent<ballScript>().lastPosCol == 0)
                ball.GetComponent<ballScript>().lastPosCol = ball.GetComponent<ballScript>().lastPosCol + 1;
            else if (ball.GetComponent<ballScript>().lastPosCol == 7)
                ball.GetComponent<ballScript>().lastPosCol = ball.GetComponent<ballScript>().lastPosCol - 1;
            else if (ball.GetComponent<ballScript>().lastPosRow == 0)
                ball.GetComponent<ballScript>().lastPosRow = ball.GetComponent<ballScript>().lastPosRow + 1;
            else if (ball.GetComponent<ballScript>().lastPosRow == 4)
                ball.GetComponent<ballScript>().lastPosRow = ball.GetComponent<ballScript>().lastPosRow - 1;
            else
                ball.GetComponent<ballScript>().lastPosRow = ball.GetComponent<ballScript>().lastPosRow - 1;

            nudges++;
            if (nudges > 4)
            {
                Debug.Log(nudges);
                break;
            }

        }

        // In this loop an interior row moves +1, while the stone loop above moves it -1. nudges
        // continues the count from the stone loop.
        while (checkBallForFeatures(ball.GetComponent<ballScript>().lastPosCol, ball.GetComponent<ballScript>().lastPosRow))
        {
            Debug.Log("there is a hole");
            if (ball.GetComponent<ballScript>().lastPosCol == 0)
                ball.GetComponent<ballScript>().lastPosCol = ball.GetComponent<ballScript>().lastPosCol + 1;
            else if (ball.GetComponent<ballScript>().lastPosCol == 7)
                ball.GetComponent<ballScript>().lastPosCol = ball.GetComponent<ballScript>().lastPosCol - 1;
            else if (ball.GetComponent<ballScript>().lastPosRow == 0)
                ball.GetComponent<ballScript>().lastPosRow = ball.GetComponent<ballScript>().lastPosRow + 1;
            else if (ball.GetComponent<ballScript>().lastPosRow == 4)
                ball.GetComponent<ballScript>().lastPosRow = ball.GetComponent<ballScript>().lastPosRow - 1;
            else
                ball.GetComponent<ballScript>().lastPosRow = ball.GetComponent<ballScript>().lastPosRow + 1;

            nudges++;
            if (nudges > 4)
            {
                Debug.Log(nudges);
                break;
            }

        }

        // Relights the marker block at the ball's final cell; false tells movePlayer that no goal
        // was scored.
        ballPos();
        return false;

    }


    /// <summary>
    /// Pushes the ball along its column when both players reach it. Tracing the two ifs: row 0
    /// always ends at 1, row 1 ends at 1 or 2, and rows 2, 3 and 4 each drop one, to 1, 2 and 3.
    /// The column changes only through the nudges.
    /// </summary>
    void moveBallVertically()
    {
        clearLastBallPos();
        if (ball.GetComponent<ballScript>().lastPosRow < 2)
        {
            ball.GetComponent<ballScript>().lastPosRow = ball.GetComponent<ballScript>().lastPosRow + Random.Range(1, 3);
        }
        // Evaluated after the first if, so a row raised to 2 or 3 there is lowered again by one.
        if (ball.GetComponent<ballScript>().lastPosRow >= 2)
        {
            ball.GetComponent<ballScript>().lastPosRow -= 1;
        }

        StartCoroutine(ballAnimation());
        int nudges = 0;
        while (checkForStone(ball.GetComponent<ballScript>().lastPosCol, ball.GetComponent<ballScript>().lastPosRow))
        {
            Debug.Log("there is a stone");
            if (ball.GetComponent<ballScript>().lastPosCol == 0)
                ball.GetComponent<ballScript>().lastPosCol = ball.GetComponent<ballScript>().lastPosCol + 1;
            else if (ball.GetComponent<ballScript>().lastPosCol == 7)
                ball.GetComponent<ballScript>().lastPosCol = ball.GetComponent<ballScript>().lastPosCol - 1;
            else if (ball.GetComponent<ballScript>().lastPosRow == 0)
                ball.GetComponent<ballScript>().lastPosRow = ball.GetComponent<ballScript>().lastPosRow + 1;
            else if (ball.GetComponent<ballScript>().lastPosRow == 4)
                ball.GetComponent<ballScript>().lastPosRow = ball.GetComponent<ballScript>().lastPosRow - 1;
            else
                ball.GetComponent<ballScript>().lastPosRow = ball.GetComponent<ballScript>().lastPosRow - 1;

            nudges++;
            if (nudges > 4)
            {
                Debug.Log(nudges);
                break;
            }

        }

        // In this loop an interior row moves +1, while the stone loop above moves it -1. nudges
        // continues the count from the stone loop.
        while (checkBallForFeatures(ball.GetComponent<ballScript>().lastPosCol, ball.GetComponent<ballScript>().lastPosRow))
        {
            Debug.Log("there is a hole");
            if (ball.GetComponent<ballScript>().lastPosCol == 0)
                ball.GetComponent<ballScript>().lastPosCol = ball.GetComponent<ballScript>().lastPosCol + 1;
            else if (ball.GetComponent<ballScript>().lastPosCol == 7)
                ball.GetComponent<ballScript>().lastPosCol = ball.GetComponent<ballScript>().lastPosCol - 1;
            else if (ball.GetComponent<ballScript>().lastPosRow == 0)
                ball.GetComponent<ballScript>().lastPosRow = ball.GetComponent<ballScript>().lastPosRow + 1;
            else if (ball.GetComponent<ballScript>().lastPosRow == 4)
                ball.GetComponent<ballScript>().lastPosRow = ball.GetComponent<ballScript>().lastPosRow - 1;
            else
                ball.GetComponent<ballScript>().lastPosRow = ball.GetComponent<ballScript>().lastPosRow + 1;

            nudges++;
            if (nudges > 4)
            {
                Debug.Log(nudges);
                break;
            }

        }

        ballPos();
    }

    /// <summary>
    /// Fires the active trigger with the sprite shown, then after 1 second snaps the ball to
    /// whatever cell its ballScript holds at that moment and hides the sprite.
    /// </summary>
    IEnumerator ballAnimation(){
        ballAnim.SetTrigger("active");
        ball.GetComponent<SpriteRenderer>().enabled = true;

        yield return new WaitForSeconds(1f);
        ball.transform.position = rows[ball.GetComponent<ballScript>().lastPosRow].Coloumn[ball.GetComponent<ballScript>().lastPosCol].transform.position;
        ball.GetComponent<SpriteRenderer>().enabled = false;

        yield return null;
    }

    /// <summary>
    /// Eases the ball from its position toward the goal for about 3 seconds. Each frame covers
    /// 2*deltaTime of the remaining distance, about 3.3 percent at 60 frames a second, and the
    /// sprite is hidden afterward. A true left means the left player scored, so the target is
    /// rightGoal.
    /// </summary>
    IEnumerator ballGoalAnimation(Vector3 start, bool left)
    {
        float t = 0;
        ball.GetComponent<SpriteRenderer>().enabled = true;

        while (t < 3)
        {
            if (left)
            {
                ball.transform.position = Vector3.Lerp(start, rightGoal.transform.position, 2*Time.deltaTime);
            }
            else
            {
                ball.transform.position = Vector3.Lerp(start, leftGoal.transform.position, 2 * Time.deltaTime);
            }
            start = ball.transform.position;
            t += Time.deltaTime;
            yield return null;
        }
        ball.GetComponent<SpriteRenderer>().enabled = false;
        yield return null;
    }

    /// <summary>
    /// Same easing at 1*deltaTime toward the player's cell. resetGame sets lastPosRow and
    /// lastPosCol to row 2, column 0 or 7 at once, so the sprite slides there, and a step taken
    /// while it is still sliding moves the target with it.
    /// </summary>
    IEnumerator playerResetAnimation(Vector3 start, bool left)
    {
        float t = 0;
        while (t < 3)
        {
            if (left)
            {
                leftPlayer.transform.position = Vector3.Lerp(start, rows[leftPlayer.GetComponent<playerScript>().lastPosRow].Coloumn[leftPlayer.GetComponent<playerScript>().lastPosCol].gameObject.transform.position, 1*Time.deltaTime);
                start = leftPlayer.transform.position;
            }
            else if (!left)
            {
                rightPlayer.transform.position = Vector3.Lerp(start, rows[rightPlayer.GetComponent<playerScript>().lastPosRow].Coloumn[rightPlayer.GetComponent<playerScript>().lastPosCol].gameObject.transform.position, 1*Time.deltaTime);
                start = rightPlayer.transform.position;
            }

            t += Time.deltaTime;
            yield return null;
        }
        yield return null;
    }



    // Feature Implementation.
    public void SeeFeaturesItem(){
        if(!lockThread){
            StartCoroutine(SeeFeatures());
        }
    }

    /// <summary>
    /// Acts on the right player only and does not check lockThread. Like a trap it takes one move
    /// away unless the count is already two, but it sets trapRound to 2 directly, so in the next
    /// round that completes the right player skips its third step and is reset at the end.
    /// </summary>
    public void DropGrenadeItem()
    {
        if (rightPlayer.GetComponent<playerScript>().numOfMovesAvailable != 2)
        {
            GetComponent<AudioSource>().PlayOneShot(trap);
            rightPlayer.GetComponent<playerScript>().numOfMovesAvailable -= 1;
            rightPlayer.GetComponent<playerScript>().isTrapped = true;
            rightPlayer.GetComponent<playerScript>().trapRound = 2;

            trapRight.GetComponent<SpriteRenderer>().enabled = true;
        }
    }

    /// <summary>
    /// Sets the shared shield flag without resetting shieldRound, so a shield taken while one is
    /// active keeps the existing count.
    /// </summary>
    public void ShieldItem(){
        hasShield = true;
    }

    /// <summary>
    /// Shows every feature sprite for ItemTime seconds, then hides every one of them again.
    /// </summary>
    IEnumerator SeeFeatures(){
        GameObject[] features = featureManager.GetComponent<FeatureManager>().features;
        foreach (GameObject f in features)
        {
            f.GetComponent<SpriteRenderer>().enabled = true;
        }

        yield return new WaitForSeconds(ItemTime);

        foreach (GameObject f in features)
        {
            f.GetComponent<SpriteRenderer>().enabled = false;
        }
        yield return null;
    }

    /// <summary>
    /// Serializable so the Inspector can fill each row's Coloumn array; the movement code indexes
    /// columns up to 7, so each row needs at least eight cells.
    /// </summary>
    [System.Serializable]
    public class Row
    {
        public GameObject[] Coloumn = new GameObject[6];
    }
}
