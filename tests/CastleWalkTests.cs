/*
 * Checks walking in the castle and the cave through Walk, which holds a direction button for a
 * span of game time and then releases it. The first test fixes the speed at 5 units a second from
 * x 15. The other tests choose their start points and hold times from that speed to reach a door,
 * a guard or the cave, then read positions, animator states, prefs and panels along the timeline.
 */
using Backtory.Core.Public;
using UnityEngine;
using Xunit;

public class CastleWalkTests : Game
{
    [Fact]
    public void HoldingRightWalksRightReleasingStopsAndNothingMovesWhileCanMoveIsFalse()
    {
        Engine.Load("ghasr");
        Wait(0.1f);
        Assert.Equal(15, X("player"), 2);
        // One second held right takes x from 15 to 20. The next second, with the button released,
        // leaves it there.
        Walk(true, 1);
        Assert.Equal(20, X("player"), 1);
        Wait(1);
        Assert.Equal(20, X("player"), 1);
        // Half a second left takes x from 20 to 17.5.
        Walk(false, 0.5f);
        Assert.Equal(17.5f, X("player"), 1);
        Obj("player").GetComponent<SidescrollControl2>().canMove = false;
        Walk(true, 1);
        Assert.Equal(17.5f, X("player"), 1);
    }

    [Fact]
    public void AnOpenDoorOffersItsGameAndPowerButtonAndWalkingOutHidesThem()
    {
        Engine.Load("ghasr");
        Wait(0.1f);
        weeklyGame.isWeekly = true;
        // Holding right for 1.8 s from 15 reaches about 24, over door 0. isWeekly was set first so
        // that leaving the door can be seen to clear it.
        Walk(true, 1.8f);
        Assert.Equal("eshghoolaneh", ghasrManager.gameLevelName);
        Assert.Equal("eshghoolaneh", myBacktory.gameLevelName);
        Assert.Equal(0, ghasrManager.gameLevelId);
        Assert.InRange(ghasrManager.lastCharX, 23.4f, 23.6f);
        Assert.Equal("game 0", Text("levelTitle"));
        Assert.Equal("game 0", Text("popUpText"));
        Assert.Equal("monthly", Obj("lbManager").GetComponent<lbManager>().lbIdMonthly);
        Assert.True(Active("enterButton"));
        Assert.True(Active("popUp"));
        Assert.True(Active("powerButton0"));
        Assert.False(Active("powerButton1"));
        Walk(true, 1);
        Assert.False(Active("enterButton"));
        Assert.False(Active("popUp"));
        Assert.False(weeklyGame.isWeekly);
    }

    [Fact]
    public void ALockedDoorOffersTheUnlockVideoInstead()
    {
        // Game 1 played just now locks door 1. From x 31, holding right for 0.6 s reaches about
        // 34, which is that door.
        PlayerPrefs.SetInt("playedTime1", 3);
        PlayerPrefs.SetString("lastPlayed1", "" + Now);
        Engine.Load("ghasr");
        Wait(0.1f);
        Obj("player").transform.position = new Vector3(31, 0, 0);
        Walk(true, 0.6f);
        Assert.True(Active("videoButton"));
        Assert.False(Active("enterButton"));
        Assert.Equal(1, ghasrManager.currentLockedId);
        Walk(true, 1);
        Assert.False(Active("videoButton"));
    }

    [Fact]
    public void TheGuardStrikesKnocksBackTakesTenCoinsShakesAndLetsThePlayerGoAfterTwoSeconds()
    {
        PlayerPrefs.SetInt("coins", 100);
        Engine.Load("ghasr");
        Wait(0.1f);
        // Starting at 88.4, a 0.1 s step right reaches the guard, which knocks the player back to
        // 83 and stops movement.
        Obj("player").transform.position = new Vector3(88.4f, 0, 0);
        var camera = Obj("Main Camera").transform.position;
        Walk(true, 0.1f);
        Assert.Equal("zarbe_zadan2", Obj("guard").GetComponent<Animator>().state);
        Assert.Equal("zarbe_khordan3", Obj("char0").GetComponent<Animator>().state);
        Assert.Equal(83, X("player"), 2);
        Assert.False(Obj("player").GetComponent<SidescrollControl2>().canMove);
        Wait(1);
        Assert.True(Active("coinAnim"));
        Assert.Equal("zarbe", Obj("coinAnim").GetComponent<Animator>().state);
        // The ten coins come off between 1.55 and 1.65 s after the hit (100 → 90). By 1.95 s
        // movement is back at x 82, and a second later the camera is exactly where it was saved.
        Wait(0.55f);
        Assert.Equal(100, PlayerPrefs.GetInt("coins"));
        Wait(0.1f);
        Assert.Equal(90, PlayerPrefs.GetInt("coins"));
        Assert.Equal("90", Text("CoinText"));
        Assert.NotEqual(camera, Obj("Main Camera").transform.position);
        Wait(0.3f);
        Assert.True(Obj("player").GetComponent<SidescrollControl2>().canMove);
        Assert.Equal(82, X("player"), 2);
        Wait(1);
        Assert.Equal(camera, Obj("Main Camera").transform.position);
    }

    [Fact]
    public void AChahGuardDiesAfterItsStrikeAndIsBackTwoSecondsLater()
    {
        Engine.Load("ghasr");
        Wait(0.1f);
        // At 5 units a second, 1.8 s left would reach x 6, so stopping at 12 shows the walk was
        // cut short at the chahGuard.
        Walk(false, 1.8f);
        Assert.Equal(12, X("player"), 2);
        Wait(2);
        Assert.Equal("dood_shodan", Obj("chahGuard").GetComponent<Animator>().state);
        Assert.False(Obj("chahGuard").GetComponent<BoxCollider>().enabled);
        Wait(2);
        Assert.True(Obj("chahGuard").GetComponent<BoxCollider>().enabled);
        Assert.Equal("idel4", Obj("chahGuard").GetComponent<Animator>().state);
    }

    [Fact]
    public void TheCaveKillsThePlayerCountsTheVisitAndLoadsAbr()
    {
        // myChar 2 makes char2 the figure whose death animation is checked.
        myBacktory.myChar = 2;
        Engine.Load("cave");
        Wait(0.1f);
        Walk(true, 2);
        Assert.False(Obj("player").GetComponent<SidescrollControl2>().canMove);
        Assert.Equal("die_rooh2", Obj("char2").GetComponent<Animator>().state);
        Assert.Equal("Zadan2", Obj("ensan").GetComponent<Animator>().state);
        Assert.True(PlayerPrefs.HasKey("lastUseAbr"));
        Wait(1);
        Assert.Equal("cry2", Obj("ensan").GetComponent<AudioSource>().clip.name);
        // abr loads about 3.1 s after the death.
        Wait(2.1f);
        Assert.Equal("abr", Application.loadedLevelName);
        // The count check runs inside the callback that GetInBackground is given.
        new BacktoryQuery("games").GetInBackground("5a41ee85c7501400013a6a4a", r => Assert.Equal("1", r.Body["count"].ToString()));
    }
}
