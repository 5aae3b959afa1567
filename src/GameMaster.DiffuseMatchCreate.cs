/*
 * Handles the board's spreading, matching and spawning. After a turn, frogs and ice spread onto
 * adjacent plain colour balls, and so do blocks from a Water or Ice boss, one ball at a time, with
 * the goal counters rising and a release effect playing. Matches are found by recursive flood
 * fills over overlap circles on layer mask 256: recommandList holds the group to glow,
 * recommandListTemp a second group for comparison, and checkList the balls already chained, which
 * never join a group. Boss, link, drop, reaper and colour balls are popped from ballPool and
 * initialised here. Random colours come from ballTypePerList, or from ballTypeNumList counts for
 * the first set. The bomb helpers keep selectBomb in step with four area prefabs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;
using System.Linq;
using System;

public partial class GameMaster : MonoBehaviour {
	//---------------------------------------
	// 프롭 기능 작동
	private void DiffuseFrog() {
		// 프롭을 사용 중인지 체크!
		bool isCheckedFrog1 = false;
		bool isCheckedFrog2 = false;
		bool isCheckedFrog3 = false;

		bool isFrogGenerateAll = false;

		// Spreading stops once the stage is clear. Otherwise each frog type still on the board
		// gets at most one new frog per call, types tried in order 1, 2, 3.
		if(isStageClear)
			return;

		// 이전 작동 기록을 확인!
		for(int i=0 ; i<frogList.Count ; i++) {
			// frogList records every ball that was given a frog here. A type found nowhere in it
			// is treated as absent and does not spread on this call.
			if(!isCheckedFrog1 && frogList[i].frogType == 1)
				isCheckedFrog1 = true;
			if(!isCheckedFrog2 && frogList[i].frogType == 2)
				isCheckedFrog2 = true;
			if(!isCheckedFrog3 && frogList[i].frogType == 3)
				isCheckedFrog3 = true;

			if(isCheckedFrog1 && isCheckedFrog2 && isCheckedFrog3)
				break;
		}

		IEnumerator<Ball> iterator = ballList.GetEnumerator();

		// 색 돌아가는 순서
		// 녹색1 -> 녹색2 -> 녹색3 -> 돌입 -> 주황색1 -> 주황색2 -> 돌입 -> 보라색1 -> 돌입
		for(int i = 1 ; i < 4 ; i++) {
			// 프로그 종류별 카운터 확인!
			switch(i) {
				// Type 1 spreads on every third call while present. frogCounter1 goes from 0 to 1
				// and then to 2 over two calls that skip; on the third call it is 2, resets to 0
				// and falls through to spreading. An absent type resets its counter, so its cycle
				// restarts when it reappears.
				case 1:
					if(!isCheckedFrog1) {
						frogCounter1 = 0;

						continue;
					}

					if(frogCounter1 < 2) {
						frogCounter1++;

						continue;
					}

					frogCounter1 = 0;
				break;
				// Type 2 uses the same scheme with a limit of 1, so it spreads every second call
				// while present.
				case 2:
					if(!isCheckedFrog2) {
						frogCounter2 = 0;

						continue;
					}

					if(frogCounter2 < 1) {
						frogCounter2++;

						continue;
					}

					frogCounter2 = 0;
				break;
				// Type 3 has no counter and spreads on every call while present.
				case 3:
					if(!isCheckedFrog3)
						continue;
				break;
			}

			// Reset for each type, so one type's placement does not skip the search for the next
			// type.
			isFrogGenerateAll = false;

			// 프로그 확인!
			iterator = ballList.GetEnumerator();
			while(iterator.MoveNext()) {
				// First pass: only a living ball that carries a frog of this same type may be the
				// source, so a new frog appears next to one of its own kind when possible.
				if(iterator.Current != null && iterator.Current.BallType <= DataMaster.BallType.UFO && iterator.Current.Hp > 0 && iterator.Current.frogType == i) {
					Collider2D[] cols = Physics2D.OverlapCircleAll(iterator.Current.transform.position, 0.875f, 256);

					for(int j = 0 ; j < cols.Length ; j++) {
						Ball ball = cols[j].gameObject.GetComponent<Ball>();
						// A target must be a living, unmarked colour ball with Hp below 1: a frog on a
						// bomb or on ice could never be linked off, and the goal never met.
						if(ball != null && !ball.IsDead && !ball.IsMarked && (int)ball.BallType < 5 && ball.Hp < 1) {
							ball.AddFrog(i, true);
							// A type 2 frog starts with turn 1, and types 1 and 3 start with turn
							// 2.
							ball.SetFrogTurn(i == 2 ? 1 : 2);

							frogList.Add(ball);
							leftFrogCount++;
							// leftFrogCount grows with each new frog, so the goal shown in the UI
							// stays in step with frogList.
							UIManager.getInstance.ChangeFrogGoalCount(leftFrogCount, true);

							UIManager.getInstance.ShowReleaseEffect(iterator.Current, ball, false, true);

							isFrogGenerateAll = true;
							break;
						}
					}
				}

				// One frog per type: the first placement ends the walk over ballList.
				if(isFrogGenerateAll)
					break;
			}

			// 생성이 안됨 (우선순위1에서 놓친 것을 찾기 위해서)
			if(!isFrogGenerateAll) {
				// Second pass: any living ball up to UFO may be the source, whatever frog it
				// carries.
				iterator = ballList.GetEnumerator();
				while(iterator.MoveNext()) {
					if(iterator.Current != null && iterator.Current.BallType <= DataMaster.BallType.UFO && iterator.Current.Hp > 0) {
						Collider2D[] cols = Physics2D.OverlapCircleAll(iterator.Current.transform.position, 0.875f, 256);

						for(int j = 0 ; j < cols.Length ; j++) {
							Ball ball = cols[j].gameObject.GetComponent<Ball>();
							if(ball != null && !ball.IsDead && !ball.IsMarked && (int)ball.BallType < 5 && ball.Hp < 1) {
								ball.AddFrog(i, true);
								ball.SetFrogTurn(i == 2 ? 1 : 2);

								frogList.Add(ball);
								leftFrogCount++;
								UIManager.getInstance.ChangeFrogGoalCount(leftFrogCount, true);

								UIManager.getInstance.ShowReleaseEffect(iterator.Current, ball, false, true);

								isFrogGenerateAll = true;
								break;
							}
						}
					}

					if(isFrogGenerateAll)
						break;
				}
			}

			// 생성이 안됨 (블록이 한 개만 남아서 마지막 라인에 블록이 생성되게 하기 위해서)
			if(!isFrogGenerateAll) {
				// The third pass drops the Hp check on the source, so a ball with Hp 0 or less can
				// still seed a neighbour. If this pass also finds nothing, no frog of this type
				// appears on this call.
				iterator = ballList.GetEnumerator();
				while(iterator.MoveNext()) {
					if(iterator.Current != null && iterator.Current.BallType <= DataMaster.BallType.UFO) {
						Collider2D[] cols = Physics2D.OverlapCircleAll(iterator.Current.transform.position, 0.875f, 256);

						for(int j = 0 ; j < cols.Length ; j++) {
							Ball ball = cols[j].gameObject.GetComponent<Ball>();
							if(ball != null && !ball.IsDead && !ball.IsMarked && (int)ball.BallType < 5 && ball.Hp < 1) {
								ball.AddFrog(i, true);
								ball.SetFrogTurn(i == 2 ? 1 : 2);

								frogList.Add(ball);
								leftFrogCount++;
								UIManager.getInstance.ChangeFrogGoalCount(leftFrogCount, true);

								UIManager.getInstance.ShowReleaseEffect(iterator.Current, ball, false, true);

								isFrogGenerateAll = true;
								break;
							}
						}
					}

					if(isFrogGenerateAll)
						break;
				}
			}
		}
	}
	// 얼음 기능 작동
	private void DiffuseIce() {
		// 얼음이 존재하는지 우선으로 확인!
		if(iceList.Count == 0)
			return;

		if(isStageClear)
			return;

		// Ice balls are scanned in list order. The first one with an eligible neighbour freezes it
		// and the loop ends, so at most one ball freezes per call.
		IEnumerator<Ball> iterator = iceList.GetEnumerator();
		Ball createBall = null;

		while(iterator.MoveNext()) {
			if(iterator.Current == null)
				continue;

			// Snowballs in iceList never act as a source.
			if(iterator.Current.isSnowBall)
				continue;

			Collider2D[] cols = Physics2D.OverlapCircleAll(iterator.Current.transform.position, 0.875f, 256);

			createBall = null;

			for(int i = 0 ; i < cols.Length ; i++) {
				Ball ball = cols[i].gameObject.GetComponent<Ball>();

				// Only a colour ball freezes: ice already frozen (the spreading ball itself among
				// them) would count twice, and the goal could never reach zero.
				if(ball != null && !ball.IsDead && !ball.IsMarked && (int)ball.BallType < 5 && ball.Hp < 1) {
					createBall = ball;

					break;
				}
			}

			if(createBall != null) {
				// The new ice ball joins rockList as well as iceList, so later calls can spread
				// from it too; leftIceCount and the UI goal rise by one.
				createBall.ChangeIceBlock(0, true);
				rockList.Add(createBall);
				iceList.Add(createBall);
				leftIceCount++;
				UIManager.getInstance.ChangeIceGoalCount(leftIceCount, true);

				UIManager.getInstance.ShowReleaseEffect(iterator.Current, createBall, false, true);
				break;
			}
		}
	}
	// 프롭 + 얼음
	private void DiffuseBlockFromBoss() {
		if(bossBall == null)
			return;

		if(isStageClear)
			return;

		// 블록을 생성하기 위한 준비가 완료되었는지 체크!
		switch(bossBall.bossType) {
			// 보스 타입이 일반인 경우 블록 생성 없음!
			case DataMaster.BossType.Normal: return;
			// Water and Ice bosses spread on every second call. The first call sets bossCounter to
			// 1, changes the face and returns; the second reaches 2, resets to 0, restores the
			// face and goes on to spread. A Normal boss never spreads.
			case DataMaster.BossType.Water:
			case DataMaster.BossType.Ice: 
				bossCounter++;

				// 블록 생성 카운터 증가
				if(bossCounter < 2) {
					if(bossCounter == 1)
						bossBall.ChangeBossFace(true, bossBall.bossType);
					return;
				}
				// 블록 생성 카운터
				else {
					bossCounter = 0;

					bossBall.ChangeBossFace(false, bossBall.bossType);
				}
				// 추가적으로, 보스 타입이 프로그와 얼음의 경우 처리
				break;
		}

		// The wider radius of 1.3125 reaches the balls around the boss. The first living, unmarked
		// ball up to UFO with Hp below 1 gets the block, and the loop ends, so one block is placed
		// per spread.
		Collider2D[] cols = Physics2D.OverlapCircleAll(bossBall.transform.position, 1.3125f, 256);

		for(int i = 0 ; i < cols.Length ; i++) {
			Ball ball = cols[i].gameObject.GetComponent<Ball>();

			if(ball != null && !ball.IsDead && !ball.IsMarked && ball.BallType <= DataMaster.BallType.UFO && ball.Hp < 1) {
				// 얼음 보스 타입인 경우
				if(bossBall.bossType == DataMaster.BossType.Ice) {
					ball.ChangeIceBlock(0, true);
					rockList.Add(ball);
					iceList.Add(ball);
					leftIceCount++;
					UIManager.getInstance.ChangeIceGoalCount(leftIceCount, true);

					UIManager.getInstance.ShowReleaseEffect(bossBall, ball, false, true);
					break;
				}
				// 프로그 보스 타입인 경우 = 녹색으로만 생성됨!
				else if(bossBall.bossType == DataMaster.BossType.Water) {
					ball.AddFrog(1, true);
					// The turn is derived from frogCounter1: a value of 0 gives turn 2, 1 gives 0,
					// and 2 gives 1.
					ball.SetFrogTurn(frogCounter1 == 0 ? 2 : frogCounter1 - 1);

					frogList.Add(ball);
					leftFrogCount++;
					UIManager.getInstance.ChangeFrogGoalCount(leftFrogCount, true);

					UIManager.getInstance.ShowReleaseEffect(bossBall, ball, false, true);
					break;
				}
			}
		}
	}

	private void CancelAttackBoss() {
		// Clears the boss target flag and its glow. CheckAllAttackBoss calls this first, so a
		// target from the previous chain does not stay lit.
		isTargetBoss = false;
		if(bossBall != null)
			bossBall.HideGlowEffect(false);
	}

	private void CancelAttackRock() {
		// Unlights every rock picked by the last check, then empties the list so the next check
		// starts fresh.
		for(int i = 0 ; i < rockCheckList.Count ; i++)
			rockCheckList[i].HideGlowEffect(false);

		rockCheckList.Clear();
	}

	private void CancelAttackSeed() {
		for(int i = 0 ; i < seedCheckList.Count ; i++)
			seedCheckList[i].HideGlowEffect(false);

		seedCheckList.Clear();
	}

	private void CheckAllAttackBoss() {
		// Each CheckAll method first undoes the previous highlight, then tests every chained ball
		// only when checkList holds at least three. With two or fewer, nothing stays targeted.
		CancelAttackBoss();

		if(checkList.Count >= 3) {
			for(int i = 0 ; i < checkList.Count ; i++)
				CheckAttackBoss(checkList[i]);
		}
	}

	private void CheckAllAttackRock() {
		CancelAttackRock();

		if(checkList.Count >= 3) {
			for(int i = 0 ; i < checkList.Count ; i++)
				CheckAttackRock(checkList[i]);
		}
	}

	private void CheckAllAttackSeed() {

		CancelAttackSeed();

		if(checkList.Count >= 3) {

			for(int i = 0 ; i < checkList.Count ; i++)
				CheckAttackSeed(checkList[i]);

		}
	}

	private void FindMatchBalls(Ball ball, bool isGlowImmediately) {
		if(ball == null)
			return;

		// recommandList is rebuilt on each call, because StartFindMatchBalls only ever adds to it.
		recommandList.Clear();

		StartFindMatchBalls(ball, isGlowImmediately);
	}

	private void StartFindMatchBalls(Ball ball, bool isGlowImmediately) {
		if(ball == null)
			return;

		if(isGlowImmediately)
			ball.ShowGlowEffect(false);

		// Adding the ball before scanning its neighbours marks it as visited, so the recursion
		// reaches each ball once and ends.
		recommandList.Add(ball);
		
		// Neighbours are the balls whose colliders overlap a circle of radius 0.875 on layer mask
		// 256.
		Collider2D[] cols = Physics2D.OverlapCircleAll(ball.transform.position, 0.875f, 256);

		for(int i = 0 ; i < cols.Length ; i++)
		{
			Ball findBall = cols[i].gameObject.GetComponent<Ball>();

			// Balls already in checkList are skipped, as are bombs, bosses, drops, rocks and any
			// ball flagged isBatBox, isIceBall, isGhostBox or isSnowBall.
			if(findBall != null && !findBall.IsDead && !recommandList.Contains(findBall) && !checkList.Contains(findBall) && findBall.BallType != DataMaster.BallType.Bomb && findBall.BallType != DataMaster.BallType.Boss && findBall.BallType != DataMaster.BallType.Drop && findBall.BallType != DataMaster.BallType.Rock && !findBall.isBatBox && !findBall.isIceBall && !findBall.isGhostBox && !findBall.isSnowBall)
			{
				bool isMatched = false;

				// Each test compares the neighbour with the ball just reached, not with the start
				// ball. So a plain Link ball bridges colours: from colour A a Link neighbour
				// matches, and from that Link a colour B neighbour matches too.
				if(ball.BallType == findBall.BallType && ball.BallType != DataMaster.BallType.UFO && ball.BallType != DataMaster.BallType.Link)
				{
					isMatched = true;
				}
				else if(ball.BallType == DataMaster.BallType.Link && !ball.isReaperBall && !findBall.isReaperBall)
				{
					isMatched = true;
				}
				else if(findBall.BallType == DataMaster.BallType.Link && !findBall.isReaperBall && !ball.isReaperBall)
				{
					isMatched = true;
				}
				else if(findBall.BallType < DataMaster.BallType.UFO && ball.BallType == DataMaster.BallType.Link && ball.isReaperBall && ball.isJailComp.Length > System.Convert.ToInt32(findBall.BallType) && !ball.isJailComp[System.Convert.ToInt32(findBall.BallType)] && (checkList.Count <= 0 || (checkList.Count > 0 && (checkList[0].BallType == findBall.BallType || (checkList[0].BallType == DataMaster.BallType.UFO && checkList[0].UFOType == findBall.BallType) || (checkList[0].isReaperBall && findBall.BallType < DataMaster.BallType.UFO && checkList[0].isJailComp.Length > System.Convert.ToInt32(findBall.BallType) && !checkList[0].isJailComp[System.Convert.ToInt32(findBall.BallType)] && (checkList.Count == 1 || (checkList.Count > 1 && checkList[1].BallType == findBall.BallType)))))))
				{
					// A reaper Link accepts a colour whose isJailComp slot is still false. Once a
					// chain exists, that colour must also agree with checkList[0]: its colour, its
					// UFOType, or an open slot if it is a reaper, then checkList[1] when present.
					isMatched = true;
				}
				else if(findBall.BallType == DataMaster.BallType.Link && findBall.isReaperBall && ball.BallType < DataMaster.BallType.UFO && findBall.isJailComp.Length > System.Convert.ToInt32(ball.BallType) && !findBall.isJailComp[System.Convert.ToInt32(ball.BallType)])
				{
					// The reverse step, from a colour to a reaper Link, needs only the open slot
					// and no agreement with checkList.
					isMatched = true;
				}
				else if(findBall.BallType == DataMaster.BallType.UFO && ball.BallType == DataMaster.BallType.UFO && ball.UFOType == findBall.UFOType)
				{
					// Two UFOs match only with equal UFOType. A UFO matches a colour equal to its
					// UFOType, or a reaper Link whose slot for that type is still open.
					isMatched = true;
				}
				else if(ball.BallType == DataMaster.BallType.UFO && findBall.BallType != DataMaster.BallType.UFO && (findBall.BallType == ball.UFOType || (findBall.BallType == DataMaster.BallType.Link && findBall.isReaperBall && findBall.isJailComp.Length > System.Convert.ToInt32(ball.UFOType) && !findBall.isJailComp[System.Convert.ToInt32(ball.UFOType)])))
				{
					isMatched = true;
				}
				else if(findBall.BallType == DataMaster.BallType.UFO && ball.BallType != DataMaster.BallType.UFO && (ball.BallType == findBall.UFOType || (ball.BallType == DataMaster.BallType.Link && ball.isReaperBall && ball.isJailComp.Length > System.Convert.ToInt32(findBall.UFOType) && !ball.isJailComp[System.Convert.ToInt32(findBall.UFOType)])) && (checkList.Count <= 0 || (checkList.Count > 0 && (checkList[0].BallType == findBall.UFOType || (checkList[0].BallType == DataMaster.BallType.UFO && checkList[0].UFOType == findBall.UFOType) || (checkList[0].isReaperBall && findBall.UFOType < DataMaster.BallType.UFO && checkList[0].isJailComp.Length > System.Convert.ToInt32(findBall.UFOType) && !checkList[0].isJailComp[System.Convert.ToInt32(findBall.UFOType)] && (checkList.Count == 1 || (checkList.Count > 1 && checkList[1].BallType == findBall.UFOType)))))))
				{
					// A UFO reached from a colour or reaper ball must pass the same checkList
					// agreement as the reaper rule, using the UFO's UFOType.
					isMatched = true;
				}

				if(isMatched)
					StartFindMatchBalls(findBall, isGlowImmediately);
			}
		}
	}

	private bool IsMatchedBalls(Ball ball)
	{
		if(ball == null)
			return false;

		// This is the same flood fill as FindMatchBalls, but it fills recommandListTemp, so the
		// group in recommandList is left untouched.
		recommandListTemp.Clear();

		return StartIsMatchedBalls(ball);
	}

	private bool StartIsMatchedBalls(Ball ball)
	{
		if(ball == null)
			return false;

		recommandListTemp.Add(ball);
		
		Collider2D[] cols = Physics2D.OverlapCircleAll(ball.transform.position, 0.875f, 256);

		for(int i = 0 ; i < cols.Length ; i++)
		{
			Ball findBall = cols[i].gameObject.GetComponent<Ball>();

			if(findBall != null && !findBall.IsDead && !recommandListTemp.Contains(findBall) && !checkList.Contains(findBall) && findBall.BallType != DataMaster.BallType.Bomb && findBall.BallType != DataMaster.BallType.Boss && findBall.BallType != DataMaster.BallType.Drop && findBall.BallType != DataMaster.BallType.Rock && !findBall.isBatBox && !findBall.isIceBall && !findBall.isGhostBox && !findBall.isSnowBall)
			{
				bool isMatched = false;

				if(ball.BallType == findBall.BallType && ball.BallType != DataMaster.BallType.UFO && ball.BallType != DataMaster.BallType.Link)
				{
					isMatched = true;
				}
				else if(ball.BallType == DataMaster.BallType.Link && !ball.isReaperBall && !findBall.isReaperBall)
				{
					isMatched = true;
				}
				else if(findBall.BallType == DataMaster.BallType.Link && !findBall.isReaperBall && !ball.isReaperBall)
				{
					isMatched = true;
				}
				else if(findBall.BallType < DataMaster.BallType.UFO && ball.BallType == DataMaster.BallType.Link && ball.isReaperBall && ball.isJailComp.Length > System.Convert.ToInt32(findBall.BallType) && !ball.isJailComp[System.Convert.ToInt32(findBall.BallType)] && (checkList.Count <= 0 || (checkList.Count > 0 && (checkList[0].BallType == findBall.BallType || (checkList[0].BallType == DataMaster.BallType.UFO && checkList[0].UFOType == findBall.BallType) || (checkList[0].isReaperBall && findBall.BallType < DataMaster.BallType.UFO && checkList[0].isJailComp.Length > System.Convert.ToInt32(findBall.BallType) && !checkList[0].isJailComp[System.Convert.ToInt32(findBall.BallType)] && (checkList.Count == 1 || (checkList.Count > 1 && checkList[1].BallType == findBall.BallType)))))))
				{
					isMatched = true;
				}
				else if(findBall.BallType == DataMaster.BallType.Link && findBall.isReaperBall && ball.BallType < DataMaster.BallType.UFO && findBall.isJailComp.Length > System.Convert.ToInt32(ball.BallType) && !findBall.isJailComp[System.Convert.ToInt32(ball.BallType)])
				{
					isMatched = true;
				}
				else if(findBall.BallType == DataMaster.BallType.UFO && ball.BallType == DataMaster.BallType.UFO && ball.UFOType == findBall.UFOType)
				{
					isMatched = true;
				}
				else if(ball.BallType == DataMaster.BallType.UFO && findBall.BallType != DataMaster.BallType.UFO && (findBall.BallType == ball.UFOType || (findBall.BallType == DataMaster.BallType.Link && findBall.isReaperBall && findBall.isJailComp.Length > System.Convert.ToInt32(ball.UFOType) && !findBall.isJailComp[System.Convert.ToInt32(ball.UFOType)])))
				{
					isMatched = true;
				}
				else if(findBall.BallType == DataMaster.BallType.UFO && ball.BallType != DataMaster.BallType.UFO && (ball.BallType == findBall.UFOType || (ball.BallType == DataMaster.BallType.Link && ball.isReaperBall && ball.isJailComp.Length > System.Convert.ToInt32(findBall.UFOType) && !ball.isJailComp[System.Convert.ToInt32(findBall.UFOType)])) && (checkList.Count <= 0 || (checkList.Count > 0 && (checkList[0].BallType == findBall.UFOType || (checkList[0].BallType == DataMaster.BallType.UFO && checkList[0].UFOType == findBall.UFOType) || (checkList[0].isReaperBall && findBall.UFOType < DataMaster.BallType.UFO && checkList[0].isJailComp.Length > System.Convert.ToInt32(findBall.UFOType) && !checkList[0].isJailComp[System.Convert.ToInt32(findBall.UFOType)] && (checkList.Count == 1 || (checkList.Count > 1 && checkList[1].BallType == findBall.UFOType)))))))
				{
					isMatched = true;
				}

				if(isMatched)
					StartIsMatchedBalls(findBall);
			}
		}

		// True when the group reached from this ball has as many members as the last group found
		// by FindMatchBalls; membership itself is not compared. Inner recursive results are
		// discarded, so only the outermost return counts.
		return recommandListTemp.Count == recommandList.Count;
	}

	private void DestroyMatchBalls(Ball ball)
	{
		if(ball == null)
			return;

		KillBall(ball);

		// Pushing onto deadList before scanning keeps the recursion from returning to this ball.
		// Spreading needs exact BallType equality, so the Link and UFO rules do not apply here,
		// and balls in checkList are left alone.
		deadList.Push(ball);

		Collider2D[] cols = Physics2D.OverlapCircleAll(ball.transform.position, 0.875f, 256);

		for(int i = 0 ; i < cols.Length ; i++)
		{
			Ball findBall = cols[i].gameObject.GetComponent<Ball>();

			if(findBall != null && !findBall.IsDead && findBall.BallType == ball.BallType && !checkList.Contains(findBall) && !deadList.Contains(findBall))
			{
				DestroyMatchBalls(findBall);
			}
		}
	}

	private void ShowSparkEffect(Vector2 pos, DataMaster.BallType type)
	{
		// UFO and later types show no spark.
		if(type >= DataMaster.BallType.UFO)
			return;
		
		GameObject item = sparkPool.Pop();

		// An empty sparkPool shows nothing, and no new object is made.
		if(item == null)
			return;

		BallDestroyEffect effect = item.GetComponent<BallDestroyEffect>();
		
		if(effect != null)
		{
			// The effect is handed sparkPool, and the object is also tracked in destroyEffectList.
			effect.StartDestroyEffect(sparkPool, type);

			effect.transform.position = pos;

			destroyEffectList.Push(item);
		}
	}

	private void GlowMatchBall(Ball ball) {
		FindMatchBalls(ball, true);
	}

	private int GetBallsScore(int matchBallCount)
	{
		int score = 0;

		// Sums the per-ball scores for positions 1 to matchBallCount; a count of zero or less
		// gives 0.
		for(int i = 0 ; i < matchBallCount ; i++)
		{
			score += GetBallScore(i + 1);
		}

		return score;
	}

	private int GetBallScore(int matchIndex)
	{
		// Balls up to matchSuccessCount score 10 each, and each ball past that scores 10 more than
		// the one before. With matchSuccessCount 3 and five balls: 10+10+10+20+30 = 80.
		if(matchIndex > matchSuccessCount)
			return 10 + (10 * (matchIndex - matchSuccessCount));

		return 10;
	}

	// 생성 관련
	private Ball CreateTypeBall(DataMaster.BallType ballType = DataMaster.BallType.Yellow) {
		// Returns null when ballPool yields nothing; a popped object without a Ball component also
		// gives null.
		GameObject go = ballPool.Pop();

		if(go == null)
			return null;

		Ball ball = go.GetComponent<Ball>();

		if(ball != null) {
 			SetBallCreatePos(ball);

			ball.InitBall(ballType, ballCreateCount);
		}

		return ball;
	}

	private Ball CreateRandomBall(bool isFirstSet = false) {
		GameObject go = ballPool.Pop();

		if(go == null)
			return null;

		Ball ball = go.GetComponent<Ball>();
		DataMaster.BallType ballType = DataMaster.BallType.Yellow;

		ballType = GetRandomBallType(isFirstSet);

		// Each random ball uses up one of its type's count, and these counts steer the first-set
		// choice in GetRandomBallType. An index past the array changes nothing.
		if(ballTypeNumList.Length > Convert.ToInt32(ballType)) {
			ballTypeNumList[Convert.ToInt32(ballType)]--;
		}

		if(ball != null) {
			SetBallCreatePos(ball);

			ball.InitBall(ballType, ballCreateCount);
		}

		return ball;
	}

	private DataMaster.BallType GetRandomBallType(bool isFirstSet, DataMaster.BallType denyType = DataMaster.BallType.End) {
		// In debug mode no draw happens and the previous lastBallType is returned.
		if(!isDebugMode) {
			if(isFirstSet) {
				// For the first set, the type with the largest remaining count wins, with the
				// lowest index winning ties. If no count is above 0, lastBallType keeps its old
				// value.
				int ballTypeMax = 0;

				for(int i = 0 ; i < ballTypeNumList.Length ; i ++) {
					if(ballTypeNumList[i] > ballTypeMax) {
						ballTypeMax = ballTypeNumList[i];
						lastBallType = (DataMaster.BallType)i;
					}
				}
			}
			else {
				// randNum runs from 1 to ballTypePerSum + 50, and the first nonzero entry at or
				// above it picks the type. With entries 30, 60, 90 and randNum 45, index 1 wins.
				// If randNum exceeds every entry, lastBallType stays as it was.
				int randNum = rand.Next(1, (ballTypePerSum + 50) + 1);

				for(int i = 0 ; i < ballTypePerList.Length ; i++) {
					if(ballTypePerList[i] != 0 && randNum <= ballTypePerList[i]) {
						if(i == Convert.ToInt32(denyType))
						{
							// Landing on denyType triggers a fresh draw; CheckChangeBall relies on
							// this to move a ball off its own colour.
							lastBallType = GetRandomBallType(isFirstSet, denyType);
						}
						else
						{
							lastBallType = (DataMaster.BallType)i;
						}
						break;

					}
				}
			}
		}
		return lastBallType;
	}

	private Ball CreateBossBall() {
		GameObject go = ballPool.Pop();

		if(go == null)
			return null;

		DataMaster.BossType bossType = DataMaster.BossType.Normal;
		char typeFromDB = DBManager.getInstance.GetBossType(
			PlayerInfoManager.getInstance.StageNum, 
			missionStep
		);

		// Any character other than 'A', 'B' or 'C' leaves the boss Normal.
		switch(typeFromDB) {
			case 'A': bossType = DataMaster.BossType.Normal; break;
			case 'B': bossType = DataMaster.BossType.Water; break;
			case 'C': bossType = DataMaster.BossType.Ice; break;
		}

		DataMaster.BombType bossSpecialType = DataMaster.BombType.End;

		// Only a Normal boss can carry a special bomb type; End means none.
		if(bossType == DataMaster.BossType.Normal) {
			switch(DBManager.getInstance.GetSpecialBossType(
				PlayerInfoManager.getInstance.StageNum, 
				missionStep)
			) {
				case 'A': bossSpecialType = DataMaster.BombType.BombS; break;
				case 'B': bossSpecialType = DataMaster.BombType.BombM; break;
				case 'C': bossSpecialType = DataMaster.BombType.BombL; break;
			}
		}

		Ball ball = go.GetComponent<Ball>();
		if(ball != null) {
			ball.transform.localPosition = new Vector2(0f, 4f);

			ball.InitBoss(bossType, bossSpecialType);
			// The boss HP image is shown and attached only for a boss without a special type.
			objImageBossHp.SetActive(bossSpecialType == DataMaster.BombType.End);
			if(bossSpecialType == DataMaster.BombType.End)
				SetBossHpTarget(ball);
			bossBall = ball;
		}

		// leftBoss drops for every popped object, even one without a Ball component.
		leftBoss--;

		return ball;
	}

	// 색 변경 (무지개, 돌 제외)
	public void CheckChangeBall()
	{
		// Every living ball up to UFO is recoloured. Passing its current type as denyType makes
		// the new type differ whenever the draw lands on an entry.
		IEnumerator<Ball> iterator = ballList.GetEnumerator();

		while(iterator.MoveNext()) {
			if(iterator.Current != null && iterator.Current.BallType <= DataMaster.BallType.UFO && iterator.Current.Hp > 0) {
				iterator.Current.ChangeBallType(GetRandomBallType(false, iterator.Current.BallType));
			}
		}
	}

	private Ball CreateLinkBall() {
		GameObject go = ballPool.Pop();

		if(go == null)
			return null;

		Ball ball = go.GetComponent<Ball>();

		if(ball != null)
		{
			// Link balls start at (0, 4), the same spawn point used for the boss.
			ball.transform.localPosition = new Vector2(0f, 4f);

			ball.InitLink();
		}

		return ball;
	}

	private void CreateWall(int wallCode) {
		string digits = wallCode.ToString();

		Vector3 setPos = Vector3.zero;

		// wallCode is read as seven digits. Digits 1 to 3 pick up to three slots on a 3x3 grid (1 top
		// left to 9 bottom right, 0 for none), and digits 4 to 6 give the wall type for each slot
		// in order. Digit 0 is ignored. Example 1159321: slot 1 gets type '3', slot 5 type '2',
		// slot 9 type '1'. Any other length builds no wall.
		if(digits.Length == 7) {
			for(int i = 1 ; i < 4 ; i++) {
				switch(digits[i])
				{
				case '1': setPos = new Vector3(-2.5f, 1.4f, 0); break;
				case '2': setPos = new Vector3(0, 1.4f, 0); break;
				case '3': setPos = new Vector3(2.5f, 1.4f, 0); break;
				case '4': setPos = new Vector3(-2.5f, -1f, 0); break;
				case '5': setPos = new Vector3(0, -1f, 0); break;
				case '6': setPos = new Vector3(2.5f, -1f, 0); break;
				case '7': setPos = new Vector3(-2.5f, -3.4f, 0); break;
				case '8': setPos = new Vector3(0, -3.4f, 0); break;
				case '9': setPos = new Vector3(2.5f, -3.4f, 0); break;
				// A '0' slot is skipped, so its type digit is never read and no wall is made for
				// it.
				case '0': continue;
				}
				
				// Each wall is a new instance, listed in wallList and parented under ballPool's
				// transform. Its world position is set after parenting.
				Wall wall = Instantiate(objWall);

				if(wall != null) {
					wall.SetWallType(digits[i + 3]);

					wallList.Add(wall.gameObject);
					wall.transform.SetParent(ballPool.transform);
					wall.transform.position = setPos;
				}
			}
		}
	}

	private Ball CreateDropBall() {
		GameObject go = ballPool.Pop();

		if(go == null)
			return null;

		// dropIndex is 0 for the first drop and steps forward as dropGoalCountAll falls. A '1' at
		// that position in dropEntry sets isBigSize; a position past the end leaves it false.
		int dropIndex = dropGoalCountMax - dropGoalCountAll;
		bool isBigSize = false;
		if(dropEntry.Length > dropIndex)
		{
			isBigSize = dropEntry[dropIndex].Equals('1');
		}
		// Decrementing here moves dropIndex forward for the next drop.
		dropGoalCountAll--;

		Ball ball = go.GetComponent<Ball>();

		if(ball != null) {
			// x cycles over three columns using the decremented count: 5 left gives 2.5, 4 gives
			// 0.5, and 3 gives -1.5.
			ball.transform.localPosition = new Vector2(-1.5f + ((dropGoalCountAll % 3) * 2), 4f);

			// Stage 2 always uses drop value 3; other stages draw 0 to 3 at random.
			if(PlayerInfoManager.getInstance.StageNum == 2)
				ball.InitDrop(3, isBigSize);
			else
			{
				ball.InitDrop(rand.Next(0, 4), isBigSize);
			}
			seedBallList.Add(ball);
		}

		return ball;
	}

	private Ball CreateReaperBall(int reaperIndex, bool[] isMarked, int reaperLockCount = 1) {
		GameObject go = ballPool.Pop();

		if(go == null)
			return null;

		Ball ball = go.GetComponent<Ball>();

		if(ball != null) {
			// SetUFOHpTarget reads ball.ufoIndex, so it comes after InitReaperBall, which receives
			// GetUfoIndex().
			ChangeToLinkBall(ball, false);

			ball.InitReaperBall(isMarked, reaperLockCount, GetReaperIndex(), GetUfoIndex());
			SetJailBallTarget(ball, isMarked);
			SetUFOHpTarget(ball);
			ChangeUFOHpUI(ball, reaperLockCount);
		}

		return ball;
	}

	private void SetBombArea(Ball bomb) {
		if(bomb == null)
			return;

		// selectBomb records the chosen kind so that ShowBombArea and GetBombModel reach the same
		// area prefab.
		selectBomb = bomb.BombType;

		switch(bomb.BombType) {
		case DataMaster.BombType.BombS:
			bombSAreaPrefab.GetComponent<Bomb>().InitBomb(bomb);
			break;
		case DataMaster.BombType.BombM:
			bombMAreaPrefab.GetComponent<Bomb>().InitBomb(bomb);
			break;
		case DataMaster.BombType.BombL:
			bombLAreaPrefab.GetComponent<Bomb>().InitBomb(bomb);
			break;
		case DataMaster.BombType.BombXL:
			bombXLAreaPrefab.GetComponent<Bomb>().InitBomb(bomb);
			break;
		}
	}

	private void DisableBombArea(Ball bomb) {
		if(bomb == null)
			return;

		// Undoes SetBombArea: sorting goes back to default, selectBomb back to End, and the
		// matching area's ball list is cleared.
		bomb.SetForceDefaultSorting();

		selectBomb = DataMaster.BombType.End;

		switch(bomb.BombType) {
		case DataMaster.BombType.BombS:
			bombSAreaPrefab.GetComponent<Bomb>().ClearBallList();
			break;
		case DataMaster.BombType.BombM:
			bombMAreaPrefab.GetComponent<Bomb>().ClearBallList();
			break;
		case DataMaster.BombType.BombL:
			bombLAreaPrefab.GetComponent<Bomb>().ClearBallList();
			break;
		case DataMaster.BombType.BombXL:
			bombXLAreaPrefab.GetComponent<Bomb>().ClearBallList();
			break;
		}
	}

	private void ShowBombArea()
	{
		// Acts only while a bomb is selected, and only once per showing, since isShowBombArea
		// stops repeats.
		if(selectBomb != DataMaster.BombType.End)
		{
			Bomb bomb = GetBombModel(selectBomb);
			if(bomb.isShowBombArea)
				return;

			HideAllGlowBall();

			bomb.ShowBombArea();

			// A living boss is always added to the shown area.
			if(bossBall != null && !bossBall.IsDead)
				bomb.AddBombArea(bossBall);

			if(bomb.syncBomb != null)
				bomb.syncBomb.SetForceFocusSorting();

			if(!isSelectBlack)
			{
				// isSelectBlack keeps the animation from restarting while it is already shown.
				isSelectBlack = true;
				aniStateInfo = aniSelectBlack.GetCurrentAnimatorStateInfo(0);
				// If SelectBlack_Re is mid-play at normalized time t below 1, SelectBlack starts
				// at 1 - t, so at t = 0.3 it starts at 0.7. Otherwise it starts from 0.
				aniSelectBlack.Play("SelectBlack", 0, (aniStateInfo.IsName("SelectBlack_Re") && aniStateInfo.normalizedTime < 1.0f) ? 1 - aniStateInfo.normalizedTime : 0.0f);
			}
		}
	}

	private Bomb GetBombModel(DataMaster.BombType type)
	{
		switch(type)
		{
		case DataMaster.BombType.BombS:
			return bombSAreaPrefab.GetComponent<Bomb>();
		case DataMaster.BombType.BombM:
			return bombMAreaPrefab.GetComponent<Bomb>();
		case DataMaster.BombType.BombL:
			return bombLAreaPrefab.GetComponent<Bomb>();
		case DataMaster.BombType.BombXL:
			return bombXLAreaPrefab.GetComponent<Bomb>();
		}

		// End or any other kind returns null.
		return null;
	}

	private void SetUFOHpTarget(Ball ball)
	{
		if(ball == null)
			return ;

		int ufoIndex = ball.ufoIndex;

		// An ufoIndex past the array leaves the HP image unset.
		if(ufoIndex >= objImageUFOHps.Length)
			return;

		objImageUFOHps[ufoIndex].SetActive(true);
		// Parenting the image to the ball with zero local offset and rotation makes it follow the
		// ball.
		objImageUFOHps[ufoIndex].transform.SetParent(ball.transform);
		objImageUFOHps[ufoIndex].transform.localPosition = Vector2.zero;
		objImageUFOHps[ufoIndex].transform.localRotation = Quaternion.identity;
	}
}
