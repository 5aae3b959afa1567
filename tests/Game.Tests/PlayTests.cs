// Playing a stage: links, the hint, colour and score goals, mission steps, winning and losing,
// continues, pause and tips, and leaving the stage.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using BallType = DataMaster.BallType;

namespace Game.Tests
{
    public class PlayTests
    {
        [Fact]
        public void LinkingThreeOfAColourBreaksThemScoresAndSpendsATurn()
        {
            using (GameLaunch game = new GameLaunch())
            {
                // StartStage returns once stage 7 takes input. It starts with 22 turns, the value
                // leftTurn keeps in the short-link test.
                GameMaster master = game.StartStage(7);
                UIManager ui = game.Find<UIManager>();
                PlayerInfoManager player = game.Find<PlayerInfoManager>();
                // The count taken before the link must return afterwards, because the broken balls
                // are replaced.
                int balls = Board.Balls().Count;
                // FindChain(3) looks for three linkable balls of one colour. NotNull stops the
                // test early if the board has none.
                Ball[] chain = Board.FindChain(3);
                Assert.NotNull(chain);
                game.Link(chain);
                // Run(2) lets the break, scoring and refill finish. Three balls score 30, and the
                // turns go from 22 to 21.
                game.Run(2);
                Assert.Equal(30, player.Score);
                Assert.Equal("21", GameLaunch.Field<Text>(ui, "textLeftTurn").text);
                Assert.Equal("30", GameLaunch.Field<Text>(ui, "textScore").text);
                Assert.Equal(balls, Board.Balls().Count);
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void ShortLinksOtherColoursAndFarBallsBreakNothingAndIdleBringsTheHint()
        {
            using (GameLaunch game = new GameLaunch())
            {
                GameMaster master = game.StartStage(7);
                PlayerInfoManager player = game.Find<PlayerInfoManager>();
                Ball[] pair = Board.FindChain(2);
                game.Link(pair);
                // other is a plain ball of another colour next to pair[1]. far has pair[0]'s
                // colour but is neither next to pair[1] nor part of the pair.
                Ball other = Board.Balls().First(b => Board.IsPlain(b) && b.BallType != pair[0].BallType && Board.Near(b, pair[1]));
                Ball far = Board.Balls().First(b => Board.IsPlain(b) && b.BallType == pair[0].BallType && !Board.Near(b, pair[1]) && !pair.Contains(b));
                // The two-ball link and both three-ball links are refused: the score stays 0, the
                // turns stay 22, and neither pair ball dies.
                game.Link(pair[0], pair[1], other);
                game.Link(pair[0], pair[1], far);
                game.Run(1);
                Assert.Equal(0, player.Score);
                Assert.Equal(22, GameLaunch.Field<int>(master, "leftTurn"));
                Assert.All(pair, b => Assert.False(b.IsDead));

                // Left alone, the board points at a group that can be linked.
                game.Run(6);
                // The hint enables the focus animator on each hinted ball. The group must have at
                // least three balls, all the type of the first.
                Ball[] hinted = Board.Balls().Where(b => GameLaunch.Field<Animator>(b, "aniFocusBall").enabled).ToArray();
                Assert.True(hinted.Length >= 3);
                Assert.All(hinted, b => Assert.Equal(hinted[0].BallType, b.BallType));
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void GoalCountersFollowTheBrokenBallsAndTheScore()
        {
            using (GameLaunch game = new GameLaunch())
            {
                GameMaster master = game.StartStage(7);
                UIManager ui = game.Find<UIManager>();
                // The filter keeps to ball types 0 to 2, whose star counters are indexed by that
                // type. After three of that colour break, the counter reads 9.
                Ball[] chain = Board.FindChain(3, b => (int)b.BallType < 3);
                int colour = (int)chain[0].BallType;
                game.Link(chain);
                game.Run(1);
                Assert.Equal("9", GameLaunch.Field<Text[]>(ui, "textStarCounts")[colour].text);

                // A score goal is met by the score alone.
                game.Relaunch();
                master = game.StartStage(34);
                // ui is refetched from the new launch inside the same expression. The goal slot
                // indexed by GoalType.Score is shown for stage 34.
                Assert.True(GameLaunch.Field<GameObject[]>(ui = game.Find<UIManager>(), "objGoalSlots")[(int)DataMaster.GoalType.Score].activeSelf);
                game.PlayToClear(master, longest: 5);
                // Clearing stage 34 leaves the score at or above its step-0 goal from the table.
                Assert.True(game.Find<PlayerInfoManager>().Score >= game.Find<DBManager>().GetGoalScore(34, 0));
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void ClearingAStepGoesOnToTheNextWithItsGoals()
        {
            using (GameLaunch game = new GameLaunch())
            {
                GameMaster master = game.StartStage(39);
                UIManager ui = game.Find<UIManager>();
                // Clearing step 0 of stage 39 does not clear the stage. RunUntilPlayable waits for
                // the step-1 board, whose rock counter and rock count both read 4.
                game.PlayToClear(master);
                game.RunUntilPlayable();
                Assert.Equal(1, GameLaunch.Field<int>(master, "missionStep"));
                Assert.False(Board.IsCleared(master));
                Assert.Equal("4", GameLaunch.Field<Text[]>(ui, "textGoalCounts")[(int)DataMaster.GoalType.Rock].text);
                Assert.Equal(4, Board.Count(BallType.Rock));
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void WinningPaysStarsAndCoinsOnceAndSavesThem()
        {
            // One star was saved before: only the new star slots pay.
            using (GameLaunch game = new GameLaunch(localHour: 10, storedBefore: () => PlayerPrefs.SetInt("Stage_7_Star", 1)))
            {
                GameMaster master = game.StartStage(7);
                // Gold is read after the start, so only the clear's payout is measured.
                int gold = PlayerPrefs.GetInt("Gold", 0);
                game.PlayToClear(master);
                game.Run(8);
                UIManager ui = game.Find<UIManager>();
                Assert.True(GameLaunch.Field<GameObject>(ui, "objClearPopup").activeSelf);
                // Turns left count twice: with more than one left the clear is worth 3 stars.
                Assert.Equal(3, PlayerPrefs.GetInt("Stage_7_Star", 0));
                Assert.Equal(3, game.Find<GameProgress>().GetData(7));
                // Gold rises by 13, asserted as 5 + 8, and a win stores FailCount as 0.
                Assert.Equal(gold + 5 + 8, PlayerPrefs.GetInt("Gold", 0));
                Assert.Equal(0, PlayerPrefs.GetInt("FailCount", -1));
                // The popup's star box counter counts the new stars back as they light.
                Assert.Equal("2 /5", GameLaunch.Field<Text>(game.Find<PlayerInfoManager>(), "textstarRewardGame").text);

                // Next: the review popup that stage 7 asks for, then the next stage's goals.
                game.Execute("click GameMaster.OnClickedNextStageButton");
                game.Run(2);
                game.Execute("click MenuManager.OnClickedCloseReviewPopup");
                game.Run(1);
                MenuManager menu = game.Find<MenuManager>();
                Assert.True(GameLaunch.Field<GameObject>(menu, "objInfoPopup").activeSelf);
                Assert.Equal("8", GameLaunch.Field<Text>(menu, "textStagePopupLevelNum").text);

                // Back on the map the stage shows its stars; the ready stage stays the first without.
                game.Execute("click MenuManager.OnClickStageEndButton");
                game.Run(4);
                string shown = game.Execute("show");
                // shown is passed as the failure message, so a mismatch prints the whole map text.
                Assert.True(shown.Contains(" 7*** 8# "), shown);
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void LosingOffersAContinueForGoldThenTheShopThenGameOverAndRetry()
        {
            using (GameLaunch game = new GameLaunch(localHour: 10, storedBefore: () => PlayerPrefs.SetInt("Gold", 600)))
            {
                GameMaster master = game.StartStage(7);
                UIManager ui = game.Find<UIManager>();
                PlayerInfoManager player = game.Find<PlayerInfoManager>();
                // SpendTurns uses up every turn. The loss stores FailCount 1 and offers a
                // continue.
                game.SpendTurns(master);
                Assert.Equal(1, PlayerPrefs.GetInt("FailCount", 0));

                // A continue costs 500 gold (600 becomes 100) and sets the turns to 5. It also
                // closes the continue popup and the black frame.
                game.Execute("click GameMaster.OnClickedContinueButton");
                game.Run(2);
                Assert.Equal(100, player.Gold);
                Assert.Equal("5", GameLaunch.Field<Text>(ui, "textLeftTurn").text);
                Assert.False(ui.IsActivedContinuePopup());
                Assert.False(GameLaunch.Field<GameObject>(ui, "objBlackFrame").activeSelf);

                // Too little gold for a second continue: the shop opens instead.
                game.SpendTurns(master);
                game.Execute("click GameMaster.OnClickedContinueButton");
                // With only 100 gold, Continue opens the charge popup instead and leaves the gold
                // at 100.
                Assert.True(GameLaunch.Field<GameObject>(player, "objChargePopup").activeSelf);
                Assert.Equal(100, player.Gold);

                game.Execute("click PlayerInfoManager.HideChargePopup");
                // Giving up after the shop closes shows game over and raises FailCount to 2.
                game.Execute("click GameMaster.OnClickedGiveUpButton");
                game.Run(2);
                Assert.True(ui.IsActivedGameOverPopup());
                Assert.Equal(2, PlayerPrefs.GetInt("FailCount", 0));

                // Retry restarts stage 7 with its full 22 turns and does not add to FailCount.
                game.Execute("click GameMaster.OnClickedRetryButton");
                game.RunUntilPlayable();
                Assert.Equal("22", GameLaunch.Field<Text>(ui, "textLeftTurn").text);
                Assert.False(ui.IsActivedGameOverPopup());
                Assert.Equal(2, PlayerPrefs.GetInt("FailCount", 0));
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void ARewardedAdContinuesTheStage()
        {
            using (GameLaunch game = new GameLaunch(localHour: 10))
            {
                GameMaster master = game.StartStage(7);
                game.SpendTurns(master);
                // A rewarded ad continues with 5 turns, like the gold continue, and counts 1 in
                // AdRewardCount. Single over both networks' records requires exactly one ad shown
                // in total.
                game.Execute("click PlayerInfoManager.OnClickedRewardToContinueButton");
                game.Run(2);
                Assert.Equal(5, GameLaunch.Field<int>(master, "leftTurn"));
                Assert.Equal(1, PlayerPrefs.GetInt("AdRewardCount", 0));
                Assert.Single(UnityEngine.Monetization.Monetization.ShownPlacements.Concat(Mintegral.ShownVideos));
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void PauseStopsPlayUntilResumeAndTipsPageOnTheirOwn()
        {
            using (GameLaunch game = new GameLaunch())
            {
                GameMaster master = game.StartStage(7);
                UIManager ui = game.Find<UIManager>();
                game.Execute("click GameMaster.OnClickedPauseButton");
                Assert.True(ui.IsActivedPausePopup());
                // A link made while paused must not score.
                game.Link(Board.FindChain(3));
                Assert.Equal(0, game.Find<PlayerInfoManager>().Score);

                game.Execute("click GameMaster.OnClickedShowTip");
                Assert.True(ui.IsActivedTipPopup());
                string page = GameLaunch.Field<Text>(ui, "textTipPage").text;
                // Each ChangeTip click moves to a page whose text differs from the last.
                game.Execute("click GameMaster.OnClickedChangeTip");
                Assert.NotEqual(page, GameLaunch.Field<Text>(ui, "textTipPage").text);
                game.Execute("click GameMaster.OnClickedCloseTip");
                Assert.False(ui.IsActivedTipPopup());

                game.Execute("click GameMaster.OnClickedResumeButton");
                // After Resume, RunUntilPlayable waits for input again, and the same kind of
                // three-ball link now scores 30.
                game.RunUntilPlayable();
                Assert.False(ui.IsActivedPausePopup());
                game.Link(Board.FindChain(3));
                game.Run(1);
                Assert.Equal(30, game.Find<PlayerInfoManager>().Score);
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void LeavingTheStageClearsTheBoardAndShowsTheMap()
        {
            using (GameLaunch game = new GameLaunch())
            {
                game.StartStage(7);
                game.Execute("click MenuManager.OnClickStageEndButton");
                // Run(4) lets the map come back. The board is then empty, IsGaming is false, the
                // stage map is shown, and the main game object is off.
                game.Run(4);
                Assert.Empty(Board.Balls());
                Assert.False(game.Find<PlayerInfoManager>().IsGaming);
                Assert.True(GameLaunch.Field<GameObject>(game.Find<MenuManager>(), "objMenuStageUI").activeInHierarchy);
                Assert.False(GameLaunch.Field<GameObject>(game.Find<MenuManager>(), "objMainGame").activeSelf);
                game.AssertNoErrors();
            }
        }
    }
}
