// Stand-in for the Mintegral SDK (global namespace: Mintegral, MintegralConfig, MintegralManager):
// rewarded videos. Once the SDK is initialised and the plugins for an ad unit are loaded, a
// request loads a video on a later frame (onRewardedVideoLoadedEvent); a loaded video is shown
// once, watched to its end, and closes on a later frame with converted = true
// (onRewardedVideoClosedEvent), so the game's handler grants the reward. Shown videos are
// recorded for a test to read.
using System;
using System.Collections.Generic;
using UnityEngine;

public class MintegralConfig
{
    internal static bool initialized;

    public static void initialMTGSDK(string appId, string appKey)
    {
        initialized = true;
    }
}

public class Mintegral
{
    private static readonly HashSet<string> pluginUnits = new HashSet<string>();
    private static readonly HashSet<string> loadedUnits = new HashSet<string>();

    // Stand-in only: the ad unit of each video shown, in order, for a test to read.
    public static readonly List<string> ShownVideos = new List<string>();

    public static void loadRewardedVideoPluginsForAdUnits(string[] adUnitIds)
    {
        foreach (string adUnitId in adUnitIds)
            pluginUnits.Add(adUnitId);
    }

    public static void requestRewardedVideo(string adUnitId)
    {
        Engine.Defer(() =>
        {
            if (!MintegralConfig.initialized || !pluginUnits.Contains(adUnitId))
            {
                MintegralManager.RaiseFailed("rewarded video plugin not loaded for " + adUnitId);
                return;
            }
            loadedUnits.Add(adUnitId);
            MintegralManager.RaiseLoaded(adUnitId);
        });
    }

    public static bool isVideoReadyToPlay(string adUnitId)
    {
        return loadedUnits.Contains(adUnitId);
    }

    // A loaded video is used up by showing it; the next one needs a new request.
    public static void showRewardedVideo(string adUnitId, string rewardId, string userId)
    {
        if (!loadedUnits.Remove(adUnitId))
        {
            Engine.Defer(() => MintegralManager.RaiseShownFailed(adUnitId));
            return;
        }
        ShownVideos.Add(adUnitId);
        MintegralManager.RaiseShown();
        Engine.Defer(() => MintegralManager.RaiseClosed(new MintegralManager.MTGRewardData { converted = true }));
    }

    // Stand-in only: a test calls this to start clean (not initialised, nothing loaded or shown,
    // no listeners left from an earlier game); a device restart (Engine.Reset) does not reach
    // these statics.
    public static void Reset()
    {
        Restart();
        ShownVideos.Clear();
    }

    // A device restart ends the SDK's process: not initialised, nothing loaded, no listeners.
    internal static void Restart()
    {
        MintegralConfig.initialized = false;
        pluginUnits.Clear();
        loadedUnits.Clear();
        MintegralManager.RemoveListeners();
    }
}

public class MintegralManager
{
    public class MTGRewardData
    {
        public bool converted;

        public override string ToString()
        {
            return "converted=" + converted;
        }
    }

    public static event Action<string> onRewardedVideoLoadedEvent;
    public static event Action<string> onRewardedVideoFailedEvent;
    public static event Action<string> onRewardedVideoShownFailedEvent;
    public static event Action onRewardedVideoShownEvent;
    // The player never clicks through a video, so this is never raised.
    public static event Action<string> onRewardedVideoClickedEvent;
    public static event Action<MTGRewardData> onRewardedVideoClosedEvent;

    internal static void RaiseLoaded(string adUnitId)
    {
        if (onRewardedVideoLoadedEvent != null)
            onRewardedVideoLoadedEvent(adUnitId);
    }

    internal static void RaiseFailed(string errorMsg)
    {
        if (onRewardedVideoFailedEvent != null)
            onRewardedVideoFailedEvent(errorMsg);
    }

    internal static void RaiseShownFailed(string adUnitId)
    {
        if (onRewardedVideoShownFailedEvent != null)
            onRewardedVideoShownFailedEvent(adUnitId);
    }

    internal static void RaiseShown()
    {
        if (onRewardedVideoShownEvent != null)
            onRewardedVideoShownEvent();
    }

    internal static void RaiseClosed(MTGRewardData rewardData)
    {
        if (onRewardedVideoClosedEvent != null)
            onRewardedVideoClosedEvent(rewardData);
    }

    // onRewardedVideoClickedEvent is never raised, so a listener left on it does nothing.
    internal static void RemoveListeners()
    {
        onRewardedVideoLoadedEvent = null;
        onRewardedVideoFailedEvent = null;
        onRewardedVideoShownFailedEvent = null;
        onRewardedVideoShownEvent = null;
        onRewardedVideoClosedEvent = null;
    }
}
