/*
 * Handles how a stage session ends: running out of moves or time, clearing a mission step or the
 * whole stage, finishing a rank game, and tearing the stage down. A stage clear runs
 * PlayStageClear, which either moves on to the next mission step or converts leftover turns or
 * time into bonus score and placed bombs before calling GameSetReady. GameClear then either pays
 * stars and coins for a normal stage (rankGameType End) or hands rank modes to
 * PlayRankGameResultEffect. The steps share state on this partial class, notably isGameMode,
 * isStageClear, isPlayable, retryCount, rankGameType, getCoin and the per-item use counters, and
 * the effect-cleanup helpers return pooled objects that all of these paths leave behind.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public partial class GameMaster : MonoBehaviour
{
    /// <summary>
    /// Runs when the player fails. A retryCount of zero or more offers a continue: a first failure
    /// (0) sends stage_Gameover and a later one sends stage_Continue_Gameover. A negative
    /// retryCount takes the final path, which clears effects, hides the board and shows the
    /// game-over screen.
    /// </summary>
    private IEnumerator PlayGameOver() {
        // Cleared before the first yield, so the flag is already false during the frames this
        // coroutine waits.
        isGameMode = false;

        AudioManager.getInstance.StopBgm();

        // All black frames are turned off first so that only the single frame turned on next stays
        // visible.
        UIManager.getInstance.SetActiveAllBlackFrame(false);
        UIManager.getInstance.SetActiveBlackFrame(true);

        if (retryCount > -1) {
            if (retryCount == 0)
            {
                AnalyticsManager.getInstance.SendAnalyticsEvent(AnalyticsManager.AnalyticsType.stage_Gameover, PlayerInfoManager.getInstance.StageNum);
            }
            else {
                AnalyticsManager.getInstance.SendAnalyticsEvent(AnalyticsManager.AnalyticsType.stage_Continue_Gameover, PlayerInfoManager.getInstance.StageNum);
            }

            AudioManager.getInstance.PlayContinueBgm();

            // A zero-second realtime wait still suspends the coroutine until a later frame, and it
            // ignores Time.timeScale.
            yield return new WaitForSecondsRealtime(0f);

            // The combo badge is shown only in combo mode and only when at least one combo was
            // reached.
            if (isComboMode && maxComboCount > 0)
                UIManager.getInstance.SetComboEffect(true, maxComboCount);

            // RankGameType.End with zero record and zero score is passed here. PlayFinishRankGame
            // passes the real rank values instead.
            UIManager.getInstance.ShowGameContinueUI(limitType, DataMaster.RankGameType.End, 0, 0);

            if (totalFailCount > 10)
            {
                // 10판 이상부터는 10판마다 표시
                if(totalFailCount % 10 == 0)
                    PlayerInfoManager.getInstance.ShowPackageRecommandPopup();
            }
            else
            {
                // Up to ten failures, only the 2nd, 5th and 10th show the popup. With the branch
                // above, it appears at failures 2, 5, 10, 20, 30 and so on, so a 15th failure
                // shows nothing.
                if (totalFailCount == 2 || totalFailCount == 5 || totalFailCount == 10)
                    PlayerInfoManager.getInstance.ShowPackageRecommandPopup();
            }
        }
        else {
            // Final game over: no continue is offered, so every in-flight effect is cleared and
            // the play field is hidden before the game-over UI appears.
            AudioManager.getInstance.PlayFailBgm();

            UIManager.getInstance.SetComboEffect(false, 0);
            UIManager.getInstance.ClearAllScoreUI();
            UIManager.getInstance.ClearAllReleaseEffect();

            ClearAllDestroyEffect();
            ClearAllBombEffect();

            objPhysicFrames.SetActive(false);

            objBG1Frame.SetActive(false);
            objBG2Frame.SetActive(false);
            objBG3Frame.SetActive(false);

            // Waits one frame after the board objects are deactivated, then opens the game-over
            // UI.
            yield return new WaitForSecondsRealtime(0f);

            UIManager.getInstance.ShowGameOverUI();

            // One event is sent for each item type used at least once this stage; how many times
            // it was used is not reported. GameClear repeats the same six checks.
            if (item1UseCount > 0)
                AnalyticsManager.getInstance.SendAnalyticsEvent(AnalyticsManager.AnalyticsType.Stage_item_01Hammer, PlayerInfoManager.getInstance.StageNum);

            if (item2UseCount > 0)
                AnalyticsManager.getInstance.SendAnalyticsEvent(AnalyticsManager.AnalyticsType.Stage_item_02Rainbow, PlayerInfoManager.getInstance.StageNum);

            if (item3UseCount > 0)
                AnalyticsManager.getInstance.SendAnalyticsEvent(AnalyticsManager.AnalyticsType.Stage_item_03Thunder, PlayerInfoManager.getInstance.StageNum);

            if (item4UseCount > 0)
                AnalyticsManager.getInstance.SendAnalyticsEvent(AnalyticsManager.AnalyticsType.Stage_item_04Bomb, PlayerInfoManager.getInstance.StageNum);

            if (item5UseCount > 0)
                AnalyticsManager.getInstance.SendAnalyticsEvent(AnalyticsManager.AnalyticsType.Stage_item_05Bomb2, PlayerInfoManager.getInstance.StageNum);

            if (item6UseCount > 0)
                AnalyticsManager.getInstance.SendAnalyticsEvent(AnalyticsManager.AnalyticsType.Stage_item_06Shuffle, PlayerInfoManager.getInstance.StageNum);
        }
    }

    #region Game Clear

    /// <summary>
    /// Runs once the stage is fully won. It leaves game mode and clears in-flight effects. For a
    /// normal stage (rankGameType End) it computes stars and coins and saves progress; any other
    /// rank type is passed to PlayRankGameResultEffect.
    /// </summary>
    private void GameClear() {
        isGameMode = false;

        UIManager.getInstance.ClearAllScoreUI();
        UIManager.getInstance.ClearAllReleaseEffect();

        ClearAllDestroyEffect();
        ClearAllBombEffect();

        // Only these exact stage numbers unlock an achievement, so clearing stage 400, for
        // example, unlocks nothing here.
        switch (PlayerInfoManager.getInstance.StageNum)
        {
            case 10:
                GPGManager.getInstance.OnUnlockAchievement(GPGManager.GPGAchievement.Stage_10);
                break;

            case 50:
                GPGManager.getInstance.OnUnlockAchievement(GPGManager.GPGAchievement.Stage_50);
                break;

            case 100:
                GPGManager.getInstance.OnUnlockAchievement(GPGManager.GPGAchievement.Stage_100);
                break;

            case 200:
                GPGManager.getInstance.OnUnlockAchievement(GPGManager.GPGAchievement.Stage_200);
                break;

            case 300:
                GPGManager.getInstance.OnUnlockAchievement(GPGManager.GPGAchievement.Stage_300);
                break;

            case 700:
                GPGManager.getInstance.OnUnlockAchievement(GPGManager.GPGAchievement.Stage_700);
                break;

            case 1000:
                GPGManager.getInstance.OnUnlockAchievement(GPGManager.GPGAchievement.Stage_1000);
                break;

            case 1300:
                GPGManager.getInstance.OnUnlockAchievement(GPGManager.GPGAchievement.Stage_1300);
                break;

            case 1500:
                GPGManager.getInstance.OnUnlockAchievement(GPGManager.GPGAchievement.Stage_1500);
                break;

            case 1700:
                GPGManager.getInstance.OnUnlockAchievement(GPGManager.GPGAchievement.Stage_1700);
                break;

            case 2000:
                GPGManager.getInstance.OnUnlockAchievement(GPGManager.GPGAchievement.Stage_2000);
                break;
        }

        UIManager.getInstance.SetActiveAllBlackFrame(true);

        if (rankGameType == DataMaster.RankGameType.End)
        {
            // Keeps a running total of rescue stars across all clears under one PlayerPrefs key,
            // adding this stage's rescueStarCount.
            int totalRescueStar = PlayerPrefs.GetInt("TotalRescueStar", 0);
            totalRescueStar += rescueStarCount;

            PlayerPrefs.SetInt("TotalRescueStar", totalRescueStar);

            // The else-if chain requests only the highest threshold reached on this call. A total
            // of 5200 asks only for RescueStar_5000, so lower tiers are requested only on clears
            // where the total falls within their band.
            if (totalRescueStar >= 10000)
                GPGManager.getInstance.OnUnlockAchievement(GPGManager.GPGAchievement.RescueStar_10000);
            else if (totalRescueStar >= 5000)
                GPGManager.getInstance.OnUnlockAchievement(GPGManager.GPGAchievement.RescueStar_5000);
            else if (totalRescueStar >= 1000)
                GPGManager.getInstance.OnUnlockAchievement(GPGManager.GPGAchievement.RescueStar_1000);
            else if (totalRescueStar >= 500)
                GPGManager.getInstance.OnUnlockAchievement(GPGManager.GPGAchievement.RescueStar_500);
            else if (totalRescueStar >= 100)
                GPGManager.getInstance.OnUnlockAchievement(GPGManager.GPGAchievement.RescueStar_100);

            GPGManager.getInstance.AddScoreToLeaderBoardStage(PlayerInfoManager.getInstance.StageNum);

            int getStarNum = 0;

            // Best star count stored earlier for this stage, or 0 if none is stored. It decides
            // which stars are new for the coin reward and the star-reward text.
            int stageStarNum = PlayerPrefs.GetInt(string.Format("Stage_{0}_Star", PlayerInfoManager.getInstance.StageNum), 0);

            // Value passed to GetStarNum. With a turn limit it is twice the remaining turns,
            // otherwise the remaining time. Example: 4 turns left gives 8, a stage above 400 adds
            // 1, and a score of at least 3500 adds 1, giving 10.
            int getTime = limitType == DataMaster.LimitType.Turn ? leftTurn * 2 : leftTime;
            if (PlayerInfoManager.getInstance.StageNum > 400)
                getTime += 1;

            if (PlayerInfoManager.getInstance.Score >= 3500)
                getTime += 1;

            getStarNum = PlayerInfoManager.getInstance.GetStarNum(getTime);

            // A ClearAllStar goal overrides GetStarNum with 3 stars.
            if (goalTypes.Contains(DataMaster.GoalType.ClearAllStar))
                getStarNum = 3;

            // Any retry costs one star. This runs after the ClearAllStar override, so a retried
            // ClearAllStar stage gets 2 stars.
            if (retryCount > 0)
                getStarNum -= 1;

            // Clamped to the range 1 to 3. For example, 1 star minus the retry penalty gives 0,
            // which is raised back to 1.
            if (getStarNum > 3)
                getStarNum = 3;

            if (getStarNum < 1)
                getStarNum = 1;

            // Coins are added only on a new stage clear, and only for stars above the stored best:
            // 2 for the first star, 5 for the second and 8 for the third. With a stored best of 1
            // and 3 stars now, i runs over 1 and 2, adding 5 + 8 = 13 to getCoin.
            if (isNewStageClear)
            {
                for (int i = 0; i < getStarNum; ++i)
                {
                    if (i >= stageStarNum)
                    {
                        switch (i)
                        {
                            case 0:
                                getCoin += 2;
                                break;
                            case 1:
                                getCoin += 5;
                                break;
                            case 2:
                                getCoin += 8;
                                break;
                        }
                    }
                }
            }

            // Both the new star count and the earlier best are passed, so the UI can tell which
            // stars were just earned.
            UIManager.getInstance.ShowStageClearUI(PlayerInfoManager.getInstance.Score, scoreMax, getCoin, getStarNum, stageStarNum);

            PlayerInfoManager.getInstance.ShowHeartUI();

            objMissionClearEffect.SetActive(true);
            AudioManager.getInstance.PlayWinBgm();
            // PlayerPrefs are written to disk, including the rescue-star total, before
            // SaveGameData runs.
            PlayerPrefs.Save();
            SaveGameData();

            // Remote user data is saved only on a new clear and only for accounts that are not
            // guests.
            if(isNewStageClear && !PlayerInfoManager.getInstance.IsGuestID)
                PlayerInfoManager.getInstance.CallSaveUserData(GameProgress.getInstance.ToStrings(), true);

            // Called only when the stars improved, with the negative of the gain. Going from 1 to
            // 3 stars passes -2.
            if (getStarNum > stageStarNum)
                PlayerInfoManager.getInstance.ChangeStarRewardTextGame(-(getStarNum - stageStarNum));
        }
        else
        {
            // Rank modes skip stars and coins and report a record instead.
            StartCoroutine(PlayRankGameResultEffect());
        }

        if (item1UseCount > 0)
            AnalyticsManager.getInstance.SendAnalyticsEvent(AnalyticsManager.AnalyticsType.Stage_item_01Hammer, PlayerInfoManager.getInstance.StageNum);

        if (item2UseCount > 0)
            AnalyticsManager.getInstance.SendAnalyticsEvent(AnalyticsManager.AnalyticsType.Stage_item_02Rainbow, PlayerInfoManager.getInstance.StageNum);

        if (item3UseCount > 0)
            AnalyticsManager.getInstance.SendAnalyticsEvent(AnalyticsManager.AnalyticsType.Stage_item_03Thunder, PlayerInfoManager.getInstance.StageNum);

        if (item4UseCount > 0)
            AnalyticsManager.getInstance.SendAnalyticsEvent(AnalyticsManager.AnalyticsType.Stage_item_04Bomb, PlayerInfoManager.getInstance.StageNum);

        if (item5UseCount > 0)
            AnalyticsManager.getInstance.SendAnalyticsEvent(AnalyticsManager.AnalyticsType.Stage_item_05Bomb2, PlayerInfoManager.getInstance.StageNum);

        if (item6UseCount > 0)
            AnalyticsManager.getInstance.SendAnalyticsEvent(AnalyticsManager.AnalyticsType.Stage_item_06Shuffle, PlayerInfoManager.getInstance.StageNum);
    }

    private void SaveLocalRankGameData()
    {
        
    }

    /// <summary>
    /// Picks the metric for the current rank mode: score for TurnScore and TimeScore, maxLinkCount
    /// for the link modes, and maxComboCount for Combo. Each value goes to its leaderboard on every
    /// finish, new record or not. Any other rank type leaves both score and record at 0, so it
    /// never counts as a new record.
    /// </summary>
    private IEnumerator PlayRankGameResultEffect()
    {
        bool isNewRecord = false;
        int score = 0;
        int scoreRecord = 0;

        switch (rankGameType)
        {
            case DataMaster.RankGameType.TurnScore:
                score = PlayerInfoManager.getInstance.Score;
                scoreRecord = PlayerInfoManager.getInstance.RankRecordTurnScore;

                GPGManager.getInstance.AddScoreToLeaderBoardRankTurnScore(score);
                AnalyticsManager.getInstance.SendAnalyticsEvent(AnalyticsManager.AnalyticsType.Stage_Rank_MoveScore_Clear);
                break;

            case DataMaster.RankGameType.TurnLink:
                score = maxLinkCount;
                scoreRecord = PlayerInfoManager.getInstance.RankRecordTurnLink;

                GPGManager.getInstance.AddScoreToLeaderBoardRankTurnLink(score);
                AnalyticsManager.getInstance.SendAnalyticsEvent(AnalyticsManager.AnalyticsType.Stage_Rank_MoveLink_Clear);
                break;

            case DataMaster.RankGameType.TimeScore:
                score = PlayerInfoManager.getInstance.Score;
                scoreRecord = PlayerInfoManager.getInstance.RankRecordTimeScore;

                GPGManager.getInstance.AddScoreToLeaderBoardRankTimeScore(score);
                AnalyticsManager.getInstance.SendAnalyticsEvent(AnalyticsManager.AnalyticsType.Stage_Rank_TimeScore_Clear);
                break;

            case DataMaster.RankGameType.TimeLink:
                score = maxLinkCount;
                scoreRecord = PlayerInfoManager.getInstance.RankRecordTimeLink;

                GPGManager.getInstance.AddScoreToLeaderBoardRankTimeLink(score);
                AnalyticsManager.getInstance.SendAnalyticsEvent(AnalyticsManager.AnalyticsType.Stage_Rank_TimeLink_Clear);
                break;

            case DataMaster.RankGameType.Combo:
                score = maxComboCount;
                scoreRecord = PlayerInfoManager.getInstance.RankRecordCombo;

                GPGManager.getInstance.AddScoreToLeaderBoardRankCombo(score);
                AnalyticsManager.getInstance.SendAnalyticsEvent(AnalyticsManager.AnalyticsType.Stage_Rank_Combo_Clear);
                break;
        }

        // The comparison is strict, so matching the record exactly (1200 against 1200) is not a
        // new record.
        isNewRecord = score > scoreRecord;

        if (isNewRecord)
        {
            AudioManager.getInstance.PlayGradeUpSE();

            // The new record is stored before the UI is shown. The UI still receives the old
            // record through scoreRecord, which was read before this point.
            PlayerInfoManager.getInstance.SetRankScore(rankGameType, score);

            UIManager.getInstance.ShowRankStageClearUI(rankGameType, isNewRecord, score, scoreRecord);
            PlayerInfoManager.getInstance.ShowHeartUI();

            // Scaled-time wait so the clear effect starts half a second after the result UI.
            yield return new WaitForSeconds(0.5f);

            objMissionClearEffect.SetActive(true);
            
        } else {
            AudioManager.getInstance.PlayRankWinBgm();
            UIManager.getInstance.ShowRankStageClearUI(rankGameType, isNewRecord, score, scoreRecord);
            PlayerInfoManager.getInstance.ShowHeartUI();
        }
    }

    private void FinishRankGame()
    {
        StartCoroutine(PlayFinishRankGame());
    }

    /// <summary>
    /// Ends a rank game. It marks the stage cleared and stops input, plays the win text for 1.5
    /// seconds, then either offers a continue (retryCount 0) or gives up at once for any other
    /// retryCount.
    /// </summary>
    private IEnumerator PlayFinishRankGame()
    {
        // Set before any yield so ChangeRandomStarToIce refuses new work while this sequence runs.
        isStageClear = true;

        SetGamePlayable(false);
        HideWarningEffect();

        UIManager.getInstance.ClearChainEffect();
        UIManager.getInstance.SetActiveForceButtonEffect(false);

        UIManager.getInstance.SetActiveBlackFrame(true);

        yield return new WaitForSeconds(0.5f);

        AudioManager.getInstance.PlayClearSE();

        UIManager.getInstance.SetRankGameWinTextAnim(true);

        yield return new WaitForSeconds(1.5f);

        UIManager.getInstance.SetActiveRankGameWinText(false);
        UIManager.getInstance.SetComboEffect(false, 0);

        if (retryCount == 0)
        {
            // Each mode shows its own stored record next to the matching current value. Types not
            // listed fall back to the turn-score pair.
            switch(rankGameType)
            {
                case DataMaster.RankGameType.TurnScore:
                    UIManager.getInstance.ShowGameContinueUI(limitType, rankGameType, PlayerInfoManager.getInstance.RankRecordTurnScore, PlayerInfoManager.getInstance.Score);
                    break;

                case DataMaster.RankGameType.TimeScore:
                    UIManager.getInstance.ShowGameContinueUI(limitType, rankGameType, PlayerInfoManager.getInstance.RankRecordTimeScore, PlayerInfoManager.getInstance.Score);
                    break;

                case DataMaster.RankGameType.TurnLink:
                    UIManager.getInstance.ShowGameContinueUI(limitType, rankGameType, PlayerInfoManager.getInstance.RankRecordTurnLink, maxLinkCount);
                    break;

                case DataMaster.RankGameType.TimeLink:
                    UIManager.getInstance.ShowGameContinueUI(limitType, rankGameType, PlayerInfoManager.getInstance.RankRecordTimeLink, maxLinkCount);
                    break;

                case DataMaster.RankGameType.Combo:
                    UIManager.getInstance.ShowGameContinueUI(limitType, rankGameType, PlayerInfoManager.getInstance.RankRecordCombo, maxComboCount);
                    break;

                default:
                    UIManager.getInstance.ShowGameContinueUI(limitType, rankGameType, PlayerInfoManager.getInstance.RankRecordTurnScore, PlayerInfoManager.getInstance.Score);
                    break;
            }
        }
        else
        {
            OnClickedGiveUpButton();
        }
    }
    #endregion

    #region Stage Clear
    private void StageClear() 
    {
        StartCoroutine(PlayStageClear());
    }

    /// <summary>
    /// Plays a mission-step or stage clear. It waits for bomb and destroy animations to finish.
    /// Before the last step it advances with NextMission. On the last step it converts leftover
    /// turns or time into bonus score and up to five bombs placed on balls, then calls
    /// GameSetReady.
    /// </summary>
    private IEnumerator PlayStageClear() {
        // One WaitForSeconds is reused for every pass of the polling loop below, so no new wait
        // object is created for each check.
        WaitForSeconds delay = new WaitForSeconds(0.2f);

        isStageClear = true;

        SetGamePlayable(false);
        HideWarningEffect();

        UIManager.getInstance.ClearChainEffect();
        UIManager.getInstance.SetActiveForceButtonEffect(false);

        UIManager.getInstance.SetActiveBlackFrame(true);
        UIManager.getInstance.SetComboEffect(false, 0);
        UIManager.getInstance.SetActiveTutorialFrame(false);

        UIManager.getInstance.SetActiveAllMissionClearMark(true);

        yield return new WaitForSeconds(0.2f);

        // Polls every 0.2 seconds until both bomb and destroy animations report finished, so
        // clearing does not overlap them.
        while (isBombPlaying || isDestroyPlaying) {
            yield return delay;
        }

        // Steps still remain: play the level-up text, advance with NextMission and end this
        // coroutine before any stage-end work.
        if (missionStep < missionStepMax) {
            AudioManager.getInstance.PlayClearSE();

            UIManager.getInstance.SetActiveLevelUpText(true);

            yield return new WaitForSeconds(1f);

            UIManager.getInstance.SetActiveLevelUpText(false);

            NextMission();
            yield break;
        }
        else {
            switch (rankGameType) {
                // The clear event is sent only for normal stages. Rank types send their own events
                // in PlayRankGameResultEffect.
                case DataMaster.RankGameType.End:
                    AnalyticsManager.getInstance.SendAnalyticsEvent(AnalyticsManager.AnalyticsType.stage_Clear_Event, PlayerInfoManager.getInstance.StageNum); // 스테이지 클리어
                    break;
            }
        }

        AudioManager.getInstance.PlayClearSE();
        
        yield return new WaitForSeconds(0.25f);

        UIManager.getInstance.ShowClearCharEffect();

        // missionStep is shown one-based here.
        UIManager.getInstance.SetMissionStepUI(missionStep + 1, missionStepMax);

        int bombCount = 0;
        int bombSCount = 0;
        int bombMCount = 0;
        int bombLCount = 0;

        // Leftover turns, or leftover time divided by 3, set the bombs. Above 16 the L count is (n
        // - 15) * 0.5 rounded and clamped to 0-5, and M fills the rest of five. From 7 to 16 the M
        // count is (n - 5) * 0.5 and S fills the rest of five. Up to 6, n S bombs are placed,
        // capped at 5. So any n of 5 or more yields five bombs.
        if (limitType == DataMaster.LimitType.Turn) {
            bombCount = leftTurn;

            if (bombCount < 0) bombCount = 0;

            if (bombCount > 16) {
                // Convert.ToInt32 rounds halves to even. For n = 20, 2.5 becomes 2, giving L 2, M
                // 3 and S 0. For n = 25 the result is L 5 and M 0.
                bombLCount = Convert.ToInt32((bombCount - 15) * 0.5f);

                if (bombLCount > 5)
                    bombLCount = 5;
                else if (bombLCount < 0)
                    bombLCount = 0;

                bombMCount = 5 - bombLCount;

                if (bombMCount > 5)
                    bombMCount = 5;
                else if (bombMCount < 0)
                    bombMCount = 0;

                bombSCount = 5 - bombLCount - bombMCount;

                if (bombSCount > 5)
                    bombSCount = 5;
                else if (bombSCount < 0)
                    bombSCount = 0;
            }
            else if (bombCount <= 16 && bombCount > 6) {
                // For n = 10, 2.5 rounds to 2, giving M 2 and S 3. For n = 16, 5.5 rounds to 6, is
                // clamped to 5, and S becomes 0.
                bombMCount = Convert.ToInt32((bombCount - 5) * 0.5f);

                if (bombMCount > 5)
                    bombMCount = 5;
                else if (bombMCount < 0)
                    bombMCount = 0;

                bombSCount = 5 - bombMCount;

                if (bombSCount > 5)
                    bombSCount = 5;
                else if (bombSCount < 0)
                    bombSCount = 0;
            }
            else {
                bombSCount = bombCount;

                if (bombSCount > 5)
                    bombSCount = 5;

                if (bombSCount < 0)
                    bombSCount = 0;
            }
        }
        else {
            // Integer division, so 31 seconds left gives 10, the same as 30.
            bombCount = leftTime / 3;

            if (bombCount < 0) bombCount = 0;

            if (bombCount > 16) {
                bombLCount = Convert.ToInt32((bombCount - 15) * 0.5f);

                if (bombLCount > 5)
                    bombLCount = 5;
                else if (bombLCount < 0)
                    bombLCount = 0;

                bombMCount = 5 - bombLCount;

                if (bombMCount > 5)
                    bombMCount = 5;
                else if (bombMCount < 0)
                    bombMCount = 0;

                bombSCount = 5 - bombLCount - bombMCount;

                if (bombSCount > 5)
                    bombSCount = 5;
                else if (bombSCount < 0)
                    bombSCount = 0;
            }
            else if (bombCount <= 16 && bombCount > 6) {
                bombMCount = Convert.ToInt32((bombCount - 5) * 0.5f);

                if (bombMCount > 5)
                    bombMCount = 5;
                else if (bombMCount < 0)
                    bombMCount = 0;

                bombSCount = 5 - bombMCount;

                if (bombSCount > 5)
                    bombSCount = 5;
                else if (bombSCount < 0)
                    bombSCount = 0;
            }
            else {
                bombSCount = bombCount;

                if (bombSCount > 5)
                    bombSCount = 5;

                if (bombSCount < 0)
                    bombSCount = 0;
            }
        }

        yield return new WaitForSeconds(1.25f);

        if (goalTypes.Contains(DataMaster.GoalType.ClearAllStar))
            AddScore(2500);

        // The bonus uses the leftover turns or time/3 value, not the bomb count, because bombCount
        // is overwritten just below. For example, 10 gives 2000 points.
        AddScore(bombCount * 200);

        // From here on bombCount means how many bombs to place.
        bombCount = bombSCount + bombMCount + bombLCount;

        UIManager.getInstance.ShowLimitDiscount();

        // Bombs are placed only when there are bombs and balls, and never on stages 42 or 45.
        if (bombCount > 0 && ballList.Count > 0 && PlayerInfoManager.getInstance.StageNum != 42 && PlayerInfoManager.getInstance.StageNum != 45) {
            // The refill runs at most once, because the flag stays set. It asks for as many normal
            // balls as ballList is short of totalBallCount.
            if(!isEnableRebornBall) {
                isEnableRebornBall = true;
                CreateNormalBalls(totalBallCount - ballList.Count);
            }

            UIManager.getInstance.SetActiveFeverTimeText(false);
            UIManager.getInstance.SetActiveBlackFrame(false);

            int randNum = 0;

            for (int i = 0; i < bombCount; ++i) {
                // The index is drawn starting at 7, or at the list length if the list is shorter.
                // If it reaches the list length it is pulled back to the last element, so a list
                // of 5 always picks index 4.
                randNum = rand.Next(Math.Min(7, ballList.Count), ballList.Count);

                if (randNum >= ballList.Count)
                    randNum = ballList.Count - 1;

                if (randNum < 0)
                    randNum = 0;

                // If the pick already holds a bomb, three scans look for a ball without one: first
                // from a random start, then from index 14, then from the start of the list. The
                // first ball found replaces the pick. If none is found, the pick is left
                // unchanged.
                if (ballList.Count > randNum && ballList[randNum].BallType == DataMaster.BallType.Bomb) 
                {
                    for(int j = rand.Next(0, ballList.Count); j < ballList.Count; ++j)
                    {
                        if (ballList[j].BallType != DataMaster.BallType.Bomb) {
                            randNum = j;
                            break;
                        }
                    }
                }

                if (ballList.Count > randNum && ballList[randNum].BallType == DataMaster.BallType.Bomb)
                {
                    for (int j = 14; j < ballList.Count; ++j)
                    {
                        if (ballList[j].BallType != DataMaster.BallType.Bomb)
                        {
                            randNum = j;
                            break;
                        }
                    }
                }

                if (ballList.Count > randNum && ballList[randNum].BallType == DataMaster.BallType.Bomb) 
                {
                    for (int j = 0; j < ballList.Count; ++j)
                    {
                        if (ballList[j].BallType != DataMaster.BallType.Bomb)
                        {
                            randNum = j;
                            break;
                        }
                    }
                }

                if (ballList.Count > randNum) {
                    // Larger bombs are used up first. S bombs are never counted down, because the
                    // loop bound already limits them.
                    if (bombLCount > 0) {
                        CreateBomb(ballList[randNum], DataMaster.BombType.BombL);
                        bombLCount--;
                    }
                    else if (bombMCount > 0) {
                        CreateBomb(ballList[randNum], DataMaster.BombType.BombM);
                        bombMCount--;
                    }
                    else {
                        CreateBomb(ballList[randNum], DataMaster.BombType.BombS);
                    }
                }

                yield return new WaitForSeconds(0.2f);
            }

            UIManager.getInstance.SetActiveBlackFrame(true);
        }
        else 
        {
            yield return new WaitForSeconds(0.5f);
        }

        // Reached from both branches after the bonus placement or the half-second pause.
        // NextMission returns earlier without reaching it.
        GameSetReady();
    }
    #endregion

    /// <summary>
    /// ItemType.End means no item is selected. The method resets to End, so calling it twice does
    /// nothing the second time.
    /// </summary>
    private void CancelUseItem() {
        if (itemType == DataMaster.ItemType.End)
            return;

        isUseItemMode = false;

        UIManager.getInstance.SetItemButtonEffect((int)itemType, false);
        UIManager.getInstance.HideItemInfoFrame();

        itemType = DataMaster.ItemType.End;
    }

    /// <summary>
    /// Closes the clear frame and prepares the next stage. isOpenNextStage ensures SetNextStageInit
    /// runs only once.
    /// </summary>
    private IEnumerator PlayOpenNextStageInfo() {
        UIManager.getInstance.SetActiveGameClearFrame(false);

        if (!isOpenNextStage) {
            isOpenNextStage = true;
            PlayerInfoManager.getInstance.SetNextStageInit();
        }

        objMissionStepTutoArrow.SetActive(false);

        // Interstitial ads are loaded only from stage 4 onward.
        if (PlayerInfoManager.getInstance.StageNum > 3)
            AdManager.getInstance.LoadInterstitialAD();

        yield return new WaitForSeconds(0.5f);

        PlayerInfoManager.getInstance.ShowHeartUI();

        // Stages 12 and 16 show the ad-removal offer to players who have not removed ads, and only
        // count toward the review prompt. Every other stage calls ShowReviewPopup, passing true
        // only on stages 7 and 11.
        if((PlayerInfoManager.getInstance.StageNum == 12 || PlayerInfoManager.getInstance.StageNum == 16) && !PlayerInfoManager.getInstance.IsRemovedAds)
        {
            PlayerInfoManager.getInstance.ShowAdRemoveRecommandPopup();
            MenuManager.getInstance.AddReviewCounter();
        }
        else
            MenuManager.getInstance.ShowReviewPopup(PlayerInfoManager.getInstance.StageNum == 7 || PlayerInfoManager.getInstance.StageNum == 11);
    }

    /// <summary>
    /// isWaitTurnDelay stays true for 2.5 seconds of scaled time. A second call starts another
    /// counter, and the flag drops when the first of the running counters finishes.
    /// </summary>
    private void StartTurnDelay()
    {
        isWaitTurnDelay = true;
        StartCoroutine(PlayTurnDelayCounter());
    }

    private IEnumerator PlayTurnDelayCounter()
    {
        yield return new WaitForSeconds(2.5f);
        isWaitTurnDelay = false;
    }

    public void StartNextStage() {
        StartGame();
    }

    /// <summary>
    /// Ignored while play is disabled, for example during clear sequences or an existing pause, so
    /// the pause UI cannot open twice.
    /// </summary>
    private void Pause()
    {
        if (!isPlayable)
            return;

        SetGameTimePass(false);
        SetGamePlayable(false);

        if (isTutorialMission)
            UIManager.getInstance.SetActiveTutorialFrame(false);

        MenuManager.getInstance.SetOptionMusicButtonSprite();
        MenuManager.getInstance.SetOptionSEButtonSprite();

        UIManager.getInstance.ShowGamePauseUI();
    }

    /// <summary>
    /// Unlike Pause it has no guard and always re-enables play.
    /// </summary>
    private void Resume()
    {
        SetGameTimePass(true);
        SetGamePlayable(true);

        if (isTutorialMission)
            UIManager.getInstance.SetActiveTutorialFrame(true);

        UIManager.getInstance.HideGamePauseUI();
    }

    public void EndStage()
    {
        // Coroutines are stopped first so that no clear or bomb-placement sequence touches the
        // balls and effects being removed below.
        StopAllCoroutines();

        PlayerInfoManager.getInstance.IsGaming = false;
        PlayerInfoManager.getInstance.IsBackKeyBlock = true;

        UIManager.getInstance.ClearAllScoreUI();
        UIManager.getInstance.ClearAllReleaseEffect();

        ClearAllBall();
        ClearAllWall();
        ClearAllSeed();
        ClearAllJail();
        ClearAllSeedBall();
        ClearBossBall();
        ClearAllDestroyEffect();
        ClearAllBombEffect();

        UIManager.getInstance.DestroyManager();
        AudioManager.getInstance.StopBgm();
    }

    /// <summary>
    /// Empties each effect list. Active destroy effects are told to finish themselves, and active
    /// rock and seed hit effects are pushed back to their pools. Entries that are already inactive
    /// or destroyed are dropped from the list without being pooled.
    /// </summary>
    public void ClearAllDestroyEffect()
    {
        while (destroyEffectList.Count > 0)
        {
            BallDestroyEffect effect = destroyEffectList.Pop().GetComponent<BallDestroyEffect>();
            if (effect && effect.gameObject.activeSelf)
                effect.DestroyEffect();
        }

        GameObject obj;

        while (rockHitEffectList.Count > 0)
        {
            obj = rockHitEffectList.Pop();
            if (obj && obj.gameObject.activeSelf)
                rockHitEffectPool.Push(obj);
        }

        while (seedHitEffectList.Count > 0)
        {
            obj = seedHitEffectList.Pop();
            if (obj && obj.gameObject.activeSelf)
                seedHitEffectPool.Push(obj);
        }
    }

    /// <summary>
    /// Uses the same drain pattern for touch and bomb effects: only objects that are still active
    /// go back to their matching pool.
    /// </summary>
    public void ClearAllBombEffect()
    {
        GameObject obj;

        while (touchEffectList.Count > 0)
        {
            obj = touchEffectList.Pop();
            if (obj && obj.activeSelf)
                touchPool.Push(obj);
        }

        while (bombSEffectList.Count > 0)
        {
            obj = bombSEffectList.Pop();
            if (obj && obj.activeSelf)
                bombSPool.Push(obj);
        }

        while (bombMEffectList.Count > 0)
        {
            obj = bombMEffectList.Pop();
            if (obj && obj.activeSelf)
                bombMPool.Push(obj);
        }

        while (bombLEffectList.Count > 0)
        {
            obj = bombLEffectList.Pop();
            if (obj && obj.activeSelf)
                bombLPool.Push(obj);
        }

        while (bombXLEffectList.Count > 0)
        {
            obj = bombXLEffectList.Pop();
            if (obj && obj.activeSelf)
                bombXLPool.Push(obj);
        }
    }

    /// <summary>
    /// A null ball is ignored. Any other ball is pushed back to ballPool even if ballList did not
    /// contain it.
    /// </summary>
    public void ReturnBall(Ball ball)
    {
        if (!ball)
            return;

        if (ballList.Contains(ball))
            ballList.Remove(ball);

        ballPool.Push(ball.gameObject);
    }

    /// <summary>
    /// A drop ball that lands with Hp below 2 is collected: it is removed from the seed list,
    /// killed and scored at 200. It gets a release sprite chosen by DropTypeIndex (3 uses index 7,
    /// 2 uses 6, 1 uses 5, anything else uses 4), counts toward the drop goal and, while
    /// dropGoalCountAll is above zero, spawns the next drop ball. A ball with Hp of 2 or more is
    /// left untouched.
    /// </summary>
    public void OnColEnterDropBall(Ball ball)
    {
        if (!ball || (ball && ball.IsDead))
            return;

        if (ball.Hp < 2)
        {
            if(seedBallList.Contains(ball))
                seedBallList.Remove(ball);

            KillBall(ball);

            AudioManager.getInstance.PlaySeedSE();

            AddScore(200);

            UIManager.getInstance.ShowScoreUpUI(ball.transform.position, 200);

            DestroyBall(ball);

            switch (ball.DropTypeIndex)
            {
                case 3:
                    UIManager.getInstance.ShowReleaseEffect(ball, null, false, false, DataMaster.BombType.End, ResourceManager.getInstance.seedBallSprites[7], false);
                    break;

                case 2:
                    UIManager.getInstance.ShowReleaseEffect(ball, null, false, false, DataMaster.BombType.End, ResourceManager.getInstance.seedBallSprites[6], false);
                    break;

                case 1:
                    UIManager.getInstance.ShowReleaseEffect(ball, null, false, false, DataMaster.BombType.End, ResourceManager.getInstance.seedBallSprites[5], false);
                    break;

                default:
                    UIManager.getInstance.ShowReleaseEffect(ball, null, false, false, DataMaster.BombType.End, ResourceManager.getInstance.seedBallSprites[4], false);
                    break;
            }

            ChangeDropGoalCount(1);

            // Completion is checked after the goal count changes and before a new drop ball is
            // made.
            CheckCompleteAll();

            if(dropGoalCountAll > 0)
                CreateDropBall();
        }
    }

    public void OnColExitDropBall(Ball ball)
    {
        if (!ball || (ball && ball.IsDead))
            return;
    }

    /// <summary>
    /// Only raises autoFindTime, never lowers it. With a max of 5, a value of 3 becomes 5, a value
    /// of 6 stays 6, and isLong sets the floor to 7.
    /// </summary>
    private void ResetFindMatchWaitTime(bool isLong = false)
    {
        if (autoFindTime < (isLong ? autoFindTimeMax + 2 : autoFindTimeMax))
            autoFindTime = isLong ? autoFindTimeMax + 2 : autoFindTimeMax;

        HideAllGlowBall();
    }

    #region Game Logic
    public void SetGameTimePass(bool isOn) {
    }

    public void SetGamePlayable(bool isOn) {
        // This flag is the one Pause checks before doing anything.
        isPlayable = isOn;
    }

    public DataMaster.RankGameType GetRankGameType() {
        return rankGameType;
    }

    /// <summary>
    /// Refuses after a stage clear has begun, so no new ice changes start during clear sequences.
    /// By default it changes 3 stars.
    /// </summary>
    private void ChangeRandomStarToIce(Ball pivotBall, int count = 3)
    {
        if (isStageClear)
            return;

        StartCoroutine(PlayChangeRandomStarToIce(pivotBall, count));
    }
    #endregion
}
