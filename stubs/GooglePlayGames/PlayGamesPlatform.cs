// Stand-in for Google Play Games' PlayGamesPlatform: the social platform that the game activates
// for sign-in, leaderboards, achievements and saved games. Sign-in succeeds for the one local
// player whose id is a setting and answers on a later frame; scores, achievements, saved games
// written and the UI the game asks for are recorded for the tests; saved games are kept by
// SavedGameClient, the cloud.
// Nothing here goes over a network.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        // Setting: the id of the player signed in to Play Games on this device.
        public static string PlayerId = Environment.GetEnvironmentVariable("GPG_PLAYER_ID") ?? "local-player";

        // Stand-in only: what reached Play Games, for the tests to read. Like the account and its
        // cloud, these outlive a device restart (Engine.Reset); Reset empties them.
        public static readonly List<(string board, long score)> ReportedScores = new List<(string board, long score)>();
        public static readonly List<(string id, double progress)> ReportedAchievements = new List<(string id, double progress)>();
        public static readonly List<string> ShownUI = new List<string>();
        public static readonly List<(string file, int bytes)> WrittenSavedGames = new List<(string file, int bytes)>();

        private static PlayGamesPlatform instance;

        private readonly PlayGamesLocalUser user = new PlayGamesLocalUser();
        private readonly SavedGameClient savedGame;

        private PlayGamesPlatform()
        {
            savedGame = new SavedGameClient(user);
        }

        // Only written by the game; this stand-in has no extra logging to switch on.
        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null)
                    instance = new PlayGamesPlatform();
                return instance;
            }
        }

        // The game calls this before every sign-in; the platform made first stays, so a sign-in
        // is not lost to a second call. The default configuration carries nothing to apply.
        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            if (instance == null)
                instance = new PlayGamesPlatform();
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        // Stand-in only: a test calls this to start clean: no platform activated, nobody signed in,
        // nothing recorded and an empty cloud.
        public static void Reset()
        {
            Restart();
            ReportedScores.Clear();
            ReportedAchievements.Clear();
            ShownUI.Clear();
            WrittenSavedGames.Clear();
            SavedGameClient.cloud.Clear();
        }

        // A device restart ends the game's session with Play Games: no platform activated and
        // nobody signed in until the game signs in again; the account and its cloud stay.
        internal static void Restart()
        {
            instance = null;
            Social.Active = null;
        }

        // Stand-in only: what the cloud holds in the named saved game of the player PlayerId, or
        // null when there is no such file.
        public static byte[] CloudData(string filename)
        {
            return SavedGameClient.Read(PlayerId, filename);
        }

        public ILocalUser localUser
        {
            get { return user; }
        }

        public ISavedGameClient SavedGame
        {
            get { return savedGame; }
        }

        // Where Play Games draws its sign-in popups; this stand-in draws none.
        public void SetGravityForPopups(Gravity gravity)
        {
        }

        public void SignOut()
        {
            user.SignOut();
        }

        // A signed-out player's scores and achievements go nowhere and the callback hears false.
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            bool sent = user.authenticated;
            if (sent)
                ReportedScores.Add((board, score));
            Engine.Defer(() => callback(sent));
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            bool sent = user.authenticated;
            if (sent)
                ReportedAchievements.Add((achievementID, progress));
            Engine.Defer(() => callback(sent));
        }

        // The Play Games screens open only for a signed-in player.
        public void ShowAchievementsUI()
        {
            if (user.authenticated)
                ShownUI.Add("ShowAchievementsUI");
        }

        public void ShowLeaderboardUI()
        {
            if (user.authenticated)
                ShownUI.Add("ShowLeaderboardUI");
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            if (user.authenticated)
                ShownUI.Add("ShowLeaderboardUI(" + leaderboardId + ")");
        }
    }

    // The player on this device. Sign-in always succeeds, for the player PlayGamesPlatform.PlayerId
    // names at that moment, and is answered on a later frame as the account picker would.
    internal sealed class PlayGamesLocalUser : ILocalUser
    {
        private string signedInId;

        public bool authenticated
        {
            get { return signedInId != null; }
        }

        public string id
        {
            get { return signedInId ?? string.Empty; }
        }

        public void Authenticate(Action<bool> callback)
        {
            Engine.Defer(() =>
            {
                signedInId = PlayGamesPlatform.PlayerId;
                callback(true);
            });
        }

        internal void SignOut()
        {
            signedInId = null;
        }
    }
}
