using DataMaster;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The in-game HUD and popup controller of MainScene. GameMaster, PlayerInfoManager and AdManager
/// tell it what the player should see: goal counters, score, turns and time, rank records,
/// tutorial pages and hands, the result popups, item buttons and the short effects of play.
/// It keeps no game rules of its own; the numbers it draws are the ones it is given.
/// </summary>
public partial class UIManager : MonoBehaviour
{
    private static UIManager instance;

    public static UIManager getInstance
    {
        get
        {
            if (instance == null)
            {
                // Looked up only while the cache is empty. The HUD lives under the game's UI root,
                // so this finds nothing (null) while that root is switched off in the menu.
                instance = FindObjectOfType(typeof(UIManager)) as UIManager;
            }
            return instance;
        }
    }

    #region Frames and the force button
    // Dims the board behind the HUD during openings, clears and tutorials.
    [SerializeField]
    private GameObject objBlackFrame;
    // Dims the whole screen behind the shop and charge popups.
    [SerializeField]
    private GameObject objAllBlackFrame;
    [SerializeField]
    private GameObject objForceButton;
    // Glow on the force button when the board has no link left to make.
    [SerializeField]
    private GameObject objForceButtonEffect;
    // A layer above the black frame, so the force button can be taught while the board is dimmed.
    [SerializeField]
    private Transform transForceButtonFront;
    [SerializeField]
    private Image imageShuffleGauge;
    [SerializeField]
    private GameObject objJumpButton;
    #endregion

    #region Tutorial
    // Holds every tutorial page, hint, hand and description, so a pause can hide them in one go.
    [SerializeField]
    private GameObject objTutorialFrame;
    // Full tutorial pages, reached by the numbers GameMaster passes (up to 39).
    [SerializeField]
    private GameObject[] objTutoObjects = new GameObject[40];
    // Pages named by kind, one per DataMaster.TutoObjType.
    [SerializeField]
    private GameObject[] objTutoTypeObjects = new GameObject[2];
    // Small hint boxes that stay over the board during play (numbers up to 26).
    [SerializeField]
    private GameObject[] objTutoSmallObjects = new GameObject[27];
    // Hint boxes named by kind, one per DataMaster.TutoSmallObjType.
    [SerializeField]
    private GameObject[] objTutoSmallTypeObjects = new GameObject[1];
    // Spotlights around a board area, one per DataMaster.TutoFocusObjType.
    [SerializeField]
    private GameObject[] objTutoFocusObjects = new GameObject[2];
    // The picture caption of the hint box.
    [SerializeField]
    private GameObject objTutoImageText;
    // The written caption of the hint box, for the hints that explain in words.
    [SerializeField]
    private Text textTutorialDesc;
    [SerializeField]
    private GameObject objTutoHand;
    [SerializeField]
    private GameObject objTutoFocusHandFrame;
    [SerializeField]
    private GameObject objTutoMissionInfoHand;
    #endregion

    #region Goal panel
    // The normal stages' goal panel; rank modes show their own panel instead.
    [SerializeField]
    private GameObject objGoalPanel;
    // One slot per DataMaster.GoalType. The Star slot holds the five colour slots and the total
    // counter of the all-clear tutorial, the Special slot holds the four bomb slots, and the
    // ClearAllStar slot is the badge that asks for every ball of the marked colours.
    [SerializeField]
    private GameObject[] objGoalSlots = new GameObject[19];
    // Counter and check mark per DataMaster.GoalType. Star, Special and ClearAllStar count in their
    // colour and bomb slots, so their counters stay unused and their marks only come with a clear.
    [SerializeField]
    private Text[] textGoalCounts = new Text[19];
    [SerializeField]
    private GameObject[] objGoalClearMarks = new GameObject[19];
    // Colour slots, one per colour BallType (Yellow, Green, Blue, Puple, White).
    [SerializeField]
    private GameObject[] objStarSlots = new GameObject[5];
    [SerializeField]
    private Text[] textStarCounts = new Text[5];
    [SerializeField]
    private GameObject[] objStarClearMarks = new GameObject[5];
    // Marks a colour whose every ball must leave the board.
    [SerializeField]
    private GameObject[] objStarAllClearIcons = new GameObject[5];
    // The single total counter that replaces the colour slots in the all-clear tutorial.
    [SerializeField]
    private GameObject objAllStarSlot;
    [SerializeField]
    private Text textAllStarCount;
    [SerializeField]
    private GameObject objAllStarClearMark;
    // Bomb slots, one per BombType (S, M, L, XL).
    [SerializeField]
    private GameObject[] objSpecialSlots = new GameObject[(int)BombType.End];
    [SerializeField]
    private Text[] textSpecialCounts = new Text[(int)BombType.End];
    [SerializeField]
    private GameObject[] objSpecialClearMarks = new GameObject[(int)BombType.End];
    [SerializeField]
    private Image imageBossIcon;
    [SerializeField]
    private Text textBossHp;
    [SerializeField]
    private Image imageOverGoalIcon;
    [SerializeField]
    private Text textOverLine;
    [SerializeField]
    private Text textMissionNum;
    [SerializeField]
    private GameObject objMissionStepUI;
    [SerializeField]
    private Text textMissionStep;
    [SerializeField]
    private GameObject objMissionInfoPopup;
    [SerializeField]
    private Text textMissionInfoNum;
    [SerializeField]
    private Text textMissionInfoStep;
    [SerializeField]
    private Text textMissionInfoDesc;
    #endregion

