/*
 * Keeps the player's saved state (gold, five item counts, star-reward progress, rank records,
 * ad-reward count and cooldown, package and ad-removal flags, language) in PlayerPrefs and mirrors
 * it into the UI. It also routes the back key, opens and closes shared popups, and talks to the
 * server. Init loads everything at Start and configures DsHttpsObject. The methods that change
 * gold, items, stars, rank records, ad state or purchases write their key back and call
 * PlayerPrefs.Save at once. Server work runs Call*, then Request*, then the DsResult* callback,
 * and a purchase chains CallDeveloperPayLoad, the store purchase and CallVerifyGooglePayLoad into
 * BuyItem.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using IgaworksUnityAOS;
using Mad;

/// <summary>
/// A scene MonoBehaviour: Awake fixes the language and clears flags, Start calls Init to load saved
/// state, and Update polls the Escape key every frame. It holds the serialized references for many
/// shared popups, so its Show and Hide methods mostly toggle those objects. During a game they also
/// change the pause and black-frame state owned by GameMaster and UIManager.
/// </summary>
public class PlayerInfoManager : MonoBehaviour
{
    /// <summary>
    /// Filled lazily: the first getInstance call searches the scene with FindObjectOfType and
    /// caches the result. It returns null while no PlayerInfoManager exists, and Awake does not
    /// register the instance itself.
    /// </summary>
    private static PlayerInfoManager instance;
    public static PlayerInfoManager getInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(PlayerInfoManager)) as PlayerInfoManager;
            }

            return instance;
        }
    }

    /// <summary>
    /// Shown and hidden by moving it rather than by SetActive: ShowHeartUI and HideHeartUI set its
    /// local y to 500 or 2500.
    /// </summary>
    [SerializeField]
    private GameObject objHeartUI;

    [SerializeField]
    private GameObject objChargePopup;
    [SerializeField]
    private GameObject objItemAddPopup;
    [SerializeField]
    private GameObject objOptionPopup;
    [SerializeField]
    private GameObject objOptionLangPopup;
    [SerializeField]
    private GameObject objErrorPopup;
    [SerializeField]
    private GameObject objRewardStepPopup;
    [SerializeField]
    private GameObject objGoldRewardPopup;
    [SerializeField]
    private GameObject objStarRewardPopup;
    [SerializeField]
    private GameObject objAdRewardListPopup;
    [SerializeField]
    private GameObject objPackageRecommandPopup;
    [SerializeField]
    private GameObject objAdRemoveRecommandPopup;
    [SerializeField]
    private GameObject objFacebookSharePopup;
    [SerializeField]
    private GameObject objSpecialShopPopup;

    [SerializeField]
    public GameObject objErrorWall;
    [SerializeField]
    private GameObject objStoreAdButton;
    [SerializeField]
    private GameObject objStageAdButton;
    [SerializeField]
    private GameObject objStarRewardOKButton;
    [SerializeField]
    private GameObject objStarRewardCloseButton;

    [SerializeField]
    private GameObject objStarRewardIconMark;
    
    [SerializeField]
    private GameObject objChargeButtonBack;
    [SerializeField]
    private GameObject objiAPButton;
    /// <summary>
    /// One slot per step of the nine-step ad reward cycle; ShowAdRewardListPopup activates only the
    /// slot at adRewardCount % 9, whose index matches the cases in GetAdReward.
    /// </summary>
    [SerializeField]
    private GameObject[] objAdRewardSlots;
    /// <summary>
    /// One overlay per event package, index i standing for HasPackage(i+1). CheckHavePackages and
    /// BuyItem activate it when that package is owned, and both check the array length first, so a
    /// shorter array just skips the missing slots.
    /// </summary>
    [SerializeField]
    private GameObject[] objPackageBlackSlots;
    /// <summary>
    /// ShowPackageRecommandPopup leaves exactly one of these four buttons active: the one for the
    /// first package not yet bought.
    /// </summary>
    [SerializeField]
    private GameObject buttonRecommandPackage1;
    [SerializeField]
    private GameObject buttonRecommandPackage2;
    [SerializeField]
    private GameObject buttonRecommandPackage3;
    [SerializeField]
    private GameObject buttonRecommandPackage4;

    [SerializeField]
    private Text textGoldCount;
    [SerializeField]
    private Text textUseGoldCount;
    [SerializeField]
    private Image imageErrorText;
    [SerializeField]
    private Image imageItemName;
    [SerializeField]
    private Image imageItemIcon;
    [SerializeField]
    private Image imageItemText;
    [SerializeField]
    private Image imageItemCost;
    /// <summary>
    /// Cards revealed by the star reward animation. The loops index tweenPositionStarRewardCards
    /// and tweenScaleStarRewardCards with the same index, so those arrays must be at least this
    /// long.
    /// </summary>
    [SerializeField]
    private Image[] imageStarRewardCards;
    [SerializeField]
    private Image imageStarRewardBox;
    [SerializeField]
    private Image imageRewardGoldIcon;
    [SerializeField]
    private Image imageRewardGoldText;
    [SerializeField]
    private Image imageMenuAdIcon;
    [SerializeField]
    private Image imageShopAdIcon;
    /// <summary>
    /// Indexed by the integer value of DataMaster.ItemType in ShowItemAddPopup. textItemText is
    /// read with the same index, so it must be at least as long as this array.
    /// </summary>
    [SerializeField]
    private Text[] textItemName;
    [SerializeField]
    private Text[] textItemText;
    /// <summary>
    /// ShowPackageRecommandPopup writes indices 0 to 5, so six entries are needed; index 0 is
    /// always cleared and 1 to 5 get the item counts of the recommended package.
    /// </summary>
    [SerializeField]
    private Text[] textRecommandPackages;
    [SerializeField]
    private Text textstarRewardMain;
    [SerializeField]
    private Text textstarRewardGame;
    [SerializeField]
    private Text textRewardGoldText;
    [SerializeField]
    private Text textMenuAdTimer;
    [SerializeField]
    private Text textShopAdTimer;
    /// <summary>
    /// Rewound and replayed each time the item popup opens.
    /// </summary>
    [SerializeField]
    private uTools.uTweenPosition tweenPositionPopupItemAdd;
    [SerializeField]
    private uTools.TweenPosition[] tweenPositionStarRewardCards;
    [SerializeField]
    private uTools.TweenScale[] tweenScaleStarRewardCards;
    /// <summary>
    /// Played when the star box opens; rewound and disabled again whenever the popup is shown anew.
    /// </summary>
    [SerializeField]
    private uTools.TweenScale tweenScaleStarRewardBoxEffect;
    /// <summary>
    /// Pulses the star reward icon while a box can be opened; SetStarReward switches it on and off.
    /// </summary>
    [SerializeField]
    private uTools.TweenScale tweenScaleStarRewardIconEffect;
    [SerializeField]
    private ScrollRect scrollViewStore;

    /// <summary>
    /// Debounce for the Escape key: PlayClickDelayCheck holds it true for half a second after each
    /// handled press, and Update ignores the key meanwhile.
    /// </summary>
    [SerializeField]
    private bool isClickDelay;
    private bool isAutoSave;
    /// <summary>
    /// isBuyDelay and isBuyCheckDelay tell BuyDelay and BuyCheckDelay whether a purchase step is
    /// still pending when their first six-second wait ends; a pending step keeps the black wait
    /// frame four seconds longer.
    /// </summary>
    private bool isBuyDelay;
    private bool isBuyCheckDelay;
    /// <summary>
    /// Set by PlayAdTimer when it starts; StartAdTimer reads it to avoid running a second timer
    /// coroutine.
    /// </summary>
    private bool isStartTimer;
    private bool isRemovedAds;
    /// <summary>
    /// Loaded with a fallback of 1, so a player counts as a guest until SetLoginID stores 0. Only
    /// non-guests get the automatic server saves after purchases and star rewards.
    /// </summary>
    private bool isGuestID;

    /// <summary>
    /// Session values: this class writes neither stageNum nor score to PlayerPrefs.
    /// </summary>
    private int stageNum;
    private int gold;
    private int score;
    private bool isGaming;
    private bool isBackKeyBlock;
    /// <summary>
    /// item1Count to item5Count back the Hammer, Rainbow, Pallette, Bomb and BombM item types and
    /// persist under Item1 to Item5. Init sets item6Count to 0, and no method here changes it.
    /// </summary>
    private int item1Count;
    private int item2Count;
    private int item3Count;
    private int item4Count;
    private int item5Count;
    private int item6Count;
    /// <summary>
    /// starRewardCount is the stars collected toward the current box. starRewardCountNum counts
    /// boxes already opened and picks the threshold: 5, then 30, then 50, then 100 for every later
    /// box. starRewardTextGameValue is a display-only copy that ChangeStarRewardTextGame moves
    /// during a game.
    /// </summary>
    private int starRewardCount;
    private int starRewardCountNum;
    private int starRewardTextGameValue;

    /// <summary>
    /// Best records per ranked mode, read by GetRankGrade; a stored 0 means no record, for which
    /// GetRankGrade returns -1.
    /// </summary>
    private int rankRecordTurnScore;
    private int rankRecordTurnLink;
    private int rankRecordTimeScore;
    private int rankRecordTimeLink;
    private int rankRecordCombo;
    private DataMaster.LanguageType langType;

    /// <summary>
    /// leftAdTime is the seconds left on the rewarded-ad cooldown, and the reward buttons do
    /// nothing while it is above 0. adRewardCount is the number of rewarded ads today; it resets
    /// per calendar day, and above 17 the ads stop for the day.
    /// </summary>
    private int leftAdTime;
    private int adRewardCount;

    public int StageNum { get { return stageNum; } }
    public int Gold { get { return gold; } }
    public int Score { get { return score; } }

    /// <summary>
    /// The product chosen in CallDeveloperPayLoad, handed to the store once the payload reply
    /// arrives. purchasedProductTemp, below, is the product whose receipt is being verified, and
    /// that is the one BuyItem grants.
    /// </summary>
    private Product purchasedProduct;
    /// <summary>
    /// True from a successful payload reply until BuyItem reports success. Only purchases started
    /// through CallDeveloperPayLoad therefore show the verification wait frame and the buy result
    /// popup.
    /// </summary>
    private bool isRequestBuy;

    public bool IsStartTimer { get { return isStartTimer; } }
    public bool IsRemovedAds { get { return isRemovedAds; } }
    public bool IsGuestID { get { return isGuestID; } }
    public bool IsGaming
    {
        get { return isGaming; }
        set { isGaming = value; }
    }
    public bool IsBackKeyBlock
    {
        get { return isBackKeyBlock; }
        set { isBackKeyBlock = value; }
    }

    public int Item1Count { get { return item1Count; } }
    public int Item2Count { get { return item2Count; } }
    public int Item3Count { get { return item3Count; } }
    public int Item4Count { get { return item4Count; } }
    public int Item5Count { get { return item5Count; } }
    public int Item6Count { get { return item6Count; } }

    public int StarRewardCount { get { return starRewardCount; } }
    public int StarRewardCountNum { get { return starRewardCountNum; } }
    public int RankRecordTurnScore { get { return rankRecordTurnScore; } }
    public int RankRecordTurnLink { get { return rankRecordTurnLink; } }
    public int RankRecordTimeScore { get { return rankRecordTimeScore; } }
    public int RankRecordTimeLink { get { return rankRecordTimeLink; } }
    public int RankRecordCombo { get { return rankRecordCombo; } }

    public DataMaster.LanguageType LangType
    {
        get { return langType; }
        set { langType = value; }
    }
    public int LeftAdTime { get { return leftAdTime; } }
    public int AdRewardCount { get { return adRewardCount; } }

    /// <summary>
    /// The item chosen in the last ShowItemAddPopup; OnClickedReChargeButton and
    /// OnSuccessRechargedItem act on it. End means none has been chosen yet.
    /// </summary>
    private DataMaster.ItemType selectedItem = DataMaster.ItemType.End;
    /// <summary>
    /// Ownership of the four event packages, index i matching PlayerPrefs key HasPackage(i+1) and
    /// the event package product of the same position.
    /// </summary>
    private bool[] isPurchasedPackages = new bool[4];

    /// <summary>
    /// Chooses the language before any Start runs. A saved index wins; otherwise the device
    /// language is mapped to a DataMaster.LanguageType, with English as the fallback. SetLanguage
    /// saves the index, so the device language is consulted only until a first index has been
    /// stored.
    /// </summary>
    private void Awake()
    {
        int langIndex = PlayerPrefs.GetInt("Language", -1);
        // -1 is the GetInt fallback and means no language has been saved yet.
        if (langIndex == -1)
        {
            switch (Application.systemLanguage)
            {
                case SystemLanguage.English:
                    langIndex = Convert.ToInt32(DataMaster.LanguageType.English);
                    break;
                case SystemLanguage.Korean:
                    langIndex = Convert.ToInt32(DataMaster.LanguageType.Korean);
                    break;
                case SystemLanguage.Arabic:
                    langIndex = Convert.ToInt32(DataMaster.LanguageType.Arabic);
                    break;
                // Both the generic and the simplified Chinese system values map to simplified
                // Chinese.
                case SystemLanguage.ChineseSimplified:
                case SystemLanguage.Chinese:
                    langIndex = Convert.ToInt32(DataMaster.LanguageType.ChineseSm);
                    break;
                case SystemLanguage.ChineseTraditional:
                    langIndex = Convert.ToInt32(DataMaster.LanguageType.ChineseTr);
                    break;
                case SystemLanguage.French:
                    langIndex = Convert.ToInt32(DataMaster.LanguageType.French);
                    break;
                case SystemLanguage.German:
                    langIndex = Convert.ToInt32(DataMaster.LanguageType.German);
                    break;
                case SystemLanguage.Indonesian:
                    langIndex = Convert.ToInt32(DataMaster.LanguageType.Indonesian);
                    break;
                case SystemLanguage.Italian:
                    langIndex = Convert.ToInt32(DataMaster.LanguageType.Italian);
                    break;
                case SystemLanguage.Japanese:
                    langIndex = Convert.ToInt32(DataMaster.LanguageType.Japanese);
                    break;
                case SystemLanguage.Portuguese:
                    langIndex = Convert.ToInt32(DataMaster.LanguageType.Portuguese);
                    break;
                case SystemLanguage.Russian:
                    langIndex = Convert.ToInt32(DataMaster.LanguageType.Russian);
                    break;
                case SystemLanguage.Spanish:
                    langIndex = Convert.ToInt32(DataMaster.LanguageType.Spanish);
                    break;
                case SystemLanguage.Thai:
                    langIndex = Convert.ToInt32(DataMaster.LanguageType.Thai);
                    break;
                case SystemLanguage.Vietnamese:
                    langIndex = Convert.ToInt32(DataMaster.LanguageType.Vietnamese);
                    break;
                default:
                    langIndex = Convert.ToInt32(DataMaster.LanguageType.English);
                    break;
            }
        }
        SetLanguage(langIndex);

        this.isClickDelay = false;
        this.isGaming = false;
        this.isBackKeyBlock = false;
        this.isStartTimer = false;
        this.isRequestBuy = false;
    }

    void Start()
    {
        Init();
    }

    /// <summary>
    /// Loads all persisted state and pushes it into the UI. It needs the serialized UI references
    /// and AdManager, because SetGoldUI, SetStarReward and SetRemoveAds touch them. It is public,
    /// so calling it again rereads every key, including star counters, package flags and rank
    /// records.
    /// </summary>
    public void Init()
    {
        gold = PlayerPrefs.GetInt("Gold", 0);
        item1Count = PlayerPrefs.GetInt("Item1", 0);
        item2Count = PlayerPrefs.GetInt("Item2", 0);
        item3Count = PlayerPrefs.GetInt("Item3", 0);
        item4Count = PlayerPrefs.GetInt("Item4", 0);
        item5Count = PlayerPrefs.GetInt("Item5", 0);
        item6Count = 0;
        starRewardCount = PlayerPrefs.GetInt("StarReward", 0);
        starRewardCountNum = PlayerPrefs.GetInt("StarRewardNum", 0);

        // A cooldown saved by PlayAdTimer or SetAdTimer is restored first with its remaining
        // seconds. ResetAdRewardCount then replaces it with a one-second cooldown if a new day has
        // begun since the last counted ad.
        leftAdTime = PlayerPrefs.GetInt("AdTimerLeft", 0);
        if (leftAdTime > 0)
        {
            SetAdTimer(leftAdTime);
        }
        adRewardCount = PlayerPrefs.GetInt("AdRewardCount", 0);
        ResetAdRewardCount();

        isRemovedAds = PlayerPrefs.GetInt("RemoveAds", 0) == 1;
        isGuestID = PlayerPrefs.GetInt("GuestID", 1) == 1;

        // The same four flags are reread by CheckHavePackages whenever the special shop opens or a
        // restore is pressed.
        isPurchasedPackages[0] = PlayerPrefs.GetInt("HasPackage1", 0) == 1;
        isPurchasedPackages[1] = PlayerPrefs.GetInt("HasPackage2", 0) == 1;
        isPurchasedPackages[2] = PlayerPrefs.GetInt("HasPackage3", 0) == 1;
        isPurchasedPackages[3] = PlayerPrefs.GetInt("HasPackage4", 0) == 1;

        rankRecordTurnScore = PlayerPrefs.GetInt("RankRecordTurnScore", 0);
        rankRecordTurnLink = PlayerPrefs.GetInt("RankRecordTurnLink", 0);
        rankRecordTimeScore = PlayerPrefs.GetInt("RankRecordTimeScore", 0);
        rankRecordTimeLink = PlayerPrefs.GetInt("RankRecordTimeLink", 0);
        rankRecordCombo = PlayerPrefs.GetInt("RankRecordCombo", 0);

        SetGoldUI(gold);
        SetStarReward(starRewardCount);
        SetRemoveAds(isRemovedAds);

        // Configures the HTTP helper with the constants of the server section. Every Request
        // method posts through DsHttpsObject.Instance, so no server call can work before Init has
        // run.
        DsHttpsObject.Instance.setRalvarenService(url, serviceName, ralvarenKey);
    }

    /// <summary>
    /// Ticks the ad cooldown once per real-time second, unaffected by Time.timeScale. It keeps the
    /// menu and shop timer labels and ad icons in step, and runs as long as isStartTimer stays true
    /// or until StopAllCoroutines in DestroyManager ends it.
    /// </summary>
    IEnumerator PlayAdTimer()
    {
        isStartTimer = true;
        while (isStartTimer)
        {
            // With more than 17 ads today the daily cap is reached, so the loop idles each second
            // without touching labels or the counter.
            if (adRewardCount > 17)
            {
                yield return new WaitForSecondsRealtime(1f);
            }
            else
            {
                if (leftAdTime > 0)
                {
                    if (!textMenuAdTimer.gameObject.activeSelf)
                    {
                        textMenuAdTimer.gameObject.SetActive(true);
                        textShopAdTimer.gameObject.SetActive(true);
                    }
                    // Color.gray has a red channel of 0.5 and white has 1. Testing r against 0.75
                    // tells which of the two the icons show, so the color is not reassigned every
                    // tick.
                    if (imageMenuAdIcon.color.r >= 0.75f)
                    {
                        imageShopAdIcon.color = imageMenuAdIcon.color = Color.gray;
                    }
                    // Minutes are leftAdTime times 1/60 truncated, and seconds are leftAdTime %
                    // 60. For 125 seconds that gives 2 and 5, shown as 02:05.
                    textShopAdTimer.text = textMenuAdTimer.text = string.Format("{0:D2}:{1:D2}", (int)(leftAdTime * 0.016666666666666666666666666666667f), leftAdTime % 60);
                }
                else
                {
                    if (textMenuAdTimer.gameObject.activeSelf)
                    {
                        textMenuAdTimer.gameObject.SetActive(false);
                        textShopAdTimer.gameObject.SetActive(false);
                    }
                    if (imageMenuAdIcon.color.r < 0.75f)
                    {
                        imageShopAdIcon.color = imageMenuAdIcon.color = Color.white;
                    }
                }
                yield return new WaitForSecondsRealtime(1f);
                // Checked again after the wait, because MinusAdTimer or SetAdTimer may have
                // changed leftAdTime during that second.
                if (leftAdTime > 0)
                {
                    leftAdTime--;
                    // Persists only on multiples of five seconds, so a restart can restore up to
                    // four seconds more than were left. The invariant-culture timestamp is stored
                    // with it.
                    if (leftAdTime % 5 == 0)
                    {
                        PlayerPrefs.SetInt("AdTimerLeft", LeftAdTime);
                        PlayerPrefs.SetString("AdTimerTemp", DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture));
                        PlayerPrefs.Save();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets the cooldown and redraws both timer labels and icons at once, without waiting for the
    /// next PlayAdTimer tick, then saves the value. A time of 0 means pick the cooldown from
    /// adRewardCount; a negative result means no further ads today.
    /// </summary>
    public void SetAdTimer(int time = 0)
    {
        if (time == 0)
        { 
            // Cooldown schedule by ads watched today, each value one second above a round
            // duration. Count 1 gives 31, 2 gives 61, 3 and 4 give 91, and so on up to 9, which
            // gives 601; counts 10 to 17 repeat the first eight steps. A count of 0 or above 17
            // yields -1.
            switch (adRewardCount)
            {
                case 1:
                case 10:
                    time = 31;
                    break;
                case 2:
                case 11:
                    time = 61;
                    break;
                case 3:
                case 4:
                case 12:
                case 13:
                    time = 91;
                    break;
                case 5:
                case 14:
                    time = 121;
                    break;
                case 6:
                case 15:
                    time = 151;
                    break;
                case 7:
                case 16:
                    time = 181;
                    break;
                case 8:
                case 17:
                    time = 301;
                    break;
                case 9:
                    time = 601;
                    break;
                default:
                    time = -1;
                    break;
            }
        }

        // With -1 the labels are cleared and the icons turn gray, but leftAdTime is 0. The reward
        // buttons are then blocked by the adRewardCount > 17 check rather than by the timer.
        if(time < 0)
        {
            imageShopAdIcon.color = imageMenuAdIcon.color = Color.gray;
            textShopAdTimer.text = textMenuAdTimer.text = string.Empty;
            leftAdTime = 0;
        }
        else
        {
            // A positive time shows gray icons and the countdown, e.g. 91 becomes 01:31; an
            // explicit 0 shows white icons and 00:00.
            imageShopAdIcon.color = imageMenuAdIcon.color = time > 0 ? Color.gray : Color.white;
            textShopAdTimer.text = textMenuAdTimer.text = string.Format("{0:D2}:{1:D2}", (int)(time * 0.016666666666666666666666666666667f), time % 60);
            leftAdTime = time;
        }
        PlayerPrefs.SetInt("AdTimerLeft", leftAdTime);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Adds time to a running cooldown, so a negative argument shortens it. The result is floored
    /// at 0 and saved, and an idle cooldown stays at 0.
    /// </summary>
    public void MinusAdTimer(int time = 0)
    {
        if (leftAdTime > 0)
        {
            leftAdTime += time;
        }
        if (leftAdTime < 0)
        {
            leftAdTime = 0;
        }
        PlayerPrefs.SetInt("AdTimerLeft", leftAdTime);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// isStartTimer is set in the coroutine's first step, which runs inside StartCoroutine, so a
    /// call right after the first already sees it true.
    /// </summary>
    public void StartAdTimer()
    {
        if (!isStartTimer)
        {
            StartCoroutine(PlayAdTimer());
        }
    }

    /// <summary>
    /// Covers a manual save or load with the black wait frame for six real-time seconds. The save
    /// and load reply handlers hide the frame earlier when the answer arrives, and this coroutine
    /// hides it again when it ends.
    /// </summary>
    IEnumerator SaveLoadDelay()
    {
        MenuManager.getInstance.SetWaitFrameBlack(true);
        yield return new WaitForSecondsRealtime(6f);
        MenuManager.getInstance.SetWaitFrameBlack(false);
    }

    /// <summary>
    /// Starts the purchase wait frame for the payload step. BuyItemFailed clears isBuyDelay, which
    /// lets the frame end at six seconds instead of ten.
    /// </summary>
    public void ShowBuyDelay()
    {
        this.isBuyDelay = true;
        this.isBuyCheckDelay = false;
        StartCoroutine(BuyDelay());
    }
    /// <summary>
    /// Keeps the frame up for at most ten real-time seconds: after six it is hidden if neither
    /// purchase flag is still set, otherwise it stays four more. Other handlers, such as the verify
    /// reply, may hide it sooner.
    /// </summary>
    IEnumerator BuyDelay()
    {
        yield return new WaitForSecondsRealtime(0f);

        MenuManager.getInstance.SetWaitFrameBlack(true);
        yield return new WaitForSecondsRealtime(6f);

        if (!this.isBuyDelay && !this.isBuyCheckDelay)
        {
            MenuManager.getInstance.SetWaitFrameBlack(false);
        }
        else
        {
            yield return new WaitForSecondsRealtime(4f);
            MenuManager.getInstance.SetWaitFrameBlack(false);
        }
    }
    /// <summary>
    /// Switches the wait frame to the verification step: it clears isBuyDelay and sets
    /// isBuyCheckDelay, which DsResultSaveUserData clears later.
    /// </summary>
    public void ShowBuyCheckDelay()
    {
        this.isBuyDelay = false;
        this.isBuyCheckDelay = true;
        StartCoroutine(BuyCheckDelay());
    }
    /// <summary>
    /// Only isBuyDelay is checked after six seconds, and ShowBuyCheckDelay has just cleared it.
    /// Unless ShowBuyDelay runs again in between, the frame goes away at six seconds.
    /// </summary>
    IEnumerator BuyCheckDelay()
    {
        yield return new WaitForSecondsRealtime(0f);

        MenuManager.getInstance.SetWaitFrameBlack(true);
        yield return new WaitForSecondsRealtime(6f);

        if (!this.isBuyDelay)
        {
            MenuManager.getInstance.SetWaitFrameBlack(false);
        }
        else
        {
            yield return new WaitForSecondsRealtime(4f);
            MenuManager.getInstance.SetWaitFrameBlack(false);
        }
    }

    /* 서버 통신 */
    const string url = "https://pf.gameservice.example";
    /// <summary>
    /// serviceName and ralvarenKey, together with url above, are handed to DsHttpsObject in Init.
    /// </summary>
    const string serviceName = "YOUR_SERVICE_NAME";
    const string ralvarenKey = "YOUR_SERVICE_KEY";

    /// <summary>
    /// The payload from the last successful payload reply, kept alongside the purchase.
    /// </summary>
    private string payloadTemp;
    private Product purchasedProductTemp;

    /// <summary>
    /// First step of a purchase: maps the store product id to the server item id and price,
    /// remembers the product, shows the wait frame and asks the server for a developer payload. An
    /// unknown id returns before any of this, leaving purchasedProduct as it was. The prices match
    /// the amounts BuyItem reports to purchase analytics, so a price change belongs in both places.
    /// </summary>
    public void CallDeveloperPayLoad(Product product)
    {
        int itemId = 0;
        int price = 0;

        switch (product.definition.id)
        {
            case "fruit_gold_01":
                this.purchasedProduct = product;
                itemId = 8;
                price = 1100;
                break;
            case "fruit_gold_02":
                this.purchasedProduct = product;
                itemId = 9;
                price = 5500;
                break;
            case "fruit_gold_03":
                this.purchasedProduct = product;
                itemId = 10;
                price = 11000;
                break;
            case "fruit_gold_04":
                this.purchasedProduct = product;
                itemId = 11;
                price = 33000;
                break;
            case "fruit_gold_05":
                this.purchasedProduct = product;
                itemId = 12;
                price = 99000;
                break;
            case "fruit_package_01":
                this.purchasedProduct = product;
                itemId = 1;
                price = 22000;
                break;
            case "fruit_package_02":
                this.purchasedProduct = product;
                itemId = 2;
                price = 55000;
                break;
            case "fruit_package_03":
                this.purchasedProduct = product;
                itemId = 3;
                price = 99000;
                break;
            case "fruit_event_package_01":
                this.purchasedProduct = product;
                itemId = 4;
                price = 2900;
                break;
            case "fruit_event_package_02":
                this.purchasedProduct = product;
                itemId = 5;
                price = 11000;
                break;
            case "fruit_event_package_03":
                this.purchasedProduct = product;
                itemId = 6;
                price = 33000;
                break;
            case "fruit_event_package_04":
                this.purchasedProduct = product;
                itemId = 7;
                price = 99000;
                break;
            case "fruit_remove_ads":
                this.purchasedProduct = product;
                itemId = 13;
                price = 2900;
                break;
            default:
                return;
        }

        ShowBuyDelay();

        // The request carries the user id from MenuManager, the item id and the price; the reply
        // goes to DsResultDeveloperPayLoad.
        IDictionary<string, object> reqData = new Dictionary<string, object>();

        reqData["userId"] = MenuManager.getInstance.UserId;
        reqData["itemId"] = itemId;
        reqData["price"] = price;

        // jsonStrToJsonObj turns the dictionary into the JSON string sent as the request body;
        // every Call method in this section builds its body this way.
        string tempjson = MadUtil.instance.jsonStrToJsonObj(reqData);

        RequestDeveloperPayLoad("getGooglePayLoad", tempjson);
    }

    /// <summary>
    /// Second step: unwraps the purchase receipt and sends the order data to the server for
    /// verification. The receipt is JSON whose Payload field is itself a JSON string, and that
    /// string's json field holds the signed order. The order is deserialized into
    /// ResponseGooglePlayReceipt and wrapped as purchaseData; a null from either decode ends the
    /// call without a request. The product is kept in purchasedProductTemp for BuyItem.
    /// </summary>
    public void CallVerifyGooglePayLoad(PurchaseEventArgs e)
    {
        string receipt = e.purchasedProduct.receipt;

        var decoder = new SharpJson.JsonDecoder();
        var wrapper = (Dictionary<string, object>)decoder.Decode(receipt);

        if (null == wrapper)
        {
            return;
        }

        // Obtain store and payload values from wrapper
        string store = (string)wrapper["Store"];
        string payload = (string)wrapper["Payload"]; // For Google Android, returns the receipt

        // For Google Android, the receipt contains both a signed JSON string for the order, and the signature.
        var payloadWrapper = (Dictionary<string, object>)decoder.Decode(payload);

        if (null == payloadWrapper)
        {
            return;
        }

        string details = (string)payloadWrapper["json"];

        PlayerInfoManager.ResponseGooglePlayReceipt tempResult = MadUtil.instance.jsonObjToJsonStr<PlayerInfoManager.ResponseGooglePlayReceipt>(details);

        IDictionary<string, object> reqData = new Dictionary<string, object>();

        reqData["purchaseData"] = tempResult;

        string tempjson = MadUtil.instance.jsonStrToJsonObj(reqData);

        this.purchasedProductTemp = e.purchasedProduct;

        // Only purchases started through CallDeveloperPayLoad in this session show the
        // verification wait frame.
        if(isRequestBuy)
        {
            ShowBuyCheckDelay();
        }

        RequestVerifyGooglePayLoad("verifyGooglePayLoad", tempjson);
    }

    /// <summary>
    /// Uploads a save string as Base64 of its UTF-8 bytes under the current user id; null or empty
    /// input is sent as an empty string. isAutoSave is kept in a field for the reply handler, so a
    /// save or load started before the reply arrives changes the flag reported for this one. Manual
    /// saves cover the screen through SaveLoadDelay; automatic ones run silently.
    /// </summary>
    public void CallSaveUserData(string input, bool isAutoSave = false)
    {
        string data = Base64Encode(input);

        this.isAutoSave = isAutoSave;

        IDictionary<string, object> reqData = new Dictionary<string, object>();

        reqData["uid"] = MenuManager.getInstance.UserId;
        reqData["data"] = data;

        string json = MadUtil.instance.jsonStrToJsonObj(reqData);

        if (!isAutoSave)
        {
            StartCoroutine(SaveLoadDelay());
        }

        RequestSaveUserData("userDataBackup", json);
    }

    /// <summary>
    /// Requests the backup for the current user id. The reply handler decodes it and passes it with
    /// isAutoSave to MenuManager.OnLoadedStringData. The shared isAutoSave field and the wait-frame
    /// rule are the same as in CallSaveUserData.
    /// </summary>
    public void CallLoadUserData(bool isAutoSave = false)
    {
        this.isAutoSave = isAutoSave;

        IDictionary<string, object> reqData = new Dictionary<string, object>();

        reqData["uid"] = MenuManager.getInstance.UserId;

        string json = MadUtil.instance.jsonStrToJsonObj(reqData);

        if (!isAutoSave)
        {
            StartCoroutine(SaveLoadDelay());
        }

        RequestLoadUserData("userDataRestore", json);
    }

    /// <summary>
    /// Sends the coupon text and user id; DsResultConfirmCoupon grants the items listed in the
    /// reply and shows the result.
    /// </summary>
    public void CallConfirmCoupon(string couponText)
    {
        IDictionary<string, object> reqData = new Dictionary<string, object>();

        reqData["coupon"] = couponText;
        reqData["userId"] = MenuManager.getInstance.UserId;

        string json = MadUtil.instance.jsonStrToJsonObj(reqData);

        RequestConfirmCoupon("confirmCoupon", json);
    }

    /// <summary>
    /// Asks for the first page of up to 100 mails; mails beyond that are not fetched by this call.
    /// DsResultItemMailPost grants their items and then confirms them.
    /// </summary>
    public void CallItemMailPost()
    {
        IDictionary<string, object> reqData = new Dictionary<string, object>();

        reqData["userId"] = MenuManager.getInstance.UserId;
        reqData["listCount"] = 100;
        reqData["page"] = 1;

        string json = MadUtil.instance.jsonStrToJsonObj(reqData);

        RequestItemMailPost("getMailList", json);
    }

    /// <summary>
    /// Confirms the given mail ids with isDel set to true; DsResultItemMailPost calls this for
    /// every mail it has just processed.
    /// </summary>
    public void CallItemMailConfirm(string[] mailId)
    {
        IDictionary<string, object> reqData = new Dictionary<string, object>();

        reqData["mailId"] = mailId;
        reqData["isDel"] = true;

        string json = MadUtil.instance.jsonStrToJsonObj(reqData);

        RequestItemMailConfirm("confirmMail", json);
    }

    // One id per kind of request, so a reply is dropped only for a newer request of its own kind.
    int _dsDeveloperPayLoadRequestId, _dsVerifyGooglePayPayLoadRequestId, _dsSaveUserDataRequestId, _dsLoadUserDataRequestId;
    int _dsConfirmCouponRequestId, _dsItemMailPostRequestId, _dsItemMailConfirmRequestId;

    /// <summary>
    /// Each Request method posts one named server function and keeps the id returned by post in the
    /// field for its kind. The callback passed along is the DsResult method that compares against
    /// that field.
    /// </summary>
    void RequestDeveloperPayLoad(string ralvarenFuncName, string reqData)
    {
        _dsDeveloperPayLoadRequestId = DsHttpsObject.Instance.post(ralvarenFuncName, reqData, DsResultDeveloperPayLoad);
    }

    void RequestVerifyGooglePayLoad(string ralvarenFuncName, string reqData)
    {
        _dsVerifyGooglePayPayLoadRequestId = DsHttpsObject.Instance.post(ralvarenFuncName, reqData, DsResultVerifyGooglePayPayLoad);
    }
    void RequestSaveUserData(string ralvarenFuncName, string reqData)
    {
        _dsSaveUserDataRequestId = DsHttpsObject.Instance.post(ralvarenFuncName, reqData, DsResultSaveUserData);
    }
    void RequestLoadUserData(string ralvarenFuncName, string reqData)
    {
        _dsLoadUserDataRequestId = DsHttpsObject.Instance.post(ralvarenFuncName, reqData, DsResultLoadUserData);
    }
    void RequestConfirmCoupon(string ralvarenFuncName, string reqData)
    {
        _dsConfirmCouponRequestId = DsHttpsObject.Instance.post(ralvarenFuncName, reqData, DsResultConfirmCoupon);
    }
    void RequestItemMailPost(string ralvarenFuncName, string reqData)
    {
        _dsItemMailPostRequestId = DsHttpsObject.Instance.post(ralvarenFuncName, reqData, DsResultItemMailPost);
    }
    void RequestItemMailConfirm(string ralvarenFuncName, string reqData)
    {
        _dsItemMailConfirmRequestId = DsHttpsObject.Instance.post(ralvarenFuncName, reqData, DsResultItemMailConfirm);
    }

    /// <summary>
    /// Handles the payload reply. A null or empty reply counts as failure and shows the error
    /// popup. Otherwise the payload starts the store purchase for purchasedProduct and sets
    /// isRequestBuy, which CallVerifyGooglePayLoad and BuyItem read later. The id field is reset to
    /// -1 once the reply is handled.
    /// </summary>
    public void DsResultDeveloperPayLoad(int id, string resJson)
    {
        if (_dsDeveloperPayLoadRequestId != id)
        {
            return;
        }
        if (null == resJson || resJson.Length <= 0)
        {
            DsHttpsObject.HttpRequestError tempError = DsHttpsObject.Instance.getError(_dsDeveloperPayLoadRequestId);
            _dsDeveloperPayLoadRequestId = -1;
            ShowErrorPopup();
        }
        else
        {
            _dsDeveloperPayLoadRequestId = -1;
            PlayerInfoManager.BuyResponseDeveloperPayLoad tempResult = MadUtil.instance.jsonObjToJsonStr<PlayerInfoManager.BuyResponseDeveloperPayLoad>(resJson);
            // Both a parsed reply and a remembered product are needed. If either is missing
            // nothing further happens, and the wait frame is left to the BuyDelay timeout.
            if (tempResult != null && null != this.purchasedProduct)
            {
                this.payloadTemp = tempResult.developerPayLoad;
                this.isRequestBuy = true;

                IAPButton.IAPButtonStoreManager.Instance.InitiatePurchase(this.purchasedProduct, tempResult.developerPayLoad);
            }
        }
    }

    /// <summary>
    /// Handles the verification reply. The wait frame is hidden before the id check, so even a
    /// stale reply removes it. Only a parsed reply with success true leads to BuyItem for
    /// purchasedProductTemp; failures grant nothing and show no popup.
    /// </summary>
    public void DsResultVerifyGooglePayPayLoad(int id, string resJson)
    {
        MenuManager.getInstance.SetWaitFrameBlack(false);
        if (_dsVerifyGooglePayPayLoadRequestId != id)
        {
            return;
        }
        if (null == resJson || resJson.Length <= 0)
        {
            DsHttpsObject.HttpRequestError tempError = DsHttpsObject.Instance.getError(_dsVerifyGooglePayPayLoadRequestId);
            _dsVerifyGooglePayPayLoadRequestId = -1;
        }
        else
        {
            _dsVerifyGooglePayPayLoadRequestId = -1;
            PlayerInfoManager.BuyResponseVerifyGooglePayLoad tempResult = MadUtil.instance.jsonObjToJsonStr<PlayerInfoManager.BuyResponseVerifyGooglePayLoad>(resJson);
            if (tempResult != null && tempResult.success && null != this.purchasedProductTemp)
            {
                BuyItem(this.purchasedProductTemp);
            }
        }
    }

    /// <summary>
    /// Handles a save reply. It clears isBuyCheckDelay and hides the wait frame before the id
    /// check, so any save reply, current or stale, also ends the purchase-check wait. A failed
    /// request reports empty date and time with false. A parsed reply reaches OnSavedData only when
    /// success is true, with the local date as zero-padded year-month-day and the time as
    /// hour:minute.
    /// </summary>
    public void DsResultSaveUserData(int id, string resJson)
    {
        this.isBuyCheckDelay = false;

        MenuManager.getInstance.SetWaitFrameBlack(false);
        if (_dsSaveUserDataRequestId != id)
        {
            return;
        }
        if (null == resJson || resJson.Length <= 0)
        {
            DsHttpsObject.HttpRequestError error = DsHttpsObject.Instance.getError(_dsSaveUserDataRequestId);
            _dsSaveUserDataRequestId = -1;
            MenuManager.getInstance.OnSavedData(string.Empty, string.Empty, false, this.isAutoSave);
        }
        else
        {
            _dsSaveUserDataRequestId = -1;
            PlayerInfoManager.ResponseUserData response = MadUtil.instance.jsonObjToJsonStr<PlayerInfoManager.ResponseUserData>(resJson);
            if (response != null)
            {
                if (response.success)
                {
                    MenuManager.getInstance.OnSavedData(System.String.Format("{0:d4}-{1:d2}-{2:d2}", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day),
                        System.String.Format("{0:d2}:{1:d2}", DateTime.Now.Hour, DateTime.Now.Minute),
                        response.success,
                        this.isAutoSave);
                }
            }
        }
    }

    /// <summary>
    /// Handles a load reply, hiding the frame before the id check. A failed request reports null
    /// data and false. A parsed reply has its detail Base64-decoded, with a null or empty detail
    /// giving an empty string, and the text goes to MenuManager with the server's success flag and
    /// the stored isAutoSave.
    /// </summary>
    public void DsResultLoadUserData(int id, string resJson)
    {
        MenuManager.getInstance.SetWaitFrameBlack(false);
        if (_dsLoadUserDataRequestId != id)
        {
            return;
        }
        if (null == resJson || resJson.Length <= 0)
        {
            DsHttpsObject.HttpRequestError error = DsHttpsObject.Instance.getError(_dsLoadUserDataRequestId);
            _dsLoadUserDataRequestId = -1;
            MenuManager.getInstance.OnLoadedStringData(null, false, this.isAutoSave);
        }
        else
        {
            _dsLoadUserDataRequestId = -1;
            PlayerInfoManager.ResponseUserData response = MadUtil.instance.jsonObjToJsonStr<PlayerInfoManager.ResponseUserData>(resJson);
            if (response != null)
            {
                string data = Base64Decode(response.detail);

                MenuManager.getInstance.OnLoadedStringData(data, response.success, this.isAutoSave);
            }
        }
    }

    /// <summary>
    /// Handles a coupon reply. On success the item field is a list of entries separated by '!',
    /// each a name and a count separated by '?'. Names item1 to item5 map to Hammer, Rainbow,
    /// Pallette, Bomb and BombM, and gold maps to coins. Entries with another name, no count, or a
    /// count of 0 or less are skipped, and each valid entry is granted at once and persisted by
    /// AddItemCount or AddGold.
    /// </summary>
    public void DsResultConfirmCoupon(int id, string resJson)
    {
        if (_dsConfirmCouponRequestId != id)
        {
            return;
        }
        if (null == resJson || resJson.Length <= 0)
        {
            DsHttpsObject.HttpRequestError error = DsHttpsObject.Instance.getError(_dsConfirmCouponRequestId);
            _dsConfirmCouponRequestId = -1;
        }
        else
        {
            _dsConfirmCouponRequestId = -1;
            PlayerInfoManager.ResponseConfirmCoupon response = MadUtil.instance.jsonObjToJsonStr<PlayerInfoManager.ResponseConfirmCoupon>(resJson);
            if (response != null)
            {
                string items = response.item;

                if (response.success)
                {
                    // A successful reply with an empty item list is shown as a failed coupon.
                    if (null == items || items.Length <= 0)
                    {
                        MenuManager.getInstance.ShowCouponResultPopup(false, string.Empty);
                    }
                    else
                    {
                        string[] itemEntries = items.Split('!');

                        if (itemEntries.Length > 0)
                        {
                            bool isGive = false;
                            string resultText = string.Empty;
                            int hammerCount = 0;
                            int rainbowCount = 0;
                            int palletteCount = 0;
                            int bombCount = 0;
                            int bombMCount = 0;
                            int goldCount = 0;

                            // Example: 'item1?2!gold?500!item1?3' grants 2 and then 3 hammers and
                            // 500 gold, leaving hammerCount at 5 and goldCount at 500.
                            for (int iCount = 0; iCount < itemEntries.Length; iCount++)
                            {
                                string[] nameAndCount = itemEntries[iCount].Split('?');

                                if (nameAndCount.Length >= 2 && Convert.ToInt32(nameAndCount[1]) > 0)
                                {
                                    switch (nameAndCount[0])
                                    {
                                        case "item1":
                                            AddItemCount(DataMaster.ItemType.Hammer, Convert.ToInt32(nameAndCount[1]));
                                            isGive = true;
                                            hammerCount += Convert.ToInt32(nameAndCount[1]);
                                            break;
                                        case "item2":
                                            AddItemCount(DataMaster.ItemType.Rainbow, Convert.ToInt32(nameAndCount[1]));
                                            isGive = true;
                                            rainbowCount += Convert.ToInt32(nameAndCount[1]);
                                            break;
                                        case "item3":
                                            AddItemCount(DataMaster.ItemType.Pallette, Convert.ToInt32(nameAndCount[1]));
                                            isGive = true;
                                            palletteCount += Convert.ToInt32(nameAndCount[1]);
                                            break;
                                        case "item4":
                                            AddItemCount(DataMaster.ItemType.Bomb, Convert.ToInt32(nameAndCount[1]));
                                            isGive = true;
                                            bombCount += Convert.ToInt32(nameAndCount[1]);
                                            break;
                                        case "item5":
                                            AddItemCount(DataMaster.ItemType.BombM, Convert.ToInt32(nameAndCount[1]));
                                            isGive = true;
                                            bombMCount += Convert.ToInt32(nameAndCount[1]);
                                            break;
                                        case "gold":
                                            AddGold(Convert.ToInt32(nameAndCount[1]));
                                            isGive = true;
                                            goldCount += Convert.ToInt32(nameAndCount[1]);
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }

                            // The summary lists totals in a fixed order (Hammer, Rainbow,
                            // Pallette, Bomb, BombM, then gold) joined by commas, whatever the
                            // order of the entries. The example above reads as the hammer name x5,
                            // then the coin name x500, in the current language.
                            if (isGive)
                            {
                                if (hammerCount > 0)
                                {
                                    if (!resultText.Equals(string.Empty))
                                        resultText = string.Format("{0}, ", resultText);

                                    resultText = string.Format("{0}{1} x{2}", resultText, TextMaster.getInstance.GetText(TextMaster.TextCode.ItemHammer, this.LangType), hammerCount);
                                }
                                if (rainbowCount > 0)
                                {
                                    if (!resultText.Equals(string.Empty))
                                        resultText = string.Format("{0}, ", resultText);

                                    resultText = string.Format("{0}{1} x{2}", resultText, TextMaster.getInstance.GetText(TextMaster.TextCode.ItemRainbow, this.LangType), rainbowCount);
                                }
                                if (palletteCount > 0)
                                {
                                    if (!resultText.Equals(string.Empty))
                                        resultText = string.Format("{0}, ", resultText);

                                    resultText = string.Format("{0}{1} x{2}", resultText, TextMaster.getInstance.GetText(TextMaster.TextCode.ItemColorLight, this.LangType), palletteCount);
                                }
                                if (bombCount > 0)
                                {
                                    if (!resultText.Equals(string.Empty))
                                        resultText = string.Format("{0}, ", resultText);

                                    resultText = string.Format("{0}{1} x{2}", resultText, TextMaster.getInstance.GetText(TextMaster.TextCode.ItemBomb, this.LangType), bombCount);
                                }
                                if (bombMCount > 0)
                                {
                                    if (!resultText.Equals(string.Empty))
                                        resultText = string.Format("{0}, ", resultText);

                                    resultText = string.Format("{0}{1} x{2}", resultText, TextMaster.getInstance.GetText(TextMaster.TextCode.ItemBombM, this.LangType), bombMCount);
                                }
                                if (goldCount > 0)
                                {
                                    if (!resultText.Equals(string.Empty))
                                        resultText = string.Format("{0}, ", resultText);

                                    resultText = string.Format("{0}{1} x{2}", resultText, TextMaster.getInstance.GetText(TextMaster.TextCode.Coin, this.LangType), goldCount);
                                }
                            }

                            // isGive is false when no entry was valid, and the popup then shows a
                            // failure with empty text.
                            MenuManager.getInstance.ShowCouponResultPopup(isGive, resultText);
                        }
                        else
                        {
                            MenuManager.getInstance.ShowCouponResultPopup(false, string.Empty);
                        }
                    }

                }
                else
                {
                    // On failure the numeric detail code is shown as the popup text.
                    MenuManager.getInstance.ShowCouponResultPopup(false, response.detail.ToString());
                }
            }
            else
            {
                MenuManager.getInstance.ShowCouponResultPopup(false, string.Empty);
            }
        }
    }

    /// <summary>
    /// Handles the mail list reply. Each non-null mail adds its message to a comma-joined text, has
    /// its items parsed and granted in the same name?count!name?count format as coupons, and has
    /// its id collected. If anything was granted, the messages are followed by a blank line and the
    /// summed totals in the fixed item order, and the post result popup opens. All collected ids
    /// are then confirmed, including mails that carried nothing.
    /// </summary>
    public void DsResultItemMailPost(int id, string resJson)
    {
        if (_dsItemMailPostRequestId != id)
        {
            return;
        }
        if (null == resJson || resJson.Length <= 0)
        {
            DsHttpsObject.HttpRequestError error = DsHttpsObject.Instance.getError(_dsItemMailPostRequestId);
            _dsItemMailPostRequestId = -1;
        }
        else
        {
            _dsItemMailPostRequestId = -1;
            PlayerInfoManager.ResponseItemMailPost response = MadUtil.instance.jsonObjToJsonStr<PlayerInfoManager.ResponseItemMailPost>(resJson);
            if (response != null)
            {
                if (null != response.result && response.result.Count > 0)
                {
                    bool isGive = false;
                    List<string> mailIds = new List<string>();
                    string resultText = string.Empty;
                    int hammerCount = 0;
                    int rainbowCount = 0;
                    int palletteCount = 0;
                    int bombCount = 0;
                    int bombMCount = 0;
                    int goldCount = 0;

                    for (int iCount = 0; iCount < response.result.Count; iCount++)
                    {
                        PlayerInfoManager.ResponseMailResult mail = response.result[iCount];

                        if (null != mail)
                        {
                            if (!resultText.Equals(string.Empty))
                                resultText = string.Format("{0}, ", resultText);

                            resultText = string.Format("{0}{1}", resultText, mail.message);

                            string[] itemEntries = mail.item.Split('!');

                            if (itemEntries.Length > 0)
                            {
                                for (int jCount = 0; jCount < itemEntries.Length; jCount++)
                                {
                                    string[] nameAndCount = itemEntries[jCount].Split('?');

                                    if (nameAndCount.Length >= 2 && Convert.ToInt32(nameAndCount[1]) > 0)
                                    {
                                        switch (nameAndCount[0])
                                        {
                                            case "item1":
                                                AddItemCount(DataMaster.ItemType.Hammer, Convert.ToInt32(nameAndCount[1]));
                                                isGive = true;
                                                hammerCount += Convert.ToInt32(nameAndCount[1]);
                                                break;
                                            case "item2":
                                                AddItemCount(DataMaster.ItemType.Rainbow, Convert.ToInt32(nameAndCount[1]));
                                                isGive = true;
                                                rainbowCount += Convert.ToInt32(nameAndCount[1]);
                                                break;
                                            case "item3":
                                                AddItemCount(DataMaster.ItemType.Pallette, Convert.ToInt32(nameAndCount[1]));
                                                isGive = true;
                                                palletteCount += Convert.ToInt32(nameAndCount[1]);
                                                break;
                                            case "item4":
                                                AddItemCount(DataMaster.ItemType.Bomb, Convert.ToInt32(nameAndCount[1]));
                                                isGive = true;
                                                bombCount += Convert.ToInt32(nameAndCount[1]);
                                                break;
                                            case "item5":
                                                AddItemCount(DataMaster.ItemType.BombM, Convert.ToInt32(nameAndCount[1]));
                                                isGive = true;
                                                bombMCount += Convert.ToInt32(nameAndCount[1]);
                                                break;
                                            case "gold":
                                                AddGold(Convert.ToInt32(nameAndCount[1]));
                                                isGive = true;
                                                goldCount += Convert.ToInt32(nameAndCount[1]);
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                }
                            }

                            mailIds.Add(mail.mailId);
                        }
                    }

                    // isFirst keeps the comma off the first total. resultText already holds the
                    // messages here, so it cannot be tested for emptiness as in the coupon
                    // handler.
                    bool isFirst = true;
                    if (isGive)
                    {
                        resultText = string.Format("{0}\n\n", resultText);
                        if (hammerCount > 0)
                        {
                            if (!isFirst)
                                resultText = string.Format("{0}, ", resultText);
                            else
                                isFirst = false;

                            resultText = string.Format("{0}{1} x{2}", resultText, TextMaster.getInstance.GetText(TextMaster.TextCode.ItemHammer, this.LangType), hammerCount);
                        }
                        if (rainbowCount > 0)
                        {
                            if (!isFirst)
                                resultText = string.Format("{0}, ", resultText);
                            else
                                isFirst = false;

                            resultText = string.Format("{0}{1} x{2}", resultText, TextMaster.getInstance.GetText(TextMaster.TextCode.ItemRainbow, this.LangType), rainbowCount);
                        }
                        if (palletteCount > 0)
                        {
                            if (!isFirst)
                                resultText = string.Format("{0}, ", resultText);
                            else
                                isFirst = false;

                            resultText = string.Format("{0}{1} x{2}", resultText, TextMaster.getInstance.GetText(TextMaster.TextCode.ItemColorLight, this.LangType), palletteCount);
                        }
                        if (bombCount > 0)
                        {
                            if (!isFirst)
                                resultText = string.Format("{0}, ", resultText);
                            else
                                isFirst = false;

                            resultText = string.Format("{0}{1} x{2}", resultText, TextMaster.getInstance.GetText(TextMaster.TextCode.ItemBomb, this.LangType), bombCount);
                        }
                        if (bombMCount > 0)
                        {
                            if (!isFirst)
                                resultText = string.Format("{0}, ", resultText);
                            else
                                isFirst = false;

                            resultText = string.Format("{0}{1} x{2}", resultText, TextMaster.getInstance.GetText(TextMaster.TextCode.ItemBombM, this.LangType), bombMCount);
                        }
                        if (goldCount > 0)
                        {
                            if (!isFirst)
                                resultText = string.Format("{0}, ", resultText);
                            else
                                isFirst = false;

                            resultText = string.Format("{0}{1} x{2}", resultText, TextMaster.getInstance.GetText(TextMaster.TextCode.Coin, this.LangType), goldCount);
                        }

                        MenuManager.getInstance.ShowPostResultPopup(resultText);
                    }

                    // Confirming comes after granting, and the confirm request sends isDel true
                    // for every id collected from this reply.
                    if (mailIds.Count > 0)
                    {
                        CallItemMailConfirm(mailIds.ToArray());
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only the id check runs here; the content of the confirm reply is not read.
    /// </summary>
    public void DsResultItemMailConfirm(int id, string resJson)
    {
        if (_dsItemMailConfirmRequestId != id)
        {
            return;
        }
    }

    /// <summary>
    /// Encodes the text as UTF-8, then Base64. Null or empty input gives an empty string rather
    /// than an encoding.
    /// </summary>
    public string Base64Encode(string plainText)
    {
        if (null == plainText || plainText.Equals(string.Empty))
            return string.Empty;

        var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);

        return System.Convert.ToBase64String(plainTextBytes);
    }

    /// <summary>
    /// Inverse of Base64Encode; null or empty input gives an empty string. Input that is not valid
    /// Base64 makes Convert.FromBase64String throw FormatException.
    /// </summary>
    public string Base64Decode(string base64EncodedData)
    {
        if (null == base64EncodedData || base64EncodedData.Equals(string.Empty))
            return string.Empty;

        var base64EncodedBytes = System.Convert.FromBase64String(base64EncodedData);

        return System.Text.Encoding.UTF8.GetString(base64EncodedBytes);
    }

    /// <summary>
    /// Starts a stage: sets its number and zeroes the score. SetNextStageInit advances the number
    /// without touching the score.
    /// </summary>
    public void InitStageInfo(int stageNum = 1)
    {
        this.stageNum = stageNum;
        this.score = 0;
    }

    /// <summary>
    /// AddScore, SetScore and MinusScore change the session score without bounds, so MinusScore can
    /// take it below zero.
    /// </summary>
    public void AddScore(int value)
    {
        this.score += value;
    }

    public void SetScore(int value)
    {
        this.score = value;
    }

    public void MinusScore(int value)
    {
        this.score -= value;
    }

    /// <summary>
    /// Stores the given value as the record whatever its size; the caller decides whether it beats
    /// the old one. An unlisted type changes nothing but still calls Save.
    /// </summary>
    public void SetRankScore(DataMaster.RankGameType type, int value)
    {
        switch(type)
        {
            case DataMaster.RankGameType.TurnScore:
                this.rankRecordTurnScore = value;
                PlayerPrefs.SetInt("RankRecordTurnScore", this.rankRecordTurnScore);
                break;
            case DataMaster.RankGameType.TurnLink:
                this.rankRecordTurnLink = value;
                PlayerPrefs.SetInt("RankRecordTurnLink", this.rankRecordTurnLink);
                break;
            case DataMaster.RankGameType.TimeScore:
                this.rankRecordTimeScore = value;
                PlayerPrefs.SetInt("RankRecordTimeScore", this.rankRecordTimeScore);
                break;
            case DataMaster.RankGameType.TimeLink:
                this.rankRecordTimeLink = value;
                PlayerPrefs.SetInt("RankRecordTimeLink", this.rankRecordTimeLink);
                break;
            case DataMaster.RankGameType.Combo:
                this.rankRecordCombo = value;
                PlayerPrefs.SetInt("RankRecordCombo", this.rankRecordCombo);
                break;
        }

        PlayerPrefs.Save();
    }

    /// <summary>
    /// Maps remaining time to stars: 3 or more gives 3, exactly 2 gives 2, and anything lower,
    /// including 0 and negatives, gives 1.
    /// </summary>
    public int GetStarNum(int leftTime)
    {
        int starNum = 0;
        if(leftTime >= 3)
        {
            starNum = 3;
        }
        else if(leftTime < 3 && leftTime >= 2)
        {
            starNum = 2;
        }
        else
        {
            starNum = 1;
        }
        return starNum;
    }

    /// <summary>
    /// Handles the Escape key, which is also the Android back key. GetKey stays true while the key
    /// is held, so the half-second isClickDelay window limits a held key to one action per half
    /// second; isBackKeyBlock returns before that window starts. Each press closes only the first
    /// matching overlay below, so the order of checks is the priority: the topmost popups come
    /// first, and the fallback acts on the screen itself.
    /// </summary>
    void Update()
    {
        if (!isClickDelay && Input.GetKey(KeyCode.Escape))
        {
            if (this.isBackKeyBlock)
                return;

            StartCoroutine(PlayClickDelayCheck());

            // In a game with the pause popup open, a tip over it closes first, otherwise the game
            // resumes. Shop-related popups stay open while MenuManager reports its black frame
            // active, and with nothing else open the game pauses.
            if (isGaming)
            {
                if (UIManager.getInstance.IsActivedPausePopup())
                {
                    if (UIManager.getInstance.IsActivedTipPopup())
                    {
                        GameMaster.getInstance.OnClickedCloseTip();
                    }
                    else
                    {
                        GameMaster.getInstance.OnClickedResumeButton();
                    }
                }
                else if (MenuManager.getInstance.IsActivedCouponResultPopup())
                {
                    MenuManager.getInstance.OnClickedHideCouponResultPopupButton();
                }
                else if (this.IsActivedErrorPopup())
                {
                    HideErrorPopup();
                }
                else if (this.IsActivedRewardStepPopup())
                {
                    HideRewardStepPopup();
                }
                else if (this.IsActivedGoldRewardPopup())
                {
                    HideGoldRewardPopup();
                }
                else if (this.IsActivedAdRewardPopup())
                {
                    HideAdRewardListPopup();
                }
                else if (this.IsActivedStarRewardPopup())
                {
                    HideStarRewardPopup();
                }
                else if (this.IsActivedPackageRecommandPopup())
                {
                    if (!MenuManager.getInstance.IsActiveFrameBlack())
                    {
                        HidePackageRecommandPopup();
                    }
                }
                else if (this.IsActivedAdRemoveRecommandPopup())
                {
                    if (!MenuManager.getInstance.IsActiveFrameBlack())
                    {
                        HideAdRemoveRecommandPopup();
                    }
                }
                else if (this.IsActivedSpecialShopPopup())
                {
                    if (!MenuManager.getInstance.IsActiveFrameBlack())
                    {
                        HideSpecialShopPopup();
                    }
                }
                else if (this.IsActivedChargePopup())
                {
                    if (!MenuManager.getInstance.IsActiveFrameBlack())
                    {
                        HideChargePopup();
                    }
                }
                else if(this.IsActivedFacebookSharePopup())
                {
                    HideFacebookSharePopup();
                }
                else if (this.IsActivedItemAddPopup())
                {
                    HideItemAddPopup();
                }
                else if (this.IsActivedLangPopup())
                {
                    HideOptionLangPopup();
                }
                else if (MenuManager.getInstance.IsActivedEventPopup())
                {
                    MenuManager.getInstance.OnClickedCloseReviewPopup();
                }
                else if (MenuManager.getInstance.IsActivedInfoPopup())
                {
                    OnClickedCloseReadyInfoButton();
                }
                else if (MenuManager.getInstance.IsActivedInfoRankPopup())
                {
                    OnClickedCloseReadyInfoRankButton();
                }
                else if(MenuManager.getInstance.IsActivedSavePopup())
                {
                    MenuManager.getInstance.OnClickedCloseSavePopup();
                }
                else if (MenuManager.getInstance.IsActivedCouponPopup())
                {
                    MenuManager.getInstance.OnClickedHideCouponPopupButton();
                }
                else if (UIManager.getInstance.IsActivedTipPopup())
                {
                    GameMaster.getInstance.OnClickedCloseTip();
                }
                else if (UIManager.getInstance.IsActivedClearPopup())
                {
                    MenuManager.getInstance.OnClickStageEndButton();
                }
                else if (UIManager.getInstance.IsActivedContinuePopup())
                {
                    GameMaster.getInstance.OnClickedGiveUpButton();
                }
                else if (UIManager.getInstance.IsActivedRankClearPopup())
                {
                    MenuManager.getInstance.OnClickStageEndButton();
                }
                else if (UIManager.getInstance.IsActivedRankContinuePopup())
                {
                    GameMaster.getInstance.OnClickedGiveUpButton();
                }
                else if (UIManager.getInstance.IsActivedGameOverPopup())
                {
                    MenuManager.getInstance.OnClickStageEndButton();
                }
                else if (UIManager.getInstance.IsActivedTutorialFrame() && GameMaster.getInstance.IsTutorialMission && GameMaster.getInstance.IsActiveTutoFrameButton())
                {
                    GameMaster.getInstance.OnClickedTutoFrameButton();
                }
                else
                {
                    GameMaster.getInstance.OnClickedPauseButton();
                }
            }
            else
            {
                // In the menus the star reward popup closes only when its OK or close button is
                // visible, so the key does nothing during its animations. On the title screen the
                // exit popup is handled only while the title button is active, and the heart UI is
                // hidden or shown with it.
                if (MenuManager.getInstance.IsActivedCouponResultPopup())
                {
                    MenuManager.getInstance.OnClickedHideCouponResultPopupButton();
                }
                else if (this.IsActivedErrorPopup())
                {
                    HideErrorPopup();
                }
                else if (this.IsActivedRewardStepPopup())
                {
                    HideRewardStepPopup();
                }
                else if (this.IsActivedGoldRewardPopup())
                {
                    HideGoldRewardPopup();
                }
                else if (this.IsActivedAdRewardPopup())
                {
                    HideAdRewardListPopup();
                }
                else if (this.IsActivedStarRewardPopup())
                {
                    if (IsActivedStarRewardButton())
                        HideStarRewardPopup();
                }
                else if (this.IsActivedPackageRecommandPopup())
                {
                    if (!MenuManager.getInstance.IsActiveFrameBlack())
                    {
                        HidePackageRecommandPopup();
                    }
                }
                else if (this.IsActivedAdRemoveRecommandPopup())
                {
                    if (!MenuManager.getInstance.IsActiveFrameBlack())
                    {
                        HideAdRemoveRecommandPopup();
                    }
                }
                else if (this.IsActivedSpecialShopPopup())
                {
                    if (!MenuManager.getInstance.IsActiveFrameBlack())
                    {
                        HideSpecialShopPopup();
                    }
                }
                else if (this.IsActivedChargePopup())
                {
                    if (!MenuManager.getInstance.IsActiveFrameBlack())
                    {
                        HideChargePopup();
                    }
                }
                else if (this.IsActivedFacebookSharePopup())
                {
                    HideFacebookSharePopup();
                }
                else if (this.IsActivedItemAddPopup())
                {
                    HideItemAddPopup();
                }
                else if (this.IsActivedLangPopup())
                {
                    HideOptionLangPopup();
                }
                else if (MenuManager.getInstance.IsActivedRewardPopup())
                {
                    MenuManager.getInstance.OnClickedCloseRewardButton();
                }
                else if (MenuManager.getInstance.IsActivedTutoInfoPopup())
                {
                    MenuManager.getInstance.HideTutoInfoPopup();
                }
                else if (MenuManager.getInstance.IsActivedInfoRankPopup())
                {
                    MenuManager.getInstance.OnClickedHideInfoRankButton();
                }
                else if (MenuManager.getInstance.IsActivedSavePopup())
                {
                    MenuManager.getInstance.OnClickedCloseSavePopup();
                }
                else if (MenuManager.getInstance.IsActivedCouponPopup())
                {
                    MenuManager.getInstance.OnClickedHideCouponPopupButton();
                }
                else if (MenuManager.getInstance.IsActivedExitPopup())
                {
                    if (MenuManager.getInstance.IsActiveTitleUI())
                    {
                        if (MenuManager.getInstance.IsActiveTitleButton())
                        {
                            MenuManager.getInstance.OnClickedCloseQuitPopupButton();
                            HideHeartUI();
                        }
                    }
                    else
                    {
                        MenuManager.getInstance.OnClickedCloseQuitPopupButton();
                    }
                }
                else if (MenuManager.getInstance.IsActivedRankSelectPopup())
                {
                    MenuManager.getInstance.OnClickedHideRankGameSelectButton();
                }
                else if (MenuManager.getInstance.IsActivedPopup())
                {
                    MenuManager.getInstance.OnClickClosePopupButton();
                }
                else if (MenuManager.getInstance.IsActiveTitleUI())
                {
                    if (MenuManager.getInstance.IsActiveTitleButton())
                    {
                        ShowHeartUI();
                        MenuManager.getInstance.ShowExitGamePopup();
                    }
                }
                else
                {
                    MenuManager.getInstance.ShowExitGamePopup();
                }
            }
        }
    }
    IEnumerator PlayClickDelayCheck()
    {
        isClickDelay = true;
        yield return new WaitForSecondsRealtime(0.5f);
        isClickDelay = false;
    }

    #region GameSetup
    void GetBackGroundTimeHeart()
    {
        
    }

    /// <summary>
    /// Saves the index and casts it to LanguageType without a range check. The LangType setter, by
    /// contrast, changes the value without saving it.
    /// </summary>
    public void SetLanguage(int index)
    {
        PlayerPrefs.SetInt("Language", index);
        PlayerPrefs.Save();

        this.langType = (DataMaster.LanguageType)index;
    }

    /// <summary>
    /// SetEnglish and SetKorean do the same as SetLanguage with a fixed index.
    /// </summary>
    public void SetEnglish()
    {
        int index = Convert.ToInt32(DataMaster.LanguageType.English);
        PlayerPrefs.SetInt("Language", index);
        PlayerPrefs.Save();

        this.langType = (DataMaster.LanguageType)index;
    }

    public void SetKorean()
    {
        int index = Convert.ToInt32(DataMaster.LanguageType.Korean);
        PlayerPrefs.SetInt("Language", index);
        PlayerPrefs.Save();

        this.langType = (DataMaster.LanguageType)index;
    }
    #endregion

    /// <summary>
    /// Stops every coroutine this component started, including the ad timer, the wait-frame delays
    /// and the star reward animations.
    /// </summary>
    public void DestroyManager()
    {
        StopAllCoroutines();
    }

    #region InfiniteUI

    private void SetGoldUI(int count)
    {
        textGoldCount.text = count.ToString();
    }

    /// <summary>
    /// Sets gold to an absolute value through the same cap and save as AddGold and UseGold.
    /// </summary>
    public void ChangeGold(int count)
    {
        ChangeGoldCount(count);
    }

    /// <summary>
    /// The single point where gold changes: caps it at 2,000,000,000, updates the label and saves.
    /// There is no lower bound here, because UseGold does its own check. Example: at 1,999,999,500
    /// gold, AddGold(1000) stores 2,000,000,000.
    /// </summary>
    private void ChangeGoldCount(int count)
    {
        if (count > 2000000000)
        {
            count = 2000000000;
        }

        gold = count;
        SetGoldUI(gold);
        
        PlayerPrefs.SetInt("Gold", gold);
        PlayerPrefs.Save();
    }

    

    /// <summary>
    /// Spends one item of the given type if at least one is held; at zero it returns before saving.
    /// End has no item to spend.
    /// </summary>
    public void UseItem(DataMaster.ItemType type)
    {
        switch (type)
        {
            case DataMaster.ItemType.Hammer:
                if (item1Count < 1)
                    return;

                item1Count--;
                PlayerPrefs.SetInt("Item1", item1Count);
                break;
            case DataMaster.ItemType.Rainbow:
                if (item2Count < 1)
                    return;

                item2Count--;
                PlayerPrefs.SetInt("Item2", item2Count);
                break;
            case DataMaster.ItemType.Pallette:
                if (item3Count < 1)
                    return;

                item3Count--;
                PlayerPrefs.SetInt("Item3", item3Count);
                break;
            case DataMaster.ItemType.Bomb:
                if (item4Count < 1)
                    return;

                item4Count--;
                PlayerPrefs.SetInt("Item4", item4Count);
                break;
            case DataMaster.ItemType.BombM:
                if (item5Count < 1)
                    return;

                item5Count--;
                PlayerPrefs.SetInt("Item5", item5Count);
                break;
            case DataMaster.ItemType.End:
                break;
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Recharges the item chosen by the last ShowItemAddPopup.
    /// </summary>
    public void OnClickedReChargeButton()
    {
        ReChargeItem(selectedItem);
    }

    /// <summary>
    /// Closes the item popup, plays a sound and refreshes the in-game count of selectedItem, which
    /// now holds the count set by MaxItemCount.
    /// </summary>
    public void OnSuccessRechargedItem()
    {
        // 아이템 리차지 성공했을 때 팝업닫기
        HideItemAddPopup();
        AudioManager.getInstance.PlayRankPopupOpenSE();

        switch (selectedItem)
        {
            case DataMaster.ItemType.Hammer:
                UIManager.getInstance.SetItemCountText(selectedItem, item1Count);
                break;
            case DataMaster.ItemType.Rainbow:
                UIManager.getInstance.SetItemCountText(selectedItem, item2Count);
                break;
            case DataMaster.ItemType.Pallette:
                UIManager.getInstance.SetItemCountText(selectedItem, item3Count);
                break;
            case DataMaster.ItemType.Bomb:
                UIManager.getInstance.SetItemCountText(selectedItem, item4Count);
                break;
            case DataMaster.ItemType.BombM:
                UIManager.getInstance.SetItemCountText(selectedItem, item5Count);
                break;
            case DataMaster.ItemType.End:
                UIManager.getInstance.SetItemCountText(selectedItem, 0);
                break;
        }
    }

    /// <summary>
    /// Buys a refill only when the item is at 0. Hammer and Rainbow cost 1000 gold, Pallette 1500,
    /// Bomb 2000 and BombM 1200. MaxItemCount runs before UseGold, which cannot refuse here because
    /// gold was just checked to cover the price. Too little gold opens the charge popup instead,
    /// and an item still in stock returns without feedback. ShowItemAddPopup shows the same costs.
    /// </summary>
    public void ReChargeItem(DataMaster.ItemType type)
    {
        switch (type)
        {
            case DataMaster.ItemType.Hammer:
                if (item1Count > 0)
                    return;

                if (gold >= 1000)
                {
                    MaxItemCount(type);
                    UseGold(1000);
                    OnSuccessRechargedItem();
                }
                else
                {
                    ShowChargePopup();
                }
                break;
            case DataMaster.ItemType.Rainbow:
                if (item2Count > 0)
                    return;

                if (gold >= 1000)
                {
                    MaxItemCount(type);
                    UseGold(1000);
                    OnSuccessRechargedItem();
                }
                else
                {
                    ShowChargePopup();
                }
                break;
            case DataMaster.ItemType.Pallette:
                if (item3Count > 0)
                    return;

                if (gold >= 1500)
                {
                    MaxItemCount(type);
                    UseGold(1500);
                    OnSuccessRechargedItem();
                }
                else
                {
                    ShowChargePopup();
                }
                break;
            case DataMaster.ItemType.Bomb:
                if (item4Count > 0)
                    return;

                if (gold >= 2000)
                {
                    MaxItemCount(type);
                    UseGold(2000);
                    OnSuccessRechargedItem();
                }
                else
                {
                    ShowChargePopup();
                }
                break;
            case DataMaster.ItemType.BombM:
                if (item5Count > 0)
                    return;

                if (gold >= 1200)
                {
                    MaxItemCount(type);
                    UseGold(1200);
                    OnSuccessRechargedItem();
                }
                else
                {
                    ShowChargePopup();
                }
                break;
            case DataMaster.ItemType.End:
                break;
        }
    }

    /// <summary>
    /// Sets the count to a fixed amount rather than adding: 5 Hammer, 4 Rainbow, 4 Pallette, 5
    /// Bomb, 5 BombM.
    /// </summary>
    public void MaxItemCount(DataMaster.ItemType type)
    {
        switch (type)
        {
            case DataMaster.ItemType.Hammer:
                item1Count = 5;
                PlayerPrefs.SetInt("Item1", item1Count);
                break;
            case DataMaster.ItemType.Rainbow:
                item2Count = 4;
                PlayerPrefs.SetInt("Item2", item2Count);
                break;
            case DataMaster.ItemType.Pallette:
                item3Count = 4;
                PlayerPrefs.SetInt("Item3", item3Count);
                break;
            case DataMaster.ItemType.Bomb:
                item4Count = 5;
                PlayerPrefs.SetInt("Item4", item4Count);
                break;
            case DataMaster.ItemType.BombM:
                item5Count = 5;
                PlayerPrefs.SetInt("Item5", item5Count);
                break;
            case DataMaster.ItemType.End:
                break;
        }
        PlayerPrefs.Save();
    }
    
    /// <summary>
    /// Adds without an upper bound; a negative count lowers the stock, also without a floor.
    /// </summary>
    public void AddItemCount(DataMaster.ItemType type, int count = 1)
    {
        switch (type)
        {
            case DataMaster.ItemType.Hammer:
                item1Count += count;
                PlayerPrefs.SetInt("Item1", item1Count);
                break;
            case DataMaster.ItemType.Rainbow:
                item2Count += count;
                PlayerPrefs.SetInt("Item2", item2Count);
                break;
            case DataMaster.ItemType.Pallette:
                item3Count += count;
                PlayerPrefs.SetInt("Item3", item3Count);
                break;
            case DataMaster.ItemType.Bomb:
                item4Count += count;
                PlayerPrefs.SetInt("Item4", item4Count);
                break;
            case DataMaster.ItemType.BombM:
                item5Count += count;
                PlayerPrefs.SetInt("Item5", item5Count);
                break;
            case DataMaster.ItemType.End:
                break;
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Overwrites the count; the default argument is 1, not 0.
    /// </summary>
    public void SetItemCount(DataMaster.ItemType type, int count = 1)
    {
        switch (type)
        {
            case DataMaster.ItemType.Hammer:
                item1Count = count;
                PlayerPrefs.SetInt("Item1", item1Count);
                break;
            case DataMaster.ItemType.Rainbow:
                item2Count = count;
                PlayerPrefs.SetInt("Item2", item2Count);
                break;
            case DataMaster.ItemType.Pallette:
                item3Count = count;
                PlayerPrefs.SetInt("Item3", item3Count);
                break;
            case DataMaster.ItemType.Bomb:
                item4Count = count;
                PlayerPrefs.SetInt("Item4", item4Count);
                break;
            case DataMaster.ItemType.BombM:
                item5Count = count;
                PlayerPrefs.SetInt("Item5", item5Count);
                break;
            case DataMaster.ItemType.End:
                break;
        }
        PlayerPrefs.Save();
    }

    public void AddGold(int count = 1)
    {
        ChangeGoldCount(gold + count);
    }

    /// <summary>
    /// Refuses silently when gold is 0 or less or when the cost would make it negative. With 800
    /// gold, UseGold(1000) leaves 800, and callers get no signal.
    /// </summary>
    public void UseGold(int count = 1)
    {
        if (gold <= 0)
            return;

        if (gold - count < 0)
            return;

        ChangeGoldCount(gold - count);   
    }

    /// <summary>
    /// Sets and saves the star count, resets the in-game display copy to it, and redraws both
    /// labels as count /threshold for the current box. When the count reaches the threshold, the
    /// icon mark shows and its scale tween plays from the start; below it the tween is disabled.
    /// Example: the second box (starRewardCountNum 1) with 31 stars shows 31 /30 with the mark on.
    /// The thresholds 5, 30, 50 and 100 also appear in UseStarReward, ShowStarRewardPopup and the
    /// two text methods.
    /// </summary>
    public void SetStarReward(int count = 1)
    {
        this.starRewardCount = starRewardTextGameValue = count;
        PlayerPrefs.SetInt("StarReward", this.starRewardCount);
        PlayerPrefs.Save();

        bool isRewardView = false;
        switch(this.starRewardCountNum)
        {
            case 0:
                textstarRewardGame.text = textstarRewardMain.text = string.Format("{0} /{1}", this.starRewardCount, 5);
                isRewardView = this.starRewardCount >= 5;
                break;
            case 1:
                textstarRewardGame.text = textstarRewardMain.text = string.Format("{0} /{1}", this.starRewardCount, 30);
                isRewardView = this.starRewardCount >= 30;
                break;
            case 2:
                textstarRewardGame.text = textstarRewardMain.text = string.Format("{0} /{1}", this.starRewardCount, 50);
                isRewardView = this.starRewardCount >= 50;
                break;
            default:
                textstarRewardGame.text = textstarRewardMain.text = string.Format("{0} /{1}", this.starRewardCount, 100);
                isRewardView = this.starRewardCount >= 100;
                break;
        }
        this.objStarRewardIconMark.SetActive(isRewardView);
        this.tweenScaleStarRewardIconEffect.enabled = isRewardView;
        this.tweenScaleStarRewardIconEffect.ResetToBeginning();
        if(isRewardView)
        {
            this.tweenScaleStarRewardIconEffect.PlayForward();
        }
    }

    public void AddStarReward(int count = 1)
    {
        SetStarReward(this.starRewardCount + count);
    }

    /// <summary>
    /// Opens a box when enough stars are held. It advances and saves starRewardCountNum before
    /// calling SetStarReward, so the remainder is shown against the next threshold and excess stars
    /// are kept. It then grants two different rewards, auto-saves for logged-in players and plays
    /// the opening animation. Example: 7 stars on the first box leave 2 stars, shown as 2 /30.
    /// </summary>
    public void UseStarReward()
    {
        int needCount = 0;
        switch (starRewardCountNum)
        {
            case 0:
                needCount = 5;
                break;
            case 1:
                needCount = 30;
                break;
            case 2:
                needCount = 50;
                break;
            default:
                needCount = 100;
                break;
        }

        if (this.starRewardCount < needCount)
            return;

        starRewardCountNum++;
        PlayerPrefs.SetInt("StarRewardNum", this.starRewardCountNum);
        PlayerPrefs.Save();

        SetStarReward(this.starRewardCount - needCount);

        int[] rewardIndex = new int[2];
        // The first reward rolls 0 to 3699: below 200 (200 in 3700) gives index 0, 200 to 699
        // index 1, 700 to 1699 index 2, and the rest index 3. This roll never yields index 4.
        int roll = UnityEngine.Random.Range(0, 3700);
        if (roll < 200)
        {
            rewardIndex[0] = 0;
        }
        else if (roll >= 200 && roll < 700)
        {
            rewardIndex[0] = 1;
        }
        else if (roll >= 700 && roll < 1700)
        {
            rewardIndex[0] = 2;
        }
        else
        {
            rewardIndex[0] = 3;
        }

        // The second reward rolls 0 to 6699 with the same bands, plus 1700 to 3699 for index 3 and
        // 3700 upward (3000 in 6700) for index 4.
        roll = UnityEngine.Random.Range(0, 6700);
        if (roll < 200)
        {
            rewardIndex[1] = 0;
        }
        else if (roll >= 200 && roll < 700)
        {
            rewardIndex[1] = 1;
        }
        else if (roll >= 700 && roll < 1700)
        {
            rewardIndex[1] = 2;
        }
        else if (roll >= 1700 && roll < 3700)
        {
            rewardIndex[1] = 3;
        }
        else
        {
            rewardIndex[1] = 4;
        }

        // A duplicate moves the second reward one index up, so the two always differ; a double 3
        // becomes index 4.
        if (rewardIndex[0] == rewardIndex[1])
        {
            rewardIndex[1]++;
        }

        for (int iCount = 0; iCount < rewardIndex.Length; iCount++)
        {
            // Indices 0 to 3 give one BombM, Pallette, Rainbow or Hammer, and index 4 gives 100
            // gold. PlayOpenStarRewardPopup picks the card sprite with the same index.
            switch (rewardIndex[iCount])
            {
                case 0:
                    AddItemCount(DataMaster.ItemType.BombM, 1);
                    break;
                case 1:
                    AddItemCount(DataMaster.ItemType.Pallette, 1);
                    break;
                case 2:
                    AddItemCount(DataMaster.ItemType.Rainbow, 1);
                    break;
                case 3:
                    AddItemCount(DataMaster.ItemType.Hammer, 1);
                    break;
                case 4:
                default:
                    AddGold(100);
                    break;
            }
        }

        // Save 쓴다고 임의로 호출
        if (!this.IsGuestID)
        {
            this.CallSaveUserData(GameProgress.getInstance.ToStrings(), true);
        }

        StartCoroutine(PlayOpenStarRewardPopup(rewardIndex[0], rewardIndex[1]));
    }

    /// <summary>
    /// Opens the popup with the closed box only when the stars reach the current threshold;
    /// otherwise MenuManager shows the fail popup. The stars are spent later, by
    /// OnClickedOpenStarReward.
    /// </summary>
    public void ShowStarRewardPopup()
    {
        int needCount = 0;
        switch (starRewardCountNum)
        {
            case 0:
                needCount = 5;
                break;
            case 1:
                needCount = 30;
                break;
            case 2:
                needCount = 50;
                break;
            default:
                needCount = 100;
                break;
        }

        if (this.starRewardCount < needCount)
        {
            MenuManager.getInstance.ShowStarRewardFailPopup();
            return;
        }

        StartCoroutine(PlayShowStarRewardPopup());
    }

    public void HideStarRewardPopup()
    {
        objStarRewardPopup.SetActive(false);
    }

    /// <summary>
    /// Resets the box to its closed sprite, rewinds the card tweens and hides the cards. After 0.6
    /// seconds it plays a sound, and 0.2 seconds later it shows the OK button, which leads to
    /// UseStarReward.
    /// </summary>
    IEnumerator PlayShowStarRewardPopup()
    {
        objStarRewardPopup.SetActive(true);
        objStarRewardOKButton.SetActive(false);
        objStarRewardCloseButton.SetActive(false);

        imageStarRewardBox.sprite = ResourceManager.getInstance.starRewardBoxCloseSprite;
        tweenScaleStarRewardBoxEffect.ResetToBeginning();
        tweenScaleStarRewardBoxEffect.enabled = false;
        for (int iCount = 0; iCount < imageStarRewardCards.Length; iCount++)
        {
            tweenScaleStarRewardCards[iCount].ResetToBeginning();
            tweenPositionStarRewardCards[iCount].ResetToBeginning();
            imageStarRewardCards[iCount].gameObject.SetActive(false);
        }

        yield return new WaitForSecondsRealtime(0.6f);
        AudioManager.getInstance.PlayGiftBoxInSE();

        yield return new WaitForSecondsRealtime(0.2f);
        objStarRewardOKButton.SetActive(true);

    }

    /// <summary>
    /// The opening animation: after 0.7 seconds the box opens, then each card gets the sprite for
    /// its reward and plays its tweens, 0.2 seconds apart. Card 0 shows the first reward and every
    /// later card the second. The close button appears 0.8 seconds after the last card.
    /// </summary>
    IEnumerator PlayOpenStarRewardPopup(int firstRewardIndex = 3, int secondRewardIndex = 4)
    {
        yield return new WaitForSecondsRealtime(0.7f);
        AudioManager.getInstance.PlayGiftBoxOpenSE();
        imageStarRewardBox.sprite = ResourceManager.getInstance.starRewardBoxOpenSprite;
        tweenScaleStarRewardBoxEffect.ResetToBeginning();
        tweenScaleStarRewardBoxEffect.PlayForward();

        for (int iCount = 0; iCount < imageStarRewardCards.Length; iCount++)
        {
            int rewardIndex = iCount == 0 ? firstRewardIndex : secondRewardIndex;
            switch(rewardIndex)
            {
                case 0:
                    imageStarRewardCards[iCount].sprite = ResourceManager.getInstance.starRewardCardSprites[0];
                    break;
                case 1:
                    imageStarRewardCards[iCount].sprite = ResourceManager.getInstance.starRewardCardSprites[1];
                    break;
                case 2:
                    imageStarRewardCards[iCount].sprite = ResourceManager.getInstance.starRewardCardSprites[2];
                    break;
                case 3:
                    imageStarRewardCards[iCount].sprite = ResourceManager.getInstance.starRewardCardSprites[3];
                    break;
                default:
                    imageStarRewardCards[iCount].sprite = ResourceManager.getInstance.starRewardCardSprites[4];
                    break;
            }
            imageStarRewardCards[iCount].gameObject.SetActive(true);
            tweenScaleStarRewardCards[iCount].ResetToBeginning();
            tweenScaleStarRewardCards[iCount].PlayForward();
            tweenPositionStarRewardCards[iCount].ResetToBeginning();
            tweenPositionStarRewardCards[iCount].PlayForward();

            yield return new WaitForSecondsRealtime(0.2f);
        }
        yield return new WaitForSecondsRealtime(0.8f);
        objStarRewardCloseButton.SetActive(true);
    }

    public void OnClickedGetStarReward()
    {
        this.ShowStarRewardPopup();
    }
    /// <summary>
    /// Both buttons are hidden before rewards are granted. IsActivedStarRewardButton is then false,
    /// so Update ignores the back key until the close button appears at the end of the animation.
    /// </summary>
    public void OnClickedOpenStarReward()
    {
        objStarRewardOKButton.SetActive(false);
        objStarRewardCloseButton.SetActive(false);
        UseStarReward();
    }
    public void OnClickedCloseStarReward()
    {
        this.HideStarRewardPopup();
    }

    /// <summary>
    /// Moves only the in-game label by value from the display copy. The saved starRewardCount stays
    /// unchanged until SetStarReward or ResetStarRewardTextGame runs.
    /// </summary>
    public void ChangeStarRewardTextGame(int value = 0)
    {
        this.starRewardTextGameValue += value;
        switch (this.starRewardCountNum)
        {
            case 0:
                textstarRewardGame.text = string.Format("{0} /{1}", this.starRewardTextGameValue, 5);
                break;
            case 1:
                textstarRewardGame.text = string.Format("{0} /{1}", this.starRewardTextGameValue, 30);
                break;
            case 2:
                textstarRewardGame.text = string.Format("{0} /{1}", this.starRewardTextGameValue, 50);
                break;
            default:
                textstarRewardGame.text = string.Format("{0} /{1}", this.starRewardTextGameValue, 100);
                break;
        }
    }

    /// <summary>
    /// Drops any in-game adjustment and shows the saved count again.
    /// </summary>
    public void ResetStarRewardTextGame()
    {
        this.starRewardTextGameValue = this.starRewardCount;
        switch (this.starRewardCountNum)
        {
            case 0:
                textstarRewardGame.text = string.Format("{0} /{1}", this.starRewardTextGameValue, 5);
                break;
            case 1:
                textstarRewardGame.text = string.Format("{0} /{1}", this.starRewardTextGameValue, 30);
                break;
            case 2:
                textstarRewardGame.text = string.Format("{0} /{1}", this.starRewardTextGameValue, 50);
                break;
            default:
                textstarRewardGame.text = string.Format("{0} /{1}", this.starRewardTextGameValue, 100);
                break;
        }
    }

    public void OnClickedShowAdRewardListButton()
    {
        this.ShowAdRewardListPopup();
    }

    /// <summary>
    /// Highlights the slot for the next ad reward. Because the cycle has nine steps, a count of 10
    /// points to slot 1, the same as a count of 1.
    /// </summary>
    public void ShowAdRewardListPopup()
    {
        objAdRewardListPopup.SetActive(true);
        for(int iCount = 0; iCount < objAdRewardSlots.Length; iCount++)
        {
            objAdRewardSlots[iCount].SetActive(iCount == adRewardCount % 9);
        }
    }
    public void HideAdRewardListPopup()
    {
        objAdRewardListPopup.SetActive(false);
    }

    /// <summary>
    /// Grants an ad reward. A gold request gives 300 gold during a game and 200 otherwise.
    /// Otherwise the reward comes from adRewardCount % 9: steps 0 and 1 give 50 gold, 2 a Hammer, 3
    /// and 4 100 gold, 5 a Rainbow, 6 200 gold, 7 a Pallette and 8 350 gold. The count is not
    /// changed here but in AddAdRewardCount, so the step paid depends on whether that has already
    /// run. ShowGoldRewardPopup displays the same table.
    /// </summary>
    public void GetAdReward(bool isGoldReqeust = false)
    {
        HideAdRewardListPopup();
        if (isGoldReqeust)
        {
            // 보석 요청했을 때 -> 골드만
            AddGold(this.IsGaming ? 300 : 200);
        }
        else
        {
            switch (adRewardCount % 9)
            {
                case 0:
                case 1:
                    AddGold(50);
                    break;
                case 2:
                    AddItemCount(DataMaster.ItemType.Hammer, 1);
                    break;
                case 3:
                case 4:
                    AddGold(100);
                    break;
                case 5:
                    AddItemCount(DataMaster.ItemType.Rainbow, 1);
                    break;
                case 6:
                    AddGold(200);
                    break;
                case 7:
                    AddItemCount(DataMaster.ItemType.Pallette, 1);
                    break;
                case 8:
                    AddGold(350);
                    break;
            }
        }
    }

    #endregion

    /// <summary>
    /// Moves the heart UI into view at local y 500 unless MenuManager is in debug mode. HideHeartUI
    /// moves it off to y 2500 in any mode.
    /// </summary>
    public void ShowHeartUI()
    {
        if (MenuManager.getInstance.debugMode)
            return;

        objHeartUI.transform.localPosition = new Vector3(-170, 500, 0);
    }

    public void HideHeartUI()
    {
        objHeartUI.transform.localPosition = new Vector3(-170, 2500, 0);
    }


    /// <summary>
    /// Opens the store. During a game it stops game time and covers the board with the black frame.
    /// It rechecks the ad-removal flag, shows the heart UI and scrolls the store list to the top,
    /// which is a vertical normalized position of 1.
    /// </summary>
    public void ShowChargePopup()
    {
        objChargePopup.SetActive(true);
        objChargeButtonBack.SetActive(true);
        if (isGaming)
        {
            GameMaster.getInstance.SetGameTimePass(false);
            UIManager.getInstance.SetActiveAllBlackFrame(true);
        }
        CheckHaveRemoveAds(false);
        ShowHeartUI();

        scrollViewStore.verticalNormalizedPosition = 1;
    }

    /// <summary>
    /// Closes the store. During a game, the black frame and heart UI are removed only if no clear,
    /// continue, game-over, rank, info or item popup still needs them. Game time resumes only if
    /// the item popup is closed.
    /// </summary>
    public void HideChargePopup()
    {
        objChargePopup.SetActive(false);
        objChargeButtonBack.SetActive(false);
        if (isGaming)
        {
            if (!UIManager.getInstance.IsActivedClearPopup() && !UIManager.getInstance.IsActivedContinuePopup() &&
                !UIManager.getInstance.IsActivedGameOverPopup() && !UIManager.getInstance.IsActivedRankClearPopup() 
                && !UIManager.getInstance.IsActivedRankContinuePopup() && !MenuManager.getInstance.IsActivedInfoPopup()
                && !this.IsActivedItemAddPopup())
            {
                UIManager.getInstance.SetActiveAllBlackFrame(false);
                HideHeartUI();
            }
            if (!objItemAddPopup.activeSelf)
            {
                GameMaster.getInstance.SetGameTimePass(true);
            }
        }
    }

    private void ShowOwnedProductPopup()
    {
    }

    private void ShowRestorePopup()
    {
    }

    public void ShowErrorPopup()
    {
        objErrorPopup.SetActive(true);
    }

    /// <summary>
    /// Shows the ad reward result. A positive value is shown as that amount of gold. Otherwise the
    /// icon and text follow the same adRewardCount % 9 table as GetAdReward, with item steps using
    /// RewardSprites 1 to 3 and a text sprite instead of a number.
    /// </summary>
    public void ShowGoldRewardPopup(int value = 0)
    {
        objGoldRewardPopup.SetActive(true);

        if (value > 0)
        {
            imageRewardGoldIcon.sprite = ResourceManager.getInstance.RewardSprites[0];
            imageRewardGoldText.gameObject.SetActive(false);
            textRewardGoldText.gameObject.SetActive(true);
            textRewardGoldText.text = value.ToString();
        }
        else
        {
            switch (adRewardCount % 9)
            {
                case 0:
                case 1:
                    imageRewardGoldIcon.sprite = ResourceManager.getInstance.RewardSprites[0];
                    imageRewardGoldText.gameObject.SetActive(false);
                    textRewardGoldText.gameObject.SetActive(true);
                    textRewardGoldText.text = "50";
                    break;
                case 2:
                    imageRewardGoldIcon.sprite = ResourceManager.getInstance.RewardSprites[1];
                    imageRewardGoldText.gameObject.SetActive(true);
                    imageRewardGoldText.sprite = ResourceManager.getInstance.RewardTextSprites[0];
                    textRewardGoldText.gameObject.SetActive(false);
                    break;
                case 3:
                case 4:
                    imageRewardGoldIcon.sprite = ResourceManager.getInstance.RewardSprites[0];
                    imageRewardGoldText.gameObject.SetActive(false);
                    textRewardGoldText.gameObject.SetActive(true);
                    textRewardGoldText.text = "100";
                    break;
                case 5:
                    imageRewardGoldIcon.sprite = ResourceManager.getInstance.RewardSprites[2];
                    imageRewardGoldText.gameObject.SetActive(true);
                    imageRewardGoldText.sprite = ResourceManager.getInstance.RewardTextSprites[1];
                    textRewardGoldText.gameObject.SetActive(false);
                    break;
                case 6:
                    imageRewardGoldIcon.sprite = ResourceManager.getInstance.RewardSprites[0];
                    imageRewardGoldText.gameObject.SetActive(false);
                    textRewardGoldText.gameObject.SetActive(true);
                    textRewardGoldText.text = "200";
                    break;
                case 7:
                    imageRewardGoldIcon.sprite = ResourceManager.getInstance.RewardSprites[3];
                    imageRewardGoldText.gameObject.SetActive(true);
                    imageRewardGoldText.sprite = ResourceManager.getInstance.RewardTextSprites[2];
                    textRewardGoldText.gameObject.SetActive(false);
                    break;
                case 8:
                    imageRewardGoldIcon.sprite = ResourceManager.getInstance.RewardSprites[0];
                    imageRewardGoldText.gameObject.SetActive(false);
                    textRewardGoldText.gameObject.SetActive(true);
                    textRewardGoldText.text = "350";
                    break;
            }
        }

        imageRewardGoldIcon.SetNativeSize();
        imageRewardGoldText.SetNativeSize();
    }

    /// <summary>
    /// Starts a new ad day when the day of the last counted ad, stored as a yyyyMMdd integer, is
    /// smaller than today's. Zero-padded year, month and day give integers that grow with the date,
    /// so a plain comparison works, and a missing key reads as the fallback and counts as a past
    /// day. The reset zeroes the count and sets a one-second cooldown. Only AddAdRewardCount writes
    /// AdRewardDay, so until an ad is counted today every call repeats the reset.
    /// </summary>
    public void ResetAdRewardCount()
    {
        if(PlayerPrefs.GetInt("AdRewardDay", 19700101) < Convert.ToInt32(System.String.Format("{0:D4}{1:D2}{2:D2}", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day)))    
        {
            this.adRewardCount = 0;
            PlayerPrefs.SetInt("AdRewardCount", this.adRewardCount);
            PlayerPrefs.Save();
            SetAdTimer(1);
        }
    }

    /// <summary>
    /// Counts one watched ad, stamps today, and sets the cooldown for the new count from the
    /// schedule in SetAdTimer. Reaching 9 gives 601 seconds, shown as 10:01, and reaching 18 ends
    /// ads for the day.
    /// </summary>
    public void AddAdRewardCount()
    {
        this.adRewardCount++;
        PlayerPrefs.SetInt("AdRewardCount", this.adRewardCount);
        PlayerPrefs.SetInt("AdRewardDay", Convert.ToInt32(System.String.Format("{0:D4}{1:D2}{2:D2}", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day)));
        PlayerPrefs.Save();
        SetAdTimer(0);
    }

    public void HideGoldRewardPopup()
    {
        objGoldRewardPopup.SetActive(false);
    }

    /// <summary>
    /// The three reward buttons share one gate. Nothing happens while a cooldown runs. Past 17 ads
    /// the buttons only try a new-day reset, which also sets a one-second cooldown, so another
    /// press is needed after it. Otherwise they close the step popup and load a rewarded ad tagged
    /// with the request type that AdManager acts on.
    /// </summary>
    public void OnClickedRewardToGoldButton()
    {
        if (leftAdTime > 0)
            return;
        if (adRewardCount > 17)
        {
            ResetAdRewardCount();
            return;
        }
        HideRewardStepPopup();
        AdManager.getInstance.SetAdRequestType(DataMaster.AdRequestType.ReceiveGold);
        AdManager.getInstance.LoadRewardAD();
    }
    /// <summary>
    /// Same as OnClickedRewardToGoldButton, including the ReceiveGold request type.
    /// </summary>
    public void OnClickedRewardToBonusGoldButton()
    {
        if (leftAdTime > 0)
            return;
        if (adRewardCount > 17)
        {
            ResetAdRewardCount();
            return;
        }
        HideRewardStepPopup();
        AdManager.getInstance.SetAdRequestType(DataMaster.AdRequestType.ReceiveGold);
        AdManager.getInstance.LoadRewardAD();
    }
    public void OnClickedRewardToContinueButton()
    {
        if (leftAdTime > 0)
            return;
        if (adRewardCount > 17)
        {
            ResetAdRewardCount();
            return;
        }
        HideRewardStepPopup();
        AdManager.getInstance.SetAdRequestType(DataMaster.AdRequestType.ContinueGame);
        AdManager.getInstance.LoadRewardAD();
    }

    public void ShowRewardStepPopup()
    {
        objRewardStepPopup.SetActive(true);
    }

    public void HideRewardStepPopup()
    {
        objRewardStepPopup.SetActive(false);
    }

    public void HideErrorPopup()
    {
        objErrorPopup.SetActive(false);
    }

    /// <summary>
    /// Recommends the first event package not yet bought, scanning in order; when all four are
    /// owned nothing opens. The numbers written are the item counts BuyItem grants for that
    /// package, so the two must change together. Example: package 2 gives 15 each of Hammer,
    /// Rainbow and Pallette and 30 each of Bomb and BombM.
    /// </summary>
    public void ShowPackageRecommandPopup()
    {
        int nextPackage = 0;
        for (int iCount = 0; iCount < this.isPurchasedPackages.Length; iCount++)
        {
            if(!this.isPurchasedPackages[iCount])
            {
                nextPackage = iCount + 1;
                break;
            }
        }

        if (nextPackage == 0)
            return;

        objPackageRecommandPopup.SetActive(true);
        
        switch(nextPackage)
        {
            case 1:
                textRecommandPackages[0].text = string.Empty;
                textRecommandPackages[1].text = "5";
                textRecommandPackages[2].text = "5";
                textRecommandPackages[3].text = "5";
                textRecommandPackages[4].text = "10";
                textRecommandPackages[5].text = "10";
                buttonRecommandPackage1.SetActive(true);
                buttonRecommandPackage2.SetActive(false);
                buttonRecommandPackage3.SetActive(false);
                buttonRecommandPackage4.SetActive(false);
                break;
            case 2:
                textRecommandPackages[0].text = string.Empty;
                textRecommandPackages[1].text = "15";
                textRecommandPackages[2].text = "15";
                textRecommandPackages[3].text = "15";
                textRecommandPackages[4].text = "30";
                textRecommandPackages[5].text = "30";
                buttonRecommandPackage1.SetActive(false);
                buttonRecommandPackage2.SetActive(true);
                buttonRecommandPackage3.SetActive(false);
                buttonRecommandPackage4.SetActive(false);
                break;
            case 3:
                textRecommandPackages[0].text = string.Empty;
                textRecommandPackages[1].text = "60";
                textRecommandPackages[2].text = "60";
                textRecommandPackages[3].text = "60";
                textRecommandPackages[4].text = "80";
                textRecommandPackages[5].text = "80";
                buttonRecommandPackage1.SetActive(false);
                buttonRecommandPackage2.SetActive(false);
                buttonRecommandPackage3.SetActive(true);
                buttonRecommandPackage4.SetActive(false);
                break;
            case 4:
                textRecommandPackages[0].text = string.Empty;
                textRecommandPackages[1].text = "150";
                textRecommandPackages[2].text = "150";
                textRecommandPackages[3].text = "150";
                textRecommandPackages[4].text = "300";
                textRecommandPackages[5].text = "300";
                buttonRecommandPackage1.SetActive(false);
                buttonRecommandPackage2.SetActive(false);
                buttonRecommandPackage3.SetActive(false);
                buttonRecommandPackage4.SetActive(true);
                break;
        }
    }

    public void HidePackageRecommandPopup()
    {
        objPackageRecommandPopup.SetActive(false);
    }

    public void ShowAdRemoveRecommandPopup()
    {
        objAdRemoveRecommandPopup.SetActive(true);
    }

    public void HideAdRemoveRecommandPopup()
    {
        objAdRemoveRecommandPopup.SetActive(false);
    }

    public void ShowFacebookSharePopup()
    {
        objFacebookSharePopup.SetActive(true);
    }

    public void HideFacebookSharePopup()
    {
        objFacebookSharePopup.SetActive(false);
    }

    /// <summary>
    /// The ownership overlays are refreshed from PlayerPrefs before the shop appears.
    /// </summary>
    public void ShowSpecialShopPopup()
    {
        CheckHavePackages();
        objSpecialShopPopup.SetActive(true);
    }
    public void HideSpecialShopPopup()
    {
        objSpecialShopPopup.SetActive(false);
    }

    /// <summary>
    /// Opens the refill popup for one item type. During a game it covers the board, stops time and
    /// play, and shows the heart UI. The type is stored in selectedItem for the recharge button.
    /// Its integer value selects the visible name and text labels and the icon, which is set only
    /// when that index exists in itemIcons. The costs written match ReChargeItem; End shows 3000,
    /// but ReChargeItem does nothing for it.
    /// </summary>
    public void ShowItemAddPopup(DataMaster.ItemType type)
    {
        if (isGaming)
        {
            UIManager.getInstance.SetActiveAllBlackFrame(true);
            GameMaster.getInstance.SetGameTimePass(false);
            GameMaster.getInstance.SetGamePlayable(false);

            ShowHeartUI();
        }
        objItemAddPopup.SetActive(true);
        tweenPositionPopupItemAdd.ResetToBeginning();
        tweenPositionPopupItemAdd.PlayForward();
        selectedItem = type;
        int itemIndex = (int)type;

        switch (type)
        {
            case DataMaster.ItemType.Hammer:
                textUseGoldCount.text = 1000.ToString();
                imageItemCost.sprite = ResourceManager.getInstance.itemCountSpriteFive;
                break;
            case DataMaster.ItemType.Rainbow:
                textUseGoldCount.text = 1000.ToString();
                imageItemCost.sprite = ResourceManager.getInstance.itemCountSpriteThree;
                break;
            case DataMaster.ItemType.Pallette:
                textUseGoldCount.text = 1500.ToString();
                imageItemCost.sprite = ResourceManager.getInstance.itemCountSpriteThree;
                break;
            case DataMaster.ItemType.Bomb:
                textUseGoldCount.text = 2000.ToString();
                imageItemCost.sprite = ResourceManager.getInstance.itemCountSpriteFive;
                break;
            case DataMaster.ItemType.BombM:
                textUseGoldCount.text = 1200.ToString();
                imageItemCost.sprite = ResourceManager.getInstance.itemCountSpriteFive;
                break;
            case DataMaster.ItemType.End:
                textUseGoldCount.text = 3000.ToString();
                imageItemCost.sprite = ResourceManager.getInstance.itemCountSpriteFive;
                break;
        }

        for (int jCount = 0; jCount < textItemName.Length; jCount++)
        {
            textItemName[jCount].gameObject.SetActive(itemIndex == jCount);
            textItemText[jCount].gameObject.SetActive(itemIndex == jCount);
        }
        if (itemIndex < ResourceManager.getInstance.itemIcons.Length)
        {
            imageItemIcon.sprite = ResourceManager.getInstance.itemIcons[itemIndex];
        }
        imageItemName.SetNativeSize();
        imageItemIcon.SetNativeSize();
        imageItemText.SetNativeSize();
        imageItemCost.SetNativeSize();
    }

    /// <summary>
    /// Reverses the game-time changes of ShowItemAddPopup whenever a game is running.
    /// </summary>
    public void HideItemAddPopup()
    {
        if (isGaming)
        {
            UIManager.getInstance.SetActiveAllBlackFrame(false);
            GameMaster.getInstance.SetGameTimePass(true);
            GameMaster.getInstance.SetGamePlayable(true);
            
            HideHeartUI();
        }
        objItemAddPopup.SetActive(false);
    }

    #region (IsActived...)

    public bool IsActivedChargePopup()
    {
        return objChargePopup.activeSelf;
    }

    public bool IsActivedGoldRewardPopup()
    {
        return objGoldRewardPopup.activeSelf;
    }

    public bool IsActivedRewardStepPopup()
    {
        return objRewardStepPopup.activeSelf;
    }

    public bool IsActivedStarRewardPopup()
    {
        return objStarRewardPopup.activeSelf;
    }

    public bool IsActivedAdRewardPopup()
    {
        return objAdRewardListPopup.activeSelf;
    }

    public bool IsActivedErrorPopup()
    {
        return objErrorPopup.activeSelf;
    }

    public bool IsActivedItemAddPopup()
    {
        return objItemAddPopup.activeSelf;
    }

    /// <summary>
    /// True once the OK or close button of the star reward popup shows, and false while both are
    /// hidden during the animations.
    /// </summary>
    public bool IsActivedStarRewardButton()
    {
        return objStarRewardOKButton.activeSelf || objStarRewardCloseButton.activeSelf;
    }

    public bool IsActivedPackageRecommandPopup()
    {
        return objPackageRecommandPopup.activeSelf;
    }

    public bool IsActivedAdRemoveRecommandPopup()
    {
        return objAdRemoveRecommandPopup.activeSelf;
    }

    public bool IsActivedFacebookSharePopup()
    {
        return objFacebookSharePopup.activeSelf;
    }

    public bool IsActivedSpecialShopPopup()
    {
        return objSpecialShopPopup.activeSelf;
    }

    public bool IsActivedLangPopup()
    {
        return objOptionLangPopup.activeSelf;
    }

    #endregion

    #region IAP Delegates
    public void BuyItemComp()
    {
    }
    /// <summary>
    /// Clears the payload-step flag and hides the wait frame at once.
    /// </summary>
    public void BuyItemFailed()
    {
        this.isBuyDelay = false;
        MenuManager.getInstance.SetWaitFrameBlack(false);
    }
    /// <summary>
    /// Grants the goods of a verified product, persisting each change through AddGold and
    /// AddItemCount, and reports the purchase with its price in Korean won to the analytics plugin.
    /// Example: fruit_gold_03 is reported at 11000 and grants 12000 gold. Event packages also set
    /// their HasPackage flag and overlay, while an unknown id grants nothing. The result popup
    /// shows only for purchases started through CallDeveloperPayLoad. Logged-in players get an
    /// automatic save even when nothing was granted.
    /// </summary>
    public void BuyItem(Product product)
    {
        bool isSucceed = false;

        switch (product.definition.id)
        {
            case "fruit_gold_01":
                this.AddGold(1000);
                isSucceed = true;
                IgaworksUnityPluginAOS.Adbrix.purchase("oid_1", "fruit_gold_01", "1000Coin", 1100d, 1, IgaworksUnityPluginAOS.Adbrix.Currency.KR_KRW, "Coin");
                break;
            case "fruit_gold_02":
                this.AddGold(5500);
                isSucceed = true;
                IgaworksUnityPluginAOS.Adbrix.purchase("oid_2", "fruit_gold_02", "5500Coin", 5500d, 1, IgaworksUnityPluginAOS.Adbrix.Currency.KR_KRW, "Coin");
                break;
            case "fruit_gold_03":
                this.AddGold(12000);
                isSucceed = true;
                IgaworksUnityPluginAOS.Adbrix.purchase("oid_3", "fruit_gold_03", "12000Coin", 11000d, 1, IgaworksUnityPluginAOS.Adbrix.Currency.KR_KRW, "Coin");
                break;
            case "fruit_gold_04":
                this.AddGold(39000);
                isSucceed = true;
                IgaworksUnityPluginAOS.Adbrix.purchase("oid_4", "fruit_gold_04", "39000Coin", 33000d, 1, IgaworksUnityPluginAOS.Adbrix.Currency.KR_KRW, "Coin");
                break;
            case "fruit_gold_05":
                this.AddGold(200000);
                isSucceed = true;
                IgaworksUnityPluginAOS.Adbrix.purchase("oid_5", "fruit_gold_05", "20000Coin", 99000d, 1, IgaworksUnityPluginAOS.Adbrix.Currency.KR_KRW, "Coin");
                break;
            case "fruit_package_01":
                this.AddGold(5000);
                this.AddItemCount(DataMaster.ItemType.Hammer, 20);
                this.AddItemCount(DataMaster.ItemType.Rainbow, 20);
                this.AddItemCount(DataMaster.ItemType.Pallette, 20);
                this.AddItemCount(DataMaster.ItemType.Bomb, 20);
                this.AddItemCount(DataMaster.ItemType.BombM, 20);
                isSucceed = true;

                IgaworksUnityPluginAOS.Adbrix.purchase("oid_7", "fruit_package_01", "BestPackage", 22000d, 1, IgaworksUnityPluginAOS.Adbrix.Currency.KR_KRW, "Package");
                break;
            case "fruit_package_02":
                this.AddGold(10000);
                this.AddItemCount(DataMaster.ItemType.Hammer, 60);
                this.AddItemCount(DataMaster.ItemType.Rainbow, 60);
                this.AddItemCount(DataMaster.ItemType.Pallette, 60);
                this.AddItemCount(DataMaster.ItemType.Bomb, 60);
                this.AddItemCount(DataMaster.ItemType.BombM, 60);
                isSucceed = true;

                IgaworksUnityPluginAOS.Adbrix.purchase("oid_8", "fruit_package_02", "CoolPackage", 55000d, 1, IgaworksUnityPluginAOS.Adbrix.Currency.KR_KRW, "Package");
                break;
            case "fruit_package_03":
                this.AddGold(30000);
                this.AddItemCount(DataMaster.ItemType.Hammer, 100);
                this.AddItemCount(DataMaster.ItemType.Rainbow, 100);
                this.AddItemCount(DataMaster.ItemType.Pallette, 100);
                this.AddItemCount(DataMaster.ItemType.Bomb, 150);
                this.AddItemCount(DataMaster.ItemType.BombM, 150);
                isSucceed = true;

                IgaworksUnityPluginAOS.Adbrix.purchase("oid_9", "fruit_package_03", "HotPackage", 99000d, 1, IgaworksUnityPluginAOS.Adbrix.Currency.KR_KRW, "Package");
                break;
            case "fruit_event_package_01":
                this.AddItemCount(DataMaster.ItemType.Hammer, 5);
                this.AddItemCount(DataMaster.ItemType.Rainbow, 5);
                this.AddItemCount(DataMaster.ItemType.Pallette, 5);
                this.AddItemCount(DataMaster.ItemType.Bomb, 10);
                this.AddItemCount(DataMaster.ItemType.BombM, 10);
                isSucceed = true;

                IgaworksUnityPluginAOS.Adbrix.purchase("oid_10", "fruit_event_package_01", "EventPackage01", 2900d, 1, IgaworksUnityPluginAOS.Adbrix.Currency.KR_KRW, "EventPackage");

                PlayerPrefs.SetInt("HasPackage1", 1);
                this.isPurchasedPackages[0] = true;
                PlayerPrefs.Save();

                if(this.objPackageBlackSlots.Length > 0)
                    this.objPackageBlackSlots[0].SetActive(true);
                break;
            case "fruit_event_package_02":
                this.AddItemCount(DataMaster.ItemType.Hammer, 15);
                this.AddItemCount(DataMaster.ItemType.Rainbow, 15);
                this.AddItemCount(DataMaster.ItemType.Pallette, 15);
                this.AddItemCount(DataMaster.ItemType.Bomb, 30);
                this.AddItemCount(DataMaster.ItemType.BombM, 30);
                isSucceed = true;

                IgaworksUnityPluginAOS.Adbrix.purchase("oid_11", "fruit_event_package_02", "EventPackage02", 11000d, 1, IgaworksUnityPluginAOS.Adbrix.Currency.KR_KRW, "EventPackage");

                PlayerPrefs.SetInt("HasPackage2", 1);
                this.isPurchasedPackages[1] = true;
                PlayerPrefs.Save();

                if (this.objPackageBlackSlots.Length > 1)
                    this.objPackageBlackSlots[1].SetActive(true);
                break;
            case "fruit_event_package_03":
                this.AddItemCount(DataMaster.ItemType.Hammer, 60);
                this.AddItemCount(DataMaster.ItemType.Rainbow, 60);
                this.AddItemCount(DataMaster.ItemType.Pallette, 60);
                this.AddItemCount(DataMaster.ItemType.Bomb, 80);
                this.AddItemCount(DataMaster.ItemType.BombM, 80);
                isSucceed = true;

                IgaworksUnityPluginAOS.Adbrix.purchase("oid_12", "fruit_event_package_03", "EventPackage03", 33000d, 1, IgaworksUnityPluginAOS.Adbrix.Currency.KR_KRW, "EventPackage");

                PlayerPrefs.SetInt("HasPackage3", 1);
                this.isPurchasedPackages[2] = true;
                PlayerPrefs.Save();

                if (this.objPackageBlackSlots.Length > 2)
                    this.objPackageBlackSlots[2].SetActive(true);
                break;
            case "fruit_event_package_04":
                this.AddItemCount(DataMaster.ItemType.Hammer, 150);
                this.AddItemCount(DataMaster.ItemType.Rainbow, 150);
                this.AddItemCount(DataMaster.ItemType.Pallette, 150);
                this.AddItemCount(DataMaster.ItemType.Bomb, 300);
                this.AddItemCount(DataMaster.ItemType.BombM, 300);
                isSucceed = true;

                IgaworksUnityPluginAOS.Adbrix.purchase("oid_13", "fruit_event_package_04", "EventPackage04", 99000d, 1, IgaworksUnityPluginAOS.Adbrix.Currency.KR_KRW, "EventPackage");

                PlayerPrefs.SetInt("HasPackage4", 1);
                this.isPurchasedPackages[3] = true;
                PlayerPrefs.Save();

                if (this.objPackageBlackSlots.Length > 3)
                    this.objPackageBlackSlots[3].SetActive(true);
                break;
            // Ad removal is reported to analytics only the first time. SetRemoveAds runs either
            // way, and an open recommendation popup closes after half a second.
            case "fruit_remove_ads":
                if (!this.isRemovedAds)
                {
                    IgaworksUnityPluginAOS.Adbrix.purchase("oid_6", "fruit_remove_ads", "RemoveAds", 2900d, 1, IgaworksUnityPluginAOS.Adbrix.Currency.KR_KRW, "RemoveAds");
                }
                this.SetRemoveAds(true);
                isSucceed = true;

                if(this.IsActivedAdRemoveRecommandPopup())
                    StartCoroutine(PlayCloseAdRecommandPopup());
                break;
        }

        // Clearing isRequestBuy here ends the purchase session, so a later verification without a
        // new payload request shows no wait frame or result popup.
        if (isSucceed && this.isRequestBuy)
        {
            this.isRequestBuy = false;
            MenuManager.getInstance.ShowBuyResultPopup();
        }

        // Save 쓴다고 임의로 호출
        if (!this.IsGuestID)
        {
            this.CallSaveUserData(GameProgress.getInstance.ToStrings(), true);
        }
    }

    public IEnumerator PlayCloseAdRecommandPopup()
    {
        yield return new WaitForSecondsRealtime(0.5f);
        MenuManager.getInstance.OnClickedHideAdRemoveRecommandButton();
    }
    #endregion

    /// <summary>
    /// Rereads the four package flags from PlayerPrefs and sets each overlay to match, skipping
    /// indices past the end of objPackageBlackSlots.
    /// </summary>
    public void CheckHavePackages()
    {
        this.isPurchasedPackages[0] = PlayerPrefs.GetInt("HasPackage1", 0) == 1;
        this.isPurchasedPackages[1] = PlayerPrefs.GetInt("HasPackage2", 0) == 1;
        this.isPurchasedPackages[2] = PlayerPrefs.GetInt("HasPackage3", 0) == 1;
        this.isPurchasedPackages[3] = PlayerPrefs.GetInt("HasPackage4", 0) == 1;

        for(int iCount = 0; iCount < this.isPurchasedPackages.Length; iCount++)
        {
            if(this.objPackageBlackSlots.Length > iCount)
                this.objPackageBlackSlots[iCount].SetActive(this.isPurchasedPackages[iCount]);
        }
    }

    /// <summary>
    /// Reads the saved flag only while ads are not yet removed. A saved 1 turns removal on; a 0
    /// reapplies the ads-shown state.
    /// </summary>
    public void CheckHaveRemoveAds(bool isRestore = false)
    {
        if (!isRemovedAds)
        {
            isRemovedAds = PlayerPrefs.GetInt("RemoveAds", 0) == 1;
            SetRemoveAds(isRemovedAds);
        }
    }

    public void OnClickedRemoveAdsButton()
    {
    }

    /// <summary>
    /// Restores from the flags saved in PlayerPrefs: ad removal if it is not already on, then the
    /// package overlays.
    /// </summary>
    public void OnClickedRestoreBuyButton()
    {
        if (!isRemovedAds)
        {
            CheckHaveRemoveAds(true);
        }
        this.CheckHavePackages();
    }

    /// <summary>
    /// Turning removal on saves the flag and hides all ads; turning it off leaves the saved flag
    /// untouched. Either way both ad buttons are scaled to zero or one, which hides them while
    /// keeping them active, and AdManager is told the state.
    /// </summary>
    private void SetRemoveAds(bool isOn)
    {
        if (isOn)
        {
            PlayerPrefs.SetInt("RemoveAds", 1);
            PlayerPrefs.Save();

            AdManager.getInstance.HideAllAds();
        }
        isRemovedAds = isOn;
        objStoreAdButton.transform.localScale = isOn ? Vector2.zero : Vector2.one;
        objStageAdButton.transform.localScale = isOn ? Vector2.zero : Vector2.one;

        AdManager.getInstance.SetRemoveAds(isOn);
    }

    /// <summary>
    /// Marks the player as logged in, which enables the automatic server saves in UseStarReward and
    /// BuyItem.
    /// </summary>
    public void SetLoginID()
    {
        this.isGuestID = false;
        PlayerPrefs.SetInt("GuestID", 0);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The options popup always opens with the language sub-popup closed.
    /// </summary>
    public void ShowOptionPopup()
    {
        objOptionPopup.SetActive(true);
        objOptionLangPopup.SetActive(false);
    }

    public void HideOptionPopup()
    {
        objOptionPopup.SetActive(false);
        objOptionLangPopup.SetActive(false);
    }

    public void ShowOptionLangPopup()
    {
        objOptionLangPopup.SetActive(true);
    }

    public void OnClickedGoRankGame()
    {

    }

    public void HideOptionLangPopup()
    {
        objOptionLangPopup.SetActive(false);
    }

    /// <summary>
    /// Grades a score from 0, the best, to 9. With scoreRank -1 the stored record is used, and a
    /// record of 0 returns -1 for no grade; an explicit 0 is graded 9. Each mode has its own lower
    /// bounds: for example, TurnScore 12000 is below 15000 and at least 10000, so it gets grade 3.
    /// TurnLink and TimeLink share the same bounds, and an unlisted type gives 9.
    /// </summary>
    public int GetRankGrade(DataMaster.RankGameType type, int scoreRank = -1)
    {
        switch (type)
        {
            case DataMaster.RankGameType.TurnScore:
                if (scoreRank == -1)
                {
                    if (rankRecordTurnScore == 0)
                        return -1;
                    else
                        scoreRank = rankRecordTurnScore;
                }

                if (scoreRank >= 30000)
                    return 0;
                if (scoreRank < 30000 && scoreRank >= 21000)
                    return 1;
                if (scoreRank < 21000 && scoreRank >= 15000)
                    return 2;
                if (scoreRank < 15000 && scoreRank >= 10000)
                    return 3;
                if (scoreRank < 10000 && scoreRank >= 8000)
                    return 4;
                if (scoreRank < 8000 && scoreRank >= 6000)
                    return 5;
                if (scoreRank < 6000 && scoreRank >= 5000)
                    return 6;
                if (scoreRank < 5000 && scoreRank >= 4000)
                    return 7;
                if (scoreRank < 4000 && scoreRank >= 3500)
                    return 8;
                return 9;
            case DataMaster.RankGameType.TurnLink:
                if (scoreRank == -1)
                {
                    if (rankRecordTurnLink == 0)
                        return -1;
                    else
                        scoreRank = rankRecordTurnLink;
                }
                if (scoreRank >= 41)
                    return 0;
                if (scoreRank < 41 && scoreRank >= 35)
                    return 1;
                if (scoreRank < 35 && scoreRank >= 30)
                    return 2;
                if (scoreRank < 30 && scoreRank >= 26)
                    return 3;
                if (scoreRank < 26 && scoreRank >= 22)
                    return 4;
                if (scoreRank < 22 && scoreRank >= 19)
                    return 5;
                if (scoreRank < 19 && scoreRank >= 17)
                    return 6;
                if (scoreRank < 17 && scoreRank >= 15)
                    return 7;
                if (scoreRank < 15 && scoreRank >= 11)
                    return 8;
                return 9;
            case DataMaster.RankGameType.TimeScore:
                if (scoreRank == -1)
                {
                    if (rankRecordTimeScore == 0)
                        return -1;
                    else
                        scoreRank = rankRecordTimeScore;
                }
                if (scoreRank >= 15000)
                    return 0;
                if (scoreRank < 15000 && scoreRank >= 11000)
                    return 1;
                if (scoreRank < 11000 && scoreRank >= 8000)
                    return 2;
                if (scoreRank < 8000 && scoreRank >= 6500)
                    return 3;
                if (scoreRank < 6500 && scoreRank >= 5500)
                    return 4;
                if (scoreRank < 5500 && scoreRank >= 4500)
                    return 5;
                if (scoreRank < 4500 && scoreRank >= 3500)
                    return 6;
                if (scoreRank < 3500 && scoreRank >= 2500)
                    return 7;
                if (scoreRank < 2500 && scoreRank >= 1500)
                    return 8;
                return 9;
            case DataMaster.RankGameType.TimeLink:
                if (scoreRank == -1)
                {
                    if (rankRecordTimeLink == 0)
                        return -1;
                    else
                        scoreRank = rankRecordTimeLink;
                }
                if (scoreRank >= 41)
                    return 0;
                if (scoreRank < 41 && scoreRank >= 35)
                    return 1;
                if (scoreRank < 35 && scoreRank >= 30)
                    return 2;
                if (scoreRank < 30 && scoreRank >= 26)
                    return 3;
                if (scoreRank < 26 && scoreRank >= 22)
                    return 4;
                if (scoreRank < 22 && scoreRank >= 19)
                    return 5;
                if (scoreRank < 19 && scoreRank >= 17)
                    return 6;
                if (scoreRank < 17 && scoreRank >= 15)
                    return 7;
                if (scoreRank < 15 && scoreRank >= 11)
                    return 8;
                return 9;
            case DataMaster.RankGameType.Combo:
                if (scoreRank == -1)
                {
                    if (rankRecordCombo == 0)
                        return -1;
                    else
                        scoreRank = rankRecordCombo;
                }
                if (scoreRank >= 115)
                    return 0;
                if (scoreRank < 115 && scoreRank >= 95)
                    return 1;
                if (scoreRank < 95 && scoreRank >= 80)
                    return 2;
                if (scoreRank < 80 && scoreRank >= 65)
                    return 3;
                if (scoreRank < 65 && scoreRank >= 50)
                    return 4;
                if (scoreRank < 50 && scoreRank >= 40)
                    return 5;
                if (scoreRank < 40 && scoreRank >= 35)
                    return 6;
                if (scoreRank < 35 && scoreRank >= 30)
                    return 7;
                if (scoreRank < 30 && scoreRank >= 25)
                    return 8;
                return 9;
        }
        return 9;
    }

    /// <summary>
    /// Reply to the payload request, built by MadUtil.instance.jsonObjToJsonStr from the server
    /// JSON. developerPayLoad is handed to InitiatePurchase.
    /// </summary>
    public class BuyResponseDeveloperPayLoad
    {
        public string developerPayLoad;
        public int createdTime;
    }

    /// <summary>
    /// Verification reply; only success is read, and BuyItem runs when it is true.
    /// </summary>
    public class BuyResponseVerifyGooglePayLoad
    {
        public bool success;
        public int detail;
    }

    /// <summary>
    /// Reply shared by save and load. success gates the save report, and for a load detail carries
    /// the Base64 save string.
    /// </summary>
    public class ResponseUserData
    {
        public bool success;
        public int info;
        public string detail;
    }

    /// <summary>
    /// Coupon reply: item holds the name?count!name?count list, and detail holds the code shown on
    /// failure.
    /// </summary>
    public class ResponseConfirmCoupon
    {
        public bool success;
        public int detail;
        public string item;
    }

    public class ResponseCouponItem
    {
        public int item1Count;
        public int item2Count;
        public int item3Count;
        public int item4Count;
        public int item5Count;
        public int goldCount;
    }

    /// <summary>
    /// Mail list reply. Each entry's item uses the same list format as coupons, and its mailId is
    /// sent back to confirm it.
    /// </summary>
    public class ResponseItemMailPost
    {
        public List<ResponseMailResult> result = new List<ResponseMailResult>();
    }

    public class ResponseMailResult
    {
        public string mailId;
        public string message;
        public string sender;
        public bool confirmation;
        public string item;
    }

    public class ResponseMailItem
    {
        public int item1Count;
        public int item2Count;
        public int item3Count;
        public int item4Count;
        public int item5Count;
        public int goldCount;
    }


    /// <summary>
    /// Order data taken from the json field inside the receipt payload and sent back unchanged as
    /// purchaseData.
    /// </summary>
    public class ResponseGooglePlayReceipt
    {
        public string orderId;
        public string packageName;
        public string productId;
        public long purchaseTime;
        public int purchaseState;
        public string developerPayload;
        public string purchaseToken;
    }

    public class ResponseDeveloperPayload
    {
        public string developerPayload;
        public bool is_free_trial;
        public bool has_introductory_price_trial;
        public bool is_updated;
    }

    /// <summary>
    /// Closing the stage info popup logs the close with the stage number. During a game it also
    /// ends the stage and leaves the black frame on.
    /// </summary>
    public void OnClickedCloseReadyInfoButton()
    {
        AnalyticsManager.getInstance.SendAnalyticsEvent(AnalyticsManager.AnalyticsType.stage_Mission_UI_Close, this.StageNum);
        MenuManager.getInstance.OnClickClosePopupButton();
        if (this.isGaming)
        {
            MenuManager.getInstance.OnClickStageEndButton();
            UIManager.getInstance.SetActiveAllBlackFrame(true);
        }
    }
    /// <summary>
    /// The rank variant: it hides the rank info popup. During a game it also closes the popup, ends
    /// the stage and turns the black frame on.
    /// </summary>
    public void OnClickedCloseReadyInfoRankButton()
    {
        MenuManager.getInstance.OnClickedHideInfoRankButton();
        if (this.isGaming)
        {
            MenuManager.getInstance.OnClickClosePopupButton();
            MenuManager.getInstance.OnClickStageEndButton();
            UIManager.getInstance.SetActiveAllBlackFrame(true);
        }
    }

    /// <summary>
    /// Logs the start with the stage number. In a game the next stage starts in place; from the
    /// menu, MenuManager starts the stage.
    /// </summary>
    public void OnClickedStageStartButton()
    {
        AnalyticsManager.getInstance.SendAnalyticsEvent(AnalyticsManager.AnalyticsType.stage_Mission_UI_Start, this.StageNum);
        if (this.isGaming)
        {
            MenuManager.getInstance.OnClickClosePopupButton();
            GameMaster.getInstance.StartNextStage();
        }
        else
        {
            MenuManager.getInstance.StageStart();
        }
    }

    /// <summary>
    /// Advances the stage number only and keeps the score, unlike InitStageInfo.
    /// </summary>
    public void SetNextStageInit()
    {
        this.stageNum++;
    }

    public void OnClickedStoreAdButton()
    {
    }
}
