/*
 * Checks the eshghoolaneh duel. StartDuel picks a character, loads the scene and closes the tutor,
 * and Say sends a word button to ButtonText. Index, the x of the index marker, moves according to
 * the word and whether the king is looking, which WaitForKing polls from the kingAnim state. A
 * duel ends once Index reaches 240 or −240.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DuelTests : Game
{
    /// <summary>
    /// Entries 0, 2 and 4 of Scenes.DuelWords count as good, all others as bad.
    /// </summary>
    static readonly string[] good = { Scenes.DuelWords[0], Scenes.DuelWords[2], Scenes.DuelWords[4] };

    static bool KingLooks => Obj("kingAnim").GetComponent<Animator>().state != "sarak_out";
    static float Index => Obj("index").transform.localPosition.x;

    static void Say(bool goodWord)
    {
        // Takes the first of word0 to word5 whose text is of the wanted kind; First throws if none
        // is.
        var button = Enumerable.Range(0, 6).Select(i => Obj("word" + i).GetComponent<Text>()).First(t => good.Contains(t.text) == goodWord);
        Send("duel", "ButtonText", button.gameObject);
    }

    static void WaitForKing(bool looks)
    {
        // Polls in 1/60 s steps for at most 600 steps (10 s) and returns without failing if the
        // king never changes.
        for (int i = 0; i < 600 && KingLooks != looks; i++) Wait(1 / 60f);
    }

    void StartDuel(int myChar = 1)
    {
        myBacktory.myChar = myChar;
        Engine.Load("eshghoolaneh");
        Send("tutor", "Close");
    }

    [Fact]
    public void StartShowsTheChosenCharacterWalkingInAndOpensTheWordsWhenItArrives()
    {
        StartDuel(3);
        Wait(0.1f);
        Assert.True(Active("duelChar3"));
        Assert.False(Active("duelChar0"));
        Assert.Equal("sarak_in", Obj("kingAnim").GetComponent<Animator>().state);
        Assert.False(Active("wordsPage"));
        Wait(0.5f);
        Assert.EndsWith("3", Obj("charAudio").GetComponent<AudioSource>().Played.Last().name);
        Wait(1.5f);
        Assert.True(Active("wordsPage"));
        Assert.True(Obj("music").GetComponent<AudioSource>().isPlaying);
        Assert.Equal("vorood_end", Obj("duelChar3").GetComponent<Animator>().state);
    }

    [Fact]
    public void WordsMoveTheIndexByWhetherTheKingLooks()
    {
        StartDuel();
        Wait(2.1f);
        WaitForKing(true);
        // While the king looks, a good word keeps Index at 0 and a bad one costs 80, leaving
        // fillL's x scale at −8.
        Say(true);
        Assert.Equal(0, Index);
        Say(false);
        Assert.Equal(-80, Index);
        Assert.Equal(-8, Obj("fillL").transform.localScale.x);
        // Behind the king's back, a bad word gains 40 (−80 → −40) and a good one loses 40.
        WaitForKing(false);
        Say(false);
        Assert.Equal(-40, Index);
        Say(true);
        Assert.Equal(-80, Index);
        Assert.NotEqual("", Text("sentenceMove"));
        Wait(1.05f);
        Assert.Equal("", Text("sentenceMove"));
    }

    [Fact]
    public void AFullTurnOfTheTimerWithoutAWordCostsForty()
    {
        StartDuel();
        Wait(2.1f);
        WaitForKing(true);
        // After a word, 2.9 s of silence changes nothing, and a full 3 s costs 40.
        Say(true);
        Wait(2.9f);
        Assert.Equal(0, Index);
        Wait(0.1f);
        Assert.Equal(-40, Index);
    }

    [Fact]
    public void BadWordsBehindTheKingsBackWinTheDuel()
    {
        StartDuel();
        Wait(2.1f);
        // Bad words said behind the king's back add 40 each, so six reach 240 if no time penalty
        // intervenes. The loop stops at the end menu or after 40 rounds.
        for (int i = 0; i < 40 && !Active("endMenu"); i++)
        {
            WaitForKing(false);
            if (Index < 240) Say(false);
            Wait(0.2f);
            if (Index >= 240) Wait(4.1f);
        }
        Assert.True(Active("endMenu"));
        Assert.True(ghasrManager.wonGame);
        Assert.Equal(100, PlayerPrefs.GetInt("coins"));
        Assert.Equal(10, PlayerPrefs.GetInt("trophy"));
        Assert.Equal(15, PlayerPrefs.GetInt("xp"));
        Assert.Equal("girlSad", Obj("girlAudio").GetComponent<AudioSource>().clip.name);
    }

    [Fact]
    public void BadWordsWhileTheKingLooksLoseTheDuel()
    {
        PlayerPrefs.SetInt("trophy", 2);
        StartDuel();
        Wait(2.1f);
        for (int i = 0; i < 40 && Index > -240; i++)
        {
            WaitForKing(true);
            Say(false);
        }
        Wait(4.1f);
        Assert.True(Active("endMenu"));
        Assert.Equal(0, PlayerPrefs.GetInt("trophy"));
        Assert.Equal("girlHappy", Obj("girlAudio").GetComponent<AudioSource>().clip.name);
    }

    [Fact]
    public void PowersShowOnlyWhenBoughtAndEndAfterTheirTime()
    {
        // Only power 2 is bought. Once enabled, it raises a turned-away bad word to 80, and its
        // button is gone within 5 s.
        myBacktory.power2Active = true;
        StartDuel();
        Wait(2.1f);
        Assert.False(Active("power1Button"));
        Assert.True(Active("power2Button"));
        Send("duel", "Powre2Enable");
        WaitForKing(false);
        Say(false);
        Assert.Equal(80, Index);
        Wait(5);
        Assert.False(Active("power2Button"));
    }
}