    #region Score, turns and time
    [SerializeField]
    private Text textScore;
    [SerializeField]
    private Image imageScoreGauge;
    [SerializeField]
    private GameObject objScoreBarStar;
    [SerializeField]
    private GameObject objTurnUI;
    [SerializeField]
    private Text textLeftTurn;
    [SerializeField]
    private GameObject objTimeUI;
    [SerializeField]
    private Text textTimeCount;
    [SerializeField]
    private GameObject objWarningFrame;
    [SerializeField]
    private GameObject objTimeWarnChar;
    [SerializeField]
    private GameObject objStartUI;
    [SerializeField]
    private Text textStartLimit;
    [SerializeField]
    private GameObject objMoveMinusEffect;
    [SerializeField]
    private GameObject objMoveMinusMark;
    // Floating "+score" numbers over the board, used in turn.
    [SerializeField]
    private Text[] textScoreUps = new Text[20];
    [SerializeField]
    private Text textScoreUpExpect;
    #endregion

    #region Rank mode
    [SerializeField]
    private GameObject objRankGoalPanel;
    [SerializeField]
    private Text textRankTitle;
    [SerializeField]
    private GameObject objRankTopMark;
    [SerializeField]
    private GameObject objRankScoreUI;
    [SerializeField]
    private Text textRankTargetScore;
    [SerializeField]
    private Text textRankBestScore;
    [SerializeField]
    private Text textRankRushLevel;
    [SerializeField]
    private Text textRankRushScore;
    [SerializeField]
    private GameObject objRankLinkUI;
    [SerializeField]
    private Text textRankTargetLink;
    [SerializeField]
    private Text textRankBestLink;
    [SerializeField]
    private GameObject objRankComboUI;
    [SerializeField]
    private Text textRankTargetCombo;
    [SerializeField]
    private Text textRankBestCombo;
    [SerializeField]
    private GameObject objOverLinkGauge;
    [SerializeField]
    private Image imageOverLinkGauge;
    [SerializeField]
    private Text textOverLinkCount;
    [SerializeField]
    private GameObject objOverLinkIconGoal;
    [SerializeField]
    private GameObject objOverLinkIconRank;
    [SerializeField]
    private GameObject objRankGameWinText;
    #endregion

    #region Popups
    [SerializeField]
    private GameObject objContinuePopup;
    [SerializeField]
    private Text textContinueTitle;
    [SerializeField]
    private Text textContinueLimit;
    [SerializeField]
    private Text textContinueCost;
    [SerializeField]
    private GameObject objRankContinuePopup;
    [SerializeField]
    private Text textRankContinueTitle;
    [SerializeField]
    private Text textRankContinueScore;
    [SerializeField]
    private Text textRankContinueRecord;
    [SerializeField]
    private Text textRankContinueCost;
    [SerializeField]
    private GameObject objGameOverPopup;
    [SerializeField]
    private Text textGameOverTitle;
    [SerializeField]
    private Text textGameOverScore;
    [SerializeField]
    private GameObject objClearPopup;
    [SerializeField]
    private Text textClearTitle;
    [SerializeField]
    private Text textClearScore;
    [SerializeField]
    private Text textClearCoin;
    [SerializeField]
    private Image imageClearScoreGauge;
    [SerializeField]
    private GameObject[] objClearStars = new GameObject[3];
    // Stars earned above the stage's best so far.
    [SerializeField]
    private GameObject[] objClearNewStars = new GameObject[3];
    [SerializeField]
    private GameObject objClearGoldButton;
    [SerializeField]
    private GameObject objClearCharEffect;
    [SerializeField]
    private GameObject objRankClearPopup;
    [SerializeField]
    private Text textRankClearTitle;
    [SerializeField]
    private Text textRankClearScore;
    [SerializeField]
    private Text textRankClearRecord;
    [SerializeField]
    private GameObject objRankNewRecordMark;
    [SerializeField]
    private Text textRankClearDesc;
    [SerializeField]
    private GameObject objPausePopup;
    [SerializeField]
    private Text textPauseResume;
    [SerializeField]
    private Text textPauseRestart;
    [SerializeField]
    private GameObject objTipPopup;
    [SerializeField]
    private Image imageTip;
    [SerializeField]
    private Text textTipTitle;
    [SerializeField]
    private Text textTipPage;
    #endregion

    #region Items
    // Item buttons 0..4 in ItemType order (Hammer, Rainbow, Pallette, Bomb, BombM).
    [SerializeField]
    private GameObject[] objItemLocks = new GameObject[(int)ItemType.End];
    [SerializeField]
    private GameObject[] objItemButtonEffects = new GameObject[(int)ItemType.End];
    // Counts in ItemType order; the sixth (ItemType.End) is the shuffle item's count.
    [SerializeField]
    private Text[] textItemCounts = new Text[6];
    [SerializeField]
    private GameObject objItemInfoFrame;
    [SerializeField]
    private Text textItemInfoName;
    [SerializeField]
    private Text textItemInfoDesc;
    [SerializeField]
    private Text textItemInfoGuide;
    #endregion

    #region In-play effects
    // Pictures flying from the board to the goal panel, used in turn.
    [SerializeField]
    private Image[] imageReleaseEffects = new Image[30];
    // Praise after a long link, one per KillEffectType (Good, Excellent, Amazing, Perfect).
    [SerializeField]
    private Image[] imageChainEffects = new Image[4];
    [SerializeField]
    private GameObject objChainUI;
    [SerializeField]
    private Text textChainCount;
    [SerializeField]
    private GameObject objComboEffect;
    [SerializeField]
    private Text textComboCount;
    [SerializeField]
    private GameObject objBombBornExpect;
    [SerializeField]
    private Image imageBombBornExpect;
    // Floating damage numbers over UFOs and bosses, used in turn.
    [SerializeField]
    private Text[] textDamages = new Text[10];
    [SerializeField]
    private GameObject objHelpMark;
    [SerializeField]
    private GameObject[] objHelpMarkSigns = new GameObject[2];
    [SerializeField]
    private GameObject objLevelUpText;
    [SerializeField]
    private GameObject objFeverHand;
    [SerializeField]
    private GameObject objFeverTimeText;
    [SerializeField]
    private GameObject objTimeUpText;
    #endregion

