// Stage goals: bombs made, bosses, rocks and boxes, jelly, drops, UFOs, over-links and
// combos, each on a stage of the table played from the start.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using BallType = DataMaster.BallType;
using BombType = DataMaster.BombType;
using GoalType = DataMaster.GoalType;

namespace Game.Tests
{
    public class GoalTests
    {
        private static UIManager UI
        {
            get { return Engine.Find<UIManager>(); }
        }

        // A goal slot as the panel shows it: its count, with "!" when its clear mark is on.
        private static string Goal(GoalType goal)
        {
            int i = (int)goal;
            return GameLaunch.Field<Text[]>(UI, "textGoalCounts")[i].text + (GameLaunch.Field<GameObject[]>(UI, "objGoalClearMarks")[i].activeSelf ? "!" : "");
        }

        // Which of the sprites of `bank` the renderer or image shows.
        private static int Shown(string bank, Sprite sprite)
        {
            return Array.IndexOf(GameLaunch.Field<Sprite[]>(Engine.Find<ResourceManager>(), bank), sprite);
        }

        private static Ball Boss()
        {
            return Board.Balls().Single(b => b.BallType == BallType.Boss);
        }

        // The boss slot's icon: 0 plain, 1 water, 2 ice, 3 to 5 the shields of bombs S, M and L.
        private static int BossIcon()
        {
            return Shown("goalInfoBossIconSprites", GameLaunch.Field<Image>(UI, "imageBossIcon").sprite);
        }

        // The hp digits on the boss.
        private static string BossBadge(GameMaster master)
        {
            SpriteRenderer ten = GameLaunch.Field<SpriteRenderer>(master, "spriteBossHPTen");
            return (ten.gameObject.activeSelf ? Shown("countSprites", ten.sprite).ToString() : "") + Shown("countSprites", GameLaunch.Field<SpriteRenderer>(master, "spriteBossHPOne").sprite);
        }

        // The row of the spawn lattice a ball stands in, 0 for the bottom one (ball numbers 2 to 8).
        private static int Row(Ball ball)
        {
            return (int)Math.Round((ball.transform.position.y - 4f) / 0.08375f) / 7;
        }

        // What a ball links by: its colour, or the colour a UFO takes.
        private static BallType Colour(Ball ball)
        {
            return ball.BallType == BallType.UFO ? ball.UFOType : ball.BallType;
        }

        // A link of `length` through `ball` over neighbours of its colour that `accept` takes, or
        // null.
        private static Ball[] Through(Ball ball, int length, Func<Ball, bool> accept)
        {
            List<Ball> balls = Board.Balls().Where(b => b == ball || Colour(b) == Colour(ball) && (int)b.BallType < 5 && accept(b)).ToList();
            return balls.Select(b => Extend(new List<Ball> { b }, balls, length, ball)).FirstOrDefault(c => c != null);
        }

        private static Ball[] Extend(List<Ball> chain, List<Ball> balls, int length, Ball through)
        {
            if (chain.Count == length)
                return chain.Contains(through) ? chain.ToArray() : null;
            foreach (Ball next in balls.Where(b => !chain.Contains(b) && Board.Near(b, chain[chain.Count - 1])).ToList())
            {
                chain.Add(next);
                Ball[] found = Extend(chain, balls, length, through);
                if (found != null)
                    return found;
                chain.RemoveAt(chain.Count - 1);
            }
            return null;
        }

        // A link of `length` plain balls, one of them beside `target`.
        private static Ball[] Beside(Ball target, int length)
        {
            return Board.Balls().Where(b => Board.IsPlain(b) && Board.Near(b, target)).Select(b => Through(b, length, Board.IsPlain)).FirstOrDefault(c => c != null);
        }

        // Runs until the board takes touches again, or the stage is cleared.
        private static void Wait(GameLaunch game, GameMaster master)
        {
            game.Run(1);
            for (int i = 0; i < 600 && !Board.IsPlayable(master) && !Board.IsCleared(master); i++)
                Engine.Step();
        }

        // Links the chain that `pick` finds on the settled board; while it finds none, the link that
        // `shake` finds (any short one if none given) changes the board first. Returns the chain.
        private static Ball[] Play(GameLaunch game, GameMaster master, Func<Ball[]> pick, Func<Ball[]> shake = null)
        {
            Board.Settle();
            Ball[] chain = pick();
            for (int i = 0; chain == null && i < 8; i++)
            {
                game.Link((shake ?? (() => Board.FindChain(3)))());
                Wait(game, master);
                Board.Settle();
                chain = pick();
            }
            Assert.NotNull(chain);
            game.Link(chain);
            Wait(game, master);
            return chain;
        }

