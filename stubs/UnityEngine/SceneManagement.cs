// Stand-in for Unity's SceneManager: scenes are not files here but builders a host registers by name.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> _builders = new Dictionary<string, Action>();

        // Host API: `build` creates the scene's objects when the scene named `sceneName` is loaded.
        public static void Register(string sceneName, Action build) => _builders[sceneName] = build;

        // As in Unity, the load happens at the start of the next frame.
        public static void LoadScene(string sceneName) => LoadSceneAsync(sceneName);

        // Destroys what is not DontDestroyOnLoad, then builds the scene; null for an unknown scene.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!_builders.TryGetValue(sceneName, out var build))
            {
                Debug.LogError($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return null;
            }
            var op = new AsyncOperation();
            EngineLoop.Post(() =>
            {
                EngineLoop.DestroyScene();
                try { build(); }
                finally { op.Complete(); }
            });
            return op;
        }
    }
}
