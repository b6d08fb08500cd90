// Part of the Unity engine stand-in: the application, its platform, paths and the device.
using System;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum RuntimePlatform { WindowsEditor = 7, WindowsPlayer = 2, IPhonePlayer = 8, Android = 11 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
        Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
        Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, Unknown = 42
    }

    public static class Application
    {
        /// <summary>
        /// This is fixed at Android in this stub, whatever the host is, whereas Unity reports the
        /// platform actually running.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static int targetFrameRate = -1;
        public static string version => "1.0";
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>The Assets folder: where Scenes/ and Resources/ stand, beside the build's output.</summary>
        public static string dataPath
        {
            get
            {
                string dir = AppContext.BaseDirectory.TrimEnd('/', '\\');
                return Directory.Exists(Path.Combine(dir, "Scenes")) ? dir : Path.Combine(Directory.GetCurrentDirectory(), "src");
            }
        }

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Directory.GetCurrentDirectory(), "persistent");
                path = Path.GetFullPath(path);
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void LoadLevel(string name) => SceneManager.LoadScene(name);
        public static AsyncOperation LoadLevelAsync(string name) => SceneManager.LoadSceneAsync(name);
        public static void LoadLevelAdditive(string name) => SceneManager.LoadScene(name, LoadSceneMode.Additive);
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
        public static void Quit() { Debug.Log("Application.Quit"); Engine.quit = true; }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is a fixed 1280 by 720 in this stub, whereas Unity gives the current window's
        /// size in pixels. Camera's screen-to-world mappings read these values.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public static class SystemInfo
    {
        public static string deviceModel => "stand-in";
        public static bool supportsImageEffects => true;
        public static string deviceUniqueIdentifier
        {
            get
            {
                string id = Environment.GetEnvironmentVariable("UNITY_DEVICE_ID");
                if (!string.IsNullOrEmpty(id)) return id;
                string file = Path.Combine(Application.persistentDataPath, "device_id");
                if (!File.Exists(file)) File.WriteAllText(file, Guid.NewGuid().ToString("N"));
                return File.ReadAllText(file).Trim();
            }
        }
    }

    public static class Caching
    {
        public static bool CleanCache() => true;
    }
}
