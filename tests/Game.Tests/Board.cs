// Plays a stage as a player does: opens it from the map, waits until the board takes touches,
// finds balls on the board and links them by touches at their positions (the host's touch, drag
// and release commands).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;
using BallType = DataMaster.BallType;

namespace Game.Tests
{
    public static class Board
    {
        // How far a link reaches from one ball to the next (GameMaster.TouchInput.cs).
        private const float Reach = 1.25f;

        // A device that had its daily bonus today, outside the hot-time hours, holding `items` of
        // each item and `gold`.
        public static GameLaunch Launch(int items = 0, int gold = 0)
        {
            return new GameLaunch(localHour: 10, storedBefore: () =>
            {
                PlayerPrefs.SetInt("DailyRewardTime", GameLaunch.Today);
                PlayerPrefs.SetInt("Gold", gold);
                for (int i = 1; i <= 5; i++)
                    PlayerPrefs.SetInt("Item" + i, items);
            });
        }

        public static GameMaster StartStage(this GameLaunch game, int stage)
        {
            game.EnterMap();
            // The board's colours come from GameMaster's own generator: a seed for each start of the
            // test makes it meet the same boards on every run.
            GameMaster master = Engine.Objects.Select(o => o.GetComponent<GameMaster>()).First(m => m);
            Play.SceneBuilder.Set(master, "rand", new System.Random(stage + 1000 * game.StagesStarted++));
            game.Execute("click MenuManager.OnClickedPopupItemButton " + stage);
            game.Execute("click PlayerInfoManager.OnClickedStageStartButton");
            return game.RunUntilPlayable();
        }

        public static GameMaster RunUntilPlayable(this GameLaunch game)
        {
            GameMaster master = null;
            for (int i = 0; i < 1200 && !(master && IsPlayable(master)); i++)
            {
                Engine.Step();
                master = master ?? Engine.Find<GameMaster>();
            }
            Assert.True(master && IsPlayable(master));
            return master;
        }

        public static bool IsPlayable(GameMaster master)
        {
            return GameLaunch.Field<bool>(master, "isPlayable");
        }

        public static List<Ball> Balls()
        {
            return Engine.FindAll<Ball>().Where(b => !b.IsDead).ToList();
        }

        // A plain colour ball: nothing on it, so a link breaks it.
        public static bool IsPlain(Ball ball)
        {
            return (int)ball.BallType < 5 && ball.Hp == 0 && !ball.isCoverWeb && !ball.isCoverFrog && !ball.isIceBall && ball.lockCount == 0 && !ball.IsDead;
        }

        public static bool Glows(Ball ball)
        {
            return GameLaunch.Field<SpriteRenderer>(ball, "spriteGlow").gameObject.activeSelf;
        }

        public static bool Near(Ball a, Ball b)
        {
            return Vector2.Distance(a.transform.position, b.transform.position) <= Reach;
        }

        // A chain of `length` neighbouring balls of one colour that `accept` takes, or null.
        public static Ball[] FindChain(int length, Func<Ball, bool> accept = null)
        {
            List<Ball> balls = Balls().Where(b => IsPlain(b) && (accept == null || accept(b))).ToList();
            foreach (Ball first in balls)
            {
                Ball[] chain = Extend(new List<Ball> { first }, balls, length);
                if (chain != null)
                    return chain;
            }
            return null;
        }

        private static Ball[] Extend(List<Ball> chain, List<Ball> balls, int length)
        {
            if (chain.Count == length)
                return chain.ToArray();
            Ball last = chain[chain.Count - 1];
            foreach (Ball next in balls)
            {
                if (next.BallType != last.BallType || chain.Contains(next) || !Near(last, next))
                    continue;
                chain.Add(next);
                Ball[] found = Extend(chain, balls, length);
                if (found != null)
                    return found;
                chain.RemoveAt(chain.Count - 1);
            }
            return null;
        }

        // Touches the first ball, drags over the others and lifts the finger.
        public static void Link(this GameLaunch game, params Ball[] balls)
        {
            for (int i = 0; i < balls.Length; i++)
                game.Execute((i == 0 ? "touch " : "drag ") + At(balls[i]));
            game.Execute("release");
        }

        public static string At(Ball ball)
        {
            Vector3 p = ball.transform.position;
            return p.x.ToString(CultureInfo.InvariantCulture) + " " + p.y.ToString(CultureInfo.InvariantCulture);
        }

        // Links chains of the colours the stage still asks for (any colour when it asks for
        // none), longest first up to `longest`, until the stage is cleared or the moves run out.
        public static void PlayToClear(this GameLaunch game, GameMaster master, int moves = 40, int longest = 5)
        {
            int step = GameLaunch.Field<int>(master, "missionStep");
            for (int move = 0; move < moves && !IsCleared(master) && GameLaunch.Field<int>(master, "missionStep") == step; move++)
            {
                int[] goals = GameLaunch.Field<int[]>(master, "starGoalCounts");
                Ball[] chain = null;
                bool anyColour = goals.All(g => g <= 0);
                for (int length = longest; length >= 3 && chain == null; length--)
                    chain = FindChain(length, b => anyColour || goals[(int)b.BallType] > 0);
                // No group of a colour still asked for: any group changes the board.
                chain = chain ?? FindChain(3);
                Assert.NotNull(chain);
                game.Link(chain);
                game.RunUntilPlayable();
                Settle();
            }
            Assert.True(IsCleared(master) || GameLaunch.Field<int>(master, "missionStep") > step);
        }

        // Without a physics simulation nothing falls: the tester lets the balls settle as
        // gravity would (the host's settle command).
        public static void Settle()
        {
            Play.Host.Settle();
            Engine.Step();
        }

        // Spends the turns left with the board-shake button, one turn a press, until the stage
        // asks to continue.
        public static void SpendTurns(this GameLaunch game, GameMaster master)
        {
            while (GameLaunch.Field<int>(master, "leftTurn") > 0)
            {
                game.Execute("click GameMaster.OnClickedAddForceButton");
                game.Run(0.2);
            }
            UIManager ui = Engine.Find<UIManager>();
            for (int i = 0; i < 600 && !ui.IsActivedContinuePopup(); i++)
                Engine.Step();
            Assert.True(ui.IsActivedContinuePopup());
        }

        public static bool IsCleared(GameMaster master)
        {
            return GameLaunch.Field<bool>(master, "isStageClear");
        }

        public static int Count(BallType type)
        {
            return Balls().Count(b => b.BallType == type);
        }
    }
}
