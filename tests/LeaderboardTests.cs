/*
 * Tests the leaderboard scene's registration and board display against a local test service. The
 * constructor starts the service and sets WWW_REDIRECT so the scene's https requests go to that
 * service. It then loads "ghasr" and steps the engine once. Register fills the two input fields,
 * opens the register panel, calls TryRegister and waits for the reply. The tests then check
 * PlayerPrefs, which panels are active and the text cells of the board.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LeaderboardTests : Game
{
    public LeaderboardTests()
    {
        StartService();
        System.Environment.SetEnvironmentVariable("WWW_REDIRECT", "https://=http://127.0.0.1:" + ServicePort + "/");
        Engine.Load("ghasr");
        Engine.Step();
    }

    static void Register(string name, string password)
    {
        Obj("usernameInput").GetComponent<UnityEngine.UI.InputField>().text = name;
        Obj("passwordInput").GetComponent<UnityEngine.UI.InputField>().text = password;
        // The panel is activated first because the tests check its state afterwards: hidden on
        // success, still active on error.
        Obj("registerUI").SetActive(true);
        Send("leaderboardApi", "TryRegister");
        // The 0.1 s wait lets the request finish before the caller asserts.
        Wait(0.1f);
    }

    [Fact]
    public void RegisteringStoresThePlayerClosesThePanelAndShowsTheBoardWithTheTrophy()
    {
        // The random six-character suffix keeps the name unique on every run, so the first attempt
        // is never reported as taken.
        string name = "reza" + System.Guid.NewGuid().ToString("N").Substring(0, 6);
        PlayerPrefs.SetInt("trophy", 42);
        Register(name, "secret1");
        Assert.Equal(1, PlayerPrefs.GetInt("registered"));
        Assert.Equal(name, PlayerPrefs.GetString("userName"));
        Assert.NotEqual("", PlayerPrefs.GetString("userId"));
        Assert.False(Active("registerUI"));
        Obj("lbManager").SetActive(true);
        Wait(0.1f);
        // Searches the eight rows for the new name; First throws if the name is missing, which
        // fails the test.
        int row = Enumerable.Range(0, 8).First(i => Text("name" + i) == name);
        Assert.Equal("42", Text("score" + row));
        // Ranks are one-based, so row 0 must read "1".
        Assert.Equal("" + (row + 1), Text("rank" + row));
        Assert.Equal("" + (row + 1), Text("myRank"));
        // Row 7 shows "-", the filler for a row with no entry.
        Assert.Equal("-", Text("name7"));
    }

    [Theory]
    [InlineData("abc", "نام کاربری تکراری است")]
    [InlineData("short", "پسورد باید حداقل 6 حرف باشد")]
    [InlineData("down", "خطا دوباره تلاش کنید")]
    [InlineData("empty", "خطا دوباره تلاش کنید")]
    public void RegisterErrorsShowTheirMessageAndKeepThePanelOpen(string kind, string message)
    {
        string name = "taken" + System.Guid.NewGuid().ToString("N").Substring(0, 6);
        // "abc" registers the same name first, so the second attempt is a duplicate.
        if (kind == "abc") Register(name, "secret1");
        // "down" points requests at port 9, and the test expects the generic error text in that
        // case.
        if (kind == "down") System.Environment.SetEnvironmentVariable("WWW_REDIRECT", "https://=http://127.0.0.1:9/");
        // "empty" sends an empty name and "short" a three-letter password; both keep the register
        // panel open.
        Register(kind == "empty" ? "" : name, kind == "short" ? "abc" : "secret1");
        Assert.True(Active("errorUI"));
        Assert.Equal(message, Text("errorText"));
        Assert.True(Active("registerUI"));
    }

    [Fact]
    public void TheDoorsFourBoardsShowTheirTopEightAndLookUpMyRankBelowThem()
    {
        PlayerPrefs.SetInt("registered", 0);
        Obj("lbManager").SetActive(true);
        Assert.True(Active("registerUI"));
        Walk(true, 1.8f);
        Send("lbManager", "ShowLb");
        Assert.Equal("kaveh", Text("lbName0"));
        Assert.Equal("6", Text("lbMyRank"));
        Send("lbManager", "LoadLB", 0);
        Assert.Equal("1", Text("lbRank0"));
        Assert.Equal("arash", Text("lbName0"));
        Assert.Equal("900", Text("lbScore0"));
        Assert.Equal("hamid", Text("lbName7"));
        Assert.Equal("9", Text("lbMyRank"));
        Send("lbManager", "LoadLB", 1);
        Assert.Equal("nima", Text("lbName0"));
        Assert.Equal("", Text("lbName3"));
        Assert.Equal("2", Text("lbMyRank"));
        Send("lbManager", "LoadLB", 2);
        Assert.Equal("sina", Text("lbName0"));
        Assert.Equal("0", Text("lbMyRank"));
        Obj("lbManager").GetComponent<lbManager>().lbIdDaily = "none";
        Send("lbManager", "LoadLB", 1);
        Assert.Equal("", Text("lbName0"));
        Assert.Equal("", Text("lbMyRank"));
    }
}
