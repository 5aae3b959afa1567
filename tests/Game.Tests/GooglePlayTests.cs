// Google Play Games: sign-in and sign-out, leaderboards and achievements, and saved games.
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Platform = GooglePlayGames.PlayGamesPlatform;

namespace Game.Tests
{
    /// <summary>
    /// Each test builds its own GameLaunch inside a using block, so that test's PlayerPrefs and
    /// platform records are set up fresh for it. The storedBefore callback writes the preferences
    /// the game finds when it launches.
    /// </summary>
    public class GooglePlayTests
    {
        /// <summary>
        /// Reads sign-in state from the scene's GPGManager rather than from the platform, so the
        /// checks test what the game itself believes.
        /// </summary>
        private static bool SignedIn(GameLaunch game)
        {
            return game.Find<GPGManager>().Authenticated;
        }

        // A device where an earlier run left a player, not a guest, who is signed out: the
        // automatic sign-in was used up (LoginLog -1).
        private static void SignedOutPlayer()
        {
            // GuestID 0 marks the stored player as no guest. Because of that, a later button
            // sign-in keeps LastUserId instead of replacing it and asks no load question.
            PlayerPrefs.SetInt("GuestID", 0);
            PlayerPrefs.SetInt("LoginLog", -1);
            PlayerPrefs.SetString("LastUserId", "earlier-id");
        }

        /// <summary>
        /// Takes one device through three launches. The first launch signs in on its own, the
        /// option button signs out and back in, and the launch after that signs in again without a
        /// click.
        /// </summary>
        [Fact]
        public void FirstRunSignsInAsThePlayerAndTheOptionButtonSignsOutAndIn()
        {
            using (GameLaunch game = new GameLaunch())
            {
                game.RunToTitle();
                game.Run(1);
                Assert.True(SignedIn(game));
                Assert.Equal(Platform.PlayerId, PlayerPrefs.GetString("LastUserId", ""));
                Assert.Equal(Platform.PlayerId, game.Find<MenuManager>().UserId);
                // A first automatic sign-in leaves GuestID 0 and LoginLog 1. LoginLog turns to -1
                // on sign-out below and back to 1 on the next button sign-in. A value of -1 is
                // what keeps the following launch from signing in by itself.
                Assert.Equal(0, PlayerPrefs.GetInt("GuestID", 1));
                Assert.Equal(1, PlayerPrefs.GetInt("LoginLog", 0));
                // Its follow-up is the silent server restore: no question is asked.
                Assert.False(game.Shown("objSavePopup"));

                game.Execute("click MenuManager.OnClickTitleButton");
                game.Execute("click MenuManager.OnClickedOptionButton");
                // The option panel's textOptionLogin caption follows the state: Logout while
                // signed in, Login while signed out.
                Assert.Equal("Logout", game.Text("textOptionLogin"));
                // textPlayerNum holds the id inside a longer text, so Contains is used rather than
                // Equal.
                Assert.Contains(Platform.PlayerId, game.Text("textPlayerNum"));
                // The same login button signs the player out when they are signed in.
                game.Execute("click MenuManager.OnClickedLoginButton");
                Assert.False(SignedIn(game));
                Assert.Equal("Login", game.Text("textOptionLogin"));
                Assert.Equal(-1, PlayerPrefs.GetInt("LoginLog", 0));

                // Signed out, the next launch does not sign in on its own; the button does, and
                // asks for nothing more.
                game.Relaunch();
                game.EnterMap();
                // LoginLog is -1 from the sign-out, so this launch stays signed out until the
                // button is clicked.
                Assert.False(SignedIn(game));
                game.Execute("click MenuManager.OnClickedOptionButton");
                game.Execute("click MenuManager.OnClickedLoginButton");
                game.Run(1);
                Assert.True(SignedIn(game));
                Assert.Equal("Logout", game.Text("textOptionLogin"));
                Assert.Equal(1, PlayerPrefs.GetInt("LoginLog", 0));
                Assert.False(game.Shown("objSavePopup"));

                // Signed in again, the next launch signs in on its own.
                game.Relaunch();
                game.RunToTitle();
                game.Run(1);
                Assert.True(SignedIn(game));
                // AssertNoErrors ends every test, so an error logged at any step fails the test
                // even when every state check passed.
                game.AssertNoErrors();
            }
        }

