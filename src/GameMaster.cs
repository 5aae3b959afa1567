/*
 * Holds the per-stage play state of a scene-level controller and sets up a stage from DBManager
 * data keyed by PlayerInfoManager's StageNum and the current missionStep. The set-up methods read
 * the limit type, map type, goal types and ball spawn weights, store them in fields, and push the
 * matching UI and sprites out through UIManager and ResourceManager. During play, FixedUpdate
 * passes control to CheckTouchInput only while the state flags allow input. At the end,
 * SaveGameData turns leftover turns or time into a star count, pays coins for stars not earned
 * before and writes the result to PlayerPrefs. The counters, lists and flags declared here are
 * shared with the other parts of this partial class, so missionStep, rankGameType and failCount
 * must already hold their values when the set-up methods run.
 */
using DataMaster;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class GameMaster : MonoBehaviour
{
    /// <summary>
    /// Cached by getInstance; it stays null until the first access finds a GameMaster among the
    /// loaded objects.
    /// </summary>
    private static GameMaster instance;

    /// <summary>
    /// Lazy lookup. Unity's overloaded null check also treats a destroyed instance as null, so the
    /// first access after the object is destroyed searches the scene again. The property returns
    /// null when no GameMaster exists.
    /// </summary>
    public static GameMaster getInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(GameMaster)) as GameMaster;
            }
            return instance;
        }
    }

    #region GameObject Object
    /// <summary>
    /// Object pools assigned in the inspector, one for each ball or effect kind.
    /// </summary>
    [SerializeField]
    private GameObjectPool ballPool;
    [SerializeField]
    private GameObjectPool sparkPool;
    [SerializeField]
    private GameObjectPool touchPool;
    [SerializeField]
    private GameObjectPool bombSPool;
    [SerializeField]
    private GameObjectPool bombMPool;
    [SerializeField]
    private GameObjectPool bombLPool;
    [SerializeField]
    private GameObjectPool bombXLPool;
    [SerializeField]
    private GameObjectPool rockHitEffectPool;
    [SerializeField]
    private GameObjectPool seedHitEffectPool;
    #endregion
    #region Game Object
    [SerializeField]
    private GameObject objectsParent;
    [SerializeField]
    private GameObject bombSAreaPrefab;
    [SerializeField]
    private GameObject bombMAreaPrefab;
    [SerializeField]
    private GameObject bombLAreaPrefab;
    [SerializeField]
    private GameObject bombXLAreaPrefab;
    [SerializeField]
    private GameObject objPhysicFrames;
    [SerializeField]
    private GameObject objBG1Frame;
    [SerializeField]
    private GameObject objBG2Frame;
    [SerializeField]
    private GameObject objBG3Frame;
    [SerializeField]
    private GameObject objMissionStepTutoArrow;
    [SerializeField]
    private GameObject objShuffleGauge;
    [SerializeField]
    private Wall objWall;
    [SerializeField]
    private GameObject objMissionClearEffect;
    [SerializeField]
    private GameObject objTouchBlockInvisibleFrame;
    [SerializeField]
    private GameObject objTouchBlockBlackFrame;
    [SerializeField]
    private GameObject objTutoboxButton;
    [SerializeField]
    private GameObject objTutoFrameButton;
    [SerializeField]
    private GameObject objImageBossHp;
    [SerializeField]
    private GameObject objAllClearBlock;
    [SerializeField]
    private GameObject objAllClearBlockTop;
    /// <summary>
    /// The initializer only sets a default length. Unity replaces serialized arrays with the
    /// lengths saved in the inspector, so 20 and 5 are not guaranteed at run time.
    /// </summary>
    [SerializeField]
    private GameObject[] objImageUFOHps = new GameObject[20];
    [SerializeField]
    private GameObject[] objImageJailBalls = new GameObject[5];
    #endregion
    #region Sprite Renderer
    [SerializeField]
    private SpriteRenderer spriteBossHPTen;
    [SerializeField]
    private SpriteRenderer spriteBossHPOne;
    [SerializeField]
    private SpriteRenderer spriteBG;
    [SerializeField]
    private SpriteRenderer spriteGround;
    [SerializeField]
    private SpriteRenderer[] spriteUFOHPTens = new SpriteRenderer[20];
    [SerializeField]
    private SpriteRenderer[] spriteUFOHPOnes = new SpriteRenderer[20];
    [SerializeField]
    private SpriteRenderer[] spriteJailBallA = new SpriteRenderer[5];
    [SerializeField]
    private SpriteRenderer[] spriteJailBallB = new SpriteRenderer[5];
    [SerializeField]
    private SpriteRenderer[] spriteJailBallC = new SpriteRenderer[5];
    [SerializeField]
    private SpriteRenderer[] spriteJailBallD = new SpriteRenderer[5];
    [SerializeField]
    private SpriteRenderer[] spriteJailBallE = new SpriteRenderer[5];
    #endregion
    #region Bool Object

    private BombType selectBomb;

    private bool isTouched;

    /// <summary>
    /// isPlayable, isWaitGameOver, isWaitTurnDelay and isStageClear together decide whether
    /// FixedUpdate handles touch input.
    /// </summary>
    private bool isPlayable    = false;
    private bool isStageClear  = false;

    private bool isBombPlaying    = false;
    private bool isDestroyPlaying = false;
    private bool isWarning        = false;

    private bool isClearStarGoal     = false;
    private bool isClearSpecialGoal  = false;
    private bool isClearScoreGoal    = false;
    private bool isClearBossGoal     = false;
    private bool isClearRockGoal     = false;
    private bool isClearBatGoal      = false;
    private bool isClearGhostGoal    = false;
    private bool isClearJellyGoal    = false;
    private bool isClearDropGoal     = false;
    private bool isClearUFOGoal      = false;
    private bool isClearOverGoal     = false;
    private bool isClearComboGoal    = false;
    private bool isClearAllStarGoal = false;
    private bool isClearFrogGoal    = false;
    private bool isClearIceGoal     = false;
    private bool isClearWebGoal     = false;
    private bool isClearJailGoal    = false;
    private bool isClearReaperGoal  = false;
    private bool isClearTimeBombGoal = false;

    private bool isTargetBoss    = false;
    private bool isTargetUFO     = false; 
	private bool isHitFrog       = false;
    private bool isHitIce        = false;
	private bool isFeverTime     = false;
    private bool isEnableRebornBall = false;
    private bool isGameMode      = false;

    private bool isWaitGameOver  = false;
    private bool isWaitTurnDelay = false;

    private bool isUseItemMode   = false;
    private bool isOpenNextStage = false;

    private bool isComboMode = false;

    private bool isTutoAllClear = false;
    private bool isTutoBomb     = false;

    private bool isSelectBlack = false;

    private bool isFirstTutoBomb = false;
    private bool isFirstTutoRainbow = false;

    /// <summary>
    /// Serialized so it can be switched in the inspector; it stays false unless it is set there.
    /// </summary>
    [SerializeField]
    private bool isDebugMode = false;

    private bool isNewStageClear = false;

    private bool isTutorialMission = false;
    #endregion
    #region Bool Properties

    public bool IsGameMode { get { return isGameMode; } }
    public bool IsNewStageClear { get { return isNewStageClear; } }
    public bool IsTutorialMission { get { return isTutorialMission; } }

    #endregion
    #region Integer Object
    private int bossHp           = 0;
    private int leftBoss         = 0;

    private int ufoHpMax         = 0;
    private int leftUFOMax       = 0;
    private int leftUFOCountAll  = 0;
    private int leftUFO          = 0;

    private int overCountLine    = 0;
    private int leftOver         = 0;

    private int autoFindTime      = 0;
    private int autoFindTimeMax   = 0;

    private int leftTurn            = 0;
    private int leftTime            = 0;

    private int ballCreateCount = 0;
    private int ballTypePerSum  = 0;

    /// <summary>
    /// A retryCount above zero costs one star in SaveGameData.
    /// </summary>
    private int retryCount = 0;

    private int tutorialStep = 0;

    private int rockGoalCount = 0;

    private int batGoalCount  = 0;

    private int ghostGoalCount = 0;

    private int jellyGoalCount = 0;

    private int dropGoalCount = 0;
    private int dropGoalCountAll = 0;
    private int dropGoalCountMax = 0;

    private int comboGoalCountMax = 0;

    private int rescueStarCount = 0;

    private int findMatchDelay = 0;

    private int seCount = 0;

    private int getCoin = 0;

    private int comboCount = 0;
    private int maxComboCount = 0;
    private int comboTimeCounter = 0;
    private int comboTimeMax = 0;

    /// <summary>
    /// failCount drives the weight boost in SetBallTypePercent. SaveGameData resets it to zero and
    /// saves it under the FailCount key.
    /// </summary>
    private int failCount = 0;

    private int scoreGoal = 0;
    private int scoreMax  = 0;


    private int matchSuccessCount  = 0;
    private int matchCheckCount    = 0;
    private int matchDamageCount   = 0;


    private int missionStep = 0;
    private int missionStepMax = 0;

    private int frogCounter1 = 0;
    private int frogCounter2 = 0;

    private int bossCounter   = 0;
    private int rushLevel     = 0;
    private int rushScore     = 0;

    private int leftFrogCount = 0;

    private int leftIceCount  = 0;

    private int leftWebCount = 0;

    private int leftJailCount    = 0;
    private int leftJailCountAll = 0;

    private int leftReaperCount = 0;

    private int leftTimeBombCount = 0;
    private int leftTimeBombCountAll = 0;

    private int tutoBombCount = 0;

    private int clearAllStarGoalCount = 0;

    private int item1UseCount = 0;
    private int item2UseCount = 0;
    private int item3UseCount = 0;
    private int item4UseCount = 0;
    private int item5UseCount = 0;
    private int item6UseCount = 0;

    private int maxLinkCount = 0;

    private int totalBallCount = 0;

    private int totalFailCount = 0;
    #endregion
    #region Float Object
    private float shuffleGaugeValue = 0.0f;
    #endregion
    #region Vector Object
    //상호작용 좌표
    private Vector2 clickPos;

    //레이캐스트
    private RaycastHit2D hit;
    #endregion
    #region Generic List
    private List<Ball> ballList   = new List<Ball>();
    private List<Ball> checkList  = new List<Ball>();
    private List<Ball> recommandList  = new List<Ball>();
    private List<Ball> recommandListTemp  = new List<Ball>();

    //바위 관련 리스트
    private List<Ball> rockList       = new List<Ball>();
    private List<Ball> rockCheckList  = new List<Ball>();

    //씨앗볼 관련 리스트
    private List<Ball> seedBallList   = new List<Ball>();
    private List<Ball> seedCheckList  = new List<Ball>();

    private List<Ball> reaperList     = new List<Ball>();

    private List<Ball> iceList        = new List<Ball>();

    private List<Ball> jellyList      = new List<Ball>();

    private List<Ball> frogList       = new List<Ball>();

	private List<Ball> webList        = new List<Ball>();

    private List<Ball> tBombList = new List<Ball>();

    private List<GameObject> wallList = new List<GameObject>();
    private List<GameObject> seedList = new List<GameObject>();
    #endregion
    #region Ball Object
    private Ball touchBall     = null;
    private Ball lastCheckBall = null;
    private Ball bossBall      = null;

    /// <summary>
    /// End serves as the not-set value for these enums. rankGameType follows the same convention,
    /// and SetBallTypePercent treats any value other than End as a ranked game.
    /// </summary>
    private BallType lastBallType  = BallType.End;
    private LimitType limitType    = LimitType.End;
    private ItemType itemType      = ItemType.End;

    private MapType mapType        = MapType.End;

    private HashSet<GoalType> goalTypes = new HashSet<GoalType>();
    #endregion
    #region Collection List
    private bool [] convertibleSectorBatBox   = new bool[9];
    private bool [] convertibleSectorBat      = new bool[9];
    private bool [] convertibleSectorGhost    = new bool[9];
    private bool [] convertibleSectorJelly    = new bool[9];
    private bool [] convertibleSectorBoss     = new bool[9];
    private bool [] convertibleSectorUFO      = new bool[9];
    private bool [] convertibleSectorFrog1    = new bool[9];
    private bool [] convertibleSectorFrog2    = new bool[9];
    private bool [] convertibleSectorFrog3    = new bool[9];
    private bool [] convertibleSectorIce1     = new bool[9];
    private bool [] convertibleSectorIce2     = new bool[9];
    private bool [] convertibleSectorIce3     = new bool[9];
    private bool [] convertibleSectorSpiderWeb= new bool[9];
    private bool [] convertibleSectorJail     = new bool[9];
    private bool [] convertibleSectorTimeBomb1 = new bool[9];
    private bool [] convertibleSectorTimeBomb2 = new bool[9];
    private bool [] convertibleSectorTimeBomb3 = new bool[9];
    private bool [] convertibleSectorSnowBall  = new bool[9];
    private Stack<Ball> deadList                = new Stack<Ball>();
    private Stack<Ball> bombList                = new Stack<Ball>();
    private Stack<GameObject> destroyEffectList = new Stack<GameObject>();
    private Stack<GameObject> touchEffectList   = new Stack<GameObject>();
    private Stack<GameObject> bombSEffectList   = new Stack<GameObject>();
    private Stack<GameObject> bombMEffectList   = new Stack<GameObject>();
    private Stack<GameObject> bombLEffectList   = new Stack<GameObject>();
    private Stack<GameObject> bombXLEffectList  = new Stack<GameObject>();
    private Stack<GameObject> rockHitEffectList = new Stack<GameObject>();
    private Stack<GameObject> seedHitEffectList = new Stack<GameObject>();
    private string dropEntry                    = string.Empty;
    /// <summary>
    /// Both arrays have one slot for each BallType value before End. SetBallTypePercent fills
    /// ballTypePerList with running weight totals and ballTypeNumList with each type's share of
    /// totalBallCount.
    /// </summary>
    private int[] ballTypePerList       = new int[Convert.ToInt32(BallType.End)];
    private int[] ballTypeNumList       = new int[Convert.ToInt32(BallType.End)];

    private int[] bombGoalCounts    = new int[Convert.ToInt32(BombType.End)];
    private int[] bombGoalCountsMax = new int[Convert.ToInt32(BombType.End)];

    private int[] starGoalCounts    = new int[Convert.ToInt32(BallType.End)];
    private int[] starGoalCountsMax = new int[Convert.ToInt32(BallType.End)];

    private int[] ufoGoalCounts     = new int[Convert.ToInt32(BallType.End)];

    private int[] jailGoalCounts    = new int[Convert.ToInt32(BallType.End)];

    private int[] timeBombGoalCounts = new int[Convert.ToInt32(BallType.End)];

    private int[] clearStarGoalCounts    = new int[Convert.ToInt32(BallType.End)];

    private List<int> ufoEntry = new List<int>();

    private List<int> timeBombEntry = new List<int>();

    private int[] bombCountDown = new int[3];

    private RankGameType rankGameType = RankGameType.End;

    /// <summary>
    /// Created once, so the ranked-mode pattern picks in SetBallTypePercent all draw from a single
    /// sequence.
    /// </summary>
    private System.Random rand = new System.Random();
    #endregion
    #region Animator
    [SerializeField]
    private Animator aniHitBoss;
    [SerializeField]
    private Animator aniPokkiTime;
    [SerializeField]
    private Animator aniBombDestroy;
    [SerializeField]
    private Animator aniHitBossBomb;
    [SerializeField]
    private Animator aniSelectBlack;
    #endregion
    #region Animator State Info
    private AnimatorStateInfo aniStateInfo;
    #endregion
    void Start()
    {
        
    }

    /// <summary>
    /// Touch input is polled on the fixed physics step rather than every frame. It runs only while
    /// play is enabled, no game-over or turn-delay wait is pending, and the stage is not cleared.
    /// </summary>
    void FixedUpdate()
    {
        if (isPlayable && !isWaitGameOver && !isWaitTurnDelay && !isStageClear)
        {
            CheckTouchInput();
        }
    }

    /// <summary>
    /// activeSelf reports only the button's own flag, so it can be true even when a parent is
    /// inactive.
    /// </summary>
    public bool IsActiveTutoFrameButton() { return objTutoFrameButton.activeSelf; }

    void SetBallTypePercent()
    {
        // Total number of balls for this stage and mission step; the per-type counts computed
        // below are shares of it.
        totalBallCount = DBManager.getInstance.GetBallCount(PlayerInfoManager.getInstance.StageNum, missionStep);

        int existBallCount = 0;
        for (int i = 0; i < starGoalCountsMax.Length; i++)
        {
            if (starGoalCountsMax[i] != 0)
            {
                existBallCount++;
            }
        }

        // Base weights from the stage data. A ranked game replaces them with one of the fixed
        // patterns below.
        int[] ballTypePers = DBManager.getInstance.GetStarPerList(PlayerInfoManager.getInstance.StageNum, missionStep);

        if (rankGameType != RankGameType.End)
        {
            if (rankGameType == RankGameType.Combo)
            {
                // Combo ranking picks one of five patterns. Each pattern leaves out one ball type
                // and gives the other four an equal weight of 200.
                switch (rand.Next(0, 5))
                {
                    case 0:
                        ballTypePers = new int[] { 0, 200, 200, 200, 200 };
                        break;
                    case 1:
                        ballTypePers = new int[] { 200, 0, 200, 200, 200 };
                        break;
                    case 2:
                        ballTypePers = new int[] { 200, 200, 0, 200, 200 };
                        break;
                    case 3:
                        ballTypePers = new int[] { 200, 200, 200, 0, 200 };
                        break;
                    default:
                        ballTypePers = new int[] { 200, 200, 200, 200, 0 };
                        break;
                }
            }
            else
            {
                // Other ranked modes pick one of ten patterns. Each leaves out two of the five
                // types, and together they cover every pair exactly once.
                switch (rand.Next(0, 10))
                {
                    case 0:
                        ballTypePers = new int[] { 0, 0, 200, 200, 200 };
                        break;
                    case 1:
                        ballTypePers = new int[] { 0, 200, 0, 200, 200 };
                        break;
                    case 2:
                        ballTypePers = new int[] { 0, 200, 200, 0, 200 };
                        break;
                    case 3:
                        ballTypePers = new int[] { 0, 200, 200, 200, 0 };
                        break;
                    case 4:
                        ballTypePers = new int[] { 200, 0, 0, 200, 200 };
                        break;
                    case 5:
                        ballTypePers = new int[] { 200, 0, 200, 0, 200 };
                        break;
                    case 6:
                        ballTypePers = new int[] { 200, 0, 200, 200, 0 };
                        break;
                    case 7:
                        ballTypePers = new int[] { 200, 200, 0, 0, 200 };
                        break;
                    case 8:
                        ballTypePers = new int[] { 200, 200, 0, 200, 0 };
                        break;
                    default:
                        ballTypePers = new int[] { 200, 200, 200, 0, 0 };
                        break;
                }
            }
        }

        // Counts 200 for every non-zero weight, whatever its actual value. For example,
        // {0,200,200,200,200} gives 800, so totalBallTypePer becomes 1/800.
        float totalBallTypePer = 0f;

        for (int i = 0; i < ballTypePers.Length; i++)
        {
            if (ballTypePers[i] != 0)
            {
                totalBallTypePer += 200f;
            }
        }

        // If every weight is zero, this is a float division by zero, which gives positive infinity
        // rather than throwing.
        totalBallTypePer = 1.0f / totalBallTypePer;

        for (int i = 0; i < ballTypePers.Length; i++)
        {
            float weightBoost = 1.0f;

            // Only weights above 200 can be boosted, by a factor of 1.3, and only after enough
            // failures for the stage range. That means at least 10 fails above stage 300, at least
            // 5 for stages 100 to 300, and at least 1 below stage 100.
            if (ballTypePers[i] > 200)
            {
                if (PlayerInfoManager.getInstance.StageNum > 300)
                {
                    if (failCount >= 10)
                    {
                        weightBoost *= 1.3f;
                    }
                }
                else if (PlayerInfoManager.getInstance.StageNum >= 100 && PlayerInfoManager.getInstance.StageNum <= 300)
                {
                    if (failCount >= 5)
                    {
                        weightBoost *= 1.3f;
                    }
                }
                else
                {
                    if (failCount >= 1)
                    {
                        weightBoost *= 1.3f;
                    }
                }
            }

            // Convert.ToInt32 rounds to the nearest integer, with halves going to even. For
            // example, a weight of 300 becomes 390 after the boost.
            ballTypePers[i] = Convert.ToInt32(ballTypePers[i] * weightBoost);

            // The divisor counts 200 per type, so weights above 200 get more than an even share.
            // With 40 balls and three non-zero weights (divisor 600), a weight of 200 gets 13.33,
            // rounded to 13, while a weight of 390 gets 26.
            ballTypeNumList[i] = Convert.ToInt32(ballTypePers[i] * totalBallCount * totalBallTypePer);

            // Builds a cumulative table. Weights {200,200,0,200,200} with the sum starting at 0
            // give 200, 400, 400, 600, 800, so a zero-weight type shares its boundary with the
            // type before it.
            ballTypePerSum += ballTypePers[i];

            // Covers stage data that returns more weights than there are ball types; the extra
            // entries still add to the sum.
            if (ballTypePerList.Length > i)
            {
                ballTypePerList[i] = ballTypePerSum;
            }
        }
    }

    /// <summary>
    /// Works out the star rating for a cleared stage, pays coins for newly reached stars, stores
    /// the best rating, and resets the saved fail count on every call.
    /// </summary>
    void SaveGameData()
    {
        // Best star count saved earlier for this stage, or 0 if none. It decides which stars count
        // as new.
        int stageStarCount = PlayerPrefs.GetInt(string.Format("Stage_{0}_Star", PlayerInfoManager.getInstance.StageNum), 0);

        // On turn-limited stages each remaining turn is worth two units; other limits use the
        // remaining time as is. For example, 4 turns left on stage 420 with a score of 4000 gives
        // 8 + 1 + 1 = 10 for GetStarNum.
        int bonusTime = limitType == LimitType.Turn ? leftTurn * 2 : leftTime;

        if (PlayerInfoManager.getInstance.StageNum > 400)
            bonusTime += 1;

        if (PlayerInfoManager.getInstance.Score >= 3500)
            bonusTime += 1;

        int starCount = PlayerInfoManager.getInstance.GetStarNum(bonusTime);

        // A ClearAllStar goal forces three stars before the retry penalty is applied, so a retried
        // clear of such a stage still ends with two.
        if (goalTypes.Contains(GoalType.ClearAllStar))
            starCount = 3;

        if (retryCount > 0)
            starCount--;

        // Clamped to the range 1 to 3, so a clear always earns at least one star, even after the
        // retry penalty.
        if (starCount > 3)
            starCount = 3;
        else if (starCount < 1)
            starCount = 1;


        // Coins are paid only for star positions at or above the saved count. Going from 1 saved
        // star to 3 pays 5 + 8 = 13, and repeating a rating already reached pays nothing.
        for (int i = 0; i < starCount; i++)
        {
            if (i >= stageStarCount)
            {
                switch (i)
                {
                    case 0:
                        GetCoin(3);
                        break;
                    case 1:
                        GetCoin(5);
                        break;
                    case 2:
                        GetCoin(8);
                        break;
                }
            }
        }

        // Only an improvement is written, so a worse rating never overwrites the best one.
        // AddStarReward receives just the difference, for example 2 when going from 1 star to 3.
        if (stageStarCount < starCount)
        {
            PlayerPrefs.SetInt(string.Format("Stage_{0}_Star", PlayerInfoManager.getInstance.StageNum), starCount);
            PlayerPrefs.Save();

            GameProgress.getInstance.InputData(PlayerInfoManager.getInstance.StageNum, starCount);

            PlayerInfoManager.getInstance.AddStarReward(starCount - stageStarCount);
        }

        // Runs whether or not the rating improved, so the boost in SetBallTypePercent starts over
        // after any clear.
        failCount = 0;
        PlayerPrefs.SetInt("FailCount", failCount);
        PlayerPrefs.Save();
    }

    void SetGameLimitType()
    {
        // Reads the limit type for this stage and mission step. limitType also decides whether
        // SaveGameData uses turns or time.
        limitType = DBManager.getInstance.GetLimitType(PlayerInfoManager.getInstance.StageNum, missionStep);

        UIManager.getInstance.SetGameLimitUI(limitType);

        // The shuffle gauge is shown only on turn-limited stages.
        objShuffleGauge.SetActive(limitType == LimitType.Turn);
    }

    void SetMapType()
    {
        // Data values 0 to 3 each pick a map type and background. Any other value falls back to
        // Normal with the normal background.
        switch (DBManager.getInstance.GetMapType(PlayerInfoManager.getInstance.StageNum, missionStep))
        {
            case (0):
                mapType = MapType.Normal;
                spriteBG.sprite = ResourceManager.getInstance.normalModeBG;
                break;
			case (1):
				mapType = MapType.Special1;
                spriteBG.sprite = ResourceManager.getInstance.normal2ModeBG;
				break;
			case (2):
				mapType = MapType.Special2;
                spriteBG.sprite = ResourceManager.getInstance.normal3ModeBG;
                break;
			case (3):
				mapType = MapType.Special3;
                spriteBG.sprite = ResourceManager.getInstance.normal4ModeBG;
                break;


			default:
                mapType = MapType.Normal;
                spriteBG.sprite = ResourceManager.getInstance.normalModeBG;
                break;
        }

		// At most one frame is active at a time, and the Normal map shows none.
		objBG1Frame.SetActive(mapType == MapType.Special1);
		objBG2Frame.SetActive(mapType == MapType.Special2);
		objBG3Frame.SetActive(mapType == MapType.Special3);

        // A stage with a drop goal gets the drop ground sprite; every other stage gets the normal
        // one.
        if (DBManager.getInstance.GetDropGoalCount(PlayerInfoManager.getInstance.StageNum, missionStep) > 0)
        {
            spriteGround.sprite = ResourceManager.getInstance.groundDropSprite;
        }
        else
        {
            spriteGround.sprite = ResourceManager.getInstance.groundNormalSprite;
        }
    }

    void SetGameGoalTypeMode()
    {
        // goalTypes is replaced as a whole, so goals from an earlier mission step do not carry
        // over. SaveGameData checks it for ClearAllStar.
        goalTypes = DBManager.getInstance.GetGoalType(PlayerInfoManager.getInstance.StageNum, missionStep);

        UIManager.getInstance.SetGameGoalUI(goalTypes);

        // The ranked goal UI is set from rankGameType on every call, including the End value used
        // outside ranked games.
        UIManager.getInstance.SetRankGameGoalUI(rankGameType);
    }
}
