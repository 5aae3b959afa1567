// Stand-in for UnityEngine.Social: the static front of the active social platform. Every call goes
// to Social.Active, which PlayGamesPlatform.Activate sets. Before that a platform where nobody can
// sign in answers, as on a device without a social service.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        private static ISocialPlatform active;

        public static ISocialPlatform Active
        {
            get
            {
                if (active == null)
                    active = new NoPlatform();
                return active;
            }
            internal set { active = value; }
        }

        public static ILocalUser localUser
        {
            get { return Active.localUser; }
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Active.ReportProgress(achievementID, progress, callback);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }

        public static void ShowAchievementsUI()
        {
            Active.ShowAchievementsUI();
        }

        public static void ShowLeaderboardUI()
        {
            Active.ShowLeaderboardUI();
        }

        // The platform before any is activated: sign-in and reports fail on a later frame, as a
        // service that is not there answers, and there is no UI to show.
        private sealed class NoPlatform : ISocialPlatform, ILocalUser
        {
            public ILocalUser localUser
            {
                get { return this; }
            }

            public string id
            {
                get { return string.Empty; }
            }

            public bool authenticated
            {
                get { return false; }
            }

            public void Authenticate(Action<bool> callback)
            {
                Engine.Defer(() => callback(false));
            }

            public void ReportProgress(string achievementID, double progress, Action<bool> callback)
            {
                Engine.Defer(() => callback(false));
            }

            public void ReportScore(long score, string board, Action<bool> callback)
            {
                Engine.Defer(() => callback(false));
            }

            public void ShowAchievementsUI()
            {
            }

            public void ShowLeaderboardUI()
            {
            }
        }
    }
}
