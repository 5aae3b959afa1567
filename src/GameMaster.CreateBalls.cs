using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class GameMaster : MonoBehaviour
{
    /// <summary>
    /// Builds the board of the current mission step from the stage data. A new board (the first
    /// step, or any step of stage 1, which empties its board for the tutorial) is dealt whole into
    /// the spawn lattice; a later step keeps the balls it inherits and deals only the balls it adds.
    /// The step's obstacles then go onto plain balls inside the sectors their masks open: pieces of
    /// their own (jails, the first UFO, the first time bomb, reapers, rocks, boxes, snowballs) take
    /// a ball's place, and covers (ice, frogs, webs, jelly) are laid over a ball, which keeps its
    /// colour and number. Every count comes from DBManager for this step, most of them as the
    /// Reset*TargetCount methods in Init kept them. The boss mask is left alone: StartProcess places
    /// the boss itself once the board stands.
    /// </summary>
    private IEnumerator CreateBalls()
    {
        int stageNum = PlayerInfoManager.getInstance.StageNum;
        WaitForSeconds delay = new WaitForSeconds(0.0f);

        // Balls a tutorial points at by number; no obstacle takes or covers them, so the tutorial
        // finds them plain and in the colour it links.
        List<Ball> keepBalls = new List<Ball>();
        // The slot a tutorial gives to the first UFO-type piece, which it finds by ufoIndex 0.
        Ball ufoSlotBall = null;
        // A new board is still behind the black frame; changes to a board in play are marked.
        bool isNewBoard = ballList.Count == 0;
        bool isShowChange = !isNewBoard;
        Ball target = null;

        if (isNewBoard)
        {
            // These stages' tutorials point at balls by number: 2 to 8 is the bottom row, 9 to 15
            // the row above, and so on. Their slots get fixed types here, from ball number 2 on:
            // the group to link is Yellow, End leaves a slot to the stage's colours and UFO keeps
            // it for the first UFO-type piece.
            const int Y = (int)DataMaster.BallType.Yellow;
            const int G = (int)DataMaster.BallType.Green;
            const int U = (int)DataMaster.BallType.UFO;
            const int E = (int)DataMaster.BallType.End;
            int[] tutorialBoard = new int[0];

            switch (stageNum)
            {
                // PlayTutorialFirst links 9 to 11, then the bottom row: two groups, one after the
                // other, so each has a colour of its own.
                case 1:     tutorialBoard = new int[] { Y, Y, Y, Y, Y, Y, Y, G, G, G };            break;
                // PlayTutorialUFOFirst links the UFO into 7 to 2; the UFO stands where 8 would be.
                case 9:     tutorialBoard = new int[] { Y, Y, Y, Y, Y, Y, U };                     break;
                // PlayTutorialBombFirst: the bottom row, seven for the first bomb.
                case 11:    tutorialBoard = new int[] { Y, Y, Y, Y, Y, Y, Y };                     break;
                // PlayTutorialCrossBombFirst: the bottom row and 15 above its end, eight for a
                // BombM.
                case 22:    tutorialBoard = new int[] { Y, Y, Y, Y, Y, Y, Y, E, E, E, E, E, E, Y }; break;
                // PlayTutorialWebFirst links 4 to 2.
                case 26:    tutorialBoard = new int[] { Y, Y, Y };                                 break;
                // PlayTutorialJailFirst links the jail into 4 to 2; the jail stands where 5 would be.
                case 31:    tutorialBoard = new int[] { Y, Y, Y, U };                              break;
            }

            List<DataMaster.BallType> tutorialTypes = GetTutorialBallList(tutorialBoard);

            for (int i = 0; i < tutorialTypes.Count; i++)
            {
                Ball ball = CreateTypeBall((int)tutorialTypes[i] < 5 ? tutorialTypes[i] : GetRandomBallType(false));
                ballList.Add(ball);

                if (tutorialTypes[i] == DataMaster.BallType.UFO)
                    ufoSlotBall = ball;
                if (tutorialTypes[i] != DataMaster.BallType.End)
                    keepBalls.Add(ball);

                // A zero-second wait resumes on a later frame, so these appear one per frame.
                yield return delay;
            }

            // The rest is dealt at random by the stage's colour weights. Dealt in turn (as
            // CreateRandomBall's first set does) along the 7-column lattice, no two neighbours
            // would ever share a colour.
            CreateNormalBalls(totalBallCount - ballList.Count);
        }
        else
        {
            // Only the balls this step adds; StartProcess waits longer when there are any.
            int addCount = totalBallCount - DBManager.getInstance.GetBallCount(stageNum, missionStep - 1);
            if (addCount > 0)
                yield return StartCoroutine(AddBalls(addCount));
        }

        // Jails (locked UFOs) by colour. The tutorial slot goes to the first jail.
        for (int i = 0; i < jailGoalCounts.Length; i++)
        {
            for (int j = 0; j < jailGoalCounts[i]; j++)
            {
                target = ufoSlotBall ? ufoSlotBall : PickConvertibleBall(IsInConvertibleSectorJail, keepBalls);
                ufoSlotBall = null;
                if (!target)
                    break;

                Ball jail = CreateUFOBall(i);
                if (!jail)
                    break;

                // CreateUFOBall counts every piece against the UFO queue, and a jail is not one.
                leftUFOCountAll++;
                // The stage data has no lock count, so the jail takes InitJailBall's three locks.
                jail.InitJailBall(0);
                ChangeUFOHpUI(jail);
                ReplaceBall(target, jail, isShowChange);
            }
        }

        // Only the first UFO of the queue starts on the board; PlayCreateUFOBall brings the next
        // one each time a UFO breaks.
        if (ufoEntry.Count > 0)
        {
            target = ufoSlotBall ? ufoSlotBall : PickConvertibleBall(IsInConvertibleSectorUFO, keepBalls);
            if (target)
            {
                int ufoTypeIndex = ufoEntry[0];
                ufoEntry.RemoveAt(0);
                ReplaceBall(target, CreateUFOBall(ufoTypeIndex), isShowChange);
            }
        }

        // The stage data keeps each band's countdown after the fifteen time bomb counts; nothing
        // else sets bombCountDown, which PlayCreateLeftTBombBall also reads.
        for (int i = 0; i < bombCountDown.Length && 15 + i < timeBombGoalCounts.Length; i++)
        {
            bombCountDown[i] = timeBombGoalCounts[15 + i];
        }

        // Likewise only the first time bomb starts on the board, inside the mask of its band
        // (types 0-4, 5-9, 10-14); PlayCreateLeftTBombBall brings the rest.
        if (timeBombEntry.Count > 0)
        {
            int band = timeBombEntry[0] / 5;

            switch (band)
            {
                case 0: target = PickConvertibleBall(IsInConvertibleSectorTimeBomb1, keepBalls); break;
                case 1: target = PickConvertibleBall(IsInConvertibleSectorTimeBomb2, keepBalls); break;
                default: target = PickConvertibleBall(IsInConvertibleSectorTimeBomb3, keepBalls); break;
            }

            if (target)
            {
                int timeBombTypeIndex = timeBombEntry[0];
                timeBombEntry.RemoveAt(0);

                Ball timeBomb = CreateTBombBall(timeBombTypeIndex, bombCountDown[band]);
                if (timeBomb)
                {
                    tBombList.Add(timeBomb);
                    ReplaceBall(target, timeBomb, isShowChange);
                }
            }
        }

        // A reaper holds every colour on the board, so each colour can be linked to it once to
        // free it. It shares the jail mask, since it carries the jail marks.
        bool[] isMarked = new bool[5];
        for (int i = 0; i < ballList.Count; i++)
        {
            if (ballList[i] && (int)ballList[i].BallType < isMarked.Length)
                isMarked[(int)ballList[i].BallType] = true;
        }

        for (int i = 0; i < leftReaperCount; i++)
        {
            target = PickConvertibleBall(IsInConvertibleSectorJail, keepBalls);
            if (!target)
                break;

            Ball reaper = CreateReaperBall(i, isMarked);
            if (!reaper)
                break;

            ballList.Add(reaper);
            reaperList.Add(reaper);
            ReplaceBall(target, reaper, isShowChange);
        }

        // Rocks and boxes start whole (hp 2, as InitBatBoxBall makes a box); the data gives only
        // how many. Plain rocks use the Box mask, bat and ghost boxes masks of their own.
        for (int i = 0; i < rockGoalCount; i++)
        {
            target = PickConvertibleBall(IsInConvertibleSectorBatBox, keepBalls);
            if (!target)
                break;

            ReplaceBall(target, CreateRockBall(2), isShowChange);
        }

        for (int i = 0; i < batGoalCount; i++)
        {
            target = PickConvertibleBall(IsInConvertibleSectorBat, keepBalls);
            if (!target)
                break;

            Ball batBox = CreateRockBall(2);
            if (batBox)
                batBox.InitBatBoxBall(2, 1);
            ReplaceBall(target, batBox, isShowChange);
        }

        for (int i = 0; i < ghostGoalCount; i++)
        {
            target = PickConvertibleBall(IsInConvertibleSectorGhost, keepBalls);
            if (!target)
                break;

            Ball ghostBox = CreateRockBall(2);
            if (ghostBox)
                ghostBox.InitBatBoxBall(2, 2);
            ReplaceBall(target, ghostBox, isShowChange);
        }

        // Snowballs have no count in the stage data: each sector the snow mask opens gets one.
        int snowCount = 0;
        for (int i = 0; i < convertibleSectorSnowBall.Length; i++)
        {
            if (convertibleSectorSnowBall[i])
                snowCount++;
        }

        for (int i = 0; i < snowCount; i++)
        {
            target = PickConvertibleBall(IsInConvertibleSectorSnowBall, keepBalls);
            if (!target)
                break;

            ReplaceBall(target, CreateSnowBall(), isShowChange);
        }

        // Ice in three strengths, hp 0 to 2, one mask each. ResetIceTargetCount has already
        // counted them into leftIceCount.
        int[] iceCounts = DBManager.getInstance.GetIceCount(stageNum, missionStep);
        Func<Ball, bool>[] iceSectors = { IsInConvertibleSectorIce1, IsInConvertibleSectorIce2, IsInConvertibleSectorIce3 };
        for (int k = 0; k < iceSectors.Length; k++)
        {
            for (int i = 0; i < iceCounts[k]; i++)
            {
                target = PickConvertibleBall(iceSectors[k], keepBalls);
                if (!target)
                    break;

                target.ChangeIceBlock(k);
                rockList.Add(target);
                iceList.Add(target);
                if (isShowChange)
                    ShowSeedHitEffect(target);
            }
        }

        // Frogs of types 1 to 3, one mask each, already counted into leftFrogCount.
        int[] frogCounts = DBManager.getInstance.GetFrogCount(stageNum, missionStep);
        Func<Ball, bool>[] frogSectors = { IsInConvertibleSectorFrog1, IsInConvertibleSectorFrog2, IsInConvertibleSectorFrog3 };
        for (int k = 0; k < frogSectors.Length; k++)
        {
            for (int i = 0; i < frogCounts[k]; i++)
            {
                target = PickConvertibleBall(frogSectors[k], keepBalls);
                if (!target)
                    break;

                target.AddFrog(k + 1);
                frogList.Add(target);
                if (isShowChange)
                    ShowSeedHitEffect(target);
            }
        }

        for (int i = 0; i < leftWebCount; i++)
        {
            target = PickConvertibleBall(IsInConvertibleSectorSpiderWeb, keepBalls);
            if (!target)
                break;

            target.AddWeb();
            webList.Add(target);
            if (isShowChange)
                ShowSeedHitEffect(target);
        }

        for (int i = 0; i < jellyGoalCount; i++)
        {
            target = PickConvertibleBall(IsInConvertibleSectorJelly, keepBalls);
            if (!target)
                break;

            target.AddCover();
            jellyList.Add(target);
            if (isShowChange)
                ShowSeedHitEffect(target);
        }
    }

    /// <summary>
    /// A random plain ball (a colour with nothing on it) inside the sectors a mask opens, or null
    /// when there is none. Sectors go by ball number, so on a later step only balls still where
    /// they were dealt count; balls dealt later are numbered past the 2 to 50 the sectors cover.
    /// </summary>
    private Ball PickConvertibleBall(Func<Ball, bool> isInSector, List<Ball> keepBalls)
    {
        List<Ball> balls = new List<Ball>();

        for (int i = 0; i < ballList.Count; i++)
        {
            Ball ball = ballList[i];

            if (!ball || ball.IsDead || (int)ball.BallType >= 5 || ball.Hp != 0 || keepBalls.Contains(ball))
                continue;

            if (isInSector(ball))
                balls.Add(ball);
        }

        if (balls.Count == 0)
            return null;

        return balls[rand.Next(0, balls.Count)];
    }

    /// <summary>
    /// Puts a new piece in a plain ball's place. The ball goes straight back to the pool rather
    /// than through DestroyBall, as it was never played.
    /// </summary>
    private void ReplaceBall(Ball ball, Ball piece, bool isShowChange)
    {
        if (!piece)
            return;

        piece.transform.localPosition = ball.transform.localPosition;
        ReturnBall(ball);

        if (isShowChange)
            ShowSeedHitEffect(piece);
    }
}
