/*
 * Runs one mission step of the ball-linking board and then gives the player hints. StartProcess
 * resets the UI, builds walls and decodes one DBManager sector string per blocker kind into the
 * convertibleSector arrays, then starts CreateBalls. It then plays a timed intro, enables play,
 * and starts ScoreCounter and later TimeCounter. PlayAutoFindMatchBall and PlayFindNotAbleConnect
 * scan ballList one ball per frame through FindMatchBalls, which writes into the shared
 * recommandList. They then make that group glow, light the force button, or end the mission.
 * IsNotAbleToConnect and IsEndAllClearMission read recommandList as the last scan left it, so they
 * are called only after a scan.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class GameMaster : MonoBehaviour
{
	/// <summary>
	/// Coroutine that prepares the current missionStep. The sector arrays are filled before
	/// CreateBalls is started. Step 0 adds music, a limiter reset and analytics. isPlayable is set
	/// only at the end of the intro, so input opens after the waits.
	/// </summary>
	private IEnumerator StartProcess ()
	{
		// Clear marks from an earlier step are hidden before Init runs and the slots are laid out
		// again.
		UIManager.getInstance.SetActiveAllMissionClearMark (false);
		this.Init ();
		UIManager.getInstance.SetPosCountSlots ();
		if (this.isTutoAllClear)
			UIManager.getInstance.SetTutoAllClear ();

		// The wall count is looked up by both stage and mission step, so each step of a stage can
		// have its own walls.
		this.CreateWall (DBManager.getInstance.GetWallCount (PlayerInfoManager.getInstance.StageNum, 
														this.missionStep));
		this.SetBallTypePercent ();

		// Item buttons 0 to 4 are all switched on again at the start of every step.
		UIManager.getInstance.SetItemButton (0, true);
		UIManager.getInstance.SetItemButton (1, true);
		UIManager.getInstance.SetItemButton (2, true);
		UIManager.getInstance.SetItemButton (3, true);
		UIManager.getInstance.SetItemButton (4, true);
		UIManager.getInstance.SetActiveForceButton (true);
		UIManager.getInstance.SetMissionStepUI (this.missionStep, this.missionStepMax);
		// RankGameType.End is the non-rank case in this method: it takes the stage_Start branch
		// below, so the rank mark is hidden only then.
		UIManager.getInstance.ShowRankTopMark (!(this.rankGameType == DataMaster.RankGameType.End));
		UIManager.getInstance.SetJumpButtonUI (false);
		UIManager.getInstance.SetActiveBlackFrame (true);


		// Only the first step pauses before the sector data is read.
		if (this.missionStep == 0)
			yield return new WaitForSeconds (0.5f);

		// Each sector string holds one character per array slot, and '1' marks the slot true while
		// any other character marks it false. For example, "101000000" gives true, false, true and
		// then false. A string of nine '2' characters is turned into all '1', so every slot
		// becomes true.
		string sectorText = DBManager.getInstance.GetBlockSectorBox (PlayerInfoManager.getInstance.StageNum, this.missionStep);
		if (sectorText.Equals ("222222222"))
			sectorText = "111111111";
		// A string shorter than the array is ignored, and the array keeps the values it held
		// before, such as those of the previous step.
		if (sectorText.Length >= this.convertibleSectorBatBox.Length)
		{	
			for (int i = 0; i < this.convertibleSectorBatBox.Length; i++)
			{
				this.convertibleSectorBatBox[i] = sectorText[i].Equals('1');	
			}
		}
		
		// The bat, ghost, jelly, boss and UFO strings below go through the same decoding into
		// their own arrays.
		sectorText = DBManager.getInstance.GetBlockSectorBat (PlayerInfoManager.getInstance.StageNum, this.missionStep);
		if (sectorText.Equals ("222222222"))
			sectorText = "111111111";
		if (sectorText.Length >= this.convertibleSectorBat.Length)
		{	
			for (int i = 0; i < this.convertibleSectorBat.Length; i++)
			{
				this.convertibleSectorBat[i] = sectorText[i].Equals('1');	
			}
		}

		sectorText = DBManager.getInstance.GetBlockSectorGhost (PlayerInfoManager.getInstance.StageNum, this.missionStep);
		if (sectorText.Equals ("222222222"))
			sectorText = "111111111";
		if (sectorText.Length >= this.convertibleSectorGhost.Length)
		{	
			for (int i = 0; i < this.convertibleSectorGhost.Length; i++)
			{
				this.convertibleSectorGhost[i] = sectorText[i].Equals('1');	
			}
		}

		sectorText = DBManager.getInstance.GetBlockSectorJelly (PlayerInfoManager.getInstance.StageNum, this.missionStep);
		if (sectorText.Equals ("222222222"))
			sectorText = "111111111";
		if (sectorText.Length >= this.convertibleSectorJelly.Length)
		{	
			for (int i = 0; i < this.convertibleSectorJelly.Length; i++)
			{
				this.convertibleSectorJelly[i] = sectorText[i].Equals('1');	
			}
		}

		sectorText = DBManager.getInstance.GetBlockSectorBoss (PlayerInfoManager.getInstance.StageNum, this.missionStep);
		if (sectorText.Equals ("222222222"))
			sectorText = "111111111";
		if (sectorText.Length >= this.convertibleSectorBoss.Length)
		{	
			for (int i = 0; i < this.convertibleSectorBoss.Length; i++)
			{
				this.convertibleSectorBoss[i] = sectorText[i].Equals('1');	
			}
		}

		sectorText = DBManager.getInstance.GetBlockSectorUFO (PlayerInfoManager.getInstance.StageNum, this.missionStep);
		if (sectorText.Equals ("222222222"))
			sectorText = "111111111";
		if (sectorText.Length >= this.convertibleSectorUFO.Length)
		{	
			for (int i = 0; i < this.convertibleSectorUFO.Length; i++)
			{	
				this.convertibleSectorUFO[i] = sectorText[i].Equals('1');	
			}
		}

		// The Water1 to Water3 strings fill the Frog1 to Frog3 arrays, using the same rules.
		sectorText = DBManager.getInstance.GetBlockSectorWater1 (PlayerInfoManager.getInstance.StageNum, this.missionStep);
		if (sectorText.Equals ("222222222"))
			sectorText = "111111111";
		if (sectorText.Length >= this.convertibleSectorFrog1.Length)
		{	
			for (int i = 0; i < this.convertibleSectorFrog1.Length; i++)
			{
				this.convertibleSectorFrog1[i] = sectorText[i].Equals('1');	
			}
		}

		sectorText = DBManager.getInstance.GetBlockSectorWater2 (PlayerInfoManager.getInstance.StageNum, this.missionStep);
		if (sectorText.Equals ("222222222"))
			sectorText = "111111111";
		if (sectorText.Length >= this.convertibleSectorFrog2.Length)
		{	
			for (int i = 0; i < this.convertibleSectorFrog2.Length; i++)
			{
				this.convertibleSectorFrog2[i] = sectorText[i].Equals('1');	
			}
		}

		sectorText = DBManager.getInstance.GetBlockSectorWater3 (PlayerInfoManager.getInstance.StageNum, this.missionStep);
		if (sectorText.Equals ("222222222"))
			sectorText = "111111111";
		if (sectorText.Length >= this.convertibleSectorFrog3.Length)
		{	
			for (int i = 0; i < this.convertibleSectorFrog3.Length; i++)
			{
				this.convertibleSectorFrog3[i] = sectorText[i].Equals('1');	
			}
		}

		// The ice, web, jail, time bomb and snow strings follow the same pattern, each with its
		// own DBManager getter.
		sectorText = DBManager.getInstance.GetBlockSectorIce1 (PlayerInfoManager.getInstance.StageNum, this.missionStep);
		if (sectorText.Equals ("222222222"))
			sectorText = "111111111";
		if (sectorText.Length >= this.convertibleSectorIce1.Length)
		{	
			for (int i = 0; i < this.convertibleSectorIce1.Length; i++)
			{
				this.convertibleSectorIce1[i] = sectorText[i].Equals('1');	
			}
		}

		sectorText = DBManager.getInstance.GetBlockSectorIce2 (PlayerInfoManager.getInstance.StageNum, this.missionStep);
		if (sectorText.Equals ("222222222"))
			sectorText = "111111111";
		if (sectorText.Length >= this.convertibleSectorIce2.Length)
		{	
			for (int i = 0; i < this.convertibleSectorIce2.Length; i++)
			{
				this.convertibleSectorIce2[i] = sectorText[i].Equals('1');	
			}
		}

		sectorText = DBManager.getInstance.GetBlockSectorIce3 (PlayerInfoManager.getInstance.StageNum, this.missionStep);
		if (sectorText.Equals ("222222222"))
			sectorText = "111111111";
		if (sectorText.Length >= this.convertibleSectorIce3.Length)
		{	
			for (int i = 0; i < this.convertibleSectorIce3.Length; i++)
			{
				this.convertibleSectorIce3[i] = sectorText[i].Equals('1');	
			}
		}

		sectorText = DBManager.getInstance.GetBlockSectorWeb (PlayerInfoManager.getInstance.StageNum, this.missionStep);
		if (sectorText.Equals ("222222222"))
			sectorText = "111111111";
		if (sectorText.Length >= this.convertibleSectorSpiderWeb.Length)
		{	
			for (int i = 0; i < this.convertibleSectorSpiderWeb.Length; i++)
			{
				this.convertibleSectorSpiderWeb[i] = sectorText[i].Equals('1');	
			}
		}

		sectorText = DBManager.getInstance.GetBlockSectorJail (PlayerInfoManager.getInstance.StageNum, this.missionStep);
		if (sectorText.Equals ("222222222"))
			sectorText = "111111111";
		if (sectorText.Length >= this.convertibleSectorJail.Length)
		{	
			for (int i = 0; i < this.convertibleSectorJail.Length; i++)
			{
				this.convertibleSectorJail[i] = sectorText[i].Equals('1');	
			}
		}

		sectorText = DBManager.getInstance.GetBlockSectorTimeBomb1 (PlayerInfoManager.getInstance.StageNum, this.missionStep);
		if (sectorText.Equals ("222222222"))
			sectorText = "111111111";
		if (sectorText.Length >= this.convertibleSectorTimeBomb1.Length)
		{	
			for (int i = 0; i < this.convertibleSectorTimeBomb1.Length; i++)
			{
				this.convertibleSectorTimeBomb1[i] = sectorText[i].Equals('1');	
			}
		}

		sectorText = DBManager.getInstance.GetBlockSectorTimeBomb2 (PlayerInfoManager.getInstance.StageNum, this.missionStep);
		if (sectorText.Equals ("222222222"))
			sectorText = "111111111";
		if (sectorText.Length >= this.convertibleSectorTimeBomb2.Length)
		{	
			for (int i = 0; i < this.convertibleSectorTimeBomb2.Length; i++)
			{
				this.convertibleSectorTimeBomb2[i] = sectorText[i].Equals('1');	
			}
		}

		sectorText = DBManager.getInstance.GetBlockSectorTimeBomb3 (PlayerInfoManager.getInstance.StageNum, this.missionStep);
		if (sectorText.Equals ("222222222"))
			sectorText = "111111111";
		if (sectorText.Length >= this.convertibleSectorTimeBomb3.Length)
		{	
			for (int i = 0; i < this.convertibleSectorTimeBomb3.Length; i++)
			{
				this.convertibleSectorTimeBomb3[i] = sectorText[i].Equals('1');	
			}
		}

		sectorText = DBManager.getInstance.GetBlockSectorSnow (PlayerInfoManager.getInstance.StageNum, this.missionStep);
		if (sectorText.Equals ("222222222"))
			sectorText = "111111111";
		if (sectorText.Length >= this.convertibleSectorSnowBall.Length)
		{	
			for (int i = 0; i < this.convertibleSectorSnowBall.Length; i++)
			{
				this.convertibleSectorSnowBall[i] = sectorText[i].Equals('1');	
			}
		}

		// CreateBalls runs as its own coroutine, so the timed intro below goes on while the balls
		// are still being created.
		StartCoroutine (this.CreateBalls());

		// This flag gates both the black frame release and the start UI further down.
		bool isShowStartEffect = true;
		// The first step gets the music, a limiter reset and a start analytics event. Later steps
		// only wait.
		if (this.missionStep == 0)
		{
			this.PlayGameMusic();

			this.ResetGameLimiter();
			yield return new WaitForSeconds(0.5f);

			if (this.rankGameType == DataMaster.RankGameType.End)
			{
				AnalyticsManager.getInstance.SendAnalyticsEvent(AnalyticsManager.AnalyticsType.stage_Start, 
																PlayerInfoManager.getInstance.StageNum);
				// The second argument is true only when the stage number is 15.
				UIManager.getInstance.ShowMissionPlayInfo(this.missionStep, 
														(PlayerInfoManager.getInstance.StageNum == 15));
				yield return new WaitForSeconds(1.5f);
			}
			else
			{
				// Each rank mode sends its own start event with the value 0. A rank type without a
				// case sends nothing.
				switch (this.rankGameType)
				{
					case DataMaster.RankGameType.TurnScore:
					AnalyticsManager.getInstance.SendAnalyticsEvent(AnalyticsManager.AnalyticsType.Stage_Rank_MoveScore_Start, 
																	0);
					break;

					case DataMaster.RankGameType.TurnLink:
					AnalyticsManager.getInstance.SendAnalyticsEvent(AnalyticsManager.AnalyticsType.Stage_Rank_MoveLink_Start, 
																	0);
					break;
					
					case DataMaster.RankGameType.TimeScore:
					AnalyticsManager.getInstance.SendAnalyticsEvent(AnalyticsManager.AnalyticsType.Stage_Rank_TimeScore_Start, 
																	0);
					break;
					
					case DataMaster.RankGameType.TimeLink:
					AnalyticsManager.getInstance.SendAnalyticsEvent(AnalyticsManager.AnalyticsType.Stage_Rank_TimeLink_Start, 
																	0);
					break;
					
					case DataMaster.RankGameType.Combo:
					AnalyticsManager.getInstance.SendAnalyticsEvent(AnalyticsManager.AnalyticsType.Stage_Rank_Combo_Start, 
																	0);	
					break;
				}

				yield return new WaitForSeconds(0.5f);
			}
		}
		else
		{
			// Later steps wait 1 second, plus 1 more second when this step has more balls than the
			// step before. For example, going from 30 to 35 balls gives 2 seconds in total.
			yield return new WaitForSeconds(1.0f);
			if (DBManager.getInstance.GetBallCount(PlayerInfoManager.getInstance.StageNum, this.missionStep)
				> DBManager.getInstance.GetBallCount(PlayerInfoManager.getInstance.StageNum, this.missionStep - 1))
			{
				yield return new WaitForSeconds(1.0f);
			}
		}

		// The boss ball is created only while the boss goal is still open.
		if (!this.isClearBossGoal)
			this.CreateBossBall();

		if (this.dropGoalCount > 0)
		{
			// A start count of 0 in the database falls back to the full drop goal. With
			// dropGoalCount 4, a database value of 0 creates 4 drop balls and a value of 2 creates
			// 2.
			int createCount = DBManager.getInstance.GetDropStartCount(PlayerInfoManager.getInstance.StageNum, this.missionStep);
			if (createCount == 0)
				createCount = this.dropGoalCount;

			for (int i = 0; i < createCount; i++)
				this.CreateDropBall();
		}

		// A normal, non-rank first step gets 1 more second before the black frame is lifted.
		if (this.missionStep == 0 && this.rankGameType == DataMaster.RankGameType.End)
			yield return new WaitForSeconds(1.0f);

		// Tutorial missions keep the black frame in place.
		if (isShowStartEffect && !this.isTutorialMission)
			UIManager.getInstance.SetActiveBlackFrame(false);
		

		AudioManager.getInstance.PlayPokkiBarSE();
		yield return new WaitForSeconds(0.5f);
	
		// The start UI is skipped on stage 1 and in tutorials. Its argument is 1.0 for
		// turn-limited play and 0.0 otherwise.
		if (isShowStartEffect && PlayerInfoManager.getInstance.StageNum != 1 && !this.isTutorialMission)
			UIManager.getInstance.ShowStartUI(this.limitType == DataMaster.LimitType.Turn ? 1.0f : 0.0f);


		// Tutorial missions leave isPlayable false here. isGameMode keeps the ScoreCounter loop
		// running.
		this.isPlayable = !this.isTutorialMission;
		this.isGameMode = true;
		StartCoroutine(this.ScoreCounter());

		// The hint timers restart from their full value, so the first hint search waits the whole
		// interval.
		this.ResetFindMatchWaitTime(false);
		this.autoFindTime = this.autoFindTimeMax;

		// While the star goals are open, the all-clear block is shown in two parts: first the base
		// with a sound, then the top layer half a second later.
		if (!isClearAllStarGoal)
		{
			this.objAllClearBlockTop.SetActive (false);
			this.objAllClearBlock.SetActive (true);

			AudioManager.getInstance.PlayColorLightSE ();
			yield return new WaitForSeconds (0.5f);

			this.objAllClearBlockTop.SetActive (true); 
		}

		// TimeCounter starts last, 1 second after everything else is set up.
		yield return new WaitForSeconds(1.0f);
		StartCoroutine(this.TimeCounter());
	}

	/// <summary>
	/// Takes queued UFO indices in first-in, first-out order, one per call, after delayTime
	/// seconds. An empty queue makes the call do nothing.
	/// </summary>
	private IEnumerator PlayCreateUFOBall(float delayTime = 1.0f)
	{
		yield return new WaitForSeconds(delayTime);
		if (this.ufoEntry.Count < 1)
			yield break;

		int index = this.ufoEntry[0];
		this.ufoEntry.RemoveAt(0);
		this.CreateUFOBall(index);
	}

	/// <summary>
	/// Every 0.04 seconds, moves the shown score toward PlayerInfoManager.Score in steps sized by
	/// the gap. A gap of 3000 steps by 1024, a gap of 200 by 64, a gap of 100 by 16 and a gap of 5
	/// by 2. If the shown score is above the real one, it is set straight to the real value. The
	/// loop stops once isGameMode is false.
	/// </summary>
	private IEnumerator ScoreCounter()
	{
		int step = 0;
		// One WaitForSeconds object is reused for every tick instead of a new one being made on
		// each pass.
		WaitForSeconds delay = new WaitForSeconds (0.04f);
		while (this.isGameMode)
		{
			if (UIManager.getInstance.UiScore < PlayerInfoManager.getInstance.Score)
			{
				if (PlayerInfoManager.getInstance.Score - UIManager.getInstance.UiScore > 2048)
				{
					step = 1024;
				}
				else if (PlayerInfoManager.getInstance.Score - UIManager.getInstance.UiScore > 1024)
				{
					step = 512;
				}
				else if (PlayerInfoManager.getInstance.Score - UIManager.getInstance.UiScore > 512)
				{
					step = 256;
				}
				else if (PlayerInfoManager.getInstance.Score - UIManager.getInstance.UiScore > 128)
				{
					step = 64;
				}
				else if (PlayerInfoManager.getInstance.Score - UIManager.getInstance.UiScore > 32)
				{
					step = 16;
				}
				else if (PlayerInfoManager.getInstance.Score - UIManager.getInstance.UiScore > 8)
				{
					step = 4;
				}
				else if (PlayerInfoManager.getInstance.Score - UIManager.getInstance.UiScore > 4)
				{
					step = 2;
				}
				else
				{
					step = 1;
				}
				UIManager.getInstance.DrawScoreWithEffect(step);
			}
			else if (UIManager.getInstance.UiScore > PlayerInfoManager.getInstance.Score)
			{
				UIManager.getInstance.DrawScore(PlayerInfoManager.getInstance.Score);
			}

			yield return delay;
		}
	}

	/// <summary>
	/// Lights the force button when no usable group exists and all star goals are cleared. It does
	/// nothing while autoFindTime is above 4 or the screen is being touched. These conditions are
	/// read only at the start, not during the scan.
	/// </summary>
	private IEnumerator PlayFindNotAbleConnect()
	{
		if (this.autoFindTime > 4)
		{
			UIManager.getInstance.SetActiveForceButtonEffect(false);
			yield break;
		}

		if (Input.touchCount > 0)
			yield break;

		int findBallsCount = 0;
		// recommandList is cleared first, so IsNotAbleToConnect later sees only what this scan's
		// FindMatchBalls calls left in it.
		this.recommandList.Clear();

		for (int i = 0; i < this.ballList.Count; i++)
		{
			if (!this.ballList[i])
				continue;

			if (this.ballList[i].IsDead)
				continue;

			findBallsCount = 0;
			this.FindMatchBalls(this.ballList[i], false);
			// UFO, reaper and locked balls do not count toward a group. For example, a group of 5
			// with one UFO and one locked ball counts as 3.
			for (int c = 0; c < this.recommandList.Count; c++)
			{
				if (this.recommandList[c].BallType != DataMaster.BallType.UFO && 
					!this.recommandList[c].isReaperBall && 
					this.recommandList[c].lockCount == 0)
				{
					findBallsCount++;
				}
			}

			if (findBallsCount >= this.matchSuccessCount)
				break;

			// Each examined ball costs one frame, so the scan is spread over several frames.
			yield return null;
		}

		// Only a board with all star goals cleared can light the force button here.
		if (findBallsCount < this.matchSuccessCount && this.isClearAllStarGoal)
		{
			if (this.IsNotAbleToConnect())
				UIManager.getInstance.SetActiveForceButtonEffect(true);
		}
	}

	/// <summary>
	/// Chooses a hint group in priority order. First come the open star goals: a pass over colours
	/// that still have goals, then a pass over any colour. Next come the bomb goals, in tiers of 10
	/// or more, 8 to 9, and 6 to 7 balls. Then a scoring pass weighs the open blocker goals. Last,
	/// a fallback takes any ball. Every loop that yields stops once autoFindTime rises above 2. The
	/// glow is whatever recommandList holds after the last FindMatchBalls call.
	/// </summary>
	private IEnumerator PlayAutoFindMatchBall()
	{
		if (this.autoFindTime > 2)
		{
			UIManager.getInstance.SetActiveForceButtonEffect(false);
			yield break;
		}

		if (Input.touchCount > 0)
			yield break;

		int findBallsCount = 0;
		int bestBallsCount = 0;
		int ballTypeIndex = 0;
		Ball matchKeyBall = null;

		bool isFindPrimaryColor = false;
		bool isFindJellyMatch = false;
		bool isFindUFOMatch = false;
		bool isFindRockMatch = false;

		bool isContainsJelly = false;
		bool isContainsUFO = false;
		bool isContainsRock = false;

		this.recommandList.Clear();

		if (!this.isClearAllStarGoal)
		{
			for (int i = 0; i < this.ballList.Count; i++)
			{
				// The loop yields on every ball, so the time limit is checked again on each pass.
				if (this.autoFindTime > 2)
				{
					UIManager.getInstance.SetActiveForceButtonEffect(false);
					yield break;
				}

				if (!this.ballList[i])
					continue;

				// Only types ordered below Link in the enum seed a group here.
				if ((int)this.ballList[i].BallType >= (int)DataMaster.BallType.Link)
					continue;

				if (this.ballList[i].IsDead)
					continue;

				// Colours whose star goal count is already 0 are skipped. Types outside
				// starGoalCounts are not filtered.
				if (this.starGoalCounts.Length > Convert.ToInt32(this.ballList[i].BallType))
				{
					if (this.starGoalCounts[Convert.ToInt32(this.ballList[i].BallType)] <= 0)
						continue;
				}

				findBallsCount = 0;
				this.FindMatchBalls(this.ballList[i], false);
				for (int c = 0; c < this.recommandList.Count; c++)
				{
					if (this.recommandList[c].BallType != DataMaster.BallType.UFO && 
						!this.recommandList[c].isReaperBall && 
						this.recommandList[c].lockCount == 0)
					{
						findBallsCount++;
					}
				}

				if (findBallsCount >= this.matchSuccessCount)
					break;

				yield return null;
			}

			if (findBallsCount >= this.matchSuccessCount)
			{
				// Any earlier glow is hidden first, so only the new group shines.
				this.HideAllGlowBall();
				for (int c = 0; c < this.recommandList.Count; c++)
					this.recommandList[c].ShowGlowEffect(true);

				UIManager.getInstance.SetActiveForceButtonEffect(false);
				yield break;
			}
		

			for (int i = 0; i < this.ballList.Count; i++)
			{
				if (this.autoFindTime > 2)
				{
					UIManager.getInstance.SetActiveForceButtonEffect(false);
					yield break;
				}

				if (!this.ballList[i])
					continue;

				if ((int)this.ballList[i].BallType >= (int)DataMaster.BallType.Link)
					continue;

				if (this.ballList[i].IsDead)
					continue;

				findBallsCount = 0;
				this.FindMatchBalls(this.ballList[i], false);
				for (int c = 0; c < this.recommandList.Count; c++)
				{
					if (this.recommandList[c].BallType != DataMaster.BallType.UFO && 
						!this.recommandList[c].isReaperBall && 
						this.recommandList[c].lockCount == 0)
					{
						findBallsCount++;
					}
				}

				if (findBallsCount >= this.matchSuccessCount)
					break;

				yield return null;
			}

			if (findBallsCount >= this.matchSuccessCount)
			{
				this.HideAllGlowBall();
				for (int c = 0; c < this.recommandList.Count; c++)
					this.recommandList[c].ShowGlowEffect(true);

				UIManager.getInstance.SetActiveForceButtonEffect(false);
				yield break;
			}


			// No group was found on the board. If the game is still running and
			// IsEndAllClearMission agrees, the game ends through GameSetReady with retryCount set
			// to -1. Execution does not stop here and goes on to the checks below.
			if (this.IsEndAllClearMission() && this.isPlayable && !this.isWaitGameOver && this.isGameMode)
			{
				this.CancelUseItem();
				this.retryCount = -1;
				this.GameSetReady();
			}

		}

		if (!this.isClearSpecialGoal)
		{
			// The bomb tier at index 2 is checked first and needs a group of at least 10. Smaller
			// groups are skipped without costing a frame.
			if (this.bombGoalCounts[2] > 0)
			{
				for (int i = 0; i < this.ballList.Count; i++)
				{
					if (this.autoFindTime > 2)
					{
						UIManager.getInstance.SetActiveForceButtonEffect(false);
						yield break;
					}

					if (!this.ballList[i])
						continue;

					if ((int)this.ballList[i].BallType >= (int)DataMaster.BallType.Link)
						continue;

					if (this.ballList[i].IsDead)
						continue;

					findBallsCount = 0;
					this.FindMatchBalls(this.ballList[i], false);
					for (int c = 0; c < this.recommandList.Count; c++)
					{
						if (this.recommandList[c].BallType != DataMaster.BallType.UFO && 
							!this.recommandList[c].isReaperBall && 
							this.recommandList[c].lockCount == 0)
						{
							findBallsCount++;
						}
					}

					if (findBallsCount < 10)
						continue;
						
					if (findBallsCount >= this.matchSuccessCount)
						break;

					yield return null;
				}

				if (findBallsCount >= 10)
				{
					this.HideAllGlowBall();
					for (int c = 0; c < this.recommandList.Count; c++)
						this.recommandList[c].ShowGlowEffect(true);

					UIManager.getInstance.SetActiveForceButtonEffect(false);
					yield break;
				}
			}

			// Tier 1 accepts only groups of 8 or 9. The loop stops at the first such group, and
			// any other size skips without yielding.
			if (this.bombGoalCounts[1] > 0)
			{
				for (int i = 0; i < this.ballList.Count; i++)
				{
					if (this.autoFindTime > 2)
					{
						UIManager.getInstance.SetActiveForceButtonEffect(false);
						yield break;
					}

					if (!this.ballList[i])
						continue;

					if ((int)this.ballList[i].BallType >= (int)DataMaster.BallType.Link)
						continue;

					if (this.ballList[i].IsDead)
						continue;

					findBallsCount = 0;
					this.FindMatchBalls(this.ballList[i], false);
					for (int c = 0; c < this.recommandList.Count; c++)
					{
						if (this.recommandList[c].BallType != DataMaster.BallType.UFO && 
							!this.recommandList[c].isReaperBall && 
							this.recommandList[c].lockCount == 0)
						{
							findBallsCount++;
						}
					}

					if (findBallsCount >= 10 || 
						findBallsCount < 8)
						continue;
						
					if (findBallsCount >= 8)
						break;

					yield return null;
				}
				
				if (findBallsCount >= 8 && findBallsCount < 10)
				{
					this.HideAllGlowBall();
					for (int c = 0; c < this.recommandList.Count; c++)
						this.recommandList[c].ShowGlowEffect(true);

					UIManager.getInstance.SetActiveForceButtonEffect(false);
					yield break;
				}
			}

			// Tier 0 accepts groups of 6 or 7. The loop stops early only when the group also
			// reaches matchSuccessCount.
			if (this.bombGoalCounts[0] > 0)
			{
				for (int i = 0; i < this.ballList.Count; i++)
				{
					if (this.autoFindTime > 2)
					{
						UIManager.getInstance.SetActiveForceButtonEffect(false);
						yield break;
					}

					if (!this.ballList[i])
						continue;

					if ((int)this.ballList[i].BallType >= (int)DataMaster.BallType.Link)
						continue;

					if (this.ballList[i].IsDead)
						continue;

					findBallsCount = 0;
					this.FindMatchBalls(this.ballList[i], false);
					for (int c = 0; c < this.recommandList.Count; c++)
					{
						if (this.recommandList[c].BallType != DataMaster.BallType.UFO && 
							!this.recommandList[c].isReaperBall && 
							this.recommandList[c].lockCount == 0)
						{
							findBallsCount++;
						}
					}

					if (findBallsCount >= 8 ||
						findBallsCount < 6)
						continue;
						
					if (findBallsCount >= this.matchSuccessCount)
						break;

					yield return null;
				}
				
				if (findBallsCount >= 6 && findBallsCount < 8)
				{
					this.HideAllGlowBall();
					for (int c = 0; c < this.recommandList.Count; c++)
						this.recommandList[c].ShowGlowEffect(true);

					UIManager.getInstance.SetActiveForceButtonEffect(false);
					yield break;
				}
			}
		}


		if (!this.isClearRockGoal || !this.isClearBatGoal ||
			!this.isClearGhostGoal || !this.isClearIceGoal)
		{
			for (int i = 0; i < this.ballList.Count; i++)
			{
				if (this.autoFindTime > 2)
				{
					UIManager.getInstance.SetActiveForceButtonEffect(false);
					yield break;
				}
				
				if (!this.ballList[i])
					continue;
				
				if ((int)this.ballList[i].BallType >= (int)DataMaster.BallType.Link)
					continue;
				
				if (this.ballList[i].IsDead)
					continue;
			}
		}



		// Scoring pass. For each living colour ball, the flags record whether its group touches an
		// open blocker goal. Jelly, web and frog goals count any colour ball with Hp above 0. UFO,
		// jail and time bomb goals count UFO balls that have Hp, are locked, or have timeCount.
		// Rock, bat, ghost and ice goals use IsAttackRock.
		for (int i = 0; i < this.ballList.Count; i++)
		{
			if (this.autoFindTime > 2)
			{
				UIManager.getInstance.SetActiveForceButtonEffect(false);
				yield break;
			}

			if (!this.ballList[i])
				continue;

			if ((int)this.ballList[i].BallType >= (int)DataMaster.BallType.Link)
				continue;

			if (this.ballList[i].IsDead)
				continue;

			ballTypeIndex = Convert.ToInt32(this.ballList[i].BallType);
			// Once a colour that still has a star goal has been found, colours with no goal left
			// are skipped.
			if (!this.isClearStarGoal && this.starGoalCounts.Length > ballTypeIndex)
			{
				if (this.starGoalCounts[ballTypeIndex] < 1 && isFindPrimaryColor)
					continue;
			}

			this.FindMatchBalls(this.ballList[i], false);
			// Each seed starts its count and goal flags from zero, so a flag describes only the
			// current group.
			findBallsCount = 0;
			isContainsJelly = false;
			isContainsUFO = false;
			isContainsRock = false;

			for (int c = 0; c < this.recommandList.Count; c++)
			{
				if (this.recommandList[c].BallType != DataMaster.BallType.UFO && 
					!this.recommandList[c].isReaperBall && 
					this.recommandList[c].lockCount == 0)
				{
					findBallsCount++;
				}

				if (!isContainsJelly && !this.isClearJellyGoal && 
					(int)this.recommandList[c].BallType < (int)DataMaster.BallType.Link && 
					this.recommandList[c].Hp > 0)
				{
					isContainsJelly = true;
				}

				if (!isContainsJelly && !this.isClearWebGoal && 
					(int)this.recommandList[c].BallType < (int)DataMaster.BallType.Link && 
					this.recommandList[c].Hp > 0)
				{
					isContainsJelly = true;
				}

				if (!isContainsJelly && !this.isClearFrogGoal && 
					(int)this.recommandList[c].BallType < (int)DataMaster.BallType.Link && 
					this.recommandList[c].Hp > 0)
				{
					isContainsJelly = true;
				}

				if (!isContainsUFO && 
					!this.isClearUFOGoal && 
					this.recommandList[c].BallType == DataMaster.BallType.UFO &&
					this.recommandList[c].Hp > 0)
				{
					isContainsUFO = true;
				}

				if (!isContainsUFO && 
					!this.isClearJailGoal && 
					this.recommandList[c].BallType == DataMaster.BallType.UFO &&
					this.recommandList[c].lockCount > 0)
				{
					isContainsUFO = true;
				}

				if (!isContainsUFO && 
					!this.isClearTimeBombGoal && 
					this.recommandList[c].BallType == DataMaster.BallType.UFO &&
					this.recommandList[c].timeCount > 0)
				{
					isContainsUFO = true;
				}

				if (!isContainsRock)
				{
					if (!this.isClearRockGoal || !this.isClearBatGoal ||
						!this.isClearGhostGoal || !this.isClearIceGoal)
					{
						if (this.IsAttackRock(this.recommandList[c]))
						{
							isContainsRock = true;
						}
					}
				}
			}
			
			// Once a group touching a given goal kind has been picked, later groups that do not
			// touch it are skipped.
			if ((!this.isClearJellyGoal || !this.isClearWebGoal || !this.isClearFrogGoal) && 
				(isFindJellyMatch && !isContainsJelly))
			{
				continue;
			}

			if ((!this.isClearUFOGoal || !this.isClearJailGoal || !this.isClearTimeBombGoal) && 
				(isFindUFOMatch && !isContainsUFO))
			{
				continue;
			}

			if ((!this.isClearRockGoal || !this.isClearBatGoal || !this.isClearGhostGoal || !this.isClearIceGoal) && 
				(isFindRockMatch && !isContainsRock))
			{
				continue;
			}

			// Goal priority runs star, then jelly, web and frog, then UFO, jail and time bomb,
			// then rock, bat, ghost and ice. The first group that meets the top open goal takes
			// the key ball even if it is smaller. For example, a red group of 4 with a red star
			// goal left replaces a blue group of 7 without one, and after that only larger groups
			// can win.
			if (findBallsCount >= this.matchSuccessCount)
			{
				if (!this.isClearStarGoal)
				{
					if (!isFindPrimaryColor && this.starGoalCounts[ballTypeIndex] > 0)
					{
						bestBallsCount = findBallsCount;
						matchKeyBall = this.ballList[i];
						isFindPrimaryColor = true;
					}
					else if (findBallsCount > bestBallsCount)
					{
						bestBallsCount = findBallsCount;
						matchKeyBall = this.ballList[i];
					}
				}
				else if (!this.isClearJellyGoal || !this.isClearWebGoal || !this.isClearFrogGoal)
				{
					if (!isFindJellyMatch && isContainsJelly)
					{
						bestBallsCount = findBallsCount;
						matchKeyBall = this.ballList[i];
						isFindJellyMatch = true;
					}
					else if (findBallsCount > bestBallsCount)
					{
						bestBallsCount = findBallsCount;
						matchKeyBall = this.ballList[i];
					}
				}
				else if (!this.isClearUFOGoal || !this.isClearJailGoal || !this.isClearTimeBombGoal)
				{
					if (!isFindUFOMatch && isContainsUFO)
					{
						bestBallsCount = findBallsCount;
						matchKeyBall = this.ballList[i];
						isFindUFOMatch = true;
					}
					else if (findBallsCount > bestBallsCount)
					{
						bestBallsCount = findBallsCount;
						matchKeyBall = this.ballList[i];
					}
				}
				else if (!this.isClearRockGoal || !this.isClearBatGoal ||
						!this.isClearGhostGoal || !this.isClearIceGoal)
				{
					if (!isFindRockMatch && isContainsRock)
					{
						bestBallsCount = findBallsCount;
						matchKeyBall = this.ballList[i];
						isFindRockMatch = true;
					}
					else if (findBallsCount > bestBallsCount)
					{
						bestBallsCount = findBallsCount;
						matchKeyBall = this.ballList[i];
					}
				}
				else if (findBallsCount > bestBallsCount)
				{
					bestBallsCount = findBallsCount;
					matchKeyBall = this.ballList[i];
				}
			}

			yield return null;
		}

		// FindMatchBalls is run again on the chosen key ball, so recommandList holds that group
		// for the glow below.
		if (matchKeyBall != null)
		{
			findBallsCount = 0;
			this.FindMatchBalls(matchKeyBall, false);
			for (int c = 0; c < this.recommandList.Count; c++)
			{
				if (this.recommandList[c].BallType != DataMaster.BallType.UFO && 
					!this.recommandList[c].isReaperBall && 
					this.recommandList[c].lockCount == 0)
				{
					findBallsCount++;
				}
			}
		}

		// Fallback: every living ball, including Link and higher types, is tried, and the first
		// group reaching matchSuccessCount is used.
		if (findBallsCount < this.matchSuccessCount)
		{
			for (int i = 0; i < this.ballList.Count; i++)
			{
				if (!this.ballList[i])
					continue;

				if (this.ballList[i].IsDead)
					continue;

				findBallsCount = 0;
				this.FindMatchBalls(this.ballList[i], false);
				for (int c = 0; c < this.recommandList.Count; c++)
				{
					if (this.recommandList[c].BallType != DataMaster.BallType.UFO && 
						!this.recommandList[c].isReaperBall && 
						this.recommandList[c].lockCount == 0)
					{
						findBallsCount++;
					}
				}

				if (findBallsCount >= this.matchSuccessCount)
					break;

				yield return null;
			}
		}


		// A found group glows. With no group, open star goals lead to ending the mission, and
		// otherwise the force button may light.
		if (findBallsCount >= this.matchSuccessCount)
		{
			this.HideAllGlowBall();
			for (int c = 0; c < this.recommandList.Count; c++)
				this.recommandList[c].ShowGlowEffect(true);

			UIManager.getInstance.SetActiveForceButtonEffect(false);
			yield break;
		}
		else if (!this.isClearAllStarGoal)
		{
			// The conditions are checked before the 1-second pause, and GameSetReady follows the
			// pause.
			if (!this.IsEndAllClearMission() || !this.isPlayable || this.isWaitGameOver || !this.isGameMode)
				yield break;
			
			yield return new WaitForSeconds(1.0f);
			
			this.CancelUseItem();
			this.retryCount = -1;
			this.GameSetReady();
		}
		else
		{
			if (this.IsNotAbleToConnect())
				UIManager.getInstance.SetActiveForceButtonEffect(true);
		}
	}

	/// <summary>
	/// Returns false when recommandList already holds at least matchSuccessCount balls or when any
	/// living Bomb or Link ball is on the board. Otherwise it returns true.
	/// </summary>
	private bool IsNotAbleToConnect()
	{
		if (this.recommandList.Count >= this.matchSuccessCount)
			return false;
		
		for (int i = 0; i < this.ballList.Count; i++)
		{
			if (!this.ballList[i])
				continue;
			
			if (this.ballList[i].IsDead)
				continue;

			if (this.ballList[i].BallType == DataMaster.BallType.Bomb)
				return false;
			
			if (this.ballList[i].BallType == DataMaster.BallType.Link)
				return false;
		}

		return true;
	}

	/// <summary>
	/// Returns true when no move toward the star goals seems possible. That means no living Bomb,
	/// no colour with enough balls, and not the case of a Link plus at least 2 colour balls.
	/// </summary>
	private bool IsEndAllClearMission()
	{
		// A group of at least matchSuccessCount left in recommandList by the last scan means the
		// mission is not at an end.
		if (this.recommandList.Count >= this.matchSuccessCount)
			return false;
		
		bool isBombBall = false;
		bool isLinkBall = false;
		bool isColorBall = false;
		
		// Counts living balls for the first five type indices only. A ball adds to colorBallCount
		// only when its index is below both End and 5.
		int[] arrTypeCount = new int[5];
		int typeIndex = 0;
		int colorBallCount = 0;
		
		for (int i = 0; i < this.ballList.Count; i++)
		{
			if (!this.ballList[i])
				continue;

			if (this.ballList[i].IsDead)
				continue;

			if (!isBombBall && this.ballList[i].BallType == DataMaster.BallType.Bomb)
				isBombBall = true;

			if (!isLinkBall && this.ballList[i].BallType == DataMaster.BallType.Link)
				isLinkBall = true;

			typeIndex = Convert.ToInt32(this.ballList[i].BallType);
			if (typeIndex < Convert.ToInt32(DataMaster.BallType.End) && 
				typeIndex < arrTypeCount.Length)
			{
				arrTypeCount[typeIndex]++;
				colorBallCount++;
			}
		}

		for (int i = 0; i < arrTypeCount.Length; i++)
		{
			// && binds tighter than ||, so a colour qualifies with 3 balls while its goal is open,
			// or with 6 balls once its goal is done. For example, 3 reds with goal 2 qualify,
			// while 5 blues with goal 0 do not.
			if (!isColorBall && arrTypeCount[i] >= 3 && this.clearStarGoalCounts[i] > 0 ||
				arrTypeCount[i] >= 6 && this.clearStarGoalCounts[i] <= 0)
			{
				isColorBall = true;
				break;
			}
		}

		// For example, with no Bomb, no qualifying colour and one Link, the result is true with 1
		// colour ball and false with 2.
		return !(isBombBall || isColorBall || (isLinkBall && colorBallCount >= 2));
	}
}
