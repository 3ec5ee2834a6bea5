// Stand-in for the Unity engine: scene loading by name. The load takes effect at the end of the
// frame; the scenes themselves are built by what the start registered with Engine.RegisterScene.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.RequestLoad(sceneName); }
    }
}
