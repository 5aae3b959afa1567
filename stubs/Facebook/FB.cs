// Stand-in for the Facebook SDK's FB (namespace Facebook.Unity): Init initialises at once and calls
// its callback; ActivateApp, the app-activation event, is counted for the tests.
namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        // Stand-in only: how many app activations were sent, for the tests to read.
        public static int ActivateAppCount { get; private set; }

        // The SDK hides the game only behind its own dialogs, and this stand-in shows none, so
        // onHideUnity is never called.
        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null)
        {
            IsInitialized = true;
            if (onInitComplete != null)
                onInitComplete();
        }

        public static void ActivateApp()
        {
            ActivateAppCount++;
        }

        // Stand-in only: a test calls this to start clean: not initialised, nothing counted.
        public static void Reset()
        {
            IsInitialized = false;
            ActivateAppCount = 0;
        }

        // A device restart ends the SDK's process: it must be initialised again.
        internal static void Restart()
        {
            IsInitialized = false;
        }
    }
}