    #region State
    // Effects step once a frame at the 60 fps HeadScene asks for, so their length holds on
    // simulated time as on a device.
    private const float effectTick = 1f / 60f;
    private readonly WaitForSeconds tickWait = new WaitForSeconds(effectTick);

    // Order of the single goal slots in the panel row, after the colour and bomb slots; the same
    // order as the mission info of the menu.
    private static readonly GoalType[] singleGoalOrder = {
        GoalType.Boss, GoalType.Rock, GoalType.Bat, GoalType.Ghost, GoalType.Jelly, GoalType.Frog,
        GoalType.Ice, GoalType.SpiderWeb, GoalType.Jail, GoalType.Reaper, GoalType.TimeBomb,
        GoalType.Drop, GoalType.UFO, GoalType.Over, GoalType.Score, GoalType.Combo };

    // Tints per colour BallType, then a neutral one (index 5) for bombs and mixed links.
    private static readonly Color[] effectColors = {
        new Color(1f, 0.9f, 0.1f), new Color(0.3f, 0.85f, 0.3f), new Color(0.25f, 0.55f, 1f),
        new Color(0.7f, 0.35f, 0.95f), new Color(1f, 1f, 1f), new Color(1f, 0.6f, 0.1f) };

    // The written caption for the hint boxes that ShowTextTutorialDesc is called for.
    private static readonly Dictionary<int, TextMaster.TextCode> tutoSmallTextCodes = new Dictionary<int, TextMaster.TextCode> {
        { 0, TextMaster.TextCode.Tutorial34 },    // first link of three
        { 1, TextMaster.TextCode.Tutorial3 },     // 6-7 link bomb
        { 2, TextMaster.TextCode.Tutorial4 },     // 8-9 link bomb
        { 3, TextMaster.TextCode.Tutorial5 },     // 10-14 link bomb
        { 9, TextMaster.TextCode.Tutorial6 },     // 15+ link bomb
        { 10, TextMaster.TextCode.Tutorial10 },   // spider web
        { 18, TextMaster.TextCode.Tutorial13 },   // UFO number
        { 24, TextMaster.TextCode.Tutorial35 } }; // second step of stage 1: a link of four

    private int uiScore;
    private int scoreMax;
    private LimitType limitType = LimitType.End;
    private int leftTurnShown;
    private int leftTimeShown;
    private int missionNum;
    private int missionStepMax;
    private int tutoSmallIndex = -1;
    private int tipIndex;
    private int overCountLine;
    private bool isTutoAllClear;
    private bool isForceButtonFront;
    private Transform forceButtonParent;
    private HashSet<GoalType> goalTypes = new HashSet<GoalType>();

    // What is left of each goal, as last drawn, so a clear mark can be decided later.
    private int[] goalLefts = new int[19];
    private int[] starLefts = new int[5];
    private bool[] isStarGoals = new bool[5];
    private bool[] isStarClearGoals = new bool[5];
    private bool[] isStarAllCleared = new bool[5];
    private int[] specialLefts = new int[(int)BombType.End];
    private bool[] isSpecialGoals = new bool[(int)BombType.End];

    private int releaseIndex;
    private Coroutine[] releaseRoutines = new Coroutine[30];
    private int scoreUpIndex;
    private Coroutine[] scoreUpRoutines = new Coroutine[20];
    private int damageIndex;
    private Coroutine[] damageRoutines = new Coroutine[10];
    private Coroutine handRoutine;
    private Coroutine scorePopRoutine;
    private Coroutine scoreExpectRoutine;
    private Coroutine startUIRoutine;
    private Coroutine limitRoutine;
    private Coroutine missionInfoRoutine;
    private Coroutine chainEffectRoutine;
    private Coroutine moveMinusRoutine;
    private Coroutine clearRoutine;
    // What is swelling right now, to be set back to its size if the swell is cut short.
    private List<Transform> popTargets = new List<Transform>();
    #endregion

    #region Lifecycle
    /// <summary>
    /// Called before each stage, retry and next mission: every popup, effect and tutorial piece
    /// goes away, so nothing of the last round is left on screen when the new one is drawn.
    /// </summary>
    public void Init()
    {
        HideAll();

        uiScore = 0;
        isTutoAllClear = false;
        tutoSmallIndex = -1;
        tipIndex = 0;
    }

    /// <summary>
    /// Called when the player leaves the stage; effects still running would otherwise come back
    /// with the HUD the next time it is switched on.
    /// </summary>
    public void DestroyManager()
    {
        HideAll();
    }

