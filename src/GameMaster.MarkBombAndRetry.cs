/*
 * Drives the board side of one play session: marking and unmarking balls while a chain is drawn,
 * detonating bombs, damaging and replacing the boss, and restarting, continuing or advancing a
 * stage. Marking feeds checkList, and FocusBall counts the eligible entries of checkList to update
 * the chain, bomb-preview and link-gauge UI. Bomb walks the blast area, kills or damages each
 * ball, and passes the destroyed counts into score, combo, rescue stars and goal progress. Boss
 * damage is delayed through coroutines, and PlayDestroyBossBall either spawns the next boss or
 * marks the boss goal cleared. Retry and NextMission stop every coroutine on this behaviour before
 * StartProcess runs again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;
using System;
using System.Linq;
using DataMaster;

public partial class GameMaster : MonoBehaviour
{
    /// <summary>
    /// Adds the visual mark for a ball that is already part of the chain. Types at or above Bomb in
    /// enum order are rejected, except Link and UFO. The ball's mark number is the current
    /// checkList.Count, so the first chained ball gets 1, the second 2, and so on.
    /// </summary>
    private void MarkBall(Ball ball)
    {
        if (ball == null)
        {
            return;
        }

        if (ball.BallType >= BallType.Bomb && ball.BallType != BallType.Link && ball.BallType != BallType.UFO)
        {
            return;
        }

        // Only the first mark of a selection starts the darkening animation; later marks reuse it,
        // and the flag stays set until some other code clears it.
        if(!isSelectBlack)
        {
            isSelectBlack = true;

            aniStateInfo = aniSelectBlack.GetCurrentAnimatorStateInfo(0);
            // If the reverse animation is still running at normalized time t below 1, SelectBlack
            // starts at 1 - t so the fade continues from the same look. For example, t = 0.3
            // starts it at 0.7. Otherwise it starts from 0.
            aniSelectBlack.Play("SelectBlack", 0, (aniStateInfo.IsName("SelectBlack_Re") && aniStateInfo.normalizedTime < 1.0f) ? (1f - aniStateInfo.normalizedTime) : 0f);
        }

        // Unfocusing every checked ball before focusing this one keeps only the newest ball
        // enlarged.
        UnFocusAllCheckedBall();

        FocusBall(ball);

        ball.MarkBall(checkList.Count);

        // Count - 2 is the entry just before the last one in checkList. With at least two entries,
        // the line is drawn from this ball to that previous ball.
        if (checkList.Count > 1)
        {
            ball.DrawLine(checkList[checkList.Count - 2].gameObject);
        }
    }

    /// <summary>
    /// Reverses the focus first, shrinking the ball and clearing the bomb preview and link gauge,
    /// and only then removes the ball's mark.
    /// </summary>
    private void UnMarkBall(Ball ball)
    {
        if (ball == null)
        {
            return;
        }

        UnFocusBall(ball);

        ball.UnMarkBall();
    }

    private void HideGlowBall(Ball ball)
    {
        if (ball == null)
        {
            return;
        }
        ball.HideGlowEffect();
    }

    /// <summary>
    /// Hides glow on every ball held in ballList, recommandList, checkList and reaperList. A ball
    /// that appears in more than one list gets hidden once per list.
    /// </summary>
    private void HideAllGlowBall()
    {
        foreach (var ball in ballList)
        {
            if (ball != null)
            {
                ball.HideGlowEffect();
            }
        }

        foreach (var ball in recommandList)
        {
            if (ball != null)
            {
                HideGlowBall(ball);
            }
        }

        foreach(var ball in checkList)
        {
            if(ball != null)
            {
                ball.HideGlowEffect();
            }
        }

        foreach(var ball in reaperList)
        {
            if(ball != null)
            {
                ball.HideGlowEffect();
            }
        }
    }

    /// <summary>
    /// Only recommended balls that sit in none of checkList, rockCheckList and seedCheckList lose
    /// their glow, so balls already in a chain stay lit.
    /// </summary>
    private void HideAllUnCheckedGlowBall()
    {
        foreach (var ball in recommandList)
        {
            if (ball != null && !checkList.Contains(ball) && !rockCheckList.Contains(ball) && !seedCheckList.Contains(ball))
            {
                HideGlowBall(ball);
            }
        }
    }

    /// <summary>
    /// Replaces a ball by destroying it and appending a freshly created random ball to ballList.
    /// </summary>
    private void RebornBall(Ball ball)
    {
        if (ball == null)
        {
            return;
        }

        DestroyBall(ball);

        var newBall = CreateRandomBall();

        ballList.Add(newBall);
    }

    /// <summary>
    /// ballTypeNumList is indexed by the ball type's enum value. The count is raised only when that
    /// index is inside the array. For example, with a length of 5, a type whose value is 7 is not
    /// counted.
    /// </summary>
    private void DestroyBall(Ball ball)
    {
        if (ball == null)
        {
            return;
        }

        if(ballTypeNumList.Length > Convert.ToInt32(ball.BallType))
        {
            ballTypeNumList[Convert.ToInt32(ball.BallType)]++;
        }

        ball.DestroyBall();
    }

    /// <summary>
    /// Drains ballList from the front, returning each ball's GameObject to ballPool. A null entry
    /// activates the player manager's objErrorWall object instead of pooling. RemoveAt(0) runs in
    /// both branches, so the loop always ends.
    /// </summary>
    private void ClearAllBall()
    {
        while (ballList.Count > 0)
        {
            if(ballList[0] != null)
            {
                ballPool.Push(ballList[0].gameObject);
            }
            else
            {
                PlayerInfoManager.getInstance.objErrorWall.SetActive(true);
            }

            ballList.RemoveAt(0);
        }
    }

    /// <summary>
    /// Walls are destroyed outright rather than pooled, unlike balls.
    /// </summary>
    private void ClearAllWall()
    {
        while (wallList.Count > 0)
        {
            Destroy(wallList[0].gameObject);

            wallList.RemoveAt(0);
        }
    }

    /// <summary>
    /// Seeds are destroyed outright, while seed balls in ClearAllSeedBall go back to ballPool.
    /// </summary>
    private void ClearAllSeed()
    {
        while (seedList.Count > 0)
        {
            Destroy(seedList[0].gameObject);

            seedList.RemoveAt(0);
        }
    }

    /// <summary>
    /// Entries of reaperList are pooled into ballPool like ordinary balls.
    /// </summary>
    private void ClearAllJail()
    {
        while (reaperList.Count > 0)
        {
            ballPool.Push(reaperList[0].gameObject);

            reaperList.RemoveAt(0);
        }
    }

    private void ClearAllSeedBall()
    {
        while (seedBallList.Count > 0)
        {
            ballPool.Push(seedBallList[0].gameObject);

            seedBallList.RemoveAt(0);
        }
    }

    /// <summary>
    /// Pools the boss and clears the reference, so later boss checks see null.
    /// </summary>
    private void ClearBossBall()
    {
        if (bossBall != null)
        {
            ballPool.Push(bossBall.gameObject);

            bossBall = null;
        }
    }

    /// <summary>
    /// Glows that are not part of any check list are hidden first, even during fever time. In fever
    /// the method then returns, so there is no size-up and no chain UI.
    /// </summary>
    private void FocusBall(Ball ball)
    {
        if (ball == null)
        {
            return;
        }

        HideAllUnCheckedGlowBall();
        if (isFeverTime)
        {
            return;
        }

        ball.SizeUp();

        GlowMatchBall(ball);

        // Counts only checkList entries that are not UFO and not reaper balls, have lockCount 0
        // and Hp 0, have a type below Lock, and are not covered by web or frog. That count, not
        // the raw chain length, drives the chain UI, the bomb preview and the link gauge.
        int count = 0;

        for(int i = 0; i < checkList.Count; i++)
        {
            if (checkList[i].BallType != BallType.UFO && !checkList[i].isReaperBall && checkList[i].lockCount == 0 && checkList[i].Hp == 0 && checkList[i].BallType < BallType.Lock && checkList[i].Hp == 0 && checkList[i].BallType < BallType.Lock && !checkList[i].isCoverWeb && !checkList[i].isCoverFrog)
            {
                count++;
            }
        }

        UIManager.getInstance.ShowChainUI(count, ball.transform.position);
        UIManager.getInstance.SetBombBornExpect(count, ball.transform.position);

        // Before the over goal is cleared, the gauge scale is overCountLine. After it is cleared,
        // only TurnLink and TimeLink update the gauge, with a target one above the best link so
        // far. For example, maxLinkCount 7 gives 8, and 0 gives 3. Other rank types leave the
        // gauge as it is.
        if (!isClearOverGoal)
        {
            UIManager.getInstance.SetOverLinkGauge(count, overCountLine);
        }
        else if(rankGameType == RankGameType.TurnLink || rankGameType == RankGameType.TimeLink)
        {
            UIManager.getInstance.SetOverLinkGauge(count, maxLinkCount == 0 ? 3 : maxLinkCount + 1);
        }
    }

    private void UnFocusBall(Ball ball)
    {
        if (ball == null)
        {
            return;
        }

        ball.SizeDefalut();

        UIManager.getInstance.HideBornBomb();
        UIManager.getInstance.ResetOverLinkGauge();
    }

    private void KillBall(Ball ball)
    {
        if (ball == null)
        {
            return;
        }

        ball.Dead();
    }

    /// <summary>
    /// Resolves one bomb detonation: the balls in its area, the boss, the effect, combo, score and
    /// goals, and finally the bomb ball itself and the selected bomb model.
    /// </summary>
    private void Bomb(Bomb bomb)
    {
        if (bomb == null)
        {
            return;
        }

        // During a tutorial, only the listed tutorial steps let the bomb go off, and each of them
        // advances the tutorial by one step. Any other step returns before anything on the board
        // changes.
        if(isTutorialMission)
        {
            switch(tutorialStep)
            {
                case 52:
                case 53:
                case 54:
                case 55:
                case 56:
                case 57:
                case 63:
                case 43:
                case 44:
                case 45:
                case 23:
                case 81:
                    {
                        AddTutorialStep();
                    }
                    break;
                default: return;
            }
        }

        // syncBall is the ball that carries the bomb; its BombType selects UFO damage, boss
        // behaviour, effect, combo and base score below.
        var syncBall = bomb.GetSyncBall();

        Ball ball;

        Dictionary<BallType, int> deleteBallDictionary = new Dictionary<BallType, int>();
        int deleteBallCount = 0;

        var aroundArea = bomb.GetBombAreaBalls();

        // The direction is drawn once per detonation, so every release effect from this blast
        // mirrors the same way.
        bool isMirrorLeft = rand.Next(0, 2) == 1;

        for (int i = 0; i < aroundArea.Length; i++)
        {
            ball = aroundArea[i];

            switch (ball.BallType)
            {
                #region Case
                // Bomb, Boss and Drop balls in the blast area are left untouched; the boss is
                // handled separately after the loop.
                case BallType.Bomb:
                    break;
                case BallType.Boss:
                    break;
                case BallType.Link:
                    {
                        // Only reaper balls of Link type react. Above 3 remaining locks, a blast
                        // removes one lock and shows 1 damage. At 3 or fewer, DamageToReaper takes
                        // over.
                        if(ball.isReaperBall)
                        {
                            if(ball.reaperLockCount > 3)
                            {
                                ball.reaperLockCount--;

                                ChangeUFOHpUI(ball, ball.reaperLockCount);
                                UIManager.getInstance.ShowUFODamage(ball, 1);
                            }
                            else
                            {
                                DamageToReaper(ball);
                            }
                        }
                    }
                    break;
                case BallType.Rock:
                    {
                        AttackRock(ball);
                    }
                    break;
                case BallType.Drop:
                    break;
                case BallType.UFO:
                    {
                        // A UFO with more than 3 locks loses one lock per blast. At 3 or fewer,
                        // each of the four bomb sizes deals the same 3 damage, and any other
                        // BombType does nothing.
                        if (ball.lockCount > 3)
                        {
                            ball.DamageLockCount();

                            ChangeUFOHpUI(ball, ball.lockCount);
                            UIManager.getInstance.ShowUFODamage(ball, 1);
                        }
                        else
                        {
                            switch (syncBall.BombType)
                            {
                                case BombType.BombS:
                                    {
                                        DamageToUFO(ball, 3);
                                    }
                                    break;
                                case BombType.BombM:
                                    {
                                        DamageToUFO(ball, 3);
                                    }
                                    break;
                                case BombType.BombL:
                                    {
                                        DamageToUFO(ball, 3);
                                    }
                                    break;
                                case BombType.BombXL:
                                    {
                                        DamageToUFO(ball, 3);
                                    }
                                    break;
                            }
                        }
                    }
                    break;
                default:
                    {
                        // A ball with Hp 0 is killed, counted per type for goals, and then reborn
                        // or destroyed. A ball with Hp above 0 only takes a jelly hit and is not
                        // counted.
                        if (ball.Hp == 0)
                        {
                            KillBall(ball);

                            if(deleteBallDictionary.ContainsKey(ball.BallType))
                            {
                                deleteBallDictionary[ball.BallType]++;
                            }
                            else
                            {
                                deleteBallDictionary.Add(ball.BallType, 1);
                            }

                            if (!isTutorialMission)
                            {
                                // After stage clear, score and release effects are shown only for
                                // balls whose local y is below 3.55.
                                if (!isStageClear || ball.transform.localPosition.y < 3.55f)
                                {
                                    UIManager.getInstance.ShowScoreUpUI(ball.transform.position, 10);

                                    UIManager.getInstance.ShowReleaseEffect(ball, null, isMirrorLeft, false, BombType.End, null, isTutoAllClear);
                                }
                            }

                            ShowSparkEffect(ball.transform.position, ball.BallType);

                            if (isEnableRebornBall)
                            {
                                RebornBall(ball);
                            }
                            else
                            {
                                DestroyBall(ball);
                            }

                            // deleteBallCount includes tutorial blasts, but it is only used for
                            // score and goals outside tutorials.
                            deleteBallCount++;
                        }
                        else
                        {
                            AttackJelly(ball);
                        }
                    }
                    break;
                    #endregion
            }
        }

        // The boss is involved in every detonation while it is alive with HP left, whether or not
        // it is inside the blast area.
        if (bossBall != null && bossHp > 0 && !bossBall.IsDead)
        {
            if (bossBall.Hp > 0)
            {
                // While the boss shield (bossBall.Hp) is up, only a bomb whose type matches the
                // boss's BombType lands a hit. The 100, 200 or 300 shown here is a popup only;
                // AddScore is not called for it.
                if (syncBall.BombType == bossBall.BombType)
                {
                    // 보스에 원래 폭탄 블록을 넣었을 때
                    switch (bossBall.BombType)
                    {
                        case BombType.BombS:
                            UIManager.getInstance.ShowScoreUpUI(bossBall.transform.position, 100);
                            break;
                        case BombType.BombM:
                            UIManager.getInstance.ShowScoreUpUI(bossBall.transform.position, 200);
                            break;
                        case BombType.BombL:
                            UIManager.getInstance.ShowScoreUpUI(bossBall.transform.position, 300);
                            break;
                        case BombType.BombXL:
                            UIManager.getInstance.ShowScoreUpUI(bossBall.transform.position, 300);
                            break;
                    }

                    UIManager.getInstance.ShowReleaseEffect(syncBall,bossBall,false, false, syncBall.BombType);
                    // The actual hit comes 0.4 s later through PlayHitBossBomb, so it lines up
                    // after the release effect has started.
                    StartCoroutine(PlayHitBossBomb(syncBall.BombType));
                }
            }
            else
            {
                // Item bombs fly as their own sprite (BombType.End) in the release effect, but the
                // boss damage still follows the bomb's real type.
                UIManager.getInstance.ShowReleaseEffect(syncBall, bossBall, false, false, syncBall.IsItemBomb ? BombType.End : syncBall.BombType);
                StartCoroutine(PlayHitBossBomb(syncBall.BombType));
            }
        }

        // Each size pops an effect from its own pool and records it in its effect stack. Combo
        // gains 2, 4, 9 or 19, and the base score is 100, 100, 130 or 150. Any other BombType
        // leaves bombEffect null and the base score at 0.
        GameObject bombEffect = null;
        int addScore = 0;

        switch (syncBall.BombType)
        {
            case BombType.BombS:
                {
                    bombEffect = bombSPool.Pop();
                    bombSEffectList.Push(bombEffect);

                    comboCount += 2;
                    addScore = 100;
                }
                break;
            case BombType.BombM:
                {
                    bombEffect = bombMPool.Pop();
                    bombMEffectList.Push(bombEffect);

                    comboCount += 4;
                    addScore = 100;
                }
                break;
            case BombType.BombL:
                {
                    bombEffect = bombLPool.Pop();
                    bombLEffectList.Push(bombEffect);

                    comboCount += 9;
                    addScore = 130;
                }
                break;
            case BombType.BombXL:
                {
                    bombEffect = bombXLPool.Pop();
                    bombXLEffectList.Push(bombEffect);

                    comboCount += 19;
                    addScore = 150;
                }
                break;
        }

        if (bombEffect != null)
        {
            bombEffect.transform.position = syncBall.transform.position;

            // PlayBombEffect returns the effect to the same size's pool after one second.
            StartCoroutine(PlayBombEffect(bombEffect, syncBall.BombType));
        }

        // The bomb ball is removed only after its position was used to place the effect.
        KillBall(syncBall);
        
        if (isEnableRebornBall)
        {
            RebornBall(syncBall);
        }
        else
        {
            DestroyBall(syncBall);
        }

        AudioManager.getInstance.PlayBombSE(Convert.ToInt32(syncBall.BombType));

        // The combo timer is refilled to 10 above its maximum. The string overloads of
        // StopCoroutine and StartCoroutine are paired because Unity's StopCoroutine(string) only
        // stops coroutines started by name.
        if (!isStageClear && isComboMode)
        {            
            comboTimeCounter = comboTimeMax + 10;

            StopCoroutine("ComboCounter");
            StartCoroutine("ComboCounter");
        }

        if (!isTutorialMission)
        {
            // Score is the base plus 10 per destroyed ball. For example, a BombL that clears 6
            // balls adds 130 + 60 = 190.
            addScore += deleteBallCount * 10;

            AddScore(addScore);

            UIManager.getInstance.DrawScoreUpExpect(addScore, syncBall.transform.position, Convert.ToInt32(BallType.Bomb));

            if (!isStageClear)
            {
                rescueStarCount += deleteBallCount;
            }
            // In the all-clear tutorial mode every destroyed ball counts toward BallType.End as
            // one total. Otherwise the per-type counts gathered in the loop go to their own goals.
            if (isTutoAllClear)
            {
                ChangeGoalCount(BallType.End, deleteBallCount);
            }
            else
            {
                if (deleteBallDictionary.Count > 0)
                {
                    foreach (var pair in deleteBallDictionary)
                    {
                        ChangeGoalCount(pair.Key, pair.Value);
                    }
                }
            }

            // Goal checks are skipped after clear and during fever.
            if (!isStageClear && !isFeverTime)
            {
                CheckCompleteAll();
            }
        }

        // Hides the model for selectBomb, which may differ from syncBall's type, and resets the
        // selection so no bomb stays armed.
        GetBombModel(selectBomb).gameObject.SetActive(false);
        selectBomb = BombType.End;
    }

    /// <summary>
    /// Runs every goal check in a fixed sequence after score and goal counts have changed.
    /// </summary>
    private void CheckCompleteAll()
    {
        CheckCompleteGoal();
        CheckCompleteBatGoal();
        CheckCompleteGhostGoal();
        CheckCompleteIceGoal();
        CheckCompleteUFOGoal();
        CheckCompleteWebGoal();
        CheckCompleteBombGoal();
        CheckCompleteFrogGoal();
        CheckCompleteJailGoal();
        CheckCompleteOverGoal();
        CheckCompleteRockGoal();
        CheckCompleteComboGoal();
        CheckCompleteJellyGoal();
        CheckCompleteScoreGoal();
        CheckCompleteReaperGoal();
        CheckCompleteTimeBombGoal();
        CheckCompleteClearStarGoal();
        CheckCompleteAllGoal();
        CheckCompleteDropGoal();
    }

    /// <summary>
    /// Raises both this session's coin tally and the player's stored gold by the same amount.
    /// </summary>
    private void GetCoin(int count = 1)
    {
        getCoin += count;
        PlayerInfoManager.getInstance.AddGold(count);
    }

    IEnumerator PlayHitBossBomb(BombType type)
    {
        yield return new WaitForSeconds(0.4f);
        HitBossBomb(type);
    }

    /// <summary>
    /// The !bombEffect test uses Unity's destroyed-object check, so a destroyed effect is never
    /// re-pooled. After one second, the effect goes back to the pool of its size; End goes to
    /// touchPool, and any other type is only deactivated.
    /// </summary>
    IEnumerator PlayBombEffect(GameObject bombEffect, BombType type)
    {
        if(!bombEffect)
            yield break;

        yield return new WaitForSeconds(1f);

        switch(type)
        {
            case BombType.BombS:
                {
                    bombSPool.Push(bombEffect);
                }
                break;
            case BombType.BombM:
                {
                    bombMPool.Push(bombEffect);
                }
                break;
            case BombType.BombL:
                {
                    bombLPool.Push(bombEffect);
                }
                break;
            case BombType.BombXL:
                {
                    bombXLPool.Push(bombEffect);
                }
                break;
            case BombType.End:
                {
                    touchPool.Push(bombEffect);
                }
                break;
            default:
                {
                    bombEffect.gameObject.SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// While the boss shield (Hp above 0) is up, any bomb removes exactly 1 shield point. Once the
    /// shield is gone, the bomb size sets the HP damage: 3, 5, 10 or 20, with End dealing the same
    /// as BombXL.
    /// </summary>
    public void HitBossBomb(BombType bombType)
    {
        if (bossBall == null || (bossBall != null && bossBall.IsDead))
        {
            return;
        }

        if(bossBall.Hp > 0)
        {
            AudioManager.getInstance.PlayIceShiledSE();

            bossBall.Damage(1);
            ShowBossHitBombEffect(bossBall);

            SetBossHpTarget(bossBall);
        }
        else
        {
            switch (bombType)
            {
                case BombType.BombS:
                    {
                        HitBoss(3);
                    }
                    break;
                case BombType.BombM:
                    {
                        HitBoss(5);
                    }
                    break;
                case BombType.BombL:
                    {
                        HitBoss(10);
                    }
                    break;
                case BombType.BombXL:
                case BombType.End:
                    {
                        HitBoss(20);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Single-point hits show the normal hit effect and bigger hits the bomb effect. A killing
    /// single-point hit shows the bomb effect as well.
    /// </summary>
    public void HitBoss(int damage)
    {
        if (bossBall == null || (bossBall != null && bossBall.IsDead))
        {
            return;
        }

        // bossHp can fall below zero. For example, 4 HP hit for 10 becomes -6, and that value is
        // what the UI calls below receive.
        bossHp -= damage;

        if(damage > 1)
        {
            ShowBossHitBombEffect(bossBall);
        }
        else
        {
            ShowBossHitEffect(bossBall);
        }

        AudioManager.getInstance.PlayBossHitSE();

        UIManager.getInstance.ShowBossDamage(bossBall, damage);
        bossBall.ShowBossDamageEffect();

        if (bossHp <= 0)
        {
            if(damage <= 1)
            {
                ShowBossHitBombEffect(bossBall);
            }
            // Destruction runs as a coroutine, so the HP UI updates below happen before the boss
            // is actually removed.
            DestroyBossBall();
        }

        ChangeBossHpUI(bossHp);
        UIManager.getInstance.SetBosssGoalUI(leftBoss, bossHp);
    }

    private void DestroyBossBall()
    {
        StartCoroutine(PlayDestroyBossBall());
    }

    /// <summary>
    /// The boss is killed and 500 points are awarded and shown immediately, while DestroyBall and
    /// clearing the reference wait one yield.
    /// </summary>
    IEnumerator PlayDestroyBossBall()
    {
        if (bossBall == null)
        {
            yield break;
        }

        KillBall(bossBall);

        AddScore(500);

        UIManager.getInstance.ShowScoreUpUI(bossBall.transform.position, 500);

        UIManager.getInstance.ShowGoalChangeEffect(bossBall, BombType.End);

        yield return new WaitForSeconds(0f);

        DestroyBall(bossBall);
        bossBall = null;
        UIManager.getInstance.SetTargetBossCount(leftBoss);

        // leftBoss is read but not changed here. While it is above 0, HP is reloaded from the
        // database for the current stage and mission step before a new boss is created. At 0, the
        // boss goal is marked cleared and the all-goal check runs.
        if (leftBoss > 0)
        {
            bossHp = DBManager.getInstance.GetBossHp(PlayerInfoManager.getInstance.StageNum, missionStep);
            ChangeBossHpUI(bossHp);
            UIManager.getInstance.SetBosssGoalUI(leftBoss, bossHp);
            CreateBossBall();
        }
        else
        {
            isClearBossGoal = true;
            ResetBossHpUI();

            CheckCompleteAllGoal();
        }
    }

    /// <summary>
    /// StopAllCoroutines also ends the timer, combo and any pending effect-return coroutines on
    /// this behaviour. Their effects are therefore not pushed back to their pools by those
    /// coroutines.
    /// </summary>
    private void Retry()
    {
        StopAllCoroutines();

        ResetMissionStepUI();

        UIManager.getInstance.Init();

        PlayerInfoManager.getInstance.InitStageInfo(PlayerInfoManager.getInstance.StageNum);

        isTutorialMission = false;

        // Outside debug mode, stages with a tutorial start it alongside StartProcess. Stages 8 and
        // 12 instead send the stage-start analytics event, run their own tutorial and return
        // without StartProcess. Stages 18, 19, 33 and unlisted stages run StartProcess only.
        if(!MenuManager.getInstance.debugMode)
        {
            switch (PlayerInfoManager.getInstance.StageNum)
            {
                case 1:
                    StartCoroutine(PlayTutorial(0));
                    break;
                case 3:
                    StartCoroutine(PlayTutorial(13));
                    break;
                case 4:
                    StartCoroutine(PlayTutorialSmall(8));
                    break;
                case 5:
                    StartCoroutine(PlayTutorial(4));
                    break;
                case 6:
                    StartCoroutine(PlayTutorial(18));
                    break;
                case 8:
                    {
                        AnalyticsManager.getInstance.SendAnalyticsEvent(AnalyticsManager.AnalyticsType.stage_Start, PlayerInfoManager.getInstance.StageNum);
                        StartCoroutine(PlayTutorialUFO());
                    }
                    return;
                case 9:
                    StartCoroutine(PlayTutorial(17));
                    break;
                case 10:
                    StartCoroutine(PlayTutorial(6));
                    break;
                case 11:
                    StartCoroutine(PlayTutorialBombFirst());
                    break;
                case 12:
                    {
                        AnalyticsManager.getInstance.SendAnalyticsEvent(AnalyticsManager.AnalyticsType.stage_Start, PlayerInfoManager.getInstance.StageNum);
                        StartCoroutine(PlayTutorialBoss());
                    }
                    return;
                case 13:
                    StartCoroutine(PlayTutorialSmall(6));
                    break;
                case 14:
                    StartCoroutine(PlayTutorialSmall(6));
                    break;
                case 15:
                    StartCoroutine(PlayTutorialMissionFocus());
                    break;
                case 16:
                    StartCoroutine(PlayTutorial(7));
                    break;
                case 17:
                    StartCoroutine(PlayTutorialSmall(5));
                    break;
                case 18:
                    break;
                case 19:
                    break;
                case 20:
                    StartCoroutine(PlayTutorialItem());
                    break;
                case 21:
                    StartCoroutine(PlayTutorial(34));
                    break;
                case 22:
                    StartCoroutine(PlayTutorialCrossBombFirst());
                    break;
                case 25:
                    StartCoroutine(PlayTutorialForceButton());
                    break;
                case 26:
                    StartCoroutine(PlayTutorial(19));
                    break;
                case 27:
                    StartCoroutine(PlayTutorialSmall(10));
                    break;
                case 29:
                    StartCoroutine(PlayTutorialSmall(3));
                    break;
                case 31:
                    StartCoroutine(PlayTutorial(22));
                    break;
                case 32:
                    StartCoroutine(PlayTutorial(23));
                    break;
                case 33:
                    break;
                case 37:
                    StartCoroutine(PlayTutorial(32));
                    break;
                case 38:
                    StartCoroutine(PlayTutorialSmall(23));
                    break;
                case 42:
                    StartCoroutine(PlayTutorial(28));
                    break;
                case 49:
                    StartCoroutine(PlayTutorialFocus());
                    break;
                case 54:
                case 76:
                    StartCoroutine(PlayTutorial(14));
                    break;
                case 56:
                    StartCoroutine(PlayTutorial(20));
                    break;
                case 57:
                    StartCoroutine(PlayTutorialSmall(11));
                    break;
                case 67:
                    StartCoroutine(PlayTutorial(10));
                    break;
                case 68:
                    StartCoroutine(PlayTutorialSmall(7));
                    break;
                case 70:
                    StartCoroutine(PlayTutorial(27));
                    break;
                case 81:
                    StartCoroutine(PlayTutorial(29));
                    break;
                case 113:
                    StartCoroutine(PlayTutorial(24));
                    break;
                case 114:
                    StartCoroutine(PlayTutorialSmall(26));
                    break;
                case 122:
                    StartCoroutine(PlayTutorial(11));
                    break;
                case 131:
                    StartCoroutine(PlayTutorial(12));
                    break;
                case 139:
                case 140:
                    StartCoroutine(PlayTutorialForceButton());
                    break;
                case 163:
                    StartCoroutine(PlayTutorial(30));
                    break;
                case 262:
                    StartCoroutine(PlayTutorial(31));
                    break;
            }
        }        

        StartCoroutine(StartProcess());
    }

    public void Continue(bool isDelay = false)
    {
        StartCoroutine(PlayContinue(isDelay));
    }

    /// <summary>
    /// Resumes a failed stage. Each call raises retryCount, and the limit is refilled to a fixed 15
    /// seconds or 5 turns rather than the database value.
    /// </summary>
    IEnumerator PlayContinue(bool isDelay = false)
    {
        if(isDelay)
            yield return new WaitForSeconds(0.5f);

        retryCount++;

        UIManager.getInstance.HideGameContinueUI();
        UIManager.getInstance.SetActiveAllBlackFrame(false);
        UIManager.getInstance.SetActiveBlackFrame(false);

        AudioManager.getInstance.StopBgm();

        if (limitType == LimitType.Time)
        {
            leftTime = 15;
            UIManager.getInstance.DrawTimeCount(leftTime);
            UIManager.getInstance.ShowStartUI(1f);
        }
        else if (limitType == LimitType.Turn)
        {
            leftTurn = 5;
            UIManager.getInstance.DrawLeftTurn(leftTurn);
        }

        // The reward-ad callback fires 0.2 s in, and music and the start UI follow 0.8 s later.
        yield return new WaitForSeconds(0.2f);

        AdManager.getInstance.OnFinishedRewardAd();

        yield return new WaitForSeconds(0.8f);

        PlayGameMusic();

        if (limitType == LimitType.Turn)
        {
            UIManager.getInstance.ShowStartUI(0f);
        }

        SetGamePlayable(true);

        isStageClear = false;
        isGameMode = true;

        UIManager.getInstance.SetActiveForceButtonEffect(false);

        StartCoroutine(ScoreCounter());

        ResetFindMatchWaitTime();

        // Combo restarts one below the best combo reached, so the increment during the grace
        // period brings it back to that best. For example, a best of 12 restarts at 11. With no
        // combo reached, the counter is left as it is.
        if(isComboMode)
        {
            if(maxComboCount > 0)
            {
                comboCount = maxComboCount - 1; // 유예 시간동안 한번 더해지기 때문에

                comboTimeCounter = comboTimeMax;

                StopCoroutine("ComboCounter");
                StartCoroutine("ComboCounter");
            }
        }

        CheckCompleteAllGoal();

        // The timer starts one second after play is re-enabled, giving a short grace period.
        yield return new WaitForSeconds(1f);
        StartCoroutine(TimeCounter());

        if (bossBall != null)
        {
            UIManager.getInstance.SetBosssGoalUI(leftBoss, bossHp);
        }

        switch (rankGameType)
        {
            case RankGameType.TurnScore:
                // 누적 턴수 초과 스테이지 클리어 실패시 계속하기
                AnalyticsManager.getInstance.SendAnalyticsEvent(AnalyticsManager.AnalyticsType.Stage_Rank_MoveScore_Continue);
                break;
            case RankGameType.TurnLink:
                // 연쇄 초과 스테이지 클리어 실패시 계속하기
                AnalyticsManager.getInstance.SendAnalyticsEvent(AnalyticsManager.AnalyticsType.Stage_Rank_MoveLink_Continue);
                break;
            case RankGameType.TimeScore:
                // 제한시간 초과 점수 스테이지 클리어 실패시 계속하기
                AnalyticsManager.getInstance.SendAnalyticsEvent(AnalyticsManager.AnalyticsType.Stage_Rank_TimeScore_Continue);
                break;
            case RankGameType.TimeLink:
                // 제한시간 초과 연쇄 스테이지 클리어 실패시 계속하기
                AnalyticsManager.getInstance.SendAnalyticsEvent(AnalyticsManager.AnalyticsType.Stage_Rank_TimeLink_Continue);
                break;
            case RankGameType.Combo:
                // 제한시간 초과 콤보 스테이지 클리어 실패시 계속하기
                AnalyticsManager.getInstance.SendAnalyticsEvent(AnalyticsManager.AnalyticsType.Stage_Rank_Combo_Continue);
                break;

        }
    }

    /// <summary>
    /// Advances to the next mission step. A time or turn limit at zero or below is raised to 1
    /// before setup runs again.
    /// </summary>
    private void NextMission()
    {
        missionStep++;

        if(leftTime <= 0)
        {
            leftTime = 1;
        }

        if(leftTurn <= 0)
        {
            leftTurn = 1;
        }

        StopAllCoroutines();

        UnMarkAll();

        UIManager.getInstance.Init();

        isTutorialMission = false;

        // Only stage 1 wipes every board object and list and replays its first tutorial. Both
        // paths then run StartProcess.
        if (PlayerInfoManager.getInstance.StageNum == 1)
        {
            ClearAllWall();
            ClearAllBall();
            ClearAllSeed();
            ClearAllSeedBall();
            ClearAllJail();
            ClearBossBall();
            ballList.Clear();
            rockList.Clear();
            seedBallList.Clear();
            tBombList.Clear();
            iceList.Clear();
            reaperList.Clear();
            jellyList.Clear();
            frogList.Clear();
            webList.Clear();

            StartCoroutine(PlayTutorialFirst());
        }

        StartCoroutine(StartProcess());
    }

    IEnumerator PlayNextMission()
    {
        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// Stages with a combo goal do not start the main BGM here.
    /// </summary>
    public void PlayGameMusic()
    {
        if(!goalTypes.Contains(GoalType.Combo))
            AudioManager.getInstance.PlayMainGameBgm();
    }

    /// <summary>
    /// Reloads the limit from the database for the current stage and mission step. Limit types
    /// other than Time and Turn are left unchanged.
    /// </summary>
    private void ResetGameLimiter()
    {
        if (limitType == LimitType.Time)
        {
            ResetTimer();
        }
        else if (limitType == LimitType.Turn)
        {
            ResetTurn();
        }
    }

    private void ResetTurn()
    {
        leftTurn = DBManager.getInstance.GetLimitValue(PlayerInfoManager.getInstance.StageNum, missionStep);
        UIManager.getInstance.DrawLeftTurn(leftTurn);
    }

    private void ResetTimer()
    {
        leftTime = DBManager.getInstance.GetLimitValue(PlayerInfoManager.getInstance.StageNum, missionStep);
        UIManager.getInstance.DrawTimeCount(leftTime);
    }

    private void GameSetReady()
    {
        StartCoroutine(PlayGameSetReady());
    }

    /// <summary>
    /// Ends a round. Input is disabled first, then any open popups and frames are closed.
    /// </summary>
    IEnumerator PlayGameSetReady()
    {
        //갇힘 보스가 있는 상황에서 너무 빨라서 밑에 줄 추가
        SetGamePlayable(false);

        UnMarkAll();

        UIManager.getInstance.ClearChainEffect();

        UIManager.getInstance.SetActiveBlackFrame(true);

        UIManager.getInstance.SetActiveForceButtonEffect(false);
        UIManager.getInstance.SetActiveTutorialFrame(false);
        UIManager.getInstance.HideGamePauseUI();
        UIManager.getInstance.SetActiveTipPopup(false);
        UIManager.getInstance.HideItemInfoFrame();
        PlayerInfoManager.getInstance.HideItemAddPopup();
        PlayerInfoManager.getInstance.HideChargePopup();        

        // Ending during fever plays the time-up effect and waits one second before the result is
        // shown.
        if (isFeverTime)
        {
            isFeverTime = false;

            UIManager.getInstance.SetActiveFeverHand(false);

            AudioManager.getInstance.StopBgm();
            AudioManager.getInstance.PlayTimeUpSE();

            UIManager.getInstance.SetTimeUpTextAnim();
            aniPokkiTime.gameObject.SetActive(false);
            
            yield return new WaitForSeconds(1f);
        }

        UIManager.getInstance.SetActiveTimeUpText(false);

        // On a clear, remaining bombs are played out by ClearAllBombPlay. On a failure, both fail
        // counters rise, only failCount is written to PlayerPrefs, and then the game-over flow
        // starts.
        if (isStageClear)
        {
            aniPokkiTime.gameObject.SetActive(false);
            StartCoroutine(ClearAllBombPlay());
        }
        else
        {
            failCount++;
            totalFailCount++;

            PlayerPrefs.SetInt("FailCount", failCount);
            PlayerPrefs.Save();

            GameOver();
        }

        yield return null;
    }

    private void GameOver()
    {
        StartCoroutine(PlayGameOver());
    }

    /// <summary>
    /// Shows the package popup at total fail counts of 2, 5 and 10, and after that at every
    /// multiple of 10 (20, 30 and so on). Counts 11 to 19 show nothing.
    /// </summary>
    public void CheckTotalCheckRecommand()
    {
        if(totalFailCount > 10)
        {
            if(totalFailCount % 10 == 0)
            {
                PlayerInfoManager.getInstance.ShowPackageRecommandPopup();
            }
        }
        else
        {
            if (totalFailCount == 2 || totalFailCount == 5 || totalFailCount == 10)
            {
                PlayerInfoManager.getInstance.ShowPackageRecommandPopup();
            }
        }
    }
}
