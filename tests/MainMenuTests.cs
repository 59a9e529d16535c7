/*
 * Tests the main menu scene "m_main": first-run bookkeeping in PlayerPrefs, the menu buttons, the
 * character carousel and buying, the choice between login and register, and the daily money
 * reward. HelperTests checks the scene's small helpers and the splash timeout. Each test loads the
 * scene, moves time forward with Wait and calls scene methods by name with Send. It then asserts
 * on active objects, texts, PlayerPrefs and the static fields of myBacktory.
 */
using Spine.Unity;
using UnityEngine;
using Xunit;

public class MainMenuTests : Game
{
    [Fact]
    public void StartCountsTheSessionOnceSeedsCoinsOnceAndPlaysMusicAfterSevenSeconds()
    {
        Engine.Load("m_main");
        Wait(1);
        Assert.Equal(1, PlayerPrefs.GetInt("session"));
        Assert.Equal(450, PlayerPrefs.GetInt("coins"));
        Assert.False(Obj("mainManager").GetComponent<AudioSource>().isPlaying);
        // Music starts about 7 s after load: 1 + 6.1 = 7.1 s.
        Wait(6.1f);
        Assert.True(Obj("mainManager").GetComponent<AudioSource>().isPlaying);

        // Coins are set to 10 so a second seeding would show up; after the reload, session stays 1
        // and coins stay 10.
        PlayerPrefs.SetInt("coins", 10);
        Engine.Load("m_main");
        Wait(1);
        Assert.Equal(1, PlayerPrefs.GetInt("session"));
        Assert.Equal(10, PlayerPrefs.GetInt("coins"));
    }

