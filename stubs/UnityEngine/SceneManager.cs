// Stand-in for UnityEngine.SceneManagement: the active scene, and LoadScene, which records the
// scene it makes active and destroys the objects not kept by DontDestroyOnLoad (no scene content
// is loaded: engine scenes are not rebuilt).
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static Scene _active;

        /// <summary>
        /// How many scene loads were asked for.
        /// </summary>
        public static int loadCount;

        public static Scene GetActiveScene()
        {
            return _active;
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Load(new Scene { buildIndex = sceneBuildIndex, name = sceneBuildIndex.ToString() });
        }

        public static void LoadScene(string sceneName)
        {
            Load(new Scene { buildIndex = -1, name = sceneName });
        }

        private static void Load(Scene scene)
        {
            Debug.Log("SceneManager.LoadScene " + scene.name);
            loadCount++;
            foreach (GameObject go in GameObject.all.ToArray())
            {
                if (!go.destroyed && !go.isAsset && !go.keptOnLoad && go.transform.parent == null)
                {
                    Object.DestroyImmediate(go);
                }
            }
            _active = scene;
        }
    }
}
