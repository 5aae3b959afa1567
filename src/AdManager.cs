/*
 * Manages the game's ads through a singleton found in the scene: a Google Mobile Ads banner, two
 * interstitials, and rewarded video from Unity Monetization and Mintegral. Init creates the ad
 * objects and subscribes their events, and every other call depends on it having run. Before Init,
 * the banner and interstitial methods return early because their fields are null. A removed-ads
 * flag blocks banner and interstitial loading and display, and a hiding flag lets a timed
 * coroutine hold the banner back. For rewarded video, callers set a request type first, and the
 * completion handlers grant either gold or a game continue, then count the view. A black wait
 * frame covers the menu while an ad opens and is cleared by the outcome handlers or by a
 * two-second timer.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Monetization;
using System;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;
using GoogleMobileAds.Api;

public class AdManager : MonoBehaviour
{
    /// <summary>
    /// Cached by getInstance; stays null until the first lookup finds an AdManager in the scene.
    /// </summary>
    private static AdManager instance;
    private InterstitialAd interstitial;
    private InterstitialAd interstitialTitle;
    private BannerView banner;

    /// <summary>
    /// Set through SetAdRequestType before a rewarded video is shown. The reward handlers read it
    /// to choose between gold and a game continue, and any other value adds only the reward count.
    /// </summary>
    private DataMaster.AdRequestType adRequestType;
    /// <summary>
    /// When true, banner and interstitial requests and shows return early, a banner that finishes
    /// loading is hidden, and the title interstitial reports not loaded. Rewarded video ignores it.
    /// </summary>
    private bool isRemovedAds;
    /// <summary>
    /// True during the three-second window of PlayHideLoginBanner; while it is set, LoadBannerAD
    /// and OnLoadedBannerAD leave the banner hidden.
    /// </summary>
    private bool isHiding;
    /// <summary>
    /// Cycles through 0 to 4 via AddAdCount and is exposed read-only through AdCount.
    /// </summary>
    private int adCount;
    /// <summary>
    /// Chooses which rewarded network LoadRewardAD tries first: an even value after incrementing
    /// prefers Mintegral, an odd one prefers Unity.
    /// </summary>
    private int adViewingCount;

    private string adAppId = "YOUR_ADMOB_APP_ID";
    private string bannerAdId = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
    private string interstitialAdId = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";
    private string interstitialTitleAdId = "YOUR_ADMOB_INTERSTITIAL_TITLE_AD_UNIT_ID";

    private string adUnit = "YOUR_MINTEGRAL_AD_UNIT_ID";
    /// <summary>
    /// Unity Monetization placement id passed to IsReady and GetPlacementContent.
    /// </summary>
    private string adUnityUnit = "rewardedVideo";

    private string adAppIdEditor = "unexpected_platform";

    public static AdManager getInstance{
        get{
            // if the instance doesn't exist ...
            if (instance == null) {
                // If no AdManager exists the getter returns null and searches again on the next
                // access.
                instance = FindObjectOfType(typeof(AdManager)) as AdManager;
            }
            // return the instance
            return instance;
        }
    }

    public int AdCount{
        get { return adCount; }
    }

    void Start () {
    }

    /// <summary>
    /// Must run before any preload or show call. The handlers registered here make a closed
    /// interstitial reload itself and let a loaded banner decide whether to appear.
    /// </summary>
    public void Init()
    {
        isHiding = false;

        // Init AdMob
        MobileAds.Initialize(adAppId);

        // Creating the BannerView does not load it; PreLoadBannerAD sends the request, and
        // OnLoadedBannerAD then shows or hides it.
        banner = new BannerView(bannerAdId, AdSize.Banner, AdPosition.Top);
        banner.OnAdLoaded += OnLoadedBannerAD;

        interstitial = new InterstitialAd(interstitialAdId);
        interstitial.OnAdClosed += OnCloseInterstitialAD;
        // Leaving the app through the ad is handled like closing it, so the next interstitial is
        // requested either way.
        interstitial.OnAdLeavingApplication += OnCloseInterstitialAD;

        interstitialTitle = new InterstitialAd(interstitialTitleAdId);
        interstitialTitle.OnAdClosed += OnCloseInterstitialTitleAD;
        interstitialTitle.OnAdLeavingApplication += OnCloseInterstitialTitleAD;

        // Init Unity Ads
        Monetization.Initialize("YOUR_UNITY_GAME_ID", false);

        // Init Mintegral Ads
        MintegralManager.onRewardedVideoLoadedEvent += OnRewardedVideoLoadedEvent;
        // These Mintegral events are static, so the subscriptions keep this object attached until
        // DestroyManager removes them.
        MintegralManager.onRewardedVideoFailedEvent += OnRewardedVideoFailedEvent;
        MintegralManager.onRewardedVideoShownFailedEvent += OnRewardedVideoShownFailedEvent;

        MintegralManager.onRewardedVideoShownEvent += OnRewardedVideoShownEvent;
        MintegralManager.onRewardedVideoClickedEvent += OnRewardedVideoClickedEvent;
        MintegralManager.onRewardedVideoClosedEvent += OnRewardedVideoClosedEvent;

        MintegralConfig.initialMTGSDK("YOUR_MINTEGRAL_APP_ID", "YOUR_MINTEGRAL_APP_KEY");
        string[] adUnits = {adUnit};
        // Registers the single rewarded unit with the Mintegral plugin; PreLoadRewardAD and the
        // handlers request videos for this same unit.
        Mintegral.loadRewardedVideoPluginsForAdUnits(adUnits);
    }

    public void SetRemoveAds(bool isOn)
    {
        isRemovedAds = isOn;
    }

    private AdRequest CreateAdRequest()
    {
        return new AdRequest.Builder()
            .Build();
    }

    public void HideAllAds()
    {
        if(banner != null)
            banner.Hide();
    }

    // Banner - Start
    public void PreLoadBannerAD()
    {
        if (isRemovedAds)
            return;

        if (banner == null)
            return;

        // Only loads; display happens in OnLoadedBannerAD once the load event fires.
        banner.LoadAd(this.CreateAdRequest());
    }

    public void LoadBannerAD()
    {
        if (isRemovedAds)
            return;
        
        if (banner == null)
            return;

        // Keeps the banner hidden while PlayHideLoginBanner's timer runs; the coroutine calls this
        // again when the window ends.
        if (isHiding)
            return;

        banner.Show();
    }

    public void HideBannerAD()
    {
        if (banner == null)
            return;

        banner.Hide();
    }

    public void OnLoadedBannerAD(object sender, EventArgs args)
    {
        if (banner == null)
            return;

        // If removal was switched on after the request was sent, a late load is hidden rather than
        // shown.
        if(isRemovedAds)
        {
            banner.Hide();
            return;
        }
        if (isHiding)
            return;

        banner.Show();
    }

    public void DestroyManager()
    {
        // Stops any running coroutine of this component, such as the banner timer or wait-frame
        // delays, so none resumes after the ads are destroyed.
        StopAllCoroutines();

        if (banner != null) {
            banner.OnAdLoaded -= OnLoadedBannerAD;
            banner.Destroy();
        }

        if (interstitial != null) {
            interstitial.OnAdClosed -= OnCloseInterstitialAD;
            interstitial.OnAdLeavingApplication -= OnCloseInterstitialAD;
            interstitial.Destroy();
        }

        if (interstitialTitle != null) {
            interstitialTitle.OnAdClosed -= OnCloseInterstitialTitleAD;
            interstitialTitle.OnAdLeavingApplication -= OnCloseInterstitialTitleAD;
            interstitialTitle.Destroy();
        }

        // Removing the static handlers stops Mintegral from calling back into this component after
        // teardown.
        MintegralManager.onRewardedVideoLoadedEvent -= OnRewardedVideoLoadedEvent;
        MintegralManager.onRewardedVideoFailedEvent -= OnRewardedVideoFailedEvent;
        MintegralManager.onRewardedVideoShownFailedEvent -= OnRewardedVideoShownFailedEvent;

        MintegralManager.onRewardedVideoShownEvent -= OnRewardedVideoShownEvent;
        MintegralManager.onRewardedVideoClickedEvent -= OnRewardedVideoClickedEvent;
        MintegralManager.onRewardedVideoClosedEvent -= OnRewardedVideoClosedEvent;
    }

    public void HideLoginBanner()
    {
        if (isRemovedAds)
            return;
        // Returns before starting the timer when ads are removed, since the banner is never shown
        // then.
        StartCoroutine(PlayHideLoginBanner());
    }

    IEnumerator PlayHideLoginBanner()
    {
        // Set before hiding so a banner load that completes during the wait does not show it
        // again.
        isHiding = true;
        HideBannerAD();
        
        // Example: if called at time t, the banner stays hidden until t+3 s, then isHiding clears
        // and LoadBannerAD shows it unless ads were removed meanwhile.
        yield return new WaitForSeconds(3.0f);        

        isHiding = false;

        LoadBannerAD();
    }
    // Banner - End
    
    // Interstitial - Start
    public void SetAdRequestType(DataMaster.AdRequestType type)
    {
        // Call this before LoadRewardAD. The value is read only when a video completes, so
        // changing it while a video plays changes which reward is granted.
        adRequestType = type;
    }

    public void PreLoadInterstitialAD()
    {
        if (isRemovedAds)
            return;

        if (interstitial == null)
            return;

        interstitial.LoadAd(CreateAdRequest());
    }

    public void LoadInterstitialAD()
    {
        if (isRemovedAds)
            return;

        if (interstitial == null)
            return;

        // If nothing is loaded yet the call only starts a load, so the first request after startup
        // may show nothing.
        if (interstitial.IsLoaded())
            interstitial.Show();
        else
            PreLoadInterstitialAD();
    }

    public void OnCloseInterstitialAD(object sender, EventArgs args) {
        // Requests the next interstitial at once so a later LoadInterstitialAD can show it
        // immediately.
        PreLoadInterstitialAD();
    }
    // Interstitial - End

    // InterstitialTitle - Start
    public void PreLoadInterstitialTitleAD()
    {
    }

    public bool IsLoadedInterstitialTitleAD()
    {
        if (isRemovedAds)
            return false;

        if (interstitialTitle == null)
            return false;

        return interstitialTitle.IsLoaded();
    }

    public void LoadInterstitialTitleAD()
    {
    }

    public void OnCloseInterstitialTitleAD(object sender, EventArgs args)
    {
    }
    // InterstitialTitle - End

    // Reward Video - Start
    public void PreLoadRewardAD()
    {
        // Mintegral only; Unity Monetization content is not requested here.
        Mintegral.requestRewardedVideo(adUnit);
    }

    public void LoadRewardAD()
    {
        // Starts the two-second black wait frame before a network is chosen; it clears itself even
        // if no ad is shown.
        StartCoroutine(ADOpenDelay());

        // Wraps to 0 instead of counting past 100000. Example: 99999 becomes 100000 (even,
        // Mintegral first), the next call resets it to 0 (even again), then 1.
        if(adViewingCount >= 100000)
        {
            adViewingCount = 0;
        }
        else
        {
            adViewingCount++;
        }

        // Example: the first call raises 0 to 1 (odd) and tries Unity first; the second raises 1
        // to 2 (even) and tries Mintegral first, so the networks alternate.
        if (adViewingCount % 2 == 0)
        {
            if (Mintegral.isVideoReadyToPlay(adUnit))
            {
                Mintegral.showRewardedVideo(adUnit, "rewardid", "userId");
            }
            else
            {
                // Requests a Mintegral video for a later call and falls back to Unity for this
                // one; if neither is ready nothing is shown.
                Mintegral.requestRewardedVideo(adUnit);
                if (Monetization.IsReady(adUnityUnit))
                {
                    ShowAdPlacementContent ad = null;
                    ad = Monetization.GetPlacementContent(adUnityUnit) as ShowAdPlacementContent;

                    if (ad != null)
                    {
                        ad.Show(HandleShowResult);
                    }
                }
            }
        }
        else
        {
            // Unity-first mirror of the even branch; when Unity is not ready and Mintegral has no
            // video, only a Mintegral request is made.
            if (Monetization.IsReady(adUnityUnit))
            {
                ShowAdPlacementContent ad = null;
                ad = Monetization.GetPlacementContent(adUnityUnit) as ShowAdPlacementContent;

                if (ad != null)
                {
                    ad.Show(HandleShowResult);
                }
            }
            else
            {
                if (Mintegral.isVideoReadyToPlay(adUnit))
                {
                    Mintegral.showRewardedVideo(adUnit, "rewardid", "userId");
                }
                else
                {
                    Mintegral.requestRewardedVideo(adUnit);
                }
            }
        }
    }

    /// <summary>
    /// Unity Ads completion callback. Only Finished grants a reward; Skipped and Failed just drop
    /// the wait frame and log.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            if (adRequestType == DataMaster.AdRequestType.ReceiveGold)
            {
                MenuManager.getInstance.SetWaitFrameBlack(false);
                StartCoroutine("PlayGoldRewardEffect");
                PlayerInfoManager.getInstance.GetAdReward(false);
            }
            else if (adRequestType == DataMaster.AdRequestType.ContinueGame)
            {
				// Continue is called only when a GameMaster instance is present; otherwise only
				// the reward count is added.
				if (GameMaster.getInstance)
				{
                    GameMaster.getInstance.Continue(true);
				}
            }
            PlayerInfoManager.getInstance.AddAdRewardCount();
        }
        else if (result == ShowResult.Skipped)
        {
            MenuManager.getInstance.SetWaitFrameBlack(false);
            Debug.Log("The ad was skipped before reaching the end.");
        }
        else if (result == ShowResult.Failed)
        {
            MenuManager.getInstance.SetWaitFrameBlack(false);
            Debug.LogError("The ad failed to be shown.");
        }
    }

    /// <summary>
    /// Shows the wait frame for two seconds after a zero-length wait, then hides it. The fixed
    /// timeout clears the frame even if no ad callback arrives.
    /// </summary>
    private IEnumerator ADOpenDelay()
    {
        yield return new WaitForSeconds(0.0f);

		MenuManager.getInstance.SetWaitFrameBlack(true);

		yield return new WaitForSeconds(2.0f);

		MenuManager.getInstance.SetWaitFrameBlack(false);
    }

    /// <summary>
    /// Same two-second wait frame, started when a rewarded video fails to load.
    /// </summary>
    private IEnumerator ADFailDelay()
    {
        yield return new WaitForSeconds(0.0f);

        MenuManager.getInstance.SetWaitFrameBlack(true);

        yield return new WaitForSeconds(2.0f);

        MenuManager.getInstance.SetWaitFrameBlack(false);
    }
    
    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        StartCoroutine(ADFailDelay());
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
    }

    /// <summary>
    /// Closing requests the next Mintegral video and removes the wait frame; rewards come from
    /// HandleRewardBasedVideoRewarded, not from here.
    /// </summary>
    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        PreLoadRewardAD();

        MenuManager.getInstance.SetWaitFrameBlack(false);
    }

    /// <summary>
    /// Same reward rules as the Finished case of HandleShowResult: gold through
    /// PlayGoldRewardEffect and GetAdReward, or a continue, then the count.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        if (adRequestType == DataMaster.AdRequestType.ReceiveGold)
        {
            MenuManager.getInstance.SetWaitFrameBlack(false);
            StartCoroutine("PlayGoldRewardEffect");
            PlayerInfoManager.getInstance.GetAdReward(false);
        }
        else if (adRequestType == DataMaster.AdRequestType.ContinueGame)
        {
			if (GameMaster.getInstance)
			{
                GameMaster.getInstance.Continue(true);
			}
        }
        PlayerInfoManager.getInstance.AddAdRewardCount();
    }

    /// <summary>
    /// Clears the wait frame and closes ad-related menu and player-info UI; the clear-gold button
    /// handler runs only while IsGaming is true and a UIManager is present.
    /// </summary>
    public void OnFinishedRewardAd()
    {
        MenuManager.getInstance.SetWaitFrameBlack(false);
		MenuManager.getInstance.OnClickedAdButton();
		PlayerInfoManager.getInstance.OnClickedStoreAdButton();
		PlayerInfoManager.getInstance.HideRewardStepPopup();
        if (PlayerInfoManager.getInstance.IsGaming && UIManager.getInstance)
            UIManager.getInstance.OnClickedClearGoldButton();
    }

    /// <summary>
    /// Started by name from the reward handlers, so renaming this method breaks those
    /// StartCoroutine calls without a compile error.
    /// </summary>
    private IEnumerator PlayGoldRewardEffect()
    {
        OnFinishedRewardAd();

		PlayerInfoManager.getInstance.ShowGoldRewardPopup(0);

		// Example: the gold sound plays 0.3 s after the popup, and the last wait-frame clear comes
		// 0.6 s after the start.
		yield return new WaitForSeconds(0.3f);
		AudioManager.getInstance.PlayGetGoldSE();

        MenuManager.getInstance.SetWaitFrameBlack(false);

        yield return new WaitForSeconds(0.3f);

		MenuManager.getInstance.SetWaitFrameBlack(false);
    }
    
    /// <summary>
    /// Handled like closing: requests the next Mintegral video and removes the wait frame.
    /// </summary>
    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        PreLoadRewardAD();
        MenuManager.getInstance.SetWaitFrameBlack(false);
    }
    // Reward Video - End

    public void ResetAdCount()
    {
        adCount = 0;
    }

    public void AddAdCount()
    {
        adCount++;
        // Example: at 4 the next call makes 5, which exceeds 4 and resets to 0, so AdCount only
        // takes values 0 to 4.
        if(adCount > 4)
        {
            ResetAdCount();
        }
    }

    #region Mintegral Events

    void OnRewardedVideoLoadedEvent(string adUnitId)
    {
        Debug.Log("onRewardedVideoLoadedEvent: " + adUnitId);
    }

    void OnRewardedVideoFailedEvent(string errorMsg)
    {
        Debug.Log("onRewardedVideoFailedEvent: " + errorMsg);
    }

    void OnRewardedVideoShownFailedEvent(string adUnitId)
    {
        Debug.Log("onRewardedVideoShownFailedEvent: " + adUnitId);
    }

    void OnRewardedVideoShownEvent()
    {
        Debug.Log("onRewardedVideoShownEvent");
    }

    void OnRewardedVideoClickedEvent(string adUnitId)
    {
        Debug.Log("onRewardedVideoClickedEvent: " + adUnitId);
    }

    void OnRewardedVideoClosedEvent(MintegralManager.MTGRewardData rewardData)
    {
        // Only a closed video with converted set grants a reward; otherwise the wait frame is
        // dropped and nothing is given.
        if (rewardData.converted)
        {
            Debug.Log("onRewardedVideoClosedEvent: " + rewardData.ToString());

            if (adRequestType == DataMaster.AdRequestType.ReceiveGold)
            {
                MenuManager.getInstance.SetWaitFrameBlack(false);
                StartCoroutine("PlayGoldRewardEffect");
                PlayerInfoManager.getInstance.GetAdReward(false);
            }
            else if (adRequestType == DataMaster.AdRequestType.ContinueGame)
            {
                MenuManager.getInstance.SetWaitFrameBlack(false);
				if (GameMaster.getInstance)
				{
                    GameMaster.getInstance.Continue(true);
				}
            }
            PlayerInfoManager.getInstance.AddAdRewardCount();
        }
        else
        {
            MenuManager.getInstance.SetWaitFrameBlack(false);
            Debug.Log("onRewardedVideoClosedEvent: No Reward");
        }
        // Runs on both paths so a fresh Mintegral video is loading for the next LoadRewardAD.
        Mintegral.requestRewardedVideo(adUnit);
    }
    #endregion
}
