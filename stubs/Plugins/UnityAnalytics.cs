// Stand-in for UnityEngine.Cloud.Analytics: starting the SDK is printed.
namespace UnityEngine.Cloud.Analytics
{
    public static class UnityAnalytics
    {
        public static void StartSDK(string appId)
        {
            Engine.Log("UnityAnalytics.StartSDK " + appId);
        }
    }
}
