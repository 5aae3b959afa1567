// The back key and quitting, analytics, and the progress record.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using Iga = IgaworksUnityAOS.IgaworksUnityPluginAOS;

namespace Game.Tests
{
    public class SystemTests
    {
        // The Igaworks calls sent since the last look, as "call argument…".
        private static string[] Sent()
        {
            string[] sent = Iga.Events.Select(e => string.Join(" ", new object[] { e.name }.Concat(e.args))).ToArray();
            Iga.Events.Clear();
            return sent;
        }

        [Fact]
        public void BackKeyClosesTheTopPopupThenAsksToQuitAndQuittingStoresTheAdTimer()
        {
            // The storedBefore callback writes PlayerPrefs before the game starts, so the launch
            // reads these values as if an earlier session had saved them.
            using (GameLaunch game = new GameLaunch(localHour: 10, storedBefore: () =>
            {
                // An ad watched today left its cool-down running.
                PlayerPrefs.SetInt("AdRewardDay", GameLaunch.Today);
                PlayerPrefs.SetInt("AdRewardCount", 1);
                // Stored as 302 so that the value at quit can be told apart from one the game's
                // own five-second save would write, which is a multiple of five.
                PlayerPrefs.SetInt("AdTimerLeft", 302);
                // A moment ahead, so that the wall-clock time the test takes deducts nothing.
                PlayerPrefs.SetString("AdTimerTemp", DateTime.Now.AddMinutes(1).ToString());
            }))
            {
                // On the title the key asks to quit, and again closes the question.
                game.RunToTitle();
                GameObject exit = game.Popup("objExitGamePopup");
                // The first Escape on the title opens the exit question; the half-second run that
                // follows clears the debounce before the key is pressed again.
                game.Execute("key Escape");
                Assert.True(exit.activeSelf);
                game.Run(0.5);
                game.Execute("key Escape");
                Assert.False(exit.activeSelf);

                game.EnterMap();
                GameObject daily = game.Popup("objDailyRewardResultPopup");
                Assert.True(daily.activeSelf);
                // With the daily reward result open on the map, Escape closes that popup first and
                // leaves the exit question closed.
                game.Execute("key Escape");
                Assert.False(daily.activeSelf);
                // Within the half-second debounce the key does nothing.
                game.Execute("key Escape");
                Assert.False(exit.activeSelf);
                game.Run(0.5);
                game.Execute("key Escape");
                Assert.True(exit.activeSelf);

                // OnApplicationQuit stores the ad timer, cancels the quit and asks to kill the
                // process a second later: no more frames run here, and the next launch's
                // Engine.Reset drops that pending kill.
                game.Execute("click MenuManager.OnClickedExitGameButton");
                // Read straight after the exit click; the range allows for the seconds the game
                // ran while the countdown moved down from 302.
                int left = game.Find<PlayerInfoManager>().LeftAdTime;
                // Not a multiple of five: the timer's own five-second save did not store it.
                Assert.InRange(left, 290, 301);
                Assert.NotEqual(0, left % 5);
                Assert.False(Engine.HasQuit);
                game.AssertNoErrors();
                // After the host starts again, the value in PlayerPrefs must equal the in-memory
                // timer read at quit, which shows that the quit path wrote it.
                game.Host.Start();
                Assert.Equal(left, PlayerPrefs.GetInt("AdTimerLeft", 0));
            }
        }

