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
        Assert.Equal(before + 0.04f, Bar, 3);
        Wait(3.5f);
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
        Assert.Equal(12.5f, X("cloud0"), 1);
        Assert.Equal(-0.5f, X("cloud1"), 1);
    }
}
