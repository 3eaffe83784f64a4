// Stand-in for UnityEngine's Resources: there are no loaded assets to unload.
namespace UnityEngine
{
    public static class Resources
    {
        public static void UnloadUnusedAssets() { }
    }
}
