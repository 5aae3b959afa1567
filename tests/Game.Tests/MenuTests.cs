// MainScene from the title to a started stage.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using TextCode = TextMaster.TextCode;

namespace Game.Tests
{
    /// <summary>
    /// Each test owns one GameLaunch inside a using block, so its Dispose runs even when an
    /// assertion throws partway through. The closing AssertNoErrors call means a run must also pass
    /// that check, beyond its own assertions.
    /// </summary>
    public class MenuTests
    {
        [Fact]
        public void LaunchReachesTheTitleScreenWithItsMusic()
        {
            using (GameLaunch game = new GameLaunch())
            {
                // RunToTitle stops once the title menu is up. A finished load leaves the bar full
                // (fillAmount 1) and hidden, with the touch prompt showing in its place.
                game.RunToTitle();
                MenuManager menu = game.Find<MenuManager>();
                Assert.Equal(1f, GameLaunch.Field<Image>(menu, "imageLoadBar").fillAmount);
                Assert.False(GameLaunch.Field<GameObject>(menu, "objLoadBar").activeSelf);
                Assert.True(GameLaunch.Field<GameObject>(menu, "objTouchScreenText").activeInHierarchy);
                AudioSource music = GameLaunch.Field<AudioSource>(game.Find<AudioManager>(), "bgmSource");
                // The title plays the looping clip named mainsound. A started stage plays
                // menumusic instead (see OptionsTests), so this checks the title chose its own
                // clip.
                Assert.Equal("mainsound", music.clip.name);
                Assert.True(music.isPlaying && music.loop);
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void LanguageComesFromTheMachineUntilThePlayerChangesIt()
        {
            // The launch sets the machine culture to ja-JP. With no Language stored yet, the game
            // derives Japanese from it and stores that choice.
            using (GameLaunch game = new GameLaunch("ja-JP"))
            {
                game.RunToTitle();
                TextMaster texts = game.Find<TextMaster>();
                MenuManager menu = game.Find<MenuManager>();
                Text tip = GameLaunch.Field<Text>(menu, "textMainMenuTip");
                // The -1 default tells an absent key apart from a stored enum value, including 0.
                Assert.Equal((int)DataMaster.LanguageType.Japanese, PlayerPrefs.GetInt("Language", -1));
                Assert.Equal(texts.GetText(TextCode.Tip, DataMaster.LanguageType.Japanese), tip.text);

                // The click argument is a language index; the assertions after it show that 9
                // selects German. The choice is stored at once, and the tip is redrawn without a
                // relaunch.
                game.Execute("click MenuManager.OnClickedChangeLang 9");
                Assert.Equal((int)DataMaster.LanguageType.German, PlayerPrefs.GetInt("Language", -1));
                Assert.Equal(texts.GetText(TextCode.Tip, DataMaster.LanguageType.German), tip.text);

                // Relaunch keeps PlayerPrefs, and the machine culture is still ja-JP. German on
                // the loading text therefore shows that the stored choice wins over the machine.
                // RunUntilScene stops in the Title scene so the text is read before the menu
                // replaces it.
                game.Relaunch();
                game.RunUntilScene("Title");
                Assert.Equal("Wird geladen", GameLaunch.Field<Text>(game.Find<Title>(), "textNowLoading").text);
                // The menu's tip must be German as well. texts was found before the relaunch and
                // serves here only to look up the expected string.
                game.RunToTitle();
                Assert.Equal(texts.GetText(TextCode.Tip, DataMaster.LanguageType.German), GameLaunch.Field<Text>(game.Find<MenuManager>(), "textMainMenuTip").text);
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void TappingTheTitleShowsTheMapAndTheGoldBar()
        {
            using (GameLaunch game = new GameLaunch())
            {
                // EnterMap goes past the title tap onto the stage map. There the title UI is
                // switched off and the stage UI is on.
                game.EnterMap();
                MenuManager menu = game.Find<MenuManager>();
                Assert.False(GameLaunch.Field<GameObject>(menu, "objMenuTitleUI").activeSelf);
                Assert.True(GameLaunch.Field<GameObject>(menu, "objMenuStageUI").activeInHierarchy);
                Assert.Equal(500f, GameLaunch.Field<GameObject>(game.Find<PlayerInfoManager>(), "objHeartUI").transform.localPosition.y);
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void DailyBonusIsPaidOnceADayOnItsSevenDayCycle()
        {
            // Hour 10 lies outside the hot-time windows (the hot-time test pays at 13 but not at
            // 10). The only gold here is therefore the daily bonus, which makes the 200 below
            // exact.
            using (GameLaunch game = new GameLaunch(localHour: 10))
            {
                game.EnterMap();
                // The first claim: a hammer, and one of each item as the welcome bonus.
                Assert.Equal(1, PlayerPrefs.GetInt("DailyRewardNum", 0));
                Assert.Equal(GameLaunch.Today, PlayerPrefs.GetInt("DailyRewardTime", 0));
                // Item1 reads 2 and Items 2 to 5 read 1. So Item1 holds the hammer on top of its
                // welcome item: 1 + 1 = 2.
                Assert.Equal(new[] { 2, 1, 1, 1, 1 }, Enumerable.Range(1, 5).Select(i => PlayerPrefs.GetInt("Item" + i, 0)));
                MenuManager menu = game.Find<MenuManager>();
                Assert.True(GameLaunch.Field<GameObject>(menu, "objDailyRewardResultPopup").activeSelf);
                // The result popup opens on the first claim and shows the reward count as "x1".
                Assert.Equal("x1", GameLaunch.Field<Text>(menu, "textDailyReward").text);

                // The same day pays nothing more.
                game.Relaunch();
                // The stored claim day still equals Today, so this EnterMap must neither raise
                // DailyRewardNum nor open the popup again.
                game.EnterMap();
                Assert.Equal(1, PlayerPrefs.GetInt("DailyRewardNum", 0));
                Assert.False(GameLaunch.Field<GameObject>(game.Find<MenuManager>(), "objDailyRewardResultPopup").activeSelf);

                // The next day pays the cycle's second reward, 200 gold.
                PlayerPrefs.SetInt("DailyRewardTime", GameLaunch.Today - 1);
                game.Relaunch();
                game.EnterMap();
                Assert.Equal(2, PlayerPrefs.GetInt("DailyRewardNum", 0));
                Assert.Equal(200, PlayerPrefs.GetInt("Gold", 0));
                Assert.Equal("200", GameLaunch.Field<Text>(game.Find<MenuManager>(), "textDailyReward").text);
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void HotTimeGoldIsPaidOncePerWindowAndDay()
        {
            // storedBefore runs before the launch reads its prefs. Marking today's daily bonus as
            // already claimed keeps it from adding gold, so the 300 is the hot-time payment alone.
            using (GameLaunch game = new GameLaunch(localHour: 13, storedBefore: () =>
            {
                PlayerPrefs.SetInt("DailyRewardNum", 1);
                PlayerPrefs.SetInt("DailyRewardTime", GameLaunch.Today);
            }))
            {
                game.EnterMap();
                Assert.Equal(300, PlayerPrefs.GetInt("Gold", 0));
                // A payment at hour 13 sets HotTimeDayTwo to 1, and the payout popup shows "300".
                Assert.Equal(1, PlayerPrefs.GetInt("HotTimeDayTwo", 0));
                Assert.Equal("300", GameLaunch.Field<Text>(game.Find<PlayerInfoManager>(), "textRewardGoldText").text);

                // Same hour, same day: the relaunch pays nothing more, and gold stays at 300.
                game.Relaunch();
                game.EnterMap();
                Assert.Equal(300, PlayerPrefs.GetInt("Gold", 0));

                // Outside the windows nothing is paid.
                GameLaunch.SetLocalHour(10);
                // Backdating HotTimeDay removes any same-day mark under that key. At hour 10 it is
                // then the hour alone that withholds payment.
                PlayerPrefs.SetInt("HotTimeDay", GameLaunch.Today - 1);
                game.Relaunch();
                game.EnterMap();
                Assert.Equal(300, PlayerPrefs.GetInt("Gold", 0));
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void MapShowsSavedStarsTheReadyStageAndPagesOfEighty()
        {
            using (GameLaunch game = new GameLaunch(storedBefore: () =>
            {
                // Stage 1 is saved with 3 stars and stage 2 with 1, so stage 3 is the first stage
                // without stars.
                PlayerPrefs.SetInt("Stage_1_Star", 3);
                PlayerPrefs.SetInt("Stage_2_Star", 1);
            }))
            {
                game.EnterMap();
                // show returns lines of text. Single requires exactly one of them to begin with
                // "map:" and throws otherwise.
                string map = game.Execute("show").Split('\n').Single(l => l.StartsWith("map:"));
                // Each stage prints its number followed by one asterisk per saved star. The first
                // stage without stars is bracketed, and the stages after it end in #.
                Assert.StartsWith("map: 1*** 2* [3] 4# 5#", map);
                // The line ends at stage 80, so a page holds eighty stages. TrimEnd drops trailing
                // whitespace before the suffix check.
                Assert.EndsWith(" 80#", map.TrimEnd());

                MenuManager menu = game.Find<MenuManager>();
                SlotStage[] slots = GameLaunch.Field<SlotStage[]>(menu, "slotStage");
                // The eighty slots are renumbered as the view scrolls. At 0.9 they hold stages 161
                // to 240, the third page of eighty (2 × 80 + 1 = 161), and the ready-stage effect
                // is off.
                GameLaunch.Field<ScrollRect>(menu, "scrollRect").verticalNormalizedPosition = 0.9f;
                Assert.Equal(161, slots[0].StageNum);
                Assert.Equal(240, slots[79].StageNum);
                Assert.False(GameLaunch.Field<GameObject>(menu, "currentStepEffect").activeSelf);

                // The focus button returns the slots to the page holding the ready stage. Slot 0
                // becomes stage 1 again, and the ready-stage effect turns on.
                game.Execute("click MenuManager.OnClickedFocusButton");
                Assert.Equal(1, slots[0].StageNum);
                Assert.True(GameLaunch.Field<GameObject>(menu, "currentStepEffect").activeSelf);
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void StageInfoShowsTheGoalsOfEachStepAStageTheTableLacksByItsRuleAndRefusesAStagePastTheLast()
        {
            using (GameLaunch game = new GameLaunch())
            {
                game.EnterMap();
                MenuManager menu = game.Find<MenuManager>();
                GameObject popup = GameLaunch.Field<GameObject>(menu, "objInfoPopup");
                // Stage 39 opens on mission step 0, which shows star goals: 10 in the first colour
                // counter and 4500 as the third score threshold.
                game.Execute("click MenuManager.OnClickedPopupItemButton 39");
                Assert.True(popup.activeSelf);
                Assert.Equal("39", GameLaunch.Field<Text>(menu, "textStagePopupLevelNum").text);
                Assert.True(GameLaunch.Field<GameObject>(menu, "objInfoGoalStars").activeSelf);
                Assert.Equal("10", GameLaunch.Field<Text[]>(menu, "textGoalStarsCount")[0].text);
                Assert.Equal("4500", GameLaunch.Field<Text[]>(menu, "textScoreStar")[2].text);

                // Argument 1 switches the popup to mission step 1, whose goal is 4 rocks instead
                // of stars. PlayTests finds the same 4 rocks on the board after step 0 is cleared.
                game.Execute("click MenuManager.OnClickedMissionInfoStepButton 1");
                Assert.False(GameLaunch.Field<GameObject>(menu, "objInfoGoalStars").activeSelf);
                Assert.True(GameLaunch.Field<GameObject>(menu, "objInfoGoalRock").activeSelf);
                Assert.Equal("4", GameLaunch.Field<Text>(menu, "textGoalRockCount").text);

                // 65 is not in the table: it shows stage ((65 - 1) mod 50) + 1 = 15, stars and rocks.
                game.Execute("click MenuManager.OnClickClosePopupButton");
                game.Execute("click MenuManager.OnClickedPopupItemButton 65");
                // The popup shows the stage's own number, 65, even though its goals (5 rocks) come
                // from stage 15.
                Assert.Equal("65", GameLaunch.Field<Text>(menu, "textStagePopupLevelNum").text);
                Assert.True(GameLaunch.Field<GameObject>(menu, "objInfoGoalRock").activeSelf);
                Assert.Equal("5", GameLaunch.Field<Text>(menu, "textGoalRockCount").text);

                game.Execute("click MenuManager.OnClickClosePopupButton");
                Assert.False(popup.activeSelf);
                // The popup was closed just before, so finding it still closed shows that a stage
                // number past the last opens nothing.
                game.Execute("click MenuManager.OnClickedPopupItemButton 2001");
                Assert.False(popup.activeSelf);
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void PlayStartsTheStageWithItsBoardGoalsAndTurns()
        {
            using (GameLaunch game = new GameLaunch())
            {
                game.EnterMap();
                game.Execute("click MenuManager.OnClickedPopupItemButton 7");
                game.Execute("click PlayerInfoManager.OnClickedStageStartButton");
                // ui stays null until Engine.Find first returns a UIManager, and the ?? keeps that
                // first one. "ui &&" uses Unity's Object-to-bool conversion, which is false for
                // null, so the field is not read before then.
                UIManager ui = null;
                bool bannerShown = false;
                // Stepping frame by frame and OR-ing the flag catches the start banner even if it
                // shows for only part of the 600 steps. A single check at the end could miss it.
                for (int i = 0; i < 600; i++)
                {
                    Engine.Step();
                    ui = ui ?? Engine.Find<UIManager>();
                    bannerShown |= ui && GameLaunch.Field<GameObject>(ui, "objStartUI").activeSelf;
                }
                Assert.True(bannerShown);
                Assert.True(game.Find<PlayerInfoManager>().IsGaming);
                DBManager db = game.Find<DBManager>();
                // The ball, turn and star counts are compared with the stage table for stage 7,
                // mission step 0, rather than with fixed numbers.
                Assert.Equal(db.GetBallCount(7, 0), Engine.FindAll<Ball>().Count());
                Assert.Equal(db.GetLimitValue(7, 0).ToString(), GameLaunch.Field<Text>(ui, "textLeftTurn").text);
                Assert.Equal(db.GetStarGoalList(7, 0)[0].ToString(), GameLaunch.Field<Text[]>(ui, "textStarCounts")[0].text);
                // The balls command lists the board with "ball " entries, so a started stage must
                // produce at least one.
                Assert.Contains("ball ", game.Execute("balls"));
                game.AssertNoErrors();
            }
        }
    }
}
