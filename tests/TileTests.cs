/*
 * Tests the "mini6" tile board. Block finds a block component by row and type among all scene
 * objects; the tests use type 0 as plain, 1 as soosi and 2 as reward. StartRound waits 3.1 s for
 * the preview to end and the static onlineGameStarted to be set. Engine.Tap simulates the player's
 * taps, and OpponentPicks moves player2.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TileTests : Game
{
    /// <summary>
    /// `b &amp;&amp;` uses Unity's bool conversion to skip objects with no block; First throws if
    /// nothing matches.
    /// </summary>
    static block Block(int row, int type) =>
        Engine.Objects().Select(g => g.GetComponent<block>()).First(b => b && b.row == row && b.type == type);

    void StartRound()
    {
        Engine.Load("mini6");
        Wait(3.1f);
        Assert.True(mini6.onlineGameStarted);
    }

    [Fact]
    public void TheBoardShowsItsSoosisAndRewardsForThreeSecondsAndTapsWaitForTheRound()
    {
        Engine.Load("mini6");
        Wait(0.1f);
        // During the preview there are four soosi clones and four reward clones.
        Assert.Equal(4, Engine.Objects().Count(g => g.name == "soosi(Clone)"));
        Assert.Equal(4, Engine.Objects().Count(g => g.name == "reward(Clone)"));
        Assert.Equal("bl0", Block(5, 0).name);
        // A tap during the preview is ignored, so player1 stays at x -1.
        Engine.Tap(Block(1, 0).gameObject);
        Wait(1);
        Assert.Equal(-1, X("player1"), 2);
        Wait(2.1f);
        // After about 3 s every clone is removed.
        Assert.Equal(0, Engine.Objects().Count(g => g.name.EndsWith("(Clone)")));
        Assert.True(mini6.onlineGameStarted);
    }

    [Fact]
    public void APlainBlockOfTheNextRowIsTakenAndOthersAreNot()
    {
        StartRound();
        // A block two rows ahead is ignored; only the next row can be taken.
        Engine.Tap(Block(2, 0).gameObject);
        Wait(1);
        Assert.Equal(-1, X("player1"), 2);
        var target = Block(1, 0);
        Engine.Tap(target.gameObject);
        // A second tap in the same row is ignored; the player ends on the first target and
        // selected is false.
        Engine.Tap(Block(1, 2).gameObject);
        Wait(1);
        Assert.Equal(target.transform.position, Obj("player1").transform.position);
        Assert.False(Obj("manager").GetComponent<mini6>().selected);
    }

    [Fact]
    public void ASoosiSendsThePlayerBackAndARewardCountsOnce()
    {
        StartRound();
        var reward = Block(1, 2);
        Engine.Tap(reward.gameObject);
        Wait(0.6f);
        Assert.Equal("1", Text("reward1"));
        Wait(0.5f);
        // The reward block turns into type 0, so it counts only once.
        Assert.Equal(0, reward.type);
        var soosi = Block(2, 1);
        Engine.Tap(soosi.gameObject);
        Wait(0.6f);
        // The soosi is destroyed (Unity's null check), one soosi remains, and the player goes back
        // to x -1.
        Assert.False(soosi);
        Assert.Equal(1, Engine.Objects().Count(g => g.name == "soosi(Clone)"));
        Assert.Equal(-1, X("player1"), 2);
    }

    [Fact]
    public void TheOpponentsPicksMovePlayerTwoAndReachingTheGoalEndsTheRound()
    {
        StartRound();
        // The opponent picks the plain block in rows 1 to 5, and player2 lands on each one in
        // turn.
        for (int row = 1; row <= 5; row++)
        {
            var b = Block(row, 0);
            OnlineMatch.Match.OpponentPicks(b.name);
            Wait(0.6f);
            Assert.Equal(b.transform.position, Obj("player2").transform.position);
        }
        // Reaching row 5 ends the round and shows player2Won.
        Assert.False(mini6.onlineGameStarted);
        Assert.True(Active("player2Won"));
        Assert.False(Active("player1Won"));
    }
}
