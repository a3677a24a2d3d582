// Stand-in for the Unity engine (no Unity here): scene loading; scenes are blank, loading one clears the old objects.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public static class SceneManager
    {
        static Scene active;
        static readonly List<AsyncOperation> loading = new List<AsyncOperation>();

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return active;
        }

        public static void LoadScene(string sceneName)
        {
            LoadScene(sceneName, LoadSceneMode.Single);
        }

        /// <summary>
        /// This stub loads at once and raises sceneLoaded before returning, while Unity finishes a
        /// LoadScene call only in the next frame.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            var scene = new Scene { name = sceneName };
            if (mode == LoadSceneMode.Single)
            {
                foreach (var g in Engine.Roots.ToArray())
                {
                    if (!g.ddol)
                    {
                        Object.Destroy(g);
                    }
                }
                active = scene;
            }
            sceneLoaded?.Invoke(scene, mode);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            op.activate = () => LoadScene(sceneName, mode);
            loading.Add(op);
            return op;
        }

        internal static void Tick()
        {
            foreach (var op in loading.ToArray())
            {
                if (op.progress < 0.9f)
                {
                    op.progress = Math.Min(0.9f, op.progress + 0.3f);
                }
                else if (op.allowSceneActivation)
                {
                    loading.Remove(op);
                    op.activate();
                    op.progress = 1f;
                    op.isDone = true;
                }
            }
        }

        internal static void Reset()
        {
            active = default(Scene);
            loading.Clear();
            sceneLoaded = null;
        }
    }
}