        /// <summary>
        /// No GuestID is stored here, so the player starts as a guest. Signing in through the
        /// leaderboard button turns the guest into the platform player and stores that player's id.
        /// </summary>
        [Fact]
        public void AGuestSigningInFromAButtonIsAskedToLoadInstead()
        {
            // The automatic sign-in was tried on an earlier run and did not succeed.
            using (GameLaunch game = new GameLaunch(storedBefore: () => PlayerPrefs.SetInt("LoginLog", -1)))
            {
                game.EnterMap();
                Assert.False(SignedIn(game));
                Assert.True(game.Find<PlayerInfoManager>().IsGuestID);
                game.Execute("click MenuManager.OnClickShowLeaderBoardButton");
                game.Run(1);
                Assert.True(SignedIn(game));
                Assert.Equal(Platform.PlayerId, PlayerPrefs.GetString("LastUserId", ""));
                Assert.False(game.Find<PlayerInfoManager>().IsGuestID);
                // ShownUI stays empty because the board is not opened. The save popup with its OK
                // and Cancel load buttons is shown in its place.
                Assert.Empty(Platform.ShownUI);
                Assert.True(game.Shown("objSavePopup"));
                Assert.True(game.Shown("objOptionLoadOkCancelButtons"));
                game.AssertNoErrors();
            }
        }

