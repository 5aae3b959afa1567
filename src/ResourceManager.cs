using UnityEngine;
using System;

/// <summary>
/// The sprite bank. Every picture the code swaps at run time is set here in the inspector and read
/// straight from these fields. Arrays indexed by an enum value follow that enum's order and size, so
/// a new ball, bomb, item or rank type needs its slot here in the same place.
/// </summary>
public class ResourceManager : MonoBehaviour
{
    private static ResourceManager instance;

    public static ResourceManager getInstance
    {
        get
        {
            // Looked up once and cached; stays null while no ResourceManager is in the scene.
            if (instance == null)
                instance = FindObjectOfType(typeof(ResourceManager)) as ResourceManager;

            return instance;
        }
    }

    #region Ball
    // Indexed by BallType, so each slot is the look of that type.
    public Sprite[] ballSprites      = new Sprite[Convert.ToInt32(DataMaster.BallType.End)];
    public Sprite[] ballFrontSprites = new Sprite[Convert.ToInt32(DataMaster.BallType.End)];
    public Sprite[] ballGlowSprites  = new Sprite[Convert.ToInt32(DataMaster.BallType.End)];
    public Sprite ballLinkSprite;
    #endregion

    #region Covers (jelly, frog, web)
    // Jelly covers by BallType: A for one layer, B for two.
    public Sprite[] ballCoversA = new Sprite[Convert.ToInt32(DataMaster.BallType.End)];
    public Sprite[] ballCoversB = new Sprite[Convert.ToInt32(DataMaster.BallType.End)];
    public Sprite ballJellyGlowSprite;

    // Frog frames come in blocks after the rest pose: BallType, then the turn frames 5 and (A only)
    // 10 slots further on. Ball lets every type below End through, so the blocks run past End.
    public Sprite[] ballFrogASprites = new Sprite[Convert.ToInt32(DataMaster.BallType.End) + 10];
    public Sprite[] ballFrogBSprites = new Sprite[Convert.ToInt32(DataMaster.BallType.End) + 5];
    public Sprite[] ballFrogCSprites = new Sprite[Convert.ToInt32(DataMaster.BallType.End)];
    public Sprite ballFrogGlowSprite;

    public Sprite[] ballWebASprites = new Sprite[Convert.ToInt32(DataMaster.BallType.End)];
    public Sprite[] ballWebBSprites = new Sprite[Convert.ToInt32(DataMaster.BallType.End)];
    #endregion

    #region Bomb
    // Indexed by BombType; slot 1 and 3 double as the BombM and Bomb item looks.
    public Sprite[] bombSprites      = new Sprite[Convert.ToInt32(DataMaster.BombType.End)];
    public Sprite[] bombFrontSprites = new Sprite[Convert.ToInt32(DataMaster.BombType.End)];
    public Sprite bombGlowSprite;
    #endregion

    #region Boss
    // Normal boss: body, face, and the hurt face.
    public Sprite[] bossASprites      = new Sprite[3];
    // Shields for BombXL, BombM, and any other bomb.
    public Sprite[] bossShieldSprites = new Sprite[3];
    // Water and Ice bosses: body, face, hurt face, the face before they spread, and the hurt face
    // while in that state.
    public Sprite[] bossBSprites      = new Sprite[5];
    public Sprite[] bossCSprites      = new Sprite[5];
    public Sprite bossGlowSprite;
    #endregion

    #region Rock, box, snow, ice
    // Crack stages for hp 0 to 2, then the box on its last hit (bat box in the first set, ghost box
    // in the second).
    public Sprite[] rockSprites  = new Sprite[4];
    public Sprite[] rock2Sprites = new Sprite[4];
    public Sprite rockGlowSprite;
    public Sprite rock2GlowSprite;

    // Melt stages for hp 0 to 2.
    public Sprite[] snowSprites = new Sprite[3];
    public Sprite ballSnowGlowSprite;

    // One frozen look per colour up to slot 4, then the thicker ice for hp 1 and 2 in slots 5 and 6.
    public Sprite[] iceSprites = new Sprite[7];
    public Sprite iceGlowSprite;
    #endregion

    #region Drop (seed)
    // Drop balls 0 to 3, then the pictures that fly to the goal when a drop lands, 4 to 7.
    public Sprite[] seedBallSprites = new Sprite[8];
    #endregion

    #region UFO, jail, reaper, time bomb
    // The UFO type is stored as the BallType it matches, so these follow BallType too.
    public Sprite[] ballUFOSprites       = new Sprite[Convert.ToInt32(DataMaster.BallType.End)];
    public Sprite ballUFOGlowSprite;
    public Sprite[] ballLockBallSprites  = new Sprite[Convert.ToInt32(DataMaster.BallType.End)];
    public Sprite ballJailGlowSprite;
    public Sprite reaperBallSprite;
    public Sprite ballReaperGlowSprite;
    public Sprite[] timeBombSprites      = new Sprite[Convert.ToInt32(DataMaster.BallType.End)];
    public Sprite[] timeBombFrontSprites = new Sprite[Convert.ToInt32(DataMaster.BallType.End)];
    public Sprite timeBombGlowSprite;
    #endregion

    #region Effect
    // Spark colours for Yellow, Green, Blue, Puple, White and Rock, in that order.
    public Material[] ballParticleMaterials = new Material[6];
    #endregion

    #region Game board
    // Digits 0 to 9 for the boss and UFO hit points.
    public Sprite[] countSprites = new Sprite[10];

    public Sprite normalModeBG;
    public Sprite normal2ModeBG;
    public Sprite normal3ModeBG;
    public Sprite normal4ModeBG;

