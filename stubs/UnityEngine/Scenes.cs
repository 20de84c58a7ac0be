// Stand-in for UnityEngine.SceneManagement and AsyncOperation: scenes are the builders that the
// host registers, in build order. A load takes effect at the end of the frame; an asynchronous one
// holds at progress 0.9 while allowSceneActivation is false. A scene registered outside the build
// loads only while a loaded AssetBundle holds it.
using System.Linq;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal int buildIndex;
        public bool allowSceneActivation = true;
        public float progress;
        public bool isDone;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public Scene(string name, int buildIndex)
        {
            this.name = name;
            this.buildIndex = buildIndex;
        }

        public string name { get; }
        public int buildIndex { get; }
    }

    public static class SceneManager
    {
        internal static Scene active;

        public static Scene GetActiveScene() { return active; }

        public static void LoadScene(string sceneName) { LoadSceneAsync(sceneName); }

        public static void LoadScene(int buildIndex) { LoadSceneAsync(Engine.scenes[buildIndex].name); }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            int index = Engine.scenes.FindIndex(s => s.name == sceneName);
            if (index < 0 || !Engine.scenes[index].inBuild && !AssetBundle.loaded.Any(b => b.scenes.Contains(sceneName)))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded: it is not in the build and no loaded AssetBundle holds it");
                return null;
            }
            var op = new AsyncOperation { buildIndex = index };
            Engine.loads.Add(op);
            return op;
        }
    }
}
