// Stage goals: all-star (clear-star), frog, ice and snow, web, jail, reaper and time bomb
// goals, each on a stage of the table played from the start.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using BallType = DataMaster.BallType;
using GoalType = DataMaster.GoalType;

namespace Game.Tests
{
    public class SpreadingGoalTests
    {
        // A device that had its daily bonus today, outside the hot-time hours.
        private static GameLaunch Launch(int pallettes = 1)
        {
            return new GameLaunch(localHour: 10, storedBefore: () =>
            {
                PlayerPrefs.SetInt("DailyRewardTime", GameLaunch.Today);
                PlayerPrefs.SetInt("Item3", pallettes);
            });
        }

        // The count the goal panel shows for a goal.
        private static int Goal(GoalType type)
        {
            return int.Parse(GameLaunch.Field<Text[]>(Engine.Find<UIManager>(), "textGoalCounts")[(int)type].text);
        }

        // The number of the dealt ball a piece took the place of (2 is the bottom left; the
        // lattice of GameMaster.SetBallCreatePos), read before the board is settled.
        private static int Slot(Ball piece)
        {
            return (int)Math.Round((piece.transform.localPosition.y - 4f) / 0.08375f) + 2;
        }

        // What a ball links as: its colour, or the colour of a jail or time bomb; -1 for none.
        private static int Colour(Ball ball)
        {
            return (int)ball.BallType < 5 ? (int)ball.BallType : ball.BallType == BallType.UFO ? (int)ball.UFOType : -1;
        }

        // The pairing of GameMaster.CheckTouchInput for a chain begun with a ball of `colour`.
        private static bool Joins(Ball last, Ball next, int colour)
        {
            if (!Board.Near(last, next))
                return false;
            if (next.isReaperBall)
                return (int)last.BallType < 5 && !next.isJailComp[colour];
            return last.isReaperBall ? (int)next.BallType == colour : Colour(next) == colour;
        }

        // The rocks and ice next to the chain, which its link hits (GameMaster.CheckAttackRock).
        private static IEnumerable<Ball> Hit(Ball[] chain)
        {
            return chain.SelectMany(b => Physics2D.OverlapCircleAll(b.transform.position, 0.875f, 256))
                .Select(c => c.GetComponent<Ball>()).Where(r => r && !r.IsDead && r.BallType == BallType.Rock).Distinct();
        }

        // What a link does for these goals: each cover it takes off, jail, time bomb or reaper it
        // frees and ice it hits.
        private static int Value(Ball[] chain)
        {
            int plain = chain.Count(Board.IsPlain);
            int freed = chain.Count(b => (int)b.BallType < 5 && b.Hp > 0 || b.BallType == BallType.UFO && plain >= b.lockCount || b.isReaperBall && plain >= b.reaperLockCount);
            return chain.Length + 10 * freed + Hit(chain).Where(r => r.isIceBall).Sum(r => r.Hp == 0 ? 10 : 5);
        }

        // The chain of up to five balls (so no bomb is made) that `value` rates highest above 0;
        // only chains of three or more balls that count break (GameMaster.MatchCheck).
        private static Ball[] Best(Func<Ball[], int> value = null)
        {
            value = value ?? Value;
            List<Ball> balls = Board.Balls().Where(b => Colour(b) >= 0 || b.isReaperBall).ToList();
            Ball[] best = null;
            int bestValue = 0;
            Action<List<Ball>, int> grow = null;
            grow = (chain, colour) =>
            {
                Ball[] c = chain.ToArray();
                int v = c.Count(b => b.BallType != BallType.UFO && !b.isReaperBall) >= 3 ? value(c) : 0;
                if (v > bestValue)
                {
                    best = c;
                    bestValue = v;
                }
                foreach (Ball next in balls.Where(b => chain.Count < 5 && !chain.Contains(b) && Joins(chain[chain.Count - 1], b, colour)).ToList())
                {
                    chain.Add(next);
                    grow(chain, colour);
                    chain.RemoveAt(chain.Count - 1);
                }
            };
            foreach (Ball first in balls.Where(b => (int)b.BallType < 5))
                grow(new List<Ball> { first }, (int)first.BallType);
            return best;
        }