        /// <summary>
        /// With 49 stages cleared and 99 rescue stars, stage 50 lands right on the numbers the
        /// achievement ids carry. Clearing it reports score 50 to leaderboard_stage and completes
        /// both achievements at 100.
        /// </summary>
        [Fact]
        public void ClearingAStageReportsItsNumberItsMilestoneAndRescueStarsAndTheButtonsShowThem()
        {
            // An earlier run cleared stages 1 to 49 and rescued 99 stars.
            using (GameLaunch game = new GameLaunch(localHour: 10, storedBefore: () =>
            {
                // i runs from 1 to 49, so stage 50 has no stored star count and its clear is new.
                for (int i = 1; i < 50; i++)
                    PlayerPrefs.SetInt("Stage_" + i + "_Star", 3);
                PlayerPrefs.SetInt("TotalRescueStar", 99);
            }))
            {
                GameMaster master = game.StartStage(50);
                // Two mission steps; the first asks for long links.
                game.PlayToClear(master, 60, 9);
                // Waits for the second mission step to become playable before it is played.
                game.RunUntilPlayable();
                game.PlayToClear(master, 60, 9);
                game.Run(8);
                // Exact arrays are compared, so an extra or repeated report also fails the test.
                Assert.Equal(new[] { ("leaderboard_stage", 50L) }, Platform.ReportedScores);
                Assert.Equal(new[] { ("achievement_Stage_50", 100.0), ("achievement_RescueStar_100", 100.0) }, Platform.ReportedAchievements);

                game.Execute("click MenuManager.OnClickStageEndButton");
                game.Run(4);
                // Already signed in, each button opens its UI directly, and ShownUI records them
                // in click order.
                game.Execute("click MenuManager.OnClickShowLeaderBoardButton");
                game.Execute("click MenuManager.OnClickShowAchievementsButton");
                Assert.Equal(new[] { "ShowLeaderboardUI", "ShowAchievementsUI" }, Platform.ShownUI);
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void SignedOutEachButtonSignsInFirst()
        {
            // SignedOutPlayer leaves a non-guest with LoginLog -1, so nothing signs in at launch
            // and each button has to sign in first.
            using (GameLaunch game = new GameLaunch(localHour: 10, storedBefore: SignedOutPlayer))
            {
                game.EnterMap();
                // The board signs in, then opens; a player who is no guest keeps the id stored
                // before.
                game.Execute("click MenuManager.OnClickShowLeaderBoardButton");
                game.Run(1);
                Assert.Equal(new[] { "ShowLeaderboardUI" }, Platform.ShownUI);
                Assert.Equal("earlier-id", PlayerPrefs.GetString("LastUserId", ""));

                // The login button first signs out again, so the achievements button also starts
                // from a signed-out state.
                game.Execute("click MenuManager.OnClickedLoginButton");
                game.Execute("click MenuManager.OnClickShowAchievementsButton");
                game.Run(1);
                // Last() is used because ShownUI still holds the leaderboard entry from before.
                Assert.Equal("ShowAchievementsUI", Platform.ShownUI.Last());

                // The cloud save button only signs in: nothing reaches the cloud.
                game.Execute("click MenuManager.OnClickedLoginButton");
                game.Execute("click MenuManager.OnClickedCloudSaveGameButton");
                game.Run(1);
                Assert.True(SignedIn(game));
                // CloudData is null for the autosave slot because nothing was written. Neither the
                // touch block nor the save popup, which a real cloud save shows, appears.
                Assert.Null(Platform.CloudData("autosave"));
                Assert.False(game.Shown("objTouchBlockBlack") || game.Shown("objSavePopup"));
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void CloudSaveThenLoadBringsTheSavedProgressBack()
        {
            using (GameLaunch game = new GameLaunch(localHour: 10, storedBefore: () =>
            {
                PlayerPrefs.SetInt("Stage_1_Star", 3);
                PlayerPrefs.SetInt("Stage_2_Star", 2);
                PlayerPrefs.SetInt("Gold", 700);
                PlayerPrefs.SetInt("RankRecordTurnScore", 450);
            }))
            {
                game.EnterMap();
                PlayerInfoManager player = game.Find<PlayerInfoManager>();
                game.Execute("click MenuManager.OnClickedOptionButton");
                game.Execute("click MenuManager.OnClickedCloudSaveGameButton");
                // The black touch block appears as soon as the button is clicked and is gone after
                // one Run step, once the save is done.
                Assert.True(game.Shown("objTouchBlockBlack"));
                game.Run(1);
                Assert.False(game.Shown("objTouchBlockBlack"));
                Assert.True(game.Shown("textSaveSuccess"));
                // The autosave slot holds UTF-8 text, and only its opening part is compared.
                Assert.StartsWith("GPv3?0!3?1!2?2!0", Encoding.UTF8.GetString(Platform.CloudData("autosave")));
                // The day stored under LastSaveDay is the same one shown in textLastSaveDay.
                Assert.Equal(game.Text("textLastSaveDay"), PlayerPrefs.GetString("LastSaveDay", ""));

                // Play goes on: stars, gold, items and a record change.
                game.Find<GameProgress>().InputData(2, 3);
                game.Find<GameProgress>().InputData(3, 1);
                // Gold, the item count read back as Item1Count, and the rank record each move away
                // from their saved values of 700, 2 and 450.
                player.ChangeGold(20);
                player.SetItemCount(DataMaster.ItemType.Hammer, 0);
                PlayerPrefs.SetInt("RankRecordTurnScore", 900);

                game.Execute("click MenuManager.OnClickedCloseSavePopup");
                game.Execute("click MenuManager.OnClickedCloudLoadGameButton");
                Assert.True(game.Shown("objTouchBlockBlack"));
                game.Run(1);
                Assert.False(game.Shown("objTouchBlockBlack"));
                Assert.True(game.Shown("textLoadSuccess"));
                // Stages 1, 2 and 3 are read with -1 as the default, so a key the load left
                // missing would fail the check.
                Assert.Equal(new[] { 3, 2, 0 }, new[] { 1, 2, 3 }.Select(s => PlayerPrefs.GetInt("Stage_" + s + "_Star", -1)));
                Assert.Equal(700, player.Gold);
                Assert.Equal(2, player.Item1Count);
                Assert.Equal(450, PlayerPrefs.GetInt("RankRecordTurnScore", 0));
                Assert.Contains(" 2** [3] 4# ", game.Execute("show"));
                game.AssertNoErrors();
            }
        }
    }
}
