// Stand-in for the UnityEngine.SceneManagement namespace, which DataBaseMgr imports; scenes load through
// Application.LoadLevelAsync.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }
}
