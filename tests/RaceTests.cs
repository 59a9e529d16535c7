/*
 * Plays the "m_nado" race scene. StartRace sets myBacktory.myChar before loading the scene, keeps
 * the norunMain component and closes the tutor. Tests advance time with Wait and press buttons
 * with Send. They check runner X positions, texts, PlayerPrefs rewards and the static
 * ghasrManager.wonGame. RacePowerTests covers the three powers.
 */
using UnityEngine;
using Xunit;

public class RaceTests : Game
{
    norunMain race;

    void StartRace(int myChar)
    {
        myBacktory.myChar = myChar;
        Engine.Load("m_nado");
        race = Obj("nado").GetComponent<norunMain>();
        Send("tutor", "Close");
    }

    [Fact]
    public void TheTutorShowsOnTheFirstVisitOnlyAndPausesTimeUntilClosed()
    {
        Engine.Load("m_nado");
        // One step is enough for the tutor to appear and set timeScale to 0.
        Engine.Step();
        Assert.True(Active("tutorUI"));
        Assert.Equal(0, Time.timeScale);
        Send("tutor", "Close");
        Assert.Equal(1, Time.timeScale);
        // Reloading shows no tutor, because it appears only on the first visit.
        Engine.Load("m_nado");
        Engine.Step();
        Assert.False(Active("tutorUI"));
    }

    [Fact]
    public void StartPutsThePlayerInLaneOneCountsDownAndTheKingNeverFacesTheSameLaneTwice()
    {
        StartRace(2);
        Wait(0.9f);
        Assert.True(Active("cd3"));
        // With character 2 as the player, the three rivals get the other indices 0, 1 and 3.
        Assert.Equal(new[] { 0, 1, 3 }, new[] { race.rndChar2, race.rndChar3, race.rndChar4 });
        Assert.True(Active("runner1_2"));
        Assert.False(Active("runner1_0"));
        Wait(3.2f);
        Assert.Equal("run", Obj("runner1_2").GetComponent<Animator>().state);
        // -5 is a starting value that matches no lane.
        float lane = -5;
        for (int i = 0; i < 6; i++)
        {
            Wait(2);
            // The old lane is read before the assignment updates it, so each 2 s step checks that
            // the king moved to a different lane.
            Assert.NotEqual(lane, lane = Obj("king").transform.position.y);
        }
    }

    [Fact]
    public void TappingWinsTheRace()
    {
        StartRace(1);
        Wait(4.1f);
        // Taps up to 150 times, 0.05 s apart, and stops as soon as endPage shows.
        for (int i = 0; i < 150 && !Active("endPage"); i++)
        {
            Send("nado", "RunButton");
            Wait(0.05f);
        }
        Assert.True(X("runner1") < -9.2f);
        Assert.Equal("!ﻯﺩﺮﺑ", Text("endText"));
        Assert.Equal(1, PlayerPrefs.GetInt("firstWin"));
        Assert.Equal(100, PlayerPrefs.GetInt("coins"));
        Assert.Equal(10, PlayerPrefs.GetInt("xp"));
        // Trophies are 12 minus score/100 using integer division; for example, a score of 350
        // gives 12 - 3 = 9.
        Assert.Equal(12 - int.Parse(Text("scoreText")) / 100, PlayerPrefs.GetInt("trophy"));
        Assert.True(ghasrManager.wonGame);
    }

    [Fact]
    public void WaitingLosesTheRaceAndTrophiesNeverGoBelowZero()
    {
        PlayerPrefs.SetInt("trophy", 2);
        StartRace(0);
        // Two minutes with no taps lets the rivals finish first.
        Wait(120);
        Assert.True(Active("endPage"));
        Assert.Equal("!ﻰﺘﺧﺎﺑ", Text("endText"));
        // A loss starting from 2 trophies is clamped to 0.
        Assert.Equal(0, PlayerPrefs.GetInt("trophy"));
        Assert.False(ghasrManager.wonGame);
    }

