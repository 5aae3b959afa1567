/*
 * Resolves a finished chain of selected balls and the turn bookkeeping that follows it. MatchCheck
 * reads checkList, counts the chain and may stop early to gate a tutorial step. It then kills or
 * hits each ball, spawns a bomb for long chains, updates goals and score, and damages targeted
 * bosses, UFOs, reapers and rocks. Finally it clears the selection state and ends the turn. UFO
 * and reaper damage run as coroutines that step over time and call CheckCompleteAll when they end.
 * FinishTurn counts turns down and ticks time bombs, and at zero turns or on an explosion it
 * starts PlayWaitCheckGameOver, which waits for running animations before ending the stage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DataMaster;

public partial class GameMaster : MonoBehaviour
{
	/// <summary>
	/// Parents the jail overlay for ball.jailIndex to the ball, centred on it, then shows or hides
	/// the five mark sprites A to E from isMarked[0..4]. PlayDamageToReaper later reads these marks
	/// back through activeSelf. A jailIndex at or past objImageJailBalls.Length leaves everything
	/// unchanged.
	/// </summary>
	private void SetJailBallTarget(Ball ball, bool[] isMarked)
	{
		if (ball == null)
		{
			return;
		}
		int jailIndex = ball.jailIndex;
		if (jailIndex >= this.objImageJailBalls.Length)
		{
			return;
		}
		this.objImageJailBalls[jailIndex].SetActive(true);
		// Parenting makes the overlay follow the ball as it moves. The local position and rotation
		// are reset afterwards so it sits exactly on the ball's origin.
		this.objImageJailBalls[jailIndex].transform.SetParent(ball.transform);
		this.objImageJailBalls[jailIndex].transform.localPosition = Vector2.zero;
		this.objImageJailBalls[jailIndex].transform.localRotation = Quaternion.identity;
		// With fewer than five flags, the overlay is shown but the marks keep whatever state they
		// had.
		if (isMarked.Length < 5)
		{
			return;
		}
		this.spriteJailBallA[jailIndex].gameObject.SetActive(isMarked[0]);
		this.spriteJailBallB[jailIndex].gameObject.SetActive(isMarked[1]);
		this.spriteJailBallC[jailIndex].gameObject.SetActive(isMarked[2]);
		this.spriteJailBallD[jailIndex].gameObject.SetActive(isMarked[3]);
		this.spriteJailBallE[jailIndex].gameObject.SetActive(isMarked[4]);
	}

	/// <summary>
	/// Moves the single boss HP overlay onto the ball the same way the jail overlay is attached,
	/// and resets both HP digit sprites to one fixed color.
	/// </summary>
	private void SetBossHpTarget(Ball ball)
	{
		if (ball == null)
		{
			return;
		}
		this.objImageBossHp.SetActive(true);
		this.objImageBossHp.transform.SetParent(ball.transform);
		this.objImageBossHp.transform.localPosition = Vector2.zero;
		this.objImageBossHp.transform.localRotation = Quaternion.identity;
		this.spriteBossHPTen.color = new Color(0.3f, 0.14f, 0.04f);
		this.spriteBossHPOne.color = new Color(0.3f, 0.14f, 0.04f);
	}

	/// <summary>
	/// Takes a ball from the pool, turns it into a bomb of the given size at targetBall's position
	/// and registers it in ballList. If the pool is empty or the object has no Ball component,
	/// nothing is created. The rest decides whether to play a bomb tutorial for the new bomb.
	/// </summary>
	private void CreateBomb(Ball targetBall, BombType bombType)
	{
		if (targetBall == null)
		{
			return;
		}
		GameObject ballObj = this.ballPool.Pop();
		if (ballObj == null)
		{
			return;
		}
		Ball ball = ballObj.GetComponent<Ball>();
		if (ball == null)
		{
			return;
		}
		AudioManager.getInstance.PlayPokkiBarSE();
		ball.InitBomb(bombType);
		ball.transform.position = targetBall.transform.position;
		this.ballList.Add(ball);
		// Tutorials run only while isTutoBomb is set, the stage is not cleared and more than one
		// turn remains.
		if (this.isTutoBomb && !this.isStageClear && this.leftTurn > 1)
		{
			// On stage 37 only an XL bomb plays a tutorial, with BombType.End passed, and that
			// switches tutorials off. Other sizes return here without touching the saved counters.
			if (PlayerInfoManager.getInstance.StageNum == 37)
			{
				if (bombType == BombType.BombXL)
				{
					base.StartCoroutine(this.PlayTutorialBomb(ball, BombType.End));
					this.isTutoBomb = false;
				}
				return;
			}
			int tutoCount = 0;
			switch (bombType)
			{
			case BombType.BombS:
				tutoCount = PlayerPrefs.GetInt("TutoBombS", 0);
				// On the listed stages, a size whose counter is already above 0 gets no tutorial.
				// On stages 1, 9 and 11 this applies only once the first tutorial bomb of the run
				// has been shown. On any other stage the tutorial plays and the counter just
				// grows: for example, stage 13 with TutoBombS at 1 returns, while stage 5 raises
				// it to 2 and plays.
				if ((PlayerInfoManager.getInstance.StageNum == 1 && !this.isFirstTutoBomb) || (PlayerInfoManager.getInstance.StageNum == 9 && !this.isFirstTutoBomb) || (PlayerInfoManager.getInstance.StageNum == 11 && !this.isFirstTutoBomb) || PlayerInfoManager.getInstance.StageNum == 13 || PlayerInfoManager.getInstance.StageNum == 20 || PlayerInfoManager.getInstance.StageNum == 22 || PlayerInfoManager.getInstance.StageNum == 29 || PlayerInfoManager.getInstance.StageNum == 37)
				{
					if (tutoCount > 0)
					{
						return;
					}
				}
				PlayerPrefs.SetInt("TutoBombS", ++tutoCount);
				break;
			case BombType.BombM:
				tutoCount = PlayerPrefs.GetInt("TutoBombM", 0);
				// Same rule for the M size, except that stages 9 and 11 check the counter
				// unconditionally and stage 22 does so only after the first tutorial bomb.
				if ((PlayerInfoManager.getInstance.StageNum == 1 && !this.isFirstTutoBomb) || PlayerInfoManager.getInstance.StageNum == 9 || PlayerInfoManager.getInstance.StageNum == 11 || PlayerInfoManager.getInstance.StageNum == 13 || PlayerInfoManager.getInstance.StageNum == 20 || (PlayerInfoManager.getInstance.StageNum == 22 && !this.isFirstTutoBomb) || PlayerInfoManager.getInstance.StageNum == 29 || PlayerInfoManager.getInstance.StageNum == 37)
				{
					if (tutoCount > 0)
					{
						return;
					}
				}
				PlayerPrefs.SetInt("TutoBombM", ++tutoCount);
				break;
			case BombType.BombL:
				tutoCount = PlayerPrefs.GetInt("TutoBombL", 0);
				// For the L size only stage 1 waits for the first tutorial bomb. All other listed
				// stages skip once the counter is above 0.
				if (((PlayerInfoManager.getInstance.StageNum == 1 && !this.isFirstTutoBomb) || PlayerInfoManager.getInstance.StageNum == 9 || PlayerInfoManager.getInstance.StageNum == 11 || PlayerInfoManager.getInstance.StageNum == 13 || PlayerInfoManager.getInstance.StageNum == 20 || PlayerInfoManager.getInstance.StageNum == 22 || PlayerInfoManager.getInstance.StageNum == 29 || PlayerInfoManager.getInstance.StageNum == 37) && tutoCount > 0)
				{
					return;
				}
				PlayerPrefs.SetInt("TutoBombL", ++tutoCount);
				break;
			case BombType.BombXL:
				tutoCount = PlayerPrefs.GetInt("TutoBombXL", 0);
				// XL size: stages 1 and 37 depend on isFirstTutoBomb, and the other listed stages
				// skip once the counter is above 0.
				if (((PlayerInfoManager.getInstance.StageNum == 1 && !this.isFirstTutoBomb) || PlayerInfoManager.getInstance.StageNum == 9 || PlayerInfoManager.getInstance.StageNum == 11 || PlayerInfoManager.getInstance.StageNum == 13 || PlayerInfoManager.getInstance.StageNum == 20 || PlayerInfoManager.getInstance.StageNum == 22 || PlayerInfoManager.getInstance.StageNum == 29 || (PlayerInfoManager.getInstance.StageNum == 37 && !this.isFirstTutoBomb)) && tutoCount > 0)
				{
					return;
				}
				PlayerPrefs.SetInt("TutoBombXL", ++tutoCount);
				break;
			}
			// Clearing the flag makes the conditional stage clauses above consult the saved
			// counter from now on.
			if (this.isFirstTutoBomb)
			{
				this.isFirstTutoBomb = false;
			}
			// Writes the incremented counter to disk, so the skip survives a restart.
			PlayerPrefs.Save();
			base.StartCoroutine(this.PlayTutorialBomb(ball, bombType));
			// tutoBombCount caps how many bomb tutorials play. Reaching 0 or below turns them off
			// for the rest of the stage.
			this.tutoBombCount--;
			if (this.tutoBombCount <= 0)
			{
				this.isTutoBomb = false;
			}
		}
	}

	/// <summary>
	/// Pool-based bomb spawn at a free position, with no sound and no tutorial handling.
	/// </summary>
	private void CreateBomb(Vector2 pos, BombType bombType)
	{
		GameObject ballObj = this.ballPool.Pop();
		if (ballObj == null)
		{
			return;
		}
		Ball ball = ballObj.GetComponent<Ball>();
		if (ball == null)
		{
			return;
		}
		ball.InitBomb(bombType);
		ball.transform.position = pos;
		this.ballList.Add(ball);
	}

	/// <summary>
	/// Places a newly created ball in one of 7 columns, 0.78 apart from x = -2.35, with each ball
	/// 0.08375 higher than the last. Count 1 gives (-2.35, 4), and count 8 returns to the first
	/// column at y = 4.586. The count wraps from 100 back to 1, so the highest spawn height is
	/// about 12.29.
	/// </summary>
	private void SetBallCreatePos(Ball ball)
	{
		if (ball == null)
		{
			return;
		}
		float x = -2.35f + (float)(this.ballCreateCount - 1) % 7f * 0.78f;
		float y = 4f + (float)(this.ballCreateCount - 1) * 0.125f * 0.67f;
		// The increment happens after x and y are computed, so this ball uses the current count.
		this.ballCreateCount++;
		if (this.ballCreateCount > 100)
		{
			this.ballCreateCount = 1;
		}
		ball.transform.localPosition = new Vector2(x, y);
	}

	private void AddScore(int value = 1)
	{
		PlayerInfoManager.getInstance.AddScore(value);
	}

	/// <summary>
	/// Spends the current rushScore threshold from the player's score, raises the level and adds
	/// 250 to the threshold, or 500 once the new level is above 4. For example, level 3 to 4 adds
	/// 250, and level 4 to 5 adds 500. It then refreshes the UI, resets the timer and plays the
	/// level-up text.
	/// </summary>
	private void LevelUpSurvive()
	{
		AudioManager.getInstance.PlayLevelUpSE();
		PlayerInfoManager.getInstance.MinusScore(this.rushScore);
		this.rushLevel++;
		this.rushScore += ((this.rushLevel > 4) ? 500 : 250);
		UIManager.getInstance.SetTargetRankRush(this.rushLevel, this.rushScore);
		UIManager.getInstance.DrawScore(PlayerInfoManager.getInstance.Score);
		this.ResetTimer();
		base.StartCoroutine(this.PlayLevelUp());
	}

	/// <summary>
	/// Adds score after one second of scaled game time.
	/// </summary>
	private IEnumerator PlayAddScore(int value = 1)
	{
		yield return new WaitForSeconds(1f);
		PlayerInfoManager.getInstance.AddScore(value);
		yield break;
	}

	private void LevelUpOver()
	{
	}

	/// <summary>
	/// Waits in real time, so the text hides after two seconds even when Time.timeScale is zero.
	/// </summary>
	private IEnumerator PlayLevelUp()
	{
		UIManager.getInstance.SetLevelUpTextAnim();
		yield return new WaitForSecondsRealtime(2f);
		UIManager.getInstance.SetActiveLevelUpText(false);
		yield break;
	}

	/// <summary>
	/// Each ball must be unmarked while it is still in checkList, before the lists are emptied and
	/// the chain UI is hidden.
	/// </summary>
	private void UnMarkAll()
	{
		for (int i = 0; i < this.checkList.Count; i++)
		{
			this.UnMarkBall(this.checkList[i]);
		}
		this.HideAllGlowBall();
		this.recommandList.Clear();
		this.checkList.Clear();
		UIManager.getInstance.HideChainUI();
	}

	/// <summary>
	/// Clears focus only; checkList itself is kept.
	/// </summary>
	private void UnFocusAllCheckedBall()
	{
		for (int i = 0; i < this.checkList.Count; i++)
		{
			this.UnFocusBall(this.checkList[i]);
		}
	}

	/// <summary>
	/// Resolves the current chain. It counts balls, checks the tutorial gate, damages balls, picks
	/// a bomb tier, applies goals and score, handles boss, UFO and rock targets, then clears the
	/// selection and spends a turn.
	/// </summary>
	private void MatchCheck()
	{
		// ballType is the first counted ball's type, used for the chain effect. colorType is the
		// first ball whose type value is below 5, reapers and locked balls included. It drives
		// reaper damage and the score popup.
		BallType ballType = BallType.End;
		this.matchCheckCount = 0;
		this.matchDamageCount = 0;
		bool isCreateBomb = false;
		Dictionary<BallType, int> killCounts = new Dictionary<BallType, int>();
		BallType colorType = BallType.End;
		for (int i = 0; i < this.checkList.Count; i++)
		{
			// UFOs, reaper balls and locked balls are not counted toward matchCheckCount.
			if (this.checkList[i].BallType != BallType.UFO && !this.checkList[i].isReaperBall && this.checkList[i].lockCount == 0)
			{
				if (ballType == BallType.End)
				{
					ballType = this.checkList[i].BallType;
				}
				this.matchCheckCount++;
				// matchDamageCount is the number that sets bomb size, score, UFO damage and reaper
				// unlocks. It counts only counted balls with Hp 0, a type value below 5, and no
				// web or frog cover.
				if (this.checkList[i].Hp == 0 && (int)this.checkList[i].BallType < 5 && !this.checkList[i].isCoverWeb && !this.checkList[i].isCoverFrog)
				{
					this.matchDamageCount++;
				}
			}
			if (colorType == BallType.End && (int)this.checkList[i].BallType < 5)
			{
				colorType = this.checkList[i].BallType;
			}
		}
		// In tutorial missions each step needs a minimum chain length, and some steps also need a
		// UFO. A shorter chain, or an unlisted step, returns before any ball is resolved.
		if (this.isTutorialMission)
		{
			switch (this.tutorialStep)
			{
			case 51:
				if (this.matchCheckCount < 7)
				{
					return;
				}
				this.AddTutorialStep();
				break;
			case 33:
				if (this.matchCheckCount < 6)
				{
					return;
				}
				this.AddTutorialStep();
				break;
			case 41:
				// Steps 41 and 42 take the UFO requirement from isTargetUFO, not from the list
				// contents.
				if (this.matchCheckCount < 3 || !this.isTargetUFO)
				{
					return;
				}
				this.AddTutorialStep();
				break;
			case 42:
				if (this.matchCheckCount < 4 || !this.isTargetUFO)
				{
					return;
				}
				this.AddTutorialStep();
				break;
			case 91:
				// Step 91 asks for the 3 balls PlayTutorialFirst lights, 9 to 11, on every mission step.
				if (this.matchCheckCount < 3)
				{
					return;
				}
				this.AddTutorialStep();
				break;
			case 92:
			case 94:
			case 95:
				if (this.matchCheckCount < 6)
				{
					return;
				}
				this.AddTutorialStep();
				break;
			case 96:
				if (this.matchCheckCount < 3)
				{
					return;
				}
				this.AddTutorialStep();
				break;
			case 97:
				// Steps 97 and 93 require a UFO to actually be in checkList, alongside a minimum
				// of 3 or 6 counted balls.
				if (this.matchCheckCount >= 3)
				{
					bool hasUFO = false;
					for (int i = 0; i < this.checkList.Count; i++)
					{
						if (this.checkList[i].BallType == BallType.UFO)
						{
							hasUFO = true;
							break;
						}
					}
					if (!hasUFO)
					{
						return;
					}
					this.AddTutorialStep();
					break;
				}
				return;
			case 98:
				if (this.matchCheckCount < 4)
				{
					return;
				}
				this.AddTutorialStep();
				break;
			case 99:
				if (this.matchCheckCount < 8)
				{
					return;
				}
				this.AddTutorialStep();
				break;
			case 93:
				if (this.matchCheckCount >= 6)
				{
					bool hasUFO = false;
					for (int i = 0; i < this.checkList.Count; i++)
					{
						if (this.checkList[i].BallType == BallType.UFO)
						{
							hasUFO = true;
							break;
						}
					}
					if (!hasUFO)
					{
						return;
					}
					this.AddTutorialStep();
					break;
				}
				return;
			default:
				return;
			}
		}
		// Balls with Hp 0, other than UFOs, are killed and pushed to deadList. A reaper Link ball
		// is instead damaged only when matchDamageCount reaches its reaperLockCount. Balls with Hp
		// left and a type value below 5 take a jelly hit.
		for (int i = 0; i < this.checkList.Count; i++)
		{
			if (this.checkList[i].Hp == 0)
			{
				if (this.checkList[i].BallType != BallType.UFO)
				{
					if (this.checkList[i].BallType == BallType.Link && this.checkList[i].isReaperBall)
					{
						if (this.matchDamageCount >= this.checkList[i].reaperLockCount)
						{
							this.DamageToReaper(this.checkList[i], colorType);
						}
					}
					else
					{
						this.KillBall(this.checkList[i]);
						this.deadList.Push(this.checkList[i]);
						// Link balls die but are not added to the per-type goal counts.
						if (this.checkList[i].BallType != BallType.Link)
						{
							if (killCounts.ContainsKey(this.checkList[i].BallType))
							{
								killCounts[this.checkList[i].BallType]++;
							}
							else
							{
								killCounts.Add(this.checkList[i].BallType, 1);
							}
						}
					}
				}
			}
			else if ((int)this.checkList[i].BallType < 5)
			{
				// Records that a frog-covered ball was hit; CheckDiffuceBlock reads and resets
				// this after the chain.
				if (!this.isHitFrog && this.checkList[i].isCoverFrog)
				{
					this.isHitFrog = true;
				}
				this.AttackJelly(this.checkList[i], true);
			}
		}
		this.rescueStarCount += this.matchDamageCount;
		BombType bombType = BombType.BombS;
		// A bomb needs at least 6 damaging balls. In tutorial missions it is also limited to the
		// listed stages.
		isCreateBomb = (this.matchDamageCount >= 6 && (!this.isTutorialMission || PlayerInfoManager.getInstance.StageNum == 1 || PlayerInfoManager.getInstance.StageNum == 9 || PlayerInfoManager.getInstance.StageNum == 11 || PlayerInfoManager.getInstance.StageNum == 13 || PlayerInfoManager.getInstance.StageNum == 22 || PlayerInfoManager.getInstance.StageNum == 29 || PlayerInfoManager.getInstance.StageNum == 37));
		// Tiers by matchDamageCount: 15 or more gives XL, 10 to 14 gives L, 8 to 9 gives M, and 6
		// to 7 gives S. For example, 11 gives BombL. Below 6 the type stays S but no bomb is
		// created.
		if (this.matchDamageCount >= 15)
		{
			AudioManager.getInstance.PlayAmagingSE();
			UIManager.getInstance.ShowChainEffect(KillEffectType.Perfect, ballType);
			bombType = BombType.BombXL;
		}
		else if (this.matchDamageCount >= 10)
		{
			AudioManager.getInstance.PlayPerfectSE();
			UIManager.getInstance.ShowChainEffect(KillEffectType.Amazing, ballType);
			bombType = BombType.BombL;
		}
		else if (this.matchDamageCount >= 8)
		{
			AudioManager.getInstance.PlayGoodSE();
			UIManager.getInstance.ShowChainEffect(KillEffectType.Excellent, ballType);
			bombType = BombType.BombM;
		}
		else if (this.matchDamageCount >= 6)
		{
			// seCount alternates, so the nice sound plays on every other 6 to 7 chain.
			if (this.seCount % 2 == 0)
			{
				AudioManager.getInstance.PlayNiceSE();
			}
			this.seCount++;
			UIManager.getInstance.ShowChainEffect(KillEffectType.Good, ballType);
			bombType = BombType.BombS;
		}
		Ball ball = null;
		// The bomb spawns on the last ball in chain order that reports IsDead, or on the chain's
		// last ball if none does.
		for (int i = this.checkList.Count - 1; i >= 0; i--)
		{
			if (this.checkList[i].IsDead)
			{
				ball = this.checkList[i];
				break;
			}
		}
		if (!ball)
		{
			ball = this.checkList[this.checkList.Count - 1];
		}
		if (isCreateBomb)
		{
			AudioManager.getInstance.PlayBombBornSE();
			this.CreateBomb(ball, bombType);
			this.ChangeBombGoalCount(bombType, 1);
			if (!this.isClearSpecialGoal)
			{
				UIManager.getInstance.ShowGoalChangeEffect(ball, bombType);
			}
		}
		// Goal counts are applied once per ball type, after all kills are tallied.
		Dictionary<BallType, int>.Enumerator enumerator = killCounts.GetEnumerator();
		while (enumerator.MoveNext())
		{
			KeyValuePair<BallType, int> pair = enumerator.Current;
			this.ChangeGoalCount(pair.Key, pair.Value);
		}
		// At most one over-goal step per chain; the release effect appears at the first ball whose
		// type value is below 5.
		if (this.matchDamageCount >= this.overCountLine && !this.isClearOverGoal)
		{
			this.ChangeOverGoalCount(1);
			AudioManager.getInstance.PlayLevelUpSE();
			for (int i = 0; i < this.checkList.Count; i++)
			{
				if ((int)this.checkList[i].BallType < 5)
				{
					UIManager.getInstance.ShowReleaseEffect(BallType.Over, this.checkList[i].transform.position, true);
					break;
				}
			}
		}
		int ballsScore = this.GetBallsScore(this.matchDamageCount);
		this.AddScore(ballsScore);
		UIManager.getInstance.DrawScoreUpExpect(ballsScore, ball.transform.position, (int)colorType);
		// isTargetBoss is passed to the destroy coroutine before the boss block below clears it.
		base.StartCoroutine(this.DestroyBallPlay(this.deadList, this.isTargetBoss, isCreateBomb));
		// The boss is hit only if it was targeted and is alive with bossHp left, and only once its
		// own Hp is at 0 or below.
		if (this.bossBall && this.bossHp > 0 && !this.bossBall.IsDead && this.isTargetBoss)
		{
			this.isTargetBoss = false;
			this.bossBall.HideGlowEffect(false);
			if (this.bossBall.Hp <= 0)
			{
				this.HitBoss(1);
			}
		}
		// Each UFO in the chain that is unlocked, or whose lockCount is no more than
		// matchDamageCount, takes matchDamageCount damage through PlayDamageUFO.
		if (this.isTargetUFO)
		{
			List<Ball> ufoList = new List<Ball>();
			for (int i = 0; i < this.checkList.Count; i++)
			{
				if (this.checkList[i].BallType == BallType.UFO)
				{
					ufoList.Add(this.checkList[i]);
				}
			}
			for (int i = 0; i < ufoList.Count; i++)
			{
				if (ufoList[i].lockCount <= 0 || this.matchDamageCount >= ufoList[i].lockCount)
				{
					this.DamageToUFO(ufoList[i], this.matchDamageCount);
				}
			}
			this.isTargetUFO = false;
		}
		// Each checked rock gives 20 points. A rock with Hp left loses 1. Otherwise it is
		// released: a snow ball turns 3 stars to ice, a covered ball reverts to preBallType, and
		// any other rock is killed and counted toward the rock, bat or ghost goal.
		if (this.rockList.Count > 0 && this.rockCheckList.Count > 0)
		{
			for (int i = 0; i < this.rockCheckList.Count; i++)
			{
				AudioManager.getInstance.PlayRockSE();
				this.AddScore(20);
				UIManager.getInstance.ShowScoreUpUI(this.rockCheckList[i].transform.position, 20, 0);
				if (!this.isHitIce && this.rockCheckList[i].isIceBall)
				{
					this.isHitIce = true;
				}
				if (this.rockCheckList[i].Hp > 0)
				{
					this.rockCheckList[i].Damage(1);
					this.rockCheckList[i].HideGlowEffect(false);
					this.ShowRockHitEffect(this.rockCheckList[i]);
				}
				else
				{
					if (!this.rockCheckList[i].isSnowBall)
					{
						UIManager.getInstance.ShowReleaseEffect(this.rockCheckList[i], null, true, false, BombType.End, null, false);
					}
					if (this.rockCheckList[i].isSnowBall)
					{
						this.ChangeRandomStarToIce(this.rockCheckList[i], 3);
					}
					if (this.rockList.Contains(this.rockCheckList[i]))
					{
						this.rockList.Remove(this.rockCheckList[i]);
					}
					if (this.iceList.Contains(this.rockCheckList[i]))
					{
						this.iceList.Remove(this.rockCheckList[i]);
						this.ChangeIceGoalCount(1);
					}
					if (this.rockCheckList[i].preBallType != BallType.End)
					{
						this.rockCheckList[i].ChangeBallType(this.rockCheckList[i].preBallType);
					}
					else
					{
						this.KillBall(this.rockCheckList[i]);
						if (!this.rockCheckList[i].isBatBox && !this.rockCheckList[i].isGhostBox && !this.rockCheckList[i].isSnowBall)
						{
							this.ChangeRockGoalCount(1);
						}
						else if (this.rockCheckList[i].isBatBox)
						{
							this.ChangeBatGoalCount(1);
						}
						else if (this.rockCheckList[i].isGhostBox)
						{
							this.ChangeGhostGoalCount(1);
						}
						this.deadList.Push(this.rockCheckList[i]);
					}
				}
			}
			this.rockCheckList.Clear();
		}
		if (!this.isStageClear && !this.isFeverTime)
		{
			this.CheckCompleteAll();
		}
		// Unfocus runs before UnMarkAll, because UnMarkAll empties checkList.
		this.UnFocusAllCheckedBall();
		this.UnMarkAll();
		this.checkList.Clear();
		// Ice, boss and frog spreading run after every resolved chain, using the hit flags set
		// above.
		this.CheckDiffuceBlock();
		if (this.matchCheckCount > this.maxLinkCount)
		{
			this.maxLinkCount = this.matchCheckCount;
			if (this.rankGameType == RankGameType.TurnLink || this.rankGameType == RankGameType.TimeLink)
			{
				UIManager.getInstance.SetTargetRankLink(this.maxLinkCount);
			}
		}
		// Only turn-limited stages spend a turn per chain.
		if (this.limitType == LimitType.Turn)
		{
			this.FinishTurn();
			UIManager.getInstance.SetVisibleMoveMinusMark(false);
		}
	}

	private void DamageToUFO(Ball ball, int damage = 1)
	{
		base.StartCoroutine(this.PlayDamageUFO(ball, damage));
	}

	private void DamageToReaper(Ball ball, BallType matchType = BallType.End)
	{
		base.StartCoroutine(this.PlayDamageToReaper(ball, matchType));
	}

	/// <summary>
	/// With no matchType given, a color is picked at random among the jail marks still shown. That
	/// color's lock is removed and its mark hidden. Once every jail is complete, the ball is
	/// killed, followed by a help mark for 20 × 0.05 s, then removed, scored and destroyed.
	/// CheckCompleteAll runs even when no color could be chosen.
	/// </summary>
	private IEnumerator PlayDamageToReaper(Ball ball, BallType matchType = BallType.End)
	{
		if (!ball)
		{
			yield break;
		}
		int reaperDelayCount = 0;
		WaitForSeconds delayUFO = new WaitForSeconds(0.05f);
		if (ball.isReaperBall)
		{
			if (matchType == BallType.End)
			{
				List<int> markedIndices = new List<int>();
				// Marks are read only for jail slots 0 to 4.
				if (ball.jailIndex >= 0 && ball.jailIndex < 5)
				{
					if (this.spriteJailBallA[ball.jailIndex].gameObject.activeSelf)
					{
						markedIndices.Add(0);
					}
					if (this.spriteJailBallB[ball.jailIndex].gameObject.activeSelf)
					{
						markedIndices.Add(1);
					}
					if (this.spriteJailBallC[ball.jailIndex].gameObject.activeSelf)
					{
						markedIndices.Add(2);
					}
					if (this.spriteJailBallD[ball.jailIndex].gameObject.activeSelf)
					{
						markedIndices.Add(3);
					}
					if (this.spriteJailBallE[ball.jailIndex].gameObject.activeSelf)
					{
						markedIndices.Add(4);
					}
				}
				if (markedIndices.Count > 0)
				{
					int pick = this.rand.Next(0, markedIndices.Count);
					if (markedIndices.Count > pick)
					{
						// The pick indexes 0 to 4 map onto the first five BallType values in the
						// same order as the switch below (A=Yellow, B=Green, C=Blue, D=Puple,
						// E=White), so the cast must keep that enum order.
						matchType = (BallType)markedIndices[pick];
					}
				}
			}
			if (matchType != BallType.End)
			{
				ball.RemoveReaperLock(matchType);
				AudioManager.getInstance.PlayReaperSE();
				if (ball.jailIndex >= 0 && ball.jailIndex < 5)
				{
					switch (matchType)
					{
					case BallType.Yellow:
						this.spriteJailBallA[ball.jailIndex].gameObject.SetActive(false);
						break;
					case BallType.Green:
						this.spriteJailBallB[ball.jailIndex].gameObject.SetActive(false);
						break;
					case BallType.Blue:
						this.spriteJailBallC[ball.jailIndex].gameObject.SetActive(false);
						break;
					case BallType.Puple:
						this.spriteJailBallD[ball.jailIndex].gameObject.SetActive(false);
						break;
					case BallType.White:
						this.spriteJailBallE[ball.jailIndex].gameObject.SetActive(false);
						break;
					}
					UIManager.getInstance.ShowReleaseEffect(matchType, ball.transform.position, this.rand.Next(0, 2) == 1);
				}
				// A reaper with locks still left stays alive and skips the completion check.
				if (!ball.IsAllCompJail())
				{
					yield break;
				}
				this.KillBall(ball);
				UIManager.getInstance.SetActiveHelpMark(true, 1);
				while (reaperDelayCount < 20)
				{
					UIManager.getInstance.SetTargetHelpMark(ball.transform.position);
					reaperDelayCount++;
					yield return delayUFO;
				}
				UIManager.getInstance.SetActiveHelpMark(false, 0);
				if (this.reaperList.Contains(ball))
				{
					this.reaperList.Remove(ball);
				}
				if (!this.isTutorialMission)
				{
					UIManager.getInstance.ShowScoreUpUI(ball.transform.position, 10, 0);
					UIManager.getInstance.ShowReleaseEffect(ball, null, true, false, BombType.End, null, false);
				}
				this.ShowSparkEffect(ball.transform.position, ball.BallType);
				this.ChangeReaperGoalCount(1);
				this.DestroyBall(ball);
				// The jail and UFO HP overlays are reset by the indexes the ball held.
				this.ResetJailBallUI(ball.jailIndex);
				this.ResetUFOHpUI(ball.ufoIndex);
			}
			this.CheckCompleteAll();
		}
		yield break;
	}

	/// <summary>
	/// Handles three cases: a time bomb in tBombList, a locked ball with lockCount above 0, or a
	/// plain UFO. Damage is at least 1 and is applied one point per 0.125 s until it runs out or Hp
	/// reaches 0. For example, 5 damage on a UFO with Hp 3 kills it on the third hit, then the loop
	/// stops with 2 unused.
	/// </summary>
	private IEnumerator PlayDamageUFO(Ball ball, int damageCount)
	{
		if (!ball)
		{
			yield break;
		}
		bool isTimeBomb = this.tBombList.Contains(ball);
		bool isLockBall = ball.lockCount > 0;
		bool isUFO = !this.tBombList.Contains(ball) && !isLockBall;
		WaitForSeconds delay = new WaitForSeconds(0.125f);
		if (damageCount < 1)
		{
			damageCount = 1;
		}
		if (isUFO)
		{
			UIManager.getInstance.ShowUFODamage(ball, damageCount);
		}
		while (damageCount > 0)
		{
			if (ball.Hp <= 0)
			{
				break;
			}
			damageCount--;
			ball.Damage(1);
			this.ChangeUFOHpUI(ball);
			if (isLockBall)
			{
				// A locked ball breaks once Hp drops below 4, releasing a new ball of its UFOType
				// in its place.
				if (ball.Hp < 4)
				{
					this.KillBall(ball);
					UIManager.getInstance.ShowReleaseEffect(ball, null, true, false, BombType.End, null, false);
					Ball ufoBall = this.CreateTypeBall(ball.UFOType);
					ufoBall.transform.position = ball.transform.position;
					this.ballList.Add(ufoBall);
					this.ChangeJailGoalCount(1);
					this.DestroyBall(ball);
					this.ResetUFOHpUI(ball.ufoIndex);
					break;		// 자물쇠 종료
				}
				AudioManager.getInstance.PlayUfoGetScoreSE();
			}
			else if (ball.Hp < 1)
			{
				this.KillBall(ball);
				UIManager.getInstance.ShowReleaseEffect(ball, null, true, false, BombType.End, null, false);
				if (isLockBall)
				{
					Ball ufoBall = this.CreateTypeBall(ball.UFOType);
					ufoBall.transform.position = ball.transform.position;
					this.ballList.Add(ufoBall);
					this.ChangeJailGoalCount(1);
				}
				else if (isTimeBomb)
				{
					if (this.tBombList.Contains(ball))
					{
						this.tBombList.Remove(ball);
					}
					this.ChangeTimeBombGoalCount(1);
				}
				else
				{
					this.ChangeUFOGoalCount(1);
				}
				this.DestroyBall(ball);
				this.ResetUFOHpUI(ball.ufoIndex);
				// A destroyed time bomb respawns while leftTimeBombCountAll is above 0. A UFO
				// respawns while leftUFOCountAll is above 0, but not in tutorial missions.
				if (isTimeBomb)
				{
					if (this.leftTimeBombCountAll > 0)
					{
						base.StartCoroutine(this.PlayCreateLeftTBombBall());
					}
				}
				else if (this.leftUFOCountAll > 0 && !this.isTutorialMission)
				{
					base.StartCoroutine(this.PlayCreateUFOBall(0f));
				}
			}
			else
			{
				AudioManager.getInstance.PlayUfoGetScoreSE();
			}
			yield return delay;
		}
		this.CheckCompleteAll();
		yield break;
	}

	/// <summary>
	/// ItemType.End is ignored. Any other item ends item use and drops touch state, so the next
	/// touch starts a fresh chain.
	/// </summary>
	private void OnUsedItem(ItemType type)
	{
		if (type == ItemType.End)
		{
			return;
		}
		this.CancelUseItem();
		this.lastCheckBall = (this.touchBall = null);
		this.isTouched = false;
	}

	/// <summary>
	/// Forces a win with a 100-point bonus. Stage numbers 9000 and up finish as a rank game.
	/// </summary>
	public void TestWin(bool isWithFever = false)
	{
		if (!this.isStageClear)
		{
			this.AddScore(100);
			if (PlayerInfoManager.getInstance.StageNum >= 9000)
			{
				this.FinishRankGame();
			}
			else
			{
				this.StageClear();
			}
		}
	}

	public void TestLose()
	{
	}

	/// <summary>
	/// Does nothing in debug mode or with no turns left. Otherwise it spends one turn and ticks
	/// every time bomb. A bomb reaching 0 explodes, undoing any stage clear and starting the
	/// game-over wait.
	/// </summary>
	private void FinishTurn()
	{
		if (this.isDebugMode)
		{
			return;
		}
		if (this.leftTurn <= 0)
		{
			return;
		}
		this.leftTurn--;
		UIManager.getInstance.DrawLeftTurn(this.leftTurn);
		bool isExploded = false;
		for (int i = 0; i < this.tBombList.Count; i++)
		{
			this.tBombList[i].BombTimeDiscount();
			this.ChangeUFOHpUI(this.tBombList[i], this.tBombList[i].timeCount);
			if (this.tBombList[i].timeCount == 0)
			{
				this.isStageClear = false;
				isExploded = true;
				GameObject effectObj = this.bombXLPool.Pop();
				if (effectObj)
				{
					this.bombXLEffectList.Push(effectObj);
					effectObj.transform.position = this.tBombList[i].transform.position;
					base.StartCoroutine(this.PlayBombEffect(effectObj, BombType.BombXL));
				}
				this.KillBall(this.tBombList[i]);
				// An exploded time bomb is reborn when rebirth is enabled, and destroyed
				// otherwise.
				if (this.isEnableRebornBall)
				{
					this.RebornBall(this.tBombList[i]);
				}
				else
				{
					this.DestroyBall(this.tBombList[i]);
				}
			}
		}
		if (isExploded)
		{
			AudioManager.getInstance.PlayBombSE(Convert.ToInt32(BombType.BombXL));
			this.CancelUseItem();
			this.retryCount = -1;
			base.StartCoroutine(this.PlayWaitCheckGameOver());
		}
		// The warning shows at 5 or fewer turns while the stage is not cleared. It hides once the
		// stage is cleared or more than 5 turns remain.
		if (this.leftTurn <= 5)
		{
			if (!this.isStageClear && !this.isWarning)
			{
				this.ShowWarningEffect();
			}
			else if (this.isStageClear && this.isWarning)
			{
				this.HideWarningEffect();
			}
		}
		else if (this.isWarning)
		{
			this.HideWarningEffect();
		}
		// The shuffle gauge refills to 2 each turn.
		this.ResetShuffleGauge();
		if (!this.isStageClear && this.leftTurn <= 0)
		{
			this.CancelUseItem();
			base.StartCoroutine(this.PlayWaitCheckGameOver());
		}
	}

	/// <summary>
	/// Frog counters reset when no frogs remain. Ice, boss blocks and frogs then spread. The hit
	/// flags are cleared only after the spread steps run.
	/// </summary>
	private void CheckDiffuceBlock()
	{
		if (this.frogList.Count == 0)
		{
			this.frogCounter1 = (this.frogCounter2 = 0);
		}
		if (this.iceList.Count > 0)
		{
			this.DiffuseIce();
		}
		if (this.bossBall)
		{
			this.DiffuseBlockFromBoss();
		}
		if (this.frogList.Count > 0)
		{
			this.AddAllFrogTurn();
			this.DiffuseFrog();
		}
		this.isHitIce = (this.isHitFrog = false);
	}

	/// <summary>
	/// Frogs of frogType 2 take frogCounter2; all others take frogCounter1.
	/// </summary>
	private void AddAllFrogTurn()
	{
		for (int i = 0; i < this.frogList.Count; i++)
		{
			if (!this.frogList[i].IsDead)
			{
				if (this.frogList[i].frogType == 2)
				{
					this.frogList[i].SetFrogTurn(this.frogCounter2);
				}
				else
				{
					this.frogList[i].SetFrogTurn(this.frogCounter1);
				}
			}
		}
	}

	/// <summary>
	/// Sets isWaitGameOver, clears any chain and polls every 0.1 s until bomb and destroy
	/// animations stop. After one more second it checks goals. If the stage is still not cleared,
	/// it records a game over when star goals are incomplete, then either finishes the rank game
	/// for stage 9000 and up or readies the game.
	/// </summary>
	private IEnumerator PlayWaitCheckGameOver()
	{
		this.isWaitGameOver = true;
		WaitForSeconds delay = new WaitForSeconds(0.1f);
		if (this.checkList.Count > 0)
		{
			this.UnMarkAll();
		}
		this.ResetFindMatchWaitTime(false);
		while (this.isBombPlaying || this.isDestroyPlaying)
		{
			yield return delay;
		}
		yield return new WaitForSeconds(1f);
		this.CheckCompleteAllGoal();
		this.isWaitGameOver = false;
		if (!this.isStageClear)
		{
			this.HideWarningEffect();
			UIManager.getInstance.DrawLeftTurn(0);
			if (!this.isClearAllStarGoal)
			{
				this.retryCount = -1;
				AnalyticsManager.getInstance.SendAnalyticsEvent(AnalyticsManager.AnalyticsType.stage_Gameover, PlayerInfoManager.getInstance.StageNum);
			}
			if (PlayerInfoManager.getInstance.StageNum >= 9000)
			{
				this.FinishRankGame();
			}
			else
			{
				this.GameSetReady();
			}
		}
		yield break;
	}

	/// <summary>
	/// A short click spends 1 from the gauge and any other use empties it. Starting from the full 2
	/// set each turn, two short uses bring it to 0.
	/// </summary>
	private void UseShuffle(bool isShotClick)
	{
		if (isShotClick)
		{
			this.shuffleGaugeValue -= 1f;
		}
		else
		{
			this.shuffleGaugeValue = 0f;
		}
		UIManager.getInstance.DrawShuffleGauge(this.shuffleGaugeValue);
	}

	private void ResetShuffleGauge()
	{
		this.shuffleGaugeValue = 2f;
		UIManager.getInstance.DrawShuffleGauge(this.shuffleGaugeValue);
	}
}
