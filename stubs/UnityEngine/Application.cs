// Stand-in for the Unity engine's Application: the version the host sets; Quit and OpenURL are recorded for the host.
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, where version is read-only and Quit closes the player, here version can be set
    /// and Quit only sets a flag and logs.
    /// </summary>
    public static class Application
    {
        private static readonly List<string> _openedUrls = new List<string>();

        public static string version { get; set; } = "1.0";

        public static bool QuitRequested { get; private set; }

        public static List<string> OpenedUrls
        {
            get { return _openedUrls; }
        }

        public static void Quit()
        {
            QuitRequested = true;
            Debug.Log("Application.Quit");
        }

        public static void OpenURL(string url)
        {
            _openedUrls.Add(url);
            Debug.Log("Application.OpenURL " + url);
        }

        public static void LoadLevel(string name)
        {
            SceneManager.LoadScene(name);
        }

        internal static void Clear()
        {
            QuitRequested = false;
            _openedUrls.Clear();
        }
    }
}
