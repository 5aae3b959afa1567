// Rewards and ads: the star reward box, an ad watched for gold, banners and
// interstitials. The ad stand-ins play every ad to its end, so rewards flow through the game's
// own handlers.
using System;
using System.Globalization;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Ads = UnityEngine.Monetization.Monetization;

namespace Game.Tests
{
    /// <summary>
    /// Each test reads stored values through PlayerPrefs and popup state through private fields. Ad
    /// and banner results are read from the recorded lists such as Ads.ShownPlacements,
    /// InterstitialAd.Shown and BannerView.Visible.
    /// </summary>
    public class RewardAdTests
    {
        [Fact]
        public void StarsFromAStageFillTheBoxWhichPaysTwoRewards()
        {
            // Starting from 2 stored stars, the stage 7 clear must add 3 to reach the 5 asserted
            // below.
            using (GameLaunch game = new GameLaunch(localHour: 10, storedBefore: () => PlayerPrefs.SetInt("StarReward", 2)))
            {
                GameMaster master = game.StartStage(7);
                game.PlayToClear(master);
                game.Run(8);
                Assert.Equal(5, PlayerPrefs.GetInt("StarReward", 0));
                game.Execute("click MenuManager.OnClickStageEndButton");
                game.Run(4);
                PlayerInfoManager player = game.Find<PlayerInfoManager>();
                // The main text shows stars over the current box's goal: 5 of 5 for the first box.
                Assert.Equal("5 /5", GameLaunch.Field<Text>(player, "textstarRewardMain").text);
                // The icon mark shows once the stored stars reach the goal.
                Assert.True(GameLaunch.Field<GameObject>(player, "objStarRewardIconMark").activeSelf);

                // The holdings are taken before the box opens, so AssertCardsPaid can compare
                // exactly two increments against them.
                int[] before = Holdings();
                game.Execute("click PlayerInfoManager.OnClickedGetStarReward");
                game.Run(1);
                Assert.True(GameLaunch.Field<GameObject>(player, "objStarRewardOKButton").activeSelf);
                // Opening pays the two cards; the 3 s run lets the card reveal finish before the
                // close button is checked.
                game.Execute("click PlayerInfoManager.OnClickedOpenStarReward");
                game.Run(3);
                // The goal of 5 is subtracted from 5 stars, leaving 0; StarRewardNum counts opened
                // boxes, and the next goal is 30.
                Assert.Equal(0, PlayerPrefs.GetInt("StarReward", -1));
                Assert.Equal(1, PlayerPrefs.GetInt("StarRewardNum", 0));
                Assert.Equal("0 /30", GameLaunch.Field<Text>(player, "textstarRewardMain").text);
                AssertCardsPaid(player, before);
                Assert.True(GameLaunch.Field<GameObject>(player, "objStarRewardCloseButton").activeSelf);
                game.Execute("click PlayerInfoManager.OnClickedCloseStarReward");
                Assert.False(GameLaunch.Field<GameObject>(player, "objStarRewardPopup").activeSelf);
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void EachBoxAsksForMoreStarsAndShortOfThemShowsTheFailPopup()
        {
            using (GameLaunch game = new GameLaunch(localHour: 10, storedBefore: () =>
            {
                // Starting at box 1 with 129 stars, box 1 costs 30 (129 − 30 = 99), box 2 costs 50
                // (99 − 50 = 49), and box 3 would need 100, which 49 cannot cover.
                PlayerPrefs.SetInt("StarReward", 129);
                PlayerPrefs.SetInt("StarRewardNum", 1);
            }))
            {
                game.EnterMap();
                PlayerInfoManager player = game.Find<PlayerInfoManager>();
                MenuManager menu = game.Find<MenuManager>();
                // 30, then 50, then 100 for each box after.
                foreach (int left in new[] { 99, 49 })
                {
                    int[] before = Holdings();
                    game.Execute("click PlayerInfoManager.OnClickedGetStarReward");
                    game.Execute("click PlayerInfoManager.OnClickedOpenStarReward");
                    game.Run(3);
                    // left holds the expected remainder after each box: 99, then 49.
                    Assert.Equal(left, PlayerPrefs.GetInt("StarReward", 0));
                    AssertCardsPaid(player, before);
                }
                Assert.Equal("49 /100", GameLaunch.Field<Text>(player, "textstarRewardMain").text);
                game.Execute("click PlayerInfoManager.OnClickedCloseStarReward");

                int[] held = Holdings();
                game.Execute("click PlayerInfoManager.OnClickedGetStarReward");
                game.Run(1);
                // Short of stars, the box popup never opens; the coupon result popup is reused to
                // show the MoreStar text in the player's language.
                Assert.False(GameLaunch.Field<GameObject>(player, "objStarRewardPopup").activeSelf);
                Assert.True(GameLaunch.Field<GameObject>(menu, "objCouponResultPopup").activeSelf);
                Assert.Equal(game.Find<TextMaster>().GetText(TextMaster.TextCode.MoreStar, player.LangType), GameLaunch.Field<Text>(menu, "textCouponPopupResult").text);
                // The open button of a box that never opened pays nothing either.
                game.Execute("click PlayerInfoManager.OnClickedOpenStarReward");
                // Holdings are unchanged and StarRewardNum stays 3, the 1 stored plus the two
                // boxes opened.
                Assert.Equal(held, Holdings());
                Assert.Equal(3, PlayerPrefs.GetInt("StarRewardNum", 0));
                game.AssertNoErrors();
            }
        }

        // The two cards shown are the two rewards paid: 0 BombM, 1 Pallette, 2 Rainbow, 3 Hammer,
        // 4 100 gold; the first draw never gives gold and the second is never the first's kind.
        private static void AssertCardsPaid(PlayerInfoManager player, int[] before)
        {
            // Each card's kind is the index of its sprite in ResourceManager's
            // starRewardCardSprites. A sprite not in that array gives -1 and fails the range
            // checks.
            Sprite[] cardSprites = Engine.Find<ResourceManager>().starRewardCardSprites;
            int[] kinds = GameLaunch.Field<Image[]>(player, "imageStarRewardCards").Select(c => Array.IndexOf(cardSprites, c.sprite)).ToArray();
            Assert.InRange(kinds[0], 0, 3);
            Assert.InRange(kinds[1], 0, 4);
            Assert.NotEqual(kinds[0], kinds[1]);
            // Holdings: Item1 Hammer .. Item5 BombM, then gold.
            int[] slot = { 4, 2, 1, 0, 5 };
            // The copy leaves the caller's before array untouched.
            int[] expected = (int[])before.Clone();
            foreach (int kind in kinds)
                expected[slot[kind]] += kind == 4 ? 100 : 1;
            Assert.Equal(expected, Holdings());
        }

        private static int[] Holdings()
        {
            // The result has six entries, the five item counts from GameLaunch.Items() followed by
            // the stored gold.
            return GameLaunch.Items().Append(PlayerPrefs.GetInt("Gold", 0)).ToArray();
        }

        [Fact]
        public void AnAdWatchedForGoldPaysTheCycleAndStartsTheCoolDown()
        {
            using (GameLaunch game = new GameLaunch(localHour: 10))
            {
                game.EnterMap();
                PlayerInfoManager player = game.Find<PlayerInfoManager>();
                // Gold is read before the ad so the payments can be checked as differences: +50
                // after the first ad and +100 after the second.
                int gold = PlayerPrefs.GetInt("Gold", 0);
                game.Execute("click PlayerInfoManager.OnClickedShowAdRewardListButton");
                Assert.True(GameLaunch.Field<GameObject[]>(player, "objAdRewardSlots")[0].activeSelf);

                game.Execute("click PlayerInfoManager.OnClickedRewardToGoldButton");
                game.Run(1);
                // One ad placement was shown for the press, and its completion paid 50 gold
                // through the game's handler.
                Assert.Single(Ads.ShownPlacements);
                Assert.Equal(gold + 50, PlayerPrefs.GetInt("Gold", 0));
                Assert.False(GameLaunch.Field<GameObject>(player, "objAdRewardListPopup").activeSelf);
                Assert.Equal("50", GameLaunch.Field<Text>(player, "textRewardGoldText").text);
                Assert.Equal(1, PlayerPrefs.GetInt("AdRewardCount", 0));
                // AdRewardCount and AdRewardDay record the day's progress through the cycle; the
                // next test resets the count by moving the day back.
                Assert.Equal(GameLaunch.Today, PlayerPrefs.GetInt("AdRewardDay", 0));
                Text menuTimer = GameLaunch.Field<Text>(player, "textMenuAdTimer");
                Assert.True(menuTimer.gameObject.activeSelf);
                // The first step starts a 30 s cool-down, which counts down in real run time:
                // 00:30, then 00:20 after 10 s, with the shop timer matching the menu timer.
                Assert.Equal("00:30", menuTimer.text);
                game.Run(10);
                Assert.Equal("00:20", menuTimer.text);
                Assert.Equal("00:20", GameLaunch.Field<Text>(player, "textShopAdTimer").text);

                // A press during the cool-down is refused.
                game.Execute("click PlayerInfoManager.OnClickedRewardToBonusGoldButton");
                game.Run(3);
                // Still only one ad across both providers, so the press during the cool-down
                // showed nothing.
                Assert.Single(Ads.ShownPlacements.Concat(Mintegral.ShownVideos));

                // After it the next ad (this time Mintegral's) pays the cycle's second step.
                game.Run(20);
                // 10 s plus 20 s spends the whole 30 s cool-down, and the menu timer hides.
                Assert.False(menuTimer.gameObject.activeSelf);
                game.Execute("click PlayerInfoManager.OnClickedRewardToBonusGoldButton");
                game.Run(1);
                Assert.Single(Mintegral.ShownVideos);
                Assert.Equal(gold + 100, PlayerPrefs.GetInt("Gold", 0));
                // The second ad adds 50 more, 100 in total. The cool-down grows with each step:
                // 01:00 here and 01:30 after the third step in the next test.
                Assert.Equal("01:00", menuTimer.text);
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void TheAdCycleGivesItemsTooAndStopsAtTheDailyCapUntilANewDay()
        {
            using (GameLaunch game = new GameLaunch(localHour: 10, storedBefore: () =>
            {
                // A count of 18 on today's date is at the daily cap named in the test, so presses
                // show no ad.
                PlayerPrefs.SetInt("AdRewardCount", 18);
                PlayerPrefs.SetInt("AdRewardDay", GameLaunch.Today);
            }))
            {
                game.EnterMap();
                PlayerInfoManager player = game.Find<PlayerInfoManager>();
                game.Execute("click PlayerInfoManager.OnClickedRewardToGoldButton");
                game.Run(3);
                Assert.Empty(Ads.ShownPlacements.Concat(Mintegral.ShownVideos));
                Assert.Equal(18, player.AdRewardCount);

                // Past midnight the count starts again, after a one-second wait.
                PlayerPrefs.SetInt("AdRewardDay", GameLaunch.Today - 1);
                game.Execute("click PlayerInfoManager.OnClickedRewardToGoldButton");
                // A stored day before today makes the press reset the count to 0 without showing
                // an ad; the 2 s run then lets the next press show one and count 1.
                Assert.Equal(0, player.AdRewardCount);
                Assert.Empty(Ads.ShownPlacements.Concat(Mintegral.ShownVideos));
                game.Run(2);
                game.Execute("click PlayerInfoManager.OnClickedRewardToGoldButton");
                game.Run(1);
                Assert.Equal(1, player.AdRewardCount);

                // The third step of the cycle is a hammer.
                PlayerPrefs.SetInt("AdRewardCount", 2);
                PlayerPrefs.SetInt("AdTimerLeft", 0);
                game.Relaunch();
                game.EnterMap();
                int hammers = PlayerPrefs.GetInt("Item1", 0);
                game.Execute("click PlayerInfoManager.OnClickedRewardToGoldButton");
                game.Run(1);
                // Item1 is the hammer slot, so the third step adds one to it and the count becomes
                // 3.
                Assert.Equal(hammers + 1, PlayerPrefs.GetInt("Item1", 0));
                Assert.Equal(3, PlayerPrefs.GetInt("AdRewardCount", 0));
                Assert.Equal("01:30", GameLaunch.Field<Text>(game.Find<PlayerInfoManager>(), "textMenuAdTimer").text);
                game.AssertNoErrors();
            }
        }

        // The game measures time away with the device clock: this moves the pause moment it
        // records back by the seconds the app spends paused, as a clock running on would.
        private class DeviceClock : MonoBehaviour
        {
            /// <summary>
            /// away holds the length of the latest Pause so OnApplicationPause can use it.
            /// </summary>
            private double away;

            public void Pause(double seconds)
            {
                // away is set before Engine.Pause so the pause handler sees this call's length.
                away = seconds;
                Engine.Pause(seconds);
            }

            /// <summary>
            /// Only the pausing call moves adTimerTemp, the recorded pause moment, back by away
            /// seconds; resuming leaves it as is.
            /// </summary>
            void OnApplicationPause(bool paused)
            {
                MenuManager menu = Engine.Find<MenuManager>();
                if (paused)
                    Play.SceneBuilder.Set(menu, "adTimerTemp", GameLaunch.Field<DateTime>(menu, "adTimerTemp").AddSeconds(-away));
            }
        }

        [Fact]
        public void TimeSpentPausedIsTakenOffTheCoolDownUpToSixMinutes()
        {
            using (GameLaunch game = new GameLaunch(localHour: 10, storedBefore: () =>
            {
                // Count 9 on today's date with 601 seconds stored makes the cool-down long enough
                // for the 100 s and 3600 s pauses below to be measured against it.
                PlayerPrefs.SetInt("AdRewardCount", 9);
                PlayerPrefs.SetInt("AdRewardDay", GameLaunch.Today);
                PlayerPrefs.SetInt("AdTimerLeft", 601);
            }))
            {
                game.EnterMap();
                PlayerInfoManager player = game.Find<PlayerInfoManager>();
                DeviceClock clock = new GameObject("DeviceClock").AddComponent<DeviceClock>();
                // One engine step puts the new DeviceClock component in the scene before anything
                // pauses.
                Engine.Step();
                int left = player.LeftAdTime;
                // The stored 601 already reads between 590 and 600 after the launch time spent
                // entering the map.
                Assert.InRange(left, 590, 600);
                // Three seconds are allowed for; the pause moment is kept to the whole second.
                clock.Pause(100);
                // A 100 s pause takes off 100 − 3 = 97 seconds, or 98 when the whole-second
                // rounding of the pause moment adds one.
                Assert.InRange(left - player.LeftAdTime, 97, 98);
                left = player.LeftAdTime;
                clock.Pause(3600);
                // A 3600 s pause takes off only 360 seconds, the six-minute cap.
                Assert.Equal(left - 360, player.LeftAdTime);

                // Time away between launches counts the same way.
                PlayerPrefs.SetString("AdTimerTemp", DateTime.Now.AddSeconds(-60).ToString(CultureInfo.InvariantCulture));
                left = PlayerPrefs.GetInt("AdTimerLeft", 0);
                game.Relaunch();
                game.RunToTitle();
                Assert.InRange(game.Find<PlayerInfoManager>().LeftAdTime, left - 57 - 3, left - 57);
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void TheAdTimerStoredInOneLanguageIsReadInAnother()
        {
            // Positionally this is culture de-DE, a storedBefore that sets Agreement, and local
            // hour 10.
            using (GameLaunch game = new GameLaunch("de-DE", () => PlayerPrefs.SetInt("Agreement", 1), 10))
            {
                game.EnterMap();
                // The one-second pause stores the ad timer moment while the culture is German.
                // Switching to en-US before the relaunch makes the stored date text be read under
                // another date format, and AssertNoErrors is the check.
                Engine.Pause(1);
                CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo("en-US");
                game.Relaunch();
                game.RunToTitle();
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void TheBannerShowsFromTheMapAndAnInterstitialFollowsLeavingAStagePastTheSecond()
        {
            using (GameLaunch game = new GameLaunch(localHour: 10))
            {
                // The banner is already visible once stage 2 is running.
                game.StartStage(2);
                Assert.True(BannerView.Visible);
                game.Execute("click MenuManager.OnClickStageEndButton");
                game.Run(4);
                // Leaving stage 2 shows no interstitial.
                Assert.Empty(InterstitialAd.Shown);

                // The popup item button with 3 selects stage 3, and leaving it shows exactly one
                // interstitial while the banner stays up.
                game.Execute("click MenuManager.OnClickedPopupItemButton 3");
                game.Execute("click PlayerInfoManager.OnClickedStageStartButton");
                game.Run(3);
                game.Execute("click MenuManager.OnClickStageEndButton");
                game.Run(4);
                Assert.Single(InterstitialAd.Shown);
                Assert.True(BannerView.Visible);
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void WithAdsRemovedNoBannerOrInterstitialIsShown()
        {
            // With RemoveAds stored as 1, neither the banner nor an interstitial appears, during
            // the stage or after leaving it.
            using (GameLaunch game = new GameLaunch(localHour: 10, storedBefore: () => PlayerPrefs.SetInt("RemoveAds", 1)))
            {
                game.StartStage(7);
                Assert.False(BannerView.Visible);
                game.Execute("click MenuManager.OnClickStageEndButton");
                game.Run(4);
                Assert.Empty(InterstitialAd.Shown);
                Assert.False(BannerView.Visible);
                game.AssertNoErrors();
            }
        }
    }
}
