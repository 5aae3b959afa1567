// Starts the game as the program does (the play scene builder and its frame loop) on a fresh
// device with its own PlayerPrefs file and the given locale, and gives the tests its parts.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Play;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public sealed class GameLaunch : IDisposable
    {
        private readonly CultureInfo culture = CultureInfo.CurrentCulture;
        private readonly CultureInfo uiCulture = CultureInfo.CurrentUICulture;
        private readonly string prefsPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N") + ".json");

        public Host Host { get; } = new Host();

        // The stages started so far, each on a board of its own seed (Board.StartStage).
        public int StagesStarted { get; set; }

        // storedBefore sets the PlayerPrefs that an earlier run left on the device.
        public GameLaunch(string locale = "en-US", Action storedBefore = null, int localHour = -1)
        {
            CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo(locale);
            SetLocalHour(localHour);
            ResetServices();
            Engine.PrefsPath = prefsPath;
            Engine.Reset();
            if (storedBefore != null)
            {
                storedBefore();
                PlayerPrefs.Save();
            }
            Host.Start();
        }

        // Stores prefs as an earlier run of the game would have, then the next launch reads them.
        public void Relaunch()
        {
            PlayerPrefs.Save();
            Host.Start();
        }

        // The outside services start empty: no account records, no cloud, no server data.
        private static void ResetServices()
        {
            GooglePlayGames.PlayGamesPlatform.Reset();
            Facebook.Unity.FB.Reset();
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Reset();
            UnityEngine.Purchasing.IAPButton.IAPButtonStoreManager.Reset();
            UnityEngine.Monetization.Monetization.Reset();
            GoogleMobileAds.Api.BannerView.Reset();
            GoogleMobileAds.Api.InterstitialAd.Reset();
            Mintegral.Reset();
            DsHttpsObject.Server.Reset();
        }

        // The device's clock reads the given local hour (its time zone is chosen so), or the
        // machine's own time for -1.
        public static void SetLocalHour(int hour)
        {
            string zone = null;
            if (hour >= 0)
            {
                int offset = (hour - DateTime.UtcNow.Hour + 24) % 24;
                if (offset > 14)
                    offset -= 24;
                zone = offset == 0 ? "Etc/GMT" : "Etc/GMT" + (offset > 0 ? "-" : "+") + Math.Abs(offset);
            }
            Environment.SetEnvironmentVariable("TZ", zone);
            TimeZoneInfo.ClearCachedData();
        }

        public static int Today
        {
            get { return int.Parse(DateTime.Now.ToString("yyyyMMdd", CultureInfo.InvariantCulture)); }
        }

        public string Execute(string command)
        {
            return Host.Execute(command);
        }

        // Runs until MenuManager shows the title screen's button.
        public void RunToTitle()
        {
            RunUntilScene("MainScene");
            GameObject button = Popup("objTitleButton");
            RunUntil(() => button.activeInHierarchy);
        }

        // From the title to the stage map, as a tap on the title does.
        public void EnterMap()
        {
            RunToTitle();
            Execute("click MenuManager.OnClickTitleButton");
            Run(3);
        }

        public void Run(double seconds)
        {
            Engine.Run(seconds);
        }

        // Runs frames until `done`, for `seconds` at most.
        public static void RunUntil(Func<bool> done, double seconds = 10)
        {
            for (double t = 0; t < seconds && !done(); t += Engine.FrameStep)
                Engine.Step();
            Assert.True(done());
        }

        public void RunUntilScene(string scene, double maxSeconds = 5)
        {
            for (double t = 0; Engine.ActiveScene != scene && t < maxSeconds; t += Engine.FrameStep)
                Engine.Step();
            Assert.Equal(scene, Engine.ActiveScene);
            // The new scene's scripts start on the next frame.
            Engine.Step();
        }

        public T Find<T>() where T : Component
        {
            T found = Engine.Find<T>();
            Assert.NotNull(found);
            return found;
        }

        public static T Field<T>(object target, string name)
        {
            return SceneBuilder.Get<T>(target, name);
        }

        // An object that MenuManager holds in a field (a popup, a frame).
        public GameObject Popup(string field)
        {
            return Field<GameObject>(Find<MenuManager>(), field);
        }

        // Whether MenuManager's popup or text in a field is on screen.
        public bool Shown(string field)
        {
            object value = Field<object>(Find<MenuManager>(), field);
            return (value is Component c ? c.gameObject : (GameObject)value).activeInHierarchy;
        }

        public string Text(string field)
        {
            return Field<UnityEngine.UI.Text>(Find<MenuManager>(), field).text;
        }

        // The player's items, Item1 to Item5.
        public static int[] Items()
        {
            return Enumerable.Range(1, 5).Select(i => PlayerPrefs.GetInt("Item" + i, 0)).ToArray();
        }

        public void AssertNoErrors()
        {
            Assert.Empty(Engine.Errors);
        }

        public void Dispose()
        {
            CultureInfo.CurrentCulture = culture;
            CultureInfo.CurrentUICulture = uiCulture;
            SetLocalHour(-1);
            File.Delete(prefsPath);
        }
    }
}
