// Stand-in for the tile game's online match server (the game's server is not rebuilt): it carries
// the picks between the two players of one match. Player 1 is this client; the other player's
// picks come from the host (the example's opponent command) through OpponentPicks.
using System;
using UnityEngine;

namespace OnlineMatch
{
    public static class Match
    {
        static Action<string> onOpponentPick;

        public static bool Joined => onOpponentPick != null;

        public static void Join(Action<string> opponentPick)
        {
            onOpponentPick = opponentPick;
            Debug.Log("match: joined");
        }

        public static void Leave() => onOpponentPick = null;

        public static void SendPick(string block) => Debug.Log("match: player 1 picked " + block);

        public static void OpponentPicks(string block)
        {
            Debug.Log("match: player 2 picked " + block);
            onOpponentPick?.Invoke(block);
        }
    }
}
