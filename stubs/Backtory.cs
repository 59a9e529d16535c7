// Replacement for the Backtory backend SDK (a service that can't be reached here): a small working
// store in memory, loaded from the JSON data file that the environment variable BACKTORY_DATA names
// (else backtory.json beside the program). It keeps class rows, leaderboards and the signed-in
// user; BacktoryUser.CurrentUser is the sign-in stand-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Backtory.Core.Public
{
    public interface IBacktoryResponse
    {
        bool Successful { get; }
        int Code { get; }
        string Message { get; }
    }

    public interface IBacktoryResponse<T> : IBacktoryResponse
    {
        T Body { get; }
    }

    class Response<T> : IBacktoryResponse<T>
    {
        public bool Successful => Code == 200;
        public int Code { get; set; } = 200;
        public string Message { get; set; } = "OK";
        public T Body { get; set; }
        public static Response<T> Fail(int code, string message) => new Response<T> { Code = code, Message = message };
    }

    static class Store
    {
        static JsonObject data;

        internal static JsonObject Data => data ??= JsonNode.Parse(File.ReadAllText(
            Environment.GetEnvironmentVariable("BACKTORY_DATA") is string f && f != "" ? f : Path.Combine(AppContext.BaseDirectory, "backtory.json"))).AsObject();

        internal static JsonObject Section(string name) => Data[name] as JsonObject ?? new JsonObject();

        /// <summary>Forgets the loaded data, so the next call reads the file again.</summary>
        public static void Reload() => data = null;
    }

    public class BacktoryUser
    {
        public string Username { get; private set; }

        public static BacktoryUser CurrentUser =>
            Store.Data["currentUser"]?.GetValue<string>() is string name ? new BacktoryUser { Username = name } : null;

        public static void Reload() => Store.Reload();
    }

    public class BacktoryObject
    {
        readonly string className, id;
        readonly Dictionary<string, object> fields = new Dictionary<string, object>();

        internal BacktoryObject(string className, string id, JsonObject row)
        {
            this.className = className;
            this.id = id;
            foreach (var p in row) fields[p.Key] = p.Value?.ToString();
        }

        public object this[string key]
        {
            get => fields.TryGetValue(key, out var v) ? v : null;
            set => fields[key] = value;
        }

        /// <summary>
        /// Writes only to the data held in memory and never rewrites the file, so Reload drops
        /// every saved row, whereas the real SDK keeps the row on its server.
        /// </summary>
        public void SaveInBackground(Action<IBacktoryResponse> callback)
        {
            var rows = Store.Section("classes")[className] as JsonObject;
            if (rows == null) Store.Data["classes"]![className] = rows = new JsonObject();
            var row = new JsonObject();
            foreach (var f in fields) row[f.Key] = JsonValue.Create(f.Value?.ToString());
            rows[id] = row;
            callback(new Response<object>());
        }
    }

    public class BacktoryQuery
    {
        readonly string className;
        public BacktoryQuery(string className) { this.className = className; }

        /// <summary>
        /// The callback runs before GetInBackground returns, while the real SDK answers only after
        /// a network round trip, so a caller such as SendScore sees its save finish inside its own
        /// call here.
        /// </summary>
        public void GetInBackground(string id, Action<IBacktoryResponse<BacktoryObject>> callback) =>
            callback(Store.Section("classes")[className]?[id] is JsonObject row
                ? new Response<BacktoryObject> { Body = new BacktoryObject(className, id, row) }
                : Response<BacktoryObject>.Fail(404, "no object " + id + " in " + className));
    }

    public class BacktoryLeaderBoard
    {
        readonly string id;
        public BacktoryLeaderBoard(string id) { this.id = id; }

        public class UserBriefProfile { public string UserName { get; set; } }

        public class UserProfile
        {
            public UserBriefProfile UserBriefProfile { get; set; }
            public IList<int> Scores { get; set; }
        }

        public class LeaderBoardResponse { public IList<UserProfile> UsersProfile { get; set; } }

        public class LeaderBoardRank
        {
            public int Rank { get; set; }
            public IList<int> Scores { get; set; }
        }

        List<UserProfile> Ranked() =>
            (Store.Section("leaderboards")[id ?? ""] as JsonArray)?.Select(p => new UserProfile
            {
                UserBriefProfile = new UserBriefProfile { UserName = p["userName"].GetValue<string>() },
                Scores = p["scores"].AsArray().Select(s => s.GetValue<int>()).ToList(),
            }).OrderByDescending(p => p.Scores.FirstOrDefault()).ToList();

        public void GetTopPlayersInBackground(int count, Action<IBacktoryResponse<LeaderBoardResponse>> callback)
        {
            var ranked = Ranked();
            callback(ranked == null ? Response<LeaderBoardResponse>.Fail(404, "no leaderboard " + id)
                : new Response<LeaderBoardResponse> { Body = new LeaderBoardResponse { UsersProfile = ranked.Take(count).ToList() } });
        }

        public void GetPlayerRankInBackground(Action<IBacktoryResponse<LeaderBoardRank>> callback)
        {
            var ranked = Ranked() ?? new List<UserProfile>();
            int i = ranked.FindIndex(p => p.UserBriefProfile.UserName == BacktoryUser.CurrentUser?.Username);
            callback(i < 0 ? Response<LeaderBoardRank>.Fail(404, "no score for the current user")
                : new Response<LeaderBoardRank> { Body = new LeaderBoardRank { Rank = i + 1, Scores = ranked[i].Scores } });
        }
    }
}
