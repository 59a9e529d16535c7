/*
 * Checks the castle scene's coins, unlocks, lock timers, ads and popups. Each test begins from the
 * state the Game base constructor resets, seeds PlayerPrefs and static flags, loads "ghasr",
 * advances it with Step or Wait, drives it with Send and reads saved prefs and which objects are
 * active. Flags and prefs carry over when one test loads the scene again, because only the
 * constructor clears them.
 */
using Spine.Unity;
using UnityEngine;
using Xunit;

public class CastleEconomyTests : Game
{
    [Fact]
    public void StartAfterWinsOpensTheOfferRegisterAndRatePopupsOncePerRun()
    {
        // With two wins saved and wonGame set, one Step is expected to add this win (2 → 3) and
        // open every popup checked below.
        PlayerPrefs.SetInt("winCount", 2);
        PlayerPrefs.SetInt("session", 4);
        ghasrManager.wonGame = true;
        Engine.Load("ghasr");
        Engine.Step();
        Assert.Equal(3, PlayerPrefs.GetInt("winCount"));
        Assert.True(Active("specialOfferUI"));
        Assert.True(Active("specialOfferButton"));
        Assert.True(Active("registerUI"));
        Assert.True(Active("rateUI"));
        Assert.True(Active("descUI"));
        Assert.Equal(1, PlayerPrefs.GetInt("unlockGame1"));
        Assert.True(Active("mainLock0"));
        Assert.Equal(15, X("player"), 2);
        Assert.Equal(15, X("Main Camera"), 2);

        // On the second load winCount goes 3 → 4 and the offer button stays, but each popup is
        // expected to show only once per run, so none opens.
        ghasrManager.wonGame = true;
        PlayerPrefs.SetInt("unlockGame3", 1);
        Engine.Load("ghasr");
        Engine.Step();
        Assert.Equal(4, PlayerPrefs.GetInt("winCount"));
        Assert.False(Active("specialOfferUI"));
        Assert.True(Active("specialOfferButton"));
        Assert.False(Active("registerUI"));
        Assert.False(Active("rateUI"));
        Assert.False(Active("descUI"));
        Assert.False(Active("mainLock3"));

        PlayerPrefs.SetInt("specialOffer", 1);
        Engine.Load("ghasr");
        Engine.Step();
        Assert.False(Active("specialOfferButton"));
    }

