using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A new launch of the game on a new device: the scenes the example builds, no saved settings.</summary>
public abstract class Game
{
    protected Game()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Random.InitState(7);
        mainManager.appOpen = false;
        myBacktory.isLogin = false;
        myBacktory.myChar = 0;
        myBacktory.power1Active = myBacktory.power2Active = myBacktory.power3Active = false;
        myTapsell.available = false;
        ghasrManager.wonGame = ghasrManager.seenRegPopup = ghasrManager.seenRatePopup = ghasrManager.seenSpecialOffer = false;
        ghasrManager.lastCharX = 0;
        weeklyGame.isWeekly = false;
        System.Environment.SetEnvironmentVariable("WWW_REDIRECT", "https://=http://127.0.0.1:9/;http://=http://127.0.0.1:9/");
        Backtory.Core.Public.BacktoryUser.Reload();
        Scenes.Register();
    }

    static System.Net.HttpListener service;
    protected static readonly int ServicePort = 5600 + System.Environment.ProcessId % 300;

    /// <summary>Starts the leaderboard web service's replacement on this machine, once for all tests.</summary>
    protected static void StartService() => service ??= LeaderboardServer.Start(ServicePort);

    protected static GameObject Obj(string name) => Scenes.Find(name);
    protected static bool Active(string name) => Obj(name).activeInHierarchy;
    protected static string Text(string name) => Obj(name).GetComponent<Text>().text;
    protected static void Send(string name, string method, object arg = null) => Obj(name).SendMessage(method, arg);
    protected static void Wait(float seconds) => Engine.Run(seconds);
    protected static float X(string name) => Obj(name).transform.position.x;
    protected static double Now => new dailyMoney().ConvertDateTimeToSeconds(System.DateTime.Now);

    /// <summary>Holds the castle's right (or left) button for that long, then releases it.</summary>
    protected static void Walk(bool right, float seconds)
    {
        Send("player", right ? "SetRight" : "SetLeft", true);
        Wait(seconds);
        Send("player", right ? "SetRight" : "SetLeft", false);
    }
}
