/*
 * Maps nine-flag sector masks onto ball numbers or local positions, spawns pooled special balls
 * (rocks, snow balls, UFOs, time bombs), runs bomb detonation sequences as coroutines, and
 * resolves hits on rocks, jelly and related obstacles. The per-obstacle sector wrappers all funnel
 * into the number-based IsInConvertibleSector, each reading one of the convertibleSector flag
 * arrays. Spawners pop from ballPool and register the ball in ballList plus a type list such as
 * rockList or tBombList, which the attack handlers later search and prune. BombPlay and
 * ClearAllBombPlay share bombList and the isBombPlaying flag, so the clearing sequence waits until
 * BombPlay has finished. Attack and break handlers update score and goal counts before calling
 * CheckCompleteAll.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class GameMaster : MonoBehaviour
{
	/// <summary>
	/// Every Ball wrapper passes ball.BallNum to the number-based overload, so the result depends
	/// on the ball's number and not on where it currently sits.
	/// </summary>
	private bool IsInConvertibleSectorBatBox(Ball ball)
	{
		return this.IsInConvertibleSector(ball.BallNum, this.convertibleSectorBatBox);
	}

	private bool IsInConvertibleSectorBat(Ball ball)
	{
		return this.IsInConvertibleSector(ball.BallNum, this.convertibleSectorBat);
	}

	private bool IsInConvertibleSectorGhost(Ball ball)
	{
		return this.IsInConvertibleSector(ball.BallNum, this.convertibleSectorGhost);
	}

	private bool IsInConvertibleSectorJelly(Ball ball)
	{
		return this.IsInConvertibleSector(ball.BallNum, this.convertibleSectorJelly);
	}

	private bool IsInConvertibleSectorBoss(Ball ball)
	{
		return this.IsInConvertibleSector(ball.BallNum, this.convertibleSectorBoss);
	}

	private bool IsInConvertibleSectorUFO(Ball ball)
	{
		return this.IsInConvertibleSector(ball.BallNum, this.convertibleSectorUFO);
	}

	private bool IsInConvertibleSectorFrog1(Ball ball)
	{
		return this.IsInConvertibleSector(ball.BallNum, this.convertibleSectorFrog1);
	}

	private bool IsInConvertibleSectorFrog2(Ball ball)
	{
		return this.IsInConvertibleSector(ball.BallNum, this.convertibleSectorFrog2);
	}

	private bool IsInConvertibleSectorFrog3(Ball ball)
	{
		return this.IsInConvertibleSector(ball.BallNum, this.convertibleSectorFrog3);
	}

	private bool IsInConvertibleSectorIce1(Ball ball)
	{
		return this.IsInConvertibleSector(ball.BallNum, this.convertibleSectorIce1);
	}

	private bool IsInConvertibleSectorIce2(Ball ball)
	{
		return this.IsInConvertibleSector(ball.BallNum, this.convertibleSectorIce2);
	}

	private bool IsInConvertibleSectorIce3(Ball ball)
	{
		return this.IsInConvertibleSector(ball.BallNum, this.convertibleSectorIce3);
	}

	private bool IsInConvertibleSectorSpiderWeb(Ball ball)
	{
		return this.IsInConvertibleSector(ball.BallNum, this.convertibleSectorSpiderWeb);
	}

	private bool IsInConvertibleSectorJail(Ball ball)
	{
		return this.IsInConvertibleSector(ball.BallNum, this.convertibleSectorJail);
	}

	private bool IsInConvertibleSectorTimeBomb1(Ball ball)
	{
		return this.IsInConvertibleSector(ball.BallNum, this.convertibleSectorTimeBomb1);
	}

	private bool IsInConvertibleSectorTimeBomb2(Ball ball)
	{
		return this.IsInConvertibleSector(ball.BallNum, this.convertibleSectorTimeBomb2);
	}

	private bool IsInConvertibleSectorTimeBomb3(Ball ball)
	{
		return this.IsInConvertibleSector(ball.BallNum, this.convertibleSectorTimeBomb3);
	}

	private bool IsInConvertibleSectorSnowBall(Ball ball)
	{
		return this.IsInConvertibleSector(ball.BallNum, this.convertibleSectorSnowBall);
	}

	/// <summary>
	/// The int wrappers give the same answers as the Ball wrappers above when passed the same
	/// number, letting callers test a slot without holding a Ball.
	/// </summary>
	private bool IsInConvertibleSectorBatBox(int ballNum)
	{
		return this.IsInConvertibleSector(ballNum, this.convertibleSectorBatBox);
	}

	private bool IsInConvertibleSectorBat(int ballNum)
	{
		return this.IsInConvertibleSector(ballNum, this.convertibleSectorBat);
	}

	private bool IsInConvertibleSectorGhost(int ballNum)
	{
		return this.IsInConvertibleSector(ballNum, this.convertibleSectorGhost);
	}

	private bool IsInConvertibleSectorJelly(int ballNum)
	{
		return this.IsInConvertibleSector(ballNum, this.convertibleSectorJelly);
	}

	private bool IsInConvertibleSectorBoss(int ballNum)
	{
		return this.IsInConvertibleSector(ballNum, this.convertibleSectorBoss);
	}

	private bool IsInConvertibleSectorUFO(int ballNum)
	{
		return this.IsInConvertibleSector(ballNum, this.convertibleSectorUFO);
	}

	private bool IsInConvertibleSectorFrog1(int ballNum)
	{
		return this.IsInConvertibleSector(ballNum, this.convertibleSectorFrog1);
	}

	private bool IsInConvertibleSectorFrog2(int ballNum)
	{
		return this.IsInConvertibleSector(ballNum, this.convertibleSectorFrog2);
	}

	private bool IsInConvertibleSectorFrog3(int ballNum)
	{
		return this.IsInConvertibleSector(ballNum, this.convertibleSectorFrog3);
	}

	private bool IsInConvertibleSectorIce1(int ballNum)
	{
		return this.IsInConvertibleSector(ballNum, this.convertibleSectorIce1);
	}

	private bool IsInConvertibleSectorIce2(int ballNum)
	{
		return this.IsInConvertibleSector(ballNum, this.convertibleSectorIce2);
	}

	private bool IsInConvertibleSectorIce3(int ballNum)
	{
		return this.IsInConvertibleSector(ballNum, this.convertibleSectorIce3);
	}

	private bool IsInConvertibleSectorSpiderWeb(int ballNum)
	{
		return this.IsInConvertibleSector(ballNum, this.convertibleSectorSpiderWeb);
	}

	private bool IsInConvertibleSectorJail(int ballNum)
	{
		return this.IsInConvertibleSector(ballNum, this.convertibleSectorJail);
	}

	private bool IsInConvertibleSectorTimeBomb1(int ballNum)
	{
		return this.IsInConvertibleSector(ballNum, this.convertibleSectorTimeBomb1);
	}

	private bool IsInConvertibleSectorTimeBomb2(int ballNum)
	{
		return this.IsInConvertibleSector(ballNum, this.convertibleSectorTimeBomb2);
	}

	private bool IsInConvertibleSectorTimeBomb3(int ballNum)
	{
		return this.IsInConvertibleSector(ballNum, this.convertibleSectorTimeBomb3);
	}

	private bool IsInConvertibleSectorSnowBall(int ballNum)
	{
		return this.IsInConvertibleSector(ballNum, this.convertibleSectorSnowBall);
	}

	/// <summary>
	/// Splits local space into a 3x3 grid: columns split at x = -1.2 and 1.2, rows at y &gt;= -1,
	/// -2.5..-0.5 and y &lt;= -2. Bounds are inclusive and the rows overlap, so x = -1.2 falls in
	/// both the left and middle columns and y = -0.7 in both the top and middle rows. Regions are
	/// tried in order and the first enabled one that contains the point wins. For example, with
	/// only sector[7] set, pos (0.5, -2.2) fails regions 0 to 6 on their flags and passes region 7.
	/// The array needs at least nine entries.
	/// </summary>
	private bool IsInConvertibleSector(Ball ball, bool[] sector)
	{
		Vector3 pos = ball.transform.localPosition;
		if (sector[0] && pos.x <= -1.2f && pos.y >= -1f)
		{
			return true;
		}
		else if (sector[1] && (pos.x >= -1.2f && pos.x <= 1.2f) && pos.y >= -1f)
		{
			return true;
		}
		else if (sector[2] && pos.x >= 1.2f && pos.y >= -1f)
		{
			return true;
		}
		else if (sector[3] && pos.x <= -1.2f && (pos.y <= -0.5f && pos.y >= -2.5f))
		{
			return true;
		}
		else if (sector[4] && (pos.x >= -1.2f && pos.x <= 1.2f) && (pos.y <= -0.5f && pos.y >= -2.5f))
		{
			return true;
		}
		else if (sector[5] && pos.x >= 1.2f && (pos.y <= -0.5f && pos.y >= -2.5f))
		{
			return true;
		}
		else if (sector[6] && pos.x <= -1.2f && pos.y <= -2f)
		{
			return true;
		}
		else if (sector[7] && (pos.x >= -1.2f && pos.x <= 1.2f) && pos.y <= -2f)
		{
			return true;
		}
		else if (sector[8] && pos.x >= 1.2f && pos.y <= -2f)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Each region lists nine ball numbers as three runs of three, each run 7 higher than the last;
	/// region 0 is 30-32, 37-39 and 44-46. Neighbouring regions share their edge numbers, so 32
	/// belongs to regions 0, 1, 3 and 4. For example, with only sector[4] set, ballNum 32 skips
	/// regions 0 to 3 on their flags and matches region 4.
	/// </summary>
	private bool IsInConvertibleSector(int ballNum, bool[] sector)
	{
		if (sector[0] && (ballNum == 30 || ballNum == 31 || ballNum == 32 || ballNum == 37 || ballNum == 38 || ballNum == 39 || ballNum == 44 || ballNum == 45 || ballNum == 46))
		{
			return true;
		}
		else if (sector[1] && (ballNum == 32 || ballNum == 33 || ballNum == 34 || ballNum == 39 || ballNum == 40 || ballNum == 41 || ballNum == 46 || ballNum == 47 || ballNum == 48))
		{
			return true;
		}
		else if (sector[2] && (ballNum == 34 || ballNum == 35 || ballNum == 36 || ballNum == 41 || ballNum == 42 || ballNum == 43 || ballNum == 48 || ballNum == 49 || ballNum == 50))
		{
			return true;
		}
		else if (sector[3] && (ballNum == 16 || ballNum == 17 || ballNum == 18 || ballNum == 23 || ballNum == 24 || ballNum == 25 || ballNum == 30 || ballNum == 31 || ballNum == 32))
		{
			return true;
		}
		else if (sector[4] && (ballNum == 18 || ballNum == 19 || ballNum == 20 || ballNum == 25 || ballNum == 26 || ballNum == 27 || ballNum == 32 || ballNum == 33 || ballNum == 34))
		{
			return true;
		}
		else if (sector[5] && (ballNum == 20 || ballNum == 21 || ballNum == 22 || ballNum == 27 || ballNum == 28 || ballNum == 29 || ballNum == 34 || ballNum == 35 || ballNum == 36))
		{
			return true;
		}
		else if (sector[6] && (ballNum == 2 || ballNum == 3 || ballNum == 4 || ballNum == 9 || ballNum == 10 || ballNum == 11 || ballNum == 16 || ballNum == 17 || ballNum == 18))
		{
			return true;
		}
		else if (sector[7] && (ballNum == 4 || ballNum == 5 || ballNum == 6 || ballNum == 11 || ballNum == 12 || ballNum == 13 || ballNum == 18 || ballNum == 19 || ballNum == 20))
		{
			return true;
		}
		else if (sector[8] && (ballNum == 6 || ballNum == 7 || ballNum == 8 || ballNum == 13 || ballNum == 14 || ballNum == 15 || ballNum == 20 || ballNum == 21 || ballNum == 22))
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// With the default count of 0 nothing is created; each new ball gets a type from
	/// GetRandomBallType(false).
	/// </summary>
	void CreateNormalBalls(int ballCount = 0)
	{
		Ball ball;

		for (int i = 0; i < ballCount; i++)
		{
			ball = CreateTypeBall(GetRandomBallType(false));
			ballList.Add(ball);
		}
	}

	/// <summary>
	/// Returns null when the pool yields nothing; a rock goes into both rockList and ballList so
	/// that AttackRock can later find it and remove it.
	/// </summary>
	Ball CreateRockBall(int hp)
	{
		GameObject obj;
		Ball ball;

		obj = ballPool.Pop();
		if (!obj) return null;

		ball = obj.GetComponent<Ball>();

		if (ball)
		{
			ball.InitRock(hp);
			rockList.Add(ball);
			ballList.Add(ball);
		}

		return ball;
	}

	/// <summary>
	/// Snow balls are registered in rockList as well, so the rock hit path handles them and then
	/// branches on isSnowBall.
	/// </summary>
	Ball CreateSnowBall()
	{
		GameObject obj;
		Ball ball;

		obj = ballPool.Pop();
		if (!obj) return null;

		ball = obj.GetComponent<Ball>();

		if (ball)
		{
			ball.InitSnowBall();
			rockList.Add(ball);
			ballList.Add(ball);
		}

		return ball;
	}

	/// <summary>
	/// Returns the first slot whose HP image is inactive. If every slot is active, or the array is
	/// empty, it returns 0, which cannot be told apart from a free first slot.
	/// </summary>
	int GetUfoIndex()
	{
		int index = 0;

		for(int i = 0; i < objImageUFOHps.Length; i++)
		{
			if (!objImageUFOHps[i].activeSelf)
			{
				index = i;
				break;
			}
		}

		return index;
	}

	/// <summary>
	/// Same search as GetUfoIndex, run over the jail ball images.
	/// </summary>
	int GetReaperIndex()
	{
		int index = 0;

		for (int i = 0; i < objImageJailBalls.Length; i++)
		{
			if (!objImageJailBalls[i].activeSelf)
			{
				index = i;
				break;
			}
		}

		return index;
	}

	/// <summary>
	/// The slot index picks a spawn column through ufoIndex % 5: 0 centre, 1 and 2 at x = ∓1, 3 and
	/// 4 at x = ∓2, all at y = 6. For example, slot 6 gives 6 % 5 = 1, so (-1, 6). The ball is
	/// added to ballList before the HP target and UI are set, and leftUFOCountAll drops only when a
	/// Ball component was found.
	/// </summary>
	Ball CreateUFOBall(int typeIndex)
	{
		GameObject obj;
		Ball ball;

		obj = ballPool.Pop();
		if (!obj) return null;

		ball = obj.GetComponent<Ball>();

		if (ball)
		{
			int ufoIndex = GetUfoIndex();
			ball.InitUFO(typeIndex, ufoHpMax, ufoIndex);
			Vector3 pos = Vector3.zero;
			switch (ufoIndex % 5)
			{
				case 0:
					pos = new Vector3(0, 6);
					break;
				case 1:
					pos = new Vector3(-1.0f, 6);
					break;
				case 2:
					pos = new Vector3(1.0f, 6);
					break;
				case 3:
					pos = new Vector3(-2.0f, 6);
					break;
				case 4:
					pos = new Vector3(2.0f, 6);
					break;
			}
			ball.transform.localPosition = pos;
			ballList.Add(ball);
			SetUFOHpTarget(ball);
			ChangeUFOHpUI(ball);

			leftUFOCountAll--;
		}

		return ball;
	}

	/// <summary>
	/// A time bomb is set up as a one-HP UFO and then given its countdown, so it uses the UFO HP
	/// UI, here with the timeCount overload. typeIndex % 5 folds the three entry bands onto the
	/// same five types, so entry 7 becomes type 2.
	/// </summary>
	Ball CreateTBombBall(int typeIndex, int timeCount)
	{
		GameObject obj = ballPool.Pop();
		if (!obj) return null;

		Ball ball = obj.GetComponent<Ball>();

		int ufoIndex = GetUfoIndex();
		ball.InitUFO(typeIndex % 5, 1, ufoIndex);
		ball.InitTimeBombBall(typeIndex % 5, timeCount);
		ballList.Add(ball);
		SetUFOHpTarget(ball);
		ChangeUFOHpUI(ball, timeCount);

		leftTimeBombCountAll--;

		return ball;
	}

	/// <summary>
	/// Takes the front entry of timeBombEntry and removes it before the 0.2 s wait, so a second run
	/// started during that wait reads the next entry instead. Entries 0-4, 5-9 and 10-14 use
	/// bombCountDown[0], [1] and [2]. Any other value is removed without creating a ball, and
	/// leftTimeBombCountAll stays unchanged for it.
	/// </summary>
	IEnumerator PlayCreateLeftTBombBall()
	{
		if (leftTimeBombCountAll < 1) yield break;
		if (timeBombEntry.Count < 1) yield break;

		int timeBombTypeIndex = timeBombEntry[0];
		timeBombEntry.RemoveAt(0);

		Ball ball = null;

		yield return new WaitForSeconds(0.2f);

		switch (timeBombTypeIndex)
		{
			case 0:
			case 1:
			case 2:
			case 3:
			case 4:
				ball = CreateTBombBall(timeBombTypeIndex, bombCountDown[0]);
				if (ball)
				{
					tBombList.Add(ball);
					// x = -1.15 + ((BallNum - 1) % 7) * 0.5; for example, BallNum 10 gives 9 % 7 =
					// 2, so x = -0.15.
					ball.transform.localPosition = new Vector3(-1.15f + ((ball.BallNum - 1) % 7) * 0.5f, 6.0f);
				}
                break;
			case 5:
			case 6:
			case 7:
			case 8:
			case 9:
				ball = CreateTBombBall(timeBombTypeIndex, bombCountDown[1]);
				if (ball)
				{
					tBombList.Add(ball);
                    ball.transform.localPosition = new Vector3(-1.15f + ((ball.BallNum - 1) % 7) * 0.5f, 6.0f);
				}
				break;
			case 10:
			case 11:
			case 12:
			case 13:
			case 14:
				ball = CreateTBombBall(timeBombTypeIndex, bombCountDown[2]);
				if (ball)
				{
					tBombList.Add(ball);
                    ball.transform.localPosition = new Vector3(-1.15f + ((ball.BallNum - 1) % 7) * 0.5f, 6.0f);
				}
				break;
		}
	}

	/// <summary>
	/// Fisher–Yates shuffle in place. Each step swaps position n with a random k in 0..n drawn from
	/// rand, and lists with fewer than two items are left unchanged.
	/// </summary>
	public void Shuffle<T>(IList<T> list)
	{
        int n = list.Count;
        while (n > 1)
        {
            n--;
            int k = rand.Next(n + 1);
            T value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
    }

	/// <summary>
	/// Adds one random ball every 0.05 s until count balls have been added.
	/// </summary>
	IEnumerator AddBalls(int count = 1)
	{
		WaitForSeconds delay = new WaitForSeconds(0.05f);

		for (int i = 0; i < count; i++)
		{
			ballList.Add(CreateRandomBall());
			yield return delay;
		}
	}

	/// <summary>
	/// Waits until no bomb or destroy sequence is running, then pushes every live Bomb-type ball
	/// onto bombList. Because bombList is a stack, the last bomb in ballList detonates first. After
	/// all detonations it silences ball sound effects, swaps the music for the fever-over sound,
	/// hides the play frames, waits 1.2 s, draws the final score and calls GameClear.
	/// </summary>
	IEnumerator ClearAllBombPlay()
	{
		WaitForSeconds delay = new WaitForSeconds(0.2f);
		WaitForSeconds delayBombArea = new WaitForSeconds(0.1f);
		WaitForSeconds delayBombAnim = new WaitForSeconds(0.2f);

		while (isBombPlaying || isDestroyPlaying)
		{
			yield return delay;
		}

		for (int i = 0; i < ballList.Count; i++)
		{
			if (!ballList[i]) continue;
			if (ballList[i].IsDead) continue;
			if (ballList[i].BallType != DataMaster.BallType.Bomb) continue;

			bombList.Push(ballList[i]);
		}

		// The black frame is turned off only when at least one bomb will detonate; it is switched
		// back on after the loop in either case.
		if (bombList.Count > 0)
		{
			UIManager.getInstance.SetActiveBlackFrame(false);
		}

		while (bombList.Count > 0)
		{
			Ball bomb = bombList.Pop();

			SetBombArea(bomb);
			yield return delayBombArea;
			Bomb(GetBombModel(selectBomb));
			yield return delayBombAnim;
			DisableBombArea(bomb);
		}

		yield return new WaitForSeconds(0.2f);

		UIManager.getInstance.SetActiveBlackFrame(true);

		for (int i = 0; i < ballList.Count; i++)
		{
			if (!ballList[i]) continue;

			ballList[i].SetEnableSE(false);
		}

		AudioManager.getInstance.StopBgm();
		AudioManager.getInstance.PlayFeverOverSE();

		objPhysicFrames.SetActive(false);
		objBG1Frame.SetActive(false);
		objBG2Frame.SetActive(false);
		objBG3Frame.SetActive(false);

		yield return new WaitForSeconds(1.2f);

		UIManager.getInstance.DrawScore(PlayerInfoManager.getInstance.Score);

		GameClear();
	}

	/// <summary>
	/// Holds isBombPlaying true for the whole run, which keeps ClearAllBombPlay waiting until it
	/// ends.
	/// </summary>
	IEnumerator BombPlay()
	{
		isBombPlaying = true;

		bool isCheckedBomb = false;
		bool isFirstBomb = true;

		WaitForSeconds delayFirstBomb = new WaitForSeconds(0.75f);
		WaitForSeconds delayBombArea = new WaitForSeconds(0.2f);
		WaitForSeconds delayBombAnim = new WaitForSeconds(0.2f);

		while (bombList.Count > 0)
		{
			if (!isCheckedBomb)
			{
				isCheckedBomb = true;
			}
			
			Ball bomb = bombList.Pop();

			// The first bomb popped skips both the 0.75 s pause and the SetBombArea call in this
			// method; every later bomb gets both before its 0.2 s wait.
			if (!isFirstBomb)
			{
				yield return delayFirstBomb;
				SetBombArea(bomb);
			}
			yield return delayBombArea;

			Bomb(GetBombModel(selectBomb));

			// One shared animator is moved to each bomb in turn and turned off again after 0.2 s.
			aniBombDestroy.transform.position = bomb.transform.position;
			aniBombDestroy.gameObject.SetActive(true);
			aniBombDestroy.Play("Bomb Event");

			yield return delayBombAnim;
			aniBombDestroy.gameObject.SetActive(false);
			DisableBombArea(bomb);

			if (isFirstBomb)
			{
				isFirstBomb = false;
			}
		}

		isBombPlaying = false;
	}

	/// <summary>
	/// Disables checking on every ball whose BallType has an integer value of 6 or less and differs
	/// from type. Balls with higher enum values are not touched.
	/// </summary>
	void DisableCheckCol(DataMaster.BallType type)
	{
		foreach (Ball ball in ballList)
		{
			if (!ball) continue;

			if ((int)ball.BallType <= 6 &&
				ball.BallType != type)
			{
				ball.DisableCheckCol();
			}
		}
	}

	/// <summary>
	/// Re-enables checking on every non-null ball, including ones DisableCheckCol did not disable.
	/// </summary>
	void EnableCheckCol()
	{
		foreach (Ball ball in ballList)
		{
			if (!ball) continue;
			
			ball.EnableCheckCol();
		}
	}

	/// <summary>
	/// Runs the effect as a coroutine so the caller does not wait for the 0.3 s display.
	/// </summary>
	void ShowBossHitEffect(Ball ball)
	{
		StartCoroutine(PlayBossHitEffect(ball));
	}

	/// <summary>
	/// Uses a single shared animator, so a second hit within 0.3 s moves it, and the first call's
	/// timer still switches it off.
	/// </summary>
	IEnumerator PlayBossHitEffect(Ball ball)
	{
		if (!ball) yield break;	
		
		aniHitBoss.transform.position = ball.transform.position;
		aniHitBoss.gameObject.SetActive(true);
		aniHitBoss.Play("Hit Boss");

		yield return new WaitForSeconds(0.3f);

		aniHitBoss.gameObject.SetActive(false);
	}

	void ShowRockHitEffect(Ball ball)
	{
		StartCoroutine(PlayRockHitEffect(ball));
	}

	/// <summary>
	/// Each hit takes its own pooled object, shown at half scale and returned to the pool after 0.5
	/// s, so overlapping hits do not share an animator.
	/// </summary>
	IEnumerator PlayRockHitEffect(Ball ball)
	{
		GameObject objRockHitEffect = rockHitEffectPool.Pop();
		if (!ball || !objRockHitEffect) yield break;

		rockHitEffectList.Push(objRockHitEffect);
		objRockHitEffect.transform.localScale = Vector2.one * 0.5f;
		objRockHitEffect.transform.position = ball.transform.position;
		Animator _ani = objRockHitEffect.GetComponent<Animator>();
		_ani.Play("Hit Boss Bomb");

		yield return new WaitForSeconds(0.5f);

		rockHitEffectPool.Push(objRockHitEffect);
	}

	void ShowSeedHitEffect(Ball ball)
	{
		StartCoroutine(PlaySeedHitEffect(ball));
	}

	/// <summary>
	/// Same pooled timing as the rock effect, but no animation state is played here.
	/// </summary>
	IEnumerator PlaySeedHitEffect(Ball ball)
	{
		GameObject objSeedHitEffect = seedHitEffectPool.Pop();
		if (!ball || !objSeedHitEffect) yield break;

		seedHitEffectList.Push(objSeedHitEffect);
		objSeedHitEffect.transform.localScale = Vector2.one * 0.5f;
		objSeedHitEffect.transform.position = ball.transform.position;

		yield return new WaitForSeconds(0.5f);

		seedHitEffectPool.Push(objSeedHitEffect);
	}

	void ShowBossHitBombEffect(Ball ball)
	{
		StartCoroutine(PlayBossHitBombEffect(ball));
	}

	IEnumerator PlayBossHitBombEffect(Ball ball)
	{
		if (!ball) yield break;

		aniHitBossBomb.transform.position = ball.transform.position;
		aniHitBossBomb.gameObject.SetActive(true);
		aniHitBossBomb.Play("Hit Boss Bomb");

		yield return new WaitForSeconds(0.5f);

		aniHitBossBomb.gameObject.SetActive(false);
	}

	/// <summary>
	/// Runs only while a living boss exists and none is targeted yet. It searches a 0.875 radius on
	/// layer 8 (mask 1 &lt;&lt; 8), and once isTargetBoss is set, later calls do nothing until that
	/// flag is cleared.
	/// </summary>
	void CheckAttackBoss(Ball ball)
	{
		if (bossBall && !bossBall.IsDead && !isTargetBoss)
		{
			Collider2D[] col = Physics2D.OverlapCircleAll(ball.transform.position, 0.875f, 1 << 8);

			foreach (Collider2D c in col)
			{
				Ball b = c.gameObject.GetComponent<Ball>();
				if (b && b.BallType == DataMaster.BallType.Boss)
				{
					isTargetBoss = true;
					b.ShowGlowEffect(false);
				}
			}
		}
	}

	/// <summary>
	/// True as soon as any Rock-type ball lies within 0.875 of the given ball on layer 8.
	/// </summary>
	bool IsAttackRock(Ball ball)
	{
		Collider2D[] col = Physics2D.OverlapCircleAll(ball.transform.position, 0.875f, 1 << 8);

		foreach (Collider2D c in col)
		{
			Ball b = c.gameObject.GetComponent<Ball>();
			if (b && b.BallType == DataMaster.BallType.Rock)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Adds each nearby rock to rockCheckList at most once, guarded by Contains, and shows its
	/// glow. It is skipped when rockList is empty.
	/// </summary>
	void CheckAttackRock(Ball ball)
	{
		if (rockList.Count > 0)
		{
			Collider2D[] col = Physics2D.OverlapCircleAll(ball.transform.position, 0.875f, 1 << 8);

			foreach (Collider2D c in col)
			{
				Ball _ball = c.gameObject.GetComponent<Ball>();
				if (_ball && _ball.BallType == DataMaster.BallType.Rock && !rockCheckList.Contains(_ball))
				{
					rockCheckList.Add(_ball);
					_ball.ShowGlowEffect(false);
				}
			}
		}
	}

	void CheckAttackSeed(Ball ball)
	{	
	}

	/// <summary>
	/// A hit only damages the ball while Hp is above 0; it breaks on a hit that arrives when Hp is
	/// already 0 or below. On breaking, a ball with a stored preBallType reverts to that type and
	/// gives no score or rock goal. Otherwise it scores 20, counts toward the rock, bat or ghost
	/// goal by its box flags, and is reborn or destroyed.
	/// </summary>
	void AttackRock(Ball ball)
	{
		if (!ball) return;

		ShowRockHitEffect(ball);

		if (!isTutorialMission)
			AudioManager.getInstance.PlayRockSE();

		if (ball.Hp > 0)
		{
			ball.Damage(1);
			ball.HideGlowEffect(false);
		}
		else
		{
			ShowSparkEffect(ball.transform.position, ball.BallType);

			// Snow balls convert three random stars to ice instead of showing the release effect.
			if (ball.isSnowBall)
			{
				ChangeRandomStarToIce(ball, 3);
			}
			else
			{
				UIManager.getInstance.ShowReleaseEffect(ball, null, true);
			}

			if (rockList.Contains(ball))
			{
				rockList.Remove(ball);
			}

			if (iceList.Contains(ball))
			{
				iceList.Remove(ball);
				ChangeIceGoalCount(1);
			}

			if (ball.preBallType != DataMaster.BallType.End)
			{
                ball.ChangeBallType(ball.preBallType);
            }
			else
			{
				AddScore(20);
                UIManager.getInstance.ShowScoreUpUI(ball.transform.position, 20, 0);
				KillBall(ball);
				// Snow balls count toward none of the three goals here.
				if (!ball.isBatBox && !ball.isGhostBox && !ball.isSnowBall)
				{
					ChangeRockGoalCount(1);
				}
				else if (ball.isBatBox)
				{
					ChangeBatGoalCount(1);
				}
				else if (ball.isGhostBox)
				{
					ChangeGhostGoalCount(1);
				}

				if (isEnableRebornBall)
				{
					RebornBall(ball);
				}
				else
				{
					DestroyBall(ball);
				}
			}

			CheckCompleteAll();
		}
	}

	/// <summary>
	/// UFO and reaper balls are ignored. The goal count and the completion check run only after the
	/// ball has been killed and reborn or destroyed.
	/// </summary>
	void BreakBall(Ball ball, bool isShowScore = true)
	{
		if (!ball) return;
		if (ball.BallType == DataMaster.BallType.UFO ||
			ball.isReaperBall) return;

		AddScore(10);
		KillBall(ball);
        if (isShowScore)
		    UIManager.getInstance.ShowScoreUpUI(ball.transform.position, 10, 0);

        ShowSparkEffect(ball.transform.position, ball.BallType);
        UIManager.getInstance.ShowReleaseEffect(ball, null, true);

        if (isEnableRebornBall)
        {
            RebornBall(ball);
        }
        else
        {
            DestroyBall(ball);
        }

        ChangeGoalCount(ball.BallType, 1);
		CheckCompleteAll();
	}

	/// <summary>
	/// Rocks already marked in rockCheckList by CheckAttackRock are skipped, and breaking here
	/// changes no goal count.
	/// </summary>
	void BreakRock(Ball ball)
	{
		if (!ball) return;

		if (!rockCheckList.Contains(ball))
		{
			AddScore(20);
            UIManager.getInstance.ShowScoreUpUI(ball.transform.position, 20, 0);
			KillBall(ball);

			if (isEnableRebornBall)
			{
				RebornBall(ball);
			}
			else
			{
				DestroyBall(ball);
			}
		}
	}

	/// <summary>
	/// The BombS effect is optional; when the effect pool is empty, the type still changes but no
	/// effect plays.
	/// </summary>
	void ChangeToLinkBall(Ball ball, bool isEffectOn = true)
	{
		if (!ball) return;

		ball.ChangeBallType(DataMaster.BallType.Link);

		if (isEffectOn)
		{
			GameObject objEffect = bombSPool.Pop();
			
			if (objEffect)
			{
				bombSEffectList.Push(objEffect);
				objEffect.transform.position = ball.transform.position;
				StartCoroutine(PlayBombEffect(objEffect, DataMaster.BombType.BombS));
			}
		}
	}

	/// <summary>
	/// Both item-bomb conversions play the same BombS effect; only the item type passed to
	/// ChangeBallType differs between them.
	/// </summary>
	void ChangeToItemBomb(Ball ball)
	{
		if (!ball) return;

		AudioManager.getInstance.PlayLinkBallSE();

		ball.ChangeBallType(DataMaster.ItemType.Bomb);

		GameObject objEffect = bombSPool.Pop();

		if (objEffect)
		{
			bombSEffectList.Push(objEffect);
			objEffect.transform.position = ball.transform.position;
			StartCoroutine(PlayBombEffect(objEffect, DataMaster.BombType.BombS));
		}
	}

	void ChangeToItemBombM(Ball ball)
	{
		if (!ball) return;

		AudioManager.getInstance.PlayLinkBallSE();

		ball.ChangeBallType(DataMaster.ItemType.BombM);

		GameObject objEffect = bombSPool.Pop();

		if (objEffect)
		{
			bombSEffectList.Push(objEffect);
			objEffect.transform.position = ball.transform.position;
			StartCoroutine(PlayBombEffect(objEffect, DataMaster.BombType.BombS));
		}
	}

	/// <summary>
	/// Every hit scores 20, whether or not it is the last one. When Hp is 1 or less the hit is
	/// final: a ball found in several of the jelly, frog and web lists counts toward each of those
	/// goals. CheckCompleteAll runs before the final Damage(1) is applied.
	/// </summary>
	void AttackJelly(Ball ball, bool isPlaySE = true)
	{
		if (!ball) return;

		if (isPlaySE)
		{
			AudioManager.getInstance.PlayBlackJellySE();
		}

		AddScore(20);
        UIManager.getInstance.ShowScoreUpUI(ball.transform.position, 20, 0);
        if (ball.Hp <= 1)
		{
			UIManager.getInstance.ShowReleaseEffect(ball, null, true);

			if (jellyList.Contains(ball))
			{
				ChangeJellyGoalCount(1);
				jellyList.Remove(ball);
			}

			if (frogList.Contains(ball))
			{
				ChangeFrogGoalCount(1);
				frogList.Remove(ball);
			}

			if (webList.Contains(ball))
			{
				ChangeWebGoalCount(1);
				webList.Remove(ball);
			}

			CheckCompleteAll();
		}

		ball.Damage(1);
	}
}
