/*
 * Runs the game's menu layer as one scene component. It scales the canvas and camera to the saved
 * display ratio, starts the analytics, ad and social plugins, and plays the title and loading
 * sequence. It keeps a paged scroll list of stage slots, fills a stage's goal panel in the info
 * popup, and moves between menu and game behind black fade transitions. Stage stars live in
 * GameProgress and are mirrored into PlayerPrefs under one key per stage from 1 to 2000. Player
 * data, shared popups, login, cloud saves and ads go through PlayerInfoManager, GPGManager and
 * AdManager, whose callbacks come back into OnSavedData, OnLoadedStringData, OnLoadedData and
 * LoginSuccess. The normal order is Awake, Start and Init, then PlayTitleUI, PlayTitleTouch after
 * the title tap, and StageStart and OnClickStageEndButton around each game.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Facebook.Unity;
using IgaworksUnityAOS;
using JsonFx.Json;
using uTools;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Monetization;
using UnityEngine.SceneManagement;

/// <summary>
/// getInstance returns the first MenuManager that FindObjectOfType finds, so every other manager
/// and button that goes through it relies on the scene holding a single instance. Most settings and
/// counters this class changes are written to PlayerPrefs and saved at once, rather than kept only
/// in fields.
/// </summary>
public class MenuManager : MonoBehaviour
{
    #region define
    /// <summary>
    /// Holds the result of the first successful lookup by getInstance and stays null until
    /// something asks for the instance.
    /// </summary>
    static MenuManager instance;
    public static MenuManager getInstance 
    {
        get 
        {
            // Unity's overloaded null check also treats a destroyed component as null, so the
            // scene search runs again after the cached instance is destroyed. When no MenuManager
            // exists, callers receive null.
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(MenuManager)) as MenuManager;
            }
            return instance;
        }
    }
    /// <summary>
    /// Read-only view of userId. Start fills it from the LastUserId key or a fresh GUID, and
    /// LoginSuccess may replace it with the login ID.
    /// </summary>
    public string UserId
    {
        get
        {
            return userId;
        }
    }
    #endregion

    #region Variable

	// Display Ratio
	[SerializeField]
	CanvasScaler canvasScaler;

	// Stage Slot List
	[SerializeField]
	SlotStage[] slotStage;

	// Game Object
	[SerializeField]
	GameObject objCanvas;
	[SerializeField]
	GameObject objInfoPopup;
	[SerializeField]
    GameObject objInfoRankPopup;
	[SerializeField]
	GameObject objRankSelectPopup;
	[SerializeField]
	GameObject objDailyRewardResultPopup;
	[SerializeField]
	GameObject objAllClearPopup;
	[SerializeField]
	GameObject objEventPopup;
	[SerializeField]
    GameObject objTipPopup;
	[SerializeField]
	GameObject objInfoGoalStars;
    [SerializeField]
    GameObject objInfoGoalSpecials;
	[SerializeField]
	GameObject objInfoGoalScore;
    [SerializeField]
    GameObject objInfoGoalBoss;
	[SerializeField]
	GameObject objInfoGoalRock;
    [SerializeField]
    GameObject objInfoGoalBat;
	[SerializeField]
	GameObject objInfoGoalGhost;
	[SerializeField]
	GameObject objInfoGoalJelly;
	[SerializeField]
	GameObject objInfoGoalFrog;
	[SerializeField]
	GameObject objInfoGoalIce;
	[SerializeField]
	GameObject objInfoGoalWeb;
	[SerializeField]
	GameObject objInfoGoalJail;
	[SerializeField]
	GameObject objInfoGoalReaper;
    [SerializeField]
    GameObject objInfoGoalTimeBomb;
	[SerializeField]
	GameObject objInfoGoalDrop;
	[SerializeField]
	GameObject objInfoGoalUFO;
	[SerializeField]
	GameObject objInfoGoalOver;
	[SerializeField]
	GameObject objInfoGoalCombo;
	/// <summary>
	/// One object per earned star in the info popup. SetMissionInfoFrameUI activates the first N of
	/// them for a stage holding N stars.
	/// </summary>
	[SerializeField]
	GameObject[] objScoreStar = new GameObject[3];
	[SerializeField]
	GameObject objOptionPopup;
	[SerializeField]
	GameObject objSavePopup;
	[SerializeField]
	GameObject objOptionLangPopup;
    [SerializeField]
    GameObject objCouponPopup;
    [SerializeField]
    GameObject objCouponResultPopup;
    [SerializeField]
	GameObject objCouponButton;
	[SerializeField]
	GameObject objMainGame;
	[SerializeField]
	GameObject objMainGameUI;
	[SerializeField]
	GameObject objMainMenuUI;
	[SerializeField]
	GameObject objMenuTitleUI;
	[SerializeField]
	GameObject objMenuStageUI;
	[SerializeField]
	GameObject objTouchScreenText;
	[SerializeField]
	GameObject objTitleButton;
	[SerializeField]
	GameObject objAllBlackFrame;
	[SerializeField]
	GameObject objTouchBlockInvisible;
	[SerializeField]
	GameObject objTouchBlockBlack;
	[SerializeField]
	GameObject objUnlockStageFrame;
	[SerializeField]
	GameObject objExitGamePopup;
	[SerializeField]
	GameObject objUpdateGamePopup;
	[SerializeField]
	GameObject objOptionSaveOkButton;
	[SerializeField]
	GameObject objOptionSaveOkCancelButtons;
	[SerializeField]
	GameObject objOptionLoadOkCancelButtons;
	[SerializeField]
	GameObject objFirstFocusHand;
	[SerializeField]
	GameObject objLoadBar;
    [SerializeField]
    GameObject objInfoAllClearMark;
    [SerializeField]
    GameObject[] objInfoStarAllClearMark = new GameObject[Convert.ToInt32(DataMaster.BallType.End)];
    [SerializeField]
	GameObject[] objMissionInfoStepLock = new GameObject[2];
	[SerializeField]
	GameObject[] objMissionInfoStepMark = new GameObject[3];
	[SerializeField]
	GameObject[] objMissionInfoStepButtons = new GameObject[3];
	[SerializeField]
	GameObject[] objMissionInfoCountImage = new GameObject[3];
	[SerializeField]
    GameObject objMissionStepTutoArrow;
	/// <summary>
	/// Highlight that SetScrollSlotPos reparents under the slot showing lastStage. It is hidden
	/// when that stage is not on the current page.
	/// </summary>
	[SerializeField]
	GameObject currentStepEffect;
    [SerializeField]
    GameObject objMenuAdButton;

    [SerializeField]
    GameObject objTutoInfoPopup;

    [SerializeField]
    GameObject objRankModeButton;
    [SerializeField]
    GameObject objRankModeNoti;

    [SerializeField]
	GameObject objOptionPushMark;

    [SerializeField]
    GameObject objMovieShareButton;

    /// <summary>
    /// Goal slot transforms. SetMissionInfoFrameUI places them left to right, in the same goal
    /// order it uses to count missionNum.
    /// </summary>
    [SerializeField]
	RectTransform transSlotGoalBoss;
	[SerializeField]
	RectTransform transSlotGoalRock;
    [SerializeField]
    RectTransform transSlotGoalBat;
	[SerializeField]
	RectTransform transSlotGoalGhost;
	[SerializeField]
	RectTransform transSlotGoalJelly;
	[SerializeField]
	RectTransform transSlotGoalFrog;
	[SerializeField]
	RectTransform transSlotGoalIce;
	[SerializeField]
	RectTransform transSlotGoalWeb;
	[SerializeField]
	RectTransform transSlotGoalJail;
	[SerializeField]
	RectTransform transSlotGoalReaper;
    [SerializeField]
    RectTransform transSlotGoalTimeBomb;
	[SerializeField]
	RectTransform transSlotGoalDrop;
	[SerializeField]
	RectTransform transSlotGoalUFO;
	[SerializeField]
	RectTransform transSlotGoalOver;
	/// <summary>
	/// Star goal slots indexed by ball type. The last index doubles as the slot shown when every
	/// clear-star value of the step is already set.
	/// </summary>
	[SerializeField]
	RectTransform[] transSlotGoalStars = new RectTransform[Convert.ToInt32(DataMaster.BallType.End)];
	/// <summary>
	/// Special goal slots indexed by bomb type. Their counts sit at the same index in
	/// textGoalSpecialsCount.
	/// </summary>
	[SerializeField]
	RectTransform[] transSlotGoalSpecials = new RectTransform[Convert.ToInt32(DataMaster.BombType.End)];

	// Image
	[SerializeField]
	Image imageSoundButtonBack;
	[SerializeField]
	Image ImageOptionMusic;
	[SerializeField]
	Image ImageOptionSE;
    [SerializeField]
	Image ImageOptionMusic2;
	[SerializeField]
	Image ImageOptionSE2;
	[SerializeField]
	Image ImageOptionLogin;
	[SerializeField]
	Image imageLoadBar;
	[SerializeField]
    Image imageOverGoalInfo;

	[SerializeField]
	Image imageMultiLangQuit;
	[SerializeField]
	Image imageMultiLangReviewLater;
	[SerializeField]
	Image imageMultiLangRateNow;
	[SerializeField]
	Image imageMultiLangReview;
	[SerializeField]
	Image imageMultiLangOptionLoad;
	[SerializeField]
	Image imageMultiLangRemoveAds;
	[SerializeField]
	Image imageMultiLangUpdateNow;
	[SerializeField]
	Image[] imageLangCheckMarks;
	[SerializeField]
	Image imageDailyReward;
	/// <summary>
	/// Digit images for the combo goal. Index 2 holds the leading digit, and index 0 holds the last
	/// digit of a three-digit count.
	/// </summary>
	[SerializeField]
	Image[] imageGoalComboCountTexts;
	[SerializeField]
	Image imageGoalBossIcon;
	[SerializeField]
	Image imageMissionWinFrame;
	[SerializeField]
	Image imageTitleBg;
	[SerializeField]
    Image imageTitleLogo;
    [SerializeField]
	Image imageTitleText;
	[SerializeField]
	Image imageStartButtonText;
    [SerializeField]
    Image imageTipFrame;

    [SerializeField]
    Image imageTutoInfoPopup;
    [SerializeField]
    Image imageTutoInfoButtonText;


    [SerializeField]
    Image imageRankModeTitle;

    [SerializeField]
    Image imageRetryButtonText;
	[SerializeField]
	Image imageResumeButtonText;
	[SerializeField]
	Image imageStartGameButtonText;
	[SerializeField]
	Image imageNextButtonText;
	[SerializeField]
	Image imageRankButtonText;
	[SerializeField]
	Image imageRankButtonOpenText;
	[SerializeField]
	Image imageRankTargetScoreText;
	[SerializeField]
	Image imageRankTargetLinkText;
	[SerializeField]
	Image imageRankTargetComboText;
	[SerializeField]
	Image imageGetGoldAdText;
    [SerializeField]
    Image imageGetBonusGoldAdText;

    [SerializeField]
	Image[] imageRankSelectMarks;
	[SerializeField]
	Image[] imageRankSelectPers;
	[SerializeField]
	Image imageRankModeReadyMark;
	[SerializeField]
	Image imageRankModeReadyPer;


    [SerializeField]
    Image imageRankSelectTitleText;
    [SerializeField]
    Image imageRankSelectMoveScoreText;
    [SerializeField]
    Image imageRankSelectMoveLinkText;
    [SerializeField]
    Image imageRankSelectTimeScoreText;
    [SerializeField]
    Image imageRankSelectTimeLinkText;
    [SerializeField]
    Image imageRankSelectComboText;

    // Text
    [SerializeField]
	Text textGoalScoreAllCount;
	[SerializeField]
    Text textGoalScoreCount;
	[SerializeField]
    Text textGoalBossCount;
	[SerializeField]
    Text textGoalRockCount;
	[SerializeField]
    Text textGoalBatCount;
	[SerializeField]
    Text textGoalGhostCount;
	[SerializeField]
    Text textGoalJellyCount;
	[SerializeField]
    Text textGoalFrogCount;
	[SerializeField]
    Text textGoalIceCount;
	[SerializeField]
    Text textGoalWebCount;
	[SerializeField]
    Text textGoalJailCount;
	[SerializeField]
    Text textGoalReaperCount;
    [SerializeField]
    Text textGoalTimeBombCbount;
	[SerializeField]
    Text textGoalDropCount;
	[SerializeField]
    Text textGoalUFOCount;
	[SerializeField]
    Text textGoalOverCount;
	[SerializeField]
    Text[] textGoalStarsCount = new Text[Convert.ToInt32(DataMaster.BallType.End)];
	[SerializeField]
    Text[] textGoalSpecialsCount = new Text[Convert.ToInt32(DataMaster.BombType.End)];
	[SerializeField]
    Text textStagePopupLevelNum;
	[SerializeField]
	Text textStagePopupStageNum;
	[SerializeField]
	Text textLastSaveDay;
	[SerializeField]
	Text textLastSaveTime;
	[SerializeField]
	Text textPlayerNum;
	[SerializeField]
	Text textVersionNum;
    [SerializeField]
    Text[] textScoreStar = new Text[3];

    [SerializeField]
	Text textLanguageOptionTitle;
	[SerializeField]
	Text textAllClar;
	[SerializeField]
	Text textReviewPopupTitle;
	[SerializeField]
	Text textReviewPopupText;
	[SerializeField]
	Text textRemoveAds;
	[SerializeField]
	Text textNetworkError;
	[SerializeField]
	Text textPurchaseRestored;
	[SerializeField]
	Text textLoadData;
	[SerializeField]
	Text textSaveData;
	[SerializeField]
	Text textLater;
	[SerializeField]
	Text textRateNow;
	[SerializeField]
	Text textMissionFailed;
	[SerializeField]
	Text textQuit;
	[SerializeField]
	Text textLoadSuccess;
	[SerializeField]
	Text textSaveSuccess;
	[SerializeField]
	Text textWarningDeleteData;
	[SerializeField]
	Text textWarningSave;
	[SerializeField]
	Text textSaveTime;
	[SerializeField]
	Text textTargetScore;
	[SerializeField]
	Text textNewChapterOpen;
	[SerializeField]
	Text textNext;
	[SerializeField]
	Text textNowLoading;
	[SerializeField]
	Text textItemHammer;
	[SerializeField]
	Text textItemRainbow;
	[SerializeField]
	Text textItemColorLight;
	[SerializeField]
	Text textItemBomb;
	[SerializeField]
	Text textItemBombM;
	[SerializeField]
	Text textItemShuffle;
	[SerializeField]
	Text textItemHammerText;
	[SerializeField]
	Text textItemRainbowText;
	[SerializeField]
	Text textItemColorLightText;
	[SerializeField]
	Text textItemBombText;
	[SerializeField]
	Text textItemBombMText;
	[SerializeField]
	Text textItemShuffleText;
	[SerializeField]
	Text textSelectItem;
	[SerializeField]
	Text textSelectBreakBall;
	[SerializeField]
	Text textSelectReplaceBall;
	[SerializeField]
	Text textNoConnectBall;
	[SerializeField]
	Text textNewItem;
	[SerializeField]
	Text textConnectMore;
	[SerializeField]
	Text textLanguageSelect;

	[SerializeField]
	Text textDailyReward;

	[SerializeField]
    Text textTipText;
    [SerializeField]
    Text textTipText2;
    [SerializeField]
	Text textChainMissionTuto;
	[SerializeField]
	Text textTutoOKButton;
	[SerializeField]
	Text textTutoOKButtonTime;


    [SerializeField]
    Text textTutoInfoPopup;

    // New
    [SerializeField]
	Text textCouponPopupResult;
	[SerializeField]
    Text textCouponPopupResultTitle;
    [SerializeField]
    Text textRewardStep;
	[SerializeField]
    Text textRankModeDesc;
	[SerializeField]
	Text textRankModeScore;
	[SerializeField]
	Text textRankModeInfoDesc;
	[SerializeField]
	Text[] textRankModeSelectDescs;
	[SerializeField]
	Text textPackageTitle1;
	[SerializeField]
	Text textPackageTitle2;
	[SerializeField]
	Text textPackageTitle3;
	[SerializeField]
	Text textReadyInfoTitle;
	[SerializeField]
	Text textReadyInfoOk;
	[SerializeField]
	Text textAlarmSetting;
	[SerializeField]
	Text textTitlePlay;
	[SerializeField]
	Text textMainMenuPlay;
	[SerializeField]
	Text textMainMenuTip;
	[SerializeField]
	Text textBattleTip;
	[SerializeField]
	Text textRewardListTitle;
	[SerializeField]
	Text textRewardListDesc;
	[SerializeField]
	Text textRewardListClose;
	[SerializeField]
	Text textDailyBonusTitle;
	[SerializeField]
	Text textDailyBonusOk;
	[SerializeField]
	Text textClearTitle;
	[SerializeField]
	Text textSpecialStoreTitle;
	[SerializeField]
	Text textSpecialStoreOnce1;
	[SerializeField]
	Text textSpecialStoreOnce2;
	[SerializeField]
	Text textSpecialStoreOnce3;
	[SerializeField]
	Text textSpecialStoreOnce4;
	[SerializeField]
	Text textSpecialStoreDone1;
	[SerializeField]
	Text textSpecialStoreDone2;
	[SerializeField]
	Text textSpecialStoreDone3;
	[SerializeField]
	Text textSpecialStoreDone4;
	[SerializeField]
	Text textRewardAdDesc;
	[SerializeField]
	Text textRewardAdClearDesc;
	[SerializeField]
	Text textOptionLogin;
	[SerializeField]
	Text textOptionCoupon;
	[SerializeField]
	Text textOptionCouponDesc;
	[SerializeField]
	Text textOptionCouponConfirm;
	[SerializeField]
	Text textOptionCouponCancel;
	[SerializeField]
	Text textOptionSave;
	[SerializeField]
    Text textOptionLoad;
    [SerializeField]
    Text textGetGoldTitle;
    [SerializeField]
    Text textGetGoldOk;


    [SerializeField]
	Text textPauseResume;
	[SerializeField]
    Text textPauseRestart;
	[SerializeField]
	Text textInfoMissionMark;
	[SerializeField]
	Text textClearScoreMark;
	[SerializeField]
	Text textRankMode;
    [SerializeField]
    Text textCouponResultClose;
	[SerializeField]
	Text textRecommandAdRemoveTitle;
	[SerializeField]
	Text textRecommandAdRemoveDesc;
	[SerializeField]
	Text textRankStart;
	[SerializeField]
	Text textRewardStepOk;
	[SerializeField]
	Text textShareTitle;
	[SerializeField]
	Text textShareDesc;
	[SerializeField]
	Text textShareOk;
	[SerializeField]
	Text textRecommandPackageTitle;
	[SerializeField]
	Text textLoadStep;
	[SerializeField]
	Text textLoadComplete;
	[SerializeField]
	Text textSaveStep;
	[SerializeField]
	Text textSaveComplete;
	[SerializeField]
	Text textLoadOk;
	[SerializeField]
	Text textSaveOk;
	[SerializeField]
	Text textSaveLoadClose;
	[SerializeField]
	Text textStarRewardOk;
	[SerializeField]
	Text textStarRewardClose;
	[SerializeField]
	Text textErrorClose;

    /// <summary>
    /// Public text target; OnClickedClearDebugButton empties it.
    /// </summary>
    public Text textDebug;
	[SerializeField]
    InputField inputCouponNum;

	[SerializeField]
    ScrollRect scrollRect;
	[SerializeField]
    RectTransform scrollContentRectTrans;

	[SerializeField]
	TweenPosition tweenPositionPopupInfo;
	[SerializeField]
	TweenScale tweenScaleTitleButtonNormal;
	[SerializeField]
	TweenScale tweenScaleTitleButtonClick;

	[SerializeField]
	GridLayoutGroup scrollGridGroup;

	[SerializeField]
	Animator aniAllBlack;

	public bool fastStart;
	/// <summary>
	/// When set, Init keeps the title UI hidden and skips the menu music and PlayTitleUI, and
	/// ShowReviewPopup goes straight to the stage info popup. PlayStageEndChange also skips the
	/// music.
	/// </summary>
	public bool debugMode;

    private bool isFirstStart;
    /// <summary>
    /// First stage with no stars, as computed by UnlockLastStage, or 2000 once stage 2000 has
    /// stars. It drives the initial scroll page, the current-stage highlight, and the direct-start
    /// buttons.
    /// </summary>
    private int lastStage;
    /// <summary>
    /// Page of stage slots currently on screen. Page k holds stages 80k+1 onward, so page 12 starts
    /// at stage 961.
    /// </summary>
    private int scrollIndex;
    /// <summary>
    /// Page built by the last rebuild. InitScrollSlotPos sets it to -1 to force the next
    /// SetScrollSlotPos call to rebuild.
    /// </summary>
    private int prevScrollIndex;
    /// <summary>
    /// Push setting mirrored from the EnablePush key: 1 on, 0 off. It is -1 only briefly, while
    /// Init detects that the key is missing.
    /// </summary>
    private int enablePush;
    /// <summary>
    /// Moment the ad timer state was last saved. It stays at the default DateTime (year 1) until
    /// PlayTitleUI parses AdTimerTemp, and the Year &gt; 1970 checks skip all ad-timer work until
    /// then.
    /// </summary>
    private DateTime adTimerTemp;

    /// <summary>
    /// Identifier shown as the player ID and handed to the analytics plugin. It starts empty and is
    /// filled in Start before Init runs.
    /// </summary>
    private string userId = string.Empty;

    #endregion

    #region Unity Method

    /// <summary>
    /// Unity runs Awake before Start, so the plugin setup here comes before the setUserId and
    /// LiveOps calls in Start.
    /// </summary>
    void Awake()
    {
        IgaworksUnityPluginAOS.InitPlugin();

        MintegralConfig.initialMTGSDK("YOUR_MINTEGRAL_APP_ID", "YOUR_MINTEGRAL_APP_KEY");

        // FB.Init completes asynchronously and reports through InitCallback. If the SDK is already
        // initialised, the app activation event is sent straight away instead.
        if (!FB.IsInitialized)
        {
            // Initialize the Facebook SDK
            FB.Init(InitCallback, OnHideUnity);
        }
        else
        {
            // Already initialized, signal an app activation App Event
            FB.ActivateApp();
        }
    }

    /// <summary>
    /// Completion callback handed to FB.Init. The IsInitialized check skips the activation event
    /// when initialisation did not succeed.
    /// </summary>
    private void InitCallback()
    {
        if (FB.IsInitialized)
        {
            // Signal an app activation App Event
            FB.ActivateApp();
        }
    }

    private void OnHideUnity(bool isGameShown)
    {
    }

	/// <summary>
	/// Pausing saves the ad timer and closes the plugin session. Resuming subtracts the time spent
	/// away from the ad timer and reopens the session.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) 
	{
        if ( pauseStatus )
        {
            // Skipped until PlayerInfoManager exists and adTimerTemp has been loaded, so a pause
            // during startup leaves the stored AdTimerTemp untouched.
            if ( PlayerInfoManager.getInstance && adTimerTemp.Year > 1970 )
            {
                // Round-tripping through the string that is written to PlayerPrefs drops
                // fractions of a second.
                adTimerTemp = DateTime.Parse(DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                // Remaining ad time and the pause moment are saved together. This lets either a
                // resume (through ApplyBackgrundAdTime) or the next launch (through PlayTitleUI)
                // subtract the time away.
                PlayerPrefs.SetInt("AdTimerLeft", PlayerInfoManager.getInstance.LeftAdTime);
                PlayerPrefs.SetString("AdTimerTemp", adTimerTemp.ToString(System.Globalization.CultureInfo.InvariantCulture));
                PlayerPrefs.Save();
            }
            
            IgaworksUnityPluginAOS.Common.endSession();  
        }
        else
        {
            // On resume the in-memory adTimerTemp still holds the pause moment set above. The time
            // away is therefore applied before the plugin session restarts.
            ApplyBackgrundAdTime();

            IgaworksUnityPluginAOS.Common.startSession();   
            IgaworksUnityPluginAOS.LiveOps.resume();
        }            
    }

    /// <summary>
    /// Saves the ad timer state, then replaces the engine's normal shutdown with a hard process
    /// kill one second later.
    /// </summary>
    void OnApplicationQuit()
    {
        if ( PlayerInfoManager.getInstance )
        {
            PlayerPrefs.SetInt("AdTimerLeft", PlayerInfoManager.getInstance.LeftAdTime);
        }
        // Unlike the pause path, this is written without the Year check. The next launch's
        // PlayTitleUI therefore always reads the quit moment from AdTimerTemp.
        PlayerPrefs.SetString( "AdTimerTemp", DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture) );
        PlayerPrefs.Save();

        // CancelQuit stops the engine's shutdown, and the Invoke below ends the process instead.
        // ProcessKill is called by name, so renaming it also means changing this string.
        Application.CancelQuit();
        Invoke("ProcessKill", 1.0f);
    }

    /// <summary>
    /// Kills the current process at once, so no later Unity callbacks run. The PlayerPrefs writes
    /// in OnApplicationQuit were already saved before this runs.
    /// </summary>
    void ProcessKill()
    {
        Process.GetCurrentProcess().Kill();
    }

    /// <summary>
    /// Shortens the ad timer by the time since adTimerTemp, capped at 360 seconds, and restarts the
    /// timer. Both the resume path and the end of PlayTitleUI call it.
    /// </summary>
    public void ApplyBackgrundAdTime()
    {
        if ( adTimerTemp.Year > 1970 && PlayerInfoManager.getInstance )
        {
            // adTimerTemp lies in the past, so the difference is negative. Adding 3 seconds
            // forgives the first few seconds away. Example: 100 s away gives -100 + 3 = -97.
            double timeGap = (adTimerTemp - DateTime.Now).TotalSeconds + 3;
            // The gap is clamped to the range -360 to 0. Under 3 s away gives 0; 10 minutes away
            // gives -597, which becomes -360.
            if ( timeGap > 0 )
            {
                timeGap = 0;
            }
            if ( timeGap < -360 )
            {
                timeGap = -360;
            }
            // The negative gap goes to MinusAdTimer only while ad time is left. StartAdTimer runs
            // either way.
            if ( PlayerInfoManager.getInstance.LeftAdTime > 0 )
            {
                // Convert.ToInt32 rounds to the nearest integer rather than truncating, so -96.6
                // becomes -97.
                PlayerInfoManager.getInstance.MinusAdTimer(Convert.ToInt32(timeGap));
            }
            PlayerInfoManager.getInstance.StartAdTimer();
        }
    }

    /// <summary>
    /// Runs after every Awake. The drag threshold and user ID are set before Init, because Init
    /// writes userId into textPlayerNum.
    /// </summary>
    void Start()
    {
        SetDragThreshold();

        // Keeps the UI canvas alive across scene loads, independent of this component's own
        // object.
        DontDestroyOnLoad(objCanvas);
        // A new GUID is made only when LastUserId is absent. This class does not store that GUID;
        // LoginSuccess stores the login ID under the same key.
        userId = PlayerPrefs.GetString("LastUserId", GetUniqueIdentifier());
        IgaworksUnityPluginAOS.Common.setUserId(userId);
        IgaworksUnityPluginAOS.LiveOps.initialize();
        Init();

	}

	/// <summary>
	/// Returns a fresh random GUID string on every call.
	/// </summary>
	public string GetUniqueIdentifier()
	{
		return Guid.NewGuid().ToString();
	}

	/// <summary>
	/// Drag threshold in centimetres. SetDragThreshold turns it into pixels using the screen's DPI.
	/// </summary>
	[SerializeField]
    float dragThresholdCM;
	private const float inchToCm = 2.54f;

	[SerializeField]
	EventSystem eventSystem;

	/// <summary>
	/// Pixels equal centimetres times DPI divided by 2.54, truncated. For example, 0.5 cm at 320
	/// dpi is 62.99, which becomes 62 px. Screen.dpi reports 0 when unknown, which gives a
	/// threshold of 0 pixels.
	/// </summary>
	void SetDragThreshold()
	{
		if (eventSystem != null)
		{
			eventSystem.pixelDragThreshold = (int)( dragThresholdCM * Screen.dpi / inchToCm );
		}
	}

	/// <summary>
	/// Resets the menu to its start state. It applies screen scaling, loads stars and settings,
	/// hides every popup, and starts the title sequence unless debugMode is set.
	/// </summary>
	void Init()
    {
		// Ratio of height to width saved under DisplayRatio. The default of 1.78 matches the 1280
		// by 720 reference layout.
		float fRatio = PlayerPrefs.GetFloat("DisplayRatio", 1.78f);
		// Taller screens keep the 720 width and stretch the reference height, then enlarge the
		// camera. For a ratio of 2.0 that gives 720 by 1438.2 and an orthographic size of 5 + 0.22
		// × 2.77 ≈ 5.61.
		if (fRatio >= 1.77f)
		{
			canvasScaler.referenceResolution = new Vector2(720.0f, 1280.0f * (fRatio / 1.78f));
			canvasScaler.matchWidthOrHeight = 0.0f;
			Camera.main.orthographicSize = 5.0f + ((fRatio - 1.78f) * 2.77f);
		}
		else
		{
			// Wider screens keep the 1280 height and widen the reference width, matching on height
			// with the camera left at 5. A ratio of 1.5 gives 854.4 by 1280.
			canvasScaler.referenceResolution = new Vector2(720.0f * (1.78f / fRatio), 1280.0f);
			canvasScaler.matchWidthOrHeight = 1.0f;
			Camera.main.orthographicSize = 5.0f;
		}

        isFirstStart = true;
		scrollRect.enabled = true;
        dragThresholdCM = 0.5f;
        lastStage = 1;
		scrollIndex = 0;
		prevScrollIndex = 0;

        // Stars are loaded before any slot or button reads GameProgress, so UnlockLastStage later
        // sees the stored progress.
        LoadLocalData();
        objInfoPopup.SetActive(false);
        objInfoRankPopup.SetActive(false);
        objMenuTitleUI.SetActive ( !debugMode );
        objMenuStageUI.SetActive(false);
        objMainGame.SetActive(false);
        objMainGameUI.SetActive(false);
        objTouchScreenText.SetActive(false);
        objTitleButton.SetActive(false);
        objUnlockStageFrame.SetActive(false);
        objTouchBlockInvisible.SetActive(false);
        objTouchBlockBlack.SetActive(false);
        objDailyRewardResultPopup.SetActive(false);
		objEventPopup.SetActive(false);
		objTipPopup.SetActive(false);
		objUpdateGamePopup.SetActive(false);
        objAllClearPopup.SetActive(false);
        objExitGamePopup.SetActive(false);
        objOptionPopup.SetActive(false);
        objSavePopup.SetActive(false);
        objOptionLangPopup.SetActive(false);
        objCouponButton.SetActive(true);
        objCouponPopup.SetActive(false);
        objRankSelectPopup.SetActive(false);
        objCouponResultPopup.SetActive(false);
        objMissionStepTutoArrow.SetActive(false);
        objFirstFocusHand.SetActive(false);
        objMenuAdButton.SetActive(true);

		objTutoInfoPopup.SetActive(false);

        objRankModeButton.SetActive(false);
        objRankModeNoti.SetActive(false);

        // The share button is shown only while MovieShareCount is 0. PlayMovieShareButton sets it
        // to 1 once the share reward is paid.
        objMovieShareButton.SetActive(PlayerPrefs.GetInt("MovieShareCount", 0)==0);

        currentStepEffect.SetActive(false);
        StartCoroutine(PlayFadeIn(0.0f));

        textLastSaveTime.text = PlayerPrefs.GetString("LastSaveTime", string.Empty);
		textLastSaveDay.text = PlayerPrefs.GetString("LastSaveDay", string.Empty);
        textPlayerNum.text = String.Format("ID : {0}", userId);
		textVersionNum.text = String.Format("Version : {0}", Application.version);
		// The save-time label is hidden until a save time has been stored.
		textLastSaveTime.gameObject.SetActive(!textLastSaveTime.text.Equals(string.Empty));
        
        // Stops every coroutine this component has started so far, including the PlayFadeIn above,
        // which is still waiting at its first yield. Coroutines started later in Init are
        // unaffected.
        StopAllCoroutines();
        // The review counter starts at 1, not 0. PlayReviewPopup prompts once it reaches 10.
        reviewCounter = PlayerPrefs.GetInt("ReviewCounter", 1);
        reviewTotalCount = PlayerPrefs.GetInt("ReviewCheckTotal", 0);
        // -1 marks a missing key. A first run turns push on and stores that choice so later
        // launches read 1.
        enablePush = PlayerPrefs.GetInt("EnablePush", -1);
        if (enablePush == -1)
        {
            enablePush = 1;
            PlayerPrefs.SetInt("EnablePush", enablePush);
            PlayerPrefs.Save();
        }
        // Syncs the LiveOps service with the stored push choice on every launch, not only when the
        // option is toggled.
        IgaworksUnityPluginAOS.LiveOps.enableService(enablePush == 1);
        SetOptionPushButtonMark();

        if (!debugMode)
        {
            AudioManager.getInstance.PlayMainMenuBgm();
            StartCoroutine(PlayTitleUI());
        }

        // Popups owned by PlayerInfoManager are closed here as well, so the menu opens with none
        // of them showing.
        PlayerInfoManager.getInstance.HideChargePopup();
        PlayerInfoManager.getInstance.HideItemAddPopup();
        PlayerInfoManager.getInstance.HideRewardStepPopup();
        PlayerInfoManager.getInstance.HideGoldRewardPopup();
        PlayerInfoManager.getInstance.HideStarRewardPopup();
        PlayerInfoManager.getInstance.HideAdRewardListPopup();
        PlayerInfoManager.getInstance.HideErrorPopup();
        PlayerInfoManager.getInstance.HidePackageRecommandPopup();
		PlayerInfoManager.getInstance.HideAdRemoveRecommandPopup();
		PlayerInfoManager.getInstance.HideFacebookSharePopup();
		PlayerInfoManager.getInstance.HideSpecialShopPopup();

		PlayerInfoManager.getInstance.HideHeartUI();

        SetLanguageUI();
        PlayerInfoManager.getInstance.objErrorWall.SetActive(false);

		// Added after the initial setup. From here on, every scroll movement goes through
		// SetScrollSlotPos and may rebuild a page of slots.
		scrollRect.onValueChanged.AddListener(OnScrollRectValueChanged);

    }

	/// <summary>
	/// Uses only the vertical component, where 1 is the top of the list and 0 the bottom.
	/// </summary>
	void OnScrollRectValueChanged(Vector2 value)
	{
		SetScrollSlotPos(value.y);
	}

	/// <summary>
	/// Maps the scroll position to a page and reuses the same slot objects for that page's stages.
	/// The y value 1 gives (0 - 195) × 0.000301 = -0.06, truncated to page 0. A value of 0.5 gives
	/// page 12, and 0 gives 82690 × 0.000301 = 24.9, which is page 24.
	/// </summary>
	void SetScrollSlotPos(float scrollY = 1.0f)
	{
		scrollIndex = (int)((((1.0f - scrollY) * 82885) - 195) * 0.000301f);
		// A rebuild happens only when the page changes and stays within 0 to 29. Scrolling inside
		// a page moves the content without touching the slots.
		if (scrollIndex != prevScrollIndex && scrollIndex >= 0 && scrollIndex < 30)
		{
            // Moves the grid so the rebuilt page sits where the scroll content expects it. Page 0
            // sits at 39385, and each page lowers it by 3300, so page 12 sits at -215.
            scrollGridGroup.transform.localPosition = Vector2.up * (39385 - (3300 * scrollIndex));
            bool isSetting = false;
            
			for (int i = 0; i < slotStage.Length; ++i)
			{
				// Slot i on page k shows stage 80k + i + 1. For example, slot 0 on page 1 shows
				// stage 81.
				slotStage[i].Init(scrollIndex * 80 + i + 1);
				// The highlight follows whichever slot now shows lastStage. That slot is also
				// switched into its ready state.
				if (slotStage[i].StageNum == lastStage)
				{
					isSetting = true;
					currentStepEffect.SetActive(true);
					currentStepEffect.transform.SetParent(slotStage[i].imageBackground.transform);
					currentStepEffect.transform.localPosition = Vector3.zero;
					slotStage[i].SetReadyStage();
				}
			}
			if (!isSetting)
			{
				currentStepEffect.SetActive(false);
			}
		}
		// Stored even when no rebuild happened, including out-of-range pages. Coming back to a
		// valid page after an out-of-range value therefore rebuilds it.
		prevScrollIndex = scrollIndex;
	}

	/// <summary>
	/// Scrolls so the page holding stageNum is loaded, then builds it. Stages below 13 pin the list
	/// to the top, and stages above 1988 pin it to the bottom.
	/// </summary>
	void InitScrollSlotPos(int stageNum = 1)
	{
        if (stageNum < 13)
		{
			scrollRect.verticalNormalizedPosition = 1.0f;
		}
        else if (stageNum > 1988)
		{
			scrollRect.verticalNormalizedPosition = 0.0f;
		}
		else
		{
            // Every four stages move the list by 0.002. Stage 101 gives 1 - 25 × 0.002 = 0.95,
            // which SetScrollSlotPos maps to page 1, holding stages 81 onward.
            scrollRect.verticalNormalizedPosition = 1.0f - ((int)((stageNum-1) * 0.25f) * 0.002f);
		}
		// Invalidates the last page so the call below rebuilds even if the computed page equals
		// the one already built.
		prevScrollIndex = -1;
		SetScrollSlotPos(scrollRect.verticalNormalizedPosition);
    }
    #endregion

    #region Method

    /// <summary>
    /// Loading sequence shown behind the title. It fills the bar from 0.6 to 1.0 in steps while
    /// setting up language, ads, stage slots, login and the ad timer, and only then shows the title
    /// button.
    /// </summary>
    IEnumerator PlayTitleUI()
    {
		// WaitForSeconds(0) still yields once, so the first bar step appears a frame after the
		// coroutine starts.
		yield return new WaitForSeconds(0.0f);
		imageLoadBar.fillAmount = 0.6f;

        SetLanguageUI();
        yield return new WaitForSeconds(0.1f);
        imageLoadBar.fillAmount = 0.7f;

        // The stage UI is activated before the slots are built, so the scroll list and slot
        // objects exist when InitStageSlots positions them.
        objMenuStageUI.SetActive(true);
        InitAd();
        yield return new WaitForSeconds(0.1f);
		imageLoadBar.fillAmount = 0.8f;

		scrollGridGroup.enabled = false;
		// Computes lastStage from the loaded stars and scrolls the list to its page.
		InitStageSlots();
        yield return new WaitForSeconds(0.25f);
        imageLoadBar.fillAmount = 0.9f;
		yield return new WaitForSeconds(0.1f);
        imageLoadBar.fillAmount = 1.0f;
        
        // Requests LiveOps popup resources before the title is tapped. OpenDailyReward later asks
        // LiveOps to show its notice popup.
        IgaworksUnityPluginAOS.LiveOps.requestPopupResource();
        yield return new WaitForSeconds(0.1f);
        objLoadBar.SetActive(false);

		LoginEventConnect();
        // If AdTimerTemp was never written, the default is now, so the gap applied below is close
        // to zero. The invariant culture matches the format the pause and quit handlers write.
        adTimerTemp = DateTime.Parse(PlayerPrefs.GetString("AdTimerTemp", DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture)), System.Globalization.CultureInfo.InvariantCulture);

		yield return new WaitForSeconds(0.5f);
		AnalyticsManager.getInstance.SendAnalyticsEvent(AnalyticsManager.AnalyticsType.login, 0);
        // Applies the time since the last pause or quit to the ad timer, after the 0.5 s wait
        // above.
        ApplyBackgrundAdTime();
		PlayerInfoManager.getInstance.HideChargePopup();

		// The title button appears only after all loading steps, so OnClickTitleButton cannot
		// start PlayTitleTouch early.
		objTouchScreenText.SetActive(true);
		objTitleButton.SetActive(true);
	}

    /// <summary>
    /// Shows the black frame, plays the reverse fade animation, and hides the frame 0.5 s later.
    /// </summary>
    IEnumerator PlayFadeOut(float delay = 0.0f)
    {
        yield return new WaitForSeconds(delay);
        SetAllBlackFrame(true);
        aniAllBlack.Play("AllBlack_Re");
		yield return new WaitForSeconds(0.5f);
        SetAllBlackFrame(false);
    }
    /// <summary>
    /// Shows the black frame and plays the fade-to-black animation, then leaves the frame on. A
    /// later PlayFadeOut or SetAllBlackFrame(false) must clear it.
    /// </summary>
    IEnumerator PlayFadeIn(float delay = 0.0f)
    {
        yield return new WaitForSeconds(delay);
        SetAllBlackFrame(true);
        aniAllBlack.Play("AllBlack");
    }
    IEnumerator PlayFastStart()
    {
        yield return new WaitForSeconds(1.0f);
        PlayerInfoManager.getInstance.InitStageInfo(1);
        ChangeGameMode();
    }
    /// <summary>
    /// Silently does nothing when no AdManager exists, using Unity's overloaded null check.
    /// </summary>
    private void InitAd()
    {
        if(!AdManager.getInstance)
            return;
        AdManager.getInstance.Init();
    }
    /// <summary>
    /// Preloads banner, interstitial and reward ads together after the title tap. It is skipped
    /// when no AdManager exists.
    /// </summary>
    private void LoadAd()
    {
        if(!AdManager.getInstance)
            return;
        AdManager.getInstance.PreLoadBannerAD();
        AdManager.getInstance.PreLoadInterstitialAD();
        AdManager.getInstance.PreLoadRewardAD();
    }

	/// <summary>
	/// Registers the login callback every time, and attempts an automatic login unless LoginLog is
	/// -1, which a manual logout leaves. The attempt sets the value to -1 first, so a failed or
	/// cancelled login is not retried automatically; a successful one sets it back to 1.
	/// </summary>
	void LoginEventConnect()
	{
		// With no GPGManager, neither the callback nor the auto-login is set up, and the login
		// label keeps the text set by SetLanguageUI.
		if (!GPGManager.getInstance)
			return;

		GPGManager.getInstance.LoginEventConnect(new GPGManager.MyLoginEventHandler(LoginSuccess));
		int tryLogin = PlayerPrefs.GetInt("LoginLog", 0);
		if (tryLogin != -1)
		{
			PlayerPrefs.SetInt("LoginLog", -1);
			PlayerPrefs.Save();
			GPGManager.getInstance.LoginGooglePlayGames(15);
		}
	}
	/// <summary>
	/// Login result handler registered with GPGManager. A failed login changes nothing here, so
	/// LoginLog keeps the -1 that LoginEventConnect wrote before the attempt.
	/// </summary>
	void LoginSuccess(bool isSuccess, string loginUserId)
    {
        if (isSuccess)
        {
			// Only a guest ID is replaced, and only when userId is not empty. The login ID is
			// stored as LastUserId, so the next Start uses it instead of a GUID.
			if (PlayerInfoManager.getInstance.IsGuestID && !userId.Equals(string.Empty))
			{
				userId = loginUserId;
				PlayerPrefs.SetString("LastUserId", loginUserId);
                PlayerPrefs.Save();
				PlayerInfoManager.getInstance.SetLoginID();
				textPlayerNum.text = String.Format("ID:{0}", loginUserId);
            }
            // Runs on every successful login, whether or not the ID changed above.
            StartCoroutine(PlayLoginSuccess());
        }
    }
	/// <summary>
	/// Writing 1 to LoginLog re-enables the automatic login attempt on the next launch.
	/// </summary>
	IEnumerator PlayLoginSuccess()
	{
        PlayerPrefs.SetInt("LoginLog", 1);
        PlayerPrefs.Save();

        AnalyticsManager.getInstance.SendAnalyticsEvent(AnalyticsManager.AnalyticsType.Google_login, 0);
        textOptionLogin.text = TextMaster.getInstance.GetText(TextMaster.TextCode.Logout, PlayerInfoManager.getInstance.LangType);

		yield return new WaitForSeconds(0.5f);

		// Purchase checks run 0.5 s after the login succeeds.
		PlayerInfoManager.getInstance.CheckHaveRemoveAds(false);
        PlayerInfoManager.getInstance.CheckHavePackages();
    }
    /// <summary>
    /// Switches from menu to game behind the fade. The objects are swapped only after the 0.5 s
    /// fade-in, so the change happens under the black frame.
    /// </summary>
    IEnumerator PlayChangeGameMode()
    {
        StartCoroutine(PlayFadeIn(0.0f));
        yield return new WaitForSeconds(0.5f);
        objInfoPopup.SetActive(false);
        objInfoRankPopup.SetActive(false);
        objRankSelectPopup.SetActive(false);
        PlayerInfoManager.getInstance.HideHeartUI();
        objMainMenuUI.SetActive(false);
        objMainGame.SetActive(true);
        objMainGameUI.SetActive(true);
		// Releases the invisible touch block that StageStart raised.
		SetWaitFrameInvisible(false);

		if (PlayerInfoManager.getInstance.StageNum == 1)
        {
            AnalyticsManager.getInstance.SendAnalyticsEvent(AnalyticsManager.AnalyticsType.stage_start1, 0);
        }
        if (GameMaster.getInstance)
        {
            GameMaster.getInstance.gameObject.SetActive(true);
            // Starting the game is skipped when no GameMaster exists, but the game UI is still
            // switched on.
            GameMaster.getInstance.StartGame();
        }
        yield return new WaitForSeconds(0.25f);
        StartCoroutine(PlayFadeOut(0.0f));
        // Unloading assets is started once the fade-out has begun, after the menu objects have
        // been deactivated.
        Resources.UnloadUnusedAssets();
    }
    /// <summary>
    /// Reads the Stage_N_Star key for stages 1 through 2000 into GameProgress. A missing key counts
    /// as 0 stars.
    /// </summary>
    void LoadLocalData()
    {
        for (int i = 1; i <= 2000; ++i)
        {
            GameProgress.getInstance.InputData(i, PlayerPrefs.GetInt(String.Format("Stage_{0}_Star", i), 0));
        }
    }
    /// <summary>
    /// Writes all 2000 star values back to their keys and calls Save once at the end.
    /// OnLoadedStringData and OnLoadedData call it after merging loaded progress.
    /// </summary>
    void CommitLocalData()
    {
        for (int i = 1; i <= 2000; ++i)
        {
            PlayerPrefs.SetInt(String.Format("Stage_{0}_Star", i), GameProgress.getInstance.GetData(i));
        }
        PlayerPrefs.Save();
    }
	public void SetNextStageBackground()
	{
	}
    /// <summary>
    /// Recomputes lastStage before scrolling to its page, so a stage cleared since the last call is
    /// reflected in the page and highlight.
    /// </summary>
    void InitStageSlots()
    {
        UnlockLastStage();
		InitScrollSlotPos(lastStage);

    }
    /// <summary>
    /// Picks the first stage without stars as lastStage and shows or hides the ranked mode button
    /// for it.
    /// </summary>
    void UnlockLastStage()
    {
        bool isPopup = false;
        if (GameMaster.getInstance)
        {
            isPopup = GameMaster.getInstance.IsNewStageClear;
        }
		// Checked first, so a player with stars on stage 2000 lands on 2000 even if an earlier
		// stage has none.
		if (GameProgress.getInstance.GetData(2000) > 0)
		{
			lastStage = 2000;
		}
		else
		{
			// Scans from stage 1 upward. Stars on stages 1 to 41 with stage 42 at 0 give lastStage
			// 42. The scan always stops by stage 2000, because this branch runs only when stage
			// 2000 has no stars.
			for (int i = 1; i <= 2000; ++i)
			{
				if (GameProgress.getInstance.GetData(i) <= 0)
				{
					lastStage = i;
					break;
				}
			}
		}

		scrollRect.enabled = true;
		objFirstFocusHand.SetActive(false);
         
        // The ranked mode button shows once lastStage exceeds 10, meaning stages 1 to 10 all have
        // stars. Its notification stays until OnClickedRankGameSelectButton sets
        // RankModeFirstNoti.
        objRankModeButton.SetActive(lastStage > 10);
        objRankModeNoti.SetActive(lastStage > 10 && PlayerPrefs.GetInt("RankModeFirstNoti",0)==0);
    }

    /// <summary>
    /// Title-tap sequence, about 2.5 s long. It plays the button press, fades to black, swaps the
    /// title for the menu behind the frame, fades back while granting daily rewards, then requests
    /// the banner ad.
    /// </summary>
    IEnumerator PlayTitleTouch()
    {
        bool isLoadedTitleAd = false;
        this.tweenScaleTitleButtonNormal.enabled = false;
        tweenScaleTitleButtonClick.ResetToBeginning();
        tweenScaleTitleButtonClick.PlayForward();
		yield return new WaitForSeconds(0.5f);
		
		StartCoroutine(PlayFadeIn(0.0f));
        yield return new WaitForSeconds(0.5f);
        objTouchScreenText.SetActive(false);
        objMenuTitleUI.SetActive(false);
        // Input stays blocked from when the title is hidden until the fade-out has finished.
        objTouchBlockInvisible.SetActive(true);
        PlayerInfoManager.getInstance.ShowHeartUI();
        LoadAd();

        yield return new WaitForSeconds(0.5f);
        
        StartCoroutine(PlayFadeOut(0.0f));
        // Daily and hourly rewards are granted as the menu fades in, so their popups open over the
        // menu.
        OpenDailyReward();
        yield return new WaitForSeconds(0.5f);
        imageTitleBg.sprite = ResourceManager.getInstance.coinIconSprite;
		objTouchBlockInvisible.SetActive(false);

		AnalyticsManager.getInstance.SendAnalyticsEvent(AnalyticsManager.AnalyticsType.start_button, 0);

        yield return new WaitForSeconds(0.5f);
        // The banner is requested last, one second after the fade-out begins.
        AdManager.getInstance.LoadBannerAD();
    }

	/// <summary>
	/// Raises the back-key and invisible touch blocks before the transition. PlayChangeGameMode
	/// clears the touch block, and PlayStageEndChange clears the back-key block.
	/// </summary>
	public void StageStart()
    {
        PlayerInfoManager.getInstance.IsBackKeyBlock = true;
		SetWaitFrameInvisible(true);
        ChangeGameMode();
    }
    /// <summary>
    /// Opening the charge popup while it is already up also opens the special shop on top, unless
    /// that shop is already open. The ad reward count is reset on every call.
    /// </summary>
    public void ShowChargePopup()
    {
        if (PlayerInfoManager.getInstance.IsActivedChargePopup() && !PlayerInfoManager.getInstance.IsActivedSpecialShopPopup())
        {
            PlayerInfoManager.getInstance.ShowSpecialShopPopup();
        }
        PlayerInfoManager.getInstance.ShowChargePopup();
		
        PlayerInfoManager.getInstance.ResetAdRewardCount();
    }
    public void ShowItemAddPopup(DataMaster.ItemType type)
    {
        PlayerInfoManager.getInstance.ShowItemAddPopup(type);
    }
    IEnumerator PlayStageStart()
    {
        yield return new WaitForSeconds(0.75f);
        ChangeGameMode();
    }
	public void SetOptionMusicButtonSprite()
	{
		ImageOptionMusic.sprite = AudioManager.getInstance.IsMusicOn ? ResourceManager.getInstance.bgmOnSprite : ResourceManager.getInstance.bgmOffSprite;
        ImageOptionMusic2.sprite = AudioManager.getInstance.IsMusicOn ? ResourceManager.getInstance.SE2OnSprite : ResourceManager.getInstance.SE2OffSprite;
 
    }
	public void SetOptionSEButtonSprite()
	{
		ImageOptionSE.sprite = AudioManager.getInstance.IsSEOn ? ResourceManager.getInstance.SEOnSprite : ResourceManager.getInstance.SEOffSprite;
        ImageOptionSE2.sprite = AudioManager.getInstance.IsSEOn ? ResourceManager.getInstance.bgm2OnSprite : ResourceManager.getInstance.bgm2OffSprite;
    }
    /// <summary>
    /// The push check mark follows enablePush, so it should be called after every change to that
    /// field.
    /// </summary>
    public void SetOptionPushButtonMark()
    {
        objOptionPushMark.SetActive( enablePush == 1 );
    }

    /// <summary>
    /// Opens the Android share chooser with a plain-text message in the player's language.
    /// Languages not listed fall back to the English text.
    /// </summary>
    IEnumerator ShareAndroidText()
    {
        string viaText = String.Empty;

        switch (PlayerInfoManager.getInstance.LangType)
        {
            case DataMaster.LanguageType.English:
                viaText = "JMT fruits bursting with juice! Download now!\nhttp://onelink.to/xzyqjy";
                break;
            case DataMaster.LanguageType.Japanese:
                viaText = "果汁がジュワッと滴る美味なフルーツ！今すぐダウンロード！\nhttp://onelink.to/xzyqjy";
                break;
            case DataMaster.LanguageType.ChineseTr:
                viaText = "果汁美爆棚的JMT水果！馬上下載！\nhttp://onelink.to/xzyqjy";
                break;
            case DataMaster.LanguageType.Korean:
                viaText = "달콤한 과일들의 한붓그리기 무한퍼즐을 지금 즐기자!\nhttp://onelink.to/xzyqjy";
                break;
            default:
                viaText = "JMT fruits bursting with juice! Download now!\nhttp://onelink.to/xzyqjy";
                break;
        }

        // Waits until the end of the frame before building the intent.
        yield return new WaitForEndOfFrame();
        // Builds an ACTION_SEND intent through the Java bridge, adds subject, title and text
        // extras, and starts a chooser from the current Unity activity.
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "Fruits Crush");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TITLE"), "Fruits Crush");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), viaText);
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share Via");
        currentActivity.Call("startActivity", jChooser);
    }

    void LoadGameSavedTime()
    {

    }
    /// <summary>
    /// Black touch block shown while a cloud save or load is in progress. The save and load
    /// callbacks clear it.
    /// </summary>
    public void SetWaitFrameBlack(bool isOn)
    {
        objTouchBlockBlack.SetActive(isOn);
    }
    /// <summary>
    /// Transparent touch block that swallows input during transitions without darkening the screen.
    /// </summary>
    public void SetWaitFrameInvisible(bool isOn)
    {
        objTouchBlockInvisible.SetActive(isOn);
    }

	/// <summary>
	/// In debug mode, review tracking is skipped and the stage info popup opens directly.
	/// </summary>
	public void ShowReviewPopup(bool isForceOpen = false)
	{
		if (!debugMode)
		{
			StartCoroutine(PlayReviewPopup(isForceOpen));
		}
		else
		{
			OnClickedPopupItemButton(PlayerInfoManager.getInstance.StageNum);
		}
	}
	/// <summary>
	/// Calls since the last prompt, starting at 1 and stored under ReviewCounter.
	/// </summary>
	int reviewCounter;
	/// <summary>
	/// Set to 1 by OnClickedReviewOKButton. After that, a due prompt is skipped and the stage info
	/// popup opens instead.
	/// </summary>
	int reviewTotalCount;
	/// <summary>
	/// Shows the review prompt on every tenth call. Calls that raise the counter from 1 to 10 open
	/// the stage info directly; the next call prompts and resets the counter to 1. isForceOpen
	/// prompts at once.
	/// </summary>
	IEnumerator PlayReviewPopup(bool isForceOpen = false)
	{
		if (reviewCounter >= 10 || isForceOpen)
		{
			ResetReviewCounter();
			if (reviewTotalCount == 1)
			{
				OnClickedPopupItemButton(PlayerInfoManager.getInstance.StageNum);
			}
			else
			{
                // The prompt replaces the stage info popup. OnClickedCloseReviewPopup opens the
                // stage info afterwards.
                yield return new WaitForSeconds(0.0f);
                objEventPopup.SetActive(true);
			}
		}
		else
		{
			AddReviewCounter();
            OnClickedPopupItemButton(PlayerInfoManager.getInstance.StageNum);
		}
	}
	/// <summary>
	/// Each increment is saved immediately, so the count survives restarts.
	/// </summary>
	public void AddReviewCounter()
	{
		reviewCounter += 1;
		PlayerPrefs.SetInt("ReviewCounter", reviewCounter);
		PlayerPrefs.Save();
	}
	public void ResetReviewCounter()
	{
        reviewCounter = 1;
		PlayerPrefs.SetInt("ReviewCounter", reviewCounter);
		PlayerPrefs.Save();
	}
    /// <summary>
    /// Switches from game back to menu behind the fade. It rebuilds the stage list for any newly
    /// cleared stage and releases the back-key block once the fade-out has run.
    /// </summary>
    IEnumerator PlayStageEndChange()
    {
        StartCoroutine(PlayFadeIn(0.0f));
        yield return new WaitForSeconds(0.5f);
        
        if (GameMaster.getInstance)
        {
			GameMaster.getInstance.EndStage();
        }
        // Closes every popup, which also hides the black frame and shows the heart UI.
        OnClickClosePopupButton();
        // Re-shows the black frame that OnClickClosePopupButton just hid, so the swap below stays
        // covered until PlayFadeOut clears it.
        SetAllBlackFrame(true);
        objMainGameUI.SetActive(false);
        objMainGame.SetActive(false);
        objMainMenuUI.SetActive(true);
        SetWaitFrameInvisible(false);
        PlayerInfoManager.getInstance.ShowHeartUI();
        PlayerInfoManager.getInstance.ResetAdRewardCount();

		// lastStage and the visible page are recomputed here, so the highlight moves to the next
		// unplayed stage.
		InitStageSlots();
		yield return new WaitForSeconds(0.2f);
        StartCoroutine(PlayFadeOut(0.0f));
        Resources.UnloadUnusedAssets();
		yield return new WaitForSeconds(0.5f);
        
        // The back key is released only after the fade-out has had 0.5 s to play.
        PlayerInfoManager.getInstance.IsBackKeyBlock = false;
        if (!debugMode)
            AudioManager.getInstance.PlayMainMenuBgm();
        PlayerInfoManager.getInstance.objErrorWall.SetActive(false);
        objMenuAdButton.SetActive(true);

    }

	public void LoadEndGameAd()
	{
		StartCoroutine(PlayLoadEndGameAd());
	}

	/// <summary>
	/// The interstitial is requested 0.5 s after the stage ends, and only for stages above 2.
	/// </summary>
	IEnumerator PlayLoadEndGameAd()
	{
		yield return new WaitForSeconds(0.5f);
        
		if(PlayerInfoManager.getInstance.StageNum>2)
		{
			AdManager.getInstance.LoadInterstitialAD();
		}
	}
    
	/// <summary>
	/// Fills the stage info popup for one mission step. It shows score thresholds, earned stars and
	/// step buttons, activates one panel per goal type, fills the counts, then spreads the visible
	/// goal slots horizontally by how many there are.
	/// </summary>
	void SetMissionInfoFrameUI(int missionStep)
    {
        bool isHardStep = false;
        // Stages in this list get the hard frame sprite; all others get the normal one.
        switch (PlayerInfoManager.getInstance.StageNum)
        {
            case 25:
            case 41:
            case 59:
            case 69:
            case 91:
            case 100:
            case 120:
            case 128:
            case 156:
            case 177:
            case 195:
            case 216:
            case 219:
            case 235:
            case 248:
            case 258:
            case 281:
            case 300:
            case 319:
            case 335:
            case 347:
                isHardStep = true;
                break;
        }
        imageMissionWinFrame.sprite = isHardStep ? ResourceManager.getInstance.missionWinHardSprite : ResourceManager.getInstance.missionWinNormalSprite;
        imageMissionWinFrame.SetNativeSize();

		#region Score
		// The three star thresholds are 33%, 66% and 100% of the step's maximum score. A maximum
		// of 10000 shows 3300, 6600 and 10000.
		long maxScore = DBManager.getInstance.GetMaxScore(PlayerInfoManager.getInstance.StageNum, missionStep);
		textScoreStar[0].text = String.Format("{0}", Convert.ToInt64(maxScore * 0.33f));
		textScoreStar[1].text = String.Format("{0}", Convert.ToInt64(maxScore * 0.66f));
		textScoreStar[2].text = String.Format("{0}", Convert.ToInt64(maxScore * 1.00f));

		// Stars come from GameProgress for the whole stage, not per mission step.
		int starCount = GameProgress.getInstance.GetData(PlayerInfoManager.getInstance.StageNum);
		for (int j = 0; j < objScoreStar.Length; ++j)
		{
			objScoreStar[j].gameObject.SetActive(j < starCount);
		}
		#endregion

		textStagePopupLevelNum.text = String.Format("{0}", PlayerInfoManager.getInstance.StageNum);
        #region GoalInfo
        HashSet<DataMaster.GoalType> goalType = DBManager.getInstance.GetGoalType(PlayerInfoManager.getInstance.StageNum, missionStep);

		// Star and ClearAllStar goals share one panel. Each goal type in the set enables its own
		// panel.
		objInfoGoalStars.SetActive(goalType.Contains(DataMaster.GoalType.Star) || goalType.Contains(DataMaster.GoalType.ClearAllStar));
        objInfoGoalSpecials.SetActive(goalType.Contains(DataMaster.GoalType.Special));
		objInfoGoalScore.SetActive(goalType.Contains(DataMaster.GoalType.Score));
        objInfoGoalBoss.SetActive(goalType.Contains(DataMaster.GoalType.Boss));
		objInfoGoalRock.SetActive(goalType.Contains(DataMaster.GoalType.Rock));
        objInfoGoalBat.SetActive(goalType.Contains(DataMaster.GoalType.Bat));
        objInfoGoalGhost.SetActive(goalType.Contains(DataMaster.GoalType.Ghost));
		objInfoGoalJelly.SetActive(goalType.Contains(DataMaster.GoalType.Jelly));
		objInfoGoalFrog.SetActive(goalType.Contains(DataMaster.GoalType.Frog));
		objInfoGoalIce.SetActive(goalType.Contains(DataMaster.GoalType.Ice));
		objInfoGoalWeb.SetActive(goalType.Contains(DataMaster.GoalType.SpiderWeb));
		objInfoGoalJail.SetActive(goalType.Contains(DataMaster.GoalType.Jail));
		objInfoGoalReaper.SetActive(goalType.Contains(DataMaster.GoalType.Reaper));
        objInfoGoalTimeBomb.SetActive(goalType.Contains(DataMaster.GoalType.TimeBomb)); 
		objInfoGoalDrop.SetActive(goalType.Contains(DataMaster.GoalType.Drop));
		objInfoGoalUFO.SetActive(goalType.Contains(DataMaster.GoalType.UFO));
		objInfoGoalOver.SetActive(goalType.Contains(DataMaster.GoalType.Over));
		objInfoGoalCombo.SetActive(goalType.Contains(DataMaster.GoalType.Combo));


		int missionNum = 0;

		// Number of mission steps for the stage. With stepMax 1, lock 0 is hidden and lock 1
		// shown, buttons 0 and 1 are shown, and only count image 1 is on.
		int stepMax = DBManager.getInstance.GetStepCount(PlayerInfoManager.getInstance.StageNum);

		for (int i = 0; i < objMissionInfoStepLock.Length; ++i)
		{
			objMissionInfoStepLock[i].SetActive(i > stepMax - 1);
		}
		for (int i = 0; i < objMissionInfoStepButtons.Length; ++i)
		{
			objMissionInfoStepButtons[i].SetActive(i <= stepMax);
		}
		for (int i = 0; i < objMissionInfoCountImage.Length; ++i)
		{
			objMissionInfoCountImage[i].SetActive(i == stepMax );
		}

		// Stage 1 overrides the goal panels: only the star panel stays, with just its last slot
		// and a fixed count of 30. Goal slots are not repositioned for this stage.
		if (PlayerInfoManager.getInstance.StageNum == 1)
        {
			objInfoGoalStars.SetActive(true);
			objInfoGoalSpecials.SetActive(false);
			objInfoGoalScore.SetActive(false);
			objInfoGoalBoss.SetActive(false);
			objInfoGoalRock.SetActive(false);
			objInfoGoalBat.SetActive(false);
			objInfoGoalGhost.SetActive(false);
			objInfoGoalJelly.SetActive(false);
			objInfoGoalFrog.SetActive(false);
			objInfoGoalIce.SetActive(false);
			objInfoGoalWeb.SetActive(false);
			objInfoGoalJail.SetActive(false);
			objInfoGoalReaper.SetActive(false);
			objInfoGoalTimeBomb.SetActive(false);
			objInfoGoalDrop.SetActive(false);
			objInfoGoalUFO.SetActive(false);
			objInfoGoalOver.SetActive(false);
			objInfoGoalCombo.SetActive(false);
            for (int i = 0; i < transSlotGoalStars.Length; ++i )
            {
                transSlotGoalStars[i].gameObject.SetActive(i== transSlotGoalStars.Length-1);
            }
			objInfoAllClearMark.SetActive(false);

			textGoalScoreAllCount.gameObject.SetActive(true);
            textGoalScoreAllCount.text = PlayerInfoManager.getInstance.StageNum == 1 ? "30" : "40";
        }
        else
        {
			objInfoAllClearMark.SetActive(true);
			
			textGoalScoreAllCount.gameObject.SetActive(false);

			// From here each shown goal adds one to missionNum, which picks the slot layout below.
			if (goalType.Contains(DataMaster.GoalType.Star) || goalType.Contains(DataMaster.GoalType.ClearAllStar))
			{
                
				int[] starGoal = DBManager.getInstance.GetStarGoalList(PlayerInfoManager.getInstance.StageNum, missionStep);
				int[] starClear = DBManager.getInstance.GetClearStarList(PlayerInfoManager.getInstance.StageNum, missionStep);
				bool hasStarGoal = false;
				bool hasStarClear = false;
				// The step counts as already cleared only when every clear-star entry is nonzero.
				// An empty list also counts as cleared.
				bool alreadyClear = true;
				for (int i = 0; i < starClear.Length; ++i)
				{
					if (starClear[i] == 0)
					{
						alreadyClear = false;
						break;
					}
				}
				for (int i = 0; i < textGoalStarsCount.Length; ++i)
				{
					hasStarGoal = starGoal[i] > 0;
					hasStarClear = starClear[i] > 0;
                    // When not already cleared, each ball type with a goal or a clear value gets a
                    // slot and counts once. The count text appears only when there is a goal, and
                    // the clear mark only when there is a clear value.
                    if (!alreadyClear && (hasStarGoal || hasStarClear) )
					{
						++missionNum;
						transSlotGoalStars[i].gameObject.SetActive(true);
						textGoalStarsCount[i].gameObject.SetActive(hasStarGoal);
						textGoalStarsCount[i].text = String.Format("{0}", starGoal[i]);
						objInfoStarAllClearMark[i].SetActive(hasStarClear);
					}
					else
					{
						transSlotGoalStars[i].gameObject.SetActive(false);
					}
				}
				// The last star slot ends up shown exactly when the step is already cleared,
				// overriding whatever the loop set for that index.
				transSlotGoalStars[transSlotGoalStars.Length - 1].gameObject.SetActive(alreadyClear);
			}
			if (goalType.Contains(DataMaster.GoalType.Special))
			{
                
				int[] specialGoal = DBManager.getInstance.GetSpecialGoalList(PlayerInfoManager.getInstance.StageNum, missionStep);
				bool hasSpecialGoal = false;
				for (int i = 0; i < textGoalSpecialsCount.Length; ++i)
				{
					hasSpecialGoal = specialGoal[i] > 0;
                    
					// A special slot is shown only for bomb types with a goal above 0, and each of
					// them counts once toward missionNum.
					transSlotGoalSpecials[i].gameObject.SetActive(hasSpecialGoal);
                    if (hasSpecialGoal)
                    {
                        ++missionNum;
						textGoalSpecialsCount[i].text = String.Format("{0}", specialGoal[i]);
					}
				}
			}
			// The score goal only sets its text. It neither counts toward missionNum nor gets a
			// position below.
			if (goalType.Contains(DataMaster.GoalType.Score))
			{
				textGoalScoreCount.text = String.Format("{0}", DBManager.getInstance.GetGoalScore(PlayerInfoManager.getInstance.StageNum, missionStep));
			}
			// The combo goal draws its count with digit sprites and, like the score goal, is not
			// counted or positioned.
			if ( goalType.Contains( DataMaster.GoalType.Combo ) )
			{
				int comboCount = DBManager.getInstance.GetComboGoalCount( PlayerInfoManager.getInstance.StageNum, missionStep );
				// The digit string is taken before the clamp, so the clamp to 999 only chooses the
				// three-digit branch.
				string digits = comboCount.ToString();
				if ( comboCount > 999 )
				{
					comboCount = 999;
				}

				// Digits fill from index 2 down. 123 puts 1, 2 and 3 in images 2, 1 and 0; 57 puts
				// 5 and 7 in images 2 and 1 and hides image 0; a single digit shows only image 2.
				if ( comboCount >= 100 )
				{
					int firstDigit = Convert.ToInt32( digits[ 0 ].ToString() );
					int secondDigit = Convert.ToInt32( digits[ 1 ].ToString() );
					int thirdDigit = Convert.ToInt32( digits[ 2 ].ToString() );
					imageGoalComboCountTexts[ 2 ].gameObject.SetActive( true );
					imageGoalComboCountTexts[ 1 ].gameObject.SetActive(true);
					imageGoalComboCountTexts[ 0 ].gameObject.SetActive(true);

					imageGoalComboCountTexts[ 2 ].sprite = ResourceManager.getInstance.comboCountSprites[ firstDigit ];
					imageGoalComboCountTexts[ 1 ].sprite = ResourceManager.getInstance.comboCountSprites[ secondDigit ];
					imageGoalComboCountTexts[ 0 ].sprite = ResourceManager.getInstance.comboCountSprites[ thirdDigit ];
				}
				else if ( comboCount < 100 && comboCount >= 10 )
				{
					int firstDigit = Convert.ToInt32( digits[ 0 ].ToString() );
					int secondDigit = Convert.ToInt32( digits[ 1 ].ToString() );
					
					imageGoalComboCountTexts[ 2 ].gameObject.SetActive(true);
					imageGoalComboCountTexts[ 1 ].gameObject.SetActive(true);
					imageGoalComboCountTexts[ 2 ].sprite = ResourceManager.getInstance.comboCountSprites[ firstDigit ];
					imageGoalComboCountTexts[ 1 ].sprite = ResourceManager.getInstance.comboCountSprites[ secondDigit ];

					imageGoalComboCountTexts[ 0 ].gameObject.SetActive(false);
				}
				else
				{
					int firstDigit = Convert.ToInt32( digits[ 0 ].ToString() );
					imageGoalComboCountTexts[ 2 ].gameObject.SetActive( true );

					imageGoalComboCountTexts[ 2 ].sprite = ResourceManager.getInstance.comboCountSprites[ firstDigit ];
					imageGoalComboCountTexts[ 1 ].gameObject.SetActive(false);
					imageGoalComboCountTexts[ 0 ].gameObject.SetActive(false);
				}
				
				for ( int i = 0; i < imageGoalComboCountTexts.Length; i++ )
				{
					imageGoalComboCountTexts[ i ].SetNativeSize();
				}
			}
			if (goalType.Contains(DataMaster.GoalType.Boss))
            {
                // Boss types B and C map to icons 1 and 2. Any other boss type falls back to the
                // special boss type, where A, B and C map to icons 3 to 5 and anything else to
                // icon 0.
                char bossType = DBManager.getInstance.GetBossType(PlayerInfoManager.getInstance.StageNum, missionStep);
                switch ( bossType )
                {
                    case 'B':
                        imageGoalBossIcon.sprite = ResourceManager.getInstance.goalInfoBossIconSprites[ 1 ];
                        break;
                    case 'C':
                        imageGoalBossIcon.sprite = ResourceManager.getInstance.goalInfoBossIconSprites[2];
                        break;
                    default:
                        char specialBossType = DBManager.getInstance.GetSpecialBossType(PlayerInfoManager.getInstance.StageNum, missionStep);
                        switch (specialBossType)
                        {
                            case 'A':
                                imageGoalBossIcon.sprite = ResourceManager.getInstance.goalInfoBossIconSprites[3];
                                break;
                            case 'B':
                                imageGoalBossIcon.sprite = ResourceManager.getInstance.goalInfoBossIconSprites[4];
                                break;
                            case 'C':
                                imageGoalBossIcon.sprite = ResourceManager.getInstance.goalInfoBossIconSprites[5];
                                break;
                            default:
                                imageGoalBossIcon.sprite = ResourceManager.getInstance.goalInfoBossIconSprites[0];
                                break;
                        }
                        break;
                }
                imageGoalBossIcon.SetNativeSize();
                ++missionNum;
				textGoalBossCount.text = String.Format("{0}", DBManager.getInstance.GetBossCount(PlayerInfoManager.getInstance.StageNum, missionStep));
			}
			if (goalType.Contains(DataMaster.GoalType.Rock))
			{
				++missionNum;
				textGoalRockCount.text = String.Format("{0}", DBManager.getInstance.GetRockGoalCount(PlayerInfoManager.getInstance.StageNum, missionStep));
			}
			if (goalType.Contains(DataMaster.GoalType.Bat))
			{
				++missionNum;
				textGoalBatCount.text = String.Format("{0}", DBManager.getInstance.GetBatGoalCount(PlayerInfoManager.getInstance.StageNum, missionStep));
			}
			if (goalType.Contains(DataMaster.GoalType.Ghost))
			{
				++missionNum;
				textGoalGhostCount.text = String.Format("{0}", DBManager.getInstance.GetGhostGoalCount(PlayerInfoManager.getInstance.StageNum, missionStep));
			}
			if (goalType.Contains(DataMaster.GoalType.Jelly))
            {
				textGoalJellyCount.text = String.Format("{0}", DBManager.getInstance.GetJellyGoalCount(PlayerInfoManager.getInstance.StageNum, missionStep));
				++missionNum;

			}
			if (goalType.Contains(DataMaster.GoalType.Frog))
			{
				textGoalFrogCount.text = String.Format("{0}", DBManager.getInstance.GetFrogGoalCount(PlayerInfoManager.getInstance.StageNum, missionStep));
				++missionNum;
			}
			if (goalType.Contains(DataMaster.GoalType.Ice))
            {
				textGoalIceCount.text = String.Format("{0}", DBManager.getInstance.GetIceGoalCount(PlayerInfoManager.getInstance.StageNum, missionStep));
				++missionNum;
			}
			if (goalType.Contains(DataMaster.GoalType.SpiderWeb))
            {
				textGoalWebCount.text = String.Format("{0}", DBManager.getInstance.GetWebGoalCount(PlayerInfoManager.getInstance.StageNum, missionStep));
				++missionNum;
			}
			if (goalType.Contains(DataMaster.GoalType.Jail))
            {
				textGoalJailCount.text = String.Format("{0}", DBManager.getInstance.GetJailGoalCount(PlayerInfoManager.getInstance.StageNum, missionStep));
				++missionNum;
			}
			if (goalType.Contains(DataMaster.GoalType.Reaper))
            {
				textGoalReaperCount.text = String.Format("{0}", DBManager.getInstance.GetReaperGoalCount(PlayerInfoManager.getInstance.StageNum, missionStep));
				++missionNum;
			}
			if (goalType.Contains(DataMaster.GoalType.TimeBomb))
			{
				textGoalTimeBombCbount.text = String.Format("{0}", DBManager.getInstance.GetTimeBombGoalCount(PlayerInfoManager.getInstance.StageNum, missionStep));
				++missionNum;
			}
			if (goalType.Contains(DataMaster.GoalType.Drop))
            {
				textGoalDropCount.text = String.Format("{0}", DBManager.getInstance.GetDropGoalCount(PlayerInfoManager.getInstance.StageNum, missionStep));
				++missionNum;
			}
			if (goalType.Contains(DataMaster.GoalType.UFO))
            {
				// The UFO goal shows the sum of its per-entry goals; for example, entries 2, 0 and
				// 3 show 5.
				int[] ufogoal = DBManager.getInstance.GetUFOGoalList(PlayerInfoManager.getInstance.StageNum, missionStep);
                int ufoCount = 0;
                for (int i = 0; i < ufogoal.Length; ++i)
                {
                    ufoCount += ufogoal[i];
                }
				textGoalUFOCount.text = String.Format("{0}", ufoCount);
				++missionNum;
			}
			if (goalType.Contains(DataMaster.GoalType.Over))
            {
				int overCount = DBManager.getInstance.GetOverGoal(PlayerInfoManager.getInstance.StageNum, missionStep);
				int overLinkLength = DBManager.getInstance.GetOverCount(PlayerInfoManager.getInstance.StageNum, missionStep);
				int overIconIndex = 0;
				textGoalOverCount.text = String.Format("{0}", overCount);
				// Link lengths 4 to 15 map to icons 0 to 11; 20, 25 and 30 map to 12, 13 and 14.
				// Any other length keeps icon 0, the same as length 4.
				switch (overLinkLength)
				{
					case 4: overIconIndex = 0; break;
					case 5: overIconIndex = 1; break;
					case 6: overIconIndex = 2; break;
					case 7: overIconIndex = 3; break;
					case 8: overIconIndex = 4; break;
					case 9: overIconIndex = 5; break;
					case 10: overIconIndex = 6; break;
					case 11: overIconIndex = 7; break;
					case 12: overIconIndex = 8; break;
					case 13: overIconIndex = 9; break;
					case 14: overIconIndex = 10; break;
					case 15: overIconIndex = 11; break;
					case 20: overIconIndex = 12; break;
					case 25: overIconIndex = 13; break;
					case 30: overIconIndex = 14; break;
				}
				imageOverGoalInfo.sprite = ResourceManager.getInstance.overGoalSprite[overIconIndex];
				imageOverGoalInfo.SetNativeSize();
				++missionNum;
			}
			// Horizontal positions for the counted goals. Three goals sit at -150, 0 and 150. A
			// count of 0 gives an empty array, and counts above 5 leave every position at 0.
			int[] slotX = new int[missionNum];
			int offset = 0;
            switch (missionNum)
            {
                case 1:
                    slotX[0] = 0;
                    break;
                case 2:
                    slotX[0] = -75;
                    slotX[1] = 75;
                    break;
                case 3:
                    slotX[0] = -150;
                    slotX[1] = 0;
                    slotX[2] = 150;
                    break;
                case 4:
                    slotX[0] = -180;
                    slotX[1] = -60;
                    slotX[2] = 60;
                    slotX[3] = 180;
                    break;
                case 5:
                    slotX[0] = -180;
                    slotX[1] = -90;
                    slotX[2] = 0;
                    slotX[3] = 90;
                    slotX[4] = 180;
                    break;
			}



			// Slots are placed in the same order the goals were counted, each taking the next free
			// position. Jelly and Ice alone give missionNum 2, so Jelly goes to -75 and Ice to 75.
			if (goalType.Contains(DataMaster.GoalType.Star) || goalType.Contains(DataMaster.GoalType.ClearAllStar))
			{
				for (int i = 0; i < transSlotGoalStars.Length; ++i)
				{
					// Only active star slots take a position. The offset check keeps a slot shown
					// outside the count from reading past the array.
					if (transSlotGoalStars[i].gameObject.activeSelf && offset < slotX.Length)
					{
						transSlotGoalStars[i].localPosition = new Vector3(slotX[offset], 0, 0);
						++offset;
					}
				}
			}
			if (goalType.Contains(DataMaster.GoalType.Special))
			{
				for (int i = 0; i < transSlotGoalSpecials.Length; ++i)
				{
					if (transSlotGoalSpecials[i].gameObject.activeSelf && offset < slotX.Length)
					{
						transSlotGoalSpecials[i].localPosition = new Vector3(slotX[offset], 0, 0);
						++offset;
					}
				}
			}
			// From here on, each present goal type was counted exactly once above, so offset
			// always stays within slotX.
			if (goalType.Contains(DataMaster.GoalType.Boss))
			{
                transSlotGoalBoss.localPosition = new Vector3(slotX[offset], 0, 0);
				++offset;
			}
			if (goalType.Contains(DataMaster.GoalType.Rock))
			{
				transSlotGoalRock.localPosition = new Vector3(slotX[offset], 0, 0);
				++offset;
			}
			if (goalType.Contains(DataMaster.GoalType.Bat))
			{
				transSlotGoalBat.localPosition = new Vector3(slotX[offset], 0, 0);
				++offset;
			}
			if (goalType.Contains(DataMaster.GoalType.Ghost))
			{
				transSlotGoalGhost.localPosition = new Vector3(slotX[offset], 0, 0);
				++offset;
			}
			if (goalType.Contains(DataMaster.GoalType.Jelly))
			{
				transSlotGoalJelly.localPosition = new Vector3(slotX[offset], 0, 0);
				++offset;

			}
			if (goalType.Contains(DataMaster.GoalType.Frog))
			{
				transSlotGoalFrog.localPosition = new Vector3(slotX[offset], 0, 0);
				++offset;
			}
			if (goalType.Contains(DataMaster.GoalType.Ice))
			{
				transSlotGoalIce.localPosition = new Vector3(slotX[offset], 0, 0);
				++offset;
			}
			if (goalType.Contains(DataMaster.GoalType.SpiderWeb))
			{
				transSlotGoalWeb.localPosition = new Vector3(slotX[offset], 0, 0);
				++offset;
			}
			if (goalType.Contains(DataMaster.GoalType.Jail))
			{
				transSlotGoalJail.localPosition = new Vector3(slotX[offset], 0, 0);
				++offset;
			}
			if (goalType.Contains(DataMaster.GoalType.Reaper))
			{
				transSlotGoalReaper.localPosition = new Vector3(slotX[offset], 0, 0);
				++offset;
			}
			if (goalType.Contains(DataMaster.GoalType.TimeBomb))
			{
				transSlotGoalTimeBomb.localPosition = new Vector3(slotX[offset], 0, 0);
				++offset;
			}
			if (goalType.Contains(DataMaster.GoalType.Drop))
			{
				transSlotGoalDrop.localPosition = new Vector3(slotX[offset], 0, 0);
				++offset;
			}
			if (goalType.Contains(DataMaster.GoalType.UFO))
			{
				transSlotGoalUFO.localPosition = new Vector3(slotX[offset], 0, 0);
				++offset;
			}
			if (goalType.Contains(DataMaster.GoalType.Over))
			{
				transSlotGoalOver.localPosition = new Vector3(slotX[offset], 0, 0);
				++offset;
			}
		}
#endregion

		
	}

	/// <summary>
	/// Applies the current language to every localized sprite and text the menu owns. It runs at
	/// startup, after PlayTitleUI's first step, and whenever the language changes.
	/// </summary>
	public void SetLanguageUI()
	{
		#region Multi Language Images
		// These images have only English and Korean sprites; every language other than English
		// gets the Korean one.
		imageMultiLangQuit.sprite = (PlayerInfoManager.getInstance.LangType == DataMaster.LanguageType.English) ? ResourceManager.getInstance.QuitGameTextEN : ResourceManager.getInstance.QuitGameTextKR;
		imageMultiLangQuit.SetNativeSize();
		imageMultiLangReviewLater.sprite = (PlayerInfoManager.getInstance.LangType == DataMaster.LanguageType.English) ? ResourceManager.getInstance.laterTextEN : ResourceManager.getInstance.laterTextKR;
		imageMultiLangReviewLater.SetNativeSize();
		imageMultiLangRateNow.sprite = (PlayerInfoManager.getInstance.LangType == DataMaster.LanguageType.English) ? ResourceManager.getInstance.rateTextEN : ResourceManager.getInstance.rateTextKR;
		imageMultiLangRateNow.SetNativeSize();
		imageMultiLangReview.sprite = (PlayerInfoManager.getInstance.LangType == DataMaster.LanguageType.English) ? ResourceManager.getInstance.reviewTextEN : ResourceManager.getInstance.reviewTextKR;
		imageMultiLangReview.SetNativeSize();
		imageMultiLangRemoveAds.sprite = (PlayerInfoManager.getInstance.LangType == DataMaster.LanguageType.English) ? ResourceManager.getInstance.removeAdsTextEN : ResourceManager.getInstance.removeAdsTextKR;
		imageMultiLangRemoveAds.SetNativeSize();
        imageMultiLangUpdateNow.sprite = (PlayerInfoManager.getInstance.LangType == DataMaster.LanguageType.English) ? ResourceManager.getInstance.removeAdsTextEN : ResourceManager.getInstance.removeAdsTextKR;
        imageMultiLangUpdateNow.SetNativeSize();

        // Japanese and Korean get their own sprites; every other language, ChineseTr included,
        // falls to the English default.
        switch (PlayerInfoManager.getInstance.LangType)
        {
            default:
                imageTitleText.sprite = ResourceManager.getInstance.titleLogoTextEN;
				imageStartButtonText.sprite = ResourceManager.getInstance.playButtonTextEN;
				imageRetryButtonText.sprite = ResourceManager.getInstance.retryButtonTextEN;
				imageResumeButtonText.sprite = ResourceManager.getInstance.resumeButtonTextEN;
				imageStartGameButtonText.sprite = ResourceManager.getInstance.startGameButtonTextEN;
				imageNextButtonText.sprite = ResourceManager.getInstance.nextButtonTextEN;
				imageRankButtonText.sprite = ResourceManager.getInstance.rankButtonTextEN;
				imageRankButtonOpenText.sprite = ResourceManager.getInstance.rankButtonOpenTextEN;
				imageRankSelectTitleText.sprite = ResourceManager.getInstance.rankSelectTitleTextEN;
                imageRankSelectMoveScoreText.sprite = ResourceManager.getInstance.rankSelectMoveScoreTextEN;
                imageRankSelectMoveLinkText.sprite = ResourceManager.getInstance.rankSelectMoveLinkTextEN;
                imageRankSelectTimeScoreText.sprite = ResourceManager.getInstance.rankSelectTimeScoreTextEN;
                imageRankSelectTimeLinkText.sprite = ResourceManager.getInstance.rankSelectTimeLinkTextEN;
                imageRankSelectComboText.sprite = ResourceManager.getInstance.rankSelectComboTextEN;
                imageRankTargetScoreText.sprite = ResourceManager.getInstance.rankTargetScoreTextEN;
				imageRankTargetLinkText.sprite = ResourceManager.getInstance.rankTargetLinkTextEN;
				imageRankTargetComboText.sprite = ResourceManager.getInstance.rankTargetComboTextEN;
				imageGetBonusGoldAdText.sprite = imageGetGoldAdText.sprite = ResourceManager.getInstance.adButtonTextEN;
                break;
            case DataMaster.LanguageType.Japanese:
                imageTitleText.sprite = ResourceManager.getInstance.titleLogoTextJP;
				imageStartButtonText.sprite = ResourceManager.getInstance.playButtonTextJP;
				imageRetryButtonText.sprite = ResourceManager.getInstance.retryButtonTextJP;
				imageResumeButtonText.sprite = ResourceManager.getInstance.resumeButtonTextJP;
				imageStartGameButtonText.sprite = ResourceManager.getInstance.startGameButtonTextJP;
				imageNextButtonText.sprite = ResourceManager.getInstance.nextButtonTextJP;
				imageRankButtonText.sprite = ResourceManager.getInstance.rankButtonTextJP;
				imageRankButtonOpenText.sprite = ResourceManager.getInstance.rankButtonOpenTextJP;
				imageRankSelectTitleText.sprite = ResourceManager.getInstance.rankSelectTitleTextJP;
                imageRankSelectMoveScoreText.sprite = ResourceManager.getInstance.rankSelectMoveScoreTextJP;
                imageRankSelectMoveLinkText.sprite = ResourceManager.getInstance.rankSelectMoveLinkTextJP;
                imageRankSelectTimeScoreText.sprite = ResourceManager.getInstance.rankSelectTimeScoreTextJP;
                imageRankSelectTimeLinkText.sprite = ResourceManager.getInstance.rankSelectTimeLinkTextJP;
                imageRankSelectComboText.sprite = ResourceManager.getInstance.rankSelectComboTextJP;
                imageRankTargetScoreText.sprite = ResourceManager.getInstance.rankTargetScoreTextJP;
				imageRankTargetLinkText.sprite = ResourceManager.getInstance.rankTargetLinkTextJP;
				imageRankTargetComboText.sprite = ResourceManager.getInstance.rankTargetComboTextJP;
				imageGetBonusGoldAdText.sprite = imageGetGoldAdText.sprite = ResourceManager.getInstance.adButtonTextJP;
                break;
            case DataMaster.LanguageType.Korean:
                imageTitleText.sprite = ResourceManager.getInstance.titleLogoTextKR;
				imageStartButtonText.sprite = ResourceManager.getInstance.playButtonTextKR;
				imageRetryButtonText.sprite = ResourceManager.getInstance.retryButtonTextKR;
				imageResumeButtonText.sprite = ResourceManager.getInstance.resumeButtonTextKR;
				imageStartGameButtonText.sprite = ResourceManager.getInstance.startGameButtonTextKR;
				imageNextButtonText.sprite = ResourceManager.getInstance.nextButtonTextKR;
				imageRankButtonText.sprite = ResourceManager.getInstance.rankButtonTextKR;
				imageRankButtonOpenText.sprite = ResourceManager.getInstance.rankButtonOpenTextKR;
				imageRankSelectTitleText.sprite = ResourceManager.getInstance.rankSelectTitleTextKR;
                imageRankSelectMoveScoreText.sprite = ResourceManager.getInstance.rankSelectMoveScoreTextKR;
                imageRankSelectMoveLinkText.sprite = ResourceManager.getInstance.rankSelectMoveLinkTextKR;
                imageRankSelectTimeScoreText.sprite = ResourceManager.getInstance.rankSelectTimeScoreTextKR;
                imageRankSelectTimeLinkText.sprite = ResourceManager.getInstance.rankSelectTimeLinkTextKR;
                imageRankSelectComboText.sprite = ResourceManager.getInstance.rankSelectComboTextKR;
                imageRankTargetScoreText.sprite = ResourceManager.getInstance.rankTargetScoreTextKR;
				imageRankTargetLinkText.sprite = ResourceManager.getInstance.rankTargetLinkTextKR;
				imageRankTargetComboText.sprite = ResourceManager.getInstance.rankTargetComboTextKR;
				imageGetBonusGoldAdText.sprite = imageGetGoldAdText.sprite = ResourceManager.getInstance.adButtonTextKR;
                break;
        }
        // Each swapped sprite is resized to its native size, since the text images differ in size
        // between languages.
        imageTitleText.SetNativeSize();
		imageStartButtonText.SetNativeSize();
		imageRetryButtonText.SetNativeSize();
		imageResumeButtonText.SetNativeSize();
		imageStartGameButtonText.SetNativeSize();
		imageNextButtonText.SetNativeSize();
		imageRankButtonText.SetNativeSize();
		imageRankButtonOpenText.SetNativeSize();
		imageRankSelectTitleText.SetNativeSize();
        imageRankSelectMoveScoreText.SetNativeSize();
        imageRankSelectMoveLinkText.SetNativeSize();
        imageRankSelectTimeScoreText.SetNativeSize();
        imageRankSelectTimeLinkText.SetNativeSize();
        imageRankSelectComboText.SetNativeSize();
		imageRankTargetScoreText.SetNativeSize();
		imageRankTargetLinkText.SetNativeSize();
		imageRankTargetComboText.SetNativeSize();
		imageGetGoldAdText.SetNativeSize();
        imageGetBonusGoldAdText.SetNativeSize();

        #endregion
        

        #region Multi Language Texts
        // All texts are looked up from TextMaster by code for the current language.
        textAllClar.text = TextMaster.getInstance.GetText(TextMaster.TextCode.AllClear, PlayerInfoManager.getInstance.LangType);
        textReviewPopupTitle.text = TextMaster.getInstance.GetText(TextMaster.TextCode.ReviewPopupTitle, PlayerInfoManager.getInstance.LangType);
        textReviewPopupText.text = TextMaster.getInstance.GetText(TextMaster.TextCode.ReviewPopupText, PlayerInfoManager.getInstance.LangType);
        textRemoveAds.text = TextMaster.getInstance.GetText(TextMaster.TextCode.RemoveAds, PlayerInfoManager.getInstance.LangType);
		textNetworkError.text = TextMaster.getInstance.GetText(TextMaster.TextCode.NetworkError, PlayerInfoManager.getInstance.LangType);
		textPurchaseRestored.text = TextMaster.getInstance.GetText(TextMaster.TextCode.PurchaseRestored, PlayerInfoManager.getInstance.LangType);
        textLater.text = TextMaster.getInstance.GetText(TextMaster.TextCode.Later, PlayerInfoManager.getInstance.LangType);
        textRateNow.text = TextMaster.getInstance.GetText(TextMaster.TextCode.RateNow, PlayerInfoManager.getInstance.LangType);
        textMissionFailed.text = TextMaster.getInstance.GetText(TextMaster.TextCode.MissionFailed, PlayerInfoManager.getInstance.LangType);
        textQuit.text = TextMaster.getInstance.GetText(TextMaster.TextCode.Quit, PlayerInfoManager.getInstance.LangType);
        textLoadSuccess.text = TextMaster.getInstance.GetText(TextMaster.TextCode.LoadSuccess, PlayerInfoManager.getInstance.LangType);
        textSaveSuccess.text = TextMaster.getInstance.GetText(TextMaster.TextCode.SaveSuccess, PlayerInfoManager.getInstance.LangType);
        textWarningDeleteData.text = TextMaster.getInstance.GetText(TextMaster.TextCode.WarningDeleteData, PlayerInfoManager.getInstance.LangType);
		textWarningSave.text = TextMaster.getInstance.GetText(TextMaster.TextCode.WarningSave, PlayerInfoManager.getInstance.LangType);
        textSaveTime.text = TextMaster.getInstance.GetText(TextMaster.TextCode.SaveTime, PlayerInfoManager.getInstance.LangType);
        textTargetScore.text = TextMaster.getInstance.GetText(TextMaster.TextCode.TargetScore, PlayerInfoManager.getInstance.LangType);
        textNewChapterOpen.text = TextMaster.getInstance.GetText(TextMaster.TextCode.NewChapterOpen, PlayerInfoManager.getInstance.LangType);
        textNext.text = TextMaster.getInstance.GetText(TextMaster.TextCode.Next, PlayerInfoManager.getInstance.LangType);
        textNowLoading.text = TextMaster.getInstance.GetText(TextMaster.TextCode.NowLoading, PlayerInfoManager.getInstance.LangType);
        textItemHammer.text = TextMaster.getInstance.GetText(TextMaster.TextCode.ItemHammer, PlayerInfoManager.getInstance.LangType);
        textItemRainbow.text = TextMaster.getInstance.GetText(TextMaster.TextCode.ItemRainbow, PlayerInfoManager.getInstance.LangType);
        textItemColorLight.text = TextMaster.getInstance.GetText(TextMaster.TextCode.ItemColorLight, PlayerInfoManager.getInstance.LangType);
        textItemBomb.text = TextMaster.getInstance.GetText(TextMaster.TextCode.ItemBomb, PlayerInfoManager.getInstance.LangType);
        textItemBombM.text = TextMaster.getInstance.GetText(TextMaster.TextCode.ItemBombM, PlayerInfoManager.getInstance.LangType);
        textItemShuffle.text = TextMaster.getInstance.GetText(TextMaster.TextCode.ItemShuffle, PlayerInfoManager.getInstance.LangType);
        textItemHammerText.text = TextMaster.getInstance.GetText(TextMaster.TextCode.ItemHammerText, PlayerInfoManager.getInstance.LangType);
        textItemRainbowText.text = TextMaster.getInstance.GetText(TextMaster.TextCode.ItemRainbowText, PlayerInfoManager.getInstance.LangType);
        textItemColorLightText.text = TextMaster.getInstance.GetText(TextMaster.TextCode.ItemColorLightText, PlayerInfoManager.getInstance.LangType);
        textItemBombText.text = TextMaster.getInstance.GetText(TextMaster.TextCode.ItemBombText, PlayerInfoManager.getInstance.LangType);
        textItemBombMText.text = TextMaster.getInstance.GetText(TextMaster.TextCode.ItemBombMText, PlayerInfoManager.getInstance.LangType);
        textItemShuffleText.text = TextMaster.getInstance.GetText(TextMaster.TextCode.ItemShuffleText, PlayerInfoManager.getInstance.LangType);
        textSelectItem.text = TextMaster.getInstance.GetText(TextMaster.TextCode.SelectItem, PlayerInfoManager.getInstance.LangType);
		textSelectBreakBall.text = TextMaster.getInstance.GetText(TextMaster.TextCode.SelectBreakBall, PlayerInfoManager.getInstance.LangType);
		textSelectReplaceBall.text = TextMaster.getInstance.GetText(TextMaster.TextCode.SelectReplaceBall, PlayerInfoManager.getInstance.LangType);
		textNoConnectBall.text = TextMaster.getInstance.GetText(TextMaster.TextCode.NoConnectBall, PlayerInfoManager.getInstance.LangType);
		textNewItem.text = TextMaster.getInstance.GetText(TextMaster.TextCode.NewItem, PlayerInfoManager.getInstance.LangType);
		textConnectMore.text = TextMaster.getInstance.GetText(TextMaster.TextCode.ConnectMore, PlayerInfoManager.getInstance.LangType);
		textLanguageSelect.text = TextMaster.getInstance.GetText(TextMaster.TextCode.LanguageSelect, PlayerInfoManager.getInstance.LangType);
		// The language popup title reuses the selection text just fetched.
		textLanguageOptionTitle.text = textLanguageSelect.text;
		textChainMissionTuto.text = TextMaster.getInstance.GetText(TextMaster.TextCode.ChainMission, PlayerInfoManager.getInstance.LangType);

        textTipText.text = TextMaster.getInstance.GetText(TextMaster.TextCode.ChallengeStage, PlayerInfoManager.getInstance.LangType);
        textTipText2.text = TextMaster.getInstance.GetText(TextMaster.TextCode.ChallengeStage, PlayerInfoManager.getInstance.LangType);
        textTutoOKButtonTime.text = textTutoOKButton.text = TextMaster.getInstance.GetText(TextMaster.TextCode.Tutorial32, PlayerInfoManager.getInstance.LangType);

        textRewardStep.text = TextMaster.getInstance.GetText(TextMaster.TextCode.RewardStep, PlayerInfoManager.getInstance.LangType);

		textRankModeSelectDescs[0].text = TextMaster.getInstance.GetText(TextMaster.TextCode.RankModeDesc1, PlayerInfoManager.getInstance.LangType);
		textRankModeSelectDescs[1].text = TextMaster.getInstance.GetText(TextMaster.TextCode.RankModeDesc2, PlayerInfoManager.getInstance.LangType);
		textRankModeSelectDescs[2].text = TextMaster.getInstance.GetText(TextMaster.TextCode.RankModeDesc3, PlayerInfoManager.getInstance.LangType);
		textRankModeSelectDescs[3].text = TextMaster.getInstance.GetText(TextMaster.TextCode.RankModeDesc4, PlayerInfoManager.getInstance.LangType);
		textRankModeSelectDescs[4].text = TextMaster.getInstance.GetText(TextMaster.TextCode.RankModeDesc5, PlayerInfoManager.getInstance.LangType);

		textPackageTitle1.text = TextMaster.getInstance.GetText(TextMaster.TextCode.Package1, PlayerInfoManager.getInstance.LangType);
		textPackageTitle2.text = TextMaster.getInstance.GetText(TextMaster.TextCode.Package2, PlayerInfoManager.getInstance.LangType);
		textPackageTitle3.text = TextMaster.getInstance.GetText(TextMaster.TextCode.Package3, PlayerInfoManager.getInstance.LangType);

		textReadyInfoTitle.text = TextMaster.getInstance.GetText(TextMaster.TextCode.Level, PlayerInfoManager.getInstance.LangType);
		textReadyInfoOk.text = TextMaster.getInstance.GetText(TextMaster.TextCode.Play, PlayerInfoManager.getInstance.LangType);
		textAlarmSetting.text = TextMaster.getInstance.GetText(TextMaster.TextCode.AlarmSetting, PlayerInfoManager.getInstance.LangType);
		textTitlePlay.text = TextMaster.getInstance.GetText(TextMaster.TextCode.Play, PlayerInfoManager.getInstance.LangType);

		textMainMenuPlay.text = TextMaster.getInstance.GetText(TextMaster.TextCode.Play, PlayerInfoManager.getInstance.LangType);
		textMainMenuTip.text = TextMaster.getInstance.GetText(TextMaster.TextCode.Tip, PlayerInfoManager.getInstance.LangType);

		textBattleTip.text = TextMaster.getInstance.GetText(TextMaster.TextCode.Tip, PlayerInfoManager.getInstance.LangType);

		textRewardListTitle.text = TextMaster.getInstance.GetText(TextMaster.TextCode.Reward, PlayerInfoManager.getInstance.LangType);
		textRewardListDesc.text = TextMaster.getInstance.GetText(TextMaster.TextCode.RewardList, PlayerInfoManager.getInstance.LangType);
		textRewardListClose.text = TextMaster.getInstance.GetText(TextMaster.TextCode.Close, PlayerInfoManager.getInstance.LangType);

		textDailyBonusTitle.text = TextMaster.getInstance.GetText(TextMaster.TextCode.DailyBonus, PlayerInfoManager.getInstance.LangType);
		textDailyBonusOk.text = TextMaster.getInstance.GetText(TextMaster.TextCode.OK, PlayerInfoManager.getInstance.LangType);

		textClearTitle.text = TextMaster.getInstance.GetText(TextMaster.TextCode.Level, PlayerInfoManager.getInstance.LangType);

		textSpecialStoreTitle.text = TextMaster.getInstance.GetText(TextMaster.TextCode.SpecialItem, PlayerInfoManager.getInstance.LangType);
		textClearTitle.text = TextMaster.getInstance.GetText(TextMaster.TextCode.Level, PlayerInfoManager.getInstance.LangType);
		textSpecialStoreOnce1.text = TextMaster.getInstance.GetText(TextMaster.TextCode.OneTimeOnly, PlayerInfoManager.getInstance.LangType);
		textSpecialStoreOnce2.text = TextMaster.getInstance.GetText(TextMaster.TextCode.OneTimeOnly, PlayerInfoManager.getInstance.LangType);
		textSpecialStoreOnce3.text = TextMaster.getInstance.GetText(TextMaster.TextCode.OneTimeOnly, PlayerInfoManager.getInstance.LangType);
		textSpecialStoreOnce4.text = TextMaster.getInstance.GetText(TextMaster.TextCode.OneTimeOnly, PlayerInfoManager.getInstance.LangType);

		textSpecialStoreDone1.text = TextMaster.getInstance.GetText(TextMaster.TextCode.OneTimeOnly, PlayerInfoManager.getInstance.LangType);
		textSpecialStoreDone2.text = TextMaster.getInstance.GetText(TextMaster.TextCode.OneTimeOnly, PlayerInfoManager.getInstance.LangType);
		textSpecialStoreDone3.text = TextMaster.getInstance.GetText(TextMaster.TextCode.OneTimeOnly, PlayerInfoManager.getInstance.LangType);
		textSpecialStoreDone4.text = TextMaster.getInstance.GetText(TextMaster.TextCode.OneTimeOnly, PlayerInfoManager.getInstance.LangType);

		textRewardAdDesc.text = textRewardAdClearDesc.text = TextMaster.getInstance.GetText(TextMaster.TextCode.RewardStep, PlayerInfoManager.getInstance.LangType);

		textOptionCoupon.text = TextMaster.getInstance.GetText(TextMaster.TextCode.Coupon, PlayerInfoManager.getInstance.LangType);
		textOptionCouponDesc.text = TextMaster.getInstance.GetText(TextMaster.TextCode.CouponDesc, PlayerInfoManager.getInstance.LangType);
		textOptionCouponConfirm.text = TextMaster.getInstance.GetText(TextMaster.TextCode.Confirm, PlayerInfoManager.getInstance.LangType);
		textOptionCouponCancel.text = TextMaster.getInstance.GetText(TextMaster.TextCode.Close, PlayerInfoManager.getInstance.LangType);
		textOptionSave.text = TextMaster.getInstance.GetText(TextMaster.TextCode.Save, PlayerInfoManager.getInstance.LangType);
		textOptionLoad.text = TextMaster.getInstance.GetText(TextMaster.TextCode.Load, PlayerInfoManager.getInstance.LangType);

        textGetGoldTitle.text = TextMaster.getInstance.GetText(TextMaster.TextCode.Reward, PlayerInfoManager.getInstance.LangType);
        textGetGoldOk.text = TextMaster.getInstance.GetText(TextMaster.TextCode.OK, PlayerInfoManager.getInstance.LangType);


		// The login label reflects the current authentication. Without a GPGManager it reads
		// Login.
		textOptionLogin.text = (GPGManager.getInstance && GPGManager.getInstance.Authenticated) ? TextMaster.getInstance.GetText(TextMaster.TextCode.Logout, PlayerInfoManager.getInstance.LangType) : TextMaster.getInstance.GetText(TextMaster.TextCode.Login, PlayerInfoManager.getInstance.LangType);

		textPauseResume.text = TextMaster.getInstance.GetText(TextMaster.TextCode.Resume, PlayerInfoManager.getInstance.LangType);
		textPauseRestart.text = TextMaster.getInstance.GetText(TextMaster.TextCode.Restart, PlayerInfoManager.getInstance.LangType);
		textInfoMissionMark.text = TextMaster.getInstance.GetText(TextMaster.TextCode.Mission, PlayerInfoManager.getInstance.LangType);
		textClearScoreMark.text = TextMaster.getInstance.GetText(TextMaster.TextCode.Score, PlayerInfoManager.getInstance.LangType);
		textRankMode.text = TextMaster.getInstance.GetText(TextMaster.TextCode.RankMode, PlayerInfoManager.getInstance.LangType);
        textCouponResultClose.text = TextMaster.getInstance.GetText(TextMaster.TextCode.Close, PlayerInfoManager.getInstance.LangType);
		textRecommandAdRemoveTitle.text = TextMaster.getInstance.GetText(TextMaster.TextCode.RemoveAds, PlayerInfoManager.getInstance.LangType);
		textRecommandAdRemoveDesc.text = TextMaster.getInstance.GetText(TextMaster.TextCode.RemoveAdDesc, PlayerInfoManager.getInstance.LangType);

		textRankStart.text = TextMaster.getInstance.GetText(TextMaster.TextCode.Play, PlayerInfoManager.getInstance.LangType);
		textRewardStepOk.text = TextMaster.getInstance.GetText(TextMaster.TextCode.OK, PlayerInfoManager.getInstance.LangType);

		textShareTitle.text = TextMaster.getInstance.GetText(TextMaster.TextCode.Notice, PlayerInfoManager.getInstance.LangType);
		textShareDesc.text = TextMaster.getInstance.GetText(TextMaster.TextCode.FacebookShare, PlayerInfoManager.getInstance.LangType);
		textShareOk.text = TextMaster.getInstance.GetText(TextMaster.TextCode.OK, PlayerInfoManager.getInstance.LangType);
		textRecommandPackageTitle.text = TextMaster.getInstance.GetText(TextMaster.TextCode.SpecialItem, PlayerInfoManager.getInstance.LangType);

		textLoadStep.text = TextMaster.getInstance.GetText(TextMaster.TextCode.LoadData, PlayerInfoManager.getInstance.LangType);
		textLoadComplete.text = TextMaster.getInstance.GetText(TextMaster.TextCode.LoadSuccess, PlayerInfoManager.getInstance.LangType);
		textSaveStep.text = TextMaster.getInstance.GetText(TextMaster.TextCode.SaveData, PlayerInfoManager.getInstance.LangType);
		textSaveComplete.text = TextMaster.getInstance.GetText(TextMaster.TextCode.SaveSuccess, PlayerInfoManager.getInstance.LangType);
		textLoadOk.text = TextMaster.getInstance.GetText(TextMaster.TextCode.OK, PlayerInfoManager.getInstance.LangType);
		textSaveOk.text = TextMaster.getInstance.GetText(TextMaster.TextCode.OK, PlayerInfoManager.getInstance.LangType);
		textSaveLoadClose.text = TextMaster.getInstance.GetText(TextMaster.TextCode.Close, PlayerInfoManager.getInstance.LangType);

		textStarRewardOk.text = TextMaster.getInstance.GetText(TextMaster.TextCode.OK, PlayerInfoManager.getInstance.LangType);
		textStarRewardClose.text = TextMaster.getInstance.GetText(TextMaster.TextCode.Close, PlayerInfoManager.getInstance.LangType);
		textErrorClose.text = TextMaster.getInstance.GetText(TextMaster.TextCode.Close, PlayerInfoManager.getInstance.LangType);
		#endregion
	}

	public void SetLanguageText()
	{
	}

	/// <summary>
	/// Grants the hourly bonus gold, shows the notice and mail, then gives at most one daily reward
	/// per calendar day from a seven-step cycle and opens its popup.
	/// </summary>
	void OpenDailyReward()
	{
		// Dates are compared as integers built from a four-digit year, two-digit month and
		// two-digit day, so any later day is a larger number. A missing key defaults to today,
		// which skips the reset.
		int hotTimeDay = PlayerPrefs.GetInt("HotTimeDay", Convert.ToInt32(String.Format("{0:D4}{1:D2}{2:D2}", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day)));
		int nowTime = DateTime.Now.Hour;
		// On a new day, all three hourly flags are cleared so each window can pay again.
		if (hotTimeDay < Convert.ToInt32(String.Format("{0:D4}{1:D2}{2:D2}", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day)))
		{
			PlayerPrefs.SetInt("HotTimeDay", Convert.ToInt32(String.Format("{0:D4}{1:D2}{2:D2}", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day)));
			PlayerPrefs.SetInt("HotTimeDayOne", 0);
			PlayerPrefs.SetInt("HotTimeDayTwo", 0);
			PlayerPrefs.SetInt("HotTimeDayThree", 0);
			PlayerPrefs.Save();
		}
		// The hours 6–7, 13–14 and 19–20 each pay 300 gold once a day, tracked by their own flag.
		// Opening at 13:30 with HotTimeDayTwo at 0 pays and sets that flag.
		switch (nowTime)
		{
			case 6:
			case 7:
				if(PlayerPrefs.GetInt("HotTimeDayOne", 0) == 0)
				{
					
					PlayerInfoManager.getInstance.AddGold(300);
					PlayerInfoManager.getInstance.ShowGoldRewardPopup(300);

					PlayerPrefs.SetInt("HotTimeDay", Convert.ToInt32(String.Format("{0:D4}{1:D2}{2:D2}", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day)));
					PlayerPrefs.SetInt("HotTimeDayOne", 1);
					PlayerPrefs.Save();
				}
				break;
			case 13:
			case 14:
				if (PlayerPrefs.GetInt("HotTimeDayTwo", 0) == 0)
				{
					PlayerInfoManager.getInstance.AddGold(300);
					PlayerInfoManager.getInstance.ShowGoldRewardPopup(300);

					PlayerPrefs.SetInt("HotTimeDay", Convert.ToInt32(String.Format("{0:D4}{1:D2}{2:D2}", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day)));
					PlayerPrefs.SetInt("HotTimeDayTwo", 1);
					PlayerPrefs.Save();
				}
				break;
			case 19:
			case 20:
				if (PlayerPrefs.GetInt("HotTimeDayThree", 0) == 0)
				{
					PlayerInfoManager.getInstance.AddGold(300);
					PlayerInfoManager.getInstance.ShowGoldRewardPopup(300);

					PlayerPrefs.SetInt("HotTimeDay", Convert.ToInt32(String.Format("{0:D4}{1:D2}{2:D2}", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day)));
					PlayerPrefs.SetInt("HotTimeDayThree", 1);
					PlayerPrefs.Save();
				}
				break;
		}


        IgaworksUnityPluginAOS.LiveOps.showPopUp("notice");
        PlayerInfoManager.getInstance.CallItemMailPost();


		// DailyRewardNum counts rewards claimed so far; DailyRewardTime is the date integer of the
		// last claim.
		int rewardCount = PlayerPrefs.GetInt("DailyRewardNum", 0);
        int lastRewardTime = PlayerPrefs.GetInt("DailyRewardTime", 0);
        int timeNow = Convert.ToInt32(String.Format("{0:D4}{1:D2}{2:D2}", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day));
		int forceItemGifted = PlayerPrefs.GetInt("ForceItemRewardNum", 0);
        if (forceItemGifted == 0 && PlayerInfoManager.getInstance.Item6Count == 0)
        {
            PlayerPrefs.SetInt("ForceItemRewardNum", 1);
            PlayerPrefs.Save();
		}
		// Returns when today is not later than the last claim. The daily reward is therefore given
		// at most once per day, while the hourly bonus above is still checked.
		if (timeNow <= lastRewardTime)
            return;


		int index = 0;

		// The reward cycles every seven claims. DailyRewardNum 9 gives 9 % 7 = 2, a Rainbow item,
		// and is stored as 10.
		switch (rewardCount % 7)
		{
			case 0:
                index = 0;
				PlayerInfoManager.getInstance.AddItemCount(DataMaster.ItemType.Hammer, 1);
				// The very first claim also grants one of each of five items on top of the Hammer.
				if (rewardCount == 0)
				{
					PlayerInfoManager.getInstance.AddItemCount(DataMaster.ItemType.Hammer, 1);
					PlayerInfoManager.getInstance.AddItemCount(DataMaster.ItemType.Rainbow, 1);
					PlayerInfoManager.getInstance.AddItemCount(DataMaster.ItemType.Pallette, 1);
					PlayerInfoManager.getInstance.AddItemCount(DataMaster.ItemType.Bomb, 1);
					PlayerInfoManager.getInstance.AddItemCount(DataMaster.ItemType.BombM, 1);
				}
				break;
			case 1: index = 1; PlayerInfoManager.getInstance.AddGold(200); break;
			case 2: index = 2; PlayerInfoManager.getInstance.AddItemCount(DataMaster.ItemType.Rainbow, 1); break;
			case 3: index = 3; PlayerInfoManager.getInstance.AddGold(300); break;
			case 4: index = 4; PlayerInfoManager.getInstance.AddItemCount(DataMaster.ItemType.Pallette, 1); break;
			case 5: index = 5; PlayerInfoManager.getInstance.AddGold(400); break;
			case 6: index = 6; PlayerInfoManager.getInstance.AddGold(500); break;
		}
        rewardCount += 1;

        PlayerPrefs.SetInt("DailyRewardNum", rewardCount);
        PlayerPrefs.SetInt("DailyRewardTime", timeNow);
		PlayerPrefs.Save();
        ShowDailyRewardPopup(index);

    }
    void ShowDailyRewardPopup(int rewardIndex)
    {
        StartCoroutine(PlayShowDailyRewardResult(rewardIndex));
    }

    /// <summary>
    /// Shows the daily reward popup with the amount and icon matching the cycle index from
    /// OpenDailyReward.
    /// </summary>
    IEnumerator PlayShowDailyRewardResult(int rewardIndex = 0)
    {
		yield return new WaitForSeconds(0.0f);
        
        AudioManager.getInstance.PlayRankPopupOpenSE();
        objDailyRewardResultPopup.SetActive( true );
        switch ( rewardIndex )
		{
			case 0:
				textDailyReward.text = "x1";
				imageDailyReward.sprite = ResourceManager.getInstance.itemIcons[Convert.ToInt32(DataMaster.ItemType.Hammer)];
				break;
			case 1:
				textDailyReward.text = "200";
                imageDailyReward.sprite = ResourceManager.getInstance.coinIconSprite;
				break;
			case 2:
				textDailyReward.text = "x1";
				imageDailyReward.sprite = ResourceManager.getInstance.itemIcons[Convert.ToInt32(DataMaster.ItemType.Rainbow)];
				break;
			case 3:
				textDailyReward.text = "300";
				imageDailyReward.sprite = ResourceManager.getInstance.coinIconSprite;
				break;
			case 4:
				textDailyReward.text = "x1";
				imageDailyReward.sprite = ResourceManager.getInstance.itemIcons[Convert.ToInt32(DataMaster.ItemType.Pallette)];
				break;
			case 5:
				textDailyReward.text = "400";
                imageDailyReward.sprite = ResourceManager.getInstance.coinIconSprite;
				break;
			case 6:
				textDailyReward.text = "500";
                imageDailyReward.sprite = ResourceManager.getInstance.coinIconSprite;
				break;
		}
        imageDailyReward.SetNativeSize();
    }

    /// <summary>
    /// Starts the menu-to-game transition; StageStart sets the input blocks first.
    /// </summary>
    void ChangeGameMode()
    {
        StartCoroutine(PlayChangeGameMode());
    }

    void SetScrollStagePosition()
    {
        float contentHeight = scrollContentRectTrans.sizeDelta.y;
        float viewHeight = scrollRect.GetComponent<RectTransform>().sizeDelta.y;
        float halfRange = contentHeight * 0.5f - viewHeight * 0.5f;
        float stageOffset = halfRange - (210f * (int)(lastStage * 0.25f) - 350f);
        scrollRect.verticalNormalizedPosition = stageOffset / (contentHeight - viewHeight) + 0.5f;
    }

    /// <summary>
    /// Wait callback from GPGManager during cloud transfers. It raises the black touch block, which
    /// the save and load callbacks clear.
    /// </summary>
    void OnTransperWait()
    {
        SetWaitFrameBlack(true);
    }

	public bool IsActivedRewardPopup()
	{
		return objDailyRewardResultPopup.activeSelf;
	}
	public bool IsActivedExitPopup()
	{
		return objExitGamePopup.activeSelf;
	}
	public bool IsActivedInfoPopup()
	{
		return objInfoPopup.activeSelf;
    }
    public bool IsActivedInfoRankPopup()
    {
        return objInfoRankPopup.activeSelf;
    }
    public bool IsActivedRankSelectPopup()
	{
		return objRankSelectPopup.activeSelf;
	}
	public bool IsActivedCouponPopup()
	{
		return objCouponPopup.activeSelf;
	}
	public bool IsActivedCouponResultPopup()
	{
		return objCouponResultPopup.activeSelf;
	}
	public bool IsActivedEventPopup()
	{
		return objEventPopup.activeSelf;
	}
    public bool IsActivedTutoInfoPopup()
    {
        return objTutoInfoPopup.activeSelf;
    }
    public bool IsActivedSavePopup()
	{
		return objSavePopup.activeSelf;
	}
	/// <summary>
	/// True when any of the listed popups is open. Only these count; others such as the coupon,
	/// language or rank-select popup do not.
	/// </summary>
	public bool IsActivedPopup()
	{
		return objInfoPopup.activeSelf || objUpdateGamePopup.activeSelf
			|| objEventPopup.activeSelf || objExitGamePopup.activeSelf
			|| objOptionPopup.activeSelf || objSavePopup.activeSelf
			|| objTipPopup.activeSelf || PlayerInfoManager.getInstance.IsActivedErrorPopup()
			|| PlayerInfoManager.getInstance.IsActivedChargePopup()
			|| PlayerInfoManager.getInstance.IsActivedGoldRewardPopup();
	}
	public bool IsActiveTitleUI()
	{
		return objMenuTitleUI.activeSelf;
	}
    /// <summary>
    /// Reports the touch-screen text, not objTitleButton. OnClickTitleButton hides the button at
    /// once, while PlayTitleTouch hides this text a second later.
    /// </summary>
    public bool IsActiveTitleButton()
    {
        return objTouchScreenText.activeSelf;
    }
	public bool IsActiveFrameBlack()
	{
		return objTouchBlockBlack.activeSelf;
	}
	/// <summary>
	/// Save callback. It clears the black wait frame, then on success shows the save day and time
	/// and persists them. The finish popup and the error popup appear only for manual saves.
	/// </summary>
	public void OnSavedData(string day, string time, bool isSuccess, bool isAutoSave)
	{
		SetWaitFrameBlack(false);
		if (isSuccess == true)
		{
			textLastSaveTime.gameObject.SetActive(!time.Equals(string.Empty));
			textLastSaveDay.text = day;
			textLastSaveTime.text = time;
			if (!isAutoSave)
			{
				ShowSaveFinishPopup();
			}
			PlayerPrefs.SetString("LastSaveDay", day);
			PlayerPrefs.SetString("LastSaveTime", time);
			PlayerPrefs.Save();
		}
		else
		{
			if (!isAutoSave)
			{
				PlayerInfoManager.getInstance.ShowErrorPopup();
			}
		}
	}

    /// <summary>
    /// Load callback for string data. It merges non-empty input into GameProgress, writes it back
    /// to PlayerPrefs, and rebuilds the stage list and player info. Empty input still counts as
    /// success, and popups appear only for manual loads.
    /// </summary>
    public void OnLoadedStringData(string input, bool isSuccess, bool isAutoSave)
    {
        SetWaitFrameBlack(false);
        if (isSuccess == true)
        {
            if (input != null && !input.Equals(string.Empty) )
            {
				// The locally stored ad-removal and package flags are cleared before merging, so
				// the merged data and PlayerInfoManager.Init decide them afresh.
				PlayerPrefs.SetInt("RemoveAds", 0);
				PlayerPrefs.SetInt("HasPackage1", 0);
				PlayerPrefs.SetInt("HasPackage2", 0);
				PlayerPrefs.SetInt("HasPackage3", 0);
				PlayerPrefs.SetInt("HasPackage4", 0);
				PlayerPrefs.Save();

				// Merge, commit, rebuild, then player Init. Committing first means PlayerPrefs
				// already holds the merged stars when the slots and player info re-read them.
				GameProgress.getInstance.MergeWithString(input);
                CommitLocalData();
                InitStageSlots();
                PlayerInfoManager.getInstance.Init();
                objMovieShareButton.SetActive(PlayerPrefs.GetInt("MovieShareCount", 0) == 0);
            }
            if (!isAutoSave)
            {
				ShowLoadFinishPopup();
            }
        }
        else
        {
			if (!isAutoSave)
			{
				PlayerInfoManager.getInstance.ShowErrorPopup();
			}
        }
    }
    /// <summary>
    /// Cloud load callback for byte data. Like the string version it merges, commits and rebuilds,
    /// but it keeps the purchase flags and always shows a popup.
    /// </summary>
    void OnLoadedData(byte[] data, bool isSuccess)
	{
		SetWaitFrameBlack(false);
		if (isSuccess == true)
		{
            if (data != null)
            {
                GameProgress.getInstance.MergeWith(data);
                CommitLocalData();
                InitStageSlots();
                PlayerInfoManager.getInstance.Init();
                objMovieShareButton.SetActive(PlayerPrefs.GetInt("MovieShareCount", 0) == 0);
            }
			ShowLoadFinishPopup();
		}
		else
		{
            PlayerInfoManager.getInstance.ShowErrorPopup();
		}
	}
    void OnLoadedInfoData( string day, string time, string userId, bool isSuccess)
    {
        if (isSuccess == true)
        {
            textLastSaveTime.gameObject.SetActive(!time.Equals(string.Empty));
            textLastSaveDay.text = day;
            textLastSaveTime.text = time;
            PlayerPrefs.SetString("LastSaveDay", day);
            PlayerPrefs.SetString("LastSaveTime", time);
            PlayerPrefs.Save();

        }
    }
    /// <summary>
    /// A guest who is not signed in is sent to login instead of seeing the popup. Otherwise the
    /// save popup opens with only the save text and the save OK and cancel buttons.
    /// </summary>
    public void ShowSaveQuestionPopup()
	{
		
		if ( GPGManager.getInstance.Authenticated == false && PlayerInfoManager.getInstance.IsGuestID == true )
		{
			GPGManager.getInstance.LoginGooglePlayGames(14);
		}
		else
		{
			objSavePopup.SetActive(true);
			imageMultiLangOptionLoad.sprite = ResourceManager.getInstance.loadQuestionEN;
			imageMultiLangOptionLoad.SetNativeSize();
			textSaveData.gameObject.SetActive(true);
			textLoadData.gameObject.SetActive(false);
			textLoadSuccess.gameObject.SetActive(false);
			textSaveSuccess.gameObject.SetActive(false);
            objOptionSaveOkButton.SetActive(false);
            objOptionSaveOkCancelButtons.SetActive(true);
			objOptionLoadOkCancelButtons.SetActive(false);
		}

	}
    
    /// <summary>
    /// Same gate as the save question. Otherwise the popup opens with only the load text and the
    /// load OK and cancel buttons.
    /// </summary>
    public void ShowLoadQuestionPopup()
	{
		if ( GPGManager.getInstance.Authenticated == false && PlayerInfoManager.getInstance.IsGuestID == true )
		{
			GPGManager.getInstance.LoginGooglePlayGames(14);
		}
		else
		{
			objSavePopup.SetActive(true);
			imageMultiLangOptionLoad.sprite = ResourceManager.getInstance.loadQuestionEN;
			imageMultiLangOptionLoad.SetNativeSize();
			textSaveData.gameObject.SetActive(false);
			textLoadData.gameObject.SetActive(true);
			textLoadSuccess.gameObject.SetActive(false);
			textSaveSuccess.gameObject.SetActive(false);
            objOptionSaveOkButton.SetActive(false);
            objOptionSaveOkCancelButtons.SetActive(false);
			objOptionLoadOkCancelButtons.SetActive(true);
		}
	}
    /// <summary>
    /// Reuses the save popup with only the save success text and a single OK button.
    /// </summary>
    public void ShowSaveFinishPopup()
    {
        objSavePopup.SetActive(true);
		imageMultiLangOptionLoad.sprite = ResourceManager.getInstance.saveSuccessEN;
		imageMultiLangOptionLoad.SetNativeSize();
        textSaveData.gameObject.SetActive(false);
        textLoadData.gameObject.SetActive(false);
        textSaveSuccess.gameObject.SetActive(true);
        textLoadSuccess.gameObject.SetActive(false);
        objOptionSaveOkButton.SetActive(true);
        objOptionSaveOkCancelButtons.SetActive(false);
		objOptionLoadOkCancelButtons.SetActive(false);
    }
    /// <summary>
    /// Reuses the save popup with only the load success text and a single OK button.
    /// </summary>
    public void ShowLoadFinishPopup()
    {
        objSavePopup.SetActive(true);
		imageMultiLangOptionLoad.sprite = ResourceManager.getInstance.loadSuccessEN;
		imageMultiLangOptionLoad.SetNativeSize();
        textSaveData.gameObject.SetActive(false);
        textLoadData.gameObject.SetActive(false);
        textSaveSuccess.gameObject.SetActive(false);
        textLoadSuccess.gameObject.SetActive(true);
        objOptionSaveOkButton.SetActive(true);
        objOptionSaveOkCancelButtons.SetActive(false);
		objOptionLoadOkCancelButtons.SetActive(false);
    }
    
	public void ShowExitGamePopup()
	{
		objExitGamePopup.SetActive(true);
	}
    /// <summary>
    /// Closes every menu popup before the error popup opens, so it appears alone.
    /// </summary>
    public void ShowErrorPopup()
    {
        OnClickClosePopupButton();
        PlayerInfoManager.getInstance.ShowErrorPopup();
    }

    public void SetAllBlackFrame(bool isOn)
    {
        objAllBlackFrame.SetActive(isOn);
    }

	/// <summary>
	/// Keeps exactly one step mark on; index 0 is the default step.
	/// </summary>
	public void SetMissionInfoButtonMark(int index=0)
	{
		for (int i = 0; i < objMissionInfoStepMark.Length; ++i)
		{
			objMissionInfoStepMark[i].SetActive(i == index);
		}
	}
	public void OnClickedFocusButton()
	{
		InitStageSlots();
	}
	public void OnClickedAdButton()
	{
	}
	/// <summary>
	/// Opens the language popup and checks the mark whose index equals the language's enum value.
	/// </summary>
	public void OnClickedOpenLangPopup()
	{
		objOptionLangPopup.SetActive (true);
		for (int i = 0; i < imageLangCheckMarks.Length; ++i)
		{
			imageLangCheckMarks[i].gameObject.SetActive(Convert.ToInt32(PlayerInfoManager.getInstance.LangType) == i);
		}
	}
    /// <summary>
    /// Updates the check marks before the language is stored, then re-applies all localized UI.
    /// </summary>
    public void OnClickedChangeLang(int index = 0)
    {
        for (int i = 0; i < imageLangCheckMarks.Length; ++i)
        {
            imageLangCheckMarks[i].gameObject.SetActive(index == i);
        }
        PlayerInfoManager.getInstance.SetLanguage(index);
        SetLanguageUI();
    }
	public void OnClickedChangeLanguageEN()
	{
		PlayerInfoManager.getInstance.SetEnglish();
		SetLanguageUI();
		objOptionLangPopup.SetActive (false);
	}
	public void OnClickedChangeLanguageKR()
	{
		PlayerInfoManager.getInstance.SetKorean();
		SetLanguageUI();
		objOptionLangPopup.SetActive (false);
	}
	public void OnClickedCloseRewardButton()
	{
		OnClickClosePopupButton();
	}
	/// <summary>
	/// After the store page opens, reviewTotalCount becomes 1, and PlayReviewPopup stops showing
	/// the prompt from then on.
	/// </summary>
	public void OnClickedReviewOKButton()
	{
		Application.OpenURL("market://details?id=com.synorio.fruit");
		reviewTotalCount = 1;
		PlayerPrefs.SetInt("ReviewCheckTotal", reviewTotalCount);
		PlayerPrefs.Save();
	}
    public void OnClickedMoreGameButton()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=5362355705811727981");
    }
    public void OnClickedMoreGameFacebookButton()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=5362355705811727981");
    }

    public void OnClickedShowMovieShareButton()
    {
        PlayerInfoManager.getInstance.ShowFacebookSharePopup();
    }
    /// <summary>
    /// Opens a share page chosen by language, with English as the fallback. It hides the share
    /// button at once and pays the reward two seconds later.
    /// </summary>
    public void OnClickedMovieShareButton()
    {
		switch (PlayerInfoManager.getInstance.LangType)
		{
			case DataMaster.LanguageType.English: Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=https://www.facebook.com/SYNORIO/videos/2230062650587759"); break;
			case DataMaster.LanguageType.Japanese: Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=https://www.facebook.com/SYNORIO/videos/676722319417422"); break;
			case DataMaster.LanguageType.ChineseTr: Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=https://www.facebook.com/SYNORIO/videos/1046247988901217"); break;
			case DataMaster.LanguageType.Korean: Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=https://www.facebook.com/SYNORIO/videos/450240468842224"); break;
            default: Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=https://www.facebook.com/SYNORIO/videos/2230062650587759"); break;
        }
        objMovieShareButton.SetActive(false);
		OnClickClosePopupButton();
        StartCoroutine(PlayMovieShareButton());
    }
    /// <summary>
    /// Setting MovieShareCount to 1 keeps the share button hidden in Init and after later loads;
    /// the reward is 2000 gold.
    /// </summary>
    IEnumerator PlayMovieShareButton()
    {
        yield return new WaitForSeconds(2.0f);
        
        PlayerPrefs.SetInt("MovieShareCount", 1);
		PlayerPrefs.Save();
        PlayerInfoManager.getInstance.AddGold(2000);
		PlayerInfoManager.getInstance.ShowGoldRewardPopup(2000);
    }

    public void OnClickedUpdateGameButton()
	{
		Application.OpenURL("market://details?id=com.synorio.fruit");
	}
    public void OnClickedClearDebugButton()
    {
        textDebug.text = string.Empty;
    }
	public void OnClickedCloseSavePopup()
	{
		objSavePopup.SetActive(false);
	}
	/// <summary>
	/// Closing the review prompt continues to the stage info popup it replaced.
	/// </summary>
	public void OnClickedCloseReviewPopup()
	{
		objEventPopup.SetActive(false);
		OnClickedPopupItemButton(PlayerInfoManager.getInstance.StageNum);
	}
	/// <summary>
	/// The tip popup always opens on the first tip sprite.
	/// </summary>
	public void OnClickedShowTipPopupButton()
	{
		objTipPopup.SetActive(true);
		imageTipFrame.sprite = ResourceManager.getInstance.tipSprites[0];
	}
	public void OnClickedCloseTipPopupButton()
	{
		objTipPopup.SetActive(false);
	}
	/// <summary>
	/// Steps through the six tip sprites with wraparound. Right from 5 goes to 0, and left from 0
	/// goes to 5. A sprite not found in the list is treated as index 0.
	/// </summary>
	public void OnClickedChangeTipFrame(bool isLeft = false)
	{
		int index = 0;
		for (int i = 0; i < ResourceManager.getInstance.tipSprites.Length; ++i)
		{
			if (imageTipFrame.sprite == ResourceManager.getInstance.tipSprites[i])
			{
				index = i;
				break;
			}
		}
		index += (isLeft ? -1 : 1);
		if (index < 0)
		{
			index = 5;
		}
		else if (index > 5)
		{
			index = 0;
		}
		imageTipFrame.sprite = ResourceManager.getInstance.tipSprites[index];
	}
    public void OnClickedCloseQuitPopupButton()
    {
        OnClickClosePopupButton();
    }

	/// <summary>
	/// Closes every popup this class or PlayerInfoManager shows, hides the black frame, and shows
	/// the heart UI again. Most transitions and close buttons funnel through it.
	/// </summary>
	public void OnClickClosePopupButton()
	{
		PlayerInfoManager.getInstance.ShowHeartUI();
		PlayerInfoManager.getInstance.HideErrorPopup();
		PlayerInfoManager.getInstance.HideRewardStepPopup();
		PlayerInfoManager.getInstance.HideAdRewardListPopup();
		PlayerInfoManager.getInstance.HideGoldRewardPopup();
		PlayerInfoManager.getInstance.HideStarRewardPopup();
		PlayerInfoManager.getInstance.HidePackageRecommandPopup();
		PlayerInfoManager.getInstance.HideAdRemoveRecommandPopup();
		PlayerInfoManager.getInstance.HideFacebookSharePopup();
		PlayerInfoManager.getInstance.HideSpecialShopPopup();

		SetAllBlackFrame(false);
		objInfoPopup.SetActive(false);
        objInfoRankPopup.SetActive(false);
        objDailyRewardResultPopup.SetActive(false);
        objUpdateGamePopup.SetActive(false);
		objEventPopup.SetActive(false);
		objExitGamePopup.SetActive(false);
		objOptionPopup.SetActive(false);
		objSavePopup.SetActive(false);
		objCouponPopup.SetActive(false);
        objCouponResultPopup.SetActive(false);
		objOptionLangPopup.SetActive(false);
		objTipPopup.SetActive(false);
		objRankSelectPopup.SetActive(false);
		PlayerInfoManager.getInstance.HideItemAddPopup();
    }
    public void OnClickedCloseTutoInfoPopup()
    {
        objTutoInfoPopup.SetActive(false);
        PlayerInfoManager.getInstance.ShowHeartUI();
    }

	/// <summary>
	/// During a game it only hides the popup. From the menu it starts lastStage right away.
	/// </summary>
	public void HideTutoInfoPopup()
	{
		if (PlayerInfoManager.getInstance.IsGaming)
		{
			objTutoInfoPopup.SetActive(false);
			PlayerInfoManager.getInstance.ShowHeartUI();
		}
		else
		{
			PlayerInfoManager.getInstance.InitStageInfo(lastStage);
			PlayerInfoManager.getInstance.OnClickedStageStartButton();
			objTutoInfoPopup.SetActive(false);
		}
	}

	public void OnClickedExitGameButton()
	{
		Application.Quit ();
	}

	/// <summary>
	/// Closes other popups first, then refreshes the login, sound and push indicators from their
	/// sources before PlayerInfoManager shows the option popup.
	/// </summary>
	public void OnClickedOptionButton()
	{
		OnClickClosePopupButton();
		textOptionLogin.text = (GPGManager.getInstance.Authenticated) ? TextMaster.getInstance.GetText(TextMaster.TextCode.Logout, PlayerInfoManager.getInstance.LangType) : TextMaster.getInstance.GetText(TextMaster.TextCode.Login, PlayerInfoManager.getInstance.LangType);
		SetOptionMusicButtonSprite();
        SetOptionSEButtonSprite();
        SetOptionPushButtonMark();
        PlayerInfoManager.getInstance.ShowOptionPopup();
	}

    /// <summary>
    /// Switching steps redraws the whole goal panel for the chosen step.
    /// </summary>
    public void OnClickedMissionInfoStepButton(int index=0)
    {
		objMissionStepTutoArrow.SetActive(false);
        SetMissionInfoButtonMark(index);
        SetMissionInfoFrameUI(index);
    }

    /// <summary>
    /// Loads the stage into PlayerInfoManager before the popup reads StageNum. The step tutorial
    /// arrow appears only for stage 39.
    /// </summary>
    public void OnClickedPopupItemButton(int stage)
	{
		
		PlayerInfoManager.getInstance.InitStageInfo(stage);
		objMissionStepTutoArrow.SetActive(PlayerInfoManager.getInstance.StageNum == 39);
		AudioManager.getInstance.PlayRankPopupOpenSE();
		OnClickedPopupInfoButton();
	}

    public void OnClickedItemSelect(int index)
    {
        if (index >= Convert.ToInt32(DataMaster.ItemType.End))
            return;
    }

	/// <summary>
	/// Stage numbers above 2000 are ranked-mode IDs from OnClickedInfoRankButton, so the mission
	/// info popup refuses them. It always opens on step 0.
	/// </summary>
	public void OnClickedPopupInfoButton()
	{
        if ( PlayerInfoManager.getInstance.StageNum > 2000 )
            return;

        SetAllBlackFrame(false);
        objInfoPopup.SetActive(true);
		tweenPositionPopupInfo.ResetToBeginning();
		tweenPositionPopupInfo.PlayForward();

        SetMissionInfoButtonMark(0);
        SetMissionInfoFrameUI(0);
    }
	/// <summary>
	/// Hides the title button first, so a second tap cannot start another PlayTitleTouch.
	/// </summary>
	public void OnClickTitleButton()
	{
		objTitleButton.SetActive(false);
		StartCoroutine(PlayTitleTouch());
	}

	public void OnClickedShowCouponPopupButton()
	{
		inputCouponNum.text = string.Empty;
		objCouponPopup.SetActive(true);
	}
	public void OnClickedHideCouponPopupButton()
	{
		objCouponPopup.SetActive(false);
	}
	/// <summary>
	/// Removes every space, upper-cases and trims the code before sending it. Input that is already
	/// empty is ignored.
	/// </summary>
	public void OnClickedSendCouponCodeButton()
	{
		if (inputCouponNum.text.Length == 0)
			return;

		inputCouponNum.text = inputCouponNum.text.Replace(" ", String.Empty);
		inputCouponNum.text = inputCouponNum.text.ToUpper();
		objCouponPopup.SetActive(false);

		string redeemCode = inputCouponNum.text.Trim();
        PlayerInfoManager.getInstance.CallConfirmCoupon(redeemCode);
	}

	/// <summary>
	/// Opens the ranked mode list, showing grade marks and percentage badges for each mode with a
	/// grade and hiding them where the grade is -1. Opening it also marks the first-time
	/// notification as seen.
	/// </summary>
	public void OnClickedRankGameSelectButton()
	{
		OnClickClosePopupButton();
		objRankSelectPopup.SetActive(true);
		int grade = -1;
		for (int i = 0; i < Convert.ToInt32(DataMaster.RankGameType.End); ++i)
		{
            grade = PlayerInfoManager.getInstance.GetRankGrade((DataMaster.RankGameType)i);
			if(grade == -1)
			{
				imageRankSelectMarks[i].gameObject.SetActive(false);
				imageRankSelectPers[i].gameObject.SetActive(false);
			}
			else
			{
				imageRankSelectMarks[i].gameObject.SetActive(true);
				imageRankSelectPers[i].gameObject.SetActive(true);
				imageRankSelectMarks[i].sprite = ResourceManager.getInstance.rankModeMarkSmallSprites[grade];
				imageRankSelectMarks[i].SetNativeSize();
				imageRankSelectPers[i].sprite = ResourceManager.getInstance.rankModePerSprites[grade];
				imageRankSelectPers[i].SetNativeSize();
			}
		}

        if (PlayerPrefs.GetInt("RankModeFirstNoti", 0) == 0)
        {
            PlayerPrefs.SetInt("RankModeFirstNoti",1);
            PlayerPrefs.Save();
            }
        objRankModeNoti.SetActive(false);

	}


	public void OnClickedHideRankGameSelectButton()
	{
		objRankSelectPopup.SetActive(false);
	}
	public void OnClickedHideAdRemoveRecommandButton()
	{
		PlayerInfoManager.getInstance.HideAdRemoveRecommandPopup();

		if (!objInfoPopup.activeSelf)
		{
			OnClickedPopupItemButton(PlayerInfoManager.getInstance.StageNum);
		}
	}
	public void OnClickedHidePackageRecommandButton()
	{
		PlayerInfoManager.getInstance.HidePackageRecommandPopup();
	}

	public void OnClickedInfoRankButton(int modeType = 0)
	{
		// Only modes 0 to 4 exist, and each is indexed into the title sprite arrays below.
		if(modeType < 0 || modeType > 4)
			return;

		int grade = -1;
		switch (modeType)
		{
			case 0:
                // Modes 0 to 4 load stage IDs 9901 to 9905. Each shows its own description and
                // record.
                PlayerInfoManager.getInstance.InitStageInfo(9901);
                textRankModeDesc.text = textRankModeInfoDesc.text = TextMaster.getInstance.GetText(TextMaster.TextCode.RankModeDesc1, PlayerInfoManager.getInstance.LangType);               
				textRankModeScore.text = PlayerInfoManager.getInstance.RankRecordTurnScore.ToString();
				break;
			case 1:
                PlayerInfoManager.getInstance.InitStageInfo(9902);
				textRankModeDesc.text = textRankModeInfoDesc.text = TextMaster.getInstance.GetText(TextMaster.TextCode.RankModeDesc2, PlayerInfoManager.getInstance.LangType);
				textRankModeScore.text = PlayerInfoManager.getInstance.RankRecordTurnLink.ToString();
				break;
			case 2:
                PlayerInfoManager.getInstance.InitStageInfo(9903);
				textRankModeDesc.text = textRankModeInfoDesc.text = TextMaster.getInstance.GetText(TextMaster.TextCode.RankModeDesc3, PlayerInfoManager.getInstance.LangType);
				textRankModeScore.text = PlayerInfoManager.getInstance.RankRecordTimeScore.ToString();
				break;
			case 3:
                PlayerInfoManager.getInstance.InitStageInfo(9904);
				textRankModeDesc.text = textRankModeInfoDesc.text = TextMaster.getInstance.GetText(TextMaster.TextCode.RankModeDesc4, PlayerInfoManager.getInstance.LangType);
				textRankModeScore.text = PlayerInfoManager.getInstance.RankRecordTimeLink.ToString();
				break;
			case 4:
                PlayerInfoManager.getInstance.InitStageInfo(9905);
				textRankModeDesc.text = textRankModeInfoDesc.text = TextMaster.getInstance.GetText(TextMaster.TextCode.RankModeDesc5, PlayerInfoManager.getInstance.LangType);
				textRankModeScore.text = PlayerInfoManager.getInstance.RankRecordCombo.ToString();
				break;
		}

        // Grades 0 to 9 show the big mark and percentage sprites, and -1 hides both.
        grade = PlayerInfoManager.getInstance.GetRankGrade((DataMaster.RankGameType)modeType);
		if (grade == -1)
		{
			imageRankModeReadyMark.gameObject.SetActive(false);
			imageRankModeReadyPer.gameObject.SetActive(false);
		}
		else if(grade >= 0 && grade < 10)
		{
			imageRankModeReadyMark.gameObject.SetActive(true);
			imageRankModeReadyMark.sprite = ResourceManager.getInstance.rankModeMarkBigSprites[grade];
			imageRankModeReadyMark.SetNativeSize();
			imageRankModeReadyPer.gameObject.SetActive(true);
			imageRankModeReadyPer.sprite = ResourceManager.getInstance.rankModePerSprites[grade];
			imageRankModeReadyPer.SetNativeSize();
		}
		// Korean and Japanese get their own title sprites; any other language gets the English
		// one.
		switch (PlayerInfoManager.getInstance.LangType)
		{
			case DataMaster.LanguageType.Korean: imageRankModeTitle.sprite = ResourceManager.getInstance.rankModeTitleKRSprites[modeType]; break;
			case DataMaster.LanguageType.Japanese: imageRankModeTitle.sprite = ResourceManager.getInstance.rankModeTitleJPSprites[modeType]; break;
			default: imageRankModeTitle.sprite = ResourceManager.getInstance.rankModeTitleENSprites[modeType]; break;
		}
		imageRankModeTitle.SetNativeSize();


		objInfoRankPopup.SetActive(true);
	}

	public void OnClickedHideInfoRankButton()
	{
		objInfoRankPopup.SetActive(false);
	}
	IEnumerator RequestUseCoupon(string redeemCode)
	{
		if (inputCouponNum.text.Length == 0)
			yield break;

		int codeIndex = -1;
		if (redeemCode.Equals("NMYOUJMAE17Z"))
		{
			codeIndex = 0;
		}
		else if (redeemCode.Equals("X5CKAYYHWW0M"))
		{
			codeIndex = 1;
		}
		else if (redeemCode.Equals("KVGA43WABX0U"))
		{
			codeIndex = 2;
		}
        else if (redeemCode.Equals("D0KYVE7FCD1W"))
        {
            codeIndex = 3;
        }
        else
		{
			codeIndex = 4;
		}

		objCouponResultPopup.SetActive(false);

        bool isSucceess = false;
        string strErr = string.Empty;

        int couponNums = PlayerPrefs.GetInt("CouponLog", 11111);
        if (couponNums < 10000)
        {
            couponNums = 11111;
        }
        else if(couponNums > 99999)
        {
            couponNums = 11111;
        }
        char[] couponNum = couponNums.ToString().ToCharArray();
        if (couponNum.Length < 5)
            yield break;
        switch( codeIndex )
        {
            case 0:
                if ( couponNum[ 0 ].Equals( '1' ) )
                {
                    PlayerInfoManager.getInstance.AddGold( 5000 );
                    PlayerInfoManager.getInstance.AddItemCount(DataMaster.ItemType.Hammer, 1);
                    PlayerInfoManager.getInstance.AddItemCount(DataMaster.ItemType.Rainbow, 1);
                    PlayerInfoManager.getInstance.AddItemCount(DataMaster.ItemType.Pallette, 1);
                    PlayerInfoManager.getInstance.AddItemCount(DataMaster.ItemType.Bomb, 1);
                    PlayerInfoManager.getInstance.AddItemCount(DataMaster.ItemType.BombM, 1);

					isSucceess = true;
                    couponNum[ 0 ] = '2';
                    PlayerPrefs.SetInt( "CouponLog", Convert.ToInt32( new string( couponNum ) ) );
                    PlayerPrefs.Save();
                }
                else
                {
                    strErr = "-303";
                }
                break;
            case 1:
                if ( couponNum[ 1 ].Equals( '1' ) )
                {
                    PlayerInfoManager.getInstance.AddGold( 3000 );
					isSucceess = true;
                    couponNum[ 1 ] = '2';
                    PlayerPrefs.SetInt("CouponLog", Convert.ToInt32(new string(couponNum)));
                    PlayerPrefs.Save();
                }
                else
                {
                    strErr = "-303";
                }
                break;
            case 2:
                if ( couponNum[ 2 ].Equals( '1' ) )
                {
                    PlayerInfoManager.getInstance.AddGold( 3000 );
					isSucceess = true;
                    couponNum[ 2 ] = '2';
                    PlayerPrefs.SetInt( "CouponLog", Convert.ToInt32( new string( couponNum ) ) );
                    PlayerPrefs.Save();
                }
                else
                {
                    strErr = "-303";
                }
                break;
            case 3:
                if ( couponNum[ 3 ].Equals( '1' ) )
                {
                    PlayerInfoManager.getInstance.AddGold( 3000 );
					isSucceess = true;
                    couponNum[ 3 ] = '2';
                    PlayerPrefs.SetInt( "CouponLog", Convert.ToInt32( new string( couponNum ) ) );
                    PlayerPrefs.Save();
                }
                else
                {
                    strErr = "-303";
                }
                break;
            case 4:
                if ( TextMaster.getInstance.IsSucceesCouponCheck( redeemCode ) )
                {
                    if ( couponNum[ 4 ].Equals( '1' ) )
                    {
                        PlayerInfoManager.getInstance.AddGold( 5000 );
                        PlayerInfoManager.getInstance.AddItemCount(DataMaster.ItemType.Hammer, 1);
						PlayerInfoManager.getInstance.AddItemCount(DataMaster.ItemType.Rainbow, 1);
						PlayerInfoManager.getInstance.AddItemCount(DataMaster.ItemType.Pallette, 1);
						PlayerInfoManager.getInstance.AddItemCount(DataMaster.ItemType.Bomb, 1);
						PlayerInfoManager.getInstance.AddItemCount(DataMaster.ItemType.BombM, 1);
                        isSucceess = true;
                        couponNum[ 4 ] = '2';
                        PlayerPrefs.SetInt( "CouponLog", Convert.ToInt32( new string( couponNum ) ) );
                        PlayerPrefs.Save();
                    }
                    else
                    {
                        strErr = "-303";
                    }
                }
                else
                {
                    strErr = "-201";
                }
                break;
            default:
                strErr = "-201";
                break;
        }

        objCouponResultPopup.SetActive(true);
        if (isSucceess)
        {
            textCouponPopupResult.text = String.Empty;
            textCouponPopupResultTitle.text = TextMaster.getInstance.GetText(TextMaster.TextCode.CouponSuccess, PlayerInfoManager.getInstance.LangType);
        }
        else
        {
            switch (strErr)
            {
                case "-100": textCouponPopupResult.text = TextMaster.getInstance.GetText(TextMaster.TextCode.CouponFail1, PlayerInfoManager.getInstance.LangType); break;
                case "-101": textCouponPopupResult.text = TextMaster.getInstance.GetText(TextMaster.TextCode.CouponFail1, PlayerInfoManager.getInstance.LangType); break;
                case "-102": textCouponPopupResult.text = TextMaster.getInstance.GetText(TextMaster.TextCode.CouponFail1, PlayerInfoManager.getInstance.LangType); break;
                case "-200": textCouponPopupResult.text = TextMaster.getInstance.GetText(TextMaster.TextCode.CouponFail1, PlayerInfoManager.getInstance.LangType); break;
                case "-201": textCouponPopupResult.text = TextMaster.getInstance.GetText(TextMaster.TextCode.CouponFail1, PlayerInfoManager.getInstance.LangType); break;
                case "-300": textCouponPopupResult.text = TextMaster.getInstance.GetText(TextMaster.TextCode.CouponFail1, PlayerInfoManager.getInstance.LangType); break;
                case "-301": textCouponPopupResult.text = TextMaster.getInstance.GetText(TextMaster.TextCode.CouponFail1, PlayerInfoManager.getInstance.LangType); break;
                    
                case "-302": textCouponPopupResult.text = TextMaster.getInstance.GetText(TextMaster.TextCode.CouponFail2, PlayerInfoManager.getInstance.LangType); break;
                case "-303": textCouponPopupResult.text = TextMaster.getInstance.GetText(TextMaster.TextCode.CouponFail2, PlayerInfoManager.getInstance.LangType); break;
                default: textCouponPopupResult.text = TextMaster.getInstance.GetText(TextMaster.TextCode.CouponFail, PlayerInfoManager.getInstance.LangType); break;
            }
            textCouponPopupResultTitle.text = TextMaster.getInstance.GetText(TextMaster.TextCode.CouponFail, PlayerInfoManager.getInstance.LangType);
        }
        inputCouponNum.text = string.Empty;
    }

	/// <summary>
	/// Reuses the coupon result popup to show the treasure box title and a more-stars message.
	/// </summary>
	public void ShowStarRewardFailPopup()
	{
		objCouponResultPopup.SetActive(true);
        textCouponPopupResultTitle.text = TextMaster.getInstance.GetText(TextMaster.TextCode.TreasureBox, PlayerInfoManager.getInstance.LangType);
        textCouponPopupResult.text = TextMaster.getInstance.GetText(TextMaster.TextCode.MoreStar, PlayerInfoManager.getInstance.LangType);
    }

    /// <summary>
    /// On success the code text itself is shown under the reward title. On failure, codes -100 to
    /// -301 map to the first failure text, -302 and -303 to the second, and anything else to the
    /// general failure text.
    /// </summary>
    public void ShowCouponResultPopup( bool isSuccess, string code = "")
    {
        objCouponResultPopup.SetActive(true);
        if (isSuccess)
        {
            textCouponPopupResult.text = code;
            textCouponPopupResultTitle.text = TextMaster.getInstance.GetText(TextMaster.TextCode.CouponReward, PlayerInfoManager.getInstance.LangType);
        }
        else
        {
            switch (code)
            {
				case "-100": textCouponPopupResult.text = TextMaster.getInstance.GetText(TextMaster.TextCode.CouponFail1, PlayerInfoManager.getInstance.LangType); break;
				case "-101": textCouponPopupResult.text = TextMaster.getInstance.GetText(TextMaster.TextCode.CouponFail1, PlayerInfoManager.getInstance.LangType); break;
				case "-102": textCouponPopupResult.text = TextMaster.getInstance.GetText(TextMaster.TextCode.CouponFail1, PlayerInfoManager.getInstance.LangType); break;
				case "-200": textCouponPopupResult.text = TextMaster.getInstance.GetText(TextMaster.TextCode.CouponFail1, PlayerInfoManager.getInstance.LangType); break;
				case "-201": textCouponPopupResult.text = TextMaster.getInstance.GetText(TextMaster.TextCode.CouponFail1, PlayerInfoManager.getInstance.LangType); break;
				case "-300": textCouponPopupResult.text = TextMaster.getInstance.GetText(TextMaster.TextCode.CouponFail1, PlayerInfoManager.getInstance.LangType); break;
				case "-301": textCouponPopupResult.text = TextMaster.getInstance.GetText(TextMaster.TextCode.CouponFail1, PlayerInfoManager.getInstance.LangType); break;

				case "-302": textCouponPopupResult.text = TextMaster.getInstance.GetText(TextMaster.TextCode.CouponFail2, PlayerInfoManager.getInstance.LangType); break;
				case "-303": textCouponPopupResult.text = TextMaster.getInstance.GetText(TextMaster.TextCode.CouponFail2, PlayerInfoManager.getInstance.LangType); break;
				default: textCouponPopupResult.text = TextMaster.getInstance.GetText(TextMaster.TextCode.CouponFail, PlayerInfoManager.getInstance.LangType); break;
            }
            textCouponPopupResultTitle.text = TextMaster.getInstance.GetText(TextMaster.TextCode.CouponFail, PlayerInfoManager.getInstance.LangType);
        }
        inputCouponNum.text = string.Empty;
    }
	/// <summary>
	/// Reuses the coupon result popup to show a mail message under the gift mail title.
	/// </summary>
	public void ShowPostResultPopup( string message )
	{
		objCouponResultPopup.SetActive( true );
		textCouponPopupResult.text = message;
		textCouponPopupResultTitle.text = TextMaster.getInstance.GetText( TextMaster.TextCode.GiftMail, PlayerInfoManager.getInstance.LangType );
	}

	/// <summary>
	/// Suppressed while the title UI is active, so purchases restored during loading do not open a
	/// popup over the title.
	/// </summary>
	public void ShowBuyResultPopup()
    {
        if (IsActiveTitleUI())
            return;

        objCouponResultPopup.SetActive(true);
        textCouponPopupResult.text = TextMaster.getInstance.GetText(TextMaster.TextCode.PurchaseComplete, PlayerInfoManager.getInstance.LangType);
        textCouponPopupResultTitle.text = TextMaster.getInstance.GetText(TextMaster.TextCode.PurchaseSuccess, PlayerInfoManager.getInstance.LangType);
    }
    public void OnClickedHideCouponResultPopupButton()
    {
        objCouponResultPopup.SetActive(false);
    }

    public void OnClickShowLeaderBoardButton()
    {
		AnalyticsManager.getInstance.SendAnalyticsEvent(AnalyticsManager.AnalyticsType.Lobby_Google_Rank, 0);
		GPGManager.getInstance.ShowLeaderBoard();
	}
    public void OnClickShowAchievementsButton()
    {
		AnalyticsManager.getInstance.SendAnalyticsEvent(AnalyticsManager.AnalyticsType.Lobby_Google_Ach, 0);
		GPGManager.getInstance.ShowAchievements();
	}
    /// <summary>
    /// Toggles login. Logging out writes LoginLog -1, which stops the automatic login on later
    /// launches. Logging in registers LoginSuccess first, so the result updates the ID and label.
    /// </summary>
    public void OnClickedLoginButton()
    {
        if (GPGManager.getInstance.Authenticated == true)
        {
            textOptionLogin.text = TextMaster.getInstance.GetText(TextMaster.TextCode.Login, PlayerInfoManager.getInstance.LangType);
            GPGManager.getInstance.LogoutGooglePlayGames();
            // No Save call follows here; the value is persisted by the next PlayerPrefs.Save, such
            // as the one in OnApplicationQuit.
            PlayerPrefs.SetInt("LoginLog", -1);
        }
        else
        {
            GPGManager.getInstance.LoginEventConnect(new GPGManager.MyLoginEventHandler(LoginSuccess));
            GPGManager.getInstance.LoginGooglePlayGames(14);
        }
    }
	public void OnClickedMailButton()
	{
		OnClickedSendMail();
	}
    /// <summary>
    /// Opens the mail client through a mailto link.
    /// </summary>
    public void OnClickedSendMail()
    {
        Application.OpenURL("mailto:support@fruitgame.example?subject=Subject&body=");
    }
    /// <summary>
    /// Sends GameProgress as bytes to the cloud. OnTransperWait raises the black block during the
    /// transfer, and OnSavedData handles the result.
    /// </summary>
    public void OnClickedCloudSaveGameButton()
    {
        GPGManager.getInstance.BackgroundSaveState(GameProgress.getInstance.ToBytes() , new GPGManager.MySaveEventHandler(OnSavedData), new GPGManager.MyWaitEventHandler(OnTransperWait));
        
    }
    /// <summary>
    /// Starts the cloud load and closes the save popup at once. OnLoadedData later shows the finish
    /// or error popup.
    /// </summary>
    public void OnClickedCloudLoadGameButton()
    {
        GPGManager.getInstance.BackgroundLoadState(new GPGManager.MyLoadEventHandler(OnLoadedData), new GPGManager.MyWaitEventHandler(OnTransperWait));
        OnClickedCloseSavePopup();
    }
    /// <summary>
    /// A guest who is not signed in gets a login attempt instead of a save. Otherwise the progress
    /// strings are sent as a manual save. The popup closes in every case.
    /// </summary>
    public void OnClickedSaveGameButton()
    {
        if (PlayerInfoManager.getInstance.IsGuestID)
        {
            if (!GPGManager.getInstance.Authenticated)
            {
                GPGManager.getInstance.LoginGooglePlayGames(12);
            }
            else
            {
                PlayerInfoManager.getInstance.CallSaveUserData(GameProgress.getInstance.ToStrings(), false);
            }
        }
        else
        {
            PlayerInfoManager.getInstance.CallSaveUserData(GameProgress.getInstance.ToStrings(), false);
        }
        OnClickedCloseSavePopup();
    }
    /// <summary>
    /// Mirrors the save button: a guest who is not signed in gets a login attempt, otherwise a
    /// manual load is requested. The popup closes in every case.
    /// </summary>
    public void OnClickedLoadGameButton()
    {

        if (PlayerInfoManager.getInstance.IsGuestID)
        {
            if (!GPGManager.getInstance.Authenticated)
            {
                GPGManager.getInstance.LoginGooglePlayGames(13);
            }
            else
            {
                PlayerInfoManager.getInstance.CallLoadUserData(false);
            }
        }
        else
        {
            PlayerInfoManager.getInstance.CallLoadUserData(false);
        }
        OnClickedCloseSavePopup();
        
    }

	/// <summary>
	/// The button sprite is refreshed from AudioManager's state after the change, not toggled
	/// locally.
	/// </summary>
	public void OnClickedOptionMusicButton()
	{
		AudioManager.getInstance.ChangeMusicVolume();
		SetOptionMusicButtonSprite();
	}

	public void OnClickOpenStoreButton()
	{
    }

	/// <summary>
	/// Blocks input, schedules the end-of-game ad check, and starts the transition back to the
	/// menu.
	/// </summary>
	public void OnClickStageEndButton()
	{
		SetWaitFrameInvisible(true);
		LoadEndGameAd();
		StartCoroutine(PlayStageEndChange());
	}

	/// <summary>
	/// The button sprite is refreshed from AudioManager's state after the change.
	/// </summary>
	public void OnClickedOptionSEButton()
	{
		AudioManager.getInstance.ChangeSEVolume();
		SetOptionSEButtonSprite();
	}
    /// <summary>
    /// Flips push between 1 and 0, stores it, and applies it to the LiveOps service before updating
    /// the mark.
    /// </summary>
    public void OnClickedOptionPushButton()
    {
		enablePush = (enablePush == 1) ? 0 : 1;
		PlayerPrefs.SetInt("EnablePush", enablePush);
		PlayerPrefs.Save();
		IgaworksUnityPluginAOS.LiveOps.enableService(enablePush == 1);
		SetOptionPushButtonMark();
    }
	/// <summary>
	/// Logs the share event before opening the share chooser.
	/// </summary>
	public void OnClickedSharedButton()
	{
		AnalyticsManager.getInstance.SendAnalyticsEvent(AnalyticsManager.AnalyticsType.Lobby_share, 0);
		StartCoroutine(ShareAndroidText());
    }
    public void OnClickedLikeButton()
    {
        Application.OpenURL("market://details?id=com.synorio.fruit");
    }

	/// <summary>
	/// Starts lastStage without going through the stage info popup, then hides the tutorial popup.
	/// </summary>
	public void OnClickedDirectMissionButton()
	{
		PlayerInfoManager.getInstance.InitStageInfo(lastStage);
		PlayerInfoManager.getInstance.OnClickedStageStartButton();
		objTutoInfoPopup.SetActive(false);
	}
    #endregion
}
