/*
 * Unity entry point: before the first scene loads it finds or creates one persistent AppLauncher,
 * forwards every frame's Update to App.Update, and calls App.Exit when the application quits.
 */
using Common;
using UnityEngine;

namespace AppCore
{
    public class AppLauncher : MonoBehaviour
    {
        public static AppLauncher Instance { get; private set; }

        public void Awake()
        {
            Application.targetFrameRate = 60;
        }
        public void Update()
        {
            Singleton<App>.Instance.Update();
        }

        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        private static void OnBeforeSceneLoad()
        {
            Instance = FindObjectOfType<AppLauncher>() ?? new GameObject("AppController").AddComponent<AppLauncher>();
            DontDestroyOnLoad(Instance);
            Application.quitting += OnQuit;
        }
        private static void OnQuit()
        {
            // Unsubscribing first keeps Exit from being called again by a later quitting
            // notification.
            Application.quitting -= OnQuit;
            Singleton<App>.Instance.Exit();
        }
    }
}
