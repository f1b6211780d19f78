// A stand-in for the Unity engine runtime, made for this project: scenes are built in code by the
// host, which registers a builder for each, in build order.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }

        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>
        /// The load takes effect at the end of the frame.
        /// </summary>
        public static void LoadScene (string sceneName)
        {
            Host.pendingScene = Host.scenes.FindIndex (s => s.Key == sceneName);
        }

        public static void LoadScene (int sceneBuildIndex)
        {
            Host.pendingScene = sceneBuildIndex;
        }

        public static Scene GetActiveScene ()
        {
            return new Scene { name = Host.scenes[Host.activeScene].Key, buildIndex = Host.activeScene };
        }
    }
}
