// Stand-in for UnityEngine.SocialPlatforms.ISocialPlatform: what a social platform answers for
// the calls that UnityEngine.Social hands on to Social.Active.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }

        void ReportProgress(string achievementID, double progress, Action<bool> callback);

        void ReportScore(long score, string board, Action<bool> callback);

        void ShowAchievementsUI();

        void ShowLeaderboardUI();
    }
}