        [Fact]
        public void BackKeyInAStagePausesResumesGivesUpAndLeavesButNotWhileTheStageOpens()
        {
            using (GameLaunch game = new GameLaunch(localHour: 10))
            {
                game.EnterMap();
                // Picks stage 7 on the map and starts it; the Escape below lands during the change
                // from map to stage.
                game.Execute("click MenuManager.OnClickedPopupItemButton 7");
                game.Execute("click PlayerInfoManager.OnClickedStageStartButton");
                // The key is blocked while the map gives way to the stage: no popup closes.
                game.Execute("key Escape");
                Assert.True(game.Popup("objInfoPopup").activeSelf && game.Popup("objDailyRewardResultPopup").activeSelf);
                // RunUntilPlayable returns the stage's GameMaster once the board takes input;
                // later steps need it to spend turns.
                GameMaster master = game.RunUntilPlayable();
                UIManager ui = game.Find<UIManager>();

                // The first key opens the pause popup, the second comes within the debounce and is
                // ignored, and only after half a second does the third close it.
                game.Execute("key Escape");
                Assert.True(ui.IsActivedPausePopup());
                game.Execute("key Escape");
                Assert.True(ui.IsActivedPausePopup());
                game.Run(0.5);
                game.Execute("key Escape");
                Assert.False(ui.IsActivedPausePopup());

                // Continue popup: give up; game-over popup: back to the map.
                game.SpendTurns(master);
                game.Execute("key Escape");
                game.Run(2);
                Assert.True(ui.IsActivedGameOverPopup());
                game.Execute("key Escape");
                // Four seconds give the stage time to close, after which the player is out of play
                // and the map's stage menu is visible again.
                game.Run(4);
                Assert.False(game.Find<PlayerInfoManager>().IsGaming);
                Assert.True(game.Popup("objMenuStageUI").activeInHierarchy);
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void AnalyticsFollowTheSessionFromLaunchThroughALostStage()
        {
            using (GameLaunch game = new GameLaunch(localHour: 10))
            {
                game.EnterMap();
                string[] sent = Sent();
                Assert.Contains(sent, s => s.StartsWith("Common.setUserId "));
                // Retention calls whose last part is Google_login are left out, and Substring(17)
                // removes the 17-character prefix "Adbrix.retention " so that only the category
                // and event name remain.
                Assert.Equal(new[] { "ETC login", "ETC start_button" }, sent.Where(s => s.StartsWith("Adbrix.retention ETC") && !s.EndsWith("Google_login")).Select(s => s.Substring(17)));
                Assert.Equal(1, Facebook.Unity.FB.ActivateAppCount);

                game.Execute("click MenuManager.OnClickedPopupItemButton 7");
                game.Execute("click PlayerInfoManager.OnClickedStageStartButton");
                GameMaster master = game.RunUntilPlayable();
                // The stage number appears in these events padded to four digits, 0007 for stage
                // 7.
                Assert.Equal(new[] { "Adbrix.retention stage_Mission_UI_Start 0007stage_Mission_UI_Start", "Adbrix.retention stage_Start_Event 0007stage_Start" }, Sent());

                // Item 0 is picked and then used on a plain ball by a touch and release; it is
                // reported only at the give-up below, as Stage_item_01Hammer.
                game.Execute("click GameMaster.OnClickedUseItemButton 0");
                game.Execute("touch " + Board.At(Board.Balls().First(Board.IsPlain)));
                game.Execute("release");
                game.RunUntilPlayable();
                game.SpendTurns(master);
                Assert.Equal(new[] { "Adbrix.retention stage_Gameover_Event 0007stage_Gameover" }, Sent());
                game.Execute("click GameMaster.OnClickedGiveUpButton");
                game.Run(2);
                Assert.Equal(new[] { "Adbrix.retention Stage_Continue_UI_GiveUp 0007Stage_Continue_UI_GiveUp", "Adbrix.retention Stage_item_01Hammer 0007Stage_item_01Hammer" }, Sent());
                game.Execute("click MenuManager.OnClickStageEndButton");
                game.Run(4);

                // A 60-second pause ends the analytics session and starts a new one on resume, in
                // that order, followed by LiveOps.resume.
                Engine.Pause(60);
                Assert.Equal(new[] { "Common.endSession", "Common.startSession", "LiveOps.resume" }, Sent());

                // A purchase is reported only once the server has verified it, which it never does.
                game.Execute("click MenuManager.ShowChargePopup");
                // AnswerPaid makes the store reply to the purchase as paid, so the only step left
                // before a report is the server's check.
                IAPButton.IAPButtonStoreManager.AnswerPaid = true;
                Engine.FindAll<IAPButton>().First(b => b.productId == "fruit_gold_01").PurchaseProduct();
                game.Run(2);
                Assert.DoesNotContain(Sent(), s => s.StartsWith("Adbrix.purchase"));

                // Only stage 1 sends the plain "stage_start".
                game.Execute("click MenuManager.OnClickClosePopupButton");
                game.Execute("click MenuManager.OnClickedPopupItemButton 1");
                game.Execute("click PlayerInfoManager.OnClickedStageStartButton");
                game.Run(1);
                Assert.Contains("Adbrix.retention ETC stage_start", Sent());
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void AClearIsAlsoAFirstTimeExperienceAndRankModesReportNoStageNumber()
        {
            using (GameLaunch game = new GameLaunch(localHour: 10))
            {
                GameMaster master = game.StartStage(7);
                // Drops the start events of stage 7 so that only the clear events are compared
                // below.
                Sent();
                game.PlayToClear(master);
                game.Run(8);
                // The clear sends a retention event and also a first-time-experience event whose
                // name carries the same four-digit stage number.
                Assert.Equal(new[] { "Adbrix.retention stage_Clear_Event 0007stage_Clear_Event", "Adbrix.firstTimeExperience StageClear_0007" }, Sent());
                game.Execute("click GameMaster.OnClickedNextStageButton");
                Assert.Equal(new[] { "Adbrix.retention Stage_Clear_UI_Next 0007Stage_Clear_UI_Next" }, Sent());
                game.Run(2);
                game.Execute("click MenuManager.OnClickStageEndButton");
                game.Run(4);

                // Button 0 in the info rank menu starts a rank mode, and its events carry a mode
                // name and no stage number.
                game.Execute("click MenuManager.OnClickedInfoRankButton 0");
                game.Execute("click PlayerInfoManager.OnClickedStageStartButton");
                game.RunUntilPlayable();
                Assert.Contains("Adbrix.retention stage_Event Stage_Rank_MoveScore_Start", Sent());
                // Each add-force click, followed by 0.2 seconds, is expected to lower leftTurn
                // until the turns run out.
                while (GameLaunch.Field<int>(master, "leftTurn") > 0)
                {
                    game.Execute("click GameMaster.OnClickedAddForceButton");
                    game.Run(0.2);
                }
                game.Run(5);
                game.Execute("click GameMaster.OnClickedGiveUpButton");
                game.Run(5);
                Assert.Equal(new[] { "Adbrix.retention stage_Event Stage_Rank_MoveScore_Clear" }, Sent());
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void ALoadedProgressRecordReplacesTheLocalOneFewerStarsIncluded()
        {
            using (GameLaunch game = new GameLaunch(localHour: 10, storedBefore: () =>
            {
                PlayerPrefs.SetInt("Stage_1_Star", 3);
                PlayerPrefs.SetInt("Stage_2_Star", 1);
                PlayerPrefs.SetInt("Gold", 500);
                PlayerPrefs.SetInt("RemoveAds", 1);
            }))
            {
                game.EnterMap();
                GameProgress progress = game.Find<GameProgress>();
                PlayerInfoManager player = game.Find<PlayerInfoManager>();
                // ToBytes captures the local record, with 3 and 1 stars, 500 gold and RemoveAds
                // set, before the loaded string replaces it.
                byte[] saved = progress.ToBytes();

                // The loaded record wins over the local one even where it holds fewer stars: stage
                // 2 falls from 1 star to 0, gold from 500 to 70, and RemoveAds is cleared.
                game.Find<MenuManager>().OnLoadedStringData("GPv3?0!1?9981!70", true, true);
                // One engine step lets the map redraw before its "show" line is read.
                Engine.Step();
                Assert.StartsWith("map: 1* [2] 3#", game.Execute("show").Split('\n').Single(l => l.StartsWith("map:")));
                Assert.Equal(0, PlayerPrefs.GetInt("Stage_2_Star", -1));
                Assert.Equal(70, player.Gold);
                Assert.Equal(0, PlayerPrefs.GetInt("RemoveAds", -1));

                // The bytes of the cloud save carry the same record back.
                progress.MergeWith(saved);
                Assert.Equal(new[] { 3, 1, 0 }, new[] { progress.GetData(1), progress.GetData(2), progress.GetData(3) });
                Assert.Equal(500, player.Gold);
                Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds", 0));
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void ProgressRecordSkipsBareKeysAndCountsStagesFromOne()
        {
            using (GameLaunch game = new GameLaunch(localHour: 10))
            {
                game.EnterMap();
                // Parsing has an effect outside the returned record as well: it writes
                // MovieShareCount into PlayerPrefs.
                GameProgress read = GameProgress.FromString("GPv3?0!2?9992?4!1?9992!1");
                Assert.Equal(new[] { 2, 2, 0, 1 }, new[] { read.GetData(0), read.GetData(1), read.GetData(4), read.GetData(5) });
                Assert.Equal(1, PlayerPrefs.GetInt("MovieShareCount", 0));
                game.AssertNoErrors();
            }
        }
    }
}
