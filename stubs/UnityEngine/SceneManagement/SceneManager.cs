// Stand-in for the Unity engine's SceneManager: a scene is built by the host's SceneBuilder; loads asked for during a
// frame happen at its end.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Builds the named scene's objects; the host sets it. It runs inside Host.Build.
        public static Action<string> SceneBuilder;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        private static readonly List<KeyValuePair<string, LoadSceneMode>> _pending = new List<KeyValuePair<string, LoadSceneMode>>();

        public static void LoadScene(string sceneName)
        {
            LoadScene(sceneName, LoadSceneMode.Single);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (Host.Busy)
            {
                _pending.Add(new KeyValuePair<string, LoadSceneMode>(sceneName, mode));
            }
            else
            {
                Load(sceneName, mode);
            }
        }

        internal static void ApplyPending()
        {
            while (_pending.Count > 0 && !Host.Busy)
            {
                KeyValuePair<string, LoadSceneMode> load = _pending[0];
                _pending.RemoveAt(0);
                Load(load.Key, load.Value);
            }
        }

        internal static void Clear()
        {
            SceneBuilder = null;
            sceneLoaded = null;
            _pending.Clear();
        }

        // Single: every object not kept with DontDestroyOnLoad goes first. Then the builder runs, then sceneLoaded.
        private static void Load(string sceneName, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                Host.DestroyScene();
            }
            Host.Build(() =>
            {
                if (SceneBuilder != null)
                {
                    SceneBuilder(sceneName);
                }
            });
            if (sceneLoaded != null)
            {
                sceneLoaded(new Scene(sceneName), mode);
            }
        }
    }
}
