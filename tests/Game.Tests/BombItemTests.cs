// Bombs, items and the force button.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using BallType = DataMaster.BallType;
using BombType = DataMaster.BombType;

namespace Game.Tests
{
    /// <summary>
    /// The tests share the static Engine and run one at a time, because the assembly turns test
    /// parallelization off; each one launches its own device with Board.Launch and disposes it at
    /// the end.
    /// </summary>
    public class BombItemTests
    {
        // Each start deals another board: the stage is started anew until it holds a chain of `length`.
        private static Ball[] Chain(GameLaunch game, ref GameMaster master, int stage, int length)
        {
            // The board dealt on the first start is tried first. Each retry relaunches and starts
            // the stage again, and StartStage seeds the board with stage + 1000 × starts so far:
            // stage 7 gets seed 7, then 1007, then 2007. That gives up to eleven different boards.
            Ball[] chain = Board.FindChain(length);
            for (int i = 0; chain == null && i < 10; i++)
            {
                game.Relaunch();
                // The new start brings up its own GameMaster, so it is passed back through `ref`
                // and callers must use it from then on.
                master = game.StartStage(stage);
                chain = Board.FindChain(length);
            }
            Assert.NotNull(chain);
            return chain;
        }

        // Links the chain and returns the bomb it left where its last ball was, or null.
        private static Ball LinkForBomb(GameLaunch game, Ball[] chain)
        {
            // The position is read before linking because the linked balls break and their objects
            // may be reused. The new bomb is matched to this spot within 0.01.
            Vector3 at = chain[chain.Length - 1].transform.position;
            game.Link(chain);
            // One second of frames lets the chain break and the bomb appear before the board is
            // searched.
            game.Run(1);
            // Returns null when no bomb stands on that spot. The test of a five-ball link relies
            // on this.
            return Board.Balls().FirstOrDefault(b => b.BallType == BallType.Bomb && Vector3.Distance(b.transform.position, at) < 0.01f);
        }

        private static Bomb Area(GameMaster master, string name)
        {
            // `name` is a GameObject field of GameMaster that holds a bomb's area, such as
            // "bombSAreaPrefab".
            return GameLaunch.Field<GameObject>(master, name).GetComponent<Bomb>();
        }

        // A ball that broke is dead, or its pooled object came back as another ball.
        private static bool Broken(Ball ball, int num)
        {
            // Callers must save BallNum before the action, since IsDead alone misses a ball whose
            // pooled object was already reused.
            return ball.IsDead || ball.BallNum != num;
        }

        private static string[] Texts(Component owner, string field)
        {
            // The strings keep the array's order, so index c is the same slot the UI uses, such as
            // a colour goal or an item count.
            return GameLaunch.Field<Text[]>(owner, field).Select(t => t.text).ToArray();
        }

