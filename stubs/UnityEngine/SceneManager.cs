// Stand-in for Unity's UnityEngine.SceneManagement (engine not available here): scenes are builders the host registers.
using System;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive,
    }

    public struct Scene
    {
        readonly int handle;
        internal Scene(int handle) { this.handle = handle; }

        public int buildIndex => handle >= 0 ? handle : -1;
        public string name => handle >= 0 && handle < EngineHost.scenes.Count ? EngineHost.scenes[handle].name
            : handle == EngineHost.DontDestroyHandle ? "DontDestroyOnLoad" : "";
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => new Scene(EngineHost.activeScene);

        /// Takes effect at the start of the next frame.
        public static void LoadScene(string sceneName) => EngineHost.RequestLoad(IndexOf(sceneName));
        public static void LoadScene(int sceneBuildIndex) => EngineHost.RequestLoad(sceneBuildIndex);

        /// Progress rises to 0.9 over a few frames and holds there until allowSceneActivation.
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            var op = new AsyncOperation();
            EngineHost.pendingAsync = op;
            EngineHost.pendingAsyncScene = sceneBuildIndex;
            return op;
        }

        static int IndexOf(string sceneName) => EngineHost.scenes.FindIndex(s => s.name == sceneName);

        internal static void RaiseLoaded(Scene scene)
        {
            foreach (Action<Scene, LoadSceneMode> handler in sceneLoaded?.GetInvocationList() ?? Array.Empty<Delegate>())
            {
                try
                {
                    // Handlers always get LoadSceneMode.Single here. Unity passes the mode the
                    // scene was loaded with, which can be Additive.
                    handler(scene, LoadSceneMode.Single);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        internal static void ClearHandlers() => sceneLoaded = null;
    }
}
