using DataMaster;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public partial class UIManager : MonoBehaviour
{
    #region Score, turns and time
    /// <summary>
    /// The score the HUD shows. GameMaster's ScoreCounter walks it toward the real score in
    /// shrinking steps, so the number rolls instead of jumping.
    /// </summary>
    public int UiScore { get { return uiScore; } }

    public void DrawScore(int score)
    {
        uiScore = score;
        DrawScoreText();
    }

    public void DrawScoreWithEffect(int step)
    {
        uiScore += step;
        DrawScoreText();

        StopRoutine(ref scorePopRoutine);
        scorePopRoutine = StartCoroutine(PopScale(textScore.transform));
    }

    private void DrawScoreText()
    {
        textScore.text = uiScore.ToString();
        imageScoreGauge.fillAmount = scoreMax > 0 ? Math.Max(0f, Math.Min(1f, (float)uiScore / scoreMax)) : 0f;
    }

    public void SetMaxScore(int scoreMax)
    {
        this.scoreMax = scoreMax;
        DrawScoreText();
    }

    /// <summary>
    /// The score goal's slot counts down what is still missing; GameMaster passes the goal at the
    /// start and the goal less the score as play goes on.
    /// </summary>
    public void SetTargetScore(int scoreGoal)
    {
        InitGoalSlot(GoalType.Score, scoreGoal);
        SetGoalCount(GoalType.Score, scoreGoal);
    }

    public void ShowScoreBarStar(bool active)
    {
        objScoreBarStar.SetActive(active);
    }

    /// <summary>
    /// A "+score" number rising from the board where points were made.
    /// </summary>
    public void ShowScoreUpUI(Vector3 worldPos, int score, int colorIndex = 0)
    {
        ShowFloatText(textScoreUps, scoreUpRoutines, ref scoreUpIndex, "+" + score, ChangeUIVector(worldPos), GetEffectColor(colorIndex));
    }

    /// <summary>
    /// What a whole link is worth, over the ball it ended on, in the link's colour (5 for bombs).
    /// </summary>
    public void DrawScoreUpExpect(int score, Vector3 worldPos, int colorIndex)
    {
        textScoreUpExpect.text = "+" + score;
        textScoreUpExpect.color = GetEffectColor(colorIndex);
        textScoreUpExpect.transform.position = ChangeUIVector(worldPos);
        textScoreUpExpect.gameObject.SetActive(true);

        StopRoutine(ref scoreExpectRoutine);
        scoreExpectRoutine = StartCoroutine(HideAfter(textScoreUpExpect.gameObject, 0.8f));
    }

    public void ClearAllScoreUI()
    {
        for (int i = 0; i < textScoreUps.Length; i++)
        {
            StopRoutine(ref scoreUpRoutines[i]);
            textScoreUps[i].gameObject.SetActive(false);
        }

        StopRoutine(ref scoreExpectRoutine);
        textScoreUpExpect.gameObject.SetActive(false);
    }

    public void SetGameLimitUI(LimitType limitType)
    {
        this.limitType = limitType;
        objTurnUI.SetActive(limitType == LimitType.Turn);
        objTimeUI.SetActive(limitType == LimitType.Time);
    }

    public void DrawLeftTurn(int leftTurn)
    {
        StopRoutine(ref limitRoutine);
        leftTurnShown = leftTurn;
        textLeftTurn.text = Math.Max(0, leftTurn).ToString();
    }

    public void DrawTimeCount(int leftTime)
    {
        StopRoutine(ref limitRoutine);
        leftTimeShown = leftTime;
        textTimeCount.text = Math.Max(0, leftTime).ToString();
    }

    /// <summary>
    /// The start banner with the turns or seconds the player has. It comes after the given delay,
    /// which GameMaster matches with its own wait before play, and stays one second.
    /// </summary>
    public void ShowStartUI(float delay)
    {
        StopRoutine(ref startUIRoutine);
        objStartUI.SetActive(false);
        startUIRoutine = StartCoroutine(PlayStartUI(delay));
    }

    private IEnumerator PlayStartUI(float delay)
    {
        if (delay > 0f)
            yield return new WaitForSeconds(delay);

        textStartLimit.text = (limitType == LimitType.Time ? leftTimeShown : leftTurnShown).ToString();
        objStartUI.SetActive(true);
        StartCoroutine(PopScale(objStartUI.transform));

        yield return new WaitForSeconds(1f);
        objStartUI.SetActive(false);
        startUIRoutine = null;
    }

    /// <summary>
    /// Few turns or seconds left: the frame flashes and the running-out counter turns red.
    /// </summary>
    public void ShowWarning(LimitType limitType)
    {
        objWarningFrame.SetActive(true);
        textLeftTurn.color = limitType == LimitType.Turn ? Color.red : Color.white;
        textTimeCount.color = limitType == LimitType.Time ? Color.red : Color.white;
    }

    public void HideWarning()
    {
        objWarningFrame.SetActive(false);
        textLeftTurn.color = Color.white;
        textTimeCount.color = Color.white;
    }

    public void ShowTimeWarnCharEffect()
    {
        objTimeWarnChar.SetActive(true);
        StartCoroutine(HideAfter(objTimeWarnChar, 2f));
    }

    /// <summary>
    /// After a clear, the turns or seconds left are spent on bonus bombs, so the counter runs down
    /// to zero in about a second.
    /// </summary>
    public void ShowLimitDiscount()
    {
        StopRoutine(ref limitRoutine);
        limitRoutine = StartCoroutine(PlayLimitDiscount());
    }

    private IEnumerator PlayLimitDiscount()
    {
        bool isTime = limitType == LimitType.Time;
        int left = isTime ? leftTimeShown : leftTurnShown;
        int step = Math.Max(1, left / 20);
        WaitForSeconds delay = new WaitForSeconds(0.05f);

        while (left > 0)
        {
            left = Math.Max(0, left - step);
            if (isTime)
            {
                leftTimeShown = left;
                textTimeCount.text = left.ToString();
            }
            else
            {
                leftTurnShown = left;
                textLeftTurn.text = left.ToString();
            }
            yield return delay;
        }
        limitRoutine = null;
    }

    /// <summary>
    /// The force button costs a turn when the board still had a link; a "-1" shows on the turns.
    /// </summary>
    public void ShowMoveMinusEffect(bool active)
    {
        StopRoutine(ref moveMinusRoutine);
        objMoveMinusEffect.SetActive(active);
        if (active)
            moveMinusRoutine = StartCoroutine(HideAfter(objMoveMinusEffect, 1f));
    }

    public void SetVisibleMoveMinusMark(bool active)
    {
        objMoveMinusMark.SetActive(active);
    }
    #endregion

    #region Rank mode
    /// <summary>
    /// Rank modes have no mission goals; their panel shows the record to beat for the mode's
    /// measure instead (score, longest link or combo).
    /// </summary>
    public void SetRankGameGoalUI(RankGameType rankGameType)
    {
        bool isRank = rankGameType != RankGameType.End;
        objRankGoalPanel.SetActive(isRank);
        objGoalPanel.SetActive(!isRank);

        objRankScoreUI.SetActive(rankGameType == RankGameType.TurnScore || rankGameType == RankGameType.TimeScore);
        objRankLinkUI.SetActive(rankGameType == RankGameType.TurnLink || rankGameType == RankGameType.TimeLink);
        objRankComboUI.SetActive(rankGameType == RankGameType.Combo);

        if (isRank)
            textRankTitle.text = GetText(GetRankDescCode(rankGameType));
    }

    public void ShowRankTopMark(bool active)
    {
        objRankTopMark.SetActive(active);
    }

    public void SetTargetRankScore(int score)
    {
        textRankTargetScore.text = score.ToString();
    }

    public void SetBestRankScore(int record)
    {
        textRankBestScore.text = record.ToString();
    }

    public void SetTargetRankLink(int maxLinkCount)
    {
        textRankTargetLink.text = maxLinkCount.ToString();
    }

    public void SetBestRankLink(int record)
    {
        textRankBestLink.text = record.ToString();
    }

    /// <summary>
    /// The rush level and the score the next level takes.
    /// </summary>
    public void SetTargetRankRush(int rushLevel, int rushScore)
    {
        textRankRushLevel.text = String.Format("{0} {1}", GetText(TextMaster.TextCode.Level), rushLevel);
        textRankRushScore.text = rushScore.ToString();
    }

    public void SetTargetRankCombo(int comboCount)
    {
        textRankTargetCombo.text = comboCount.ToString();
    }

    public void SetBestRankCombo(int record)
    {
        textRankBestCombo.text = record.ToString();
    }

    public void SetActiveOverLinkGauge(bool active)
    {
        objOverLinkGauge.SetActive(active);
    }

    /// <summary>
    /// How long the link being drawn is against the line it has to pass. A zero line shows an
    /// empty gauge.
    /// </summary>
    public void SetOverLinkGauge(int count, int overCountLine)
    {
        this.overCountLine = overCountLine;
        imageOverLinkGauge.fillAmount = overCountLine > 0 ? Math.Min(1f, (float)count / overCountLine) : 0f;
        textOverLinkCount.text = String.Format("{0}/{1}", count, overCountLine);
    }

    /// <summary>
    /// In the link rank modes the gauge measures against the best link, so it wears the rank icon.
    /// </summary>
    public void SetOverLinkGaugeIconRank()
    {
        objOverLinkIconGoal.SetActive(false);
        objOverLinkIconRank.SetActive(true);
    }

    public void ResetOverLinkGauge()
    {
        SetOverLinkGauge(0, overCountLine);
    }

    /// <summary>
    /// The rank result: the result rolls up, and the record shown is the new one when it was
    /// beaten; otherwise the player is asked to try for it.
    /// </summary>
    public void ShowRankStageClearUI(RankGameType rankGameType, bool isNewRecord, int score, int scoreRecord)
    {
        textRankClearTitle.text = GetText(GetRankDescCode(rankGameType));
        textRankClearRecord.text = (isNewRecord ? score : scoreRecord).ToString();
        objRankNewRecordMark.SetActive(isNewRecord);
        textRankClearDesc.text = GetText(TextMaster.TextCode.ChallengeNewRecord);
        textRankClearDesc.gameObject.SetActive(!isNewRecord);
        objRankClearPopup.SetActive(true);

        StopRoutine(ref clearRoutine);
        clearRoutine = StartCoroutine(RollNumber(textRankClearScore, score));
    }

    public void SetRankGameWinTextAnim(bool active)
    {
        objRankGameWinText.SetActive(active);
        if (active)
            StartCoroutine(PopScale(objRankGameWinText.transform));
    }

    public void SetActiveRankGameWinText(bool active)
    {
        objRankGameWinText.SetActive(active);
    }

    public bool IsActivedRankClearPopup()
    {
        return objRankClearPopup.activeSelf;
    }

    public bool IsActivedRankContinuePopup()
    {
        return objRankContinuePopup.activeSelf;
    }

    private TextMaster.TextCode GetRankDescCode(RankGameType rankGameType)
    {
        // RankModeDesc1..5 follow the RankGameType order (score, link, score, link, combo).
        return (TextMaster.TextCode)((int)TextMaster.TextCode.RankModeDesc1 + (int)rankGameType);
    }
    #endregion

    #region Popups
    /// <summary>
    /// A lost round offers a continue. Normal stages show what a continue gives back and what it
    /// costs (as GameMaster.Continue and OnClickedContinueButton give and take); rank modes show
    /// the result so far against the record.
    /// </summary>
    public void ShowGameContinueUI(LimitType limitType, RankGameType rankGameType, int record, int score)
    {
        if (rankGameType == RankGameType.End)
        {
            textContinueTitle.text = GetText(TextMaster.TextCode.MissionFailed);
            textContinueLimit.text = limitType == LimitType.Time ? "+15" : "+5";
            textContinueCost.text = "500";
            objContinuePopup.SetActive(true);
        }
        else
        {
            textRankContinueTitle.text = GetText(GetRankDescCode(rankGameType));
            textRankContinueScore.text = score.ToString();
            textRankContinueRecord.text = record.ToString();
            textRankContinueCost.text = "1000";
            objRankContinuePopup.SetActive(true);
        }
    }

    public void HideGameContinueUI()
    {
        objContinuePopup.SetActive(false);
        objRankContinuePopup.SetActive(false);
    }

    public bool IsActivedContinuePopup()
    {
        return objContinuePopup.activeSelf;
    }

    public void ShowGameOverUI()
    {
        textGameOverTitle.text = GetText(TextMaster.TextCode.Fail);
        textGameOverScore.text = PlayerInfoManager.getInstance.Score.ToString();
        objGameOverPopup.SetActive(true);
    }

    public bool IsActivedGameOverPopup()
    {
        return objGameOverPopup.activeSelf;
    }

    /// <summary>
    /// The clear result: score and coins roll up, then the stars light one by one; stars above
    /// the stage's best so far are marked new. The gold button offers a reward ad once.
    /// </summary>
    public void ShowStageClearUI(int score, int scoreMax, int getCoin, int getStarNum, int stageStarNum)
    {
        textClearTitle.text = String.Format("{0} {1}", GetMissionName(missionNum), GetText(TextMaster.TextCode.Clear));
        textClearScore.text = "0";
        textClearCoin.text = "0";
        imageClearScoreGauge.fillAmount = 0f;
        for (int i = 0; i < objClearStars.Length; i++)
        {
            objClearStars[i].SetActive(false);
            objClearNewStars[i].SetActive(false);
        }
        objClearGoldButton.SetActive(true);
        objClearPopup.SetActive(true);

        StopRoutine(ref clearRoutine);
        clearRoutine = StartCoroutine(PlayStageClear(score, scoreMax, getCoin, getStarNum, stageStarNum));
    }

    private IEnumerator PlayStageClear(int score, int scoreMax, int getCoin, int getStarNum, int stageStarNum)
    {
        int steps = (int)(1f / effectTick);
        for (int i = 1; i <= steps; i++)
        {
            textClearScore.text = ((long)score * i / steps).ToString();
            textClearCoin.text = ((long)getCoin * i / steps).ToString();
            imageClearScoreGauge.fillAmount = scoreMax > 0 ? Math.Min(1f, (float)score * i / steps / scoreMax) : 0f;
            yield return tickWait;
        }

        WaitForSeconds starDelay = new WaitForSeconds(0.3f);
        for (int i = 0; i < objClearStars.Length && i < getStarNum; i++)
        {
            objClearStars[i].SetActive(true);
            objClearNewStars[i].SetActive(i >= stageStarNum);
            // The star reward counter, lowered by the new stars at the clear, counts each back.
            if (i >= stageStarNum)
                PlayerInfoManager.getInstance.ChangeStarRewardTextGame(1);
            yield return starDelay;
        }
        clearRoutine = null;
    }

    public bool IsActivedClearPopup()
    {
        return objClearPopup.activeSelf;
    }

    public void SetActiveGameClearFrame(bool active)
    {
        objClearPopup.SetActive(active);
    }

    public void ShowClearCharEffect()
    {
        objClearCharEffect.SetActive(true);
        StartCoroutine(HideAfter(objClearCharEffect, 2f));
    }

    public void ShowGamePauseUI()
    {
        textPauseResume.text = GetText(TextMaster.TextCode.Resume);
        textPauseRestart.text = GetText(TextMaster.TextCode.Restart);
        objPausePopup.SetActive(true);
    }

    public void HideGamePauseUI()
    {
        objPausePopup.SetActive(false);
    }

    public bool IsActivedPausePopup()
    {
        return objPausePopup.activeSelf;
    }

    /// <summary>
    /// The tips open on their first page.
    /// </summary>
    public void SetActiveTipPopup(bool active)
    {
        if (active)
        {
            tipIndex = 0;
            DrawTipFrame();
        }
        objTipPopup.SetActive(active);
    }

    /// <summary>
    /// Next tip page, back to the first after the last.
    /// </summary>
    public void ChangeTipFrame()
    {
        int count = ResourceManager.getInstance.tipSprites.Length;
        tipIndex = (tipIndex + 1) % count;
        DrawTipFrame();
    }

    private void DrawTipFrame()
    {
        Sprite[] sprites = ResourceManager.getInstance.tipSprites;
        imageTip.sprite = sprites[tipIndex];
        textTipTitle.text = GetText(TextMaster.TextCode.Tip);
        textTipPage.text = String.Format("{0}/{1}", tipIndex + 1, sprites.Length);
    }

    public bool IsActivedTipPopup()
    {
        return objTipPopup.activeSelf;
    }

    /// <summary>
    /// AdManager calls this once a reward ad asked for from the clear popup has paid out: the
    /// reward is taken, so its button goes.
    /// </summary>
    public void OnClickedClearGoldButton()
    {
        objClearGoldButton.SetActive(false);
    }
    #endregion

    #region Items
    /// <summary>
    /// A locked item button wears its lock; tutorials lock all five while they teach something
    /// else.
    /// </summary>
    public void SetItemButton(int itemIndex, bool enable)
    {
        objItemLocks[itemIndex].SetActive(!enable);
    }

    /// <summary>
    /// The glow on the item the player has picked and not used yet.
    /// </summary>
    public void SetItemButtonEffect(int itemIndex, bool active)
    {
        objItemButtonEffects[itemIndex].SetActive(active);
    }

    public void SetItemCountText(ItemType itemType, int count)
    {
        textItemCounts[(int)itemType].text = count.ToString();
    }

    /// <summary>
    /// What the picked item does and what to touch next.
    /// </summary>
    public void ShowItemInfoFrame(ItemType itemType)
    {
        TextMaster.TextCode nameCode;
        TextMaster.TextCode descCode;
        TextMaster.TextCode guideCode = TextMaster.TextCode.SelectItem;

        switch (itemType)
        {
            case ItemType.Hammer:
                nameCode = TextMaster.TextCode.ItemHammer;
                descCode = TextMaster.TextCode.ItemHammerText;
                guideCode = TextMaster.TextCode.SelectBreakBall;
                break;
            case ItemType.Rainbow:
                nameCode = TextMaster.TextCode.ItemRainbow;
                descCode = TextMaster.TextCode.ItemRainbowText;
                guideCode = TextMaster.TextCode.SelectReplaceBall;
                break;
            case ItemType.Pallette:
                nameCode = TextMaster.TextCode.ItemColorLight;
                descCode = TextMaster.TextCode.ItemColorLightText;
                break;
            case ItemType.BombM:
                nameCode = TextMaster.TextCode.ItemBombM;
                descCode = TextMaster.TextCode.ItemBombMText;
                break;
            case ItemType.End:
                // The sixth item, counted under End, is the shuffle.
                nameCode = TextMaster.TextCode.ItemShuffle;
                descCode = TextMaster.TextCode.ItemShuffleText;
                break;
            default:
                nameCode = TextMaster.TextCode.ItemBomb;
                descCode = TextMaster.TextCode.ItemBombText;
                break;
        }

        textItemInfoName.text = GetText(nameCode);
        textItemInfoDesc.text = GetText(descCode);
        textItemInfoGuide.text = GetText(guideCode);
        objItemInfoFrame.SetActive(true);
    }

    public void HideItemInfoFrame()
    {
        objItemInfoFrame.SetActive(false);
    }
    #endregion

    #region In-play effects
    /// <summary>
    /// A picture flies from a ball on the board: a freed ball to its goal slot, curving off to the
    /// side GameMaster picked for the batch; a ball turning another into a new kind (a frog, ice)
    /// straight to that ball; a bomb at the boss to the boss. A given sprite (the drop seeds) is
    /// flown instead of the ball's own, and a bomb flies as its bomb sprite. In the all-clear
    /// tutorial every colour goes to the one total counter.
    /// </summary>
    public void ShowReleaseEffect(Ball ball, Ball target, bool isGoToLeft, bool isClassChange = false, BombType bombType = BombType.End, Sprite sprite = null, bool isTutoAllClear = false)
    {
        Sprite image = sprite;
        if (image == null)
            image = bombType != BombType.End ? ResourceManager.getInstance.bombSprites[(int)bombType] : ball.SpriteBall;

        Transform slot = target ? null : GetReleaseSlot(ball.BallType, ball, isTutoAllClear || this.isTutoAllClear);
        int side = isClassChange ? 0 : (isGoToLeft ? -1 : 1);

        PlayReleaseEffect(image, ChangeUIVector(ball.transform.position), slot, target, side);
    }

    /// <summary>
    /// The same flight for a ball that is already gone: the freed colour of a jail goes to the
    /// jail slot, an over-long link to the over slot.
    /// </summary>
    public void ShowReleaseEffect(BallType type, Vector3 worldPos, bool isGoToLeft)
    {
        Sprite image = ResourceManager.getInstance.ballSprites[(int)type];

        Transform slot;
        if ((int)type < objStarSlots.Length && objGoalSlots[(int)GoalType.Jail].activeSelf)
            slot = objGoalSlots[(int)GoalType.Jail].transform;
        else
            slot = GetReleaseSlot(type, null, isTutoAllClear);

        PlayReleaseEffect(image, ChangeUIVector(worldPos), slot, null, isGoToLeft ? -1 : 1);
    }

    public void ClearAllReleaseEffect()
    {
        for (int i = 0; i < imageReleaseEffects.Length; i++)
        {
            StopRoutine(ref releaseRoutines[i]);
            imageReleaseEffects[i].gameObject.SetActive(false);
        }
    }

    private Transform GetReleaseSlot(BallType type, Ball ball, bool isAllStar)
    {
        GameObject slot = null;
        if ((int)type < objStarSlots.Length)
        {
            slot = isAllStar ? objAllStarSlot : objStarSlots[(int)type];
        }
        else
        {
            switch (type)
            {
                case BallType.Rock:
                    if (ball && ball.isBatBox)
                        slot = objGoalSlots[(int)GoalType.Bat];
                    else if (ball && ball.isGhostBox)
                        slot = objGoalSlots[(int)GoalType.Ghost];
                    else
                        slot = objGoalSlots[(int)GoalType.Rock];
                    break;
                case BallType.Bomb:
                    if (ball && (int)ball.BombType < objSpecialSlots.Length)
                        slot = objSpecialSlots[(int)ball.BombType];
                    break;
                case BallType.Drop: slot = objGoalSlots[(int)GoalType.Drop]; break;
                case BallType.Boss: slot = objGoalSlots[(int)GoalType.Boss]; break;
                case BallType.Lock:
                case BallType.UFO: slot = objGoalSlots[(int)GoalType.UFO]; break;
                case BallType.Reaper: slot = objGoalSlots[(int)GoalType.Reaper]; break;
                case BallType.Over: slot = objGoalSlots[(int)GoalType.Over]; break;
            }
        }

        // A ball with no shown slot of its own still flies to the goal panel.
        return slot != null && slot.activeInHierarchy ? slot.transform : objGoalPanel.transform;
    }

    private void PlayReleaseEffect(Sprite sprite, Vector3 from, Transform slot, Ball target, int side)
    {
        int index = releaseIndex;
        releaseIndex = (releaseIndex + 1) % imageReleaseEffects.Length;

        StopRoutine(ref releaseRoutines[index]);
        Image image = imageReleaseEffects[index];
        image.sprite = sprite;
        image.transform.position = from;
        image.gameObject.SetActive(true);
        releaseRoutines[index] = StartCoroutine(FlyReleaseEffect(index, from, slot, target, side));
    }

    // Half a second along a curve bent to one side; a ball target is followed while it moves.
    private IEnumerator FlyReleaseEffect(int index, Vector3 from, Transform slot, Ball target, int side)
    {
        Image image = imageReleaseEffects[index];
        Vector3 to = target ? ChangeUIVector(target.transform.position) : slot.position;
        int steps = (int)(0.5f / effectTick);

        for (int i = 1; i <= steps; i++)
        {
            if (target)
                to = ChangeUIVector(target.transform.position);

            float t = (float)i / steps;
            Vector3 bend = (from + to) * 0.5f + new Vector3(side * 200f, 0f, 0f);
            image.transform.position = from * ((1f - t) * (1f - t)) + bend * (2f * (1f - t) * t) + to * (t * t);
            yield return tickWait;
        }

        image.gameObject.SetActive(false);
        releaseRoutines[index] = null;
    }

    /// <summary>
    /// Praise for a long link, tinted with the link's colour.
    /// </summary>
    public void ShowChainEffect(KillEffectType effect, BallType ballType)
    {
        for (int i = 0; i < imageChainEffects.Length; i++)
            imageChainEffects[i].gameObject.SetActive(i == (int)effect);

        Image image = imageChainEffects[(int)effect];
        image.color = GetEffectColor((int)ballType);
        StopRoutine(ref chainEffectRoutine);
        chainEffectRoutine = StartCoroutine(HideAfter(image.gameObject, 1f));
        StartCoroutine(PopScale(image.transform));
    }

    /// <summary>
    /// The length of the link being drawn, over its last ball.
    /// </summary>
    public void ShowChainUI(int count, Vector3 worldPos)
    {
        textChainCount.text = count.ToString();
        objChainUI.transform.position = ChangeUIVector(worldPos);
        objChainUI.SetActive(true);
    }

    public void HideChainUI()
    {
        objChainUI.SetActive(false);
    }

    public void ClearChainEffect()
    {
        StopRoutine(ref chainEffectRoutine);
        objChainUI.SetActive(false);
        for (int i = 0; i < imageChainEffects.Length; i++)
            imageChainEffects[i].gameObject.SetActive(false);
        objBombBornExpect.SetActive(false);
    }

    public void SetComboEffect(bool active, int comboCount)
    {
        textComboCount.text = comboCount.ToString();
        objComboEffect.SetActive(active);
        if (active)
            StartCoroutine(PopScale(objComboEffect.transform));
    }

    /// <summary>
    /// Which bomb the link being drawn would make, on its last ball. The lengths are GameMaster's:
    /// 6-7 small, 8-9 medium, 10-14 large, 15 and more the biggest; shorter links make none.
    /// </summary>
    public void SetBombBornExpect(int count, Vector3 worldPos)
    {
        BombType type;
        if (count >= 15)
            type = BombType.BombXL;
        else if (count >= 10)
            type = BombType.BombL;
        else if (count >= 8)
            type = BombType.BombM;
        else if (count >= 6)
            type = BombType.BombS;
        else
        {
            objBombBornExpect.SetActive(false);
            return;
        }

        imageBombBornExpect.sprite = ResourceManager.getInstance.bombSprites[(int)type];
        objBombBornExpect.transform.position = ChangeUIVector(worldPos);
        objBombBornExpect.SetActive(true);
    }

    public void HideBornBomb()
    {
        objBombBornExpect.SetActive(false);
    }

    public void ShowUFODamage(Ball ufoBall, int damage)
    {
        ShowFloatText(textDamages, damageRoutines, ref damageIndex, "-" + damage, ChangeUIVector(ufoBall.transform.position), Color.red);
    }

    public void ShowBossDamage(Ball bossBall, int damage)
    {
        ShowFloatText(textDamages, damageRoutines, ref damageIndex, "-" + damage, ChangeUIVector(bossBall.transform.position), Color.red);
    }

    private void HideDamages()
    {
        for (int i = 0; i < textDamages.Length; i++)
        {
            StopRoutine(ref damageRoutines[i]);
            textDamages[i].gameObject.SetActive(false);
        }
    }

    public void SetTargetHelpMark(Vector3 worldPos)
    {
        objHelpMark.transform.position = ChangeUIVector(worldPos);
    }

    /// <summary>
    /// The "help" sign over a freed ball; the index picks which of its signs shows.
    /// </summary>
    public void SetActiveHelpMark(bool active, int index)
    {
        for (int i = 0; i < objHelpMarkSigns.Length; i++)
            objHelpMarkSigns[i].SetActive(active && i == index);
        objHelpMark.SetActive(active);
    }

    public void SetLevelUpTextAnim()
    {
        objLevelUpText.SetActive(true);
        StartCoroutine(PopScale(objLevelUpText.transform));
    }

    public void SetActiveLevelUpText(bool active)
    {
        objLevelUpText.SetActive(active);
    }

    public void SetActiveFeverHand(bool active)
    {
        objFeverHand.SetActive(active);
    }

    public void SetActiveFeverTimeText(bool active)
    {
        objFeverTimeText.SetActive(active);
    }

    public void SetTimeUpTextAnim()
    {
        objTimeUpText.SetActive(true);
        StartCoroutine(PopScale(objTimeUpText.transform));
    }

    public void SetActiveTimeUpText(bool active)
    {
        objTimeUpText.SetActive(active);
    }
    #endregion

    #region Helpers
    private string GetText(TextMaster.TextCode code)
    {
        return TextMaster.getInstance.GetText(code, PlayerInfoManager.getInstance.LangType);
    }

    // The five colours have their own tint; bombs and every other kind share the last one.
    private Color GetEffectColor(int colorIndex)
    {
        return colorIndex >= 0 && colorIndex < 5 ? effectColors[colorIndex] : effectColors[5];
    }

    private void StopRoutine(ref Coroutine routine)
    {
        if (routine != null)
            StopCoroutine(routine);
        routine = null;
    }

    private IEnumerator HideAfter(GameObject obj, float seconds)
    {
        yield return new WaitForSeconds(seconds);
        obj.SetActive(false);
    }

    // A quick swell and settle, so a changed number catches the eye.
    private IEnumerator PopScale(Transform target)
    {
        popTargets.Add(target);
        int steps = 10;
        for (int i = 0; i <= steps; i++)
        {
            float scale = 1.3f - 0.3f * i / steps;
            target.localScale = new Vector3(scale, scale, 1f);
            yield return tickWait;
        }
        popTargets.Remove(target);
    }

    // Takes the next text of a pool and lets it rise and fade out of the way.
    private void ShowFloatText(Text[] pool, Coroutine[] routines, ref int index, string value, Vector3 from, Color color)
    {
        int slot = index;
        index = (index + 1) % pool.Length;

        StopRoutine(ref routines[slot]);
        Text text = pool[slot];
        text.text = value;
        text.color = color;
        text.transform.position = from;
        text.gameObject.SetActive(true);
        routines[slot] = StartCoroutine(RiseFloatText(text, from));
    }

    private IEnumerator RiseFloatText(Text text, Vector3 from)
    {
        int steps = (int)(0.6f / effectTick);
        for (int i = 1; i <= steps; i++)
        {
            text.transform.position = from + Vector3.up * (60f * i / steps);
            yield return tickWait;
        }
        text.gameObject.SetActive(false);
    }

    private IEnumerator RollNumber(Text text, int value)
    {
        int steps = (int)(1f / effectTick);
        for (int i = 1; i <= steps; i++)
        {
            text.text = ((long)value * i / steps).ToString();
            yield return tickWait;
        }
        clearRoutine = null;
    }
    #endregion
}
