// Stand-in for Google Play Games: sign-in succeeds, the best score reported is kept for each
// leaderboard, and the leaderboard is printed where a phone would show it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
        readonly Dictionary<string, long> best = new Dictionary<string, long>();

        public static void Activate() => Social.Active = Instance;
        public ILocalUser localUser => this;
        public void Authenticate(Action<bool> callback) => callback(true);

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            best[board] = Math.Max(score, best.GetValueOrDefault(board));
            callback(true);
        }

        public void ShowLeaderboardUI(string board) =>
            Console.WriteLine("Leaderboard " + board + ": " + (best.TryGetValue(board, out var score) ? score.ToString() : "no scores"));
    }
}

namespace GooglePlayGames.BasicApi
{
    class Namespace { }
}