    private void HideAll()
    {
        StopAllCoroutines();
        handRoutine = null;
        for (int i = 0; i < popTargets.Count; i++)
            popTargets[i].localScale = Vector3.one;
        popTargets.Clear();

        ClearAllScoreUI();
        ClearAllReleaseEffect();
        ClearChainEffect();
        HideDamages();

        objBlackFrame.SetActive(false);
        objAllBlackFrame.SetActive(false);
        objForceButtonEffect.SetActive(false);

        HideTutoObject();
        HideTutoFocusObject();
        objTutorialFrame.SetActive(false);

        objMissionInfoPopup.SetActive(false);
        objWarningFrame.SetActive(false);
        textLeftTurn.color = Color.white;
        textTimeCount.color = Color.white;
        objTimeWarnChar.SetActive(false);
        objStartUI.SetActive(false);
        objMoveMinusEffect.SetActive(false);
        objMoveMinusMark.SetActive(false);

        objContinuePopup.SetActive(false);
        objRankContinuePopup.SetActive(false);
        objGameOverPopup.SetActive(false);
        objClearPopup.SetActive(false);
        objClearCharEffect.SetActive(false);
        objRankClearPopup.SetActive(false);
        objPausePopup.SetActive(false);
        objTipPopup.SetActive(false);

        for (int i = 0; i < objItemButtonEffects.Length; i++)
            objItemButtonEffects[i].SetActive(false);
        objItemInfoFrame.SetActive(false);

        objComboEffect.SetActive(false);
        objHelpMark.SetActive(false);
        objLevelUpText.SetActive(false);
        objFeverHand.SetActive(false);
        objFeverTimeText.SetActive(false);
        objTimeUpText.SetActive(false);
        objRankGameWinText.SetActive(false);
    }
    #endregion

    #region Frames and the force button
    public void SetActiveBlackFrame(bool active)
    {
        objBlackFrame.SetActive(active);
    }

    public void SetActiveAllBlackFrame(bool active)
    {
        objAllBlackFrame.SetActive(active);
    }

    public void SetActiveForceButton(bool active)
    {
        objForceButton.SetActive(active);
    }

    public void SetActiveForceButtonEffect(bool active)
    {
        objForceButtonEffect.SetActive(active);
    }

    public bool IsActivedForceButtonEffect()
    {
        return objForceButtonEffect.activeSelf;
    }

    /// <summary>
    /// Lifts the force button above the black frame while its tutorial dims the board. Its own
    /// parent is remembered, so MoveDefaultDepthForceButton can put it back.
    /// </summary>
    public void MoveFrontDepthForceButton()
    {
        if (isForceButtonFront)
            return;

        isForceButtonFront = true;
        forceButtonParent = objForceButton.transform.parent;
        objForceButton.transform.SetParent(transForceButtonFront);
    }

    public void MoveDefaultDepthForceButton()
    {
        if (!isForceButtonFront)
            return;

        isForceButtonFront = false;
        objForceButton.transform.SetParent(forceButtonParent);
    }

    /// <summary>
    /// The gauge holds two shuffles a turn (GameMaster refills it to 2), so 2 is a full bar.
    /// </summary>
    public void DrawShuffleGauge(float value)
    {
        imageShuffleGauge.fillAmount = Math.Max(0f, Math.Min(1f, value / 2f));
    }

    public void SetJumpButtonUI(bool active)
    {
        objJumpButton.SetActive(active);
    }
    #endregion

    #region Tutorial
    public void SetActiveTutorialFrame(bool active)
    {
        objTutorialFrame.SetActive(active);
    }

    public bool IsActivedTutorialFrame()
    {
        return objTutorialFrame.activeSelf;
    }

    /// <summary>
    /// Opens a numbered tutorial page. The hand taps on the page to show it waits for a touch;
    /// the pages that want no hand hide it right after.
    /// </summary>
    public void ShowTutoObject(int index)
    {
        ShowTutoPage(objTutoObjects[index]);
        PlayTutorialHandClick(objTutoObjects[index].transform.position);
    }

    /// <summary>
    /// Opens a page named by kind; its hand points at the button the page teaches.
    /// </summary>
    public void ShowTutoObject(TutoObjType type)
    {
        ShowTutoPage(objTutoTypeObjects[(int)type]);

        switch (type)
        {
            case TutoObjType.ForceButton:
                PlayTutorialHandClick(objForceButton.transform.position);
                break;
            case TutoObjType.ItemRainbow:
                PlayTutorialHandClick(objItemButtonEffects[(int)ItemType.Rainbow].transform.position);
                break;
        }
    }

    private void ShowTutoPage(GameObject page)
    {
        objTutorialFrame.SetActive(true);

        for (int i = 0; i < objTutoObjects.Length; i++)
            objTutoObjects[i].SetActive(false);
        for (int i = 0; i < objTutoTypeObjects.Length; i++)
            objTutoTypeObjects[i].SetActive(false);

        page.SetActive(true);
    }

    /// <summary>
    /// Ends the tutorial's pictures at once: pages, hint boxes, captions and hands.
    /// </summary>
    public void HideTutoObject()
    {
        for (int i = 0; i < objTutoObjects.Length; i++)
            objTutoObjects[i].SetActive(false);
        for (int i = 0; i < objTutoTypeObjects.Length; i++)
            objTutoTypeObjects[i].SetActive(false);

        HideTutoSmallObjects();
        tutoSmallIndex = -1;

        objTutoImageText.SetActive(false);
        textTutorialDesc.gameObject.SetActive(false);

        HideTutorialHand();
        objTutoMissionInfoHand.SetActive(false);
    }

    /// <summary>
    /// Shows a numbered hint box. A new hint starts with its picture caption only; the written
    /// one follows when ShowTextTutorialDesc asks for it.
    /// </summary>
    public void ShowTutoSmallObject(int index)
    {
        ShowTutoHint(objTutoSmallObjects[index]);
        tutoSmallIndex = index;
    }

    public void ShowTutoSmallObject(TutoSmallObjType type)
    {
        ShowTutoHint(objTutoSmallTypeObjects[(int)type]);
        tutoSmallIndex = -1;
    }

    private void ShowTutoHint(GameObject hint)
    {
        objTutorialFrame.SetActive(true);

        // A hint opens a new step: the last step's hand goes, or a bomb tutorial's hand, left on
        // when it only switched the frame off, would come back here over the spent bomb.
        HideTutorialHand();
        HideTutoSmallObjects();
        hint.SetActive(true);

        objTutoImageText.SetActive(true);
        textTutorialDesc.gameObject.SetActive(false);
    }

