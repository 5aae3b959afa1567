// Rank modes: the map's rank button, the five modes played to their end, their best records and
// the Play Games leaderboards.
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Every test here drives the game through GameLaunch by clicking handlers named as
    /// "Class.Method". It reads private fields back with GameLaunch.Field, so a renamed field or
    /// handler breaks the test rather than the game.
    /// </summary>
    public class RankTests
    {
        // Stages 1 to `last` cleared.
        private static void Cleared(int last)
        {
            // The loop is inclusive of last and writes 3 as each stage's star value; with last at
            // 0 or below nothing is written. Tests call it inside storedBefore so the keys exist
            // before the game first reads them.
            for (int i = 1; i <= last; i++)
                PlayerPrefs.SetInt("Stage_" + i + "_Star", 3);
        }

        // On the map: the rank button, the mode's info popup, Play; waits for the board.
        private static GameMaster PlayRank(GameLaunch game, int mode)
        {
            // The three clicks must come in this order: the rank select button opens the mode
            // list, the info button opens the popup for mode index mode (0 turn score, 3 time link
            // and 4 combo in these tests), and the start button launches it.
            game.Execute("click MenuManager.OnClickedRankGameSelectButton");
            game.Execute("click MenuManager.OnClickedInfoRankButton " + mode);
            game.Execute("click PlayerInfoManager.OnClickedStageStartButton");
            // RunUntilPlayable's GameMaster is handed back so SpendTurns can read its leftTurn
            // field.
            return game.RunUntilPlayable();
        }

        // Presses the board-shake button, a turn a press, until no turn is left and the end shows.
        private static void SpendTurns(GameLaunch game, GameMaster master)
        {
            // leftTurn is read again before every press, so a continue that adds turns is spent by
            // a later call just the same.
            while (GameLaunch.Field<int>(master, "leftTurn") > 0)
            {
                // The 0.2 s run after each press lets the board settle before the next turn; the
                // final 4 s run gives the end popup time to appear.
                game.Execute("click GameMaster.OnClickedAddForceButton");
                game.Run(0.2);
            }
            game.Run(4);
        }

        private static string Text(Component owner, string field)
        {
            // The named field must hold a UnityEngine.UI.Text, and the helper returns its current
            // string.
            return GameLaunch.Field<Text>(owner, field).text;
        }

        private static bool Shown(Component owner, string field)
        {
            // activeInHierarchy is false when any parent is inactive, so a popup hidden with its
            // panel reads as not shown, unlike the activeSelf checks used elsewhere.
            return GameLaunch.Field<GameObject>(owner, field).activeInHierarchy;
        }

        [Fact]
        public void TurnScoreModeFromTheMapRunsOutOfTurnsAndKeepsAndReportsItsBestScore()
        {
            // Clearing stages 1 to 10 is what makes the rank button appear; ARecordOnlyEqualled
            // shows that it is hidden with only 9 cleared.
            using (GameLaunch game = new GameLaunch(localHour: 10, storedBefore: () => Cleared(10)))
            {
                game.EnterMap();
                MenuManager menu = game.Find<MenuManager>();
                Assert.True(Shown(menu, "objRankModeButton"));
                Assert.True(Shown(menu, "objRankModeNoti"));

                game.Execute("click MenuManager.OnClickedRankGameSelectButton");
                // The first press hides the new-mode mark and stores RankModeFirstNoti as 1, which
                // the relaunch at the end relies on.
                Assert.False(Shown(menu, "objRankModeNoti"));
                Assert.Equal(1, PlayerPrefs.GetInt("RankModeFirstNoti", 0));
                game.Execute("click MenuManager.OnClickedInfoRankButton 0");
                Assert.True(Shown(menu, "objInfoRankPopup"));
                // With no RankRecordTurnScore stored, the mode's record reads "0".
                Assert.Equal("0", Text(menu, "textRankModeScore"));

                game.Execute("click PlayerInfoManager.OnClickedStageStartButton");
                GameMaster master = game.RunUntilPlayable();
                UIManager ui = game.Find<UIManager>();
                // Rank mode shows its score panel in place of the stage goal panel and starts with
                // 30 turns.
                Assert.True(Shown(ui, "objRankScoreUI"));
                Assert.False(Shown(ui, "objGoalPanel"));
                Assert.Equal("30", Text(ui, "textLeftTurn"));
                // One linked chain of three gives the run a score above the stored record of 0, so
                // the end can count as a new record.
                game.Link(Board.FindChain(3));
                SpendTurns(game, master);

                // The first end offers a continue, with the score against the record.
                Assert.True(ui.IsActivedRankContinuePopup());
                Assert.Equal("30", Text(ui, "textRankContinueScore"));
                Assert.Equal("0", Text(ui, "textRankContinueRecord"));
                // Giving up skips the continue; the 5 s run lets the clear popup replace the
                // continue popup.
                game.Execute("click GameMaster.OnClickedGiveUpButton");
                game.Run(5);
                Assert.True(ui.IsActivedRankClearPopup());
                // 30 beats the old 0, so the new-record mark shows and 30 is stored under
                // RankRecordTurnScore.
                Assert.True(Shown(ui, "objRankNewRecordMark"));
                Assert.Equal("30", Text(ui, "textRankClearRecord"));
                Assert.Equal(30, PlayerPrefs.GetInt("RankRecordTurnScore", 0));
                // Exactly one score reaches the leaderboards: the turn-score board, with the score
                // as a long.
                Assert.Equal(("leaderboard_rank_turn_score", 30L), Assert.Single(PlayGamesPlatform.ReportedScores));
                game.Execute("click GameMaster.OnClickedShowMyRankButton");
                Assert.Contains("ShowLeaderboardUI(leaderboard_rank_turn_score)", PlayGamesPlatform.ShownUI);

                // Back on the map the mode wears its grade and shows the record.
                game.Execute("click MenuManager.OnClickStageEndButton");
                game.Run(4);
                game.Execute("click MenuManager.OnClickedRankGameSelectButton");
                // imageRankSelectMarks holds one mark per mode, five in all; only mode 0 has a
                // record, so only the first is active.
                Image[] marks = GameLaunch.Field<Image[]>(menu, "imageRankSelectMarks");
                Assert.Equal(new[] { true, false, false, false, false }, marks.Select(m => m.gameObject.activeSelf));
                game.Execute("click MenuManager.OnClickedInfoRankButton 0");
                Assert.Equal("30", Text(menu, "textRankModeScore"));

                // The first-time mark stays gone on the next launch.
                game.Relaunch();
                game.EnterMap();
                // Relaunch replaces the scene objects, so MenuManager is found again. The mark
                // stays hidden because RankModeFirstNoti kept its value of 1.
                Assert.True(Shown(menu = game.Find<MenuManager>(), "objRankModeButton"));
                Assert.False(Shown(menu, "objRankModeNoti"));
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void TimeLinkModeShowsTheBestAndLongestLinkAndRunsOutByWaiting()
        {
            // A stored time-link record of 2 is below any chain FindChain returns here, so
            // whatever is linked sets a new record.
            using (GameLaunch game = new GameLaunch(localHour: 10, storedBefore: () => { Cleared(10); PlayerPrefs.SetInt("RankRecordTimeLink", 2); }))
            {
                game.EnterMap();
                PlayRank(game, 3);
                UIManager ui = game.Find<UIManager>();
                Assert.True(Shown(ui, "objRankLinkUI"));
                Assert.Equal("2", Text(ui, "textRankBestLink"));
                // The time-link mode counts down from 60 seconds instead of spending turns.
                Assert.Equal("60", Text(ui, "textTimeCount"));
                // FindChain(4) is null when no four-ball chain exists, and the ?? falls back to a
                // chain of three; the test then works from chain.Length, so either board passes.
                Ball[] chain = Board.FindChain(4) ?? Board.FindChain(3);
                game.Link(chain);
                game.Run(1);
                string longest = chain.Length.ToString();
                // After one link the longest-link readout equals that chain's length, for example
                // "4" for a four-ball chain.
                Assert.Equal(longest, Text(ui, "textRankTargetLink"));

                // 65 s is more than the 60 s clock, so the run ends by waiting with no further
                // input.
                game.Run(65);
                Assert.Equal("0", Text(ui, "textTimeCount"));
                Assert.True(ui.IsActivedRankContinuePopup());
                Assert.Equal(longest, Text(ui, "textRankContinueScore"));
                Assert.Equal("2", Text(ui, "textRankContinueRecord"));
                game.Execute("click GameMaster.OnClickedGiveUpButton");
                game.Run(5);
                Assert.True(Shown(ui, "objRankNewRecordMark"));
                Assert.Equal(chain.Length, PlayerPrefs.GetInt("RankRecordTimeLink", 0));
                // The stored record and the single leaderboard report both equal the chain length,
                // e.g. 3 over the old 2.
                Assert.Equal(("leaderboard_rank_time_link", (long)chain.Length), Assert.Single(PlayGamesPlatform.ReportedScores));
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void ComboModeCountsLinksInQuickSuccessionAsItsRecord()
        {
            using (GameLaunch game = new GameLaunch(localHour: 10, storedBefore: () => Cleared(10)))
            {
                game.EnterMap();
                PlayRank(game, 4);
                UIManager ui = game.Find<UIManager>();
                Assert.True(Shown(ui, "objRankComboUI"));
                game.Link(Board.FindChain(3));
                // Settle lets the first link's removal and refill finish, so the second FindChain
                // searches the new board; the second link then follows quickly enough to count as
                // combo 2.
                Board.Settle();
                game.Link(Board.FindChain(3));
                game.Run(1);
                Assert.Equal("2", Text(ui, "textRankTargetCombo"));

                // Like time-link, combo mode ends when its clock runs out after 65 s.
                game.Run(65);
                Assert.True(ui.IsActivedRankContinuePopup());
                game.Execute("click GameMaster.OnClickedGiveUpButton");
                game.Run(5);
                Assert.Equal("2", Text(ui, "textRankClearScore"));
                Assert.Equal(2, PlayerPrefs.GetInt("RankRecordCombo", 0));
                // The combo record 2 is stored and reported once to the combo board.
                Assert.Equal(("leaderboard_rank_combo", 2L), Assert.Single(PlayGamesPlatform.ReportedScores));
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void ARecordOnlyEqualledStaysAndAContinueCostsAThousandGoldOnce()
        {
            // This test starts with nine stages cleared, a stored record of 30 and exactly the
            // 1000 gold that one continue costs.
            using (GameLaunch game = new GameLaunch(localHour: 10, storedBefore: () => { Cleared(9); PlayerPrefs.SetInt("RankRecordTurnScore", 30); PlayerPrefs.SetInt("Gold", 1000); }))
            {
                // Not before stage 11 is the next to play.
                game.EnterMap();
                Assert.False(Shown(game.Find<MenuManager>(), "objRankModeButton"));
                PlayerPrefs.SetInt("Stage_10_Star", 3);
                // LoginLog -1 is the stored state the later comment calls signed out before this
                // launch; it is why the end's record is not reported until the board is asked for.
                PlayerPrefs.SetInt("LoginLog", -1);
                game.Relaunch();
                game.EnterMap();
                GameMaster master = PlayRank(game, 0);
                UIManager ui = game.Find<UIManager>();
                // The best-score readout during play shows the stored record of 30.
                Assert.Equal("30", Text(ui, "textRankBestScore"));
                game.Link(Board.FindChain(3));
                SpendTurns(game, master);

                game.Execute("click GameMaster.OnClickedContinueButton");
                game.RunUntilPlayable();
                // The continue takes the full 1000 gold, leaving 0, and grants 5 more turns.
                Assert.Equal(0, game.Find<PlayerInfoManager>().Gold);
                Assert.Equal("5", Text(ui, "textLeftTurn"));

                // After a continue the end goes straight to the result: 30 only equals the record.
                SpendTurns(game, master);
                game.Run(5);
                Assert.False(ui.IsActivedRankContinuePopup());
                Assert.True(ui.IsActivedRankClearPopup());
                // A score equal to the record of 30 is not new, so no mark shows and the stored
                // value stays 30.
                Assert.False(Shown(ui, "objRankNewRecordMark"));
                Assert.Equal("30", Text(ui, "textRankClearRecord"));
                Assert.Equal(30, PlayerPrefs.GetInt("RankRecordTurnScore", 0));

                // The player signed out before this launch: nothing reached the leaderboard until the
                // board is asked for, which signs in and sends the record.
                Assert.Empty(PlayGamesPlatform.ReportedScores);
                game.Execute("click GameMaster.OnClickedShowMyRankButton");
                game.Run(1);
                // One second after the board is asked for, the record 30 has been sent once.
                Assert.Equal(("leaderboard_rank_turn_score", 30L), Assert.Single(PlayGamesPlatform.ReportedScores));
                game.AssertNoErrors();
            }
        }
    }
}
