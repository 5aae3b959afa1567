// The game server through DsHttpsObject: save and load, coupons and gift mail.
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Server = DsHttpsObject.Server;

namespace Game.Tests
{
    /// <summary>
    /// These tests go through the game's own popups and handlers and then read the server's state
    /// directly through Server: saved data, coupons and mail counts.
    /// </summary>
    public class ServerTests
    {
        // The first run signs in to Play Games, and from then on the player's id is this one.
        private static string PlayerId
        {
            // This is the id the Play Games sign-in gave; Saved() and the mail calls key the
            // server's records by it.
            get { return GooglePlayGames.PlayGamesPlatform.PlayerId; }
        }

        // What the server keeps for the player, as the game wrote it before the Base64.
        private static string Saved()
        {
            string data = Server.SavedData(PlayerId);
            // SavedData is null when nothing is stored; otherwise it is decoded from Base64 and
            // read as UTF-8 text.
            return data == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(data));
        }

        private static void Save(GameLaunch game)
        {
            // The question popup has to open first, then the confirm button sends the request; the
            // 0.5 s run lets the answer arrive. Load follows the same order.
            game.Execute("click MenuManager.ShowSaveQuestionPopup");
            game.Execute("click MenuManager.OnClickedSaveGameButton");
            game.Run(0.5);
        }

        private static void Load(GameLaunch game)
        {
            game.Execute("click MenuManager.ShowLoadQuestionPopup");
            game.Execute("click MenuManager.OnClickedLoadGameButton");
            game.Run(0.5);
        }

        private static void SendCoupon(GameLaunch game, string typed)
        {
            game.Execute("click MenuManager.OnClickedShowCouponPopupButton");
            // "type" enters the given text into the coupon field before sending, so an empty
            // string sends an empty code.
            game.Execute("type " + typed);
            game.Execute("click MenuManager.OnClickedSendCouponCodeButton");
            game.Run(0.5);
        }

        [Fact]
        public void SavingSendsTheProgressUpAndLoadingBringsItBack()
        {
            using (GameLaunch game = new GameLaunch(localHour: 10, storedBefore: () =>
            {
                PlayerPrefs.SetInt("Stage_1_Star", 3);
                PlayerPrefs.SetInt("Stage_2_Star", 2);
                PlayerPrefs.SetInt("Gold", 1500);
                PlayerPrefs.SetInt("Item3", 4);
                PlayerPrefs.SetInt("HasPackage2", 1);
                PlayerPrefs.SetInt("RankRecordCombo", 42);
                PlayerPrefs.SetInt("DailyRewardNum", 3);
                PlayerPrefs.SetInt("DailyRewardTime", GameLaunch.Today);
            }))
            {
                game.EnterMap();
                game.Execute("click MenuManager.OnClickedOptionButton");
                Save(game);
                // The stored save is exactly GameProgress.ToStrings() at save time.
                Assert.Equal(game.Find<GameProgress>().ToStrings(), Saved());
                Assert.StartsWith("GPv3?0!3?1!2?", Saved());
                Assert.True(game.Shown("textSaveSuccess"));
                // The save day is shown as yyyy-MM-dd, and the time text matches the LastSaveTime
                // value the save stored.
                Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), game.Text("textLastSaveDay"));
                Assert.True(game.Shown("textLastSaveTime"));
                Assert.Equal(PlayerPrefs.GetString("LastSaveTime"), game.Text("textLastSaveTime"));