    [Fact]
    public void TwoRivalsFinishingInTheSameFrameLoseTheRaceOnce()
    {
        PlayerPrefs.SetInt("trophy", 50);
        StartRace(0);
        Wait(10);
        foreach (var rival in new[] { "runner2", "runner3" })
        {
            var t = Obj(rival).transform;
            // Both rivals are placed past the finish at x -9.3 so they cross in the same frame.
            t.position = new Vector3(-9.3f, t.position.y, t.position.z);
        }
        var log = new System.IO.StringWriter();
        var console = System.Console.Out;
        // Console output is captured for this 0.1 s window only, then restored so later output is
        // not captured.
        System.Console.SetOut(log);
        Wait(0.1f);
        System.Console.SetOut(console);
        // trophyText holds the signed change, so the total is 50 plus that change.
        Assert.Equal(50 + int.Parse(Text("trophyText")), PlayerPrefs.GetInt("trophy"));
        // Exactly one "result:lose:nado" line means the loss was handled once.
        Assert.Single(log.ToString().Split('\n'), line => line.Contains("result:lose:nado"));
    }

    [Fact]
    public void TheKingsPullDragsThePlayerBackUnlessHolding()
    {
        PlayerPrefs.SetInt("firstWin", 1);
        PlayerPrefs.SetInt("secondWin", 1);
        StartRace(0);
        Wait(4.1f);
        while (Obj("king").transform.position.y != 0) Wait(2);
        // The king has just reached lane y = 0, and 1.05 s later canPull is set.
        Wait(1.05f);
        Assert.True(race.canPull);
        float x = X("runner1");
        Wait(0.5f);
        // Without Hold, runner1 drifts (2 - 0.3) × 0.5 = 0.85 units in 0.5 s, checked to one
        // decimal.
        Assert.Equal(x + (2 - 0.3f) * 0.5f, X("runner1"), 1);
        Send("nado", "Hold");
        x = X("runner1");
        Wait(0.3f);
        // After Hold, runner1 does not move over 0.3 s.
        Assert.Equal(x, X("runner1"), 2);
    }
}

public class RacePowerTests : Game
{
    [Fact]
    public void PowersShieldFreezeAndDoubleForTheirTimeThenTheirButtonsHide()
    {
        PlayerPrefs.SetInt("firstWin", 1);
        PlayerPrefs.SetInt("secondWin", 1);
        myBacktory.power1Active = myBacktory.power2Active = myBacktory.power3Active = true;
        Engine.Load("m_nado");
        Send("tutor", "Close");
        Wait(4.1f);
        // Power2X is pressed, then the test waits until the king leaves lane 0; one tap then moves
        // runner1 0.2 to the left.
        Send("nado", "Power2X");
        while (Obj("king").transform.position.y == 0) Wait(0.5f);
        float x = X("runner1");
        Send("nado", "RunButton");
        Assert.Equal(x - 0.2f, X("runner1"), 3);
        Wait(4);
        // Four seconds later power3Button is hidden.
        Assert.False(Active("power3Button"));

        Send("nado", "Power2");
        Wait(1 / 60f);
        while (Obj("king").transform.position.y == 1) Wait(0.1f);
        // The king has left lane 1; over 0.1 s runner2 does not move and plays "chasb".
        float rival = X("runner2");
        Wait(0.1f);
        Assert.Equal(rival, X("runner2"), 3);
        Assert.Equal("chasb", Obj("runner2_1").GetComponent<Animator>().state);
        // Six seconds later power2Button is hidden and runner2 moves again.
        Wait(6);
        Assert.False(Active("power2Button"));
        Assert.NotEqual(rival, X("runner2"));

        // With Power1 active and the king in lane 0, a tap leaves runner1 where it is.
        Send("nado", "Power1");
        while (Obj("king").transform.position.y != 0) Wait(0.5f);
        x = X("runner1");
        Send("nado", "RunButton");
        Assert.Equal(x, X("runner1"), 3);
        Wait(10);
        Assert.False(Active("power1Button"));
    }
}
