// Stand-ins for UnityEngine.Application, Screen, QualitySettings, SleepTimeout, Time and Debug.
// A device's facts come from this machine: the language from the process culture, the screen
// size, dpi and version from Engine's settings. OpenURL records the address it was given.
using System.Globalization;

namespace UnityEngine
{
    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;

        public static string version
        {
            get { return Engine.AppVersion; }
        }

        public static SystemLanguage systemLanguage
        {
            get { return LanguageOf(CultureInfo.CurrentUICulture); }
        }

        /// <summary>
        /// Languages not listed here give Unknown in this stub, where Unity names them, as Dutch or
        /// Polish.
        /// </summary>
        private static SystemLanguage LanguageOf(CultureInfo culture)
        {
            switch (culture.TwoLetterISOLanguageName)
            {
                case "ko": return SystemLanguage.Korean;
                case "ja": return SystemLanguage.Japanese;
                case "ar": return SystemLanguage.Arabic;
                case "zh":
                    return culture.Name.Contains("Hant") || culture.Name.EndsWith("TW") || culture.Name.EndsWith("HK")
                        ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                case "fr": return SystemLanguage.French;
                case "de": return SystemLanguage.German;
                case "id": return SystemLanguage.Indonesian;
                case "it": return SystemLanguage.Italian;
                case "pt": return SystemLanguage.Portuguese;
                case "ru": return SystemLanguage.Russian;
                case "es": return SystemLanguage.Spanish;
                case "th": return SystemLanguage.Thai;
                case "vi": return SystemLanguage.Vietnamese;
                case "en": return SystemLanguage.English;
            }
            return SystemLanguage.Unknown;
        }

        public static void OpenURL(string url)
        {
            // Only records the address; nothing is opened, unlike Unity.
            Engine.OpenedUrls.Add(url);
        }

        // Asks to quit at the end of the frame; OnApplicationQuit may still cancel it.
        public static void Quit()
        {
            Engine.quitRequested = true;
        }

        public static void CancelQuit()
        {
            Engine.quitCancelled = true;
        }
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
        Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian,
        Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian,
        Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified,
        ChineseTraditional, Unknown
    }

    public static class Screen
    {
        public static int width { get { return Engine.ScreenWidth; } }
        public static int height { get { return Engine.ScreenHeight; } }
        public static float dpi { get { return Engine.ScreenDpi; } }
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
    }

    public static class Time
    {
        /// <summary>
        /// Read-only in this stub, unlike Unity, where a game can set it.
        /// </summary>
        public static float fixedDeltaTime { get { return (float)Engine.FrameStep; } }
    }

    public static class Debug
    {
        /// <summary>
        /// Messages go to Engine.Log rather than to the Unity console.
        /// </summary>
        public static void Log(object message) { Engine.Log.Add(message?.ToString()); }
        public static void LogWarning(object message) { Engine.Log.Add("warning: " + message); }
        public static void LogError(object message) { Engine.Log.Add("error: " + message); }
    }
}
