/*
 * Holds the text keys for localized strings and checks entered coupon codes against a list kept in
 * a text asset. The first check fills the shared couponCodes array from that asset, one trimmed
 * line per slot, and every later check reuses the cached entries without reading the asset again.
 */
using UnityEngine;

public partial class TextMaster : MonoBehaviour {
	/// <summary>
	/// Members take implicit integer values from their position, so inserting or reordering one
	/// shifts the value of every later member and changes anything stored or indexed by those
	/// numbers.
	/// </summary>
	public enum TextCode {
        AllClear,
		ReviewPopupTitle,
		ReviewPopupText,		
		Restore,
        RemoveAds,
		NetworkError,
		PurchaseRestored,		
		ChallengeNewRecord,
		LoadData,		
		Later,
        RateNow,
        MissionFailed,
        Quit,
        LoadSuccess,
		SaveSuccess,
        WelcomeBonus,
        QuitNow,
        WarningDeleteData,
        WarningSave,
        SaveTime,
        RankMode,
        TargetScore,
        NewChapterOpen,
        Next,
        NowLoading,
        Play,
        TitleText,
        ItemHammer,   
        ItemRainbow,   
        ItemColorLight,   
        ItemBomb,
        ItemHammerText,
        ItemRainbowText,        
        ItemColorLightText,        
        ItemBombText,
        SelectItem,
        SelectBreakBall,
        SelectReplaceBall,
        NoConnectBall,
        NewItem,
        ConnectMore,
        LanguageSelect,
        Language,
        TimeMode,
        ChainMission,
        Tutorial1,
        Tutorial2,
        Tutorial3,
        Tutorial4,
        Tutorial5,
        Tutorial6,
        Tutorial7,
        Tutorial8,
        Tutorial9,
        Tutorial10,
        Tutorial11,
        Tutorial12,
        Tutorial13,
        Tutorial14,
        Tutorial15,
        Tutorial16,
        Tutorial17,
        Tutorial18,
        Tutorial19,
        Tutorial20,
        Tutorial21,
        Tutorial22,
        Tutorial23,
        Tutorial24,
        Tutorial25,
        Tutorial26,
        Tutorial27,
        Tutorial28,
        Tutorial29,
        Tutorial30,
        Tutorial31,
        Tutorial32,
        Tutorial33,
        Tutorial34,   
        TutorialTitle1,
        TutorialTitle2,
        TutorialTitle3,
        TutorialTitle4,     
        TutorialTitle5, 
        ItemBombM,
	    ItemBombMText,
        RewardStep ,
        ItemShuffle,
        ItemShuffleText,
        RankModeDesc1,
        RankModeDesc2,
        RankModeDesc3,
        RankModeDesc4,
        RankModeDesc5,
        Tutorial35,
        Level,
        Package1,
        Package2,
        Package3,
        MoreStar,
        Reward,
        AlarmSetting,
        StartGame,
        SpecialItem,
        OneTimeOnly,
        RewardList,
        Thanks,
        FacebookShare,
        Notice,
        BannerAd,
        Tip,
        OK,
        DailyBonus,
        Login,
        Logout,
        Save,
        Load,
        Mission,
        Clear,
        Score,
        Coupon,
        CouponDesc,
        Confirm,
        Cancel,
        Fail,
        CouponReward,
        CouponFail1,
        CouponFail2,
        Close,
        Resume,
        Restart,
        RemoveAdDesc,
        TreasureBox,
        PurchaseSuccess,
        PurchaseFailed,
        PurchaseComplete,
        GiftMail,
        CouponFail,   
        ChallengeStage,   
        CouponSuccess,   
        Coin,
        SaveData,
    };

	/// <summary>
	/// Returns true only when code exactly matches a cached entry; the match is case-sensitive, and
	/// code itself is not trimmed, so surrounding spaces in the input make it fail.
	/// </summary>
	public bool IsSucceesCouponCheck(string code)
	{
		// A null first slot marks the cache as not yet filled, so the asset is parsed on the first
		// call only.
		if (null == couponCodes [0]) {			
			// Splitting on the platform newline keeps empty lines as entries, so a blank line
			// takes up a slot.
			string[] lines = textAsset.text.Split(new[] {System.Environment.NewLine},System.StringSplitOptions.None);
			for(int i = 0; i < lines.Length; i++) {				
				// Lines beyond the array's length are ignored; for example, with five slots and
				// eight lines only the first five become codes.
				if(i < couponCodes.Length) {
					couponCodes[i] = lines[i].Trim();
				}
				else {
					break;
				}
			}
		}

		// Linear scan over every slot; the first equal entry ends the search.
		for(int i = 0; i < couponCodes.Length; i++)
		{
			if (couponCodes[i].Equals (code)) {
				return true;
			}
		}
		return false;
	}
}
