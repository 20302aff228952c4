// Stand-in for the Unity engine's UI text and scene loading: only what the game scripts call.
using System.Linq;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        private static Scene _activeScene;

        public static Scene GetActiveScene() => _activeScene;

        /// <summary>
        /// Unloads every object not kept with DontDestroyOnLoad; the scenes' own objects are built by the host.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Host.objects.Where(g => !g.kept).ToList().ForEach(Object.Destroy);
            _activeScene.buildIndex = sceneBuildIndex;
        }
    }
}
