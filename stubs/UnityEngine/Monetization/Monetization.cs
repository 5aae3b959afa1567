// Stand-in for UnityEngine.Monetization (Unity Ads): a rewarded placement is ready as soon as the
// SDK is initialised, and a shown ad plays to its end, so it finishes on a later frame with
// ShowResult.Finished and the game's callback grants the reward. Shown placements are recorded
// for a test to read.
using System.Collections.Generic;

namespace UnityEngine.Monetization
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public delegate void ShowAdFinishCallback(ShowResult finishState);

    public static class Monetization
    {
        private static bool initialized;

        // Stand-in only: each placement shown, in order, for a test to read.
        public static readonly List<string> ShownPlacements = new List<string>();

        public static void Initialize(string gameId, bool testMode)
        {
            initialized = true;
        }

        // An ad loads at once, so every placement is ready once the SDK is initialised.
        public static bool IsReady(string placementId)
        {
            return initialized;
        }

        public static PlacementContent GetPlacementContent(string placementId)
        {
            if (!IsReady(placementId))
                return null;
            return new ShowAdPlacementContent(placementId);
        }

        // Stand-in only: a test calls this to start clean (not initialised, nothing shown); a
        // device restart (Engine.Reset) does not reach these statics.
        public static void Reset()
        {
            Restart();
            ShownPlacements.Clear();
        }

        // A device restart ends the SDK's process: it must be initialised again.
        internal static void Restart()
        {
            initialized = false;
        }
    }

    public class PlacementContent
    {
        internal readonly string placementId;

        internal PlacementContent(string placementId)
        {
            this.placementId = placementId;
        }
    }

    public class ShowAdPlacementContent : PlacementContent
    {
        internal ShowAdPlacementContent(string placementId) : base(placementId)
        {
        }

        // The ad is watched to its end; the player never skips it.
        public void Show(ShowAdFinishCallback cb)
        {
            Monetization.ShownPlacements.Add(placementId);
            Engine.Defer(() => cb(ShowResult.Finished));
        }
    }
}
