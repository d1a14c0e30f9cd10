// Stand-in for the Unity engine (not Unity itself): scenes. There are no scene files: loading a
// scene destroys the objects not kept by DontDestroyOnLoad and makes it active; the engine's caller
// builds its objects, for example from SceneManager.sceneLoaded.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name => "Scene" + buildIndex;
    }

    public static class SceneManager
    {
        static Scene active;
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(int sceneBuildIndex)
        {
            foreach (var go in Engine.objects.Where(go => go.InScene && ReferenceEquals(go.transform.parent, null) && !go.keep).ToList())
                Object.Destroy(go);
            Engine.objects.RemoveAll(go => go.destroyed);
            active = new Scene { buildIndex = sceneBuildIndex };
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        /// <summary>Progress rises over frames to 0.9, then the scene loads and the operation is done.</summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => new AsyncOperation(sceneBuildIndex);

        internal static void Clear()
        {
            active = default;
            sceneLoaded = null;
        }
    }
}

namespace UnityEngine
{
    public class AsyncOperation
    {
        internal static readonly List<AsyncOperation> pending = new List<AsyncOperation>();
        readonly int scene;
        public float progress { get; private set; }
        public bool isDone { get; private set; }

        internal AsyncOperation(int scene)
        {
            this.scene = scene;
            pending.Add(this);
        }

        internal void Advance()
        {
            if (progress < 0.9f)
            {
                progress = MathF.Min(0.9f, progress + 0.3f);
                return;
            }
            pending.Remove(this);
            progress = 1;
            isDone = true;
            SceneManagement.SceneManager.LoadScene(scene);
        }
    }
}