    public Sprite groundNormalSprite;
    public Sprite groundDropSprite;
    #endregion

    #region Menu
    public Sprite coinIconSprite;

    public Sprite bgmOnSprite;
    public Sprite bgmOffSprite;
    public Sprite bgm2OnSprite;
    public Sprite bgm2OffSprite;
    public Sprite SEOnSprite;
    public Sprite SEOffSprite;
    public Sprite SE2OnSprite;
    public Sprite SE2OffSprite;

    public Sprite missionWinNormalSprite;
    public Sprite missionWinHardSprite;

    // Digits 0 to 9 for the combo goal.
    public Sprite[] comboCountSprites = new Sprite[10];
    public Sprite[] goalInfoBossIconSprites = new Sprite[6];
    // One icon per long-link size: 4 to 15, then 20, 25 and 30.
    public Sprite[] overGoalSprite = new Sprite[15];

    // Indexed by ItemType; the shuffle item (End) has no icon.
    public Sprite[] itemIcons = new Sprite[Convert.ToInt32(DataMaster.ItemType.End)];

    // The tip pages turn round through six.
    public Sprite[] tipSprites = new Sprite[6];

    public Sprite loadQuestionEN;
    public Sprite saveSuccessEN;
    public Sprite loadSuccessEN;
    #endregion

    #region Rank mode
    // Indexed by grade, 0 (best) to 9.
    public Sprite[] rankModeMarkSmallSprites = new Sprite[10];
    public Sprite[] rankModeMarkBigSprites   = new Sprite[10];
    public Sprite[] rankModePerSprites       = new Sprite[10];

    // Indexed by RankGameType.
    public Sprite[] rankModeTitleENSprites = new Sprite[Convert.ToInt32(DataMaster.RankGameType.End)];
    public Sprite[] rankModeTitleJPSprites = new Sprite[Convert.ToInt32(DataMaster.RankGameType.End)];
    public Sprite[] rankModeTitleKRSprites = new Sprite[Convert.ToInt32(DataMaster.RankGameType.End)];
    #endregion

    #region Text image
    // Captions drawn as pictures, one per language the menu has art for (English, Japanese and
    // Korean; some only English and Korean).
    public Sprite QuitGameTextEN;
    public Sprite QuitGameTextKR;
    public Sprite laterTextEN;
    public Sprite laterTextKR;
    public Sprite rateTextEN;
    public Sprite rateTextKR;
    public Sprite reviewTextEN;
    public Sprite reviewTextKR;
    public Sprite removeAdsTextEN;
    public Sprite removeAdsTextKR;

    public Sprite titleLogoTextEN;
    public Sprite titleLogoTextJP;
    public Sprite titleLogoTextKR;
    public Sprite playButtonTextEN;
    public Sprite playButtonTextJP;
    public Sprite playButtonTextKR;
    public Sprite retryButtonTextEN;
    public Sprite retryButtonTextJP;
    public Sprite retryButtonTextKR;
    public Sprite resumeButtonTextEN;
    public Sprite resumeButtonTextJP;
    public Sprite resumeButtonTextKR;
    public Sprite startGameButtonTextEN;
    public Sprite startGameButtonTextJP;
    public Sprite startGameButtonTextKR;
    public Sprite nextButtonTextEN;
    public Sprite nextButtonTextJP;
    public Sprite nextButtonTextKR;
    public Sprite rankButtonTextEN;
    public Sprite rankButtonTextJP;
    public Sprite rankButtonTextKR;
    public Sprite rankButtonOpenTextEN;
    public Sprite rankButtonOpenTextJP;
    public Sprite rankButtonOpenTextKR;
    public Sprite rankSelectTitleTextEN;
    public Sprite rankSelectTitleTextJP;
    public Sprite rankSelectTitleTextKR;
    public Sprite rankSelectMoveScoreTextEN;
    public Sprite rankSelectMoveScoreTextJP;
    public Sprite rankSelectMoveScoreTextKR;
    public Sprite rankSelectMoveLinkTextEN;
    public Sprite rankSelectMoveLinkTextJP;
    public Sprite rankSelectMoveLinkTextKR;
    public Sprite rankSelectTimeScoreTextEN;
    public Sprite rankSelectTimeScoreTextJP;
    public Sprite rankSelectTimeScoreTextKR;
    public Sprite rankSelectTimeLinkTextEN;
    public Sprite rankSelectTimeLinkTextJP;
    public Sprite rankSelectTimeLinkTextKR;
    public Sprite rankSelectComboTextEN;
    public Sprite rankSelectComboTextJP;
    public Sprite rankSelectComboTextKR;
    public Sprite rankTargetScoreTextEN;
    public Sprite rankTargetScoreTextJP;
    public Sprite rankTargetScoreTextKR;
    public Sprite rankTargetLinkTextEN;
    public Sprite rankTargetLinkTextJP;
    public Sprite rankTargetLinkTextKR;
    public Sprite rankTargetComboTextEN;
    public Sprite rankTargetComboTextJP;
    public Sprite rankTargetComboTextKR;
    public Sprite adButtonTextEN;
    public Sprite adButtonTextJP;
    public Sprite adButtonTextKR;
    #endregion

    #region Reward, shop
    public Sprite starRewardBoxCloseSprite;
    public Sprite starRewardBoxOpenSprite;
    public Sprite[] starRewardCardSprites = new Sprite[5];

    public Sprite[] RewardSprites     = new Sprite[4];
    public Sprite[] RewardTextSprites = new Sprite[3];

    // The "x5" and "x3" marks on the item refill popup.
    public Sprite itemCountSpriteFive;
    public Sprite itemCountSpriteThree;
    #endregion
}
