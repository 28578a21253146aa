// Stand-in for UnityEngine.SceneManagement: a scene is loaded by name at the start of the next frame by the
// builder the host registered for it; LoadSceneAsync reports 0.9 until allowSceneActivation.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        bool allow = true;
        internal string sceneName;
        public bool isDone { get; internal set; }
        public float progress { get { return isDone ? 1f : 0.9f; } }
        public bool allowSceneActivation
        {
            get { return allow; }
            set { allow = value; if (value && !isDone) SceneManagement.SceneManager.Queue(sceneName, this); }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        internal static string activeName = "";

        public static Scene GetActiveScene() { return new Scene { name = activeName }; }
        public static void LoadScene(string sceneName) { Queue(sceneName, null); }
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation { sceneName = sceneName };
            Engine.Delay(0f, () => { if (op.allowSceneActivation) Queue(sceneName, op); });
            return op;
        }
        internal static void Queue(string sceneName, AsyncOperation op)
        {
            Engine.pendingScene = sceneName;
            Engine.pendingAsync = op;
        }
    }
}
