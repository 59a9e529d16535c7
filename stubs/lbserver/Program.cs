// Replacement for the leaderboard web service that LeaderboardApi posts to (a server that can't be
// reached here): a small HTTP server on 127.0.0.1, the port on its command line, keeping players
// and scores in memory. It answers by the end of the path, whatever host the request was meant for.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;

public static class LeaderboardServer
{
    class Player { public string id, name, password; }

    static readonly List<Player> players = new List<Player>();
    static readonly Dictionary<(string board, string user), int> scores = new Dictionary<(string, string), int>();

    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
        Start(port);
        Console.WriteLine("leaderboard replacement on http://127.0.0.1:" + port + "/");
        Thread.Sleep(Timeout.Infinite);
    }

    public static HttpListener Start(int port)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (HttpListenerException) { return; }
                catch (ObjectDisposedException) { return; }
                lock (players) Answer(context);
            }
        }) { IsBackground = true }.Start();
        return listener;
    }

    static void Answer(HttpListenerContext context)
    {
        var request = context.Request;
        var form = new System.IO.StreamReader(request.InputStream).ReadToEnd().Split('&', StringSplitOptions.RemoveEmptyEntries)
            .Select(p => p.Split('=', 2)).ToDictionary(p => Uri.UnescapeDataString(p[0]), p => p.Length > 1 ? Uri.UnescapeDataString(p[1].Replace('+', ' ')) : "");
        string Field(string name) => form.TryGetValue(name, out var v) ? v : "";
        string path = request.Url.AbsolutePath;
        object reply;
        if (path == "/")
            reply = new { code = 1, message = "ok" };
        else if (string.IsNullOrEmpty(request.Headers["DeveloperToken"]) || string.IsNullOrEmpty(request.Headers["GameToken"]))
            reply = new { code = -1, message = "DeveloperToken and GameToken are required" };
        else if (path.EndsWith("/account/register/username"))
            reply = Register(Field("Username"), Field("Password"));
        else if (path.EndsWith("/game/score/submit"))
        {
            scores[(Field("LeaderboardId"), Field("UserId"))] = int.Parse(Field("Score"));
            reply = new { code = 1, message = "score submitted" };
        }
        else if (path.EndsWith("/game/score/get/top/unmasked"))
            reply = Top(Field("LeaderboardId"), Field("UserId"), int.Parse(Field("Count")));
        else
        {
            context.Response.StatusCode = 404;
            reply = new { code = -404, message = "not found" };
        }
        var body = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(reply));
        context.Response.ContentType = "application/json";
        context.Response.OutputStream.Write(body);
        context.Response.Close();
    }

    static object Register(string name, string password)
    {
        if (name == "") return new { code = -2, message = "username required" };
        if (password.Length < 6) return new { code = -16, message = "password too short" };
        if (players.Any(p => p.name == name)) return new { code = 2, message = "username taken" };
        var player = new Player { id = Guid.NewGuid().ToString("N"), name = name, password = password };
        players.Add(player);
        return new { code = 1, message = "registered", data = new { userId = player.id } };
    }

    static object Top(string board, string userId, int count)
    {
        var ranked = scores.Where(s => s.Key.board == board).OrderByDescending(s => s.Value)
            .Select(s => new { userName = players.FirstOrDefault(p => p.id == s.Key.user)?.name ?? s.Key.user, score = s.Value, user = s.Key.user }).ToList();
        int rank = ranked.FindIndex(s => s.user == userId) + 1;
        return new
        {
            code = 1,
            message = "top scores",
            data = new { scores = ranked.Take(count).Select(s => new { s.userName, s.score }), myPlace = new { rank } },
        };
    }
}