        private static void Link(GameLaunch game, GameMaster master, Ball[] chain)
        {
            Assert.NotNull(chain);
            game.Link(chain);
            // Long enough for a freed reaper to go and for snow to turn stars to ice.
            game.Run(1.5);
            if (!Board.IsCleared(master))
                game.RunUntilPlayable();
        }

        // The chain `value` rates highest, linking the best others first (the balls fall anew
        // each time) until there is one.
        private static Ball[] ChainFor(GameLaunch game, GameMaster master, Func<Ball[], int> value)
        {
            for (int move = 0; move < 6; move++)
            {
                Board.Settle();
                Ball[] chain = Best(value);
                if (chain != null)
                    return chain;
                Link(game, master, Best());
            }
            throw new Xunit.Sdk.XunitException("no such chain came");
        }

        private static void PlayToClear(GameLaunch game, GameMaster master, int moves = 25)
        {
            for (int move = 0; move < moves && !Board.IsCleared(master); move++)
            {
                Board.Settle();
                Link(game, master, Best());
            }
            Assert.True(Board.IsCleared(master));
        }

        [Fact]
        public void AnAllStarStageDealsNoNewBallsAndClearsWhenNoBallOfItsColoursIsLeft()
        {
            using (GameLaunch game = Launch(pallettes: 2))
            {
                GameMaster master = game.StartStage(45);
                UIManager ui = game.Find<UIManager>();
                // Stage 45 asks for every Blue and White ball: their slots show the clear-all
                // icon and no count.
                bool[] asked = { false, false, true, false, true };
                Assert.Equal(asked, GameLaunch.Field<GameObject[]>(ui, "objStarSlots").Select(s => s.activeSelf));
                Assert.Equal(asked, GameLaunch.Field<GameObject[]>(ui, "objStarAllClearIcons").Select(s => s.activeSelf));
                Assert.All(GameLaunch.Field<Text[]>(ui, "textStarCounts"), t => Assert.False(t.gameObject.activeSelf));
                Assert.True(GameLaunch.Field<GameObject>(master, "objAllClearBlock").activeSelf);

                int balls = Board.Balls().Count;
                Link(game, master, Board.FindChain(3));
                Assert.Equal(balls - 3, Board.Balls().Count);

                // The colour light breaks every Blue ball: Blue is done, White is not.
                GameObject[] marks = GameLaunch.Field<GameObject[]>(ui, "objStarClearMarks");
                foreach (BallType colour in new[] { BallType.Blue, BallType.White })
                {
                    Assert.False(Board.IsCleared(master));
                    game.Execute("click GameMaster.OnClickedUseItemButton 2");
                    game.Execute("touch " + Board.At(Board.Balls().First(b => b.BallType == colour)));
                    game.Execute("release");
                    game.Run(1);
                    Assert.Equal(0, Board.Count(colour));
                    Assert.True(marks[(int)colour].activeSelf);
                    Assert.Equal(colour == BallType.White, marks[(int)BallType.White].activeSelf);
                }
                Assert.True(Board.IsCleared(master));
                game.Run(8);
                // An all-star clear is worth three stars.
                Assert.True(ui.IsActivedClearPopup());
                Assert.Equal(3, PlayerPrefs.GetInt("Stage_45_Star", 0));
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void FrogsSpreadEverySecondAndThirdLinkAndComeOffTheBallsLinked()
        {
            using (GameLaunch game = Launch())
            {
                // Each start deals another board: the stage is started anew until a link can take one frog.
                Func<Ball[], int> oneFrog = c => c.Count(b => b.isCoverFrog) == 1 ? Value(c) : 0;
                GameMaster master = game.StartStage(44);
                Ball[] chain = Best(oneFrog);
                for (int i = 0; chain == null && i < 10; i++)
                {
                    game.Relaunch();
                    master = game.StartStage(44);
                    chain = Best(oneFrog);
                }
                // Three frogs of type 1 in the bottom band (balls 2 to 22), three of type 2 in
                // the middle band (16 to 36).
                Ball[] frogs = Board.Balls().Where(b => b.isCoverFrog).ToArray();
                Assert.Equal(3, frogs.Count(b => b.frogType == 1 && b.BallNum >= 2 && b.BallNum <= 22));
                Assert.Equal(3, frogs.Count(b => b.frogType == 2 && b.BallNum >= 16 && b.BallNum <= 36));
                Assert.Equal(6, Goal(GoalType.Frog));

                // A frog links with its colour; it comes off and the ball stays.
                Ball frog = chain.Single(b => b.isCoverFrog);
                Link(game, master, chain);
                Assert.False(frog.isCoverFrog || frog.IsDead);
                Assert.Equal(5, Goal(GoalType.Frog));

                // Type 2 frogs spread on every second link, type 1 on every third, onto a
                // neighbour: links that take no frog leave 6 frogs, then 7.
                foreach (int expected in new[] { 6, 7 })
                {
                    Link(game, master, Board.FindChain(3));
                    Assert.Equal(expected, Goal(GoalType.Frog));
                    Assert.Equal(expected, Board.Balls().Count(b => b.isCoverFrog));
                }

                PlayToClear(game, master);
                Assert.Equal(0, Goal(GoalType.Frog));
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void EachKindOfFrogSpreadsOnItsLinksWhereverItsFrogsLieOnTheBoard()
        {
            using (GameLaunch game = Launch())
            {
                // Stage 335 deals frogs of both kinds. The links take off only the type 2 frogs
                // that lie after the first type 1 frog in the board's ball list, so that type 2
                // frogs come to lie only before it.
                GameMaster master = game.StartStage(335);
                List<Ball> balls = GameLaunch.Field<List<Ball>>(master, "ballList");
                for (int move = 1; move <= 12; move++)
                {
                    Board.Settle();
                    int first = balls.FindIndex(b => b.isCoverFrog && !b.IsDead && b.frogType == 1);
                    Ball[] chain = Best(c => c.All(b => !b.isCoverFrog || b.frogType == 2 && balls.IndexOf(b) > first) ? Value(c) : 0);
                    int left = Board.Balls().Count(b => b.isCoverFrog) - chain.Count(b => b.isCoverFrog);
                    Link(game, master, chain);
                    // Type 2 frogs spread on every second link, type 1 on every third.
                    Assert.Equal(left + (move % 2 == 0 ? 1 : 0) + (move % 3 == 0 ? 1 : 0), Board.Balls().Count(b => b.isCoverFrog));
                }
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void IceBreaksBesideLinksAndSpreadsAndABrokenSnowballTurnsStarsToIce()
        {
            using (GameLaunch game = Launch())
            {
                GameMaster master = game.StartStage(46);
                List<Ball> ice = Board.Balls().Where(b => b.isIceBall).ToList();
                Assert.Equal(3, ice.Count(b => b.Hp == 0 && b.BallNum >= 2 && b.BallNum <= 22));
                Assert.Equal(3, ice.Count(b => b.Hp == 1 && b.BallNum >= 16 && b.BallNum <= 36));
                Ball snow = Board.Balls().Single(b => b.isSnowBall);
                Assert.Contains(Slot(snow), new[] { 4, 5, 6, 11, 12, 13, 18, 19, 20 });
                Assert.Equal(6, Goal(GoalType.Ice));

                // A link hits the ice beside it: a weak one breaks back to its colour, a strong
                // one weakens; then the ice spreads onto one neighbour.
                Ball[] chain = ChainFor(game, master, c => Hit(c).Any(r => r.isIceBall && r.Hp == 0) && !Hit(c).Contains(snow) ? Value(c) : 0);
                Ball[] weak = Hit(chain).Where(r => r.isIceBall && r.Hp == 0).ToArray();
                Ball[] strong = Hit(chain).Where(r => r.isIceBall && r.Hp == 1).ToArray();
                int left = Goal(GoalType.Ice);
                Link(game, master, chain);
                Assert.All(strong, r => Assert.True(r.isIceBall && r.Hp == 0));
                Assert.Equal(left - weak.Length + 1, Goal(GoalType.Ice));
                Assert.Equal(Board.Balls().Count(b => b.isIceBall), Goal(GoalType.Ice));

                // Three hits break the snowball, which turns three stars to ice: with the weak ice
                // the last link broke and the one the ice spread to, the count moves by 4 - weak.
                int expected = 0;
                for (int move = 0; move < 8 && snow.isSnowBall && !snow.IsDead; move++)
                {
                    // Beside the snowball and as little ice as may be (so the stage goes on), or
                    // away from it.
                    Board.Settle();
                    chain = Best(c => Hit(c).Contains(snow) ? 100 - 10 * Hit(c).Count() : 0) ?? Best(c => Hit(c).Contains(snow) ? 0 : Value(c));
                    expected = Goal(GoalType.Ice) - Hit(chain).Count(r => r.isIceBall && r.Hp == 0) + 1 + 3;
                    Link(game, master, chain);
                }
                Assert.False(snow.isSnowBall && !snow.IsDead);
                Assert.Equal(expected, Goal(GoalType.Ice));
                Assert.Equal(Board.Balls().Count(b => b.isIceBall), Goal(GoalType.Ice));

                PlayToClear(game, master);
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void WebsDoNotSpreadAndComeOffTheBallsLinked()
        {
            using (GameLaunch game = Launch())
            {
                GameMaster master = game.StartStage(120);
                Ball[] webs = Board.Balls().Where(b => b.isCoverWeb).ToArray();
                Assert.Equal(6, webs.Length);
                Assert.All(webs, b => Assert.InRange(b.BallNum, 30, 50));
                Assert.Equal(6, Goal(GoalType.SpiderWeb));

                // Webs do not spread.
                Link(game, master, Board.FindChain(3));
                Assert.Equal(6, Goal(GoalType.SpiderWeb));

                // A webbed ball links with its colour; the web comes off and the ball stays.
                Ball[] chain = ChainFor(game, master, c => c.Any(b => b.isCoverWeb) ? Value(c) : 0);
                Ball[] webbed = chain.Where(b => b.isCoverWeb).ToArray();
                int left = Goal(GoalType.SpiderWeb);
                Link(game, master, chain);
                Assert.All(webbed, b => Assert.False(b.isCoverWeb || b.IsDead));
                Assert.Equal(left - webbed.Length, Goal(GoalType.SpiderWeb));

                // The stage asks for its ice as well.
                PlayToClear(game, master);
                Assert.Equal(0, Goal(GoalType.SpiderWeb));
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void AJailOpensIntoABallOfItsColourWhenLinkedWithThreeOfThem()
        {
            using (GameLaunch game = Launch())
            {
                GameMaster master = game.StartStage(248);
                // One jail of each of four colours in the bottom band, each with three locks.
                Ball[] jails = Board.Balls().Where(b => b.BallType == BallType.UFO).ToArray();
                Assert.Equal(new[] { BallType.Yellow, BallType.Green, BallType.Blue, BallType.Puple }, jails.Select(b => b.UFOType).OrderBy(t => t));
                Assert.All(jails, b => Assert.Equal(3, b.lockCount));
                Assert.All(jails, b => Assert.InRange(Slot(b), 2, 22));
                Assert.Equal(4, Goal(GoalType.Jail));

                Ball[] chain = ChainFor(game, master, c => c.Any(b => b.BallType == BallType.UFO) && c.Count(Board.IsPlain) >= 3 ? Value(c) : 0);
                Ball jail = chain.First(b => b.BallType == BallType.UFO);
                BallType colour = jail.UFOType;
                Vector3 at = jail.transform.position;
                Link(game, master, chain);
                Assert.Equal(3, Board.Count(BallType.UFO));
                Assert.Contains(Board.Balls(), b => b.BallType == colour && Vector3.Distance(b.transform.position, at) < 0.01f);
                Assert.Equal(3, Goal(GoalType.Jail));

                // The stage asks for its webs as well.
                PlayToClear(game, master);
                Assert.Equal(0, Goal(GoalType.Jail));
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void AReaperGoesOnceEachColourMarkedOnItIsLinkedThroughIt()
        {
            using (GameLaunch game = Launch())
            {
                GameMaster master = game.StartStage(43);
                Ball reaper = Board.Balls().Single(b => b.isReaperBall);
                Assert.InRange(Slot(reaper), 16, 36);
                Assert.Equal(1, Goal(GoalType.Reaper));
                // A mark for each colour on the board; stage 43 deals no White.
                Func<bool[]> marks = () => "ABCDE".Select(x => GameLaunch.Field<SpriteRenderer[]>(master, "spriteJailBall" + x)[reaper.jailIndex].gameObject.activeSelf).ToArray();
                Assert.Equal(new[] { true, true, true, true, false }, marks());

                Ball[] chain = ChainFor(game, master, c => c.Contains(reaper) ? Value(c) : 0);
                bool[] left = marks();
                left[(int)chain[0].BallType] = false;
                Link(game, master, chain);
                Assert.Equal(left, marks());
                Assert.Equal(1, Goal(GoalType.Reaper));

                PlayToClear(game, master);
                Assert.Equal(0, Goal(GoalType.Reaper));
                Assert.DoesNotContain(Board.Balls(), b => b.isReaperBall);
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void TimeBombsCountDownBreakWhenLinkedAndEndTheStageWhenOneRunsOut()
        {
            using (GameLaunch game = Launch())
            {
                // Each start deals another board: the stage is started anew until a link can take the bomb.
                Func<Ball[], int> withBomb = c => c.Any(b => b.timeCount > 0) ? Value(c) : 0;
                GameMaster master = game.StartStage(35);
                Ball[] chain = Best(withBomb);
                for (int i = 0; chain == null && i < 10; i++)
                {
                    game.Relaunch();
                    master = game.StartStage(35);
                    chain = Best(withBomb);
                }
                // One of the three at a time, counting 15 turns.
                Assert.Equal(15, Board.Balls().Single(b => b.timeCount > 0).timeCount);
                Assert.Equal(3, Goal(GoalType.TimeBomb));

                // Linked with its colour it breaks, and the next comes with a full count, which
                // each turn counts down.
                Link(game, master, chain);
                Assert.Equal(2, Goal(GoalType.TimeBomb));
                Ball bomb = Board.Balls().Single(b => b.timeCount > 0);
                Assert.Equal(15, bomb.timeCount);
                Link(game, master, Board.FindChain(3));
                Assert.Equal(14, bomb.timeCount);
                PlayToClear(game, master);

                // Left to run out (the board-shake button spends a turn), it ends the stage at
                // once, with no continue offered.
                game.Relaunch();
                master = game.StartStage(35);
                bomb = Board.Balls().Single(b => b.timeCount > 0);
                for (int i = 0; i < 20 && bomb.timeCount > 0; i++)
                {
                    game.Execute("click GameMaster.OnClickedAddForceButton");
                    game.Run(0.2);
                }
                game.Run(3);
                UIManager ui = game.Find<UIManager>();
                Assert.True(ui.IsActivedGameOverPopup());
                Assert.False(ui.IsActivedContinuePopup());
                // Seven of the 22 turns were left.
                Assert.Equal(7, GameLaunch.Field<int>(master, "leftTurn"));

                // On a time stage it counts seconds: stage 40's first (of the second band) runs
                // out 30 s in, of 60.
                game.Relaunch();
                master = game.StartStage(40);
                Assert.Equal(30, Board.Balls().Single(b => b.timeCount > 0).timeCount);
                game.Run(38);
                Assert.True(game.Find<UIManager>().IsActivedGameOverPopup());
                Assert.True(GameLaunch.Field<int>(master, "leftTime") > 20);
                game.AssertNoErrors();
            }
        }
    }
}