    private void HideTutoSmallObjects()
    {
        for (int i = 0; i < objTutoSmallObjects.Length; i++)
            objTutoSmallObjects[i].SetActive(false);
        for (int i = 0; i < objTutoSmallTypeObjects.Length; i++)
            objTutoSmallTypeObjects[i].SetActive(false);
    }

    public void ShowTutoFocusObject(TutoFocusObjType type)
    {
        objTutorialFrame.SetActive(true);

        for (int i = 0; i < objTutoFocusObjects.Length; i++)
            objTutoFocusObjects[i].SetActive(i == (int)type);
    }

    public void HideTutoFocusObject()
    {
        for (int i = 0; i < objTutoFocusObjects.Length; i++)
            objTutoFocusObjects[i].SetActive(false);
    }

    /// <summary>
    /// Rings the spot the hand points at, on the mission info hand while it shows, else on the
    /// tutorial hand.
    /// </summary>
    public void ShowTutoFocusHandFrame()
    {
        objTutorialFrame.SetActive(true);

        objTutoFocusHandFrame.transform.position = objTutoMissionInfoHand.activeSelf ?
            objTutoMissionInfoHand.transform.position : objTutoHand.transform.position;
        objTutoFocusHandFrame.SetActive(true);
    }

    /// <summary>
    /// Points at the mission step counter while the mission info popup is held open, and names the
    /// stage on the popup, since this tutorial teaches that a stage can hold several missions.
    /// </summary>
    public void ShowTutoMissionInfoHand(int stageNum)
    {
        objTutorialFrame.SetActive(true);

        textMissionInfoNum.text = GetMissionName(stageNum);
        objTutoMissionInfoHand.transform.position = objMissionStepUI.transform.position;
        objTutoMissionInfoHand.SetActive(true);
    }

    public void HideTutoMissionInfoHand()
    {
        objTutoMissionInfoHand.SetActive(false);
        objTutoFocusHandFrame.SetActive(false);
    }

    /// <summary>
    /// Writes out the hint box on screen; hints with no written text keep only their picture.
    /// </summary>
    public void ShowTextTutorialDesc()
    {
        TextMaster.TextCode code;
        if (!tutoSmallTextCodes.TryGetValue(tutoSmallIndex, out code))
            return;

        textTutorialDesc.text = GetText(code);
        textTutorialDesc.gameObject.SetActive(true);
    }

    public void HideTutorialDesc()
    {
        textTutorialDesc.gameObject.SetActive(false);
    }

    public void HideTutoImageText()
    {
        objTutoImageText.SetActive(false);
    }

    /// <summary>
    /// Drags the hand from one board point to another, again and again, until it is stopped.
    /// </summary>
    public void PlayTutorialHandMove(Vector3 from, Vector3 to, float duration)
    {
        StopHand();
        objTutorialFrame.SetActive(true);
        objTutoHand.transform.localScale = Vector3.one;
        objTutoHand.transform.position = from;
        objTutoHand.SetActive(true);
        handRoutine = StartCoroutine(MoveTutorialHand(from, to, duration));
    }

    private IEnumerator MoveTutorialHand(Vector3 from, Vector3 to, float duration)
    {
        int steps = Math.Max(1, (int)(duration / effectTick));
        WaitForSeconds rest = new WaitForSeconds(0.5f);
        while (true)
        {
            for (int i = 0; i <= steps; i++)
            {
                objTutoHand.transform.position = from + (to - from) * ((float)i / steps);
                yield return tickWait;
            }
            // A short rest at the end, so each drag reads as one stroke.
            yield return rest;
        }
    }

    public void StopTutorialHandMove()
    {
        StopHand();
        objTutoHand.SetActive(false);
    }

    /// <summary>
    /// Taps the hand on one point until it is stopped.
    /// </summary>
    public void PlayTutorialHandClick(Vector3 uiPos)
    {
        StopHand();
        objTutorialFrame.SetActive(true);
        objTutoHand.transform.position = uiPos;
        objTutoHand.SetActive(true);
        handRoutine = StartCoroutine(ClickTutorialHand());
    }

    private IEnumerator ClickTutorialHand()
    {
        WaitForSeconds half = new WaitForSeconds(0.3f);
        Vector3 pressed = new Vector3(0.85f, 0.85f, 1f);
        while (true)
        {
            objTutoHand.transform.localScale = pressed;
            yield return half;
            objTutoHand.transform.localScale = Vector3.one;
            yield return half;
        }
    }

    public void StopTutorialHandClick()
    {
        StopHand();
        objTutoHand.SetActive(false);
    }

    /// <summary>
    /// Follows a ball that moves on the board; the focus ring moves with the hand.
    /// </summary>
    public void SetPositionTutorialHandClick(Vector3 uiPos)
    {
        objTutoHand.transform.position = uiPos;
        if (objTutoFocusHandFrame.activeSelf && !objTutoMissionInfoHand.activeSelf)
            objTutoFocusHandFrame.transform.position = uiPos;
    }

    public void HideTutorialHand()
    {
        StopHand();
        objTutoHand.SetActive(false);
        objTutoFocusHandFrame.SetActive(false);
    }

