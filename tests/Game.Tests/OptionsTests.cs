// Options, review, share, more games and mail.
using System.Linq;
using IgaworksUnityAOS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using LanguageType = DataMaster.LanguageType;

namespace Game.Tests
{
    public class OptionsTests
    {
        /// <summary>
        /// Returns the bool argument of the last LiveOps.enableService event the plugin recorded.
        /// Last throws InvalidOperationException when no such event exists, so a launch that never
        /// reports its push setting fails the calling test here.
        /// </summary>
        private static bool LastPushSetting()
        {
            return (bool)IgaworksUnityPluginAOS.Events.Last(e => e.name == "LiveOps.enableService").args[0];
        }

        [Fact]
        public void OptionTogglesMuteMusicAndEffectsSwitchPushAndAreKeptOnTheNextLaunch()
        {
            using (GameLaunch game = new GameLaunch())
            {
                game.EnterMap();
                // A first launch stores push as on and tells the push service so.
                Assert.Equal(1, PlayerPrefs.GetInt("EnablePush", -1));
                Assert.True(LastPushSetting());
                // The option popup opens showing music on (the bgmOnSprite) and push on (its mark
                // active).
                game.Execute("click MenuManager.OnClickedOptionButton");
                MenuManager menu = game.Find<MenuManager>();
                ResourceManager sprites = game.Find<ResourceManager>();
                AudioManager audio = game.Find<AudioManager>();
                AudioSource music = GameLaunch.Field<AudioSource>(audio, "bgmSource");
                Assert.True(game.Popup("objOptionPopup").activeSelf);
                Assert.Same(sprites.bgmOnSprite, GameLaunch.Field<Image>(menu, "ImageOptionMusic").sprite);
                Assert.True(game.Popup("objOptionPushMark").activeSelf);

                // Each of the three buttons flips one setting. Afterwards music volume and effect
                // volume are 0, both are stored as float 0, push is stored as int 0, and the push
                // service is told false.
                game.Execute("click MenuManager.OnClickedOptionMusicButton");
                game.Execute("click MenuManager.OnClickedOptionSEButton");
                game.Execute("click MenuManager.OnClickedOptionPushButton");
                Assert.Equal(0f, music.volume);
                Assert.Equal(0f, GameLaunch.Field<float>(audio, "volumeSE"));
                Assert.Same(sprites.bgmOffSprite, GameLaunch.Field<Image>(menu, "ImageOptionMusic").sprite);
                Assert.Same(sprites.SEOffSprite, GameLaunch.Field<Image>(menu, "ImageOptionSE").sprite);
                Assert.False(game.Popup("objOptionPushMark").activeSelf);
                Assert.False(LastPushSetting());
                // MusicOn and SEOn are stored with SetFloat, while EnablePush uses SetInt. Each
                // must be read with the matching getter.
                Assert.Equal(new[] { 0f, 0f }, new[] { PlayerPrefs.GetFloat("MusicOn", -1), PlayerPrefs.GetFloat("SEOn", -1) });
                Assert.Equal(0, PlayerPrefs.GetInt("EnablePush", -1));

                // The next launch plays the title music muted, effects silent, push off.
                IgaworksUnityPluginAOS.Events.Clear();
                game.Relaunch();
                game.RunToTitle();
                audio = game.Find<AudioManager>();
                music = GameLaunch.Field<AudioSource>(audio, "bgmSource");
                // Muted music keeps playing at volume 0 rather than stopping. The effects flag and
                // the push service both come back off from the stored values.
                Assert.True(music.isPlaying);
                Assert.Equal(0f, music.volume);
                Assert.False(audio.IsSEOn);
                Assert.False(LastPushSetting());
                game.Execute("click MenuManager.OnClickedOptionButton");
                sprites = game.Find<ResourceManager>();
                // The sprite is compared against the ResourceManager found in this launch. sprites
                // was fetched again after the relaunch for that reason.
                Assert.Same(sprites.SEOffSprite, GameLaunch.Field<Image>(game.Find<MenuManager>(), "ImageOptionSE").sprite);
                Assert.False(game.Popup("objOptionPushMark").activeSelf);

                // Turning music back on sets volume 1 and stores 1. Turning push on reports true
                // to the push service. music refers to the source fetched after the relaunch.
                game.Execute("click MenuManager.OnClickedOptionMusicButton");
                game.Execute("click MenuManager.OnClickedOptionPushButton");
                Assert.Equal(1f, music.volume);
                Assert.Equal(1f, PlayerPrefs.GetFloat("MusicOn", -1));
                Assert.True(LastPushSetting());
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void MusicStoredOffStaysMutedInAStageAndThePauseToggleTurnsItOn()
        {
            // MusicOn is stored as 0 before the first launch. Stage 7 then starts menumusic
            // playing, but at volume 0.
            using (GameLaunch game = new GameLaunch(storedBefore: () => PlayerPrefs.SetFloat("MusicOn", 0f)))
            {
                game.StartStage(7);
                AudioSource music = GameLaunch.Field<AudioSource>(game.Find<AudioManager>(), "bgmSource");
                Assert.Equal("menumusic", music.clip.name);
                Assert.True(music.isPlaying);
                Assert.Equal(0f, music.volume);

                game.Execute("click GameMaster.OnClickedPauseButton");
                // Run(0.5) gives the pause popup time to open before the music mark on MenuManager
                // is read. That mark still shows the off sprite from the stored setting.
                game.Run(0.5);
                Image mark = GameLaunch.Field<Image>(game.Find<MenuManager>(), "ImageOptionMusic");
                Assert.Same(game.Find<ResourceManager>().bgmOffSprite, mark.sprite);
                // Toggling from the pause popup unmutes the running stage music and swaps the mark
                // to the on sprite.
                game.Execute("click MenuManager.OnClickedOptionMusicButton");
                Assert.Equal(1f, music.volume);
                Assert.Same(game.Find<ResourceManager>().bgmOnSprite, mark.sprite);
                game.AssertNoErrors();
            }
        }

        // From the map: opens the stage's goals and starts it; a tutorial's page is tapped away.
        private static GameMaster PlayFromMap(GameLaunch game, int stage, bool tutorial = false)
        {
            // The stage number goes as the click argument, which opens that stage's goals popup
            // before Start is pressed.
            game.Execute("click MenuManager.OnClickedPopupItemButton " + stage);
            game.Execute("click PlayerInfoManager.OnClickedStageStartButton");
            if (tutorial)
            {
                // Seven seconds lets the tutorial page appear before its frame button is tapped.
                // RunUntilPlayable then waits until the board takes input and returns its
                // GameMaster.
                game.Run(7);
                game.Execute("click GameMaster.OnClickedTutoFrameButton");
            }
            return game.RunUntilPlayable();
        }

        // Clears the stage and presses Next on the clear popup.
        private static void ClearAndNext(GameLaunch game, GameMaster master)
        {
            game.PlayToClear(master, longest: 9);
            // Run(8) lets the clear sequence reach its popup, which is asserted before Next is
            // pressed. Run(2) then lets Next hand control back to the map menu before callers
            // check popups.
            game.Run(8);
            Assert.True(GameLaunch.Field<GameObject>(game.Find<UIManager>(), "objClearPopup").activeSelf);
            game.Execute("click GameMaster.OnClickedNextStageButton");
            game.Run(2);
        }

        private static void AssertStageInfo(GameLaunch game, int stage)
        {
            // Asserts that the goals popup is open and titled with the given stage number.
            Assert.True(game.Popup("objInfoPopup").activeSelf);
            Assert.Equal(stage.ToString(), GameLaunch.Field<Text>(game.Find<MenuManager>(), "textStagePopupLevelNum").text);
        }

        [Fact]
        public void ReviewIsAskedBeforeStageSevenRatingOpensTheStoreAndStopsAsking()
        {
            // A star on stage 5 makes 6 the ready stage. Clearing 6 from the map then makes Next
            // lead towards stage 7, and stage 6 begins with a tutorial page.
            using (GameLaunch game = new GameLaunch(storedBefore: () => PlayerPrefs.SetInt("Stage_5_Star", 1)))
            {
                game.EnterMap();
                ClearAndNext(game, PlayFromMap(game, 6, tutorial: true));
                // Before stage 7, the rating popup opens instead of the goals, and ReviewCounter
                // is 1.
                Assert.True(game.Popup("objEventPopup").activeSelf);
                Assert.False(game.Popup("objInfoPopup").activeSelf);
                Assert.Equal(1, PlayerPrefs.GetInt("ReviewCounter", 0));

                game.Execute("click MenuManager.OnClickedReviewOKButton");
                Assert.StartsWith("market://details?id=", Engine.OpenedUrls.Single());
                Assert.Equal(1, PlayerPrefs.GetInt("ReviewCheckTotal", 0));
                // Later goes on to the next stage's goals.
                game.Execute("click MenuManager.OnClickedCloseReviewPopup");
                Assert.False(game.Popup("objEventPopup").activeSelf);
                AssertStageInfo(game, 7);

                // Rated: even the tenth Next opens the goals at once.
                PlayerPrefs.SetInt("ReviewCounter", 10);
                game.Relaunch();
                ClearAndNext(game, game.StartStage(7));
                Assert.False(game.Popup("objEventPopup").activeSelf);
                AssertStageInfo(game, 8);
                Assert.Equal(1, PlayerPrefs.GetInt("ReviewCounter", 0));
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void ReviewIsAskedOnEveryTenthNext()
        {
            // Starting from 9, the first Next raises the counter to 10 without the popup. The Next
            // after that is the one that asks, and it resets the counter to 1.
            using (GameLaunch game = new GameLaunch(storedBefore: () => PlayerPrefs.SetInt("ReviewCounter", 9)))
            {
                ClearAndNext(game, game.StartStage(7));
                Assert.False(game.Popup("objEventPopup").activeSelf);
                AssertStageInfo(game, 8);
                Assert.Equal(10, PlayerPrefs.GetInt("ReviewCounter", 0));

                // Leaving the stage and waiting 4 s brings the map back, and PlayFromMap starts
                // from there.
                game.Execute("click MenuManager.OnClickStageEndButton");
                game.Run(4);
                ClearAndNext(game, PlayFromMap(game, 7));
                Assert.True(game.Popup("objEventPopup").activeSelf);
                Assert.Equal(1, PlayerPrefs.GetInt("ReviewCounter", 0));
                game.AssertNoErrors();
            }
        }

        private static string SharedText()
        {
            // A share starts an Android chooser activity wrapping a SEND intent of type
            // text/plain. The shared words are that intent's text extra, read from the most
            // recently started activity.
            AndroidJavaObject chooser = AndroidJavaObject.StartedActivities.Last();
            Assert.Equal("android.intent.action.CHOOSER", chooser.Get("action"));
            AndroidJavaObject intent = (AndroidJavaObject)chooser.Get("android.intent.extra.INTENT");
            Assert.Equal("android.intent.action.SEND", intent.Get("action"));
            Assert.Equal("text/plain", intent.Get("type"));
            return (string)intent.Get("android.intent.extra.TEXT");
        }

        [Fact]
        public void ShareHandsTheDeviceATextInThePlayersLanguage()
        {
            using (GameLaunch game = new GameLaunch())
            {
                game.EnterMap();
                game.Execute("click MenuManager.OnClickedSharedButton");
                // Run(0.1) lets the share start its activity before it is read.
                game.Run(0.1);
                string english = SharedText();
                // Each language's text ends with the same link on a line of its own.
                Assert.EndsWith("\nhttp://onelink.to/xzyqjy", english);

                game.Execute("click MenuManager.OnClickedChangeLang " + (int)LanguageType.Japanese);
                game.Execute("click MenuManager.OnClickedSharedButton");
                game.Run(0.1);
                string japanese = SharedText();
                Assert.NotEqual(english, japanese);
                Assert.EndsWith("\nhttp://onelink.to/xzyqjy", japanese);

                // A language without its own text shares the English one.
                game.Execute("click MenuManager.OnClickedChangeLang " + (int)LanguageType.German);
                game.Execute("click MenuManager.OnClickedSharedButton");
                game.Run(0.1);
                Assert.Equal(english, SharedText());
                // Each share click starts one activity, so three clicks give three.
                Assert.Equal(3, AndroidJavaObject.StartedActivities.Count);
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void VideoSharePaysOnceAndHidesItsButtonForGood()
        {
            // Hour 10 keeps hot-time gold out of the balance that the 2000 is measured against.
            using (GameLaunch game = new GameLaunch(localHour: 10))
            {
                game.EnterMap();
                int gold = PlayerPrefs.GetInt("Gold", 0);
                Assert.True(game.Popup("objMovieShareButton").activeSelf);
                game.Execute("click MenuManager.OnClickedShowMovieShareButton");
                Assert.True(GameLaunch.Field<GameObject>(game.Find<PlayerInfoManager>(), "objFacebookSharePopup").activeSelf);
                // Sharing opens a sharer URL, closes the share popup and hides the button at once.
                // The gold is not paid yet.
                game.Execute("click MenuManager.OnClickedMovieShareButton");
                string english = Engine.OpenedUrls.Single();
                Assert.StartsWith("https://www.facebook.com/sharer/sharer.php?u=https://www.facebook.com/", english);
                Assert.False(GameLaunch.Field<GameObject>(game.Find<PlayerInfoManager>(), "objFacebookSharePopup").activeSelf);
                Assert.False(game.Popup("objMovieShareButton").activeSelf);
                Assert.Equal(gold, PlayerPrefs.GetInt("Gold", 0));

                // The payment comes after a delay: 2.5 s later gold is up 2000, MovieShareCount is
                // 1, and the payout text reads "2000".
                game.Run(2.5);
                Assert.Equal(gold + 2000, PlayerPrefs.GetInt("Gold", 0));
                Assert.Equal(1, PlayerPrefs.GetInt("MovieShareCount", 0));
                Assert.Equal("2000", GameLaunch.Field<Text>(game.Find<PlayerInfoManager>(), "textRewardGoldText").text);

                game.Relaunch();
                game.EnterMap();
                // A stored MovieShareCount of 1 keeps the button hidden on the next launch.
                Assert.False(game.Popup("objMovieShareButton").activeSelf);

                // A Japanese player who has not shared yet is sent to the Japanese video.
                PlayerPrefs.SetInt("MovieShareCount", 0);
                PlayerPrefs.SetInt("Language", (int)LanguageType.Japanese);
                game.Relaunch();
                game.EnterMap();
                game.Execute("click MenuManager.OnClickedShowMovieShareButton");
                game.Execute("click MenuManager.OnClickedMovieShareButton");
                string japanese = Engine.OpenedUrls.Single();
                Assert.StartsWith("https://www.facebook.com/sharer/sharer.php?u=https://www.facebook.com/", japanese);
                // Both links use the same sharer prefix but point at different targets.
                Assert.NotEqual(english, japanese);
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void MoreGamesAndMailOpenTheStorePageAndTheSupportAddress()
        {
            using (GameLaunch game = new GameLaunch())
            {
                game.EnterMap();
                game.Execute("click MenuManager.OnClickedMoreGameButton");
                game.Execute("click MenuManager.OnClickedMoreGameFacebookButton");
                game.Execute("click MenuManager.OnClickedMailButton");
                // Three clicks open three URLs. Both more-games buttons open the same developer
                // page on the store, and the mail button opens a mailto URL with a fixed subject
                // and an empty body.
                Assert.Equal(3, Engine.OpenedUrls.Count);
                Assert.StartsWith("https://play.google.com/store/apps/dev?id=", Engine.OpenedUrls[0]);
                Assert.Equal(Engine.OpenedUrls[0], Engine.OpenedUrls[1]);
                Assert.Equal("mailto:support@fruitgame.example?subject=Subject&body=", Engine.OpenedUrls[2]);
                game.AssertNoErrors();
            }
        }
    }
}
