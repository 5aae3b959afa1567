/*
 * Handles touch input on the puzzle board, updates goal counters and freezes balls into ice.
 * CheckTouchInput hit-tests the first touch to find a Ball. Depending on item mode, fever time and
 * any queued bomb, it starts, extends or rewinds the chain in checkList, queues a bomb in
 * bombList, or applies an item. Fields such as touchBall, lastCheckBall and isTouched carry this
 * state from one call to the next. When the finger lifts, the same method fires a queued bomb,
 * counts the chain and calls MatchCheck, then clears every mark. Each Change*GoalCount helper
 * lowers one counter, floors it at zero and pushes the new value to UIManager.
 * PlayChangeRandomStarToIce turns up to count balls into ice, searching outward from a pivot ball.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;

public partial class GameMaster : MonoBehaviour {
	/// <summary>
	/// Coroutine that turns up to count balls of a type below 5 with Hp 0 into ice. It tries three
	/// sources in turn: a small circle around pivotBall, then a circle of twice that radius, then
	/// the whole ballList. Each conversion adds the ball to rockList and iceList and raises
	/// leftIceCount, which the ice goal later counts down. Example: with count 3 and one match in
	/// the inner circle, count drops to 2, so the wider search runs.
	/// </summary>
	private IEnumerator PlayChangeRandomStarToIce(Ball pivotBall, int count = 3) {
        // WaitForSeconds uses scaled game time, so the search starts after at least 0.01 seconds
        // of game time.
        yield return new WaitForSeconds(0.01f);

        // The layer mask 256 is the single bit for layer 8, so only colliders on that layer are
        // returned.
        Collider2D[] colliders = Physics2D.OverlapCircleAll(pivotBall.transform.position, 0.65625f, 256);
        Ball ballNext;
        for (int i = 0; i < colliders.Length; i++) {
            ballNext = colliders[i].gameObject.GetComponent<Ball>();
            // Only a Ball that still exists, is alive, has a type below 5 and has no Hp qualifies.
            // Any other collider is passed over without using up count.
            if (ballNext && !ballNext.IsDead && (int)ballNext.BallType < 5 && ballNext.Hp == 0) {
                ballNext.ChangeIceBlock(0, true);
                rockList.Add(ballNext);
                iceList.Add(ballNext);

                count--;
                // The remaining ice goal goes up here. ChangeIceGoalCount is the counterpart that
                // lowers it.
                leftIceCount++;
                UIManager.getInstance.ChangeIceGoalCount(leftIceCount, true);
                UIManager.getInstance.ShowReleaseEffect(pivotBall, ballNext, false, true, DataMaster.BombType.End, null);

                // Stops as soon as the requested number has been frozen, so a circle with extra
                // candidates converts no more than count.
                if (count <= 0)
                    break;
            }
        }

        // Runs only when the inner circle did not supply enough balls. The radius 1.3125 is
        // exactly twice the first one.
        if (count > 0) {
            colliders = Physics2D.OverlapCircleAll(pivotBall.transform.position, 1.3125f, 256);
            for (int i = 0; i < colliders.Length; i++) {
                ballNext = colliders[i].gameObject.GetComponent<Ball>();
                if (ballNext && !ballNext.IsDead && (int)ballNext.BallType < 5 && ballNext.Hp == 0) {
                    ballNext.ChangeIceBlock(0, true);
                    rockList.Add(ballNext);
                    iceList.Add(ballNext);

                    count--;
                    leftIceCount++;
                    UIManager.getInstance.ChangeIceGoalCount(leftIceCount, true);
                    UIManager.getInstance.ShowReleaseEffect(pivotBall, ballNext, false, true, DataMaster.BombType.End, null);

                    if (count <= 0)
                        break;
                }
            }
        }

        // The last fallback walks ballList in list order rather than by distance. Null entries and
        // dead balls are skipped before the type and Hp test.
        if (count > 0) {
            for (int i = 0; i < ballList.Count; i++) {
                if (!ballList[i]) continue;
                if (ballList[i].IsDead) continue;
                if ((int)ballList[i].BallType < 5 && ballList[i].Hp == 0) {
                    ballList[i].ChangeIceBlock(0, true);
                    rockList.Add(ballList[i]);
                    iceList.Add(ballList[i]);

                    count--;
                    leftIceCount++;
                    UIManager.getInstance.ChangeIceGoalCount(leftIceCount, true);
                    UIManager.getInstance.ShowReleaseEffect(pivotBall, ballList[i], false, true, DataMaster.BombType.End, null);

                    if (count <= 0)
                        break;
                }
            }
        }
	}

    /// <summary>
    /// Reads Input on each call and has two phases. While a touch is down, it raycasts to a Ball
    /// and acts according to the current mode. Then, if a touch was seen earlier, it handles either
    /// the release (no touches left) or per-call hold behaviour. Several early returns leave the
    /// whole method, so the hold phase is skipped for that call.
    /// </summary>
    private void CheckTouchInput() {
        if (Input.touchCount > 0) {
            // Only the first call of a new touch clears the boss and UFO targeting flags. Later
            // calls during the same touch leave them as set.
            if (!isTouched) {
                isTouched = true;
                isTargetBoss = false;
                isTargetUFO = false;
            }

            if (Input.touchCount > 0)
                clickPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
            // A raycast with a zero direction tests only the point clickPos. Mask 1024 is the bit
            // for layer 10.
            hit = Physics2D.Raycast(clickPos, Vector2.zero, float.PositiveInfinity, 1024);
            if (hit && hit.collider) {
                // The Ball is taken from the hit collider's parent, so touchable colliders sit on
                // a child object of each ball. touchBall is a field and keeps its last value when
                // nothing is hit.
                touchBall = hit.collider.transform.parent.GetComponent<Ball>();
                if (touchBall && !touchBall.IsDead) {
                    // A negative autoFindTime is reset through ResetFindMatchWaitTime(false).
                    // Otherwise it is raised to at least autoFindTimeMax, so the hint timer stays
                    // topped up while the finger rests on a ball. Example: with max 5 and a
                    // current value of 2, it becomes 5.
                    if (autoFindTime < 0)
                        ResetFindMatchWaitTime(false);
                    else {
                        if (autoFindTime < autoFindTimeMax)
                            autoFindTime = autoFindTimeMax;
                    }

                    // While a bomb is queued, no chain or item logic runs. Outside the tutorial,
                    // touching any ball other than the queued bomb cancels that bomb: its mark,
                    // its area and the glows are cleared.
                    if (bombList.Count > 0) {
                        if (!isTutorialMission && touchBall != lastCheckBall && lastCheckBall.BallType == DataMaster.BallType.Bomb) {
                            lastCheckBall.HideBombFireMark();
                            bombList.Clear();
                            DisableBombArea(lastCheckBall);
                            HideAllGlowBall();
                        }
                    }
                    else {
                        // Type values up to 6, plus Link and UFO, take the chain, bomb and item
                        // paths. Rock is handled separately below, and every other type is
                        // ignored.
                        if ((int)touchBall.BallType <= 6 || touchBall.BallType == DataMaster.BallType.Link || touchBall.BallType == DataMaster.BallType.UFO) {
                            // An unmarked ball starts or extends something. A ball that is already
                            // marked goes to the rewind branch further down.
                            if (!touchBall.IsMarked) {
                                if (touchBall.BallType == DataMaster.BallType.Bomb) {
                                    // In item mode, only the BombS item acts on a bomb ball,
                                    // removing it outright. Any other item ends item mode outside
                                    // the tutorial and blocks the touch on that ball.
                                    if (isUseItemMode) {
                                        if (itemType == DataMaster.ItemType.BombS) {
                                            // The pool may return nothing, in which case the
                                            // visual effect is skipped but the ball is still
                                            // removed.
                                            var bombEffectObj = bombSPool.Pop();
                                            if (bombEffectObj) {
                                                bombSEffectList.Push(bombEffectObj);
                                                bombEffectObj.transform.position = touchBall.transform.position;
                                                StartCoroutine(PlayBombEffect(bombEffectObj, DataMaster.BombType.BombS));
                                            }

                                            // KillBall always runs first. isEnableRebornBall then
                                            // decides whether the ball is reborn or destroyed.
                                            KillBall(touchBall);
                                            if (isEnableRebornBall)
                                                RebornBall(touchBall);
                                            else DestroyBall(touchBall);

                                            // The displayed count is read from Item1Count after
                                            // UseItem has consumed the item.
                                            OnUsedItem(itemType);
                                            PlayerInfoManager.getInstance.UseItem(itemType);
                                            UIManager.getInstance.SetItemCountText(itemType, PlayerInfoManager.getInstance.Item1Count);
                                        }
                                        else {
                                            if (!isTutorialMission)
                                                CancelUseItem();
                                            touchBall.BlockTouchBall();
                                        }
                                    }
                                    else {
                                        // A bomb is queued only once and only while no bomb is
                                        // playing. lastCheckBall is set so that a later touch
                                        // elsewhere can cancel it. In fever time it detonates at
                                        // once; otherwise it waits for the release handling below.
                                        if (!isBombPlaying && !bombList.Contains(touchBall)) {
                                            lastCheckBall = touchBall;
                                            bombList.Push(touchBall);
                                            SetBombArea(touchBall);
                                            if (isFeverTime) {
                                                StartCoroutine(BombPlay());
                                            }
                                            else touchBall.ShowBombFireMark();

                                            UIManager.getInstance.SetActiveForceButtonEffect(false);
                                        }
                                    }
                                }
                                else if (checkList.Count > 0 && touchBall.BallType != DataMaster.BallType.Bomb) {
                                    lastCheckBall = checkList[checkList.Count - 1];
                                    // Accepted links are: the same type (except UFO or Link); a
                                    // non-reaper Link next to any non-reaper ball; a reaper Link
                                    // and a type below 5 whose isJailComp slot is false; two UFOs
                                    // of the same UFOType; and a UFO next to the colour matching
                                    // its UFOType. When the touched ball is that colour or a UFO,
                                    // the chain's first ball (and sometimes its second) must agree
                                    // with the same colour. This keeps one colour per chain.
                                    if ((lastCheckBall.BallType == touchBall.BallType && lastCheckBall.BallType != DataMaster.BallType.UFO && lastCheckBall.BallType != DataMaster.BallType.Link) ||
                                        (lastCheckBall.BallType == DataMaster.BallType.Link && !lastCheckBall.isReaperBall && !touchBall.isReaperBall) ||
                                        (touchBall.BallType == DataMaster.BallType.Link && !touchBall.isReaperBall && !lastCheckBall.isReaperBall) ||
                                        ((int)touchBall.BallType < 5 && lastCheckBall.BallType == DataMaster.BallType.Link && lastCheckBall.isReaperBall
                                        && lastCheckBall.isJailComp.Length > Convert.ToInt32(touchBall.BallType) && !lastCheckBall.isJailComp[Convert.ToInt32(touchBall.BallType)]
                                        && (checkList.Count <= 0 || (checkList.Count > 0 && (checkList[0].BallType == touchBall.BallType || (checkList[0].BallType == DataMaster.BallType.UFO && checkList[0].UFOType == touchBall.BallType) || (checkList[0].isReaperBall && (int)touchBall.BallType < 5 && checkList[0].isJailComp.Length > Convert.ToInt32(touchBall.BallType) && !checkList[0].isJailComp[Convert.ToInt32(touchBall.BallType)] && (checkList.Count == 1 || (checkList.Count > 1 && checkList[1].BallType == touchBall.BallType))))))) ||
                                        (touchBall.BallType == DataMaster.BallType.Link && touchBall.isReaperBall
                                        && (int)lastCheckBall.BallType < 5 && touchBall.isJailComp.Length > Convert.ToInt32(lastCheckBall.BallType) && !touchBall.isJailComp[Convert.ToInt32(lastCheckBall.BallType)]) ||
                                        (touchBall.BallType == DataMaster.BallType.UFO && lastCheckBall.BallType == DataMaster.BallType.UFO && lastCheckBall.UFOType == touchBall.UFOType) ||
                                        (lastCheckBall.BallType == DataMaster.BallType.UFO && (
                                        (touchBall.BallType != DataMaster.BallType.UFO && touchBall.BallType == lastCheckBall.UFOType) ||
                                        (touchBall.BallType == DataMaster.BallType.Link && touchBall.isReaperBall && touchBall.isJailComp.Length > Convert.ToInt32(lastCheckBall.UFOType) && !touchBall.isJailComp[Convert.ToInt32(lastCheckBall.UFOType)]))) ||
                                        (touchBall.BallType == DataMaster.BallType.UFO && (
                                        (lastCheckBall.BallType != DataMaster.BallType.UFO && lastCheckBall.BallType == touchBall.UFOType) ||
                                        (lastCheckBall.BallType == DataMaster.BallType.Link && lastCheckBall.isReaperBall && lastCheckBall.isJailComp.Length > Convert.ToInt32(touchBall.UFOType) && !lastCheckBall.isJailComp[Convert.ToInt32(touchBall.UFOType)])) &&
                                        (checkList.Count <= 0 || (checkList.Count > 0 && (checkList[0].BallType == touchBall.UFOType || (checkList[0].BallType == DataMaster.BallType.UFO && checkList[0].UFOType == touchBall.UFOType) || (checkList[0].isReaperBall && (int)touchBall.UFOType < 5 && checkList[0].isJailComp.Length > Convert.ToInt32(touchBall.UFOType) && !checkList[0].isJailComp[Convert.ToInt32(touchBall.UFOType)] && (checkList.Count == 1 || (checkList.Count > 1 && checkList[1].BallType == touchBall.UFOType)))))))) {
                                        // The two balls must also be neighbours: at most 1.276
                                        // apart in local space. Example: a ball 1.2 away links,
                                        // one 1.3 away does not.
                                        if (Vector2.Distance(lastCheckBall.transform.localPosition, touchBall.transform.localPosition) <= 1.276f) {
                                            // During the tutorial, each tutorialStep allows only
                                            // certain BallNum values. A rejected touch returns
                                            // from the whole method, which also skips this call's
                                            // hold handling.
                                            if (isTutorialMission) {
                                                if (tutorialStep == 91) {
                                                    if (touchBall.BallNum != 9 && touchBall.BallNum != 10 && touchBall.BallNum != 11)
                                                        return;
                                                }
                                                else if (tutorialStep == 92 || tutorialStep == 95) {
                                                    if (touchBall.BallNum != 2 && touchBall.BallNum != 3 && touchBall.BallNum != 4 && touchBall.BallNum != 5 && touchBall.BallNum != 6 && touchBall.BallNum != 7 && touchBall.BallNum != 8)
                                                        return;
                                                }
                                                else if (tutorialStep == 93) {
                                                    if (touchBall.BallNum != 2 && touchBall.BallNum != 3 && touchBall.BallNum != 4 && touchBall.BallNum != 5 && touchBall.BallNum != 6 && touchBall.BallNum != 7) {
                                                        // Step 93 also accepts a UFO whose ufoIndex is 0.
                                                        if (touchBall.BallType != DataMaster.BallType.UFO || touchBall.ufoIndex != 0)
                                                            return;
                                                    }
                                                }
                                                else if (tutorialStep == 94) {
                                                    if (touchBall.BallNum != 2 && touchBall.BallNum != 3 && touchBall.BallNum != 4 && touchBall.BallNum != 5 && touchBall.BallNum != 6 && touchBall.BallNum != 7 && touchBall.BallNum != 8)
                                                        return;
                                                }
                                                else if (tutorialStep == 96) {
                                                    if (touchBall.BallNum != 2 && touchBall.BallNum != 3 && touchBall.BallNum != 4)
                                                        return;
                                                }
                                                else if (tutorialStep == 97) {
                                                    if (touchBall.BallNum != 2 && touchBall.BallNum != 3 && touchBall.BallNum != 4) {
                                                        // Step 97 accepts that UFO only if it still has a
                                                        // positive lockCount.
                                                        if (touchBall.BallType != DataMaster.BallType.UFO || touchBall.ufoIndex != 0 || touchBall.lockCount <= 0)
                                                            return;
                                                    }
                                                }
                                                else if (tutorialStep == 98) {
                                                    // Step 98 accepts any reaper ball as well as the
                                                    // listed numbers.
                                                    if (touchBall.BallNum != 32 && touchBall.BallNum != 33 && touchBall.BallNum != 34 && !touchBall.isReaperBall)
                                                        return;
                                                } else if (tutorialStep == 99) {
                                                    if (touchBall.BallNum != 2 && touchBall.BallNum != 3 && touchBall.BallNum != 4 && touchBall.BallNum != 5 && touchBall.BallNum != 6 && touchBall.BallNum != 7 && touchBall.BallNum != 8 && touchBall.BallNum != 15)
                                                        return;
                                                }
                                            }

                                            // Keeps checkList free of duplicates before the ball
                                            // is marked.
                                            if (!checkList.Contains(touchBall))
                                                checkList.Add(touchBall);
                                            // A colour ball calls DisableCheckCol with its type,
                                            // and a Link calls EnableCheckCol. A UFO only sets
                                            // isTargetUFO.
                                            if ((int)touchBall.BallType < 5)
                                                DisableCheckCol(touchBall.BallType);
                                            else {
                                                if (touchBall.BallType == DataMaster.BallType.Link)
                                                    EnableCheckCol();
                                                else if (touchBall.BallType == DataMaster.BallType.UFO)
                                                    isTargetUFO = true;
                                            }

                                            // After marking, the boss, rock and seed previews are
                                            // recomputed, each only when that target exists on the
                                            // board.
                                            AudioManager.getInstance.PlayLineSE();
                                            MarkBall(touchBall);
                                            if (bossHp > 0)
                                                CheckAllAttackBoss();
                                            if (rockList.Count > 0)
                                                CheckAllAttackRock();
                                            if (seedBallList.Count > 0)
                                                CheckAllAttackSeed();
                                        }
                                    }
                                }
                                else if (!isFeverTime) {
                                    // 아이템 사용 모드
                                    if (isUseItemMode) {
                                        // Stays false when the itemType matches no case here,
                                        // which leads to CancelUseItem below. Every matching case
                                        // either sets it or returns.
                                        bool isItemUse = false;
                                        switch (itemType) {
                                            case DataMaster.ItemType.Rainbow:   // 링크볼 변경
                                                // Rainbow needs a colour ball with Hp 0. In the
                                                // tutorial it also needs step 32 and a White ball.
                                                if (touchBall.Hp != 0 || (int)touchBall.BallType >= 5)
                                                    return;

                                                if (isTutorialMission) {
                                                    if (tutorialStep != 32 || touchBall.BallType != DataMaster.BallType.White)
                                                        return;
                                                }

                                                AudioManager.getInstance.PlayLinkBallSE();

                                                ChangeToLinkBall(touchBall);
                                                // Tutorial uses end with OnUsedItem and
                                                // AddTutorialStep and never consume inventory. The
                                                // same pattern repeats in each item case below.
                                                if (isTutorialMission) {
                                                    OnUsedItem(itemType);
                                                    AddTutorialStep();
                                                    return;
                                                }

                                                isItemUse = true;
                                                PlayerInfoManager.getInstance.UseItem(itemType);
                                                item2UseCount++;
                                                UIManager.getInstance.SetItemCountText(itemType, PlayerInfoManager.getInstance.Item2Count);
                                                break;

                                            case DataMaster.ItemType.Hammer:
                                                // The tutorial hammer needs step 22 and an unjellied
                                                // colour ball. Outside the tutorial, jelly balls,
                                                // Links and UFOs are allowed.
                                                if (isTutorialMission) {
                                                    if (tutorialStep != 22 || touchBall.Hp != 0 || (int)touchBall.BallType >= 5)
                                                        return;
                                                }

                                                if ((int)touchBall.BallType < 5) {
                                                    var bombEffectObj = bombSPool.Pop();
                                                    if (bombEffectObj) {
                                                        bombSEffectList.Push(bombEffectObj);
                                                        bombEffectObj.transform.position = touchBall.transform.position;
                                                        StartCoroutine(PlayBombEffect(bombEffectObj, DataMaster.BombType.BombS));
                                                    }

                                                    if (touchBall.Hp > 0) {
                                                        // The bound Hp + 1 is re-read on every pass, so any
                                                        // change that AttackJelly makes to Hp also changes
                                                        // how many passes run.
                                                        for (int i = 0; i < touchBall.Hp + 1; i++)
                                                            AttackJelly(touchBall, false);
                                                    }
                                                    else BreakBall(touchBall, true);
                                                }
                                                else {
                                                    if (touchBall.BallType == DataMaster.BallType.Link) {
                                                        if (touchBall.isReaperBall) {
                                                            var bombEffectObj = bombSPool.Pop();
                                                            if (bombEffectObj) {
                                                                bombSEffectList.Push(bombEffectObj);
                                                                bombEffectObj.transform.position = touchBall.transform.position;
                                                                StartCoroutine(PlayBombEffect(bombEffectObj, DataMaster.BombType.BombS));
                                                            }

                                                            // Above 3, one lock is removed and one point of
                                                            // damage is shown. Example: 5 becomes 4. At 3 or
                                                            // below, DamageToReaper takes over with
                                                            // BallType.End.
                                                            if (touchBall.reaperLockCount > 3) {
                                                                touchBall.reaperLockCount--;
                                                                ChangeUFOHpUI(touchBall, touchBall.reaperLockCount);
                                                                UIManager.getInstance.ShowUFODamage(touchBall, 1);
                                                            }
                                                            else DamageToReaper(touchBall, DataMaster.BallType.End);
                                                        }
                                                        else return;
                                                    }
                                                    else if (touchBall.BallType == DataMaster.BallType.UFO) {
                                                        var bombEffectObj = bombSPool.Pop();
                                                        if (bombEffectObj) {
                                                            bombSEffectList.Push(bombEffectObj);
                                                            bombEffectObj.transform.position = touchBall.transform.position;
                                                            StartCoroutine(PlayBombEffect(bombEffectObj, DataMaster.BombType.BombS));
                                                        }

                                                        // A UFO above 3 locks loses one lock through
                                                        // DamageLockCount. Otherwise, whether locked or not,
                                                        // it takes 1 damage through DamageToUFO.
                                                        if (touchBall.lockCount > 0) {
                                                            if (touchBall.lockCount > 3) {
                                                                touchBall.DamageLockCount();
                                                                ChangeUFOHpUI(touchBall, touchBall.lockCount);
                                                                UIManager.getInstance.ShowUFODamage(touchBall, 1);
                                                            } else DamageToUFO(touchBall, 1);
                                                        }
                                                        else DamageToUFO(touchBall, 1);
                                                    }
                                                    else return;
                                                }

                                                // Reached only after one of the accepted hammer
                                                // targets was hit. A consumed hammer also triggers
                                                // CheckCompleteAll.
                                                AudioManager.getInstance.PlayHammerSE();
                                                if (isTutorialMission) {
                                                    OnUsedItem(itemType);
                                                    AddTutorialStep();
                                                    return;
                                                }

                                                isItemUse = true;
                                                PlayerInfoManager.getInstance.UseItem(itemType);
                                                item1UseCount++;
                                                UIManager.getInstance.SetItemCountText(itemType, PlayerInfoManager.getInstance.Item1Count);
                                                CheckCompleteAll();
                                                break;

                                            case DataMaster.ItemType.Pallette:  // 같은 색상 깨기
                                                // Palette works only on a colour ball. In the
                                                // tutorial, it also needs step 22 and Hp 0.
                                                if ((int)touchBall.BallType >= 5)
                                                    return;

                                                if (isTutorialMission) {
                                                    if (tutorialStep != 22 || touchBall.Hp != 0)
                                                        return;
                                                }

                                                // Every ball of the touched colour is gathered
                                                // first, so ballList is not walked while balls are
                                                // being broken.
                                                Stack<Ball> sameTypeBalls = new Stack<Ball>();
                                                foreach (var ball in ballList) {
                                                    if (ball && ball.BallType == touchBall.BallType) {
                                                        sameTypeBalls.Push(ball);
                                                    }
                                                }

                                                foreach (var ball in sameTypeBalls) {
                                                    // Unlike the hammer, a jellied ball is attacked Hp +
                                                    // 1 times and then also broken by BreakBall.
                                                    if (ball.Hp > 0) {
                                                        for (int i = 0; i < ball.Hp + 1; i++)
                                                            AttackJelly(ball, false);
                                                    }
                                                    BreakBall(ball, true);
                                                }

                                                AudioManager.getInstance.PlayColorLightSE();
                                                if (isTutorialMission) {
                                                    OnUsedItem(itemType);
                                                    AddTutorialStep();
                                                    return;
                                                }

                                                isItemUse = true;
                                                PlayerInfoManager.getInstance.UseItem(itemType);
                                                item3UseCount++;
                                                UIManager.getInstance.SetItemCountText(itemType, PlayerInfoManager.getInstance.Item3Count);
                                                CheckCompleteAll();
                                                break;

                                            case DataMaster.ItemType.Bomb:  // 폭탄볼 변경
                                                // The Bomb and BombM items share the same rules: a
                                                // colour ball with Hp 0, and in the tutorial only
                                                // step 62. They differ only in the conversion call
                                                // and in which counter and item count they update.
                                                if (touchBall.Hp != 0 || (int)touchBall.BallType >= 5)
                                                    return;

                                                if (isTutorialMission && tutorialStep != 62)
                                                    return;

                                                AudioManager.getInstance.PlayLinkBallSE();

                                                ChangeToItemBomb(touchBall);
                                                if (isTutorialMission) {
                                                    OnUsedItem(itemType);
                                                    AddTutorialStep();
                                                    return;
                                                }

                                                isItemUse = true;
                                                PlayerInfoManager.getInstance.UseItem(itemType);
                                                item4UseCount++;
                                                UIManager.getInstance.SetItemCountText(itemType, PlayerInfoManager.getInstance.Item4Count);
                                                break;

                                            case DataMaster.ItemType.BombM: // 폭탄M볼 변경
                                                if (touchBall.Hp != 0 || (int)touchBall.BallType >= 5)
                                                    return;

                                                if (isTutorialMission && tutorialStep != 62)
                                                    return;

                                                AudioManager.getInstance.PlayLinkBallSE();

                                                ChangeToItemBombM(touchBall);
                                                if (isTutorialMission) {
                                                    OnUsedItem(itemType);
                                                    AddTutorialStep();
                                                    return;
                                                }

                                                isItemUse = true;
                                                PlayerInfoManager.getInstance.UseItem(itemType);
                                                item5UseCount++;
                                                UIManager.getInstance.SetItemCountText(itemType, PlayerInfoManager.getInstance.Item5Count);
                                                break;
                                        }

                                        // A successful use finishes through OnUsedItem. An item
                                        // that matched no case leaves item mode.
                                        if (isItemUse)
                                            OnUsedItem(itemType);
                                        else CancelUseItem();
                                    }
                                    else {
                                        // Starts a new chain outside item mode and fever time.
                                        // Tutorial steps 91 to 93 limit which balls may start it.
                                        if (isTutorialMission) {
                                            if (tutorialStep == 91) {
                                                if (touchBall.BallNum != 9 && touchBall.BallNum != 10 && touchBall.BallNum != 11)
                                                    return;
                                            }
                                            else if (tutorialStep == 92) {
                                                if (touchBall.BallNum != 2 && touchBall.BallNum != 3 && touchBall.BallNum != 4 && touchBall.BallNum != 5 && touchBall.BallNum != 6 && touchBall.BallNum != 7 && touchBall.BallNum != 8)
                                                    return;
                                            }
                                            else if (tutorialStep == 93) {
                                                if (touchBall.BallNum != 2 && touchBall.BallNum != 3 && touchBall.BallNum != 4 && touchBall.BallNum != 5 && touchBall.BallNum != 6 && touchBall.BallNum != 7) {
                                                    if (touchBall.BallType != DataMaster.BallType.UFO || touchBall.ufoIndex != 0)
                                                        return;
                                                }
                                            }
                                        }

                                        // The touched ball becomes both the first and the last
                                        // chain entry. Only a colour ball narrows collisions and
                                        // plays its own character sound.
                                        lastCheckBall = touchBall;
                                        checkList.Add(touchBall);
                                        if ((int)touchBall.BallType < 5)
                                            DisableCheckCol(touchBall.BallType);
                                        if (touchBall.BallType == DataMaster.BallType.UFO)
                                            isTargetUFO = true;
                                        MarkBall(touchBall);
                                        if (bossHp > 0)
                                            CheckAllAttackBoss();
                                        if (rockList.Count > 0)
                                            CheckAllAttackRock();
                                        if (seedBallList.Count > 0)
                                            CheckAllAttackSeed();
                                        UIManager.getInstance.SetActiveForceButtonEffect(false);

                                        if ((int)touchBall.BallType < 5)
                                            AudioManager.getInstance.PlayBallCharSE(Convert.ToInt32(touchBall.BallType));
                                    }
                                }
                            }
                            else {
                                // 이전 볼과 봉인 볼 같은지 체크 후 다르면 이전 볼 삭제하기
                                if (checkList.Count > 1) {
                                    // Rewinds the chain by one ball per call when the finger
                                    // returns to a marked ball that is not the chain's end.
                                    // Example: with chain A, B, C and the finger on A, one call
                                    // removes C and focuses B, and the next call removes B. Count
                                    // must exceed 1, so the first ball is never removed.
                                    lastCheckBall = checkList[checkList.Count - 1];
                                    if (lastCheckBall != touchBall) {
                                        UnMarkBall(lastCheckBall);
                                        checkList.RemoveAt(checkList.Count - 1);
                                        FocusBall(checkList[checkList.Count - 1]);

                                        // If the new end is a Link, collisions are re-enabled so
                                        // any colour can follow it again.
                                        if (checkList[checkList.Count - 1].BallType == DataMaster.BallType.Link)
                                            EnableCheckCol();
                                        if (bossHp > 0)
                                            CheckAllAttackBoss();
                                        if (rockList.Count > 0)
                                            CheckAllAttackRock();
                                        if (seedBallList.Count > 0)
                                            CheckAllAttackSeed();

                                        // If the removed ball was a UFO, the UFO targeting flag is
                                        // cleared.
                                        if (lastCheckBall.BallType == DataMaster.BallType.UFO)
                                            isTargetUFO = false;
                                    }
                                }
                            }
                        }
                        else if (touchBall.BallType == DataMaster.BallType.Rock) {
                            // A rock breaks outright in fever time. With the BombS item it takes
                            // one attack, and the item is consumed without OnUsedItem.
                            if (isFeverTime) {
                                BreakRock(touchBall);
                            }
                            else if (isUseItemMode && itemType == DataMaster.ItemType.BombS) {
                                AudioManager.getInstance.PlayHammerSE();
                                
                                AttackRock(touchBall);

                                var bombEffectObj = bombSPool.Pop();
                                if (bombEffectObj) {
                                    bombSEffectList.Push(bombEffectObj);
                                    bombEffectObj.transform.position = touchBall.transform.position;
                                    StartCoroutine(PlayBombEffect(bombEffectObj, DataMaster.BombType.BombS));
                                }

                                PlayerInfoManager.getInstance.UseItem(itemType);
                                UIManager.getInstance.SetItemCountText(itemType, PlayerInfoManager.getInstance.Item1Count);
                                CheckCompleteAll();
                            }
                        }

                        // Any item-mode touch that reaches this point ends item mode outside the
                        // tutorial, including after a successful use.
                        if (isUseItemMode && !isTutorialMission)
                            CancelUseItem();
                    }
                }
            }
        }

        if (isTouched) {
            // No touches remain, so the release is handled once and isTouched is cleared.
            if (Input.touchCount < 1) {
                isTouched = false;
                
                // A queued bomb detonates on release when none is already playing. The hint timer
                // is then reset with true; in every other case it is reset with false.
                if (!isBombPlaying && bombList.Count > 0) {
                    StartCoroutine(BombPlay());
                    ResetFindMatchWaitTime(true);
                }
                else {
                    ResetFindMatchWaitTime(false);
                }
                
                if (checkList.Count > 0) {
                    // Only chain members that are not UFOs, not reaper balls and not locked count
                    // toward a match. Example: three colour balls plus one UFO give 3, which
                    // passes when matchSuccessCount is 3.
                    matchCheckCount = 0;
                    for (int i = 0; i < checkList.Count; i++) {
                        if (checkList[i].BallType != DataMaster.BallType.UFO && !checkList[i].isReaperBall && checkList[i].lockCount == 0)
                            matchCheckCount++;
                    }

                    if (matchCheckCount >= matchSuccessCount)
                        MatchCheck();
                }

                // Marks, seed attacks and collision filters are cleared whether or not MatchCheck
                // ran.
                if (checkList.Count > 0)
                    UnMarkAll();
                if (seedCheckList.Count > 0)
                    CancelAttackSeed();
                EnableCheckCol();

                if (isSelectBlack) {
                    isSelectBlack = false;
                    aniStateInfo = aniSelectBlack.GetCurrentAnimatorStateInfo(0);
                    // If the forward SelectBlack clip is still running at normalized time t, the
                    // reverse clip starts at 1 - t so it mirrors from the same point. Example: at
                    // 0.3 it starts at 0.7. Otherwise it starts at 0.
                    aniSelectBlack.Play("SelectBlack_Re", 0, (aniStateInfo.IsName("SelectBlack") && aniStateInfo.normalizedTime < 1.0f) ? (1.0f - aniStateInfo.normalizedTime) : 0);
                }
            }
            else {
                // Hold handling uses touchBall from the latest successful hit, which can be a
                // previous call's ball.
                if (touchBall) {
                    if (touchBall.BallType == DataMaster.BallType.Bomb) {
                        // Outside fever time, holding a bomb keeps its blast area shown.
                        if (!isFeverTime)
                            ShowBombArea();
                    }
                    else if ((int)touchBall.BallType < 5) {
                        if (isFeverTime) {
                            // In fever time, holding a colour ball destroys its matching group at
                            // once. This happens only when no destroy is running and deadList is
                            // empty, and the score is taken from deadList's size after
                            // DestroyMatchBalls fills it.
                            if (!isDestroyPlaying && deadList.Count == 0 && touchBall && !touchBall.IsDead && !touchBall.IsMarked) {
                                if ((int)touchBall.BallType < 5 || touchBall.BallType == DataMaster.BallType.Link || touchBall.BallType == DataMaster.BallType.UFO) {
                                    DestroyMatchBalls(touchBall);
                                    AddScore(GetBallsScore(deadList.Count));
                                    StartCoroutine(DestroyBallPlay(deadList));
                                }
                            }
                        }
                        else {
                            if (touchBall.IsMarked && !touchBall.IsDead) {
                                // Match glows refresh only every 20th call while a marked ball is
                                // held. Example: after a reset to 20, the next refresh happens 20
                                // calls later.
                                findMatchDelay--;
                                if (findMatchDelay <= 0) {
                                    findMatchDelay = 20;
                                    HideAllUnCheckedGlowBall();
                                    GlowMatchBall(touchBall);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Lowers a star goal counter by value and floors it at zero. Example: 2 minus 5 becomes 0. A
    /// counter already at 0 is not lowered, but the UI is still refreshed. The tutorial all-clear
    /// mode uses the shared clearAllStarGoalCount instead of a per-colour counter.
    /// </summary>
    private void ChangeGoalCount(DataMaster.BallType type, int value) {
        if (isTutoAllClear) {
            if (clearAllStarGoalCount > 0) {
                clearAllStarGoalCount -= value;
            }
            if (clearAllStarGoalCount < 0) {
                clearAllStarGoalCount = 0;
            }
            UIManager.getInstance.ChangeAllStarGoalCount(clearAllStarGoalCount, true);
        }
        else {
            // The per-colour counters change only while the star goal is unmet and the all-star
            // flag is set. A type whose value lies past starGoalCounts returns without touching
            // the UI.
            if (!isClearStarGoal && isClearAllStarGoal) {
                int index = Convert.ToInt32(type);
                if (index >= starGoalCounts.Length)
                    return;

                if (starGoalCounts[index] > 0) {
                    starGoalCounts[index] -= value;
                }
                if (starGoalCounts[index] < 0) {
                    starGoalCounts[index] = 0;
                }
                UIManager.getInstance.ChangeStarGoalCount(type, starGoalCounts[index], true);
            }
        }
    }

    /// <summary>
    /// The bomb type's enum value indexes bombGoalCounts directly, using the same
    /// decrement-and-floor pattern.
    /// </summary>
    private void ChangeBombGoalCount(DataMaster.BombType type, int value = 1) {
        if (!isClearSpecialGoal) {
            int index = Convert.ToInt32(type);
            if (bombGoalCounts[index] > 0) {
                bombGoalCounts[index] -= value;
            }
            if (bombGoalCounts[index] < 0) {
                bombGoalCounts[index] = 0;
            }
            UIManager.getInstance.ChangeBombCount(type, bombGoalCounts[index]);
        }
    }

    /// <summary>
    /// Lowers the remaining over-goal count, floors it at zero and refreshes the UI. Nothing
    /// happens once that goal is cleared.
    /// </summary>
    private void ChangeOverGoalCount(int value = 1) {
        if (!isClearOverGoal) {
            if (leftOver > 0) {
                leftOver -= value;
            }
            if (leftOver < 0) {
                leftOver = 0;
            }
            UIManager.getInstance.ChangeOverGoalCount(leftOver, true);
        }
    }

    /// <summary>
    /// Counts down the frog goal using the same decrement-and-floor pattern.
    /// </summary>
    private void ChangeFrogGoalCount(int value = 1) {
        if (!isClearFrogGoal) {
            if (leftFrogCount > 0) {
                leftFrogCount -= value;
            }
            if (leftFrogCount < 0) {
                leftFrogCount = 0;
            }
            UIManager.getInstance.ChangeFrogGoalCount(leftFrogCount, true);
        }
    }

    /// <summary>
    /// Counts down leftIceCount, which PlayChangeRandomStarToIce raises when it creates ice.
    /// </summary>
    private void ChangeIceGoalCount(int value = 1) {
        if (!isClearIceGoal) {
            if (leftIceCount > 0) {
                leftIceCount -= value;
            }
            if (leftIceCount < 0) {
                leftIceCount = 0;
            }
            UIManager.getInstance.ChangeIceGoalCount(leftIceCount, true);
        }
    }

    /// <summary>
    /// Counts down the web goal, floored at zero.
    /// </summary>
    private void ChangeWebGoalCount(int value = 1) {
        if (!isClearWebGoal) {
            if (leftWebCount > 0) {
                leftWebCount -= value;
            }
            if (leftWebCount < 0) {
                leftWebCount = 0;
            }
            UIManager.getInstance.ChangeWebGoalCount(leftWebCount, true);
        }
    }

    /// <summary>
    /// Counts down the jail goal, floored at zero.
    /// </summary>
    private void ChangeJailGoalCount(int value = 1) {
        if (!isClearJailGoal) {
            if (leftJailCount > 0) {
                leftJailCount -= value;
            }
            if (leftJailCount < 0) {
                leftJailCount = 0;
            }
            UIManager.getInstance.ChangeJailGoalCount(leftJailCount, true);
        }
    }

    /// <summary>
    /// Counts down the reaper goal, floored at zero.
    /// </summary>
    private void ChangeReaperGoalCount(int value = 1) {
        if (!isClearReaperGoal) {
            if (leftReaperCount > 0) {
                leftReaperCount -= value;
            }
            if (leftReaperCount < 0) {
                leftReaperCount = 0;
            }
            UIManager.getInstance.ChangeReaperGoalCount(leftReaperCount, true);
        }
    }

    /// <summary>
    /// Counts down the time bomb goal, floored at zero.
    /// </summary>
    private void ChangeTimeBombGoalCount(int value = 1) {
        if (!isClearTimeBombGoal) {
            if (leftTimeBombCount > 0) {
                leftTimeBombCount -= value;
            }
            if (leftTimeBombCount < 0) {
                leftTimeBombCount = 0;
            }
            UIManager.getInstance.ChangeTimeBombGoalCount(leftTimeBombCount, true);
        }
    }

    /// <summary>
    /// Shows the score still needed, scoreGoal minus the current score. The difference is passed
    /// without being floored at zero.
    /// </summary>
    private void ChangeScoreGoalCount() {
        if (!isClearScoreGoal) {
            UIManager.getInstance.SetTargetScore(scoreGoal - PlayerInfoManager.getInstance.Score);
        }
    }

    /// <summary>
    /// Counts down the rock goal, floored at zero.
    /// </summary>
    private void ChangeRockGoalCount(int value = 1) {
        if (!isClearRockGoal) {
            if (rockGoalCount > 0) {
                rockGoalCount -= value;
            }
            if (rockGoalCount < 0) {
                rockGoalCount = 0;
            }
            UIManager.getInstance.ChangeRockGoalCount(rockGoalCount, true);
        }
    }

    /// <summary>
    /// Counts down the bat goal, floored at zero.
    /// </summary>
    private void ChangeBatGoalCount(int value = 1) {
        if (!isClearBatGoal) {
            if (batGoalCount > 0) {
                batGoalCount -= value;
            }
            if (batGoalCount < 0) {
                batGoalCount = 0;
            }
            UIManager.getInstance.ChangeBatGoalCount(batGoalCount, true);
        }
    }

    /// <summary>
    /// Counts down the ghost goal, floored at zero, and skips everything once that goal is cleared.
    /// </summary>
    private void ChangeGhostGoalCount(int value = 1) {
        if (!isClearGhostGoal) {
            if (ghostGoalCount > 0) {
                ghostGoalCount -= value;
            }
            if (ghostGoalCount < 0) {
                ghostGoalCount = 0;
            }
            UIManager.getInstance.ChangeGhostGoalCount(ghostGoalCount, true);
        }
    }
}
