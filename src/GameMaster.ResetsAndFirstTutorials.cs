/*
 * Sets up the goal counters for the current stage and mission step, and runs the tutorial
 * coroutines that guide the first moves. Each Reset method reads values from DBManager for
 * PlayerInfoManager's StageNum and the shared missionStep, stores them in GameMaster fields such
 * as the left counts, timeBombEntry and ufoEntry, and then passes them to UIManager slots.
 * ResetMissionStepUI sets missionStep back to 0, so any reset that runs after it reads step 0
 * data. The tutorial coroutines show a panel, mark a set of balls in recommandList, enable play,
 * and then poll tutorialStep until it reaches the next value. PlayTutorial can hand control on to
 * PlayTutorialFirst, PlayTutorialUFOFirst and the other tutorial coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class GameMaster : MonoBehaviour
{
    /// <summary>
    /// 지브니 목표 초기화
    /// </summary>
    private void ResetFrogTargetCount()
    {
        // The goal count only decides which value the UI slots get; the counter itself always
        // comes from the summed frog counts below.
        int frogGoalCount = DBManager.getInstance.GetFrogGoalCount(PlayerInfoManager.getInstance.StageNum, missionStep);

        // Sums the first three elements of the array from GetFrogCount, so that array must have at
        // least three entries; for example [2, 0, 3] gives 5.
        int frogCount = (DBManager.getInstance.GetFrogCount(PlayerInfoManager.getInstance.StageNum, missionStep)[0] +
                         DBManager.getInstance.GetFrogCount(PlayerInfoManager.getInstance.StageNum, missionStep)[1] +
                         DBManager.getInstance.GetFrogCount(PlayerInfoManager.getInstance.StageNum, missionStep)[2]);

        // 보간(stepCount != 0) 지브니 올라간 상태로 시작
        if (missionStep != 0)
        {
            // On a later step, each live ball that already carries a frog adds one, so frogs left
            // on the board count toward the remaining total. For example, 5 from the table plus 2
            // covered live balls gives 7.
            for (int i = 0; i < ballList.Count; i++)
            {
                if (!ballList[i].IsDead && ballList[i].isCoverFrog)
                {
                    frogCount += 1;
                }
            }
        }

        // leftFrogCount is always the summed total, whichever UI branch runs below.
        leftFrogCount = frogCount;

        // With a positive goal the slots are sized by the remaining frog total. Otherwise the goal
        // value itself, zero or less, is passed to the UI.
        if (frogGoalCount > 0)
        {
            UIManager.getInstance.InitFrogCountSlots(leftFrogCount);
            UIManager.getInstance.ChangeFrogGoalCount(leftFrogCount);
        }

        else
        {
            UIManager.getInstance.InitFrogCountSlots(frogGoalCount);
            UIManager.getInstance.ChangeFrogGoalCount(frogGoalCount);
        }
    }

    /// <summary>
    /// 설탕말이 목표 초기화
    /// </summary>
    private void ResetIceTargetCount()
    {
        // Same pattern as the frog reset: the goal count only picks the UI branch, and the counter
        // is the sum of the first three GetIceCount entries plus the live ice balls on later
        // steps.
        int iceGoalCount = DBManager.getInstance.GetIceGoalCount(PlayerInfoManager.getInstance.StageNum, missionStep);

        int iceCount = (DBManager.getInstance.GetIceCount(PlayerInfoManager.getInstance.StageNum, missionStep)[0] +
                        DBManager.getInstance.GetIceCount(PlayerInfoManager.getInstance.StageNum, missionStep)[1] +
                        DBManager.getInstance.GetIceCount(PlayerInfoManager.getInstance.StageNum, missionStep)[2]);

        // 보간(stepCount != 0) 설탕말 이미 설탕말 완성 상태로 시작
        if (missionStep != 0)
        {
            for (int i = 0; i < ballList.Count; i++)
            {
                // Only balls that are not dead and are flagged isIceBall are added, and only when
                // missionStep is not 0.
                if (!ballList[i].IsDead && ballList[i].isIceBall)
                {
                    iceCount += 1;
                }
            }
        }

        leftIceCount = iceCount;

        // A positive goal shows the remaining ice total; otherwise the goal value, zero or less,
        // goes to the UI unchanged.
        if (iceGoalCount > 0)
        {
            UIManager.getInstance.InitIceCountSlots(leftIceCount);
            UIManager.getInstance.ChangeIceGoalCount(leftIceCount);
        }

        else
        {
            UIManager.getInstance.InitIceCountSlots(iceGoalCount);
            UIManager.getInstance.ChangeIceGoalCount(iceGoalCount);
        }
    }

    /// <summary>
    /// 거미줄 목표 초기화
    /// </summary>
    private void ResetWebTargetCount()
    {
        // The web goal from the table is used directly, both as the counter and as the UI slot
        // count.
        leftWebCount = DBManager.getInstance.GetWebGoalCount(PlayerInfoManager.getInstance.StageNum, missionStep);
        UIManager.getInstance.InitWebCountSlots(leftWebCount);
        UIManager.getInstance.ChangeWebGoalCount(leftWebCount);
    }

    /// <summary>
    /// 감옥 목표 초기화
    /// </summary>
    private void ResetJailTargetCount()
    {
        // leftJailCount and leftJailCountAll start equal. jailGoalCounts keeps the per-entry array
        // from GetJailCounts next to the total.
        leftJailCount = leftJailCountAll = DBManager.getInstance.GetJailGoalCount(PlayerInfoManager.getInstance.StageNum, missionStep);
        jailGoalCounts = DBManager.getInstance.GetJailCounts(PlayerInfoManager.getInstance.StageNum, missionStep);
        UIManager.getInstance.InitJailCountSlots(leftJailCount);
        UIManager.getInstance.ChangeJailGoalCount(leftJailCount);
    }

    /// <summary>
    /// 죽음의 신 목표 초기화
    /// </summary>
    private void ResetReaperTargetCount()
    {
        // The reaper goal is used as read, with no board scan and no change for later steps.
        leftReaperCount = DBManager.getInstance.GetReaperGoalCount(PlayerInfoManager.getInstance.StageNum, missionStep);
        UIManager.getInstance.InitReaperCountSlots(leftReaperCount);
        UIManager.getInstance.ChangeReaperGoalCount(leftReaperCount);
    }

    /// <summary>
    /// 타임폭탄 목표 초기화
    /// </summary>
    private void ResetTimeBombTargetCount()
    {
        // leftTimeBombCount is the goal from the table and drives the UI. leftTimeBombCountAll is
        // set further down from the number of entries built from the per-index array, so the two
        // values come from different sources.
        leftTimeBombCount = DBManager.getInstance.GetTimeBombGoalCount(PlayerInfoManager.getInstance.StageNum,missionStep);

        timeBombGoalCounts = DBManager.getInstance.GetTimeBombCounts(PlayerInfoManager.getInstance.StageNum, missionStep);

        // Emptied first so entries from an earlier step are not kept when the list is rebuilt.
        timeBombEntry.Clear();

        List<int> first = new List<int>();
        List<int> second = new List<int>();
        List<int> third = new List<int>();

        // Each index i is written timeBombGoalCounts[i] times into one of three groups by index: 0
        // to 4, 5 to 9, and 10 to 14. Indices of 15 and above reach the default case and add
        // nothing. For example, counts [2,0,0,0,0,1] give first = [0,0] and second = [5].
        for(int i=0;i< timeBombGoalCounts.Length;i++)
        {
            switch(i)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:

                    // A count of zero or less adds no entries for that index.
                    for(int j=0;j < timeBombGoalCounts[i];j++)
                    {
                        first.Add(i);
                    }
                    break;

                case 5:
                case 6:
                case 7:
                case 8:
                case 9:

                    for (int j = 0; j < timeBombGoalCounts[i]; j++)
                    {
                        second.Add(i);
                    }
                    break;

                case 10:
                case 11:
                case 12:
                case 13:
                case 14:

                    for (int j = 0; j < timeBombGoalCounts[i]; j++)
                    {
                        third.Add(i);
                    }
                    break;

                default:

                    break;
            }
        }


        // Each group is shuffled twice on its own and then appended in the order first, second,
        // third. Every entry from indices 0 to 4 therefore comes before any from 5 to 9, and so
        // on, and the order is random only within a group.
        if (first.Count > 0)
        {
            Shuffle(first);
            Shuffle(first);

            for (int i = 0; i < first.Count; i++)
            {
                timeBombEntry.Add(first[i]);
            }
        }

        if (second.Count > 0)
        {
            Shuffle(second);
            Shuffle(second);

            for (int i = 0; i < second.Count; i++)
            {
                timeBombEntry.Add(second[i]);
            }
        }

        if (third.Count > 0)
        {
            Shuffle(third);
            Shuffle(third);

            for (int i = 0; i < third.Count; i++)
            {
                timeBombEntry.Add(third[i]);
            }
        }

        // Total of all entries in the three groups, for example 3 for the counts [2,0,0,0,0,1].
        leftTimeBombCountAll = timeBombEntry.Count;

  
        // The UI is given the table goal count, not the entry total.
        UIManager.getInstance.InitTimeBombCountSlots(leftTimeBombCount);
        UIManager.getInstance.ChangeTimeBombGoalCount(leftTimeBombCount);
    }

    /// <summary>
    /// 드롭 목표 초기화
    /// </summary>
    private void ResetDropTargetCount()
    {
        // The drop goal, its total and its maximum all start at the same value from the table.
        dropGoalCount = dropGoalCountAll = dropGoalCountMax = DBManager.getInstance.GetDropGoalCount(PlayerInfoManager.getInstance.StageNum, missionStep);
        // dropEntry holds whatever GetDropType returns for this stage and step.
        dropEntry = DBManager.getInstance.GetDropType(PlayerInfoManager.getInstance.StageNum, missionStep);

        UIManager.getInstance.InitDropCountSlots(dropGoalCount);
        UIManager.getInstance.ChangeDropGoalCount(dropGoalCount);
    }

    /// <summary>
    /// 보스 목표 초기화
    /// </summary>
    private void ResetBossCount()
    {
        // bossHp and leftBoss are read separately and both feed the goal UI below.
        bossHp = DBManager.getInstance.GetBossHp(PlayerInfoManager.getInstance.StageNum, missionStep);
        leftBoss = DBManager.getInstance.GetBossCount(PlayerInfoManager.getInstance.StageNum, missionStep);

        char bossType = DBManager.getInstance.GetBossType(PlayerInfoManager.getInstance.StageNum, missionStep);
        char specialBossType = DBManager.getInstance.GetSpecialBossType(PlayerInfoManager.getInstance.StageNum, missionStep);

        // bossType 'B' maps to slot style '1' and 'C' maps to '2'. Only when bossType is neither
        // is the special type checked: 'A', 'B' and 'C' pass through unchanged, and anything else
        // gives '0'. For example, bossType 'A' with special type 'C' gives 'C'.
        if (bossType == 'B')
        {
            UIManager.getInstance.InitBossHpSlots(leftBoss, '1');
        }
        else if (bossType == 'C')
        {
            UIManager.getInstance.InitBossHpSlots(leftBoss, '2');
        }
        else
        {
            if (specialBossType == 'A')
            {
                UIManager.getInstance.InitBossHpSlots(leftBoss, 'A');
            }
            else if (specialBossType == 'B')
            {
                UIManager.getInstance.InitBossHpSlots(leftBoss, 'B');
            }
            else if (specialBossType == 'C')
            {
                UIManager.getInstance.InitBossHpSlots(leftBoss, 'C');
            }
            else
            {
                UIManager.getInstance.InitBossHpSlots(leftBoss, '0');
            }
        }

        // The goal UI and the HP display are set from the same bossHp after the slots are built.
        UIManager.getInstance.SetBosssGoalUI(leftBoss, bossHp);
        ChangeBossHpUI(bossHp);
    }

    /// <summary>
    /// UFO 목표 초기화
    /// </summary>
    private void ResetUFOCount()
    {
        // ufoHpMax is stored here and not sent to the UI in this method.
        ufoHpMax = DBManager.getInstance.GetUFOHp(PlayerInfoManager.getInstance.StageNum, missionStep);
        ufoGoalCounts = DBManager.getInstance.GetUFOGoalList(PlayerInfoManager.getInstance.StageNum,missionStep);

        // Cleared so that entries from an earlier step are not mixed into the new list.
        ufoEntry.Clear();

        leftUFOMax = 0;
        // leftUFOMax sums all counts, while ufoEntry gets each index repeated by its count. For
        // example, [1, 2] gives leftUFOMax 3 and ufoEntry [0, 1, 1] before the shuffle.
        for (int i=0;i< ufoGoalCounts.Length;i++)
        {
            leftUFOMax += ufoGoalCounts[i];

            for(int j=0;j<ufoGoalCounts[i];j++)
            {
                ufoEntry.Add(i);
            }
        }

        // Unlike the time bomb entries, the UFO list is shuffled as a whole with no grouping by
        // index.
        if (ufoEntry.Count > 0)
        {
            Shuffle(ufoEntry);
            Shuffle(ufoEntry);
        }

        // The current, total and maximum UFO counts all start at the summed value.
        leftUFO = leftUFOCountAll = leftUFOMax;

        UIManager.getInstance.InitUFOCountSlots(leftUFO);
        UIManager.getInstance.ChangeUFOGoalCount(leftUFO);
    }

    /// <summary>
    /// 오버카운트 목표 초기화
    /// </summary>
    private void ResetOverCount()
    {
        // leftOver is the goal and overCountLine the threshold, both read for this stage and step.
        leftOver = DBManager.getInstance.GetOverGoal(PlayerInfoManager.getInstance.StageNum, missionStep);
        overCountLine = DBManager.getInstance.GetOverCount(PlayerInfoManager.getInstance.StageNum, missionStep);

        UIManager.getInstance.InitOverCountSlots(leftOver, overCountLine);
        UIManager.getInstance.ChangeOverGoalCount(leftOver);
        // The link gauge is shown only when there is a positive over goal, and it starts at 0 out
        // of overCountLine.
        UIManager.getInstance.SetActiveOverLinkGauge(leftOver > 0);
        UIManager.getInstance.SetOverLinkGauge(0, overCountLine);

        // The replacement with 99 happens after the UI calls, so the UI keeps the value 0 while
        // later reads of overCountLine get 99.
        if (overCountLine == 0)
        {
            overCountLine = 99;
        }
    }

    // 아이템 개수 텍스트 초기화
    private void ResetItemCountText()
    {
        // The six item types are paired in order with Item1Count to Item6Count, and the sixth
        // count goes to ItemType.End.
        UIManager.getInstance.SetItemCountText(DataMaster.ItemType.Hammer, PlayerInfoManager.getInstance.Item1Count);
        UIManager.getInstance.SetItemCountText(DataMaster.ItemType.Rainbow, PlayerInfoManager.getInstance.Item2Count);
        UIManager.getInstance.SetItemCountText(DataMaster.ItemType.Pallette, PlayerInfoManager.getInstance.Item3Count);
        UIManager.getInstance.SetItemCountText(DataMaster.ItemType.Bomb, PlayerInfoManager.getInstance.Item4Count);
        UIManager.getInstance.SetItemCountText(DataMaster.ItemType.BombM, PlayerInfoManager.getInstance.Item5Count);
        UIManager.getInstance.SetItemCountText(DataMaster.ItemType.End, PlayerInfoManager.getInstance.Item6Count);
    }

    // 최대, 목표 점수 UI 초기화
    private void ResetScoreCountUI()
    {
        // Refreshes the maximum score first and then the target score.
        RefreshMaxScoreUI();
        RefreshTargetScoreUI();
    }

    //최대 링크, 러쉬, 콤보
    private void ResetRankScoreCountUI()
    {
        // Refreshes the four rank targets in the order score, link, rush, combo.
        RefreshTargetRankScoreUI();
        RefreshTargetRankLinkUI();
        RefreshTargetRankRushUI();
        RefreshTargetRankComboUI();
    }

    // 목표 별 개수, 획득 여부 UI 초기화
    private void ResetTargetCount()
    {
        // When isTutoAllClear is set, only a total star goal is set, 30 for stage 1 and 40 for any
        // other stage. The per-color arrays and ball slots are left as they were.
        if (isTutoAllClear)
        {
            clearAllStarGoalCount = PlayerInfoManager.getInstance.StageNum == 1 ? 30 : 40;
            isClearStarGoal = false;
        }
        else
        {
            // Both lists are read for the same stage and step and passed to the UI before the
            // fields are filled.
            int[] goalList = DBManager.getInstance.GetStarGoalList(PlayerInfoManager.getInstance.StageNum, missionStep);
            int[] clearList = DBManager.getInstance.GetClearStarList(PlayerInfoManager.getInstance.StageNum, missionStep);

            UIManager.getInstance.InitBallCountSlots(goalList, clearList);

            // The loop bound is starGoalCounts.Length, so goalList, clearList, starGoalCountsMax
            // and clearStarGoalCounts must each have at least that many entries. Index i is cast
            // straight to BallType for the UI.
            for (int i = 0; i < starGoalCounts.Length; i++)
            {
                // The chained assignment makes the maximum and the current count start equal for
                // each color.
                starGoalCountsMax[i] = starGoalCounts[i] = goalList[i];
                clearStarGoalCounts[i] = clearList[i];

                UIManager.getInstance.SetBallCount((DataMaster.BallType)i, starGoalCountsMax[i]);
            }
        }
    }

    /// <summary>
    /// UFO 갯수를 표시하는 Object 모두 제거
    /// </summary>
    private void ResetAllUFOHpUI()
    {
        // Each UFO HP marker is hidden and moved back under objectsParent, detaching it from
        // whatever it was parented to.
        for (int i = 0; i < objImageUFOHps.Length; i++)
        {
            objImageUFOHps[i].SetActive(false);
            objImageUFOHps[i].transform.SetParent(objectsParent.transform);
        }
    }
    /// <summary>
    /// UFO 갯수를 표시하는 Object 중 하나를 제거
    /// </summary>
    /// <param name="index"> UFO Num </param>
    private void ResetUFOHpUI(int index = 0)
    {
        // An index past the end of the array returns without changing anything.
        if (index >= objImageUFOHps.Length)
            return;

        objImageUFOHps[index].SetActive(false);
        objImageUFOHps[index].transform.SetParent(objectsParent.transform);
    }
    /// <summary>
    /// JailBall UI 전체 리셋
    /// </summary>
    private void ResetAllJailBallUI()
    {
        // Each jail ball marker is hidden and moved back under objectsParent, in the same way as
        // the UFO markers.
        for(int i=0;i< objImageJailBalls.Length;i++)
        {
            objImageJailBalls[i].SetActive(false);
            objImageJailBalls[i].transform.SetParent(objectsParent.transform);
        }
    }
    /// <summary>
    /// JailBall UI 하나만 리셋
    /// </summary>
    private void ResetJailBallUI(int index =0)
    {
        // An index past the end of the array is ignored.
        if (index >= objImageJailBalls.Length)
            return;

        objImageJailBalls[index].SetActive(false);
        objImageJailBalls[index].transform.SetParent(objectsParent.transform);
    }
    /// <summary>
    /// 보스Hp UI 리셋
    /// </summary>
    private void ResetBossHpUI()
    {
        // The single boss HP marker is hidden and moved back under objectsParent.
        objImageBossHp.SetActive(false);
        objImageBossHp.transform.SetParent(objectsParent.transform);
    }
    /// <summary>
    /// 미션진행도 UI 리셋
    /// </summary>
    private void ResetMissionStepUI()
    {
        // Sets missionStep back to 0, so reset methods that run after this read the first step's
        // data. missionStepMax comes from the stage alone.
        missionStep = 0;
        missionStepMax = DBManager.getInstance.GetStepCount(PlayerInfoManager.getInstance.StageNum);

        UIManager.getInstance.SetMissionStepUI(missionStep, missionStepMax);
    }

    /// <summary>
    /// 스테이지 종료조건 확인
    /// </summary>
    /// <returns></returns>
    public DataMaster.LimitType GetLimitType()
    {
        // Returns the stored limitType field unchanged.
        return limitType;
    }

    /// <summary>
    /// 튜토리얼 재생
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    private IEnumerator PlayTutorial(int index)
    {
        // A negative index ends the coroutine before any flag or UI state is changed.
        if (index < 0)
            yield break;
        // isTutorialMission stays true until the end of the shared path below, or until a
        // sub-coroutine takes over. The force button is hidden while it is set.
        isTutorialMission = true;
        UIManager.getInstance.SetActiveForceButton(false);
        // One WaitForSeconds object is reused, so the polling loops check tutorialStep every 0.1
        // seconds.
        WaitForSeconds delayWait = new WaitForSeconds(0.1f);

        // Starts at 1, and the first wait loop holds until tutorialStep reaches 2.
        tutorialStep = 1;
        UIManager.getInstance.SetActiveBlackFrame(true);

        yield return new WaitForSeconds(1f);

        #region 개구리 완성 체크

        // Only on stage 113, the balls at list positions 23 to 25, 30 to 32 and 37 to 39 get
        // AddFrog(1, false) and are added to frogList. These are positions in ballList, not
        // BallNum values.
        if (PlayerInfoManager.getInstance.StageNum == 113)
        {
            for (int i = 0; i < ballList.Count; i++)
            {                
                if ((i.Equals(23)) || (i.Equals(24)) || (i.Equals(25))
                ||  (i.Equals(30)) || (i.Equals(31)) || (i.Equals(32))
                ||  (i.Equals(37)) || (i.Equals(38)) || (i.Equals(39)))
                {
                    ballList[i].AddFrog(1, false);
                    frogList.Add(ballList[i]);
                }
            }    
        }

        #endregion 개구리 완성 체크

        // The extra 2.5 second pause applies only on the first mission step.
        if (missionStep == 0)
            yield return new WaitForSeconds(2.5f);

        // On stage 1 after the first step, index 38 replaces the given index. This changes both
        // the panel shown and the case taken in the switch below.
        if (PlayerInfoManager.getInstance.StageNum == 1 && missionStep > 0)
            index = 38;

		UIManager.getInstance.ShowTutoObject(index);

        // For indices 15 and 16 the tutorial hand is hidden while the panel is shown.
        if (index == 15 || index == 16)
            UIManager.getInstance.HideTutorialHand();

        yield return new WaitForSeconds(2f);
        
        // The frame button appears only after the 2 second delay, and the coroutine then waits for
        // tutorialStep to reach 2.
        objTutoFrameButton.SetActive(true);
        while (tutorialStep < 2)
        {
            yield return delayWait;
        }

        // Hides the first panel, whatever the index.
        UIManager.getInstance.HideTutoObject();

        //길이
        if (index == 14)
        {
            // For index 14 a second panel, 36, is shown, and the coroutine waits again until
            // tutorialStep reaches 3.
            yield return new WaitForSeconds(0.5f);

            UIManager.getInstance.ShowTutoObject(36);

            yield return new WaitForSeconds(1f);

            objTutoFrameButton.SetActive(true);
            while (tutorialStep < 3)
            {
                yield return delayWait;
            }
        }
        //보간
        else if (index == 4 || (index == 13 && PlayerInfoManager.getInstance.StageNum == 2)) 
        {
            // For index 4, or index 13 on stage 2, control passes to PlayTutorialBox and this
            // coroutine ends. The black frame, isTutorialMission and the switch below are then
            // left to that coroutine.
            StartCoroutine(PlayTutorialBox());
            yield break;
        }

        // The shared exit path: the panel and black frame are hidden and the tutorial flag is
        // cleared before the follow-up is chosen.
        UIManager.getInstance.HideTutoObject();
        UIManager.getInstance.SetActiveBlackFrame(false);

        isTutorialMission = false;

        yield return new WaitForSeconds(0.5f);

        // Indices 0 to 3 start a guided coroutine and end here, skipping the start UI and
        // SetGamePlayable. The other listed cases show a small panel, whose number differs from
        // the index, or start a coroutine, and then go on to the start UI. Unlisted indices show
        // nothing extra.
        switch (index)
        {
            case 0:
                StartCoroutine(PlayTutorialFirst());
                yield break;
            case 1:
            case 2:
            case 3:
                StartCoroutine(PlayTutorialUFOFirst());
                yield break;
            case 4: //보간 여의주
                UIManager.getInstance.ShowTutoSmallObject(index);
                break;
            case 6://순차
                UIManager.getInstance.ShowTutoSmallObject(19);
                break;
            case 7://타임바인
                UIManager.getInstance.ShowTutoSmallObject(5);
                break;
            case 9://낚싯줄
                UIManager.getInstance.ShowTutoSmallObject(6);
                break;
            case 10://일괄삭제
                UIManager.getInstance.ShowTutoSmallObject(7);
                break;
            case 13://폭발
                UIManager.getInstance.ShowTutoSmallObject(8);
                break;
            case 15://폭탄4
                UIManager.getInstance.ShowTutoSmallObject(16);
                break;
            case 16://폭탄5
                UIManager.getInstance.ShowTutoSmallObject(17);
                break;
            case 17://UFO
                // Index 17 starts the UFO coroutine but does not end here. The start UI and
                // SetGamePlayable below run while that coroutine is still active.
                StartCoroutine(PlayTutorialUFOFirst());
                break;
            case 32:// UFO 가 감옥 버블
                UIManager.getInstance.ShowTutoSmallObject(9);
                break;
            case 19://거미줄
                StartCoroutine(PlayTutorialWebFirst());
                break;
            case 20://고무
                UIManager.getInstance.ShowTutoSmallObject(11);
                break;
            case 22://감옥
                StartCoroutine(PlayTutorialJailFirst());
                break;
            case 24://킬러
                UIManager.getInstance.ShowTutoSmallObject(26);
                break;
            case 27://보스
                UIManager.getInstance.ShowTutoSmallObject(12);
                break;
            case 28:
                break;
            case 33:// 보스가 드롭 공격
                UIManager.getInstance.ShowTutoSmallObject(13);
                break;
            case 34://드롭
                UIManager.getInstance.ShowTutoSmallObject(14);
                break;
            case 37://검은공
                UIManager.getInstance.ShowTutoSmallObject(15);
                break;
            case 38://타겟팅
                UIManager.getInstance.ShowTutoSmallObject(24);
                break;
        }

        UIManager.getInstance.SetActiveBlackFrame(false);
        // With a turn limit, the start UI is given 1 and play waits one more second. Any other
        // limit type gets 0 and becomes playable at once.
        UIManager.getInstance.ShowStartUI(limitType == DataMaster.LimitType.Turn ? 1f : 0f);

        if (limitType == DataMaster.LimitType.Turn)
            yield return new WaitForSeconds(1f);

        // Play is enabled only at the end of the shared path, after the optional one second wait
        // for turn-limited stages.
        SetGamePlayable(true);
    }

    /// <summary>
    /// 튜토리얼 설명UI 재생
    /// </summary>
    /// <param name="index"> 튜토리얼 Index </param>
    /// <returns></returns>
    private IEnumerator PlayTutorialSmall(int index)
    {
        // Waits a fixed 5 seconds and then shows the panel, with no check of the tutorial state.
        yield return new WaitForSeconds(5f);
        UIManager.getInstance.ShowTutoSmallObject(index);
    }
    /// <summary>
    /// 튜토리얼 첫 게임 재생
    /// </summary>
    /// <returns></returns>
    private IEnumerator PlayTutorialFirst()
    {
        // Starts at 91. The first guided move waits for 92, and the second waits for 93.
        tutorialStep = 91;
        WaitForSeconds delayWait = new WaitForSeconds(0.5f);

        UIManager.getInstance.SetActiveBlackFrame(true);

        isTutorialMission = true;
        UIManager.getInstance.SetActiveForceButton(false);

        UIManager.getInstance.SetActiveBlackFrame(false);

        UIManager.getInstance.ShowTutoSmallObject(0);
        UIManager.getInstance.ShowTextTutorialDesc();

        // The SelectBlack animation is started only when isSelectBlack is false. If SelectBlack_Re
        // is playing at normalized time t below 1, playback starts at 1 - t so it picks up from
        // the mirrored point. For example, t = 0.3 starts at 0.7, and in any other case it starts
        // at 0.
        if (!isSelectBlack)
        {
            isSelectBlack = true;

            aniStateInfo = aniSelectBlack.GetCurrentAnimatorStateInfo(0);
            aniSelectBlack.Play("SelectBlack", 0, (aniStateInfo.IsName("SelectBlack_Re") && aniStateInfo.normalizedTime < 1f) ? 1f - aniStateInfo.normalizedTime : 0f);
        }

        yield return new WaitForSeconds(0.5f);

        // Collects the balls numbered 9, 10 and 11 among types below UFO. If several balls share a
        // number, the last one in ballList is kept.
        Ball[] tutoBall;
        tutoBall = new Ball[3];
        for (int i=0;i< ballList.Count;i++)
        {
            if ((int)ballList[i].BallType >= (int)DataMaster.BallType.UFO)
                continue;

            if (ballList[i].BallNum == 9)
                tutoBall[0] = ballList[i];
            else if (ballList[i].BallNum == 10)
                tutoBall[1] = ballList[i];
            else if (ballList[i].BallNum == 11)
               tutoBall[2] = ballList[i];
        }

        // The hand moves from ball 9 to ball 11 over 1.5 seconds, using world positions converted
        // by ChangeUIVector.
        UIManager.getInstance.PlayTutorialHandMove(UIManager.getInstance.ChangeUIVector(tutoBall[0].transform.position), UIManager.getInstance.ChangeUIVector(tutoBall[2].transform.position), 1.5f);

        // recommandList is replaced by the three balls, and after HideAllGlowBall only those balls
        // glow.
        recommandList.Clear();
        for (int i=0;i<tutoBall.Length;i++)
            recommandList.Add(tutoBall[i]);
        HideAllGlowBall();
        for (int i = 0; i < recommandList.Count; i++)
            recommandList[i].ShowGlowEffect(false);

        yield return new WaitForSeconds(0.5f);

        // Play is enabled only after the glow is set and a short delay has passed.
        SetGamePlayable(true);
        isGameMode = true;

        // Every 0.5 seconds the loop restarts the SelectBlack animation if the flag was cleared.
        // It refills recommandList when both it and checkList are empty, and redraws the glow
        // while nothing is selected.
        while (tutorialStep < 92)
        {
            if (!isSelectBlack)
            {
                isSelectBlack = true;

                aniStateInfo = aniSelectBlack.GetCurrentAnimatorStateInfo(0);
                aniSelectBlack.Play("SelectBlack", 0, (aniStateInfo.IsName("SelectBlack_Re") && aniStateInfo.normalizedTime < 1f) ? 1f - aniStateInfo.normalizedTime : 0f);
            }

            if(checkList.Count == 0 && recommandList.Count == 0)
            {
                for (int i = 0; i < tutoBall.Length; i++)
                    recommandList.Add(tutoBall[i]);
            }
            
            if(checkList.Count == 0 && recommandList.Count > 0)
            {
                HideAllGlowBall();
                for (int i = 0; i < recommandList.Count; i++)
                    recommandList[i].ShowGlowEffect(false);
            }
            // Reassigned on each pass, so autoFindTime stays at autoFindTimeMax + 2 for as long as
            // the loop runs.
            autoFindTime = autoFindTimeMax + 2;
            yield return delayWait;
        }

        // Play is turned off between the two guided moves while the next panel is prepared.
        SetGamePlayable(false);
        isGameMode = false;
        UIManager.getInstance.HideTutorialHand();

        yield return new WaitForSeconds(0.5f);

        // The second panel is 0 on the first step and 24 on later steps.
        UIManager.getInstance.ShowTutoSmallObject(missionStep == 0 ? 0 : 24);
        UIManager.getInstance.ShowTextTutorialDesc();

        if (!isSelectBlack)
        {
            isSelectBlack = true;

            aniStateInfo = aniSelectBlack.GetCurrentAnimatorStateInfo(0);
            aniSelectBlack.Play("SelectBlack", 0, (aniStateInfo.IsName("SelectBlack_Re") && aniStateInfo.normalizedTime < 1f) ? 1f - aniStateInfo.normalizedTime : 0f);
        }

        yield return new WaitForSeconds(0.5f);

        tutoBall = new Ball[7];
        for (int i = 0; i < ballList.Count; i++)
        {
            if ((int)ballList[i].BallType >= (int)DataMaster.BallType.UFO)
                continue;

            // The second set, ball numbers 2 to 8, on every step.
            if (ballList[i].BallNum == 2)
                tutoBall[0] = ballList[i];
            else if (ballList[i].BallNum == 3)
                tutoBall[1] = ballList[i];
            else if (ballList[i].BallNum == 4)
                tutoBall[2] = ballList[i];
            else if (ballList[i].BallNum == 5)
                tutoBall[3] = ballList[i];
            else if (ballList[i].BallNum == 6)
                tutoBall[4] = ballList[i];
            else if (ballList[i].BallNum == 7)
                tutoBall[5] = ballList[i];
            else if (ballList[i].BallNum == 8)
                tutoBall[6] = ballList[i];
        }

        // The hand moves from ball 2 to ball 8 over 3 seconds. Each point is shifted 0.5 world
        // units down before it is converted.
        UIManager.getInstance.PlayTutorialHandMove(UIManager.getInstance.ChangeUIVector(tutoBall[0].transform.position + Vector3.down * 0.5f), UIManager.getInstance.ChangeUIVector(tutoBall[6].transform.position + Vector3.down * 0.5f), 3.0f);
        
        recommandList.Clear();
        for (int i = 0; i < tutoBall.Length; i++)
            recommandList.Add(tutoBall[i]);
        HideAllGlowBall();
        for (int i = 0; i < recommandList.Count; i++)
            recommandList[i].ShowGlowEffect(false);

        yield return new WaitForSeconds(0.5f);

        SetGamePlayable(true);
        isGameMode = true;

        // Same polling as the first move, now waiting for tutorialStep to reach 93.
        while (tutorialStep < 93)
        {
            if (!isSelectBlack)
            {
                isSelectBlack = true;

                aniStateInfo = aniSelectBlack.GetCurrentAnimatorStateInfo(0);
                aniSelectBlack.Play("SelectBlack", 0, (aniStateInfo.IsName("SelectBlack_Re") && aniStateInfo.normalizedTime < 1f) ? 1f - aniStateInfo.normalizedTime : 0f);
            }

            if (checkList.Count == 0 && recommandList.Count == 0)
            {
                for (int i = 0; i < tutoBall.Length; i++)
                    recommandList.Add(tutoBall[i]);
            }

            if (checkList.Count == 0 && recommandList.Count > 0)
            {
                HideAllGlowBall();
                for (int i = 0; i < recommandList.Count; i++)
                    recommandList[i].ShowGlowEffect(false);
            }
            autoFindTime = autoFindTimeMax + 2;
            yield return delayWait;
        }

        // After the second move the tutorial state is cleared, the force button is restored, and
        // the score and time counters start, with the match wait time reset between them.
        isTutorialMission = false;
        UIManager.getInstance.HideTutorialHand();
        UIManager.getInstance.HideTutorialDesc();

        UIManager.getInstance.SetActiveForceButton(true);

        StartCoroutine(ScoreCounter());
        ResetFindMatchWaitTime();
        StartCoroutine(TimeCounter());
    }

    /// <summary>
    /// UFO잡기 먼저 튜토리얼 재생
    /// </summary>
    /// <returns></returns>
    private IEnumerator PlayTutorialUFOFirst()
    {
        // Starts at 93 and waits for 94, so it follows on from PlayTutorialFirst's last value.
        tutorialStep = 93;
        WaitForSeconds delayWait = new WaitForSeconds(0.5f);
        UIManager.getInstance.SetActiveBlackFrame(true);

        isTutorialMission = true;
        // Only stage 17 waits an extra 4 seconds before the panel.
        if (PlayerInfoManager.getInstance.StageNum == 17)
            yield return new WaitForSeconds(4f);

        UIManager.getInstance.SetActiveForceButton(false);

        UIManager.getInstance.SetActiveBlackFrame(false);
        UIManager.getInstance.ShowTutoSmallObject(18);
        if (!isSelectBlack)
        {
            isSelectBlack = true;

            aniStateInfo = aniSelectBlack.GetCurrentAnimatorStateInfo(0);
            aniSelectBlack.Play("SelectBlack", 0, (aniStateInfo.IsName("SelectBlack_Re") && aniStateInfo.normalizedTime < 1f) ? 1f - aniStateInfo.normalizedTime : 0f);
        }

        yield return new WaitForSeconds(0.5f);

        // Slots 0 to 5 take the balls numbered 2 to 7 among types below UFO. Slot 6 takes the UFO
        // ball whose ufoIndex is 0.
        Ball[] tutoBall;
        tutoBall = new Ball[7];
        for (int i = 0; i < ballList.Count; i++)
        {
            if ((int)ballList[i].BallType < (int)DataMaster.BallType.UFO)
            {
                if (ballList[i].BallNum == 2)
                    tutoBall[0] = ballList[i];
                else if (ballList[i].BallNum == 3)
                    tutoBall[1] = ballList[i];
                else if (ballList[i].BallNum == 4)
                    tutoBall[2] = ballList[i];
                else if (ballList[i].BallNum == 5)
                    tutoBall[3] = ballList[i];
                else if (ballList[i].BallNum == 6)
                    tutoBall[4] = ballList[i];
                else if (ballList[i].BallNum == 7)
                    tutoBall[5] = ballList[i];
            }

            if(ballList[i].BallType == DataMaster.BallType.UFO && ballList[i].ufoIndex == 0)
            {
                tutoBall[6] = ballList[i];
            }
        }

        // The hand moves from the UFO toward ball 2, the reverse direction of the other guided
        // moves.
        UIManager.getInstance.PlayTutorialHandMove(UIManager.getInstance.ChangeUIVector(tutoBall[6].transform.position + Vector3.down * 0.5f), UIManager.getInstance.ChangeUIVector(tutoBall[0].transform.position + Vector3.down * 0.5f), 3.0f);

        recommandList.Clear();
        for (int i = 0; i < tutoBall.Length; i++)
            recommandList.Add(tutoBall[i]);
        HideAllGlowBall();
        for (int i = 0; i < recommandList.Count; i++)
            recommandList[i].ShowGlowEffect(false);

        yield return new WaitForSeconds(0.5f);

        SetGamePlayable(true);
        isGameMode = true;

        // Same polling as the other guided moves, holding autoFindTime above its maximum until
        // tutorialStep reaches 94.
        while (tutorialStep < 94)
        {
            if (!isSelectBlack)
            {
                isSelectBlack = true;

                aniStateInfo = aniSelectBlack.GetCurrentAnimatorStateInfo(0);
                aniSelectBlack.Play("SelectBlack", 0, (aniStateInfo.IsName("SelectBlack_Re") && aniStateInfo.normalizedTime < 1f) ? 1f - aniStateInfo.normalizedTime : 0f);
            }

            if (checkList.Count == 0 && recommandList.Count == 0)
            {
                for (int i = 0; i < tutoBall.Length; i++)
                    recommandList.Add(tutoBall[i]);
            }

            if (checkList.Count == 0 && recommandList.Count > 0)
            {
                HideAllGlowBall();
                for (int i = 0; i < recommandList.Count; i++)
                    recommandList[i].ShowGlowEffect(false);
            }
            autoFindTime = autoFindTimeMax + 2;
            yield return delayWait;
        }

        // The tutorial state is cleared and the force button restored, without starting the
        // counters that PlayTutorialFirst starts.
        isTutorialMission = false;
        UIManager.getInstance.HideTutorialHand();
        UIManager.getInstance.HideTutorialDesc();
        UIManager.getInstance.SetActiveForceButton(true);

        // autoFindTime goes back to its normal maximum after being held at autoFindTimeMax + 2
        // during the loop.
        autoFindTime = autoFindTimeMax;
    }

    /// <summary>
    /// 폭탄 잡기 튜토리얼 재생
    /// </summary>
    /// <returns></returns>
    private IEnumerator PlayTutorialBombFirst()
    {
        // Starts at 94 and waits for 95, and always pauses 4 seconds first.
        tutorialStep = 94;
        WaitForSeconds delayWait = new WaitForSeconds(0.5f);
        UIManager.getInstance.SetActiveBlackFrame(true);

        isTutorialMission = true;
        yield return new WaitForSeconds(4f);

        UIManager.getInstance.SetActiveForceButton(false);

        UIManager.getInstance.SetActiveBlackFrame(false);

        // Shows small panel 1 together with the text description.
        UIManager.getInstance.ShowTutoSmallObject(1);
        UIManager.getInstance.ShowTextTutorialDesc();
        if (!isSelectBlack)
        {
            isSelectBlack = true;

            aniStateInfo = aniSelectBlack.GetCurrentAnimatorStateInfo(0);
            aniSelectBlack.Play("SelectBlack", 0, (aniStateInfo.IsName("SelectBlack_Re") && aniStateInfo.normalizedTime < 1f) ? 1f - aniStateInfo.normalizedTime : 0f);
        }

        yield return new WaitForSeconds(0.5f);

        Ball[] tutoBall;
        tutoBall = new Ball[7];
        // Collects the balls numbered 2 to 8 among types below UFO into seven slots, keeping the
        // last match for each number.
        for (int i = 0; i < ballList.Count; i++)
        {
            if ((int)ballList[i].BallType >= (int)DataMaster.BallType.UFO)
                continue;

            if (ballList[i].BallNum == 2)
                tutoBall[0] = ballList[i];
            else if (ballList[i].BallNum == 3)
                tutoBall[1] = ballList[i];
            else if (ballList[i].BallNum == 4)
                tutoBall[2] = ballList[i];
            else if (ballList[i].BallNum == 5)
                tutoBall[3] = ballList[i];
            else if (ballList[i].BallNum == 6)
                tutoBall[4] = ballList[i];
            else if (ballList[i].BallNum == 7)
                tutoBall[5] = ballList[i];
            else if (ballList[i].BallNum == 8)
                tutoBall[6] = ballList[i];
        }

        // The hand moves from ball 2 to ball 8 over 3 seconds, each point shifted 0.5 units down.
        UIManager.getInstance.PlayTutorialHandMove(UIManager.getInstance.ChangeUIVector(tutoBall[0].transform.position + Vector3.down * 0.5f), UIManager.getInstance.ChangeUIVector(tutoBall[6].transform.position + Vector3.down * 0.5f), 3.0f);

        recommandList.Clear();
        for (int i = 0; i < tutoBall.Length; i++)
            recommandList.Add(tutoBall[i]);
        HideAllGlowBall();
        for (int i = 0; i < recommandList.Count; i++)
            recommandList[i].ShowGlowEffect(false);

        yield return new WaitForSeconds(0.5f);

        SetGamePlayable(true);
        isGameMode = true;

        // The coroutine ends when tutorialStep reaches 95. Nothing after the loop changes
        // isTutorialMission, the hand or the force button.
        while (tutorialStep < 95)
        {
            if (!isSelectBlack)
            {
                isSelectBlack = true;

                aniStateInfo = aniSelectBlack.GetCurrentAnimatorStateInfo(0);
                aniSelectBlack.Play("SelectBlack", 0, (aniStateInfo.IsName("SelectBlack_Re") && aniStateInfo.normalizedTime < 1f) ? 1f - aniStateInfo.normalizedTime : 0f);
            }

            if (checkList.Count == 0 && recommandList.Count == 0)
            {
                for (int i = 0; i < tutoBall.Length; i++)
                    recommandList.Add(tutoBall[i]);
            }

            if (checkList.Count == 0 && recommandList.Count > 0)
            {
                HideAllGlowBall();
                for (int i = 0; i < recommandList.Count; i++)
                    recommandList[i].ShowGlowEffect(false);
            }
            autoFindTime = autoFindTimeMax + 2;
            yield return delayWait;
        }
    }
}
