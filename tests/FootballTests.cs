/*
 * Checks the football board game. StartMatch loads the scene and keeps its worldController. Each
 * side queues arrows by Send, and the moves then play one step per side at a time; the tests read
 * each playerScript's lastPosRow and lastPosCol. Place overrides the start layout so a test
 * decides where the features and the ball lie.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FootballTests : Game
{
    worldController world;

    void StartMatch()
    {
        Engine.Load("football");
        Engine.Step();
        world = Obj("world").GetComponent<worldController>();
    }

    static FeatureItem Feature(int i) => Obj(Scenes.FeatureTypes[i] + i).GetComponent<FeatureItem>();
    static playerScript Player(string tag) => Obj(tag).GetComponent<playerScript>();
    static ballScript Ball => Obj("ball").GetComponent<ballScript>();

    /// <summary>Puts every feature out of the way on row 4, then the named ones where a test wants them.</summary>
    static void Place(params (int feature, int row, int col)[] places)
    {
        // Column 2 + i keeps the row-4 features off each other's cells, and the ball is reset to
        // (0, 4) on every call, after the named features.
        for (int i = 0; i < Scenes.FeatureTypes.Length; i++)
        {
            Feature(i).lastPosRow = 4;
            Feature(i).lastPosCol = 2 + i;
        }
        foreach (var (f, row, col) in places)
        {
            Feature(f).lastPosRow = row;
            Feature(f).lastPosCol = col;
        }
        Ball.lastPosRow = 0;
        Ball.lastPosCol = 4;
    }

    static void Moves(string side, params string[] directions)
    {
        foreach (var d in directions) Send("world", "buttonSelected" + side, d);
    }

    [Fact]
    public void StartHidesTheFeaturesOnTheirOwnCellsAndLightsTheBallsHint()
    {
        StartMatch();
        // The six features must be on distinct cells and avoid (2, 0) and (2, 7), where players go
        // back after a goal.
        var cells = Enumerable.Range(0, 6).Select(i => (Feature(i).lastPosRow, Feature(i).lastPosCol)).ToList();
        Assert.Equal(6, cells.Distinct().Count());
        Assert.DoesNotContain((2, 0), cells);
        Assert.DoesNotContain((2, 7), cells);
        for (int i = 0; i < 6; i++)
        {
            Assert.Equal(Obj("cell" + Feature(i).lastPosRow + Feature(i).lastPosCol).transform.position, Feature(i).transform.position);
            // A feature's sprite is visible exactly when it sits on the ball's cell or on the cell
            // one row above.
            Assert.Equal(cells[i] == (Ball.lastPosRow, Ball.lastPosCol) || cells[i] == (Ball.lastPosRow - 1, Ball.lastPosCol), Obj(Scenes.FeatureTypes[i] + i).GetComponent<SpriteRenderer>().enabled);
        }
        var lit = Engine.Objects().Where(g => g.name.StartsWith("cell") && g.GetComponent<MeshRenderer>().enabled).Select(g => g.name).ToList();
        Assert.Equal(4, lit.Count);
        Assert.Contains("cell" + Ball.lastPosRow + Ball.lastPosCol, lit);
        Assert.DoesNotContain(cells.Select((c, i) => (c, i)), x => x.c == (Ball.lastPosRow, Ball.lastPosCol) && Scenes.FeatureTypes[x.i] != "trap");
    }

    [Fact]
    public void QueuedArrowsShowAndBothPlayersMoveStepByStepBlockedByStonesAndEdges()
    {
        StartMatch();
        // Feature 0 (stone0) at (2, 2) blocks the left player's second step right.
        Place((0, 2, 2));
        // Only three of the four arrows are queued; the minus 3 accounts for showLeft's own three
        // children.
        Moves("Left", "right", "right", "down", "up");
        Assert.Equal(3, Obj("showLeft").transform.childCount - 3);
        // Steps play one every 0.7 s from the Step after the right side's third arrow. Left goes
        // right to (2, 1), is stopped by the stone, then goes down to row 3. Right is blocked at
        // column 7, then goes up to row 1 and then row 0.
        Moves("Right", "right", "up");
        Engine.Step();
        Assert.Equal(7, Player("rightPlayer").lastPosCol);
        Moves("Right", "up");
        Engine.Step();
        Assert.Equal((2, 1), (Player("leftPlayer").lastPosRow, Player("leftPlayer").lastPosCol));
        Assert.Equal(1, X("leftPlayer"), 2);
        Assert.Equal(7, Player("rightPlayer").lastPosCol);
        Wait(0.7f);
        Assert.Equal((2, 1), (Player("leftPlayer").lastPosRow, Player("leftPlayer").lastPosCol));
        Assert.True(Obj("stone0").GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(1, Player("rightPlayer").lastPosRow);
        Wait(0.7f);
        Assert.Equal(3, Player("leftPlayer").lastPosRow);
        Assert.Equal(0, Player("rightPlayer").lastPosRow);
        Wait(0.7f);
        Assert.Equal(0, Obj("showLeft").transform.childCount - 3);
    }

    [Fact]
    public void ATrapCostsAMoveNextTurnAndAHoleThrowsThePlayerInside()
    {
        StartMatch();
        // Feature 2 is the left player's first step and feature 4 the right player's. Left loses a
        // move and shows trapLeft, while right lands within rows 1–3 and columns 1–6.
        Place((2, 2, 1), (4, 2, 6));
        Moves("Left", "right", "down", "up");
        Moves("Right", "left", "down", "up");
        Wait(0.1f);
        Assert.Equal(2, Player("leftPlayer").numOfMovesAvailable);
        Assert.True(Obj("trapLeft").GetComponent<SpriteRenderer>().enabled);
        var right = Player("rightPlayer");
        Assert.InRange(right.lastPosRow, 1, 3);
        Assert.InRange(right.lastPosCol, 1, 6);
        Wait(2.2f);
        Assert.Equal(2, Player("leftPlayer").trapRound);
        // With 2 moves, the left side queues only two arrows. After that turn it has 3 moves again
        // and the trap sprite is gone.
        Place();
        Moves("Left", "down", "up");
        Moves("Right", "down", "up", "down");
        Wait(2.2f);
        Assert.Equal(3, Player("leftPlayer").numOfMovesAvailable);
        Assert.False(Player("leftPlayer").isTrapped);
        Assert.False(Obj("trapLeft").GetComponent<SpriteRenderer>().enabled);

        // With the shield active, the left player steps up onto feature 2 at (1, 1) and keeps all
        // 3 moves.
        Place((2, 1, 1));
        Send("world", "ShieldItem");
        Moves("Left", "up", "up", "down");
        Moves("Right", "down", "up", "down");
        Wait(2.2f);
        Assert.Equal(3, Player("leftPlayer").numOfMovesAvailable);
    }

    [Fact]
    public void BothPlayersTrappedOnTheFirstStepTakeTheirOtherStepsOnce()
    {
        StartMatch();
        // Both players step onto a feature first. They end the turn on (2, 1) and (2, 6) with
        // trapRound 2, their remaining two steps each played once.
        Place((2, 2, 1), (3, 2, 6));
        Moves("Left", "right", "down", "up");
        Moves("Right", "left", "down", "up");
        Wait(2.2f);
        Assert.Equal((2, 1), (Player("leftPlayer").lastPosRow, Player("leftPlayer").lastPosCol));
        Assert.Equal((2, 6), (Player("rightPlayer").lastPosRow, Player("rightPlayer").lastPosCol));
        Assert.Equal(2, Player("leftPlayer").trapRound);
        Assert.Equal(2, Player("rightPlayer").trapRound);
    }

    [Fact]
    public void ASecondShieldAlsoEndsAtTheStartOfItsThirdTurn()
    {
        StartMatch();
        // Each round puts feature 2 at (3, 0) before its third turn and expects the left player to
        // end trapped, so neither shield lasts into its third turn.
        for (int shield = 0; shield < 2; shield++)
        {
            Send("world", "ShieldItem");
            Place();
            for (int turn = 0; turn < 3; turn++)
            {
                if (turn == 2) Place((2, 3, 0));
                Moves("Left", "down", "up", "down");
                Moves("Right", "up", "down", "up");
                Wait(2.2f);
            }
            Assert.True(Player("leftPlayer").isTrapped);
        }
    }

    [Fact]
    public void AKickMovesTheBallTwoColumnsAndAKickFromTheLastTwoColumnsScores()
    {
        StartMatch();
        Place();
        // With the ball at (0, 1), the left player's up, up, right kicks it two columns, from 1 to
        // 3.
        Ball.lastPosRow = 0;
        Ball.lastPosCol = 1;
        Moves("Left", "up", "up", "right");
        Moves("Right", "down", "up", "down");
        Wait(2.2f);
        Assert.Equal(3, Ball.lastPosCol);

        // A kick from column 6, one of the last two columns, scores at once. Both players go back
        // to (2, 0) and (2, 7), and within 3 s the left sprite is near x 0.
        Place();
        Ball.lastPosRow = 2;
        Ball.lastPosCol = 6;
        Player("leftPlayer").lastPosRow = 2;
        Player("leftPlayer").lastPosCol = 5;
        Moves("Left", "right", "down", "up");
        Moves("Right", "down", "up", "down");
        Wait(0.1f);
        Assert.Equal("1", Text("leftScore"));
        Assert.Equal((2, 0), (Player("leftPlayer").lastPosRow, Player("leftPlayer").lastPosCol));
        Assert.Equal((2, 7), (Player("rightPlayer").lastPosRow, Player("rightPlayer").lastPosCol));
        Wait(3);
        Assert.InRange(X("leftPlayer"), 0, 0.5f);
    }

    [Fact]
    public void SeeingFeaturesShowsThemForItemTimeAndAGrenadeTrapsTheRightPlayer()
    {
        StartMatch();
        // The features stay visible for about 3 s and are hidden again by 3.1 s.
        Send("world", "SeeFeaturesItem");
        Assert.All(Enumerable.Range(0, 6), i => Assert.True(Obj(Scenes.FeatureTypes[i] + i).GetComponent<SpriteRenderer>().enabled));
        Wait(3.1f);
        Assert.All(Enumerable.Range(0, 6), i => Assert.False(Obj(Scenes.FeatureTypes[i] + i).GetComponent<SpriteRenderer>().enabled));
        Send("world", "DropGrenadeItem");
        Assert.Equal(2, Player("rightPlayer").numOfMovesAvailable);
        Assert.Equal(2, Player("rightPlayer").trapRound);
        Assert.True(Obj("trapRight").GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void AGrenadeAfterTheRightPlayerChoseDropsTheirThirdStepAndTheTurnRuns()
    {
        StartMatch();
        Place();
        // The grenade arrives after three arrows are already queued, yet the turn still runs.
        // Right ends at row 0 from row 2, left at row 3, and showRight empties.
        Moves("Right", "up", "up", "up");
        Send("world", "DropGrenadeItem");
        Moves("Right", "up");
        Moves("Left", "down", "up", "down");
        Wait(2.2f);
        Assert.Equal(3, Player("leftPlayer").lastPosRow);
        Assert.Equal(0, Player("rightPlayer").lastPosRow);
        Assert.Equal(0, Obj("showRight").transform.childCount - 3);
    }
}
