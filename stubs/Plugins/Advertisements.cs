// Stand-in for UnityEngine.Advertisements (Unity Ads): an ad "shows" at once and reports Advertisement.NextResult.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Finished, Skipped }

    public class ShowOptions
    {
        public bool pause;
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        // The result the next ad reports; tests may set it. Back to Finished on Engine.OnReset.
        public static ShowResult NextResult = ShowResult.Finished;

        static Advertisement()
        {
            Engine.OnReset += () => NextResult = ShowResult.Finished;
        }

        public static bool isSupported { get { return true; } }

        public static bool isReady() { return true; }

        public static void Initialize(string appId, bool testMode)
        {
            Engine.Log("Advertisement.Initialize " + appId);
        }

        public static void Show(string zoneId, ShowOptions options)
        {
            Engine.Log("Advertisement.Show " + zoneId + " -> " + NextResult);
            options?.resultCallback?.Invoke(NextResult);
        }
    }
}