    private void StopHand()
    {
        if (handRoutine != null)
            StopCoroutine(handRoutine);
        handRoutine = null;
        objTutoHand.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// The all-clear tutorial counts every colour into one goal, so the colour slots give way to a
    /// single total counter. Its number comes with the first ChangeAllStarGoalCount.
    /// </summary>
    public void SetTutoAllClear()
    {
        isTutoAllClear = true;

        objGoalSlots[(int)GoalType.Star].SetActive(true);
        for (int i = 0; i < objStarSlots.Length; i++)
            objStarSlots[i].SetActive(false);

        objAllStarSlot.SetActive(true);
        objAllStarClearMark.SetActive(false);

        SetPosCountSlots();
    }

    /// <summary>
    /// A board position as a position on the HUD canvas. The canvas overlays the screen, where a
    /// UI object's position is its screen pixel, so the camera's screen point is that position.
    /// </summary>
    public Vector3 ChangeUIVector(Vector3 worldPos)
    {
        return Camera.main.WorldToScreenPoint(worldPos);
    }
    #endregion

    #region Goal panel
    /// <summary>
    /// Opens the slots of the goals this mission has and closes the rest. The Init…Slots calls
    /// that follow fill them in.
    /// </summary>
    public void SetGameGoalUI(HashSet<GoalType> goalTypes)
    {
        this.goalTypes = goalTypes;

        for (int i = 0; i < objGoalSlots.Length; i++)
        {
            GoalType type = (GoalType)i;
            bool active = this.goalTypes.Contains(type);
            // The colour slots carry both the count goal and the clear-all goal.
            if (type == GoalType.Star)
                active = this.goalTypes.Contains(GoalType.Star) || this.goalTypes.Contains(GoalType.ClearAllStar);

            objGoalSlots[i].SetActive(active);
            objGoalClearMarks[i].SetActive(false);
        }

        objAllStarSlot.SetActive(false);
    }

    /// <summary>
    /// Lays the shown slots out in one row centred on the panel: colour slots, bomb slots, then
    /// the single goals. Up to five slots sit at the menu's mission info spacing (150 apart, 360
    /// wide at most); more close up to stay within that width.
    /// </summary>
    public void SetPosCountSlots()
    {
        List<Transform> slots = new List<Transform>();

        if (objGoalSlots[(int)GoalType.Star].activeSelf)
        {
            for (int i = 0; i < objStarSlots.Length; i++)
            {
                if (objStarSlots[i].activeSelf)
                    slots.Add(objStarSlots[i].transform);
            }
            if (objAllStarSlot.activeSelf)
                slots.Add(objAllStarSlot.transform);
        }

        if (objGoalSlots[(int)GoalType.Special].activeSelf)
        {
            for (int i = 0; i < objSpecialSlots.Length; i++)
            {
                if (objSpecialSlots[i].activeSelf)
                    slots.Add(objSpecialSlots[i].transform);
            }
        }

        for (int i = 0; i < singleGoalOrder.Length; i++)
        {
            if (objGoalSlots[(int)singleGoalOrder[i]].activeSelf)
                slots.Add(objGoalSlots[(int)singleGoalOrder[i]].transform);
        }

        float spacing = slots.Count > 1 ? Math.Min(150f, 360f / (slots.Count - 1)) : 0f;
        float left = -spacing * (slots.Count - 1) * 0.5f;
        for (int i = 0; i < slots.Count; i++)
            slots[i].localPosition = new Vector3(left + spacing * i, 0f, 0f);
    }

    /// <summary>
    /// Missions done out of the stage's missions; GameMaster counts steps from 0 and passes the
    /// last step's number as the maximum, and after the last clear it passes one past it.
    /// </summary>
    public void SetMissionStepUI(int missionStep, int missionStepMax)
    {
        this.missionStepMax = missionStepMax;

        objMissionStepUI.SetActive(missionStepMax > 0);
        textMissionStep.text = String.Format("{0}/{1}", Math.Min(missionStep, missionStepMax + 1), missionStepMax + 1);
    }

    public void SetMissionNum(int stageNum)
    {
        missionNum = stageNum;
        textMissionNum.text = GetMissionName(stageNum);
    }

    /// <summary>
    /// Shows which mission starts. It closes by itself while GameMaster waits before play; the
    /// stage that teaches chained missions keeps it open until its tutorial closes it.
    /// </summary>
    public void ShowMissionPlayInfo(int missionStep, bool isSpecialStage)
    {
        textMissionInfoNum.text = GetMissionName(missionNum);
        textMissionInfoStep.text = String.Format("{0}/{1}", missionStep + 1, missionStepMax + 1);
        textMissionInfoDesc.text = GetText(isSpecialStage ? TextMaster.TextCode.ChainMission : TextMaster.TextCode.TargetScore);
        objMissionInfoPopup.SetActive(true);

        StopRoutine(ref missionInfoRoutine);
        if (!isSpecialStage)
            missionInfoRoutine = StartCoroutine(HideAfter(objMissionInfoPopup, 1.5f));
    }

    public void HideMissionInfoPopup()
    {
        StopRoutine(ref missionInfoRoutine);
        objMissionInfoPopup.SetActive(false);
    }

    private string GetMissionName(int stageNum)
    {
        // Stages from 9000 up are the rank modes, as GameMaster counts them.
        if (stageNum >= 9000)
            return GetText(TextMaster.TextCode.RankMode);
        return String.Format("{0} {1}", GetText(TextMaster.TextCode.Level), stageNum);
    }

    /// <summary>
    /// Every shown goal is met when a mission clears, so every shown slot gets its mark; a new
    /// mission starts with none.
    /// </summary>
    public void SetActiveAllMissionClearMark(bool active)
    {
        for (int i = 0; i < objGoalClearMarks.Length; i++)
            objGoalClearMarks[i].SetActive(active && objGoalSlots[i].activeSelf);
        for (int i = 0; i < objStarClearMarks.Length; i++)
            objStarClearMarks[i].SetActive(active && objStarSlots[i].activeSelf);
        for (int i = 0; i < objSpecialClearMarks.Length; i++)
            objSpecialClearMarks[i].SetActive(active && objSpecialSlots[i].activeSelf);
        objAllStarClearMark.SetActive(active && objAllStarSlot.activeSelf);
    }

    /// <summary>
    /// One slot per colour with a count goal, a clear-all goal or both. Entries past the five
    /// colours have no slot.
    /// </summary>
    public void InitBallCountSlots(int[] goalList, int[] clearList)
    {
        for (int i = 0; i < objStarSlots.Length; i++)
        {
            isStarGoals[i] = i < goalList.Length && goalList[i] > 0;
            isStarClearGoals[i] = i < clearList.Length && clearList[i] > 0;
            isStarAllCleared[i] = false;
            starLefts[i] = isStarGoals[i] ? goalList[i] : 0;

            objStarSlots[i].SetActive(isStarGoals[i] || isStarClearGoals[i]);
            textStarCounts[i].gameObject.SetActive(isStarGoals[i]);
            objStarAllClearIcons[i].SetActive(isStarClearGoals[i]);
            objStarClearMarks[i].SetActive(false);
        }

        objAllStarSlot.SetActive(false);
    }

    public void SetBallCount(BallType type, int count)
    {
        int index = (int)type;
        if (index >= objStarSlots.Length)
            return;

        starLefts[index] = count;
        textStarCounts[index].text = count.ToString();
    }

    public void ChangeStarGoalCount(BallType type, int count, bool isAnim)
    {
        int index = (int)type;
        if (index >= objStarSlots.Length)
            return;

        starLefts[index] = count;
        textStarCounts[index].text = Math.Max(0, count).ToString();
        RefreshStarClearMark(index);

        if (isAnim)
            StartCoroutine(PopScale(objStarSlots[index].transform));
    }

    public void ChangeAllStarGoalCount(int count, bool isAnim)
    {
        textAllStarCount.text = Math.Max(0, count).ToString();
        objAllStarClearMark.SetActive(count <= 0);

        if (isAnim)
            StartCoroutine(PopScale(objAllStarSlot.transform));
    }

    /// <summary>
    /// Whether no ball of the colour is left on the board, for the clear-all goal.
    /// </summary>
    public void ChangeAllClearGoalCount(int index, bool isClear)
    {
        // GameMaster walks every BallType; only the colours have a slot.
        if (index >= objStarSlots.Length)
            return;

        isStarAllCleared[index] = isClear;
        RefreshStarClearMark(index);
    }

    private void RefreshStarClearMark(int index)
    {
        bool isCountDone = !isStarGoals[index] || starLefts[index] <= 0;
        bool isClearDone = !isStarClearGoals[index] || isStarAllCleared[index];
        objStarClearMarks[index].SetActive(objStarSlots[index].activeSelf && isCountDone && isClearDone);
    }

    public void InitBombCountSlots(int[] counts)
    {
        for (int i = 0; i < objSpecialSlots.Length; i++)
        {
            isSpecialGoals[i] = i < counts.Length && counts[i] > 0;
            specialLefts[i] = isSpecialGoals[i] ? counts[i] : 0;

            objSpecialSlots[i].SetActive(isSpecialGoals[i]);
            objSpecialClearMarks[i].SetActive(false);
        }
    }

    public void ChangeBombCount(BombType type, int count)
    {
        int index = (int)type;
        specialLefts[index] = count;
        textSpecialCounts[index].text = Math.Max(0, count).ToString();
        objSpecialClearMarks[index].SetActive(isSpecialGoals[index] && count <= 0);
    }

    public void InitRockCountSlots(int count) { InitGoalSlot(GoalType.Rock, count); }
    public void ChangeRockGoalCount(int count, bool isAnim) { ChangeGoalCount(GoalType.Rock, count, isAnim); }

    public void InitBatCountSlots(int count) { InitGoalSlot(GoalType.Bat, count); }
    public void ChangeBatGoalCount(int count, bool isAnim) { ChangeGoalCount(GoalType.Bat, count, isAnim); }

    public void InitGhostCountSlots(int count) { InitGoalSlot(GoalType.Ghost, count); }
    public void ChangeGhostGoalCount(int count, bool isAnim) { ChangeGoalCount(GoalType.Ghost, count, isAnim); }

    public void InitJellyCountSlots(int count) { InitGoalSlot(GoalType.Jelly, count); }
    public void ChangeJellyGoalCount(int count, bool isAnim) { ChangeGoalCount(GoalType.Jelly, count, isAnim); }

    public void InitFrogCountSlots(int count) { InitGoalSlot(GoalType.Frog, count); }
    public void ChangeFrogGoalCount(int count, bool isAnim = false) { ChangeGoalCount(GoalType.Frog, count, isAnim); }

    public void InitIceCountSlots(int count) { InitGoalSlot(GoalType.Ice, count); }
    public void ChangeIceGoalCount(int count, bool isAnim = false) { ChangeGoalCount(GoalType.Ice, count, isAnim); }

    public void InitWebCountSlots(int count) { InitGoalSlot(GoalType.SpiderWeb, count); }
    public void ChangeWebGoalCount(int count, bool isAnim = false) { ChangeGoalCount(GoalType.SpiderWeb, count, isAnim); }

    public void InitJailCountSlots(int count) { InitGoalSlot(GoalType.Jail, count); }
    public void ChangeJailGoalCount(int count, bool isAnim = false) { ChangeGoalCount(GoalType.Jail, count, isAnim); }

    public void InitReaperCountSlots(int count) { InitGoalSlot(GoalType.Reaper, count); }
    public void ChangeReaperGoalCount(int count, bool isAnim = false) { ChangeGoalCount(GoalType.Reaper, count, isAnim); }

    public void InitTimeBombCountSlots(int count) { InitGoalSlot(GoalType.TimeBomb, count); }
    public void ChangeTimeBombGoalCount(int count, bool isAnim = false) { ChangeGoalCount(GoalType.TimeBomb, count, isAnim); }

    public void InitDropCountSlots(int count) { InitGoalSlot(GoalType.Drop, count); }
    public void ChangeDropGoalCount(int count, bool isAnim = false) { ChangeGoalCount(GoalType.Drop, count, isAnim); }

    public void InitUFOCountSlots(int count) { InitGoalSlot(GoalType.UFO, count); }
    public void ChangeUFOGoalCount(int count, bool isAnim = false) { ChangeGoalCount(GoalType.UFO, count, isAnim); }

    /// <summary>
    /// The over goal asks for links longer than a line; its icon shows that line, picked as the
    /// menu's mission info picks it (lines 4..15, then 20, 25 and 30).
    /// </summary>
    public void InitOverCountSlots(int leftOver, int overCountLine)
    {
        this.overCountLine = overCountLine;
        InitGoalSlot(GoalType.Over, leftOver);

        int iconIndex = 0;
        if (overCountLine >= 4 && overCountLine <= 15)
            iconIndex = overCountLine - 4;
        else if (overCountLine == 20)
            iconIndex = 12;
        else if (overCountLine == 25)
            iconIndex = 13;
        else if (overCountLine == 30)
            iconIndex = 14;

        imageOverGoalIcon.sprite = ResourceManager.getInstance.overGoalSprite[iconIndex];
        textOverLine.text = overCountLine.ToString();

        objOverLinkIconGoal.SetActive(true);
        objOverLinkIconRank.SetActive(false);
    }

    public void ChangeOverGoalCount(int count, bool isAnim = false) { ChangeGoalCount(GoalType.Over, count, isAnim); }

    /// <summary>
    /// The boss slot's icon tells which boss comes: '0' plain, '1' water, '2' ice, and 'A', 'B',
    /// 'C' for a shield that only a small, medium or large bomb breaks; the same icons as the
    /// menu's mission info.
    /// </summary>
    public void InitBossHpSlots(int bossCount, char hpType)
    {
        InitGoalSlot(GoalType.Boss, bossCount);
        SetGoalCount(GoalType.Boss, bossCount);

        int iconIndex = 0;
        switch (hpType)
        {
            case '1': iconIndex = 1; break;
            case '2': iconIndex = 2; break;
            case 'A': iconIndex = 3; break;
            case 'B': iconIndex = 4; break;
            case 'C': iconIndex = 5; break;
        }

        imageBossIcon.sprite = ResourceManager.getInstance.goalInfoBossIconSprites[iconIndex];
    }

    /// <summary>
    /// leftBoss counts the bosses still to come, without the one on the board, so the slot keeps
    /// the count InitBossHpSlots and SetTargetBossCount (a boss fell) give it.
    /// </summary>
    public void SetBosssGoalUI(int leftBoss, int bossHp)
    {
        textBossHp.text = Math.Max(0, bossHp).ToString();
    }

    public void SetTargetBossCount(int count)
    {
        ChangeGoalCount(GoalType.Boss, count, true);
    }

    public void SetTargetComboCount(int count)
    {
        InitGoalSlot(GoalType.Combo, count);
        SetGoalCount(GoalType.Combo, count);
    }

    /// <summary>
    /// Combos count up, so the slot keeps its target and only gets its mark.
    /// </summary>
    public void ChangeComboGoalClear()
    {
        goalLefts[(int)GoalType.Combo] = 0;
        objGoalClearMarks[(int)GoalType.Combo].SetActive(objGoalSlots[(int)GoalType.Combo].activeSelf);
    }

    /// <summary>
    /// GameMaster calls this when a goal of the panel is met; every shown goal with nothing left,
    /// the score goal among them, gets its mark.
    /// </summary>
    public void SetClearScoreGoalUI()
    {
        for (int i = 0; i < singleGoalOrder.Length; i++)
        {
            int index = (int)singleGoalOrder[i];
            if (objGoalSlots[index].activeSelf && goalLefts[index] <= 0)
                objGoalClearMarks[index].SetActive(true);
        }
    }

    /// <summary>
    /// A bomb made for a bomb goal flies to its bomb slot; a beaten boss flies to the boss slot.
    /// </summary>
    public void ShowGoalChangeEffect(Ball ball, BombType bombType)
    {
        Transform slot = bombType == BombType.End ?
            objGoalSlots[(int)GoalType.Boss].transform : objSpecialSlots[(int)bombType].transform;

        PlayReleaseEffect(ball.SpriteBall, ChangeUIVector(ball.transform.position), slot, null, 0);
    }

    private void InitGoalSlot(GoalType type, int count)
    {
        int index = (int)type;
        goalLefts[index] = count;
        objGoalSlots[index].SetActive(count > 0 || goalTypes.Contains(type));
        objGoalClearMarks[index].SetActive(false);
    }

    private void ChangeGoalCount(GoalType type, int count, bool isAnim)
    {
        SetGoalCount(type, count);

        if (count <= 0)
            objGoalClearMarks[(int)type].SetActive(objGoalSlots[(int)type].activeSelf);

        if (isAnim)
            StartCoroutine(PopScale(objGoalSlots[(int)type].transform));
    }

    private void SetGoalCount(GoalType type, int count)
    {
        goalLefts[(int)type] = count;
        textGoalCounts[(int)type].text = Math.Max(0, count).ToString();
    }
    #endregion
}
