/*
 * Runs the stage's real-time clock, the combo timer and the step-by-step removal of matched balls.
 * TimeCounter ticks once per unscaled second while isGameMode holds, driving hint timing, eye
 * blinks, time-bomb countdowns, the time limit and the warning effect, and ends the stage when
 * time runs out. DestroyBallPlay removes balls one at a time and sets isDestroyPlaying, which
 * holds off hints in TimeCounter. It then restarts ComboCounter by name, which raises the combo
 * and drains comboTimeCounter before resetting it.
 */
using JsonFx.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public partial class GameMaster : MonoBehaviour
{
	/// <summary>
	/// WaitForSecondsRealtime ignores Time.timeScale. Ticks while not playable still wait a second
	/// but skip all work.
	/// </summary>
	private IEnumerator TimeCounter()
	{
		bool isFinishTimeBomb = false;
		while (this.isGameMode)
		{
			yield return new WaitForSecondsRealtime(1f);
			if (!this.isPlayable)
			{
				continue;
			}
			if (!this.isTutorialMission && !this.isFeverTime && !this.isBombPlaying && !this.isDestroyPlaying)
			{
				// The guard stops the count at -1, and it stays there until something else raises
				// it. From 5, the next tick gives 4 and plays the no-connection hint, and two
				// ticks later it gives 2 and runs auto-find.
				if (this.autoFindTime >= 0)
				{
					this.autoFindTime--;
				}
				if (this.autoFindTime == 4)
				{
					base.StartCoroutine(this.PlayFindNotAbleConnect());
				}
				else if (this.autoFindTime == 2)
				{
					base.StartCoroutine(this.PlayAutoFindMatchBall());
				}
				else if (this.autoFindTime < 0 && this.recommandList.Count >= this.matchSuccessCount && !this.IsMatchedBalls(this.recommandList[0]))
				{
					base.StartCoroutine(this.PlayAutoFindMatchBall());
				}
			}
			// rand.Next(0, 3) yields 0, 1 or 2, so the boss blinks on about one tick in three.
			if (this.bossBall != null && this.bossBall.BombType == DataMaster.BombType.End && this.rand.Next(0, 3) == 1)
			{
				this.bossBall.BlinkEye();
			}
			for (int i = 0; i < this.ballList.Count; i++)
			{
				if (this.ballList[i].timeCount > 0 || this.ballList[i].BallType == DataMaster.BallType.Bomb)
				{
					this.ballList[i].BlinkEye();
				}
			}
			if (this.limitType == DataMaster.LimitType.Time)
			{
				if (this.leftTime > 0)
				{
					this.leftTime--;
					// Each time bomb loses one count per second of the time limit. At zero it
					// explodes, clears isStageClear and is either reborn or destroyed.
					for (int j = 0; j < this.tBombList.Count; j++)
					{
						Ball timeBomb = this.tBombList[j];
						timeBomb.BombTimeDiscount();
						this.ChangeUFOHpUI(timeBomb, timeBomb.timeCount);
						if (timeBomb.timeCount == 0)
						{
							this.isStageClear = false;
							isFinishTimeBomb = true;
							GameObject effect = this.bombXLPool.Pop();
							if (effect != null)
							{
								this.bombXLEffectList.Push(effect);
								effect.transform.position = timeBomb.transform.position;
								base.StartCoroutine(this.PlayBombEffect(effect, DataMaster.BombType.BombXL));
							}
							this.KillBall(timeBomb);
							if (this.isEnableRebornBall)
							{
								this.RebornBall(timeBomb);
							}
							else
							{
								this.DestroyBall(timeBomb);
							}
						}
					}
					// Runs after the bomb loop, so the sound and game-over check start once for
					// this tick however many bombs reached zero.
					if (isFinishTimeBomb && this.isPlayable && !this.isWaitGameOver && this.isGameMode)
					{
						AudioManager.getInstance.PlayBombSE(Convert.ToInt32(DataMaster.BombType.BombXL));
						this.CancelUseItem();
						this.retryCount = -1;
						base.StartCoroutine(this.PlayWaitCheckGameOver());
					}
				}
				UIManager.getInstance.DrawTimeCount(this.leftTime);
				// The warning is shown during the last 10 seconds unless the stage is cleared, and
				// is hidden once the time rises above 10 again.
				if (this.leftTime <= 10)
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
				// Fever time ends the game when time runs out even after a clear. Stage numbers of
				// 9000 or more take the rank-game finish. The break ends this coroutine for good.
				if ((!this.isStageClear || this.isFeverTime) && this.leftTime < 1)
				{
					this.CancelUseItem();
					if (this.isFeverTime)
					{
						this.HideWarningEffect();
						UIManager.getInstance.DrawLeftTurn(0);
						if (PlayerInfoManager.getInstance.StageNum >= 9000)
						{
							this.FinishRankGame();
						}
						else
						{
							this.GameSetReady();
						}
					}
					else
					{
						base.StartCoroutine(this.PlayWaitCheckGameOver());
					}
					break;
				}
			}
		}
	}

	private IEnumerator ComboCounter()
	{
		// PlayComboSE gets comboCount - 1, so the first combo uses sound index 0.
		this.comboCount++;
		if (this.comboCount > this.maxComboCount)
		{
			this.maxComboCount = this.comboCount;
			if (this.rankGameType == DataMaster.RankGameType.Combo)
			{
				UIManager.getInstance.SetTargetRankCombo(this.comboCount);
			}
		}
		WaitForSeconds delayCombo = new WaitForSeconds(0.05f);
		if (this.comboCount > 0)
		{
			if (this.comboGoalCountMax > 0 || this.rankGameType == DataMaster.RankGameType.Combo)
			{
				AudioManager.getInstance.PlayComboSE(this.comboCount - 1);
			}
			UIManager.getInstance.SetComboEffect(true, this.comboCount);
		}
		if (this.rankGameType == DataMaster.RankGameType.End)
		{
			this.CheckCompleteAll();
		}
		// The counter drops only while playable, one step per 0.05 s. For example, a comboTimeMax
		// of 20 keeps the combo open for about one second of play.
		while (this.comboTimeCounter > 0)
		{
			if (this.isPlayable)
			{
				this.comboTimeCounter--;
			}
			yield return delayCombo;
		}
		// A retryCount of 0 clears the combo. Any other value restores the best combo so far,
		// clamped to at least 0.
		if (this.retryCount == 0)
		{
			this.comboCount = 0;
		}
		else
		{
			this.comboCount = this.maxComboCount;
			if (this.comboCount < 0)
			{
				this.comboCount = 0;
			}
		}
		if (this.leftTime > 0)
		{
			UIManager.getInstance.SetComboEffect(false, 0);
		}
	}

	private void ShowWarningEffect()
	{
		// Setting isWarning stops TimeCounter from showing the warning again on every tick.
		this.isWarning = true;
		UIManager.getInstance.ShowWarning(this.limitType);
		if (this.limitType == DataMaster.LimitType.Turn && this.leftTurn == 5)
		{
			UIManager.getInstance.ShowTimeWarnCharEffect();
		}
		AudioManager.getInstance.PlayWarningSE();
	}

	private void HideWarningEffect()
	{
		this.isWarning = false;
		UIManager.getInstance.HideWarning();
		AudioManager.getInstance.StopWarningSE();
	}

	private IEnumerator DebugCounter()
	{
		WaitForSeconds delay = new WaitForSeconds(0.5f);
		while (this.isGameMode)
		{
			Debug.Log("BallList: " + this.ballList.Count.ToString());
			Debug.Log("CheckList: " + this.checkList.Count.ToString());
			Debug.Log("RecommandList: " + this.recommandList.Count.ToString());
			Debug.Log("DeadList: " + this.deadList.Count.ToString());
			Debug.Log("bombList: " + this.bombList.Count.ToString());
			yield return delay;
		}
	}

	private IEnumerator PlayDestroyBallForce()
	{
		yield return new WaitForSeconds(0f);
	}

	/// <summary>
	/// Holding comboTimeCounter at 999 keeps a running ComboCounter from timing out during the
	/// animation. The direction is picked once, so every release effect in this batch goes to the
	/// same side.
	/// </summary>
	private IEnumerator DestroyBallPlay(Stack<Ball> balls, bool isFastAni = false, bool isCreateBomb = false)
	{
		int count = 0;
		WaitForSeconds delayZero = new WaitForSeconds(0f);
		WaitForSeconds delayOne = new WaitForSeconds(0.1f);
		bool isFirstBall = true;
		this.isDestroyPlaying = true;
		if (this.isComboMode && !this.isStageClear)
		{
			this.comboTimeCounter = 999;
		}
		bool isGoToLeft = this.rand.Next(0, 2) == 1;
		while (balls.Count > 0)
		{
			Ball ball = balls.Pop();
			AudioManager.getInstance.PlayBallSE(count);
			// Ball types below 5 count as normal balls. Only they advance count, so each later
			// normal ball can score differently through GetBallScore.
			bool isNormalBall = (int)ball.BallType < 5;
			if (isNormalBall)
			{
				UIManager.getInstance.ShowScoreUpUI(ball.transform.position, this.GetBallScore(count++), 0);
				UIManager.getInstance.ShowReleaseEffect(ball, null, isGoToLeft, false, DataMaster.BombType.End, null, this.isTutoAllClear);
			}
			else if (ball.BallType == DataMaster.BallType.Rock)
			{
				this.ShowRockHitEffect(ball);
				UIManager.getInstance.ShowScoreUpUI(ball.transform.position, 20, 0);
			}
			this.ShowSparkEffect(ball.transform.position, ball.BallType);
			bool isRebornable = isNormalBall
				|| (ball.BallType == DataMaster.BallType.Link && !ball.isReaperBall)
				|| (ball.BallType == DataMaster.BallType.Rock && !ball.isSnowBall);
			// When isCreateBomb is set, the first popped ball is always destroyed, never reborn.
			if (this.isEnableRebornBall && isRebornable && (!isCreateBomb || !isFirstBall))
			{
				this.RebornBall(ball);
			}
			else
			{
				this.DestroyBall(ball);
			}
			if (isFirstBall)
			{
				isFirstBall = false;
			}
			if (isFastAni)
			{
				yield return delayZero;
			}
			else
			{
				yield return delayOne;
			}
		}
		if (this.isComboMode && !this.isStageClear)
		{
			this.comboTimeCounter = this.comboTimeMax;
			// StopCoroutine with a string only stops coroutines started with that string, so
			// ComboCounter is started by name too.
			base.StopCoroutine("ComboCounter");
			base.StartCoroutine("ComboCounter");
		}
		if (isFastAni)
		{
			AudioManager.getInstance.PlayGetCoinSE();
		}
		this.isDestroyPlaying = false;
	}

	private List<DataMaster.BallType> GetTutorialBallList(int[] typeValues)
	{
		List<DataMaster.BallType> ballTypes = new List<DataMaster.BallType>();
		for (int i = 0; i < typeValues.Length; i++)
		{
			// Each int is cast to BallType in order without a range check. An empty array gives an
			// empty list.
			ballTypes.Add((DataMaster.BallType)typeValues[i]);
		}
		return ballTypes;
	}
}
