// Stand-in for the Igaworks Android plugin (namespace IgaworksUnityAOS): Adbrix analytics, Common
// sessions and LiveOps notices. The plugin and LiveOps initialise at once; every other call is
// recorded as an event, its name and arguments, in Events for the tests to read. Nothing is sent.
using System.Collections.Generic;

namespace IgaworksUnityAOS
{
    public static class IgaworksUnityPluginAOS
    {
        // Stand-in only: the calls that would have gone to Igaworks, as ("Adbrix.retention",
        // [activityName, subActivityName]) and so on. Like sent events, they outlive a device
        // restart (Engine.Reset); Reset empties them.
        public static readonly List<(string name, object[] args)> Events = new List<(string name, object[] args)>();

        // Stand-in only: whether InitPlugin and LiveOps.initialize were called.
        public static bool IsInitialized { get; private set; }
        public static bool IsLiveOpsInitialized { get; private set; }

        public static void InitPlugin()
        {
            IsInitialized = true;
        }

        // Stand-in only: a test calls this to start clean: not initialised, no events.
        public static void Reset()
        {
            Events.Clear();
            Restart();
        }

        // A device restart ends the plugin's process: it must be initialised again.
        internal static void Restart()
        {
            IsInitialized = false;
            IsLiveOpsInitialized = false;
        }

        private static void Record(string name, params object[] args)
        {
            Events.Add((name, args));
        }

        public static class Adbrix
        {
            public enum Currency
            {
                KR_KRW
            }

            public static void firstTimeExperience(string name)
            {
                Record("Adbrix.firstTimeExperience", name);
            }

            public static void purchase(string orderId, string productId, string productName, double price, int quantity, Currency currency, string category)
            {
                Record("Adbrix.purchase", orderId, productId, productName, price, quantity, currency, category);
            }

            public static void retention(string activityName, string subActivityName)
            {
                Record("Adbrix.retention", activityName, subActivityName);
            }
        }

        public static class Common
        {
            public static void endSession()
            {
                Record("Common.endSession");
            }

            public static void setUserId(string userId)
            {
                Record("Common.setUserId", userId);
            }

            public static void startSession()
            {
                Record("Common.startSession");
            }
        }

        public static class LiveOps
        {
            public static void enableService(bool enable)
            {
                Record("LiveOps.enableService", enable);
            }

            public static void initialize()
            {
                IsLiveOpsInitialized = true;
            }

            public static void requestPopupResource()
            {
                Record("LiveOps.requestPopupResource");
            }

            public static void resume()
            {
                Record("LiveOps.resume");
            }

            public static void showPopUp(string popupSpaceKey)
            {
                Record("LiveOps.showPopUp", popupSpaceKey);
            }
        }
    }
}