    [Fact]
    public void APlayedOutGameCountsDownAndUnlocksWhenTheTimeHasPassed()
    {
        // Both games are played out. Game 0 was last played 3590 s ago and game 2 4000 s ago, so
        // only game 2 is already free.
        PlayerPrefs.SetInt("playedTime0", 3);
        PlayerPrefs.SetString("lastPlayed0", "" + (Now - 3590));
        PlayerPrefs.SetInt("playedTime2", 3);
        PlayerPrefs.SetString("lastPlayed2", "" + (Now - 4000));
        Engine.Load("ghasr");
        Engine.Step();
        Assert.True(Active("lock0"));
        Assert.False(Active("lock2"));
        Assert.Equal(0, PlayerPrefs.GetInt("playedTime2"));
        Wait(1);
        // With 3591 s elapsed, 9 or 10 s left puts the wait near 3600 s. Both values are accepted
        // so a whole-second boundary in Now does not decide the result.
        Assert.Matches(@"^0 : 0 : (9|10)$", Obj("lockTimer0").GetComponent<TextMesh>().text);
        // The collider is turned off by hand so the last assertion shows the unlock re-enabling
        // it.
        Obj("door0").GetComponent<BoxCollider>().enabled = false;
        Wait(10);
        Assert.False(Active("lock0"));
        Assert.Equal(0, PlayerPrefs.GetInt("playedTime0"));
        Assert.True(Obj("door0").GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void StartGameTakesFiftyCoinsCountsThePlayAndLoadsTheDoorsScene()
    {
        // From 120 coins and two plays, 50 coins are taken (→ 70), a third play is counted,
        // lastPlayed3 is stored and the level name set on the manager is loaded.
        PlayerPrefs.SetInt("coins", 120);
        PlayerPrefs.SetInt("playedTime3", 2);
        Engine.Load("ghasr");
        ghasrManager.gameLevelId = 3;
        ghasrManager.gameLevelName = "cave";
        Send("manager", "StartGame");
        Assert.Equal(70, PlayerPrefs.GetInt("coins"));
        Assert.Equal(3, PlayerPrefs.GetInt("playedTime3"));
        Assert.True(PlayerPrefs.HasKey("lastPlayed3"));
        Wait(0.1f);
        Assert.Equal("cave", Application.loadedLevelName);

        // 40 coins is under the 50 needed, so noCoinUI opens and nothing is charged.
        PlayerPrefs.SetInt("coins", 40);
        Engine.Load("ghasr");
        Send("manager", "StartGame");
        Assert.True(Active("noCoinUI"));
        Assert.Equal(40, PlayerPrefs.GetInt("coins"));
        Send("manager", "ExitDoor");
        Wait(0.1f);
        Assert.Equal("M_Map", Application.loadedLevelName);
    }

    /// <summary>
    /// Both cases start from 1500 coins. Game 0 at 1000 is paid (→ 500) and unlocked, while game 4
    /// at 2000 is refused and shows noCoinUI with mainLock4.
    /// </summary>
    [Theory]
    [InlineData(0, 1000)]
    [InlineData(4, 2000)]
    public void BuyGameChargesTheGamesPriceOrShowsTheNoCoinPanel(int id, int price)
    {
        PlayerPrefs.SetInt("coins", 1500);
        Engine.Load("ghasr");
        Engine.Step();
        ghasrManager.gameLevelId = id;
        Send("manager", "BuyGame");
        bool paid = price <= 1500;
        Assert.Equal(paid ? 1500 - price : 1500, PlayerPrefs.GetInt("coins"));
        Assert.Equal(paid ? 1 : 0, PlayerPrefs.GetInt("unlockGame" + id));
        Assert.Equal(!paid, Active("noCoinUI"));
        Assert.Equal(!paid, Active("mainLock" + id));
    }

    [Fact]
    public void TheCoinVideoPaysFiftyAndTheUnlockVideoOpensTheLockedDoor()
    {
        PlayerPrefs.SetInt("coins", 10);
        PlayerPrefs.SetInt("playedTime1", 3);
        PlayerPrefs.SetString("lastPlayed1", "" + Now);
        Engine.Load("ghasr");
        Wait(0.1f);
        // The player is held walking right so the isR check shows the video stopping that walk.
        Send("player", "SetRight", true);
        Send("manager", "PlayAddVideo");
        Assert.Equal(60, PlayerPrefs.GetInt("coins"));
        Assert.Equal("60", Text("CoinText"));
        Assert.Equal("score", Obj("coins").GetComponent<SkeletonGraphic>().AnimationState.tracks[0]);
        Assert.False(Obj("player").GetComponent<SidescrollControl2>().isR);

        // The unlock video opens the door that currentLockedId names, resets playedTime1 and
        // charges nothing.
        ghasrManager.currentLockedId = 1;
        Send("manager", "PlayUnlockVideo");
        Assert.False(Active("lock1"));
        Assert.Equal(0, PlayerPrefs.GetInt("playedTime1"));
        Assert.Equal(60, PlayerPrefs.GetInt("coins"));
    }

    [Fact]
    public void TapsellInitialisesOnceAndCachesAnAdFiveSecondsAfterStart()
    {
        Engine.Load("ghasr");
        // The ad is expected to become available between 4.9 and 5.1 s after load, not earlier.
        Wait(4.9f);
        Assert.False(myTapsell.available);
        Wait(0.2f);
        Assert.True(myTapsell.available);
        PlayerPrefs.SetInt("coins", 0);
        myTapsell.isVideoForCoin = true;
        Send("tapsell", "ShowAd");
        Assert.False(myTapsell.available);
        Assert.Equal(50, PlayerPrefs.GetInt("coins"));
    }

    [Fact]
    public void PowerUpsAreConfirmedWhenCoinsReachTheirPriceAndCharged()
    {
        // From 60 coins, power 3 at 70 is refused and power 2 at 50 goes to confirmation, which
        // leaves 10.
        PlayerPrefs.SetInt("coins", 60);
        Engine.Load("ghasr");
        Send("powerUI", "Open");
        Assert.True(Active("powerUI"));
        Assert.True(Obj("exit").GetComponent<exitGhasr>().levelUIIsopen);
        Send("powerUI", "ButtonPower3", 70);
        Assert.True(Active("noCoinUI"));
        Send("powerUI", "ButtonPower2", 50);
        Assert.True(Active("confirmUI"));
        Send("powerUI", "ConfirmPruchase");
        Assert.True(myBacktory.power2Active);
        Assert.True(Active("tik2"));
        Assert.Equal(10, PlayerPrefs.GetInt("coins"));
        Assert.Equal("10", Text("CoinText"));
        Send("powerUI", "SetDescText", "shield");
        Assert.Equal("shield", Text("descText"));
        // Reopening the panel clears the bought power and its tick.
        Send("powerUI", "Open");
        Assert.False(myBacktory.power2Active);
        Assert.False(Active("tik2"));
    }

    [Fact]
    public void GetCoinBuyPowerAndSellPowerWorkOnTheGamesCoins()
    {
        // From 100 coins: −10 → 90, buying 30 → 60, buying 500 exceeds the 60 left and changes
        // nothing, and selling 5 → 65.
        PlayerPrefs.SetInt("coins", 100);
        Engine.Load("ghasr");
        Send("manager", "GetCoin", -10);
        Send("manager", "BuyPower", 30);
        Send("manager", "BuyPower", 500);
        Send("manager", "SellPower", 5);
        Assert.Equal(65, PlayerPrefs.GetInt("coins"));
        Assert.Equal("65", Text("CoinText"));
    }

    [Fact]
    public void RateCafeStoresRateAndOpensTheStorePage()
    {
        Engine.Load("ghasr");
        // The store intent is read from Console.Out. The finally restores the writer even if Send
        // throws.
        var output = new System.IO.StringWriter();
        var console = System.Console.Out;
        System.Console.SetOut(output);
        try { Send("manager", "Ratecafe"); }
        finally { System.Console.SetOut(console); }
        Assert.Equal(1, PlayerPrefs.GetInt("rate"));
        Assert.Contains("action=android.intent.action.EDIT data=bazaar://details?id=com.example.castlegame package=com.farsitel.bazaar", output.ToString());
    }
}