                // Zeroing these keys before the relaunch means any value seen after the load can
                // only have come from the server save.
                foreach (string key in new[] { "Stage_1_Star", "Stage_2_Star", "Gold", "Item3", "HasPackage2", "RankRecordCombo" })
                    PlayerPrefs.SetInt(key, 0);
                game.Relaunch();
                game.EnterMap();
                Load(game);
                Assert.True(game.Shown("textLoadSuccess"));
                Assert.StartsWith("map: 1*** 2** [3]", game.Execute("show").Split('\n').Single(l => l.StartsWith("map:")));
                Assert.Equal(1500, PlayerPrefs.GetInt("Gold", 0));
                Assert.Equal("1500", GameLaunch.Field<Text>(game.Find<PlayerInfoManager>(), "textGoldCount").text);
                // After the load, Item3 holds 4 and the other four items hold 0.
                Assert.Equal(new[] { 0, 0, 4, 0, 0 }, GameLaunch.Items());
                Assert.Equal(1, PlayerPrefs.GetInt("HasPackage2", 0));
                Assert.Equal(42, PlayerPrefs.GetInt("RankRecordCombo", 0));
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void AReinstalledGameLoadsTheServerSaveAfterItsFirstSignIn()
        {
            using (GameLaunch game = new GameLaunch(localHour: 10, storedBefore: () => PlayerPrefs.SetInt("Stage_1_Star", 2)))
            {
                game.EnterMap();
                Save(game);
                // DeleteAll and a relaunch act as a fresh install with the same sign-in, so the
                // first run's automatic load brings back Stage_1_Star 2.
                PlayerPrefs.DeleteAll();
                game.Relaunch();
                game.RunToTitle();
                game.Run(1);
                Assert.Equal(2, PlayerPrefs.GetInt("Stage_1_Star", 0));
                // {2, 1, 1, 1, 1} is the item set a fresh game shows; the next test asserts the
                // same set unchanged after an empty load.
                Assert.Equal(new[] { 2, 1, 1, 1, 1 }, GameLaunch.Items());
                // The automatic load shows no popup.
                Assert.False(game.Shown("objSavePopup"));
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void ALoadWithNothingSavedEndsTheWaitWithTheErrorPopup()
        {
            using (GameLaunch game = new GameLaunch(localHour: 10))
            {
                game.EnterMap();
                // The first run's automatic load found nothing too, and said nothing.
                Assert.False(GameLaunch.Field<GameObject>(game.Find<PlayerInfoManager>(), "objErrorPopup").activeInHierarchy);
                MenuManager menu = game.Find<MenuManager>();
                // The handler is called directly, without the question popup, so the black frame
                // can be checked before any time passes.
                menu.OnClickedLoadGameButton();
                Assert.True(menu.IsActiveFrameBlack());
                game.Run(0.1);
                // After 0.1 s the black frame is gone and the error popup has replaced it, with
                // the items unchanged.
                Assert.False(menu.IsActiveFrameBlack());
                Assert.True(GameLaunch.Field<GameObject>(game.Find<PlayerInfoManager>(), "objErrorPopup").activeInHierarchy);
                Assert.Equal(new[] { 2, 1, 1, 1, 1 }, GameLaunch.Items());
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void ASaveWithABadHeaderLoadsNoGoldOrItems()
        {
            using (GameLaunch game = new GameLaunch(localHour: 10, storedBefore: () => PlayerPrefs.SetInt("Gold", 700)))
            {
                game.EnterMap();
                // Another device of the player backed up a save of another format.
                string data = Convert.ToBase64String(Encoding.UTF8.GetBytes("GPv2?0!3?9981!99999?9982!50"));
                // The backup goes straight to the server under this player's id, and the empty
                // callback ignores its answer.
                DsHttpsObject.Instance.post("userDataBackup", "{\"uid\":\"" + PlayerId + "\",\"data\":\"" + data + "\"}", (id, answer) => { });
                Load(game);
                // The bad header is logged as an error line, yet gold stays 700, the items stay at
                // their fresh values and the success text still shows.
                Assert.Contains(Engine.Log, l => l.StartsWith("error: Failed to parse game progress from: GPv2"));
                Assert.Equal(700, PlayerPrefs.GetInt("Gold", 0));
                Assert.Equal(new[] { 2, 1, 1, 1, 1 }, GameLaunch.Items());
                Assert.True(game.Shown("textLoadSuccess"));
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void OpeningTheStarBoxSavesToTheServer()
        {
            // Five stored stars fill the first box, and opening it triggers a save with no save
            // popup.
            using (GameLaunch game = new GameLaunch(localHour: 10, storedBefore: () => PlayerPrefs.SetInt("StarReward", 5)))
            {
                game.EnterMap();
                game.Execute("click PlayerInfoManager.OnClickedGetStarReward");
                game.Execute("click PlayerInfoManager.OnClickedOpenStarReward");
                game.Run(1);
                Assert.Contains("?9990!0?9991!1?", Saved());
                // The server copy equals GameProgress.ToStrings() right after the box opened.
                Assert.Equal(game.Find<GameProgress>().ToStrings(), Saved());
                // An automatic save shows no popup, only the save time.
                Assert.False(game.Shown("objSavePopup"));
                Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), game.Text("textLastSaveDay"));
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void ACouponTheServerKnowsPaysAndShowsItsItemsAndAnEmptyOrUnknownOneDoesNot()
        {
            using (GameLaunch game = new GameLaunch(localHour: 10))
            {
                game.EnterMap();
                // The coupon pays Item2 ×2, Item4 ×1 and 1000 gold.
                Server.AddCoupon("SPRING2024", "item2?2!item4?1!gold?1000");
                SendCoupon(game, string.Empty);
                // An empty code leaves the coupon popup open and shows no result.
                Assert.True(game.Shown("objCouponPopup"));
                Assert.False(game.Shown("objCouponResultPopup"));

                SendCoupon(game, "nosuch code");
                Assert.True(game.Shown("objCouponResultPopup"));
                Assert.Equal("Coupon Failure", game.Text("textCouponPopupResultTitle"));
                Assert.Equal("Unavailable coupon.", game.Text("textCouponPopupResult"));
                // An unknown code shows the failure texts and pays no gold.
                Assert.Equal(0, PlayerPrefs.GetInt("Gold", 0));
                game.Execute("click MenuManager.OnClickedHideCouponResultPopupButton");

                // An automatic save posted in the same frame does not make the coupon's answer stale.
                game.Execute("click MenuManager.OnClickedShowCouponPopupButton");
                game.Execute("type spring 2024");
                // The send and the automatic save are both called with no run between them, so
                // both requests go out in the same frame; the typed "spring 2024" differs from the
                // stored code in case and a space and is still accepted.
                game.Find<MenuManager>().OnClickedSendCouponCodeButton();
                game.Find<PlayerInfoManager>().CallSaveUserData(GameProgress.getInstance.ToStrings(), true);
                game.Run(0.5);
                Assert.Equal("Coupon reward", game.Text("textCouponPopupResultTitle"));
                Assert.Equal("Rainbow x2, Bomb x1, Coin x1000", game.Text("textCouponPopupResult"));
                Assert.Equal(1000, PlayerPrefs.GetInt("Gold", 0));
                // From the fresh {2, 1, 1, 1, 1}: Item2 + 2 = 3 and Item4 + 1 = 2, which gives {2,
                // 3, 1, 2, 1}, plus 1000 gold.
                Assert.Equal(new[] { 2, 3, 1, 2, 1 }, GameLaunch.Items());
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void GiftMailIsPaidListedAndConfirmedAtTheTitleTouchOnce()
        {
            using (GameLaunch game = new GameLaunch(localHour: 10))
            {
                game.RunToTitle();
                // At the title the menu's UserId is already the Play Games player id that the mail
                // is addressed to.
                Assert.Equal(PlayerId, game.Find<MenuManager>().UserId);
                Server.AddMail(PlayerId, "Thanks for playing", "Team", "item1?1!item4?2!gold?300");
                Server.AddMail(PlayerId, "Event gift", "Team", "item3?1");
                // Mail to another id must be neither paid nor removed.
                Server.AddMail("another-player", "Not yours", "Team", "gold?999");
                game.Execute("click MenuManager.OnClickTitleButton");
                game.Run(3);
                Assert.Equal(300, PlayerPrefs.GetInt("Gold", 0));
                // From the fresh {2, 1, 1, 1, 1}: Item1 + 1, Item3 + 1 and Item4 + 2 give {3, 1,
                // 2, 3, 1}. The two mails' gold adds to 300.
                Assert.Equal(new[] { 3, 1, 2, 3, 1 }, GameLaunch.Items());
                Assert.Equal("Gift-mail", game.Text("textCouponPopupResultTitle"));
                // The text lists the mail titles, then the summed rewards in item order.
                Assert.Equal("Thanks for playing, Event gift\n\nHammer x1, Color Lightning x1, Bomb x2, Coin x300", game.Text("textCouponPopupResult"));
                // Paid mail is removed from the server, while the other player's one letter stays.
                Assert.Equal(0, Server.MailCount(PlayerId));
                Assert.Equal(1, Server.MailCount("another-player"));

                game.Relaunch();
                game.EnterMap();
                // After the relaunch gold stays 300 and no result popup shows, so the removed mail
                // is not paid twice.
                Assert.Equal(300, PlayerPrefs.GetInt("Gold", 0));
                Assert.False(game.Shown("objCouponResultPopup"));
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void AGuestsMailReachesOnlyTheLaunchWhoseIdItWasSentTo()
        {
            // LoginLog -1 makes the launch run as a guest, and UserId is then the guest's id.
            using (GameLaunch game = new GameLaunch(localHour: 10, storedBefore: () => PlayerPrefs.SetInt("LoginLog", -1)))
            {
                game.RunToTitle();
                string guestId = game.Find<MenuManager>().UserId;
                Server.AddMail(guestId, "Hello", "Team", "gold?100");
                game.Execute("click MenuManager.OnClickTitleButton");
                game.Run(3);
                Assert.Equal(100, PlayerPrefs.GetInt("Gold", 0));

                Server.AddMail(guestId, "Again", "Team", "gold?100");
                game.Relaunch();
                game.EnterMap();
                // The relaunch gets a new guest id, so the second mail to the old id is neither
                // paid nor removed: gold stays 100 and one mail remains.
                Assert.NotEqual(guestId, game.Find<MenuManager>().UserId);
                Assert.Equal(100, PlayerPrefs.GetInt("Gold", 0));
                Assert.Equal(1, Server.MailCount(guestId));
                game.AssertNoErrors();
            }
        }
    }
}
