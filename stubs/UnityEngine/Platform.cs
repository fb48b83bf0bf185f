// Stand-in for the Unity engine's platform classes (Screen, Application, Input, Time, Debug,
// AudioListener, Camera ...): only the members the scripts and the player call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, IPhonePlayer, Android, LinuxPlayer }

    public enum SystemLanguage { Chinese, English, ChineseSimplified, ChineseTraditional, Unknown }

    public enum FullScreenMode { ExclusiveFullScreen, FullScreenWindow, MaximizedWindow, Windowed }

    public enum KeyCode { Escape = 27, Space = 32 }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public struct DisplayInfo
    {
        public int width;
        public int height;
    }

    public static class Screen
    {
        /// <summary>The window's size; the display it is on is 1920 x 1080.</summary>
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static FullScreenMode fullScreenMode { get; private set; }
        public static int sleepTimeout { get; set; }
        public static DisplayInfo mainWindowDisplayInfo => new DisplayInfo { width = 1920, height = 1080 };

        public static void SetResolution(int width, int height, FullScreenMode fullscreenMode)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreenMode = fullscreenMode;
        }
    }

    public static class Application
    {
        public static RuntimePlatform platform { get; internal set; }

        /// <summary>PERSISTENT_DATA_PATH, else a folder of the user's; made on first use.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "unity3d", "FishTankClock");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>Follows the locale in LC_ALL, else LANG.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string locale = Environment.GetEnvironmentVariable("LC_ALL");
                if (string.IsNullOrEmpty(locale))
                {
                    locale = Environment.GetEnvironmentVariable("LANG") ?? "";
                }
                if (locale.StartsWith("zh_CN"))
                {
                    return SystemLanguage.ChineseSimplified;
                }
                if (locale.StartsWith("zh_TW") || locale.StartsWith("zh_HK"))
                {
                    return SystemLanguage.ChineseTraditional;
                }
                if (locale.StartsWith("zh"))
                {
                    return SystemLanguage.Chinese;
                }
                return locale.StartsWith("en") ? SystemLanguage.English : SystemLanguage.Unknown;
            }
        }

        /// <summary>The loop stops at the end of this frame, after OnApplicationQuit.</summary>
        public static void Quit() => Host.quitRequested = true;
    }

    public static class SystemInfo
    {
        public static string deviceModel { get; internal set; }
    }

    public static class Input
    {
        internal static bool mouseDown;
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetKey(KeyCode key) => pressed.Contains(key);
        public static bool GetKeyDown(string name) => Enum.TryParse(name, true, out KeyCode key) && pressed.Contains(key);

        internal static void EndFrame()
        {
            mouseDown = false;
            pressed.Clear();
        }
    }

    public static class Time
    {
        /// <summary>The time since the last frame; inside FixedUpdate, the fixed step.</summary>
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    /// <summary>The player's log, Player.log in the persistent data folder, as on a desktop player.</summary>
    public static class Debug
    {
        public static void Log(object message) =>
            File.AppendAllText(Path.Combine(Application.persistentDataPath, "Player.log"), message + Environment.NewLine);

        public static void LogError(object message) => Log("Error: " + message);
    }

    public static class AudioListener
    {
        public static bool pause { get; set; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main => Host.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        /// <summary>Maps a screen pixel, counted from the bottom left, through the orthographic
        /// view: the height spans twice the size and the width follows the screen's aspect.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            float halfHeight = orthographicSize;
            float halfWidth = orthographicSize * Screen.width / Screen.height;
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (point.x / Screen.width * 2f - 1f) * halfWidth,
                centre.y + (point.y / Screen.height * 2f - 1f) * halfHeight, centre.z + point.z);
        }
    }
}