        // Picks the item, touches a plain ball (beside `near` if given), fires the bomb it became.
        private static void FireItemBomb(GameLaunch game, GameMaster master, int item, Ball near = null)
        {
            Ball ball = Board.Balls().First(b => Board.IsPlain(b) && (near == null || Board.Near(b, near)));
            game.Execute("click GameMaster.OnClickedUseItemButton " + item);
            game.Link(ball);
            Assert.Equal(BallType.Bomb, ball.BallType);
            game.Link(ball);
            Wait(game, master);
        }

        [Fact]
        public void BombsOfTheAskedSizeCountDownTheSpecialGoalAndTheLastClearsTheStage()
        {
            using (GameLaunch game = Board.Launch())
            {
                // Stage 53 plays stage 3's rows without its tutorial: two small bombs.
                GameMaster master = game.StartStage(53);
                Text count = GameLaunch.Field<Text[]>(UI, "textSpecialCounts")[(int)BombType.BombS];
                Assert.Equal("2", count.text);

                // A link of eight makes a medium bomb, which the goal does not ask for.
                Play(game, master, () => Board.FindChain(8));
                Assert.Equal(BombType.BombM, Board.Balls().Single(b => b.BallType == BallType.Bomb).BombType);
                Assert.Equal("2", count.text);
                Play(game, master, () => Board.FindChain(6));
                Assert.Equal("1", count.text);
                Assert.False(Board.IsCleared(master));
                Play(game, master, () => Board.FindChain(7));
                Assert.Equal("0", count.text);
                Assert.True(GameLaunch.Field<GameObject[]>(UI, "objSpecialClearMarks")[(int)BombType.BombS].activeSelf);
                Assert.True(Board.IsCleared(master));
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void AShieldedBossTakesOnlyItsBombThenLosesHpToLinksBesideItAndItsFallClearsTheStage()
        {
            using (GameLaunch game = Board.Launch(items: 2))
            {
                game.EnterMap();
                game.Execute("click MenuManager.OnClickedPopupItemButton 81");
                game.Execute("click PlayerInfoManager.OnClickedStageStartButton");
                game.Run(7);
                // The stage's tutorial shows the boss; a tap on its frame starts play.
                game.Execute("click GameMaster.OnClickedTutoFrameButton");
                GameMaster master = game.RunUntilPlayable();
                Ball boss = Boss();
                Text hp = GameLaunch.Field<Text>(UI, "textBossHp");
                GameObject badge = GameLaunch.Field<GameObject>(master, "objImageBossHp");
                // Boss A with the shield of a medium bomb: its icon, and no hp badge on it yet.
                Assert.Equal(("1", "20", 4), (Goal(GoalType.Boss), hp.text, BossIcon()));
                Assert.Equal((1, BombType.BombM), (boss.Hp, boss.BombType));
                Assert.False(badge.activeSelf);

                // Neither a link beside it nor the biggest bomb gets through the shield.
                Play(game, master, () => Beside(boss, 3));
                FireItemBomb(game, master, 3);
                Assert.Equal((1, "20"), (boss.Hp, hp.text));
                FireItemBomb(game, master, 4);
                Assert.Equal((0, "20"), (boss.Hp, hp.text));
                Assert.True(badge.activeSelf);
                Assert.Equal("20", BossBadge(master));

                Play(game, master, () => Beside(boss, 3));
                Assert.Equal(("1", "19", "19"), (Goal(GoalType.Boss), hp.text, BossBadge(master)));
                Assert.False(Board.IsCleared(master));
                // The biggest bomb takes 20.
                FireItemBomb(game, master, 3);
                Assert.Equal(("0!", "0"), (Goal(GoalType.Boss), hp.text));
                Assert.Equal(0, Board.Count(BallType.Boss));
                Assert.True(Board.IsCleared(master));
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void WaterAndIceBossesSpreadFrogsAndIceBesideThemAndTheNextBossComesWhenOneFalls()
        {
            using (GameLaunch game = Board.Launch(items: 2))
            {
                // Stage 62 plays stage 12's plain boss A (hp 20): it spreads nothing.
                GameMaster master = game.StartStage(62);
                Ball boss = Boss();
                Assert.Equal((0, "20"), (BossIcon(), BossBadge(master)));
                Play(game, master, () => Beside(boss, 3));
                Play(game, master, () => Beside(boss, 3));
                Assert.Equal("18", BossBadge(master));
                Assert.DoesNotContain(Board.Balls(), b => b.isCoverFrog || b.isIceBall);

                // Two water bosses of 25: every second link a frog covers a ball beside the boss.
                game.Relaunch();
                master = game.StartStage(216);
                boss = Boss();
                Assert.Equal(("2", 1), (Goal(GoalType.Boss), BossIcon()));
                Play(game, master, () => Beside(boss, 3));
                Assert.DoesNotContain(Board.Balls(), b => b.isCoverFrog);
                Play(game, master, () => Beside(boss, 3));
                Ball frog = Board.Balls().Single(b => b.isCoverFrog);
                // The boss reaches 1.3125 to the edge of a ball (radius 0.4).
                Assert.True(Vector2.Distance(frog.transform.position, boss.transform.position) <= 1.3125f + 0.4f);
                Assert.Equal((BallType.Boss, 0), (boss.BallType, boss.Hp));
                Assert.Equal("23", GameLaunch.Field<Text>(UI, "textBossHp").text);

                // Two of the biggest bombs fell it; the second comes whole.
                FireItemBomb(game, master, 3);
                FireItemBomb(game, master, 3);
                Assert.Equal(("1", "25", "25"), (Goal(GoalType.Boss), GameLaunch.Field<Text>(UI, "textBossHp").text, BossBadge(master)));
                Assert.Same(Boss().transform, GameLaunch.Field<GameObject>(master, "objImageBossHp").transform.parent);

                // An ice boss freezes a ball beside it instead.
                game.Relaunch();
                master = game.StartStage(48);
                boss = Boss();
                Assert.Equal(2, BossIcon());
                Play(game, master, () => Beside(boss, 3));
                Play(game, master, () => Beside(boss, 3));
                Ball ice = Board.Balls().Single(b => b.isIceBall);
                Assert.True(Vector2.Distance(ice.transform.position, boss.transform.position) <= 1.3125f + 0.4f);
                Assert.Equal(BallType.Boss, boss.BallType);
                game.AssertNoErrors();
            }
        }

        // Links at the goals' targets as `linkAt` picks, or fires a bomb on the board, until the
        // stage clears; after each move each goal counts the targets left on the board.
        private static void PlayToClear(GameLaunch game, GameMaster master, Func<Ball, Ball[]> linkAt, params (GoalType Goal, Func<Ball, bool> Target)[] goals)
        {
            for (int move = 0; move < 30 && !Board.IsCleared(master); move++)
            {
                Board.Settle();
                Ball bomb = Board.Balls().FirstOrDefault(b => b.BallType == BallType.Bomb);
                if (bomb)
                    game.Link(bomb);
                else
                {
                    // With no link at a target, one beside a target brings it new neighbours.
                    Ball[] targets = Board.Balls().Where(b => goals.Any(g => g.Target(b))).ToArray();
                    game.Link(targets.Select(linkAt).FirstOrDefault(c => c != null) ?? targets.Select(t => Beside(t, 3)).FirstOrDefault(c => c != null) ?? Board.FindChain(3));
                }
                Wait(game, master);
                Assert.All(goals, g => Assert.Equal(Board.Balls().Count(g.Target).ToString(), Goal(g.Goal).TrimEnd('!')));
            }
            Assert.True(Board.IsCleared(master));
            Assert.All(goals, g => Assert.Equal("0!", Goal(g.Goal)));
        }

        [Fact]
        public void RocksAndBoxesBreakOnTheThirdHitFromLinksBesideThemOrBombsAndCountForTheirOwnGoal()
        {
            using (GameLaunch game = Board.Launch(items: 1))
            {
                // Five bat boxes in the bottom three rows, five ghost boxes in the three above
                // them (the masks 000000111 and 000111000), each whole.
                GameMaster master = game.StartStage(36);
                Ball[] bats = Board.Balls().Where(b => b.isBatBox).ToArray();
                Ball[] ghosts = Board.Balls().Where(b => b.isGhostBox).ToArray();
                Assert.Equal(("5", "5", 5, 5), (Goal(GoalType.Bat), Goal(GoalType.Ghost), bats.Length, ghosts.Length));
                Assert.All(bats, b => Assert.InRange(Row(b), 0, 2));
                Assert.All(ghosts, b => Assert.InRange(Row(b), 2, 4));
                Assert.All(bats.Concat(ghosts), b => Assert.Equal((BallType.Rock, 2), (b.BallType, b.Hp)));

                // A link beside a box takes one of its hp; beside one at 0 it breaks the box. Till
                // a box of that hp has a link beside it, links beside other boxes wear them down.
                Func<Ball[]> anyBox = () => Board.Balls().Where(b => b.isBatBox).Select(b => Beside(b, 3)).FirstOrDefault(c => c != null);
                foreach (int hp in new[] { 2, 1, 0 })
                {
                    Ball box = null;
                    Play(game, master, () => (box = Board.Balls().FirstOrDefault(b => b.isBatBox && b.Hp == hp && Beside(b, 3) != null)) ? Beside(box, 3) : null, anyBox);
                    if (hp > 0)
                        Assert.Equal((hp - 1, true), (box.Hp, box.isBatBox));
                    else
                        Assert.DoesNotContain(box, Board.Balls().Where(b => b.isBatBox));
                }
                Assert.Equal(Board.Balls().Count(b => b.isBatBox).ToString(), Goal(GoalType.Bat));
                PlayToClear(game, master, t => Beside(t, 3), (GoalType.Bat, b => b.isBatBox), (GoalType.Ghost, b => b.isGhostBox));

                // Stage 55 plays stage 5's six plain rocks without its tutorial.
                game.Relaunch();
                master = game.StartStage(55);
                Ball[] rocks = Board.Balls().Where(b => b.BallType == BallType.Rock).ToArray();
                Assert.Equal(("6", 6), (Goal(GoalType.Rock), rocks.Length));
                Assert.All(rocks, b => Assert.Equal((true, 2, false), (Row(b) <= 2, b.Hp, b.isBatBox || b.isGhostBox)));
                // The biggest bomb's blast is one hit.
                FireItemBomb(game, master, 3, rocks[0]);
                Assert.Equal(1, rocks[0].Hp);
                PlayToClear(game, master, t => Beside(t, 3), (GoalType.Rock, b => b.BallType == BallType.Rock));
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void JellyComesOffABallLinkedThroughItOrHammeredButNotOffOneBesideALink()
        {
            using (GameLaunch game = Board.Launch(items: 1))
            {
                // Stage 74 plays stage 24's eight jellies, anywhere on the board.
                GameMaster master = game.StartStage(74);
                Func<Ball, bool> covered = b => b.Hp == 1 && (int)b.BallType < 5;
                Ball[] jellies = Board.Balls().Where(covered).ToArray();
                Assert.Equal(("8", 8), (Goal(GoalType.Jelly), jellies.Length));

                Play(game, master, () => Beside(jellies[0], 3));
                Assert.Equal((1, "8"), (jellies[0].Hp, Goal(GoalType.Jelly)));
                // Linked through, the ball keeps its colour and loses the jelly.
                BallType colour = jellies[0].BallType;
                Play(game, master, () => Through(jellies[0], 3, Board.IsPlain), () => Beside(jellies[0], 3));
                Assert.Equal((0, colour, false, "7"), (jellies[0].Hp, jellies[0].BallType, jellies[0].IsDead, Goal(GoalType.Jelly)));
                game.Execute("click GameMaster.OnClickedUseItemButton 0");
                game.Link(jellies[1]);
                Wait(game, master);
                Assert.Equal((0, "6"), (jellies[1].Hp, Goal(GoalType.Jelly)));
                PlayToClear(game, master, t => Through(t, 3, b => true), (GoalType.Jelly, covered));
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void ADropThatReachesTheFloorCountsAndTheNextOneComes()
        {
            using (GameLaunch game = Board.Launch())
            {
                // Stage 71 plays stage 21's three drops, one on the board at a time; by its drop
                // types (010) the second is big.
                GameMaster master = game.StartStage(71);
                PlayerInfoManager player = game.Find<PlayerInfoManager>();
                Assert.Equal("3", Goal(GoalType.Drop));
                for (int left = 2; left >= 0; left--)
                {
                    Ball drop = Board.Balls().Single(b => b.BallType == BallType.Drop);
                    Assert.Equal(left == 1 ? 0.5f : 0.4f, drop.GetComponent<CircleCollider2D>().radius);
                    int score = player.Score;
                    // The test moves it as gravity would: close above the floor (its top is at
                    // y -4), then onto it.
                    float x = drop.transform.position.x;
                    drop.transform.position = new Vector3(x, -3.3f, 0f);
                    game.Run(0.5);
                    Assert.Equal((left + 1).ToString(), Goal(GoalType.Drop));
                    drop.transform.position = new Vector3(x, -3.7f, 0f);
                    game.Run(0.5);
                    Assert.Equal((left == 0 ? "0!" : left.ToString(), score + 200), (Goal(GoalType.Drop), player.Score));
                }
                Assert.True(Board.IsCleared(master));

                // Stage 52 plays stage 2's rows, whose start count of 0 brings both drops at once.
                game.Relaunch();
                game.StartStage(52);
                Assert.Equal(2, Board.Count(BallType.Drop));
                game.AssertNoErrors();
            }
        }

        private static int UfoHp(GameMaster master, Ball ufo)
        {
            return Shown("countSprites", GameLaunch.Field<SpriteRenderer[]>(master, "spriteUFOHPOnes")[ufo.ufoIndex].sprite);
        }

        [Fact]
        public void AUfoTakesTheLengthOfALinkOfItsColourAndTheNextComesUntilAllAreDown()
        {
            using (GameLaunch game = Board.Launch(items: 1))
            {
                // Stage 58 plays stage 8's rows without its tutorial: three yellow UFOs of 3 hp.
                GameMaster master = game.StartStage(58);
                Ball ufo = Board.Balls().Single(b => b.BallType == BallType.UFO);
                Assert.Equal(("3", BallType.Yellow, 3, 3), (Goal(GoalType.UFO), ufo.UFOType, ufo.Hp, UfoHp(master, ufo)));

                // The UFO is no part of the link's length: with two yellows nothing breaks.
                Ball[] chain = Play(game, master, () => Through(ufo, 3, Board.IsPlain), () => Beside(ufo, 3));
                Assert.Equal(3, ufo.Hp);
                Assert.All(chain, b => Assert.False(b.IsDead));
                game.Execute("click GameMaster.OnClickedUseItemButton 0");
                game.Link(ufo);
                Wait(game, master);
                Assert.Equal((2, 2, "3"), (ufo.Hp, UfoHp(master, ufo), Goal(GoalType.UFO)));
                for (int left = 2; left >= 0; left--)
                {
                    Play(game, master, () => Through(ufo, 4, Board.IsPlain), () => Beside(ufo, 3));
                    Assert.Equal(left == 0 ? "0!" : left.ToString(), Goal(GoalType.UFO));
                    Assert.Equal(left > 0 ? 1 : 0, Board.Count(BallType.UFO));
                    ufo = Board.Balls().SingleOrDefault(b => b.BallType == BallType.UFO);
                }
                Assert.True(Board.IsCleared(master));
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void LinksAsLongAsTheLineCountForTheOverGoalAndItsGaugeFollowsTheFinger()
        {
            using (GameLaunch game = Board.Launch())
            {
                // Stage 64 plays stage 14's rows without its tutorial: three links of 6 or more.
                GameMaster master = game.StartStage(64);
                Text gauge = GameLaunch.Field<Text>(UI, "textOverLinkCount");
                Assert.Equal(("3", "6", "0/6"), (Goal(GoalType.Over), GameLaunch.Field<Text>(UI, "textOverLine").text, gauge.text));
                Assert.True(GameLaunch.Field<GameObject>(UI, "objOverLinkGauge").activeSelf);

                Board.Settle();
                Ball[] chain = Board.FindChain(5);
                for (int i = 0; i < chain.Length; i++)
                    game.Execute((i == 0 ? "touch " : "drag ") + Board.At(chain[i]));
                Assert.Equal("5/6", gauge.text);
                game.Execute("release");
                Wait(game, master);
                Assert.Equal(("3", "0/6"), (Goal(GoalType.Over), gauge.text));
                foreach (int length in new[] { 6, 7, 6 })
                    Play(game, master, () => Board.FindChain(length));
                Assert.Equal("0!", Goal(GoalType.Over));
                Assert.True(Board.IsCleared(master));
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void LinksInQuickSuccessionRaiseTheComboToItsGoalAndAPauseStartsItAgain()
        {
            using (GameLaunch game = Board.Launch())
            {
                // Stage 80 plays stage 30's rows: a combo of 8 within 60 seconds.
                GameMaster master = game.StartStage(80);
                Text combo = GameLaunch.Field<Text>(UI, "textComboCount");
                Assert.Equal("8", Goal(GoalType.Combo));
                Play(game, master, () => Board.FindChain(3));
                Play(game, master, () => Board.FindChain(3));
                Assert.Equal("2", combo.text);
                // The combo ends three seconds after the last link.
                game.Run(4);
                Assert.False(GameLaunch.Field<GameObject>(UI, "objComboEffect").activeSelf);
                for (int count = 1; count < 8; count++)
                {
                    Play(game, master, () => Board.FindChain(3));
                    Assert.Equal((count.ToString(), "8"), (combo.text, Goal(GoalType.Combo)));
                }
                Assert.False(Board.IsCleared(master));
                Play(game, master, () => Board.FindChain(3));
                Assert.Equal("8!", Goal(GoalType.Combo));
                Assert.True(Board.IsCleared(master));
                game.AssertNoErrors();
            }
        }
    }
}
