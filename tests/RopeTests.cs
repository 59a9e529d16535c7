/*
 * Plays the "motakka" rope scene. StartGame loads it, keeps the motakka component, closes the
 * tutor and waits 4.1 s for the countdown. Bar reads the X of the "maye_bone" bone on the bar
 * skeleton. Tests tap ButtonL, Hold or Release in step with game.isAngry and check the end menu,
 * the bar and PlayerPrefs rewards.
 */
using UnityEngine;
using Xunit;

public class RopeTests : Game
{
    motakka game;

    void StartGame()
    {
        Engine.Load("motakka");
        game = Obj("motakka").GetComponent<motakka>();
        Send("tutor", "Close");
        Wait(4.1f);
    }

    float Bar => Obj("bar").GetComponent<Spine.Unity.SkeletonAnimator>().skeleton.FindBone("maye_bone").X;

    [Fact]
    public void TappingWhileCalmAndHoldingThroughThePullsWins()
    {
        StartGame();
        // Holds while isAngry and otherwise releases and taps, at most 2000 times 0.05 s apart
        // (100 s).
        for (int i = 0; i < 2000 && !Active("endMenu"); i++)
        {
            if (game.isAngry)
                Send("motakka", "Hold");
            else
            {
                Send("motakka", "Release");
                Send("motakka", "ButtonL");
            }
            Wait(0.05f);
        }
        Assert.True(ghasrManager.wonGame);
        Assert.Equal(100, PlayerPrefs.GetInt("coins"));
        Assert.Equal(10, PlayerPrefs.GetInt("trophy"));
        Assert.Equal(15, PlayerPrefs.GetInt("xp"));
    }

    [Fact]
    public void APullThatLandsWhileNotHoldingLoses()
    {
        PlayerPrefs.SetInt("trophy", 3);
        StartGame();
        float before = Bar;
        Send("motakka", "ButtonL");
        // One plain tap moves the bar by 0.04.
        Assert.Equal(before + 0.04f, Bar, 3);
        Wait(3.5f);
        // After 6.6 s without holding, the end menu shows a loss and 3 trophies clamp to 0.
        Wait(3.1f);
        Assert.True(Active("endMenu"));
        Assert.Equal("!ﻰﺘﺧﺎﺑ", Text("endText"));
        Assert.Equal(0, PlayerPrefs.GetInt("trophy"));
    }

    [Fact]
    public void CloudsDriftLeftAndWrapAround()
    {
        Engine.Load("motakka");
        Send("tutor", "Close");
        Wait(2.5f);
        // After 2.5 s the clouds sit at 12.5 and -0.5, checked to one decimal.
        Assert.Equal(12.5f, X("cloud0"), 1);
        Assert.Equal(-0.5f, X("cloud1"), 1);
    }

    [Fact]
    public void HoldingThroughPullsDrainsTheBarUntilItLosesBelowMinusOnePointEight()
    {
        StartGame();
        Send("motakka", "Hold");
        // Hold sets the animator's "power" integer to 1.
        Assert.Equal(1, Obj("motaka").GetComponent<Animator>().GetInteger("power"));
        Wait(1);
        Assert.Equal(-1.0f, Bar, 1);
        Assert.False(game.isAngry && Active("endMenu"));
        Wait(1.2f);
        // By 2.2 s the bar is below -1.8; the end menu follows 3.1 s later.
        Assert.True(Bar < -1.8f);
        Wait(3.1f);
        Assert.True(Active("endMenu"));
        Assert.Equal("!ﻰﺘﺧﺎﺑ", Text("endText"));
    }

    [Fact]
    public void PowersDoubleTapsFillTheBarAndStopThePulls()
    {
        myBacktory.power1Active = myBacktory.power2Active = myBacktory.power3Active = true;
        StartGame();
        Send("motakka", "ButtonPower3");
        Send("motakka", "ButtonPower1");
        float before = Bar;
        Send("motakka", "ButtonL");
        // With Power1 active, a tap adds 0.08, which is twice the usual 0.04.
        Assert.Equal(before + 0.08f, Bar, 3);
        Send("motakka", "ButtonPower2");
        // Power2 adds another 0.7, for 0.78 in total, and hides its own button.
        Assert.Equal(before + 0.78f, Bar, 3);
        Assert.False(Active("power2Button"));
        // There is no pull for 4.9 s; by 5.1 s both the power1 and power3 buttons are hidden.
        Wait(4.9f);
        Assert.False(Active("endMenu"));
        Assert.False(game.isAngry);
        Wait(0.2f);
        Assert.False(Active("power1Button"));
        Assert.False(Active("power3Button"));
        Assert.Equal("motaka_idle", Obj("girl").GetComponent<Animator>().state);
        Wait(6);
        Assert.True(Active("endMenu"));
    }

    [Fact]
    public void AFreezePressedInTheCountdownAndAgainHoldsOffThePullsUntilFiveSecondsAfterTheLastPress()
    {
        myBacktory.power3Active = true;
        Engine.Load("motakka");
        Send("tutor", "Close");
        Wait(1);
        Send("motakka", "ButtonPower3");
        Wait(2);
        // The first press comes 1 s into the countdown and the second press 2 s after it.
        Send("motakka", "ButtonPower3");
        var girl = Obj("girl").GetComponent<Animator>();
        // 299 frames of 1/60 s (about 4.98 s) stay in "motaka_chasb"; 0.1 s later the girl is
        // idle, five seconds after the last press.
        for (int i = 0; i < 299; i++)
        {
            Wait(1 / 60f);
            Assert.Equal("motaka_chasb", girl.state);
        }
        Wait(0.1f);
        Assert.Equal("motaka_idle", girl.state);
    }
}
