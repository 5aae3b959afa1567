/*
 * Tracks a stage's mission goals: it lowers goal counters, redraws the goal and HP digits, and
 * sets a one-time clear flag per goal, calling CheckCompleteAllGoal whenever a flag turns true.
 * StageClear runs only when every flag is true and the stage is not a rank stage. StartGame stops
 * running coroutines, resets the UI, picks the rank game type from the stage number, may start a
 * tutorial coroutine, and then starts StartProcess. Init resets lists and scene objects, while
 * InitVariable marks goal types the stage lacks as already cleared, so only the stage's own goals
 * can hold back the clear.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System;
using UnityEngine.SceneManagement;

public partial class GameMaster : MonoBehaviour {
	#region 미션 UI 갱신
	/// <summary>
	/// Does nothing once the jelly goal is cleared. Otherwise it subtracts value only while the
	/// count is positive, floors the result at 0, and sends it to the UI with true, where the Reset
	/// methods pass false. Example: a count of 2 with value 3 gives -1, which is set to 0. It never
	/// sets isClearJellyGoal; CheckCompleteJellyGoal does that when the count is 0.
	/// </summary>
	private void ChangeJellyGoalCount( int value = 1 ) {
		if ( isClearJellyGoal )
			return;

		if ( jellyGoalCount > 0 )
			jellyGoalCount -= value;

		if ( jellyGoalCount < 0 )
			jellyGoalCount = 0;

		UIManager.getInstance.ChangeJellyGoalCount(jellyGoalCount, true);
	}

	/// <summary>
	/// Same steps as the jelly counter, applied to dropGoalCount; CheckCompleteDropGoal marks the
	/// goal cleared once the count is 0.
	/// </summary>
	private void ChangeDropGoalCount( int value = 1 ) {
		if ( isClearDropGoal )
			return;

		if ( dropGoalCount > 0 )
			dropGoalCount -= value;

		if ( dropGoalCount < 0 )
			dropGoalCount = 0;

		UIManager.getInstance.ChangeDropGoalCount(dropGoalCount, true);
	}

	/// <summary>
	/// leftUFO is the number CheckCompleteUFOGoal tests for zero, so lowering it here is how the
	/// UFO goal moves toward clearing.
	/// </summary>
	private void ChangeUFOGoalCount( int value = 1 ) {

		if ( isClearUFOGoal )
			return;

		if ( leftUFO > 0 )
			leftUFO -= value;

		if ( leftUFO < 0 )
			leftUFO = 0;

		UIManager.getInstance.ChangeUFOGoalCount(leftUFO, true);
	}
	#endregion

	#region Hp UI 갱신
	private void ChangeBossHpUI( int hp ) {
		// Splits hp into two decimal digits: the tens digit is hp × 0.1 truncated toward zero, and
		// the ones digit is the remainder. Example: hp 37 gives 3.7, then tens 3 and ones 7.
		int hpTen = Convert.ToInt32(System.Math.Truncate( Convert.ToDouble(hp * 0.1f) ));
		int hpOne = hp % 10;

		// Keeps both digits within 0–9 because they index countSprites. Example: hp 123 gives tens
		// 12, clamped to 9, and ones 3, so 93 is shown. A negative hp such as -5 gives tens 0 and
		// ones -5, clamped to 0.
		if ( hpTen > 9 )       hpTen = 9;
		else if ( hpTen < 0 )  hpTen = 0;

		if ( hpOne > 9 )       hpOne = 9;
		else if ( hpOne < 0 )  hpOne = 0;

		// With no tens digit, the tens sprite is hidden and the ones digit is drawn centred at x
		// 0. With two digits, the tens sits at x -0.1 and the ones at x 0.1.
		if ( hpTen == 0 ) {
			// 뒤에 값
			if ( spriteBossHPTen.gameObject.activeSelf )
				spriteBossHPTen.gameObject.SetActive(false);

			spriteBossHPOne.transform.localPosition = new Vector2( 0.0f, 0.35f );
			spriteBossHPOne.sprite = ResourceManager.getInstance.countSprites[hpOne];
		}
		else {
			if ( !spriteBossHPTen.gameObject.activeSelf )
				spriteBossHPTen.gameObject.SetActive(true);

			spriteBossHPTen.transform.localPosition = new Vector2( -0.1f, 0.35f );
			spriteBossHPTen.sprite = ResourceManager.getInstance.countSprites[hpTen];

			spriteBossHPOne.transform.localPosition = new Vector2( 0.1f, 0.35f );
			spriteBossHPOne.sprite = ResourceManager.getInstance.countSprites[hpOne];
		}
	}

	/// <summary>
	/// Draws the HP digits of one UFO from its own Hp. ufoIndex picks which slot of spriteUFOHPTens
	/// and spriteUFOHPOnes to use. The method returns early for a missing or destroyed ball
	/// (Unity's bool test) and for an index beyond the tens array.
	/// </summary>
	private void ChangeUFOHpUI( Ball ufoBall ) {
		if ( !ufoBall )
			return;

		if ( ufoBall.ufoIndex >= spriteUFOHPTens.Length )
			return;

		// Same digit split and 0–9 clamp as the boss HP: Hp 25 gives tens 2 and ones 5.
		int hpTen = Convert.ToInt32(System.Math.Truncate( Convert.ToDouble(ufoBall.Hp * 0.1f) ));
		int hpOne = ufoBall.Hp % 10;

		if ( hpTen > 9 )       hpTen = 9;
		else if ( hpTen < 0 )  hpTen = 0;

		if ( hpOne > 9 )       hpOne = 9;
		else if ( hpOne < 0 )  hpOne = 0;
		
		// Digit colour: red by default. For balls of type UFO it is black while timeCount is
		// positive, and green when timeCount, lockCount and reaperLockCount are all zero. Any
		// other ball type, or a UFO with a lock count left, stays red.
		Color c = Color.red;
		if ( ufoBall.BallType == DataMaster.BallType.UFO ) {
			if ( ufoBall.timeCount > 0 )
				c = Color.black;
			else if ( ufoBall.timeCount == 0 && ufoBall.lockCount == 0 && ufoBall.reaperLockCount == 0 )
				c = Color.green;
		}

		// 앞에 값
		spriteUFOHPTens[ufoBall.ufoIndex].gameObject.SetActive( !(hpTen == 0) );
		// Sprite and colour are set only when the tens digit shows. A hidden tens sprite keeps
		// whatever it showed before.
		if ( hpTen != 0 ) {
			spriteUFOHPTens[ufoBall.ufoIndex].sprite = ResourceManager.getInstance.countSprites[hpTen];
			spriteUFOHPTens[ufoBall.ufoIndex].color = c;
		}

		// 뒤에 값
		spriteUFOHPOnes[ufoBall.ufoIndex].sprite = ResourceManager.getInstance.countSprites[hpOne];
		// A single digit sits at (0, -0.175). With two digits, the ones shifts right to x 0.08 to
		// make room for the tens.
		spriteUFOHPOnes[ufoBall.ufoIndex].transform.localPosition = (hpTen == 0) ? Vector2.down * 0.175f : new Vector2( 0.08f, -0.175f );
		spriteUFOHPOnes[ufoBall.ufoIndex].color = c;
	}

	/// <summary>
	/// Same drawing as the one-argument overload, but the number shown is the given hp rather than
	/// ufoBall.Hp. The colour still comes from the ball's own counters.
	/// </summary>
	private void ChangeUFOHpUI( Ball ufoBall, int hp ) {
		if ( !ufoBall )
			return;

		if ( ufoBall.ufoIndex >= spriteUFOHPTens.Length )
			return;

		int hpTen = Convert.ToInt32(System.Math.Truncate( Convert.ToDouble(hp * 0.1f) ));
		int hpOne = hp % 10;

		if ( hpTen > 9 )       hpTen = 9;
		else if ( hpTen < 0 )  hpTen = 0;

		if ( hpOne > 9 )       hpOne = 9;
		else if ( hpOne < 0 )  hpOne = 0;

		
		Color c = Color.red;
		if ( ufoBall.BallType == DataMaster.BallType.UFO ) {
			if ( ufoBall.timeCount > 0 )
				c = Color.black;
			else if ( ufoBall.timeCount == 0 && ufoBall.lockCount == 0 && ufoBall.reaperLockCount == 0 )
				c = Color.green;
		}

		// 앞에 값
		spriteUFOHPTens[ufoBall.ufoIndex].gameObject.SetActive( !(hpTen == 0) );
		if ( hpTen != 0 ) {
			spriteUFOHPTens[ufoBall.ufoIndex].sprite = ResourceManager.getInstance.countSprites[hpTen];
			spriteUFOHPTens[ufoBall.ufoIndex].color = c;
		}

		// 뒤에 값
		spriteUFOHPOnes[ufoBall.ufoIndex].sprite = ResourceManager.getInstance.countSprites[hpOne];
		spriteUFOHPOnes[ufoBall.ufoIndex].transform.localPosition = (hpTen == 0) ? Vector2.down * 0.175f : new Vector2( 0.08f, -0.175f );
		spriteUFOHPOnes[ufoBall.ufoIndex].color = c;
	}
	#endregion

	#region 미션 목표 점수, 별개수, UI 갱신
	/// <summary>
	/// Stores scoreMax, turns on the star marks of the score bar and hands scoreMax to the UI as
	/// the bar's maximum.
	/// </summary>
	private void RefreshMaxScoreUI() {
		scoreMax = DBManager.getInstance.GetMaxScore(PlayerInfoManager.getInstance.StageNum, missionStep);
		scoreMax = 3000;
		UIManager.getInstance.ShowScoreBarStar(true);
		UIManager.getInstance.SetMaxScore(scoreMax);
	}

	/// <summary>
	/// scoreGoal, looked up per stage and mission step, is the threshold CheckCompleteScoreGoal
	/// compares the player's Score against.
	/// </summary>
	private void RefreshTargetScoreUI() {
		scoreGoal  = DBManager.getInstance.GetGoalScore(PlayerInfoManager.getInstance.StageNum, missionStep);
		UIManager.getInstance.SetTargetScore(scoreGoal);
	}

	/// <summary>
	/// The target rank score always starts at 0. A best record is shown only for the TurnScore and
	/// TimeScore rank types, taken from the matching player record; every other type shows 0.
	/// </summary>
	private void RefreshTargetRankScoreUI() {
		UIManager.getInstance.SetTargetRankScore(0);
		switch ( rankGameType ) {
		case DataMaster.RankGameType.TurnScore:			UIManager.getInstance.SetBestRankScore(PlayerInfoManager.getInstance.RankRecordTurnScore);	break;
		case DataMaster.RankGameType.TimeScore:			UIManager.getInstance.SetBestRankScore(PlayerInfoManager.getInstance.RankRecordTimeScore);	break;
		default:										UIManager.getInstance.SetBestRankScore(0);													break;
		}
	}

	/// <summary>
	/// The over-link gauge is turned on and set to 0 of 3 only for the TurnLink and TimeLink rank
	/// types; for other types this method leaves the gauge as it was.
	/// </summary>
	private void RefreshTargetRankLinkUI() {
		UIManager.getInstance.SetTargetRankLink(0);

		if ( rankGameType == DataMaster.RankGameType.TurnLink || rankGameType == DataMaster.RankGameType.TimeLink ) {
			UIManager.getInstance.SetActiveOverLinkGauge(true);
			UIManager.getInstance.SetOverLinkGauge(0, 3);
			UIManager.getInstance.SetOverLinkGaugeIconRank();
		}
		
		switch ( rankGameType ) {
		case DataMaster.RankGameType.TurnLink:			UIManager.getInstance.SetBestRankLink(PlayerInfoManager.getInstance.RankRecordTurnLink);	break;
		case DataMaster.RankGameType.TimeLink:			UIManager.getInstance.SetBestRankLink(PlayerInfoManager.getInstance.RankRecordTimeLink);	break;
		default:										UIManager.getInstance.SetBestRankLink(0);													break;
		}
	}

	/// <summary>
	/// Level 1 with 250 points matches the rushLevel and rushScore values that InitVariable sets.
	/// </summary>
	private void RefreshTargetRankRushUI() {
		UIManager.getInstance.SetTargetRankRush(1, 250);
	}

	/// <summary>
	/// The best combo record is shown only for the Combo rank type; otherwise 0.
	/// </summary>
	private void RefreshTargetRankComboUI() {
		UIManager.getInstance.SetTargetRankCombo(0);
		if ( rankGameType == DataMaster.RankGameType.Combo )	UIManager.getInstance.SetBestRankCombo(PlayerInfoManager.getInstance.RankRecordCombo);
		else													UIManager.getInstance.SetBestRankCombo(0);
	}


	/// <summary>
	/// comboGoalCountMax is the number comboCount must reach in CheckCompleteComboGoal. A stored
	/// value of 0 lets the combo goal clear on the first check while it is active.
	/// </summary>
	private void ResetTargetCombo() {
		comboGoalCountMax = DBManager.getInstance.GetComboGoalCount(PlayerInfoManager.getInstance.StageNum, missionStep);
		UIManager.getInstance.SetTargetComboCount(comboGoalCountMax);
	}
	#endregion

	#region 미션 목표 달성 체크
	/// <summary>
	/// Star goal check. On the stage 1 tutorial it clears when clearAllStarGoalCount reaches 0 or
	/// below. Otherwise it clears when no slot that started with a positive max still has a
	/// positive remaining count; slots whose max is 0 are ignored. The loop runs over
	/// starGoalCounts and reads starGoalCountsMax at the same index.
	/// </summary>
	private void CheckCompleteGoal() {
		if ( isClearStarGoal )
			return;

		if ( isTutoAllClear ) {
			if ( clearAllStarGoalCount <= 0 ) {
				isClearStarGoal = true;
				CheckCompleteAllGoal();
			}
		} else {
			bool isClear = true;
			for ( int i = 0; i < starGoalCounts.Length; i++ ) {
				if ( starGoalCountsMax[i] > 0 && starGoalCounts[i] > 0 ) {
					isClear = false;
					break;
				}
			}

			if ( isClear ) {
				isClearStarGoal = true;
				CheckCompleteAllGoal();
			}
		}
	}

	/// <summary>
	/// Same rule as the star goal, over the bomb slots filled by ResetBombTargetCount. A slot set
	/// to 0 in the data never blocks the clear.
	/// </summary>
	private void CheckCompleteBombGoal() {
		if ( isClearSpecialGoal )
			return;

		bool isClear = true;
		for ( int i = 0; i < bombGoalCounts.Length; i++ ) {
			if ( bombGoalCountsMax[i] > 0 && bombGoalCounts[i] > 0 ) {
				isClear = false;
				break;
			}
		}

		if ( isClear ) {
			isClearSpecialGoal = true;
			CheckCompleteAllGoal();
		}
	}

	/// <summary>
	/// Clears once the player's Score reaches scoreGoal. Example: a goal of 1500 clears at exactly
	/// 1500.
	/// </summary>
	private void CheckCompleteScoreGoal() {
		if ( isClearScoreGoal )
			return;

		if ( PlayerInfoManager.getInstance.Score >= scoreGoal ) {
			isClearScoreGoal = true;
			UIManager.getInstance.SetClearScoreGoalUI();
			CheckCompleteAllGoal();
		}
	}

	/// <summary>
	/// Each of these single-counter checks is guarded by its own flag. The flag is set before
	/// CheckCompleteAllGoal is called, so every goal reports its clear at most once per Init. Rock,
	/// bat, ghost, jelly, drop, UFO and over all call SetClearScoreGoalUI on clearing.
	/// </summary>
	private void CheckCompleteRockGoal() {
		if ( isClearRockGoal )
			return;

		if ( rockGoalCount <= 0 ) {
			isClearRockGoal = true;
			UIManager.getInstance.SetClearScoreGoalUI();
			CheckCompleteAllGoal();
		}
	}

	private void CheckCompleteBatGoal() {
		if ( isClearBatGoal )
			return;

		if ( batGoalCount <= 0 ) {
			isClearBatGoal = true;
			UIManager.getInstance.SetClearScoreGoalUI();
			CheckCompleteAllGoal();
		}
	}

	private void CheckCompleteGhostGoal() {
		if ( isClearGhostGoal )
			return;

		if ( ghostGoalCount <= 0 ) {
			isClearGhostGoal = true;
			UIManager.getInstance.SetClearScoreGoalUI();
			CheckCompleteAllGoal();
		}
	}

	private void CheckCompleteJellyGoal() {
		if ( isClearJellyGoal )
			return;

		if ( jellyGoalCount <= 0 ) {
			isClearJellyGoal = true;
			UIManager.getInstance.SetClearScoreGoalUI();
			CheckCompleteAllGoal();
		}
	}

	private void CheckCompleteDropGoal() {
		if ( isClearDropGoal )
			return;

		if ( dropGoalCount <= 0 ) {
			isClearDropGoal = true;
			UIManager.getInstance.SetClearScoreGoalUI();
			CheckCompleteAllGoal();
		}
	}

	private void CheckCompleteUFOGoal() {
		if ( isClearUFOGoal )
			return;

		if ( leftUFO <= 0 ) {
			isClearUFOGoal = true;
			UIManager.getInstance.SetClearScoreGoalUI();
			CheckCompleteAllGoal();
		}
	}

	private void CheckCompleteOverGoal() {
		if ( isClearOverGoal )
			return;

		if ( leftOver <= 0 ) {
			isClearOverGoal = true;
			UIManager.getInstance.SetClearScoreGoalUI();
			CheckCompleteAllGoal();
		}
	}

	/// <summary>
	/// Unlike the other counters, this one counts up: it clears when comboCount reaches
	/// comboGoalCountMax. It then calls the combo-specific UI rather than SetClearScoreGoalUI.
	/// </summary>
	private void CheckCompleteComboGoal() {
		if ( isClearComboGoal )
			return;

		if ( comboCount >= comboGoalCountMax ) {
			isClearComboGoal = true;
			UIManager.getInstance.ChangeComboGoalClear();
			CheckCompleteAllGoal();
		}
	}

	/// <summary>
	/// The frog, ice, web, jail, reaper and time-bomb checks only set their flag and call
	/// CheckCompleteAllGoal; none of them touches the UI.
	/// </summary>
	private void CheckCompleteFrogGoal() {
		if ( isClearFrogGoal )
			return;

		if ( leftFrogCount <= 0 ) {
			isClearFrogGoal = true;
			CheckCompleteAllGoal();
		}
	}

	private void CheckCompleteIceGoal() {
		if ( isClearIceGoal )
			return;

		if ( leftIceCount <= 0 ) {
			isClearIceGoal = true;
			CheckCompleteAllGoal();
		}

	}

	private void CheckCompleteWebGoal() {
		if ( isClearWebGoal )
			return;

		if ( leftWebCount <= 0 ) {
			isClearWebGoal = true;
			CheckCompleteAllGoal();
		}

	}

	private void CheckCompleteJailGoal() {
		if ( isClearJailGoal )
			return;

		if ( leftJailCount <= 0 ) {
			isClearJailGoal = true;
			CheckCompleteAllGoal();
		}
	}

	private void CheckCompleteReaperGoal() {
		if ( isClearReaperGoal )
			return;

		if ( leftReaperCount <= 0 ) {
			isClearReaperGoal = true;
			CheckCompleteAllGoal();
		}
	}

	private void CheckCompleteTimeBombGoal() {
		if ( isClearTimeBombGoal )
			return;

		if ( leftTimeBombCount <= 0 ) {
			isClearTimeBombGoal = true;
			CheckCompleteAllGoal();
		}
	}

	/// <summary>
	/// For each ball type index i with a positive entry in clearStarGoalCounts, scans ballList for
	/// live balls whose BallType cast to int equals i. This needs the array order to follow the
	/// BallType enum order. Each scanned type gets its own UI state through
	/// ChangeAllClearGoalCount. The goal clears only when none of the scanned types has a live
	/// ball. If no entry is positive, nothing is scanned and the goal clears at once.
	/// </summary>
	private void CheckCompleteClearStarGoal() {
		if ( isClearAllStarGoal )
			return;

		bool isClear = true;
		bool isAllClear = true;
		for ( int i = 0; i < clearStarGoalCounts.Length; i++ ) {
			if ( clearStarGoalCounts[i] > 0 ) {
				// isClear is reset for every tracked type, so one type's live balls do not mark
				// the next type as unfinished in the UI; isAllClear collects across all of them.
				isClear = true;
				for ( int j = 0; j < ballList.Count; j++ ) {
					if ( !ballList[j].IsDead && (int)ballList[j].BallType == i ) {
						isAllClear = false;
						isClear = false;
					}
				}
				UIManager.getInstance.ChangeAllClearGoalCount( i, isClear );
			}
		}

		// On clearing, objAllClearBlock is hidden again, the same object Init hides.
		if ( isAllClear ) {
			isClearAllStarGoal = true;
			objAllClearBlock.SetActive(false);
			CheckCompleteAllGoal();
		}
	}

	/// <summary>
	/// Returns without clearing in debug mode, after the stage is already cleared, and during fever
	/// time. Because every flag check above is one-shot, a clear blocked here is only retried when
	/// another goal check calls this method again.
	/// </summary>
	private void CheckCompleteAllGoal() {
		if ( isDebugMode )		return;
		if ( isStageClear )		return;
		if ( isFeverTime )		return;

		// Goals the stage does not use were set true in InitVariable, so this chain waits only on
		// the stage's own goals. Rank stages, whose rankGameType is not End, never reach
		// StageClear here.
		if ( isClearStarGoal &&
			 isClearSpecialGoal &&
			 isClearScoreGoal &&
			 isClearBossGoal &&
			 isClearRockGoal &&
			 isClearBatGoal &&
			 isClearGhostGoal &&
			 isClearJellyGoal &&
			 isClearDropGoal &&
			 isClearUFOGoal &&
			 isClearOverGoal &&
			 isClearComboGoal &&
			 isClearAllStarGoal &&
			 isClearFrogGoal &&
			 isClearIceGoal &&
			 isClearWebGoal &&
			 isClearJailGoal &&
			 isClearReaperGoal &&
			 isClearTimeBombGoal &&
			 rankGameType == DataMaster.RankGameType.End )
			StageClear();
	}
	#endregion

	#region 게임 진행 함수
	/// <summary>
	/// StopAllCoroutines comes first so that tutorial or process coroutines from a previous run
	/// cannot keep running alongside the new ones started below.
	/// </summary>
	public void StartGame() {
		StopAllCoroutines();

		ResetMissionStepUI();

		UIManager.getInstance.Init();

		// A stage counts as not yet cleared when its Stage_{n}_Star preference is missing or 0.
		// Only then is the saved FailCount used; otherwise failCount is 0, which also removes the
		// combo time bonus in InitVariable.
		isNewStageClear = PlayerPrefs.GetInt( string.Format("Stage_{0}_Star", PlayerInfoManager.getInstance.StageNum), 0 ) == 0;
		failCount = isNewStageClear ? PlayerPrefs.GetInt("FailCount", 0) : 0;

		isTutorialMission = false;
		AudioManager.getInstance.StopBgm();
		PlayerInfoManager.getInstance.IsBackKeyBlock = false;
		PlayerInfoManager.getInstance.IsGaming = true;

		// Stages 9901–9905 map to the five rank modes; every other stage number uses End, meaning
		// a normal mission stage.
		switch ( PlayerInfoManager.getInstance.StageNum ) {
		case 9901:			rankGameType = DataMaster.RankGameType.TurnScore;	break;
		case 9902:			rankGameType = DataMaster.RankGameType.TurnLink;	break;
		case 9903:			rankGameType = DataMaster.RankGameType.TimeScore;	break;
		case 9904:			rankGameType = DataMaster.RankGameType.TimeLink;	break;
		case 9905:			rankGameType = DataMaster.RankGameType.Combo;		break;
		default:			rankGameType = DataMaster.RankGameType.End;			break;
		}
		UIManager.getInstance.MoveDefaultDepthForceButton();
		UIManager.getInstance.SetMissionNum(PlayerInfoManager.getInstance.StageNum);
		
		// 튜토리얼 로직
		if ( !MenuManager.getInstance.debugMode ) {
			// In debug mode no tutorial starts. Stages 8 and 12 send the stage_Start analytics
			// event and return, so StartProcess is not started from this method for them. Stages
			// 18, 19, 33 and any unlisted stage run no tutorial.
			switch ( PlayerInfoManager.getInstance.StageNum ) {
			case 1:		StartCoroutine(PlayTutorial(0));					break;
			case 3:		StartCoroutine(PlayTutorial(13));					break;
			case 4:		StartCoroutine(PlayTutorialSmall(8));				break;
			case 5:		StartCoroutine(PlayTutorial(4));					break;
			case 6:		StartCoroutine(PlayTutorial(18));					break;
			case 8:		AnalyticsManager.getInstance.SendAnalyticsEvent( AnalyticsManager.AnalyticsType.stage_Start, PlayerInfoManager.getInstance.StageNum );		StartCoroutine(PlayTutorialUFO());					return;
			case 9:		StartCoroutine(PlayTutorial(17));					break;
			case 10:	StartCoroutine(PlayTutorial(6));					break;
			case 11:	StartCoroutine(PlayTutorialBombFirst());			break;
			case 12:	AnalyticsManager.getInstance.SendAnalyticsEvent( AnalyticsManager.AnalyticsType.stage_Start, PlayerInfoManager.getInstance.StageNum );		StartCoroutine(PlayTutorialBoss());					return;
			case 13:	StartCoroutine(PlayTutorialSmall(6));				break;
			case 14:	StartCoroutine(PlayTutorialSmall(6));				break;
			case 15:	StartCoroutine(PlayTutorialMissionFocus());			break;
			case 16:	StartCoroutine(PlayTutorial(7));					break;
			case 17:	StartCoroutine(PlayTutorialSmall(5));				break;
			case 18:	 break;
			case 19:	 break;
			case 20:	StartCoroutine(PlayTutorialItem());					break;
			case 21:	StartCoroutine(PlayTutorial(34));					break;
			case 22:	StartCoroutine(PlayTutorialCrossBombFirst());		break;
			case 25:	StartCoroutine(PlayTutorialForceButton());			break;
			case 26:	StartCoroutine(PlayTutorial(19));					break;
			case 27:	StartCoroutine(PlayTutorialSmall(10));				break;
			case 29:	StartCoroutine(PlayTutorialSmall(3));				break;
			case 31:	StartCoroutine(PlayTutorial(22));					break;
			case 32:	StartCoroutine(PlayTutorial(23));					break;
			case 33:	 break;
			case 37:	StartCoroutine(PlayTutorial(32));					break;
			case 38:	StartCoroutine(PlayTutorialSmall(23));				break;
			case 42:	StartCoroutine(PlayTutorial(28));					break;
			case 49:	StartCoroutine(PlayTutorialFocus());				break;
			case 54:
			case 76:	StartCoroutine(PlayTutorial(14));					break;
			case 56:	StartCoroutine(PlayTutorial(20));					break;
			case 57:	StartCoroutine(PlayTutorialSmall(11));				break;
			case 67:	StartCoroutine(PlayTutorial(10));					break;
			case 68:	StartCoroutine(PlayTutorialSmall(7));				break;
			case 70:	StartCoroutine(PlayTutorial(27));					break;
			case 81:	StartCoroutine(PlayTutorial(29));					break;
			case 113:	StartCoroutine(PlayTutorial(24));					break;
			case 114:	StartCoroutine(PlayTutorialSmall(26));				break;
			case 122:	StartCoroutine(PlayTutorial(11));					break;
			case 131:	StartCoroutine(PlayTutorial(12));					break;
			case 139:
			case 140:	StartCoroutine(PlayTutorialForceButton());			break;
			case 163:	StartCoroutine(PlayTutorial(30));					break;
			case 262:	StartCoroutine(PlayTutorial(31));					break;
			default:	 break;
			}
		}
		
		// Reached for every stage except 8 and 12 in non-debug mode, after any tutorial coroutine
		// has been started.
		StartCoroutine(StartProcess());
	}

	/// <summary>
	/// At mission step 0 everything is rebuilt: walls, balls, seeds, jails and the boss are
	/// cleared, along with the object lists, timer, turns and HP digit UI. At later steps the
	/// board, timer and turns carry over, and only the effects and work lists below are reset.
	/// </summary>
	private void Init() {
		if ( missionStep == 0 ) {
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

			ResetTimer();
			ResetTurn();

			ResetAllUFOHpUI();
			ResetAllJailBallUI();
			ResetBossHpUI();
		}
		// Effects and per-move work lists are cleared on every step, whatever the value of
		// missionStep.
		ClearAllDestroyEffect();
		ClearAllBombEffect();

		HideWarningEffect();

		bombList.Clear();

		checkList.Clear();
		deadList.Clear();

		rockCheckList.Clear();

		seedCheckList.Clear();

		recommandList.Clear();
		recommandListTemp.Clear();

		touchEffectList.Clear();
		bombSEffectList.Clear();
		bombMEffectList.Clear();
		bombLEffectList.Clear();
		rockHitEffectList.Clear();
		seedHitEffectList.Clear();
		destroyEffectList.Clear();

		timeBombEntry.Clear();

		ufoEntry.Clear();


		// InitVariable runs before the counter resets below, and it also resets the per-game flags
		// those resets leave alone.
		InitVariable();
		InitInfoUI();

		ResetShuffleGauge();

		aniBombDestroy.gameObject.SetActive(false);
		aniHitBoss.gameObject.SetActive(false);
		aniPokkiTime.gameObject.SetActive(false);
		aniHitBossBomb.gameObject.SetActive(false);

		objPhysicFrames.SetActive(true);
		objMissionClearEffect.SetActive(false);
		objTutoboxButton.SetActive(false);
		objAllClearBlock.SetActive(false);
		aniSelectBlack.Play("SelectBlack_Re");

		// 남은 카운트
		ResetTargetCount();
		ResetBombTargetCount();
		ResetBossCount();
		ResetUFOCount();
		ResetOverCount();
		ResetRockTargetCount();
		ResetBatTargetCount();
		ResetGhostTargetCount();
		ResetJellyTargetCount();
		ResetFrogTargetCount();
		ResetIceTargetCount();
		ResetWebTargetCount();
		ResetJailTargetCount();
		ResetReaperTargetCount();
		ResetTimeBombTargetCount();
		ResetDropTargetCount();
		ResetScoreCountUI();
		ResetTargetCombo();
		ResetItemCountText();
		ResetRankScoreCountUI();
	}

	/// <summary>
	/// Resets per-run state and derives the stage's rules: map type, limit type, goal types, the
	/// set of goals already cleared, combo time and auto-find time.
	/// </summary>
	private void InitVariable() {
		isTouched        = false;
		isPlayable       = false;
		isGameMode       = false;
		isStageClear     = false;
		isBombPlaying    = false;
		isDestroyPlaying = false;
		isWarning        = false;
		isTargetBoss     = false;
		isTargetUFO      = false;
		isHitFrog        = false;
		isHitIce         = false;
		isFeverTime      = false;
		isEnableRebornBall = true;
		isWaitGameOver   = false;
		isWaitTurnDelay  = false;
		isUseItemMode    = false;
		isOpenNextStage  = false;

		touchBall    = null;
		lastCheckBall = null;

		bossBall     = null;

		isSelectBlack = false;

		isFirstTutoBomb = (PlayerInfoManager.getInstance.StageNum == 1 ||
						   PlayerInfoManager.getInstance.StageNum == 9 ||
						   PlayerInfoManager.getInstance.StageNum == 11 ||
						   PlayerInfoManager.getInstance.StageNum == 22 ||
						   PlayerInfoManager.getInstance.StageNum == 37 );

		// Stays true until the TutoRainbowCount preference becomes nonzero.
		isFirstTutoRainbow = ( PlayerPrefs.GetInt("TutoRainbowCount", 0) == 0 );
		
		selectBomb   = DataMaster.BombType.End;
		lastBallType = DataMaster.BallType.Yellow;
		itemType     = DataMaster.ItemType.End;

		mapType      = DataMaster.MapType.End;

		ballCreateCount = 1;
		
		ballTypePerSum  = 0;

		rescueStarCount = 0;

		findMatchDelay  = 20;

		seCount         = 0;
		getCoin         = 0;

		comboCount      = 0;
		maxComboCount   = 0;
		comboTimeCounter = 0;

		frogCounter1     = 0;
		frogCounter2     = 0;

		bossCounter     = 0;
		getCoin         = 0;

		totalBallCount      = 0;

		rushLevel = 1;
		rushScore = 250;	// 1레벨에 필요한 점수

		isTutoAllClear = (PlayerInfoManager.getInstance.StageNum == 1);
		tutoBombCount = 3;
		isTutoBomb = PlayerInfoManager.getInstance.StageNum == 1    ||
					 PlayerInfoManager.getInstance.StageNum == 9    ||
					 PlayerInfoManager.getInstance.StageNum == 11   ||
					 PlayerInfoManager.getInstance.StageNum == 13   ||
					 PlayerInfoManager.getInstance.StageNum == 20   ||
					 PlayerInfoManager.getInstance.StageNum == 22   ||
					 PlayerInfoManager.getInstance.StageNum == 29   ||
					 PlayerInfoManager.getInstance.StageNum == 37;
		

		SetMapType();

		SetGameLimitType();

		SetGameGoalTypeMode();

		// A goal type the stage lacks starts as cleared, so it can never block
		// CheckCompleteAllGoal.
		isClearStarGoal      = !goalTypes.Contains(DataMaster.GoalType.Star);
		isClearSpecialGoal   = !goalTypes.Contains(DataMaster.GoalType.Special);
		isClearScoreGoal     = !goalTypes.Contains(DataMaster.GoalType.Score);
		isClearBossGoal      = !goalTypes.Contains(DataMaster.GoalType.Boss);
		isClearRockGoal      = !goalTypes.Contains(DataMaster.GoalType.Rock);
		isClearBatGoal       = !goalTypes.Contains(DataMaster.GoalType.Bat);
		isClearGhostGoal     = !goalTypes.Contains(DataMaster.GoalType.Ghost);
		isClearJellyGoal     = !goalTypes.Contains(DataMaster.GoalType.Jelly);
		isClearDropGoal      = !goalTypes.Contains(DataMaster.GoalType.Drop);
		isClearUFOGoal       = !goalTypes.Contains(DataMaster.GoalType.UFO);
		isClearOverGoal      = !goalTypes.Contains(DataMaster.GoalType.Over);
		isClearComboGoal     = !goalTypes.Contains(DataMaster.GoalType.Combo);
		isClearAllStarGoal   = !goalTypes.Contains(DataMaster.GoalType.ClearAllStar);
		isClearFrogGoal      = !goalTypes.Contains(DataMaster.GoalType.Frog);
		isClearIceGoal       = !goalTypes.Contains(DataMaster.GoalType.Ice);
		isClearWebGoal       = !goalTypes.Contains(DataMaster.GoalType.SpiderWeb);
		isClearJailGoal      = !goalTypes.Contains(DataMaster.GoalType.Jail);
		isClearReaperGoal    = !goalTypes.Contains(DataMaster.GoalType.Reaper);
		isClearTimeBombGoal  = !goalTypes.Contains(DataMaster.GoalType.TimeBomb);

		// On the stage 1 tutorial, every goal except the star goal is forced cleared, so the stage
		// ends on the star goal alone, through clearAllStarGoalCount.
		if ( isTutoAllClear ) {
			isClearSpecialGoal   = true;
			isClearScoreGoal     = true;
			isClearBossGoal      = true;
			isClearRockGoal      = true;
			isClearBatGoal       = true;
			isClearGhostGoal     = true;
			isClearJellyGoal     = true;
			isClearDropGoal      = true;
			isClearUFOGoal       = true;
			isClearOverGoal      = true;
			isClearComboGoal     = true;
			isClearAllStarGoal   = true;
			isClearFrogGoal      = true;
			isClearIceGoal       = true;
			isClearWebGoal       = true;
			isClearJailGoal      = true;
			isClearReaperGoal    = true;
			isClearTimeBombGoal  = true;
		}

		// Combo mode is on only for time-limited stages.
		isComboMode      = (limitType == DataMaster.LimitType.Time);
		
		// Stages with the ClearAllStar goal turn off reborn balls.
		if ( goalTypes.Contains(DataMaster.GoalType.ClearAllStar) ) {
			isEnableRebornBall = false;
		}


		// Combo time starts at 60, or 40 from stage 1001 upward. Failures on a stage not yet
		// cleared add 10 at three failures, 20 at four, and 30 at five or more, with 90 as the
		// ceiling. Example: stage 20 with five failures gives 60 + 30 = 90; stage 1001 with four
		// gives 40 + 20 = 60.
		if ( PlayerInfoManager.getInstance.StageNum >= 1001 )	comboTimeMax = 40;
		else													comboTimeMax = 60;

		if      ( failCount == 3 )	comboTimeMax += 10;
		else if ( failCount == 4 )	comboTimeMax += 20;
		else if ( failCount >= 5 )	comboTimeMax += 30;

		if ( comboTimeMax > 90 )		comboTimeMax = 90;


		matchCheckCount = 0;

		// Early stages under 11 use 6, all-star stages 7, the rest 5.
		autoFindTime = autoFindTimeMax = ( PlayerInfoManager.getInstance.StageNum < 11 ) ? 6 : ( !isClearAllStarGoal ) ? 7 : 5;

		matchSuccessCount = 3;

		// Retry, item-use and max-link counters are reset only at the first mission step, so they
		// accumulate across the steps of one stage.
		if ( missionStep == 0 ) {
			retryCount = 0;

			item1UseCount      = 0;
			item2UseCount      = 0;
			item3UseCount      = 0;
			item4UseCount      = 0;
			item5UseCount      = 0;
			item6UseCount      = 0;
			
			maxLinkCount       = 0;
		}

	}

	/// <summary>
	/// Shows the current Score and leftTurn.
	/// </summary>
	private void InitInfoUI() {
		UIManager.getInstance.DrawScore(PlayerInfoManager.getInstance.Score);
		UIManager.getInstance.DrawLeftTurn(leftTurn);
	}

	/// <summary>
	/// Copies each data-defined count into both the remaining and the max arrays.
	/// CheckCompleteBombGoal uses the max to skip slots that start at 0. The loop length comes from
	/// bombGoalCounts, so the stored list must have at least that many entries.
	/// </summary>
	private void ResetBombTargetCount() {
		int[] counts = DBManager.getInstance.GetSpecialGoalList(PlayerInfoManager.getInstance.StageNum, missionStep);
		UIManager.getInstance.InitBombCountSlots(counts);
		for ( int i = 0; i < bombGoalCounts.Length; i++ ) {
			bombGoalCountsMax[i] = bombGoalCounts[i] = counts[i];
			UIManager.getInstance.ChangeBombCount( (DataMaster.BombType)i, bombGoalCounts[i] );
		}
	}

	/// <summary>
	/// The rock count is read for this stage and step, used to size the UI slots, and then drawn
	/// with false, unlike the true passed when a counter goes down.
	/// </summary>
	private void ResetRockTargetCount() {
		rockGoalCount = DBManager.getInstance.GetRockGoalCount(PlayerInfoManager.getInstance.StageNum, missionStep);
		UIManager.getInstance.InitRockCountSlots(rockGoalCount);
		UIManager.getInstance.ChangeRockGoalCount(rockGoalCount, false);
	}

	/// <summary>
	/// Same setup as the rock count, for bats.
	/// </summary>
	private void ResetBatTargetCount() {
		batGoalCount = DBManager.getInstance.GetBatGoalCount(PlayerInfoManager.getInstance.StageNum, missionStep);
		UIManager.getInstance.InitBatCountSlots(batGoalCount);
		UIManager.getInstance.ChangeBatGoalCount(batGoalCount, false);
	}

	/// <summary>
	/// Same setup as the rock count, for ghosts.
	/// </summary>
	private void ResetGhostTargetCount() {
		ghostGoalCount = DBManager.getInstance.GetGhostGoalCount(PlayerInfoManager.getInstance.StageNum, missionStep);
		UIManager.getInstance.InitGhostCountSlots(ghostGoalCount);
		UIManager.getInstance.ChangeGhostGoalCount(ghostGoalCount, false);
	}

	/// <summary>
	/// Sets up the jelly count that ChangeJellyGoalCount lowers and CheckCompleteJellyGoal tests
	/// for zero.
	/// </summary>
	private void ResetJellyTargetCount() {
		jellyGoalCount = DBManager.getInstance.GetJellyGoalCount(PlayerInfoManager.getInstance.StageNum, missionStep);
		UIManager.getInstance.InitJellyCountSlots(jellyGoalCount);
		UIManager.getInstance.ChangeJellyGoalCount(jellyGoalCount, false);
	}
	#endregion
}
