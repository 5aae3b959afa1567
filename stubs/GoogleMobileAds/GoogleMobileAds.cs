// Stand-in for GoogleMobileAds.Api (AdMob): banners and interstitials. Every load succeeds on a
// later frame. A banner is on screen while it is loaded and shown and not hidden or destroyed;
// an interstitial that is shown is used up and closes on a later frame (OnAdClosed), as when the
// player dismisses it. What is on screen and what was shown is kept for a test to read.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class MobileAds
    {
        // Nothing to start: the stand-in's ads need no SDK set-up.
        public static void Initialize(string appId)
        {
        }
    }

    public class AdRequest
    {
        private AdRequest()
        {
        }

        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    // Nothing is drawn, so a size is only a name.
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();

        private AdSize()
        {
        }
    }

    public enum AdPosition
    {
        Top
    }

    // The argument types of the game's rewarded-video handlers, which it never subscribes.
    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class Reward : EventArgs
    {
    }

    public class BannerView
    {
        private static readonly List<BannerView> banners = new List<BannerView>();

        private bool loaded;
        private bool shown;
        private bool destroyed;

        public event EventHandler<EventArgs> OnAdLoaded;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            banners.Add(this);
        }

        // Stand-in only: whether a banner is on the screen now, for a test to read.
        public static bool Visible
        {
            get { return banners.Exists(b => b.loaded && b.shown && !b.destroyed); }
        }

        public void LoadAd(AdRequest request)
        {
            Engine.Defer(() =>
            {
                if (destroyed)
                    return;
                loaded = true;
                if (OnAdLoaded != null)
                    OnAdLoaded(this, EventArgs.Empty);
            });
        }

        public void Show()
        {
            shown = true;
        }

        public void Hide()
        {
            shown = false;
        }

        public void Destroy()
        {
            destroyed = true;
            banners.Remove(this);
        }

        // Stand-in only: a test calls this to start clean (no banners); a device restart
        // (Engine.Reset) does not reach these statics.
        public static void Reset()
        {
            banners.Clear();
        }

        // A device restart takes the banners of the ended process off the screen.
        internal static void Restart()
        {
            banners.Clear();
        }
    }

    public class InterstitialAd
    {
        // Stand-in only: the ad unit of each interstitial shown, in order, for a test to read.
        public static readonly List<string> Shown = new List<string>();

        private readonly string adUnitId;
        private bool loaded;
        private bool destroyed;

        public event EventHandler<EventArgs> OnAdClosed;
        // The player never leaves the game through an ad, so this is never raised.
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Engine.Defer(() =>
            {
                if (!destroyed)
                    loaded = true;
            });
        }

        public bool IsLoaded()
        {
            return loaded && !destroyed;
        }

        // A loaded ad is shown once; the next one needs a new load.
        public void Show()
        {
            if (!IsLoaded())
                return;
            loaded = false;
            Shown.Add(adUnitId);
            Engine.Defer(() =>
            {
                if (OnAdClosed != null)
                    OnAdClosed(this, EventArgs.Empty);
            });
        }

        public void Destroy()
        {
            destroyed = true;
            loaded = false;
        }

        // Stand-in only: a test calls this to start clean (nothing shown); a device restart
        // (Engine.Reset) does not reach these statics.
        public static void Reset()
        {
            Shown.Clear();
        }
    }
}
