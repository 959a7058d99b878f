// Stand-in for the Google Play Games plugin: sign-in always succeeds and leaderboards are kept in memory.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        private static readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        private bool signedIn;

        public static PlayGamesPlatform Instance { get; private set; } = new PlayGamesPlatform();

        public ILocalUser localUser
        {
            get { return this; }
        }

        public bool authenticated
        {
            get { return signedIn; }
        }

        public static PlayGamesPlatform Activate()
        {
            Console.WriteLine("[PlayGames] activated");
            Social.Active = Instance;
            return Instance;
        }

        /// <summary>
        /// Sign-in never fails or shows UI here.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            signedIn = true;
            Console.WriteLine("[PlayGames] signed in");
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            // Any report replaces the stored score, even a worse one; Play Games keeps the
            // player's best.
            scores[board] = score;
            Console.WriteLine("[PlayGames] score " + score + " reported to " + board);
            callback(true);
        }

        public void ShowLeaderboardUI(string board)
        {
            Console.WriteLine("[PlayGames] leaderboard " + board + ": " + (scores.TryGetValue(board, out long score) ? score.ToString() : "no scores"));
        }

        internal static void Forget()
        {
            scores.Clear();
            Instance = new PlayGamesPlatform();
        }
    }
}
