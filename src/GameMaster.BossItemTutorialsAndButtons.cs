/*
 * Runs GameMaster's scripted tutorial sequences and handles its in-game button presses. Each
 * tutorial coroutine sets the shared tutorialStep counter to a starting value, raises
 * isTutorialMission, and then polls until tutorialStep grows past a target before moving to its
 * next stage. Button handlers such as OnClickedFocusBoxButton, OnClickedTutoFrameButton and
 * OnClickedAddForceButton move tutorialStep forward by one, and that ends the matching wait. The
 * tutorial hand is repeatedly placed over a chosen ball's screen position so it follows the ball
 * while it moves. The remaining handlers gate pause, tips, continue, retry, give-up and
 * leaderboard actions on the current game flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

public partial class GameMaster : MonoBehaviour
{
    /// <summary>
    /// Boss tutorial. It spawns seven yellow balls and a boss with 30 HP, then moves through steps
    /// 52 to 58. Between waits it drops bombs in waves: three small, then two medium, then one
    /// large. For each pending step it points the hand at the first live bomb in ballList. When the
    /// steps are done it adds 3000 score and finishes off the boss if it still has HP.
    /// </summary>
    IEnumerator PlayTutorialBoss()
    {
        UIManager.getInstance.SetActiveAllMissionClearMark(false);

        Init();

        isEnableRebornBall = false;

        WaitForSeconds delayWait = new WaitForSeconds(.1f);

        UIManager.getInstance.SetActiveForceButton(false);
        // Turns off every item button, from index 0 up to but not including ItemType.End.
        for (int i = 0; i < (int)DataMaster.ItemType.End; i++)
        {
            UIManager.getInstance.SetItemButton(i, false);
        }

        isTutorialMission = true;
        // Step 51 opens the boss sequence, and each later wait loop needs exactly one increment to
        // pass, from 52 through 58.
        tutorialStep = 51;

        yield return new WaitForSeconds(.5f);

        StartCoroutine(CreateTutorialBalls(7));

        PlayGameMusic();

        yield return new WaitForSeconds(.5f);

        CreateBossBall();
        // The HP is set after CreateBossBall and then pushed to the UI, so the display starts at
        // 30.
        bossHp = 30;
        ChangeBossHpUI(bossHp);

        SetGamePlayable(true);

        isGameMode = true;
        StartCoroutine(ScoreCounter());

        yield return new WaitForSeconds(1.5f);

        UIManager.getInstance.ShowTutoObject(8);
        UIManager.getInstance.SetActiveBlackFrame(false);

        // Polls every 0.1s using the cached delayWait, so no new WaitForSeconds is allocated on
        // each pass.
        while (tutorialStep < 52)
        {
            yield return delayWait;
        }

        UIManager.getInstance.HideTutoObject();

        CreateBomb(new Vector2(-0.7f, 4.0f), DataMaster.BombType.BombS);
        CreateBomb(new Vector2(0.0f, 4.0f), DataMaster.BombType.BombS);
        CreateBomb(new Vector2(0.7f, 4.0f), DataMaster.BombType.BombS);

        yield return new WaitForSeconds(1.5f);

        UIManager.getInstance.ShowTutoObject(9);
        UIManager.getInstance.SetActiveBlackFrame(false);

        // Picks the first bomb in ballList order that is not dead. If none exists the hand is not
        // started, and in the later searches targetBall keeps whatever value it had before.
        Ball targetBall = null;
        for (int i = 0; i < ballList.Count; i++)
        {
            if (ballList[i].BallType == DataMaster.BallType.Bomb && !ballList[i].IsDead)
            {
                targetBall = ballList[i];
                break;
            }
        }
        if (targetBall)
        {
            UIManager.getInstance.PlayTutorialHandClick(UIManager.getInstance.ChangeUIVector(targetBall.transform.position));
        }

        // The hand position is sent again on every poll, so it follows the bomb's current world
        // position converted to UI space.
        while (tutorialStep < 53)
        {
            if (targetBall)
            {
                UIManager.getInstance.SetPositionTutorialHandClick(UIManager.getInstance.ChangeUIVector(targetBall.transform.position));
            }
            yield return delayWait;
        }

        for (int i = 0; i < ballList.Count; i++)
        {
            if (ballList[i].BallType == DataMaster.BallType.Bomb && !ballList[i].IsDead)
            {
                targetBall = ballList[i];
                break;
            }
        }
        if (targetBall)
        {
            UIManager.getInstance.PlayTutorialHandClick(UIManager.getInstance.ChangeUIVector(targetBall.transform.position));
        }

        while (tutorialStep < 54)
        {
            if (targetBall)
            {
                UIManager.getInstance.SetPositionTutorialHandClick(UIManager.getInstance.ChangeUIVector(targetBall.transform.position));
            }
            yield return delayWait;
        }

        for (int i = 0; i < ballList.Count; i++)
        {
            if (ballList[i].BallType == DataMaster.BallType.Bomb && !ballList[i].IsDead)
            {
                targetBall = ballList[i];
                break;
            }
        }
        if (targetBall)
        {
            UIManager.getInstance.PlayTutorialHandClick(UIManager.getInstance.ChangeUIVector(targetBall.transform.position));
        }

        while (tutorialStep < 55)
        {
            if (targetBall)
            {
                UIManager.getInstance.SetPositionTutorialHandClick(UIManager.getInstance.ChangeUIVector(targetBall.transform.position));
            }
            yield return delayWait;
        }

        UIManager.getInstance.StopTutorialHandMove();
        UIManager.getInstance.HideTutoObject();

        CreateBomb(new Vector2(-0.7f, 4.0f), DataMaster.BombType.BombM);
        CreateBomb(new Vector2(0.7f, 4.0f), DataMaster.BombType.BombM);

        yield return new WaitForSeconds(1.5f);

        UIManager.getInstance.ShowTutoObject(9);
        UIManager.getInstance.SetActiveBlackFrame(false);

        for (int i = 0; i < ballList.Count; i++)
        {
            if (ballList[i].BallType == DataMaster.BallType.Bomb && !ballList[i].IsDead)
            {
                targetBall = ballList[i];
                break;
            }
        }
        if (targetBall)
        {
            UIManager.getInstance.PlayTutorialHandClick(UIManager.getInstance.ChangeUIVector(targetBall.transform.position));
        }

        while (tutorialStep < 56)
        {
            if (targetBall)
            {
                UIManager.getInstance.SetPositionTutorialHandClick(UIManager.getInstance.ChangeUIVector(targetBall.transform.position));
            }
            yield return delayWait;
        }

        for (int i = 0; i < ballList.Count; i++)
        {
            if (ballList[i].BallType == DataMaster.BallType.Bomb && !ballList[i].IsDead)
            {
                targetBall = ballList[i];
                break;
            }
        }
        if (targetBall)
        {
            UIManager.getInstance.PlayTutorialHandClick(UIManager.getInstance.ChangeUIVector(targetBall.transform.position));
        }

        while (tutorialStep < 57)
        {
            if (targetBall)
            {
                UIManager.getInstance.SetPositionTutorialHandClick(UIManager.getInstance.ChangeUIVector(targetBall.transform.position));
            }
            yield return delayWait;
        }

        UIManager.getInstance.StopTutorialHandClick();
        UIManager.getInstance.HideTutoObject();

        // The last wave is a single large bomb at the centre column, x = 0.
        CreateBomb(new Vector2(0.0f, 4.0f), DataMaster.BombType.BombL);

        yield return new WaitForSeconds(1.5f);

        UIManager.getInstance.ShowTutoObject(9);
        UIManager.getInstance.SetActiveBlackFrame(false);

        for (int i = 0; i < ballList.Count; i++)
        {
            if (ballList[i].BallType == DataMaster.BallType.Bomb && !ballList[i].IsDead)
            {
                targetBall = ballList[i];
                break;
            }
        }
        if (targetBall)
        {
            UIManager.getInstance.PlayTutorialHandClick(UIManager.getInstance.ChangeUIVector(targetBall.transform.position));
        }

        while (tutorialStep < 58)
        {
            if (targetBall)
            {
                UIManager.getInstance.SetPositionTutorialHandClick(UIManager.getInstance.ChangeUIVector(targetBall.transform.position));
            }
            yield return delayWait;
        }

        AddScore(3000);
        UIManager.getInstance.StopTutorialHandClick();
        UIManager.getInstance.HideTutoObject();

        yield return new WaitForSeconds(.5f);

        UIManager.getInstance.SetActiveBlackFrame(true);

        yield return new WaitForSeconds(.5f);

        // 999 damage is far above the starting 30 HP. It is applied only when the boss object
        // still exists and has HP left.
        if (bossBall && bossHp > 0)
        {
            HitBoss(999);
        }

        isTutorialMission = false;
    }

    /// <summary>
    /// Force-button tutorial. Step 7 is held through a 3.5s lead-in (1.0s plus 2.5s). Then the
    /// force button is shown in front with its tutorial object and the step becomes 8. At step 8
    /// OnClickedAddForceButton skips its usual guards and raises the step to 9, which releases the
    /// wait.
    /// </summary>
    IEnumerator PlayTutorialForceButton()
    {
        isTutorialMission = true;
        UIManager.getInstance.SetActiveForceButton(false);

        WaitForSeconds delayWait = new WaitForSeconds(.1f);

        // Step 7 keeps OnClickedAddForceButton's tutorial bypass, which needs step 8, switched off
        // while the button is still hidden.
        tutorialStep = 7;

        UIManager.getInstance.SetActiveBlackFrame(true);

        yield return new WaitForSeconds(1.0f);
        yield return new WaitForSeconds(2.5f);

        UIManager.getInstance.SetActiveForceButton(true);
        UIManager.getInstance.MoveFrontDepthForceButton();
        UIManager.getInstance.ShowTutoObject(DataMaster.TutoObjType.ForceButton);

        tutorialStep = 8;

        while (tutorialStep < 9)
        {
            yield return delayWait;
        }

        UIManager.getInstance.MoveDefaultDepthForceButton();
        UIManager.getInstance.HideTutoObject();
        UIManager.getInstance.SetActiveBlackFrame(false);

        // isTutorialMission is cleared before play is re-enabled, so later force-button presses go
        // through the normal guards again.
        isTutorialMission = false;
        SetGamePlayable(true);

        yield return new WaitForSeconds(.5f);

        UIManager.getInstance.SetActiveBlackFrame(false);
        // Passes 1.0 to ShowStartUI on turn-limited stages and 0.0 on any other limit type.
        UIManager.getInstance.ShowStartUI(limitType == DataMaster.LimitType.Turn ? 1.0f : 0.0f);
    }

    /// <summary>
    /// Focus tutorial. From step 11 it waits 4s, shows focus object B, and enables the box button
    /// 2s later. OnClickedFocusBoxButton raises the step to 12 and hides the button. On
    /// turn-limited stages play resumes 1s after the start UI appears, and on other stages it
    /// resumes at once.
    /// </summary>
    IEnumerator PlayTutorialFocus()
    {
        WaitForSeconds delayWait = new WaitForSeconds(.1f);

        tutorialStep = 11;

        isTutorialMission = true;

        yield return new WaitForSeconds(4.0f);

        UIManager.getInstance.ShowTutoFocusObject(DataMaster.TutoFocusObjType.B);

        yield return new WaitForSeconds(2.0f);
        objTutoboxButton.SetActive(true);

        while (tutorialStep < 12)
        {
            yield return delayWait;
        }

        UIManager.getInstance.HideTutoFocusObject();
        UIManager.getInstance.SetActiveBlackFrame(false);
        isTutorialMission = false;

        UIManager.getInstance.ShowStartUI(limitType == DataMaster.LimitType.Turn ? 1.0f : 0.0f);

        if(limitType == DataMaster.LimitType.Turn)
        {
            yield return new WaitForSeconds(1f);
        }

        SetGamePlayable(true);
    }

    /// <summary>
    /// Bomb-item tutorial. After focus object U is dismissed (step 62), it enters bomb item mode.
    /// The hand first points at a live, zero-HP ball numbered 26 and waits for step 63. Then it
    /// points at the first live, zero-HP bomb and waits for step 64. At the end, when
    /// isNewStageClear holds and Item4Count is zero, one Bomb item is granted before the counts are
    /// refreshed.
    /// </summary>
    IEnumerator PlayTutorialItem()
    {
        WaitForSeconds delayWait = new WaitForSeconds(.1f);

        tutorialStep = 61;

        isTutorialMission = true;

        yield return new WaitForSeconds(4.0f);

        UIManager.getInstance.ShowTutoFocusObject(DataMaster.TutoFocusObjType.U);

        yield return new WaitForSeconds(0.0f);
        objTutoboxButton.SetActive(true);

        while (tutorialStep < 62)
        {
            yield return delayWait;
        }

        // The game is put into item mode as Bomb before the hand appears, so the next ball tap is
        // handled as an item use.
        itemType = DataMaster.ItemType.Bomb;
        isUseItemMode = true;
        SetGamePlayable(true);
        UIManager.getInstance.SetItemButtonEffect((int)DataMaster.ItemType.Bomb, isUseItemMode);

        UIManager.getInstance.HideTutoFocusObject();
        UIManager.getInstance.ShowTutoObject(32);
        UIManager.getInstance.HideTutoImageText();
        UIManager.getInstance.HideTutorialDesc();
        UIManager.getInstance.SetActiveBlackFrame(false);

        Ball targetBall = null;
        for (int i = 0; i < ballList.Count; i++)
        {
            // BallType < Bomb keeps only types that come before Bomb in the enum. Hp == 0 leaves
            // out balls that still have HP.
            if (ballList[i].BallType < DataMaster.BallType.Bomb
                && ballList[i].BallNum == 26 && !ballList[i].IsDead
                && ballList[i].Hp == 0)
            {
                targetBall = ballList[i];
                break;
            }
        }
        if (targetBall)
        {
            UIManager.getInstance.PlayTutorialHandClick(UIManager.getInstance.ChangeUIVector(targetBall.transform.position));
        }

        while (tutorialStep < 63)
        {
            if (targetBall)
            {
                UIManager.getInstance.SetPositionTutorialHandClick(UIManager.getInstance.ChangeUIVector(targetBall.transform.position));
            }
            yield return delayWait;
        }

        UIManager.getInstance.HideTutorialHand();
        yield return new WaitForSeconds(.5f);

        // The target is cleared so that if no zero-HP bomb exists, the hand is not placed back on
        // the ball picked earlier.
        targetBall = null;
        for (int i = 0; i < ballList.Count; i++)
        {
            if (ballList[i].BallType == DataMaster.BallType.Bomb && !ballList[i].IsDead && ballList[i].Hp == 0)
            {
                targetBall = ballList[i];
                break;
            }
        }
        if (targetBall)
        {
            UIManager.getInstance.PlayTutorialHandClick(UIManager.getInstance.ChangeUIVector(targetBall.transform.position));
        }

        while (tutorialStep < 64)
        {
            if (targetBall)
            {
                UIManager.getInstance.SetPositionTutorialHandClick(UIManager.getInstance.ChangeUIVector(targetBall.transform.position));
            }
            yield return delayWait;
        }

        UIManager.getInstance.HideTutoObject();

        yield return new WaitForSeconds(.5f);

        // The extra Bomb item is added only on a first clear and only when the count is zero.
        if (isNewStageClear && PlayerInfoManager.getInstance.Item4Count == 0)
        {
            PlayerInfoManager.getInstance.AddItemCount(DataMaster.ItemType.Bomb, 1);
        }

        ResetItemCountText();

        isTutorialMission = false;
        
        UIManager.getInstance.ShowStartUI(limitType == DataMaster.LimitType.Turn ? 1.0f : 0.0f);
    }

    /// <summary>
    /// Box tutorial. It turns a chosen ball into a large bomb and runs its own touch loop until the
    /// player presses and releases that ball. A touch that hits the ball shows the bomb area.
    /// Releasing it sets step 82. If the ball is still a bomb afterwards, it is queued in bombList
    /// and BombPlay detonates it.
    /// </summary>
    IEnumerator PlayTutorialBox()
    {
        // The 0.02s poll is shorter than in the other tutorials because this loop reads touch
        // input itself.
        WaitForSeconds delayWait = new WaitForSeconds(.02f);

        tutorialStep = 81;

        isTutorialMission = true;

        SetGamePlayable(false);

        UIManager.getInstance.SetActiveBlackFrame(true);
        yield return new WaitForSeconds(0.5f);

        Ball ball = null;
        for (int i = 0; i < ballList.Count; i++)
        {
            if (ballList[i].BallType < DataMaster.BallType.Bomb &&
                ballList[i].BallNum == 26 && !ballList[i].IsDead && ballList[i].Hp == 0)
            {
                ball = ballList[i];
                break;
            }
        }

        // 26번 볼 없는 경우
        if (!ball)
        {
            // Fallback search: the first live, zero-HP normal ball whose BallNum is between 21 and
            // 29.
            for (int i = 0; i < ballList.Count; i++)
            {
                if (ballList[i].BallType < DataMaster.BallType.Bomb &&
                    ballList[i].BallNum > 20 && ballList[i].BallNum < 30 && !ballList[i].IsDead && ballList[i].Hp == 0)
                {
                    ball = ballList[i];
                    break;
                }
            }
        }

        // With no ball found, the conversion, the effect and the hand are all skipped. The wait
        // loop then breaks on its first pass and play is restored without a step change.
        if (ball)
        {
            AudioManager.getInstance.PlayBombBornSE();

            ball.ChangeBallType(DataMaster.BombType.BombL);

            GameObject bombEffect = bombSPool.Pop();

            // The pooled effect is placed and played only if the pool gave back an object.
            if (bombEffect)
            {
                bombSEffectList.Push(bombEffect);
                bombEffect.transform.position = ball.transform.position;
                StartCoroutine(PlayBombEffect(bombEffect, DataMaster.BombType.BombS));
            }

            yield return new WaitForSeconds(.5f);
            UIManager.getInstance.SetActiveBlackFrame(false);

            UIManager.getInstance.PlayTutorialHandClick(UIManager.getInstance.ChangeUIVector(ball.transform.position));
            UIManager.getInstance.ShowTutoFocusHandFrame();
            UIManager.getInstance.HideTutoImageText();
            UIManager.getInstance.HideTutorialDesc();
            objTutoFrameButton.SetActive(false);
        }

        yield return new WaitForSeconds(.5f);

        while (tutorialStep < 82)
        {
            yield return delayWait;

            if (ball)
            {
                UIManager.getInstance.SetPositionTutorialHandClick(UIManager.getInstance.ChangeUIVector(ball.transform.position));

                // A new press is checked only while no press is in progress. The ray has a zero
                // direction, so it tests only the touched point, and the mask 1 << 10 limits hits
                // to layer 10.
                if (Input.touchCount > 0 && !isTouched)
                {
                    if (Input.touchCount > 0)
                    {
                        clickPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                    }
                    hit = Physics2D.Raycast(clickPos, Vector2.zero, Mathf.Infinity, 1 << 10);

                    if (hit && hit.collider)
                    {
                        // The Ball component is read from the parent of the collider's transform,
                        // not from the collider's own object.
                        touchBall = hit.collider.transform.parent.GetComponent<Ball>();

                        if (touchBall && touchBall == ball)
                        {
                            isTouched = true;
                            SetBombArea(ball);
                        }
                    }
                }
                if (isTouched)
                {
                    // Releasing every touch after pressing the chosen ball finishes the step. It
                    // sets tutorialStep to 82 directly and removes the bomb-area preview.
                    if (Input.touchCount < 1)
                    {
                        isTouched = false;
                        tutorialStep = 82;
                        DisableBombArea(ball);
                    }
                    else if (touchBall && touchBall.BallType == DataMaster.BallType.Bomb)
                    {
                        ShowBombArea();
                    }
                }
            }
            else
            {
                break;
            }
        }

        // The bomb area is applied again and the explosion is started only if the ball is still a
        // Bomb when the loop ends.
        if (ball && ball.BallType == DataMaster.BallType.Bomb)
        {
            bombList.Push(ball);
            SetBombArea(ball);
            StartCoroutine(BombPlay());
        }

        UIManager.getInstance.SetActiveTutorialFrame(false);
        UIManager.getInstance.SetActiveBlackFrame(false);

        SetGamePlayable(true);
        isTutorialMission = false;

        UIManager.getInstance.ShowStartUI(limitType == DataMaster.LimitType.Turn ? 1.0f : 0.0f);

        isSelectBlack = false;
        aniStateInfo = aniSelectBlack.GetCurrentAnimatorStateInfo(0);
        // Plays the reverse clip starting at the mirror point of the forward clip when that clip
        // is unfinished, so the fade reverses from where it is now. For example, a normalizedTime
        // of 0.3 starts SelectBlack_Re at 0.7. Otherwise the reverse clip starts at 0.
        aniSelectBlack.Play("SelectBlack_Re", 0, aniStateInfo.IsName("SelectBlack") && aniStateInfo.normalizedTime < 1.0f ? 1f - aniStateInfo.normalizedTime : 0.0f);

        // Only on stage 2, a small Bomb hint appears 1s after the tutorial ends.
        if(PlayerInfoManager.getInstance.StageNum == 2)
        {
            yield return new WaitForSeconds(1f);
            UIManager.getInstance.ShowTutoSmallObject(DataMaster.TutoSmallObjType.Bomb);
        }
    }

    /// <summary>
    /// Rainbow-item tutorial at step 101. The frame button is enabled 1s after the explanation
    /// appears. Pressing it runs OnClickedTutoFrameButton's step-101 branch, which enters rainbow
    /// item mode, and then advances to 102. After that play resumes.
    /// </summary>
    IEnumerator PlayTutorialItemRainbow()
    {
        SetGamePlayable(false);

        tutorialStep = 101;

        isTutorialMission = true;

        // This wait polls every 0.5s, so play can resume up to half a second after the click.
        WaitForSeconds delayWait = new WaitForSeconds(.5f);

        UIManager.getInstance.SetActiveBlackFrame(true);
        UIManager.getInstance.ShowTutoObject(DataMaster.TutoObjType.ItemRainbow);

        yield return new WaitForSeconds(1.0f);
        objTutoFrameButton.SetActive(true);

        while (tutorialStep < 102)
        {
            yield return delayWait;
        }

        UIManager.getInstance.HideTutoObject();
        UIManager.getInstance.SetActiveBlackFrame(false);

        isTutorialMission = false;

        SetGamePlayable(true);
        // Opens the rainbow item once its explanation has been closed.
        OnClickedUseItemButton((int)DataMaster.ItemType.Rainbow);
    }

    /// <summary>
    /// Lays out seven scripted balls in a row at y = 4, at x = -2.4, -1.7, -1.0, 0, 1.0, 1.7 and
    /// 2.4. In layout 0, indexes 0 to 2 are Blue, index 3 is a link ball and indexes 4 to 6 are
    /// White. In layout 1, indexes 0 to 2 are Yellow, index 3 is White and indexes 4 to 6 are Blue.
    /// Any other step value creates nothing.
    /// </summary>
    IEnumerator CreateItemTutorialBalls(int step = 0)
    {
        Ball ball = null;
        WaitForSeconds delay = new WaitForSeconds(0.0f);

        if (step == 0)
        {
            for (int i = 0; i < 7; i++)
            {
                if (i == 3)
                {
                    ball = CreateLinkBall();
                }
                else
                {
                    ball = CreateTypeBall(i < 4 ? DataMaster.BallType.Blue : DataMaster.BallType.White);
                }

                switch (i)
                {
                    case 0: ball.transform.localPosition = new Vector2(-2.4f, 4.0f); break;
                    case 1: ball.transform.localPosition = new Vector2(-1.7f, 4.0f); break;
                    case 2: ball.transform.localPosition = new Vector2(-1.0f, 4.0f); break;
                    case 3: ball.transform.localPosition = new Vector2(0.0f, 4.0f); break;
                    case 4: ball.transform.localPosition = new Vector2(1.0f, 4.0f); break;
                    case 5: ball.transform.localPosition = new Vector2(1.7f, 4.0f); break;
                    case 6: ball.transform.localPosition = new Vector2(2.4f, 4.0f); break;
                }

                // Each ball joins ballList only after the yield, so on the frame it is created it
                // is not yet in the list.
                yield return delay;
                ballList.Add(ball);
            }
        }
        else if (step == 1)
        {
            for (int i = 0; i < 7; i++)
            {
                if (i < 3)
                {
                    ball = CreateTypeBall(DataMaster.BallType.Yellow);
                }
                else if (i > 3)
                {
                    ball = CreateTypeBall(DataMaster.BallType.Blue);
                }
                else
                {
                    ball = CreateTypeBall(DataMaster.BallType.White);
                }

                switch (i)
                {
                    case 0: ball.transform.localPosition = new Vector2(-2.4f, 4.0f); break;
                    case 1: ball.transform.localPosition = new Vector2(-1.7f, 4.0f); break;
                    case 2: ball.transform.localPosition = new Vector2(-1.0f, 4.0f); break;
                    case 3: ball.transform.localPosition = new Vector2(0.0f, 4.0f); break;
                    case 4: ball.transform.localPosition = new Vector2(1.0f, 4.0f); break;
                    case 5: ball.transform.localPosition = new Vector2(1.7f, 4.0f); break;
                    case 6: ball.transform.localPosition = new Vector2(2.4f, 4.0f); break;
                }

                yield return delay;
                ballList.Add(ball);
            }
        }
    }

    /// <summary>
    /// Spawns count yellow balls 0.7 apart at y = 4, starting at x = -trunc(count / 2) × 0.7. With
    /// count 7 the start is -2.1 and the row runs from -2.1 to 2.1, centred. With count 4 the row
    /// runs from -1.4 to 0.7. With count 0 nothing is spawned.
    /// </summary>
    IEnumerator CreateTutorialBalls(int count)
    {
        Ball ball = null;
        float posX = -Convert.ToSingle(Math.Truncate(count * .5f)) * .7f;
        WaitForSeconds delay = new WaitForSeconds(0.0f);

        for (int i = 0; i < count; i++)
        {
            ball = CreateTypeBall(DataMaster.BallType.Yellow);
            ball.transform.localPosition = new Vector2(posX, 4.0f);
            ballList.Add(ball);

            posX += .7f;
            yield return delay;
        }
    }

    /// <summary>
    /// Spawns a yellow row with one UFO ball in it. The start x is -trunc((count + 1) / 2) × 0.7,
    /// which leaves room for the extra slot. With count 4 the start is -1.4 and the UFO takes the
    /// third slot at 0.0 (with ufoHpMax 4), so the yellow balls sit at -1.4, -0.7, 0.7 and 1.4.
    /// With count 3 the yellow balls fill -1.4 to 0.0 and the UFO goes at 0.7 (with ufoHpMax 3).
    /// Any other count gets no UFO. The UFO is not added to ballList here.
    /// </summary>
    IEnumerator CreateTutorialUFONBalls(int count)
    {
        Ball ball = null;
        Ball ufoBall = null;
        float posX = -Convert.ToSingle(Math.Truncate((count + 1) * .5f)) * .7f;
        WaitForSeconds delay = new WaitForSeconds(0.0f);

        for (int i = 0; i < count; i++)
        {
            if (count == 4 && i == 2)
            {
                // ufoHpMax is assigned before CreateUFOBall is called, in both placements.
                ufoHpMax = 4;
                ufoBall = CreateUFOBall(0);
                ufoBall.transform.localPosition = new Vector2(posX, 4.0f);

                posX += .7f;
            }

            ball = CreateTypeBall(DataMaster.BallType.Yellow);
            ball.transform.localPosition = new Vector2(posX, 4.0f);
            ballList.Add(ball);

            posX += .7f;
            yield return delay;
        }

        if (count == 3)
        {
            ufoHpMax = 3;
            ufoBall = CreateUFOBall(0);
            ufoBall.transform.localPosition = new Vector2(posX, 4.0f);
        }

        yield return new WaitForSeconds(.5f);

        // When a UFO exists, 2s after the row is built the help mark is moved to the UFO 20 times
        // at 0.05s intervals, about one second of tracking.
        if (ufoBall)
        {
            yield return new WaitForSeconds(1.5f);
            WaitForSeconds delayUFO = new WaitForSeconds(.05f);
            int markCount = 0;
            while (markCount < 20)
            {
                UIManager.getInstance.SetTargetHelpMark(ufoBall.transform.position);

                markCount++;
                yield return delayUFO;
            }
        }
    }

    /// <summary>
    /// Pause is ignored outside game mode and after the stage is cleared.
    /// </summary>
    public void OnClickedPauseButton()
    {
        if (isGameMode && !isStageClear)
        {
            Pause();
        }
    }

    public void OnClickedResumeButton()
    {
        if (isGameMode) Resume();
    }

    /// <summary>
    /// The tip popup can open during play or while the game-over or continue popup is up, but not
    /// during fever time or after a stage clear. The change and close handlers check only the first
    /// condition.
    /// </summary>
    public void OnClickedShowTip()
    {
        if (isGameMode || UIManager.getInstance.IsActivedGameOverPopup() || UIManager.getInstance.IsActivedContinuePopup())
        {
            if (!isFeverTime && !isStageClear)
            {
                UIManager.getInstance.SetActiveTipPopup(true);
            }
        }
    }

    public void OnClickedChangeTip()
    {
        if (isGameMode || UIManager.getInstance.IsActivedGameOverPopup() || UIManager.getInstance.IsActivedContinuePopup())
        {
            UIManager.getInstance.ChangeTipFrame();
        }
    }

    public void OnClickedCloseTip()
    {
        if (isGameMode || UIManager.getInstance.IsActivedGameOverPopup() || UIManager.getInstance.IsActivedContinuePopup())
        {
            UIManager.getInstance.SetActiveTipPopup(false);
        }
    }

    /// <summary>
    /// Time is allowed to pass again before the tutorial object is hidden.
    /// </summary>
    public void OnClickCloseTutorialButton()
    {
        SetGameTimePass(true);
        UIManager.getInstance.HideTutoObject();
    }

    /// <summary>
    /// Pushes every ball with a physics body. Outside tutorial step 8 the press is ignored unless
    /// play is allowed, the game is in game mode, checkList is empty, and fever, pending game over
    /// and stage clear are all off. At step 8 of a tutorial these checks are skipped and the step
    /// is raised to 9.
    /// </summary>
    public void OnClickedAddForceButton(bool isCost = false)
    {
        if (!isTutorialMission || tutorialStep != 8)
        {
            if (!isPlayable || !isGameMode || checkList.Count > 0 || isFeverTime || isWaitGameOver || isStageClear)
            {
                return;
            }
        }

        if (isTutorialMission && tutorialStep == 8)
        {
            tutorialStep++;
        }

        // A turn is spent (the move-minus effect plus FinishTurn) only when the force-button
        // effect is not showing. The effect is switched off in both cases.
        if (!UIManager.getInstance.IsActivedForceButtonEffect())
        {
            UIManager.getInstance.ShowMoveMinusEffect(true);
            FinishTurn();
        }

        ResetFindMatchWaitTime(true);

        UIManager.getInstance.SetActiveForceButtonEffect(false);

        Rigidbody2D rigid;
        foreach (Ball ball in ballList)
        {
            if (!ball) continue;

            rigid = ball.GetComponent<Rigidbody2D>();

            if (rigid)
            {
                // The force scales with the ball's distance below y = 3.5. A ball at y = 0.5 gets
                // (0.75, 1.5) × 3 = (2.25, 4.5), which is up and to the right. A ball at y = 4.0
                // gets a multiplier of -0.5, which pushes it down and to the left.
                rigid.AddForce(new Vector2(.75f, 1.5f) * -(ball.transform.localPosition.y - 3.5f));
                rigid.MoveRotation(rigid.rotation - 10f * Time.fixedDeltaTime);
            }
        }
    }

    /// <summary>
    /// Single-step increment. Each tutorial wait loop needs exactly one of these to pass.
    /// </summary>
    private void AddTutorialStep()
    {
        tutorialStep++;
    }

    public void OnClickedFocusBoxButton()
    {
        AddTutorialStep();
        objTutoboxButton.SetActive(false);
    }

    public void OnClickedTutoFrameButton()
    {
        // Presses are ignored once the button is hidden, so a second press before the coroutine
        // reacts cannot advance the step twice.
        if (!objTutoFrameButton.activeSelf) return;

        // At step 101 the rainbow item mode and its info frame are set up before the step moves to
        // 102.
        if (tutorialStep == 101)
        {
            itemType = DataMaster.ItemType.Rainbow;
            isUseItemMode = true;
            UIManager.getInstance.SetItemButtonEffect((int)DataMaster.ItemType.Rainbow, isUseItemMode);
            UIManager.getInstance.ShowItemInfoFrame(itemType);
            UIManager.getInstance.HideTutoObject();
            UIManager.getInstance.SetActiveBlackFrame(false);
        }

        AddTutorialStep();
        objTutoFrameButton.SetActive(false);
    }

    public void OnClickedContinueButton()
    {
        // Continuing costs 500 gold on normal stages (rankGameType End) and 1000 in ranked modes.
        // If the player has too little gold, the charge popup opens instead.
        if (PlayerInfoManager.getInstance.Gold >= (rankGameType == DataMaster.RankGameType.End ? 500 : 1000))
        {
            AnalyticsManager.getInstance.SendAnalyticsEvent(AnalyticsManager.AnalyticsType.Stage_Continue_UI_gold, PlayerInfoManager.getInstance.StageNum);
            PlayerInfoManager.getInstance.UseGold(rankGameType == DataMaster.RankGameType.End ? 500 : 1000);
            Continue(false);
        }
        else
        {
            PlayerInfoManager.getInstance.ShowChargePopup();
        }
    }

    public void OnClickedNextStageButton()
    {
        AnalyticsManager.getInstance.SendAnalyticsEvent(AnalyticsManager.AnalyticsType.Stage_Clear_UI_Next, PlayerInfoManager.getInstance.StageNum);

        // From stage 2000 onward, the next button goes to the stage-end flow instead of opening
        // the next stage.
        if(PlayerInfoManager.getInstance.StageNum >= 2000)
        {
            MenuManager.getInstance.OnClickStageEndButton();
        }
        else
        {
            StartCoroutine(PlayOpenNextStageInfo());
        }
    }

    public void OnClickedCloseClearUIButton()
    {
        AnalyticsManager.getInstance.SendAnalyticsEvent(AnalyticsManager.AnalyticsType.Stage_Clear_UI_Close, PlayerInfoManager.getInstance.StageNum);
    }

    public void OnClickedRetryButton()
    {
        AnalyticsManager.getInstance.SendAnalyticsEvent(AnalyticsManager.AnalyticsType.Stage_Fail_UI_ReGame, PlayerInfoManager.getInstance.StageNum);
        // The interstitial ad is loaded only after stage 2, before Retry runs.
        if (PlayerInfoManager.getInstance.StageNum > 2)
        {
            AdManager.getInstance.LoadInterstitialAD();
        }
        Retry();
    }

    public void OnClickedGiveUpButton()
    {
        UIManager.getInstance.HideGameContinueUI();

        // In ranked modes, giving up clears the black frames and sets off all bombs through
        // ClearAllBombPlay. On normal stages it logs the give-up, sets retryCount to -1 and ends
        // the game.
        if (rankGameType != DataMaster.RankGameType.End)
        {
            UIManager.getInstance.SetActiveAllBlackFrame(false);
            StartCoroutine(ClearAllBombPlay());
        }
        else
        {
            AnalyticsManager.getInstance.SendAnalyticsEvent(AnalyticsManager.AnalyticsType.Stage_Continue_UI_GiveUp, PlayerInfoManager.getInstance.StageNum);
            retryCount = -1;
            GameOver();
        }
    }

    public void OnClickedCloseFailUIButton()
    {
        AnalyticsManager.getInstance.SendAnalyticsEvent(AnalyticsManager.AnalyticsType.Stage_Fail_UI_Close, PlayerInfoManager.getInstance.StageNum);
    }

    public void OnClickedShowMyRankButton()
    {
        // Opens the leaderboard that matches the ranked mode. RankGameType.End or any other value
        // falls through and does nothing.
        switch (rankGameType)
        {
            case DataMaster.RankGameType.TurnScore:
                GPGManager.getInstance.ShowLeaderBoardRankTurnScore();
                break;
            case DataMaster.RankGameType.TurnLink:
                GPGManager.getInstance.ShowLeaderBoardRankTurnLink();
                break;
            case DataMaster.RankGameType.TimeScore:
                GPGManager.getInstance.ShowLeaderBoardRankTimeScore();
                break;
            case DataMaster.RankGameType.TimeLink:
                GPGManager.getInstance.ShowLeaderBoardRankTimeLink();
                break;
            case DataMaster.RankGameType.Combo:
                GPGManager.getInstance.ShowLeaderBoardRankCombo();
                break;
        }
    }
}
