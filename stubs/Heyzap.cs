// Stand-in for the Heyzap ad service, which is not rebuilt: there is no ad network here. Fetch loads
// nothing, so no video is ever available and Show shows nothing. Only a test's own call may load a
// reward video and, once it is shown, report its result to the listener.
namespace Heyzap
{
    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string state, string tag);

        static bool loaded, shown;
        static AdDisplayListener listener;

        public static void Fetch() { }
        public static bool IsAvailable() => loaded;
        public static void SetDisplayListener(AdDisplayListener displayListener) => listener = displayListener;

        public static void Show()
        {
            shown = loaded;
            loaded = false;
        }

        // For tests only.
        public static void LoadForTest() => loaded = true;

        public static void FinishForTest(string state)
        {
            if (shown) listener?.Invoke(state, "");
            shown = false;
        }
    }

    public static class HZInterstitialAd
    {
        public static void Show() { }
    }
}