        [Fact]
        public void ALinkOfSixMakesABombWhoseAreaShowsOnTouchAndBreaksOnRelease()
        {
            using (GameLaunch game = Board.Launch())
            {
                GameMaster master = game.StartStage(7);
                // The stage is started once here, and Chain may restart it and replace `master`. A
                // six-ball link must leave a small bomb.
                Ball bomb = LinkForBomb(game, Chain(game, ref master, 7, 6));
                Assert.Equal(BombType.BombS, bomb.BombType);
                UIManager ui = game.Find<UIManager>();
                PlayerInfoManager player = game.Find<PlayerInfoManager>();
                // Turns, goal texts and score are saved before the blast so the changes can be
                // checked afterwards.
                int turns = GameLaunch.Field<int>(master, "leftTurn");
                string[] goals = Texts(ui, "textStarCounts");
                int score = player.Score;

                // Touching the bomb shows its area, and the balls in it glow. The bomb itself is
                // left out of the area list.
                game.Execute("touch " + Board.At(bomb));
                Ball[] area = Area(master, "bombSAreaPrefab").GetBombAreaBalls().Where(b => b != bomb).ToArray();
                // Ball numbers are saved before release, because broken balls' objects can come
                // back as new balls.
                int[] nums = area.Select(b => b.BallNum).ToArray();
                Assert.NotEmpty(area);
                Assert.All(area, b => Assert.True(Board.Glows(b)));
                game.Execute("release");
                game.Run(1);

                Assert.All(area.Select((b, i) => Broken(b, nums[i])), Assert.True);
                Assert.Equal(0, Board.Count(BallType.Bomb));
                // A blast scores 100 plus 10 for each ball in its area. With 8 balls in the area
                // the score rises by 180.
                Assert.Equal(score + 100 + 10 * area.Length, player.Score);
                for (int c = 0; c < 3; c++)
                    Assert.Equal(Math.Max(0, int.Parse(goals[c]) - area.Count(b => (int)b.BallType == c)).ToString(), Texts(ui, "textStarCounts")[c]);
                // Firing a bomb costs no turn.
                Assert.Equal(turns, GameLaunch.Field<int>(master, "leftTurn"));
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void LongerLinksMakeBiggerBombsAndCountTheBombGoals()
        {
            using (GameLaunch game = Board.Launch())
            {
                GameMaster master = game.StartStage(60);
                // Five is one short of a bomb.
                Assert.Null(LinkForBomb(game, Chain(game, ref master, 60, 5)));
                // Each length must give the next bomb size: 8 makes M, 10 makes L and 15 makes XL.
                // Settle runs first so the fallen balls form chains again.
                foreach ((int length, BombType type) in new[] { (8, BombType.BombM), (10, BombType.BombL), (15, BombType.BombXL) })
                {
                    Board.Settle();
                    Ball bomb = LinkForBomb(game, Chain(game, ref master, 60, length));
                    Assert.Equal(type, bomb.BombType);
                    // The special-goal count for M and L must read "0". The XL slot is not
                    // checked.
                    if (type != BombType.BombXL)
                        Assert.Equal("0", Texts(game.Find<UIManager>(), "textSpecialCounts")[(int)type]);
                }
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void ABombHitsTheBossAndTouchingAnotherBallFirstDropsIt()
        {
            using (GameLaunch game = Board.Launch())
            {
                GameMaster master = game.StartStage(48);
                Ball bomb = LinkForBomb(game, Chain(game, ref master, 48, 6));
                Text bossHp = GameLaunch.Field<Text>(game.Find<UIManager>(), "textBossHp");
                int hp = int.Parse(bossHp.text);
                int score = game.Find<PlayerInfoManager>().Score;

                // The other ball lies beyond Reach, so dragging to it and releasing must leave the
                // bomb unfired. It stays a bomb, its area is hidden and the score is unchanged.
                Ball other = Board.Balls().First(b => Board.IsPlain(b) && !Board.Near(b, bomb));
                game.Execute("touch " + Board.At(bomb));
                game.Execute("drag " + Board.At(other));
                game.Execute("release");
                game.Run(1);
                Assert.Equal(BallType.Bomb, bomb.BallType);
                Assert.False(Area(master, "bombSAreaPrefab").gameObject.activeSelf);
                Assert.Equal(score, game.Find<PlayerInfoManager>().Score);

                // The boss is in every bomb's area; a small bomb takes 3 off an unshielded boss.
                game.Execute("touch " + Board.At(bomb));
                game.Execute("release");
                game.Run(1);
                // The boss's hp text must be exactly 3 lower after the small bomb.
                Assert.Equal((hp - 3).ToString(), bossHp.text);
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void BombsLeftAtTheEndOfAStageFireByThemselves()
        {
            using (GameLaunch game = Board.Launch())
            {
                GameMaster master = game.StartStage(7);
                // A bomb is made before play so that one is on the board when the stage clears.
                Assert.NotNull(LinkForBomb(game, Chain(game, ref master, 7, 6)));
                PlayerInfoManager player = game.Find<PlayerInfoManager>();
                UIManager ui = game.Find<UIManager>();
                game.PlayToClear(master);
                // The turns left become more bombs; each blast scores at least 100.
                int bombs = Board.Count(BallType.Bomb);
                int score = player.Score;
                Assert.True(bombs > 1);
                // Waits up to 600 frames for the clear popup, then three seconds for the bombs
                // left on the board to fire.
                for (int i = 0; i < 600 && !GameLaunch.Field<GameObject>(ui, "objClearPopup").activeSelf; i++)
                    Engine.Step();
                game.Run(3);
                Assert.Equal(0, Board.Count(BallType.Bomb));
                // This is only a lower bound, because each blast may also score 10 for each ball
                // in its area.
                Assert.True(player.Score >= score + 100 * bombs);
                Assert.Equal(player.Score.ToString(), GameLaunch.Field<Text>(ui, "textClearScore").text);
                game.AssertNoErrors();
            }
        }

        // Picks the item, checks its info frame, touches the ball and returns the ball's number.
        private static int UseItem(GameLaunch game, int item, Ball target, string name)
        {
            UIManager ui = game.Find<UIManager>();
            // Item buttons count from 0, but the PlayerPrefs keys count from 1, so button 0 is
            // saved as "Item1". The checks below expect the launch to hold two of the item, so one
            // use leaves "1".
            game.Execute("click GameMaster.OnClickedUseItemButton " + item);
            Assert.True(GameLaunch.Field<GameObject>(ui, "objItemInfoFrame").activeSelf);
            Assert.Equal(name, GameLaunch.Field<Text>(ui, "textItemInfoName").text);
            // The ball's number is read before the touch, since the item may break it.
            int num = target.BallNum;
            game.Execute("touch " + Board.At(target));
            game.Execute("release");
            game.Run(1);
            // A used item closes its info frame.
            Assert.False(GameLaunch.Field<GameObject>(ui, "objItemInfoFrame").activeSelf);
            Assert.Equal("1", Texts(ui, "textItemCounts")[item]);
            Assert.Equal(1, PlayerPrefs.GetInt("Item" + (item + 1), -1));
            return num;
        }

        private static Ball Plain(BallType type)
        {
            // First throws when no plain ball of that colour is left, which fails the test.
            return Board.Balls().First(b => Board.IsPlain(b) && b.BallType == type);
        }

        [Fact]
        public void EachItemActsOnTheTouchedBallAndOneIsSpentAndSaved()
        {
            // Every item starts at two, as UseItem's checks require.
            using (GameLaunch game = Board.Launch(items: 2))
            {
                GameMaster master = game.StartStage(7);
                UIManager ui = game.Find<UIManager>();
                Ball ball = Plain(BallType.Yellow);
                // The hammer breaks the yellow ball, and goal slot 0, which counts yellows, goes
                // down by one to "11".
                Assert.True(Broken(ball, UseItem(game, 0, ball, "Hammer")));
                Assert.Equal("11", Texts(ui, "textStarCounts")[0]);

                // The first rainbow ever shows its guide; its button then picks the item.
                game.Execute("click GameMaster.OnClickedUseItemButton 1");
                Assert.True(GameLaunch.Field<GameObject>(ui, "objTutorialFrame").activeSelf);
                game.Execute("click GameMaster.OnClickedTutoFrameButton");
                Assert.True(GameLaunch.Field<GameObject>(ui, "objItemInfoFrame").activeSelf);
                // A second press on the picked item puts it back.
                game.Execute("click GameMaster.OnClickedUseItemButton 1");
                Assert.False(GameLaunch.Field<GameObject>(ui, "objItemInfoFrame").activeSelf);
                ball = Plain(BallType.Blue);
                UseItem(game, 1, ball, "Rainbow");
                // The rainbow does not break the ball; it turns it into a Link ball.
                Assert.Equal(BallType.Link, ball.BallType);
                Assert.Equal(1, PlayerPrefs.GetInt("TutoRainbowCount", 0));

                // Colour Lightning breaks every green, so all greens and their numbers are saved
                // before it is used. Goal slot 1 then reads 12 minus the greens broken, never
                // below 0.
                Ball[] greens = Board.Balls().Where(b => b.BallType == BallType.Green).ToArray();
                int[] nums = greens.Select(b => b.BallNum).ToArray();
                UseItem(game, 2, greens[0], "Color Lightning");
                Assert.All(greens.Select((b, i) => Broken(b, nums[i])), Assert.True);
                Assert.Equal(Math.Max(0, 12 - greens.Length).ToString(), Texts(ui, "textStarCounts")[1]);

                ball = Plain(BallType.Puple);
                UseItem(game, 3, ball, "Bomb");
                // The Bomb item turns the touched ball into an XL bomb.
                Assert.Equal((BallType.Bomb, BombType.BombXL), (ball.BallType, ball.BombType));
                // The hammer refuses a bomb: the item is put back unspent.
                game.Execute("click GameMaster.OnClickedUseItemButton 0");
                // Link with one ball is a touch and a release on the bomb. The hammer refuses it,
                // so "Item1" still holds the 1 left from the first use.
                game.Link(ball);
                Assert.False(GameLaunch.Field<GameObject>(ui, "objItemInfoFrame").activeSelf);
                Assert.Equal(BallType.Bomb, ball.BallType);
                Assert.Equal(1, PlayerPrefs.GetInt("Item1", -1));
                ball = Plain(BallType.Puple);
                // The Cross Bomb item makes a medium bomb.
                UseItem(game, 4, ball, "Cross Bomb");
                Assert.Equal((BallType.Bomb, BombType.BombM), (ball.BallType, ball.BombType));
                // One shake takes stage 7 to 21 turns, as the force-button test shows. Reading 22
                // here means none of the five items cost a turn.
                Assert.Equal(22, GameLaunch.Field<int>(master, "leftTurn"));
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void AnItemWithNoneLeftIsBoughtWithGoldOrTheShopOpens()
        {
            using (GameLaunch game = Board.Launch(gold: 1500))
            {
                GameMaster master = game.StartStage(7);
                PlayerInfoManager player = game.Find<PlayerInfoManager>();
                GameObject popup = GameLaunch.Field<GameObject>(player, "objItemAddPopup");
                // With no hammers left, the button opens the buy popup at a price of 1000 gold and
                // stops play.
                game.Execute("click GameMaster.OnClickedUseItemButton 0");
                Assert.True(popup.activeSelf);
                Assert.Equal("1000", GameLaunch.Field<Text>(player, "textUseGoldCount").text);
                Assert.False(Board.IsPlayable(master));

                // The purchase takes 1500 gold down to 500 and sets the hammer count to 5.
                game.Execute("click PlayerInfoManager.OnClickedReChargeButton");
                Assert.False(popup.activeSelf);
                Assert.True(Board.IsPlayable(master));
                Assert.Equal((500, 5), (PlayerPrefs.GetInt("Gold", 0), PlayerPrefs.GetInt("Item1", 0)));
                Assert.Equal("5", Texts(game.Find<UIManager>(), "textItemCounts")[0]);

                // Colour light costs 1500: too little gold opens the shop.
                game.Execute("click GameMaster.OnClickedUseItemButton 2");
                game.Execute("click PlayerInfoManager.OnClickedReChargeButton");
                Assert.True(GameLaunch.Field<GameObject>(player, "objChargePopup").activeSelf);
                Assert.Equal((500, 0), (player.Gold, PlayerPrefs.GetInt("Item3", 0)));
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void TheForceButtonShakesTheBallsForATurnButNotDuringALinkOrAPause()
        {
            using (GameLaunch game = Board.Launch())
            {
                GameMaster master = game.StartStage(7);
                UIManager ui = game.Find<UIManager>();
                // A shake costs one turn, 22 to 21, and gives every ball a non-zero velocity.
                game.Execute("click GameMaster.OnClickedAddForceButton");
                Assert.Equal("21", GameLaunch.Field<Text>(ui, "textLeftTurn").text);
                Assert.All(Board.Balls(), b => Assert.NotEqual(Vector2.zero, b.GetComponent<Rigidbody2D>().velocity));

                // Presses made while a finger is down, and made during a pause, must not spend a
                // turn.
                game.Execute("touch " + Board.At(Board.Balls()[0]));
                game.Execute("click GameMaster.OnClickedAddForceButton");
                game.Execute("release");
                game.Execute("click GameMaster.OnClickedPauseButton");
                game.Execute("click GameMaster.OnClickedAddForceButton");
                game.Execute("click GameMaster.OnClickedResumeButton");
                // Waits until the board takes touches again after the resume before the turn count
                // is read.
                game.RunUntilPlayable();
                Assert.Equal(21, GameLaunch.Field<int>(master, "leftTurn"));

                // While the button glows (nothing on the board can be linked) a shake is free.
                ui.SetActiveForceButtonEffect(true);
                game.Execute("click GameMaster.OnClickedAddForceButton");
                Assert.Equal(21, GameLaunch.Field<int>(master, "leftTurn"));
                Assert.False(ui.IsActivedForceButtonEffect());
                game.AssertNoErrors();
            }
        }
    }
}
