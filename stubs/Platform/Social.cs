// Stand-in for UnityEngine's Social: the platform's achievement screen is only printed.
namespace UnityEngine
{
    public static class Social
    {
        public static void ShowAchievementsUI()
        {
            Engine.Log("ShowAchievementsUI");
        }
    }
}
