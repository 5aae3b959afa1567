// Tutorials: the pages, hints and hand that GameMaster shows by stage number, the touch or
// button each step waits for, the one-time bomb tutorials, and play handed back at the end.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using BallType = DataMaster.BallType;

namespace Game.Tests
{
    public class TutorialTests
    {
        [Fact]
        public void TheFirstStageTeachesTwoLinksAndABombThenHandsPlayBack()
        {
            using (GameLaunch game = new GameLaunch())
            {
                // Open returns as soon as GameMaster exists, because the first page holds the
                // board and a wait for play would not end.
                GameMaster master = Open(game, 1);
                UIManager ui = game.Find<UIManager>();
                GameObject frameButton = GameLaunch.Field<GameObject>(master, "objTutoFrameButton");
                GameLaunch.RunUntil(() => frameButton.activeInHierarchy);
                Assert.True(Shown(ui, "objTutoObjects", 0) && Shown(ui, "objTutoHand"));
                // Behind the page the board takes no link.
                game.Link(Num(9), Num(10), Num(11));
                Assert.Equal("30", Turns(ui));

                game.Execute("click GameMaster.OnClickedTutoFrameButton");
                GameLaunch.RunUntil(() => Board.IsPlayable(master));
                Assert.Equal("Try to match 3 or more Fruits of the same color.", GameLaunch.Field<Text>(ui, "textTutorialDesc").text);
                // After the page, only the balls of the step's chain glow; ball 2 lies outside it.
                Assert.True(Board.Glows(Num(9)) && Board.Glows(Num(11)) && !Board.Glows(Num(2)));
                // Only the lit balls take a link.
                game.Link(Num(2), Num(3), Num(4));
                game.Link(Num(9), Num(10), Num(11));
                GameLaunch.RunUntil(() => Board.IsPlayable(master) && Board.Glows(Num(2)));
                Assert.Equal("29", Turns(ui));
                // Then the bottom row, whose seven make a bomb; its tutorial waits, from half a
                // second after the hand shows, for a touch on the bomb.
                game.Link(Enumerable.Range(2, 7).Select(Num).ToArray());
                GameLaunch.RunUntil(() => Shown(ui, "objTutoFocusHandFrame"));
                game.Run(0.5);
                Text starsLeft = GameLaunch.Field<Text>(ui, "textAllStarCount");
                // The star count is read before the bomb goes off so its effect on the goal can be
                // compared.
                int starsBefore = int.Parse(starsLeft.text);
                game.Link(Board.Balls().Single(b => b.BallType == BallType.Bomb));
                // Touching the bomb costs one turn, 29 to 28, ends the tutorial mission and
                // records TutoBombS so that the bomb tutorial is not shown again.
                GameLaunch.RunUntil(() => Board.IsPlayable(master) && !master.IsTutorialMission);
                Assert.Equal("28", Turns(ui));
                Assert.Equal(1, PlayerPrefs.GetInt("TutoBombS", 0));
                // The link hint comes back, without the bomb's hand.
                game.Run(1.5);
                Assert.True(Shown(ui, "objTutoSmallObjects", 0) && !Shown(ui, "objTutoHand"));
                // The bomb takes the balls around it off the goal.
                Assert.True(int.Parse(starsLeft.text) < starsBefore, starsBefore + " -> " + starsLeft.text);

                // Free play, up to the clear of the stage's one mission.
                game.Link(Board.FindChain(3));
                game.Run(1);
                Assert.Equal("27", Turns(ui));
                // Settle lets the board come to rest after the free link before PlayToClear reads
                // it.
                Board.Settle();
                game.PlayToClear(master);
                // The clear can take longer to show, so the wait is given the larger bound of 20.
                GameLaunch.RunUntil(() => ui.IsActivedClearPopup(), 20);
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void TheMissionTutorialPointsAtTheStepCounterUntilItsButtonIsTapped()
        {
            using (GameLaunch game = new GameLaunch())
            {
                GameMaster master = Open(game, 15);
                UIManager ui = game.Find<UIManager>();
                GameLaunch.RunUntil(() => GameLaunch.Field<GameObject>(master, "objTutoFrameButton").activeInHierarchy);
                Assert.True(Shown(ui, "objTutoMissionInfoHand") && Shown(ui, "objMissionStepUI"));
                // The step counter reads 1/2 because this stage has a second mission after the
                // first.
                Assert.Equal("1/2", GameLaunch.Field<Text>(ui, "textMissionInfoStep").text);
                Assert.Equal("There will be another mission after the first one", GameLaunch.Field<Text>(ui, "textMissionInfoDesc").text);
                // The board stays closed to play until the tutorial's button is tapped.
                Assert.False(Board.IsPlayable(master));

                game.Execute("click GameMaster.OnClickedTutoFrameButton");
                game.RunUntilPlayable();
                Assert.False(Shown(ui, "objMissionInfoPopup") || Shown(ui, "objTutoMissionInfoHand"));
                game.Link(Board.FindChain(3));
                game.Run(1);
                // The stage starts with 22 turns, and one link leaves 21.
                Assert.Equal("21", Turns(ui));
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void TheUFOTutorialBuildsItsOwnBoardsAndEndsInTheClear()
        {
            using (GameLaunch game = new GameLaunch())
            {
                GameMaster master = Open(game, 8);
                UIManager ui = game.Find<UIManager>();
                GameLaunch.RunUntil(() => Shown(ui, "objTutoObjects", 15));
                Assert.Equal(3, Board.Count(BallType.Yellow));
                Ball ufo = Board.Balls().Single(b => b.BallType == BallType.UFO);
                Assert.Equal(3, ufo.Hp);
                // Sorting by x position gives the yellows in row order for a continuous link.
                Ball[] yellows = Board.Balls().Where(b => b.BallType == BallType.Yellow).OrderBy(b => b.transform.position.x).ToArray();
                // A link that leaves the UFO out is refused.
                game.Link(yellows);
                game.Run(0.5);
                Assert.All(yellows, b => Assert.False(b.IsDead));
                // The accepted link starts at the UFO and runs through the yellows in reverse row
                // order.
                game.Link(yellows.Reverse().Prepend(ufo).ToArray());

                GameLaunch.RunUntil(() => Shown(ui, "objTutoObjects", 16));
                // The tutorial builds a new board for each page, so the UFO is looked up again;
                // this one has 4 HP.
                ufo = Board.Balls().Single(b => b.BallType == BallType.UFO);
                Assert.Equal(4, ufo.Hp);
                game.Link(Board.Balls().Where(b => b.BallType == BallType.Yellow || b == ufo).OrderBy(b => b.transform.position.x).ToArray());

                GameLaunch.RunUntil(() => Shown(ui, "objTutoObjects", 17));
                Assert.Equal(9, Board.Balls().Single(b => b.BallType == BallType.UFO).Hp);
                Assert.Equal(3, Board.Count(BallType.Bomb));
                // The last page leaves three bombs, which are touched one by one until the
                // tutorial step reaches 46.
                TouchBombsUntil(game, master, 46);
                GameLaunch.RunUntil(() => ui.IsActivedClearPopup(), 15);
                Assert.True(game.Find<PlayerInfoManager>().Score >= 3000);
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void TheBossTutorialBuildsItsOwnBoardAndBeatsTheBossWithItsBombs()
        {
            using (GameLaunch game = new GameLaunch())
            {
                GameMaster master = Open(game, 12);
                UIManager ui = game.Find<UIManager>();
                GameLaunch.RunUntil(() => Shown(ui, "objTutoObjects", 8));
                Assert.Equal(7, Board.Count(BallType.Yellow));
                // bossHp is read from GameMaster's private field because the boss ball itself does
                // not show it here.
                Assert.Equal(30, GameLaunch.Field<int>(master, "bossHp"));
                // Without a physics solver the boss and the row's middle ball stand on one spot;
                // the bodies' push would lift the boss off the row.
                Board.Balls().Single(b => b.BallType == BallType.Boss).transform.localPosition = new Vector3(0f, 5f, 0f);
                game.Link(Board.Balls().Where(b => b.BallType == BallType.Yellow).OrderBy(b => b.transform.position.x).ToArray());

                GameLaunch.RunUntil(() => Shown(ui, "objTutoObjects", 9));
                Assert.Equal(3, Board.Count(BallType.Bomb));
                // The bombs are touched one by one until the tutorial step reaches 58, at which
                // point the boss is beaten and the stage clears.
                TouchBombsUntil(game, master, 58);
                GameLaunch.RunUntil(() => ui.IsActivedClearPopup(), 15);
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void ASmallTutorialHintsWithoutHoldingPlayAndComesBackOnRetry()
        {
            using (GameLaunch game = new GameLaunch())
            {
                GameMaster master = game.StartStage(4);
                UIManager ui = game.Find<UIManager>();
                // The small hint is not shown at the start; it appears only after five seconds of
                // play.
                Assert.False(Shown(ui, "objTutoSmallObjects", 8));
                game.Run(5);
                Assert.True(Shown(ui, "objTutoSmallObjects", 8));
                game.Link(Board.FindChain(3));
                game.Run(1);
                // A link goes through while the hint shows, so the small tutorial does not block
                // the board; 20 turns become 19.
                Assert.Equal("19", Turns(ui));

                game.SpendTurns(master);
                game.Execute("click GameMaster.OnClickedGiveUpButton");
                GameLaunch.RunUntil(() => ui.IsActivedGameOverPopup());
                game.Execute("click GameMaster.OnClickedRetryButton");
                game.RunUntilPlayable();
                // After a retry the hint is hidden again and comes back after the same five-second
                // delay, so it is shown again on each attempt.
                Assert.False(Shown(ui, "objTutoSmallObjects", 8));
                game.Run(5);
                Assert.True(Shown(ui, "objTutoSmallObjects", 8));
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void ABombTutorialShowsOnceOnADevice()
        {
            using (GameLaunch game = new GameLaunch())
            {
                GameMaster master = game.StartStage(13);
                UIManager ui = game.Find<UIManager>();
                // A chain of six makes a bomb, and on a device without TutoBombS its tutorial
                // takes over the board at once.
                game.Link(Board.FindChain(6));
                GameLaunch.RunUntil(() => Shown(ui, "objTutoFocusHandFrame"));
                Assert.False(Board.IsPlayable(master));
                Assert.Equal(1, PlayerPrefs.GetInt("TutoBombS", 0));
                // Half a second after the hand shows, the step waits for a touch on its bomb.
                game.Run(0.5);
                // While the step waits for its bomb, any other link is refused and the board stays
                // closed.
                game.Link(Board.FindChain(3));
                Assert.False(Board.IsPlayable(master));
                game.Link(Board.Balls().Single(b => b.BallType == BallType.Bomb));
                game.RunUntilPlayable();

                // Relaunch keeps the TutoBombS flag, so in the new session the same chain of six
                // leaves the bomb on a board that stays open, with no hand shown.
                game.Relaunch();
                master = game.StartStage(13);
                game.Link(Board.FindChain(6));
                game.Run(1);
                Assert.Equal(1, Board.Count(BallType.Bomb));
                Assert.True(Board.IsPlayable(master));
                Assert.False(Shown(game.Find<UIManager>(), "objTutoFocusHandFrame"));
                game.AssertNoErrors();
            }
        }

        // Opens a stage from the map as a player does; tutorials may hold the board, so this does
        // not wait for it.
        private static GameMaster Open(GameLaunch game, int stage)
        {
            game.EnterMap();
            game.Execute("click MenuManager.OnClickedPopupItemButton " + stage);
            game.Execute("click PlayerInfoManager.OnClickedStageStartButton");
            // RunUntil waits for the GameMaster object to exist, not for a playable board, because
            // a first tutorial page can keep the board closed.
            GameLaunch.RunUntil(() => Engine.Find<GameMaster>());
            return Engine.Find<GameMaster>();
        }

        // Touches, one after another, the bomb the hand points at, until the step is reached.
        private static void TouchBombsUntil(GameLaunch game, GameMaster master, int step)
        {
            // At most six touches, each followed by 2.5 seconds for the blast and the next page;
            // the assert after the loop fails if the step has not been reached by then.
            for (int i = 0; i < 6 && GameLaunch.Field<int>(master, "tutorialStep") < step; i++)
            {
                game.Link(Board.Balls().First(b => b.BallType == BallType.Bomb));
                game.Run(2.5);
            }
            Assert.Equal(step, GameLaunch.Field<int>(master, "tutorialStep"));
        }

        private static Ball Num(int number)
        {
            // Returns the first ball on the board with that number; if the number appears more
            // than once, the order of Board.Balls decides which ball is picked.
            return Board.Balls().First(b => b.BallNum == number && (int)b.BallType < 5);
        }

        private static bool Shown(UIManager ui, string field, int index = -1)
        {
            // An index below zero reads a single GameObject field; any other index reads that
            // element of a GameObject array field. In both cases the check is activeInHierarchy,
            // so a parent that is off also counts as hidden.
            return (index < 0 ? GameLaunch.Field<GameObject>(ui, field) : GameLaunch.Field<GameObject[]>(ui, field)[index]).activeInHierarchy;
        }

        private static string Turns(UIManager ui)
        {
            // Returns the label text, so turn counts are compared as strings such as "29".
            return GameLaunch.Field<Text>(ui, "textLeftTurn").text;
        }
    }
}
