// Starts the game as the program does (the play scene builder and its frame loop) on a fresh
// device with its own PlayerPrefs file and the given locale, and gives the tests its parts.
using System;
using System.Globalization;
using System.IO;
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

        // storedBefore sets the PlayerPrefs that an earlier run left on the device.
        public GameLaunch(string locale = "en-US", Action storedBefore = null)
        {
            CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo(locale);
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

        public void Run(double seconds)
        {
            Engine.Run(seconds);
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

        public void AssertNoErrors()
        {
            Assert.Empty(Engine.Errors);
        }

        public void Dispose()
        {
            CultureInfo.CurrentCulture = culture;
            CultureInfo.CurrentUICulture = uiCulture;
            File.Delete(prefsPath);
        }
    }
}