    [Fact]
    public void MenuButtonsOpenTheirPagesAndEscapeQuits()
    {
        Engine.Load("m_main");
        Wait(0.1f);
        Send("mainManager", "ButtonStart");
        Assert.True(Active("vasRegPage"));
        Send("mainManager", "ButtonOnline");
        Assert.True(Active("levelsUI"));
        // After four ClosePage2 calls myText is still hidden; the fifth call shows it.
        for (int i = 0; i < 4; i++) Send("mainManager", "ClosePage2");
        Assert.False(Active("myText"));
        Send("mainManager", "ClosePage2");
        Assert.True(Active("myText"));
        Input.Held.Add(KeyCode.Escape);
        Engine.Step();
        // Escape is held for a single step and then cleared, so the key does not carry into later
        // steps.
        Input.Held.Clear();
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void GotoMainLoadsTheMap()
    {
        Engine.Load("m_main");
        Wait(0.1f);
        Send("mainManager", "GotoMain");
        Wait(0.1f);
        Assert.Equal("M_Map", Application.loadedLevelName);
    }

    [Fact]
    public void CarouselChangesCharacterAndFirstSessionWithCharacterOnePlaysTheDemo()
    {
        Engine.Load("m_main");
        Wait(0.1f);
        Assert.False(Active("lock2"));
        Assert.True(Active("lock1"));
        Send("LevelUI", "NextChar");
        Wait(1);
        // One NextChar slides the carousel to about x = -300, and the 1 s wait lets the slide
        // finish.
        Assert.InRange(Obj("charsPage").GetComponent<RectTransform>().anchoredPosition.x, -300, -299);
        Assert.Equal(2, myBacktory.myChar);
        Assert.Equal("lose", Obj("char3").GetComponent<SkeletonGraphic>().AnimationState.tracks[0]);
        Send("LevelUI", "GotoMain");
        // GotoMain on a locked character opens buyPage instead of leaving.
        Assert.True(Active("buyPage"));
        Send("LevelUI", "PrevChar");
        Send("LevelUI", "GotoMain");
        // After PrevChar returns to character 1 on the first session, the demo dialog appears
        // within 2.2 s, and ContinueDemo loads "m_nado" within 8 s.
        Wait(2.2f);
        Assert.True(Active("demoDialog"));
        Send("LevelUI", "ContinueDemo");
        Wait(8);
        Assert.Equal("m_nado", Application.loadedLevelName);
    }

    [Fact]
    public void AfterTheFirstSessionAnOwnedCharacterGoesToTheMapAndAnUnownedOneMustBeBought()
    {
        // With session at 1 and newUser set, the first-session demo path is skipped.
        PlayerPrefs.SetInt("session", 1);
        PlayerPrefs.SetInt("newUser", 1);
        PlayerPrefs.SetInt("coins", 700);
        Engine.Load("m_main");
        Wait(0.1f);
        Send("LevelUI", "PrevChar");
        Send("LevelUI", "GotoMain");
        Assert.True(Active("buyPage"));
        Assert.Equal("700", Text("coinText"));
        // With 700 coins, TryBuyChar sets HasChar0 and hides both lock1 and buyPage.
        Send("LevelUI", "TryBuyChar");
        Assert.Equal(1, PlayerPrefs.GetInt("HasChar0"));
        Assert.False(Active("lock1"));
        Assert.False(Active("buyPage"));
        Send("LevelUI", "NextChar");
        Send("LevelUI", "NextChar");
        // Two steps further on, TryBuyChar opens the store and HasChar2 stays 0.
        Send("LevelUI", "TryBuyChar");
        Assert.True(Active("store"));
        Assert.Equal(0, PlayerPrefs.GetInt("HasChar2"));
        Send("LevelUI", "PrevChar");
        // Going back to the owned character, GotoMain loads M_Map.
        Send("LevelUI", "GotoMain");
        Wait(0.1f);
        Assert.Equal("M_Map", Application.loadedLevelName);
    }

    [Fact]
    public void OpenLevelUIShowsLoginWithTheSavedNameForARegisteredPlayerElseRegister()
    {
        Engine.Load("m_main");
        // OpenLevelUI stores the index in gameLevelIndex; with no registered flag it shows
        // registerPage.
        Send("levelsUI", "OpenLevelUI", 3);
        Assert.Equal(3, myBacktory.gameLevelIndex);
        Assert.True(Active("registerPage"));
        Assert.False(Active("levelsUI"));

        // A registered player gets loginPage, with the fields filled from myUsername and myPass.
        PlayerPrefs.SetInt("registered", 1);
        PlayerPrefs.SetString("myUsername", "sara");
        PlayerPrefs.SetString("myPass", "secret");
        Engine.Load("m_main");
        Send("levelsUI", "OpenLevelUI", 1);
        Assert.True(Active("loginPage"));
        Assert.Equal("sara", Obj("usernameLogin").GetComponent<UnityEngine.UI.InputField>().text);
        Assert.Equal("secret", Obj("passwordLogin").GetComponent<UnityEngine.UI.InputField>().text);
    }

    [Fact]
    public void DailyMoneyPaysOnceThenOnlyAfterTheRequiredTime()
    {
        Engine.Load("m_main");
        Send("dailyMoney", "GiveMoney");
        // The second call in a row pays nothing, so Money stays at 400.
        Send("dailyMoney", "GiveMoney");
        Assert.Equal(400, PlayerPrefs.GetFloat("Money"));
        var daily = Obj("dailyMoney").GetComponent<dailyMoney>();
        // lastPrize is set to now minus 86400 s (one day), so the next call pays again: 400 + 400
        // = 800.
        PlayerPrefs.SetString("lastPrize", "" + (daily.ConvertDateTimeToSeconds(System.DateTime.Now) - 86400));
        Send("dailyMoney", "GiveMoney");
        Assert.Equal(800, PlayerPrefs.GetFloat("Money"));
    }
}

public class HelperTests : Game
{
    [Fact]
    public void SmallHelpersSetTheSortingOrderPlayTheirStateAndRemoveTheSplashAfterTwoSeconds()
    {
        Engine.Load("m_main");
        Wait(0.1f);
        Assert.Equal(5, Obj("logo").GetComponent<SpriteRenderer>().sortingOrder);
        Assert.Equal("idle", Obj("menuGirl").GetComponent<Animator>().state);
        Assert.Equal("fire", Obj("torch").GetComponent<Animator>().state);
        // At 1.9 s the splash still exists; by 2.1 s it has been removed.
        Wait(1.8f);
        Assert.NotNull(Scenes.TryFind("splash"));
        Wait(0.2f);
        Assert.Null(Scenes.TryFind("splash"));
    }
}
