// Plain stand-in for the Unity engine: loading the scene that the host registered.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>At the end of the frame every object goes and the scene's building code runs again.</summary>
        public static void LoadScene(string sceneName) => Host.sceneToLoad = sceneName;
        public static Scene GetActiveScene() => new Scene { name = Host.activeScene };
    }
}
