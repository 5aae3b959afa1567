/*
 * Scripted tutorial sequences for obstacle, bomb, mission and UFO stages, each written as a
 * coroutine run on the shared GameMaster state. Each sequence sets tutorialStep to a starting
 * value, shows its UI through UIManager, then polls in a WaitForSeconds loop until other code
 * advances tutorialStep past a threshold. For example, OnClickedTutoBombButton moves 121 or 81 up
 * by one. The obstacle tutorials fill recommandList with chosen balls so they glow, and refill it
 * while checkList and recommandList are both empty. The sequences toggle isTutorialMission,
 * isGameMode and SetGamePlayable, so the ordinary game flow resumes only after a sequence has
 * reached its end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;
using UnityEngine.SceneManagement;

public partial class GameMaster : MonoBehaviour
{
    /// <summary>
    /// Guides the first cross-bomb move: ball numbers 2 through 8 plus 15 are highlighted, and the
    /// hand sweeps from ball 2 to ball 8. The coroutine runs until tutorialStep reaches 100.
    /// </summary>
    private IEnumerator PlayTutorialCrossBombFirst()
    {
        // The exit condition is tutorialStep < 100, so this coroutine finishes only when code
        // elsewhere raises the step by at least one.
        tutorialStep = 99;

        // One cached WaitForSeconds is reused on every pass of the polling loop, so no new wait
        // object is allocated per pass.
        WaitForSeconds delayWait = new WaitForSeconds(0.5f);
        UIManager.getInstance.SetActiveBlackFrame(true);
        isTutorialMission = true;

        // The 4-second pause passes before the black frame is hidden and the tutorial UI is shown.
        yield return new WaitForSeconds(4.0f);

        UIManager.getInstance.SetActiveForceButton(false);
        UIManager.getInstance.SetActiveBlackFrame(false);
        UIManager.getInstance.ShowTutoSmallObject(2);
        UIManager.getInstance.ShowTextTutorialDesc();

        // Starts the SelectBlack animation once, guarded by isSelectBlack. PlayTutorialBomb clears
        // that flag and plays SelectBlack_Re to reverse it.
        if (!isSelectBlack)
        {
            isSelectBlack = true;
            aniStateInfo = aniSelectBlack.GetCurrentAnimatorStateInfo(0);

            // If the reverse clip is still mid-play, the forward clip starts at the mirrored time
            // so the overlay does not jump. For example, SelectBlack_Re at 0.3 makes SelectBlack
            // start at 0.7.
            if (aniStateInfo.IsName("SelectBlack_Re") && aniStateInfo.normalizedTime < 1.0f)
                aniSelectBlack.Play("SelectBlack", 0, 1.0f - aniStateInfo.normalizedTime);
            else
                aniSelectBlack.Play("SelectBlack", 0, 0);
        }

        yield return new WaitForSeconds(0.5f);

        // The slots map to ball numbers 2,3,4,5,6,7,8,15 in order. A number with no matching ball
        // leaves its slot null.
        Ball[] tutoBall = new Ball[8];

        for (int i = 0; i < ballList.Count; i++)
        {
            // Balls whose BallType is Reaper or later in the enum are skipped, so only those
            // ordered before Reaper can fill a slot.
            if (ballList[i].BallType >= DataMaster.BallType.Reaper)
                continue;

            // When several balls share a number, the one found last in ballList keeps the slot.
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
            else if (ballList[i].BallNum == 15)
                tutoBall[7] = ballList[i];
        }

        // The hand moves from slot 0 (ball 2) to slot 6 (ball 8) over 3 seconds. Both points are
        // taken half a unit below the ball centres and converted to UI space.
        UIManager.getInstance.PlayTutorialHandMove(UIManager.getInstance.ChangeUIVector(tutoBall[0].transform.position + Vector3.down * 0.5f),
            UIManager.getInstance.ChangeUIVector(tutoBall[6].transform.position + Vector3.down * 0.5f), 3.0f);

        // recommandList is cleared first so that only the tutorial balls glow, with nothing left
        // over from earlier hints.
        recommandList.Clear();
        for (int i = 0; i < tutoBall.Length; i++)
            recommandList.Add(tutoBall[i]);

        // All glows are hidden first, then only the recommended balls are lit.
        HideAllGlowBall();

        for (int i = 0; i < recommandList.Count; i++)
            recommandList[i].ShowGlowEffect(false);

        yield return new WaitForSeconds(0.5f);

        // Play is enabled only after the hand and glow are already set up.
        SetGamePlayable(true);
        isGameMode = true;

        // Polls every 0.5 seconds. Each pass restores the overlay if something cleared
        // isSelectBlack, and keeps the glow on the recommended balls.
        while (tutorialStep < 100)
        {
            if (!isSelectBlack)
            {
                isSelectBlack = true;
                aniStateInfo = aniSelectBlack.GetCurrentAnimatorStateInfo(0);

                if (aniStateInfo.IsName("SelectBlack_Re") && aniStateInfo.normalizedTime < 1.0f)
                    aniSelectBlack.Play("SelectBlack", 0, 1.0f - aniStateInfo.normalizedTime);
                else
                    aniSelectBlack.Play("SelectBlack", 0, 0);
            }

            // When both the selection and the recommendations have been used up, the same tutorial
            // balls are loaded again so the player can retry.
            if (checkList.Count == 0 && recommandList.Count == 0)
            {
                for (int i = 0; i < tutoBall.Length; i++)
                    recommandList.Add(tutoBall[i]);
            }

            // The glow is redrawn only while nothing is selected. During a drag, checkList is
            // non-empty and the glow is left as it is.
            if (checkList.Count == 0 && recommandList.Count > 0)
            {
                HideAllGlowBall();
                for (int i = 0; i < recommandList.Count; i++)
                    recommandList[i].ShowGlowEffect(false);
            }

            // autoFindTime is set to two above autoFindTimeMax again on each pass, so it holds
            // that value for as long as the tutorial loop runs.
            autoFindTime = autoFindTimeMax + 2;
            yield return delayWait;
        }

        // Cleanup after the step threshold is reached: the tutorial flag is cleared, the hand and
        // description are hidden, and the force button comes back.
        isTutorialMission = false;

        UIManager.getInstance.HideTutorialHand();
        UIManager.getInstance.HideTutorialDesc();
        UIManager.getInstance.SetActiveForceButton(true);

        // Returns autoFindTime to its normal maximum after it was held above it during the loop.
        autoFindTime = autoFindTimeMax;
    }

    /// <summary>
    /// Web tutorial: balls 2, 3 and 4 are highlighted and the hand moves from ball 4 to ball 2. It
    /// runs from step 96 until the step reaches 97, then shows the start UI.
    /// </summary>
    private IEnumerator PlayTutorialWebFirst()
    {
        tutorialStep = 96;
        WaitForSeconds delayWait = new WaitForSeconds(0.5f);
        UIManager.getInstance.SetActiveBlackFrame(true);
        isTutorialMission = true;

        UIManager.getInstance.SetActiveForceButton(false);
        UIManager.getInstance.SetActiveBlackFrame(false);
        // The index selects which tutorial panel UIManager shows.
        UIManager.getInstance.ShowTutoSmallObject(10);
        UIManager.getInstance.ShowTextTutorialDesc();

        if (!isSelectBlack)
        {
            isSelectBlack = true;
            aniStateInfo = aniSelectBlack.GetCurrentAnimatorStateInfo(0);

            if (aniStateInfo.IsName("SelectBlack_Re") && aniStateInfo.normalizedTime < 1.0f)
                aniSelectBlack.Play("SelectBlack", 0, 1.0f - aniStateInfo.normalizedTime);
            else
                aniSelectBlack.Play("SelectBlack", 0, 0);
        }

        yield return new WaitForSeconds(0.5f);

        // Three slots, for ball numbers 2, 3 and 4. Balls of type Reaper or later are skipped as
        // in the cross-bomb tutorial.
        Ball[] tutoBall = new Ball[3];

        for (int i = 0; i < ballList.Count; i++)
        {
            if (ballList[i].BallType >= DataMaster.BallType.Reaper)
                continue;

            if (ballList[i].BallNum == 2)
                tutoBall[0] = ballList[i];
            else if (ballList[i].BallNum == 3)
                tutoBall[1] = ballList[i];
            else if (ballList[i].BallNum == 4)
                tutoBall[2] = ballList[i];
        }

        // The drag here runs from ball 4 back to ball 2, at the exact ball centres, over 1.5
        // seconds.
        UIManager.getInstance.PlayTutorialHandMove(UIManager.getInstance.ChangeUIVector(tutoBall[2].transform.position),
            UIManager.getInstance.ChangeUIVector(tutoBall[0].transform.position), 1.5f);

        recommandList.Clear();
        for (int i = 0; i < tutoBall.Length; i++)
            recommandList.Add(tutoBall[i]);

        HideAllGlowBall();

        for (int i = 0; i < recommandList.Count; i++)
            recommandList[i].ShowGlowEffect(false);

        yield return new WaitForSeconds(0.5f);

        SetGamePlayable(true);
        isGameMode = true;

        // The loop is the same as in the cross-bomb tutorial, but it ends when the step reaches
        // 97.
        while (tutorialStep < 97)
        {
            if (!isSelectBlack)
            {
                isSelectBlack = true;
                aniStateInfo = aniSelectBlack.GetCurrentAnimatorStateInfo(0);

                if (aniStateInfo.IsName("SelectBlack_Re") && aniStateInfo.normalizedTime < 1.0f)
                    aniSelectBlack.Play("SelectBlack", 0, 1.0f - aniStateInfo.normalizedTime);
                else
                    aniSelectBlack.Play("SelectBlack", 0, 0);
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

        isTutorialMission = false;

        UIManager.getInstance.HideTutorialHand();
        UIManager.getInstance.HideTutorialDesc();
        UIManager.getInstance.SetActiveForceButton(true);

        autoFindTime = autoFindTimeMax;

        // The 1-second pause lets the closing UI settle before the start UI is called with zero
        // delay.
        yield return new WaitForSeconds(1.0f);

        UIManager.getInstance.ShowStartUI(0.0f);
    }

    /// <summary>
    /// Jail tutorial: highlights balls 2, 3 and 4 and a locked UFO ball, then drags from the UFO to
    /// ball 2. It runs from step 97 until the step reaches 98.
    /// </summary>
    private IEnumerator PlayTutorialJailFirst()
    {
        tutorialStep = 97;
        WaitForSeconds delayWait = new WaitForSeconds(0.5f);
        UIManager.getInstance.SetActiveBlackFrame(true);
        isTutorialMission = true;

        UIManager.getInstance.SetActiveForceButton(false);
        UIManager.getInstance.SetActiveBlackFrame(false);
        UIManager.getInstance.ShowTutoSmallObject(25);

        if (!isSelectBlack)
        {
            isSelectBlack = true;
            aniStateInfo = aniSelectBlack.GetCurrentAnimatorStateInfo(0);

            if (aniStateInfo.IsName("SelectBlack_Re") && aniStateInfo.normalizedTime < 1.0f)
                aniSelectBlack.Play("SelectBlack", 0, 1.0f - aniStateInfo.normalizedTime);
            else
                aniSelectBlack.Play("SelectBlack", 0, 0);
        }

        yield return new WaitForSeconds(0.5f);

        // Slots 0 to 2 take ball numbers 2 to 4. Slot 3 takes the UFO ball.
        Ball[] tutoBall = new Ball[4];

        for (int i = 0; i < ballList.Count; i++)
        {
            // The number check runs only for types before Reaper. Unlike the other tutorials, it
            // does not skip the loop body, so the UFO test below still runs for every ball.
            if (ballList[i].BallType < DataMaster.BallType.Reaper)
            {
                if (ballList[i].BallNum == 2)
                    tutoBall[0] = ballList[i];
                else if (ballList[i].BallNum == 3)
                    tutoBall[1] = ballList[i];
                else if (ballList[i].BallNum == 4)
                    tutoBall[2] = ballList[i];
            }
            // A UFO ball qualifies only when its ufoIndex is 0 and its lockCount is above zero.
            // The last such ball in ballList keeps slot 3.
            if (ballList[i].BallType == DataMaster.BallType.UFO
                && ballList[i].ufoIndex == 0
                && ballList[i].lockCount > 0)
                tutoBall[3] = ballList[i];
        }

        // The hand starts at the locked UFO (slot 3) and ends at ball 2 (slot 0).
        UIManager.getInstance.PlayTutorialHandMove(UIManager.getInstance.ChangeUIVector(tutoBall[3].transform.position),
            UIManager.getInstance.ChangeUIVector(tutoBall[0].transform.position), 1.5f);

        recommandList.Clear();
        for (int i = 0; i < tutoBall.Length; i++)
            recommandList.Add(tutoBall[i]);

        HideAllGlowBall();

        for (int i = 0; i < recommandList.Count; i++)
            recommandList[i].ShowGlowEffect(false);

        yield return new WaitForSeconds(0.5f);

        SetGamePlayable(true);
        isGameMode = true;

        while (tutorialStep < 98)
        {
            if (!isSelectBlack)
            {
                isSelectBlack = true;
                aniStateInfo = aniSelectBlack.GetCurrentAnimatorStateInfo(0);

                if (aniStateInfo.IsName("SelectBlack_Re") && aniStateInfo.normalizedTime < 1.0f)
                    aniSelectBlack.Play("SelectBlack", 0, 1.0f - aniStateInfo.normalizedTime);
                else
                    aniSelectBlack.Play("SelectBlack", 0, 0);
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

        isTutorialMission = false;

        UIManager.getInstance.HideTutorialHand();
        UIManager.getInstance.HideTutorialDesc();
        UIManager.getInstance.SetActiveForceButton(true);

        autoFindTime = autoFindTimeMax;

        yield return new WaitForSeconds(1.0f);

        UIManager.getInstance.ShowStartUI(0.0f);
    }

    /// <summary>
    /// Reaper tutorial: ball numbers 32 to 34 sit between two reaper balls chosen by lock count. It
    /// runs from step 98 until the step reaches 99.
    /// </summary>
    private IEnumerator PlayTutorialReaperFirst()
    {
        tutorialStep = 98;
        WaitForSeconds delayWait = new WaitForSeconds(0.5f);
        UIManager.getInstance.SetActiveBlackFrame(true);
        isTutorialMission = true;

        UIManager.getInstance.SetActiveForceButton(false);

        UIManager.getInstance.SetActiveBlackFrame(false);
        UIManager.getInstance.ShowTutoSmallObject(0);
        // This tutorial hides the image text instead of showing the description text.
        UIManager.getInstance.HideTutoImageText();

        if (!isSelectBlack)
        {
            isSelectBlack = true;
            aniStateInfo = aniSelectBlack.GetCurrentAnimatorStateInfo(0);

            if (aniStateInfo.IsName("SelectBlack_Re") && aniStateInfo.normalizedTime < 1.0f)
                aniSelectBlack.Play("SelectBlack", 0, 1.0f - aniStateInfo.normalizedTime);
            else
                aniSelectBlack.Play("SelectBlack", 0, 0);
        }

        yield return new WaitForSeconds(0.5f);

        // Slots 1 to 3 hold ball numbers 32, 33 and 34. Slots 0 and 4 come from reaperList below.
        Ball[] tutoBall = new Ball[5];
        for (int i = 0; i < ballList.Count; i++)
        {
            if (ballList[i].BallType >= DataMaster.BallType.Reaper)
                continue;
            if (ballList[i].BallNum == 32)
                tutoBall[1] = ballList[i];
            else if (ballList[i].BallNum == 33)
                tutoBall[2] = ballList[i];
            else if (ballList[i].BallNum == 34)
                tutoBall[3] = ballList[i];
        }

        // The reaper with reaperLockCount 4 goes into slot 0 and the one with 3 into slot 4. If
        // several match, the last one in reaperList wins.
        for (int i = 0; i < reaperList.Count; i++)
        {
            if (reaperList[i].reaperLockCount == 4)
                tutoBall[0] = reaperList[i];
            if (reaperList[i].reaperLockCount == 3)
                tutoBall[4] = reaperList[i];
        }

        // The drag runs from the lock-count-4 reaper to the lock-count-3 reaper over 1.5 seconds.
        UIManager.getInstance.PlayTutorialHandMove(UIManager.getInstance.ChangeUIVector(tutoBall[0].transform.position),
            UIManager.getInstance.ChangeUIVector(tutoBall[4].transform.position), 1.5f);

        recommandList.Clear();
        for (int i = 0; i < tutoBall.Length; i++)
            recommandList.Add(tutoBall[i]);

        HideAllGlowBall();

        for (int i = 0; i < recommandList.Count; i++)
            recommandList[i].ShowGlowEffect(false);

        yield return new WaitForSeconds(0.5f);

        SetGamePlayable(true);
        isGameMode = true;

        while (tutorialStep < 99)
        {
            if (!isSelectBlack)
            {
                isSelectBlack = true;
                aniStateInfo = aniSelectBlack.GetCurrentAnimatorStateInfo(0);

                if (aniStateInfo.IsName("SelectBlack_Re") && aniStateInfo.normalizedTime < 1.0f)
                    aniSelectBlack.Play("SelectBlack", 0, 1.0f - aniStateInfo.normalizedTime);
                else
                    aniSelectBlack.Play("SelectBlack", 0, 0);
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


        isTutorialMission = false;

        // Cleanup here uses HideTutoObject instead of hiding the hand and description separately.
        UIManager.getInstance.HideTutoObject();
        UIManager.getInstance.SetActiveForceButton(true);

        autoFindTime = autoFindTimeMax;

        yield return new WaitForSeconds(1.0f);

        UIManager.getInstance.ShowStartUI(0.0f);
    }

    /// <summary>
    /// Makes the player hold and release one bomb ball, then fires it. The stage-specific
    /// follow-ups come after the fire. The type parameter picks the tutorial panel; the default End
    /// takes the same panel path as BombS.
    /// </summary>
    private IEnumerator PlayTutorialBomb(Ball bombBall, DataMaster.BombType type = DataMaster.BombType.End)
    {
        // Step 121 is one of the two values OnClickedTutoBombButton advances, so the frame button
        // can also end this wait.
        tutorialStep = 121;
        // A short 0.02-second poll so that the touch state and the hand position follow the bomb
        // closely.
        WaitForSeconds delayWait = new WaitForSeconds(0.02f);
        SetGamePlayable(false);

        UIManager.getInstance.SetActiveBlackFrame(true);

        yield return new WaitForSeconds(0.5f);

        // A Unity object check: if the bomb is null or destroyed, this whole UI setup is skipped.
        if (bombBall)
        {
            UIManager.getInstance.SetActiveBlackFrame(false);

            switch (type)
            {
                case DataMaster.BombType.BombS:
                case DataMaster.BombType.End:
                    // On stage 9, BombS and End show panel 18. Other stages show panel 1.
                    if (PlayerInfoManager.getInstance.StageNum == 9)
                    {
                        UIManager.getInstance.ShowTutoSmallObject(18);
                    }
                    else
                    {
                        UIManager.getInstance.ShowTutoSmallObject(1);
                    }
                    UIManager.getInstance.ShowTextTutorialDesc();
                    break;
                case DataMaster.BombType.BombM:
                    UIManager.getInstance.ShowTutoSmallObject(2);
                    UIManager.getInstance.ShowTextTutorialDesc();
                    break;
                case DataMaster.BombType.BombL:
                    UIManager.getInstance.ShowTutoSmallObject(3);
                    UIManager.getInstance.ShowTextTutorialDesc();
                    break;
                case DataMaster.BombType.BombXL:
                    UIManager.getInstance.ShowTutoSmallObject(9);
                    UIManager.getInstance.ShowTextTutorialDesc();
                    break;
            }

            UIManager.getInstance.PlayTutorialHandClick(UIManager.getInstance.ChangeUIVector(bombBall.transform.position));
            UIManager.getInstance.ShowTutoFocusHandFrame();

            // With no specific bomb type, or on stage 13, the image text and description are
            // hidden, so only the focus hand frame remains.
            if (type == DataMaster.BombType.End || PlayerInfoManager.getInstance.StageNum == 13)
            {
                UIManager.getInstance.HideTutoImageText();
                UIManager.getInstance.HideTutorialDesc();
            }

            objTutoFrameButton.SetActive(false);
        }

        yield return new WaitForSeconds(0.5f);

        isTouched = false;

        // Each pass moves the hand onto the bomb, starts a hold when the first touch raycast hits
        // it, and ends the step when all fingers lift.
        while (tutorialStep < 122)
        {
            yield return delayWait;

            if (bombBall)
            {
                UIManager.getInstance.SetPositionTutorialHandClick(UIManager.getInstance.ChangeUIVector(bombBall.transform.position));

                // A new hold is accepted only when no hold is already running, which keeps
                // SetBombArea from being called again on every frame.
                if (Input.touchCount > 0 && !isTouched)
                {
                    if (Input.touchCount > 0)
                        clickPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);

                    // A zero-direction ray finds the collider under the touch point, filtered by
                    // layer mask 1024. The Ball is read from the hit collider's parent.
                    hit = Physics2D.Raycast(clickPos, Vector2.zero, Mathf.Infinity, 1024);

                    if (hit && hit.collider)
                    {
                        touchBall = hit.collider.transform.parent.GetComponent<Ball>();
                        if (touchBall && touchBall == bombBall)
                        {
                            isTouched = true;
                            SetBombArea(bombBall);
                        }
                    }
                }

                // While the hold lasts, the bomb area is shown. Lifting every finger sets step
                // 122, which ends the loop, and removes the preview area.
                if (isTouched)
                {
                    if (Input.touchCount < 1)
                    {
                        isTouched = false;
                        tutorialStep = 122;
                        DisableBombArea(bombBall);
                    }
                    else if (touchBall && touchBall.BallType == DataMaster.BallType.Bomb)
                        ShowBombArea();
                }
            }
            else
                break;
        }

        // After the loop ends, whether by release, by the button or because the bomb is gone, the
        // bomb is queued, its area is set, and BombPlay runs it.
        bombList.Push(bombBall);

        SetBombArea(bombBall);
        StartCoroutine(BombPlay());

        UIManager.getInstance.SetActiveTutorialFrame(false);
        UIManager.getInstance.SetActiveBlackFrame(false);

        SetGamePlayable(true);

        isSelectBlack = false;

        // Plays SelectBlack in reverse, starting at the mirrored time if the forward clip is still
        // running. For example, forward at 0.25 makes the reverse start at 0.75.
        aniStateInfo = aniSelectBlack.GetCurrentAnimatorStateInfo(0);

        if (aniStateInfo.IsName("SelectBlack") && aniStateInfo.normalizedTime < 1.0f)
            aniSelectBlack.Play("SelectBlack_Re", 0, 1.0f - aniStateInfo.normalizedTime);
        else
            aniSelectBlack.Play("SelectBlack_Re", 0, 0);

        // On stages 1 and 4 with BombS, and on stage 22 with BombM, the hint timer is reset and
        // the start UI appears after 1 second.
        if ((PlayerInfoManager.getInstance.StageNum == 1 || PlayerInfoManager.getInstance.StageNum == 4)
             && type == DataMaster.BombType.BombS)
        {
            autoFindTime = autoFindTimeMax;
            yield return new WaitForSeconds(1.0f);
            UIManager.getInstance.ShowStartUI(0.0f);
        }

        if (PlayerInfoManager.getInstance.StageNum == 22 && type == DataMaster.BombType.BombM)
        {
            autoFindTime = autoFindTimeMax;
            yield return new WaitForSeconds(1.0f);
            UIManager.getInstance.ShowStartUI(0.0f);
        }

        // Follow-up panels for each stage. On stage 13 the panel is shown for every bomb type.
        switch (PlayerInfoManager.getInstance.StageNum)
        {
            case 1:
                if (type == DataMaster.BombType.BombS)
                    UIManager.getInstance.ShowTutoSmallObject(0);
                break;

            case 9:
                if (type == DataMaster.BombType.BombS)
                    UIManager.getInstance.ShowTutoSmallObject(18);
                break;

            // On stage 11 with BombS, the tutorial is closed and the score and time counters are
            // started here, before the start UI and the next panel are shown.
            case 11:
                if (type == DataMaster.BombType.BombS)
                {
                    isTutorialMission = false;

                    UIManager.getInstance.HideTutorialHand();
                    UIManager.getInstance.HideTutorialDesc();
                    UIManager.getInstance.SetActiveForceButton(true);

                    StartCoroutine(ScoreCounter());
                    ResetFindMatchWaitTime(false);
                    StartCoroutine(TimeCounter());


                    yield return new WaitForSeconds(1.0f);

                    UIManager.getInstance.ShowStartUI(0.0f);

                    UIManager.getInstance.ShowTutoSmallObject(1);
                }
                break;

            case 13:
                UIManager.getInstance.ShowTutoSmallObject(6);
                break;
        }
    }

    /// <summary>
    /// Called from the tutorial frame button. It only advances step 121 (this bomb tutorial) or 81,
    /// so clicks at any other step have no effect.
    /// </summary>
    public void OnClickedTutoBombButton()
    {
        if (tutorialStep == 121 || tutorialStep == 81)
            tutorialStep++;
    }

    /// <summary>
    /// Points the hand at the mission info and waits for step 71 to become 72. Then it hides the
    /// popup and starts play.
    /// </summary>
    private IEnumerator PlayTutorialMissionFocus()
    {
        WaitForSeconds delayWait = new WaitForSeconds(0.1f);

        isTutorialMission = true;
        tutorialStep = 71;

        yield return new WaitForSeconds(3.0f);

        // The hand placement depends on the current stage number, which is passed to UIManager.
        UIManager.getInstance.ShowTutoMissionInfoHand(PlayerInfoManager.getInstance.StageNum);

        yield return new WaitForSeconds(1.0f);

        UIManager.getInstance.ShowTutoFocusHandFrame();
        UIManager.getInstance.HideTutoImageText();
        UIManager.getInstance.HideTutorialDesc();
        // The frame button is enabled so the player has a way to advance the step.
        // PlayTutorialBomb turns it off instead.
        objTutoFrameButton.SetActive(true);

        while (tutorialStep < 72)
            yield return delayWait;

        UIManager.getInstance.HideMissionInfoPopup();
        UIManager.getInstance.HideTutoMissionInfoHand();

        yield return new WaitForSeconds(0.5f);

        isTutorialMission = false;

        SetGamePlayable(true);
        isGameMode = true;

        UIManager.getInstance.SetActiveTutorialFrame(false);
        UIManager.getInstance.SetActiveBlackFrame(false);

        // Score-limited stages get a 1-second delay before the start UI appears. Every other limit
        // type gets none.
        UIManager.getInstance.ShowStartUI((limitType == DataMaster.LimitType.Score) ? 1.0f : 0.0f);
    }

    /// <summary>
    /// Scripted UFO tutorial that walks through steps 41 to 46. It resets the board, spawns UFO
    /// rounds, then drops three bombs and guides a click on each before it destroys the UFO.
    /// </summary>
    private IEnumerator PlayTutorialUFO()
    {
        UIManager.getInstance.SetActiveAllMissionClearMark(false);

        // Init runs before the UFO counters are set, so the three-UFO goal is written after the
        // reset.
        Init();

        isEnableRebornBall = false;

        UIManager.getInstance.SetActiveForceButton(false);

        // Every item button is disabled, from index 0 up to, but not including, ItemType.End.
        for (int i = 0; i < (int)DataMaster.ItemType.End; i++)
            UIManager.getInstance.SetItemButton(i, false);

        isTutorialMission = true;
        tutorialStep = 41;

        // The remaining, total and maximum UFO counts all start at 3.
        leftUFO = leftUFOCountAll = leftUFOMax = 3;
        UIManager.getInstance.InitUFOCountSlots(leftUFO);
        UIManager.getInstance.ChangeUFOGoalCount(leftUFO, false);

        yield return new WaitForSeconds(0.5f);

        WaitForSeconds delayWait = new WaitForSeconds(0.1f);

        // The creation coroutine runs in parallel with this one; the 1.5-second wait below gives
        // it time before the panel appears.
        StartCoroutine(CreateTutorialUFONBalls(3));

        SetGamePlayable(true);
        isGameMode = true;

        StartCoroutine(ScoreCounter());
        ChangeUFOGoalCount(0);

        PlayGameMusic();

        yield return new WaitForSeconds(1.5f);

        UIManager.getInstance.ShowTutoObject(15);

        UIManager.getInstance.SetActiveBlackFrame(false);

        // Steps 42 and 43 are each raised by other code after each UFO round. This coroutine only
        // waits for them.
        while (tutorialStep < 42)
            yield return delayWait;

        UIManager.getInstance.HideTutoObject();

        yield return new WaitForSeconds(1.5f);

        StartCoroutine(CreateTutorialUFONBalls(4));

        yield return new WaitForSeconds(1.5f);

        UIManager.getInstance.ShowTutoObject(16);
        UIManager.getInstance.SetActiveBlackFrame(false);

        while (tutorialStep < 43)
            yield return delayWait;

        UIManager.getInstance.HideTutoObject();

        yield return new WaitForSeconds(1.5f);

        // The UFO is created with a maximum HP of 9. It sits at the top centre, with three bombs
        // spread 0.7 units apart at the same height.
        ufoHpMax = 9;
        Ball ufoBall = CreateUFOBall(0);
        ufoBall.transform.localPosition = new Vector2(0.0f, 4.0f);

        yield return new WaitForSeconds(0.5f);

        Ball findBall = null;

        CreateBomb(new Vector2(-0.7f, 4.0f), DataMaster.BombType.BombS);
        CreateBomb(new Vector2(0.0f, 4.0f), DataMaster.BombType.BombM);
        CreateBomb(new Vector2(0.7f, 4.0f), DataMaster.BombType.BombL);

        yield return new WaitForSeconds(1.5f);

        UIManager.getInstance.ShowTutoObject(17);
        UIManager.getInstance.SetActiveBlackFrame(false);

        // Finds the first live bomb in ballList so the hand can point at it and follow it while it
        // moves.
        for (int i = 0; i < ballList.Count; i++)
        {
            if (ballList[i].BallType == DataMaster.BallType.Bomb && !ballList[i].IsDead)
            {
                findBall = ballList[i];
                break;
            }
        }

        if (findBall)
        {
            UIManager.getInstance.PlayTutorialHandClick(UIManager.getInstance.ChangeUIVector(findBall.transform.position));
        }


        // The hand follows the bomb that was found until another part of the game raises the step.
        // This repeats for steps 44, 45 and 46, once per bomb.
        while (tutorialStep < 44)
        {
            if (findBall)
                UIManager.getInstance.SetPositionTutorialHandClick(UIManager.getInstance.ChangeUIVector(findBall.transform.position));
            yield return delayWait;
        }

        // findBall is not cleared before this search, so if no live bomb is found it still holds
        // the previous ball.
        for (int i = 0; i < ballList.Count; i++)
        {
            if (ballList[i].BallType == DataMaster.BallType.Bomb && !ballList[i].IsDead)
            {
                findBall = ballList[i];
                break;
            }
        }

        if (findBall)
        {
            UIManager.getInstance.PlayTutorialHandClick(UIManager.getInstance.ChangeUIVector(findBall.transform.position));
        }


        while (tutorialStep < 45)
        {
            if (findBall)
                UIManager.getInstance.SetPositionTutorialHandClick(UIManager.getInstance.ChangeUIVector(findBall.transform.position));
            yield return delayWait;
        }

        for (int i = 0; i < ballList.Count; i++)
        {
            if (ballList[i].BallType == DataMaster.BallType.Bomb && !ballList[i].IsDead)
            {
                findBall = ballList[i];
                break;
            }
        }

        if (findBall)
        {
            UIManager.getInstance.PlayTutorialHandClick(UIManager.getInstance.ChangeUIVector(findBall.transform.position));
        }


        while (tutorialStep < 46)
        {
            if (findBall)
                UIManager.getInstance.SetPositionTutorialHandClick(UIManager.getInstance.ChangeUIVector(findBall.transform.position));
            yield return delayWait;
        }

        // After the third bomb step, a fixed 3000 points are added and the panel is hidden.
        AddScore(3000);

        UIManager.getInstance.HideTutoObject();

        yield return new WaitForSeconds(0.5f);

        UIManager.getInstance.SetActiveBlackFrame(true);

        findBall = null;

        for (int i = 0; i < ballList.Count; i++)
        {
            if (ballList[i].BallType == DataMaster.BallType.UFO && !ballList[i].IsDead)
            {
                findBall = ballList[i];
                break;
            }
        }

        if (findBall)
        {
            // 99 damage is more than the UFO's HP maximum of 9, so the first live UFO is finished
            // off to end the tutorial.
            DamageToUFO(findBall, 99);
        }
        isTutorialMission = false;
    }
}
