// The launch from the first scene through Title to MainScene, and the consent that
// Title asks for by the device's country.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each test gives GameLaunch a culture name that sets the country and language Title sees.
    /// Preferences to store before launch may follow it.
    /// </summary>
    public class LaunchTests
    {
        [Fact]
        public void FirstSceneStoresTheRatioAndTitleLoadsMainScene()
        {
            using (GameLaunch game = new GameLaunch("en-US"))
            {
                game.RunUntilScene("Title");
                // The ratio is width over height for 1920 by 1080, compared to four decimal
                // places. Neither consent frame is shown for en-US.
                Assert.Equal(1920f / 1080f, PlayerPrefs.GetFloat("DisplayRatio", 0f), 4);
                Title title = game.Find<Title>();
                // The bar is taken before the scene switch and checked after it, so its last fill
                // is what is compared.
                Image bar = GameLaunch.Field<Image>(title, "imageLoadingBar");
                Assert.Equal("Loading", GameLaunch.Field<Text>(title, "textNowLoading").text);
                Assert.False(GameLaunch.Field<GameObject>(title, "objGDPRFrame").activeSelf);
                Assert.False(GameLaunch.Field<GameObject>(title, "objAgreementFrame").activeSelf);

                game.RunUntilScene("MainScene");
                // The bar shows half the load's progress; the load ends at 0.9 before the switch.
                Assert.Equal(0.45f, bar.fillAmount, 3);
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void EuropeanCountryWaitsForTheGdprButton()
        {
            using (GameLaunch game = new GameLaunch("de-DE"))
            {
                game.RunUntilScene("Title");
                Title title = game.Find<Title>();
                Assert.True(GameLaunch.Field<GameObject>(title, "objGDPRFrame").activeInHierarchy);
                // While Agreement is 0, five Run steps pass without Title moving on.
                game.Run(5);
                Assert.Equal("Title", Engine.ActiveScene);
                Assert.Equal(0, PlayerPrefs.GetInt("Agreement", 0));

                // The GDPR button stores Agreement 1 and hides the frame at once, and the load
                // then reaches MainScene.
                game.Host.Execute("click Title.OnClickedGDPROKButton");
                Assert.Equal(1, PlayerPrefs.GetInt("Agreement", 0));
                Assert.False(GameLaunch.Field<GameObject>(title, "objGDPRFrame").activeSelf);
                game.RunUntilScene("MainScene");
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void KoreaNeedsBothAgreementMarksAtOnce()
        {
            using (GameLaunch game = new GameLaunch("ko-KR"))
            {
                game.RunUntilScene("Title");
                Title title = game.Find<Title>();
                GameObject[] marks = GameLaunch.Field<GameObject[]>(title, "objAgreementMarks");
                Assert.True(GameLaunch.Field<GameObject>(title, "objAgreementFrame").activeInHierarchy);
                Assert.Equal("로딩 중", GameLaunch.Field<Text>(title, "textNowLoading").text);

                // A second click on mark 0 turns it back off, so clicking twice does not count as
                // consent.
                title.OnClickedAgreementOKButton(0);
                title.OnClickedAgreementOKButton(0);
                Assert.False(marks[0].activeSelf);
                // With only mark 1 on, three steps pass with no consent and no change of scene.
                title.OnClickedAgreementOKButton(1);
                game.Run(3);
                Assert.Equal("Title", Engine.ActiveScene);
                Assert.Equal(0, PlayerPrefs.GetInt("Agreement", 0));

                // Mark 0 turned on while mark 1 is already on stores Agreement 1 and lets the load
                // continue.
                title.OnClickedAgreementOKButton(0);
                Assert.Equal(1, PlayerPrefs.GetInt("Agreement", 0));
                game.RunUntilScene("MainScene");
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void StoredConsentIsNotAskedAgainAndTheCaptionFollowsTheLanguage()
        {
            // A stored Agreement of 1 skips the GDPR frame even for de-DE, and the stored
            // Language, not the culture, sets the caption.
            using (GameLaunch game = new GameLaunch("de-DE", () =>
            {
                PlayerPrefs.SetInt("Agreement", 1);
                PlayerPrefs.SetInt("Language", (int)DataMaster.LanguageType.Japanese);
            }))
            {
                game.RunUntilScene("Title");
                Title title = game.Find<Title>();
                Assert.False(GameLaunch.Field<GameObject>(title, "objGDPRFrame").activeSelf);
                Assert.Equal("ロード中", GameLaunch.Field<Text>(title, "textNowLoading").text);
                game.RunUntilScene("MainScene");
                game.AssertNoErrors();
            }
        }
    }
}
