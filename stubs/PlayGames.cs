// Stand-in for the Google Play Games plug-in: a local player signs in at once, and the scores
// reported while signed in are kept by leaderboard and printed by ShowLeaderboardUI.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform();
        public static bool DebugLogEnabled;
        readonly Dictionary<string, List<long>> Scores = new Dictionary<string, List<long>>();
        bool SignedIn;

        public static void InitializeInstance(PlayGamesClientConfiguration _Config) { }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser => this;

        /// <summary>
        /// Sign-in always succeeds at once, with no UI, and the callback runs within the call.
        /// </summary>
        public void Authenticate(Action<bool> _Callback)
        {
            SignedIn = true;
            Console.WriteLine("PlayGamesPlatform: local player signed in");
            _Callback(true);
        }

        public void ReportScore(long _Score, string _Board, Action<bool> _Callback)
        {
            if (SignedIn)
            {
                if (!Scores.ContainsKey(_Board))
                    Scores[_Board] = new List<long>();
                Scores[_Board].Add(_Score);
            }
            _Callback(SignedIn);
        }

        /// <summary>
        /// Prints the kept scores, highest first, instead of opening a leaderboard screen.
        /// </summary>
        public void ShowLeaderboardUI()
        {
            foreach (var Board in Scores)
                Console.WriteLine("Leaderboard " + Board.Key + ": " + string.Join(", ", Board.Value.OrderByDescending(s => s)));
        }
    }
}
