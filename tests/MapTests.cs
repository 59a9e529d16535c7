/*
 * Tests the map scene "M_Map": it shows a filled native ad on open, and connectionChecker polls a
 * connectivity URL. WWW_REDIRECT points that URL either at the local service, which answers, or at
 * port 9, where the test expects the check to fail. A failed check clears myBacktory.isLogin and
 * shows noConnection.
 */
using UnityEngine;
using Xunit;

public class MapTests : Game
{
    [Fact]
    public void OpeningTheMapShowsTheNativeBanner()
    {
        Engine.Load("M_Map");
        Wait(0.1f);
        Assert.True(Active("nativeAd"));
        Assert.Equal("Ad title (YOUR_TAPSELL_NATIVE_BANNER_ZONE_ID)", Text("adTitle"));
        Assert.Equal("Install", Text("adCallToAction"));
    }

    [Fact]
    public void AFailedConnectionCheckLogsOutAndShowsTheNoConnectionPanel()
    {
        System.Environment.SetEnvironmentVariable("WWW_REDIRECT", "http://www.google.com/=http://127.0.0.1:9/");
        myBacktory.isLogin = true;
        Engine.Load("M_Map");
        Wait(0.1f);
        Assert.False(myBacktory.isLogin);
        Assert.True(Active("noConnection"));
        // ReturnHome on the no-connection panel loads m_main.
        Send("connectionChecker", "ReturnHome");
        Wait(0.1f);
        Assert.Equal("m_main", Application.loadedLevelName);
    }

    [Fact]
    public void WhileTheCheckAnswersRetryHidesAndPollingGoesOnEveryFiveSeconds()
    {
        StartService();
        System.Environment.SetEnvironmentVariable("WWW_REDIRECT", "http://www.google.com/=http://127.0.0.1:" + ServicePort + "/");
        myBacktory.isLogin = true;
        Engine.Load("M_Map");
        Send("connectionChecker", "Retry");
        // retry is visible while the check runs and is hidden within 0.02 s once the local service
        // answers.
        Assert.True(Active("retry"));
        Wait(0.02f);
        Assert.False(Active("retry"));
        Wait(4.9f);
        // The redirect switches to failing at about 4.9 s; isLogin is still true until the next
        // poll near 5 s clears it.
        System.Environment.SetEnvironmentVariable("WWW_REDIRECT", "http://www.google.com/=http://127.0.0.1:9/");
        Assert.True(myBacktory.isLogin);
        Wait(0.2f);
        Assert.False(myBacktory.isLogin);
        Assert.True(Active("noConnection"));
    }
}
