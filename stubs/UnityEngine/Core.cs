// Stand-in for Unity's Time, Debug, Application, Screen, Input, GUIUtility, ScreenCapture, text enums and attributes (engine not available here).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Each frame counts as a fixed 1/30 s before scaling, unlike Unity, where deltaTime
        /// follows the real length of the frame.
        /// </summary>
        public static float deltaTime => EngineHost.FrameTime * EngineHost.timeScale;
        public static float unscaledDeltaTime => EngineHost.FrameTime;
        public static float timeScale { get => EngineHost.timeScale; set => EngineHost.timeScale = value; }
    }

    public static class Debug
    {
        public static void Log(object message) => Write("Log", message);
        public static void LogWarning(object message) => Write("Warning", message);
        public static void LogError(object message) => Write("Error", message);
        public static void LogException(Exception exception) => Write("Exception", exception);

        static void Write(string kind, object message)
        {
            string line = "[" + kind + " t=" + EngineHost.time.ToString("F2") + "] " + message;
            if (EngineHost.LogFile != null)
            {
                File.AppendAllText(EngineHost.LogFile, line + Environment.NewLine);
            }
            // Logs and warnings go only to LogFile, and nowhere when it is null, unlike Unity,
            // which shows every kind in the console and player log.
            if (kind == "Error" || kind == "Exception")
            {
                Console.Error.WriteLine(line);
            }
        }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork,
    }

    public static class Application
    {
        /// EngineHost.DataPath, created on demand.
        public static string persistentDataPath => Directory.CreateDirectory(EngineHost.DataPath).FullName;
        public static string dataPath => persistentDataPath;

        public static NetworkReachability internetReachability
            => EngineHost.Online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;

        /// Recorded in EngineHost.OpenedUrls; nothing opens.
        public static void OpenURL(string url)
        {
            EngineHost.OpenedUrls.Add(url);
            Debug.Log("Application.OpenURL " + url);
        }

        /// Recorded in EngineHost.QuitCalled; the run goes on.
        public static void Quit()
        {
            EngineHost.QuitCalled = true;
            Debug.Log("Application.Quit");
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed, unlike Unity, which reports the real screen or window size.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
    }

    public static class Input
    {
        /// True during the frame after EngineHost.PressKey(key).
        public static bool GetKey(KeyCode key) => EngineHost.keysDown.Contains(key);
    }

    public static class GUIUtility
    {
        static string copyBuffer = "";

        /// What is copied is logged; nothing reaches a device clipboard.
        public static string systemCopyBuffer
        {
            get => copyBuffer;
            set
            {
                copyBuffer = value;
                Debug.Log("GUIUtility.systemCopyBuffer " + value);
            }
        }
    }

    public static class ScreenCapture
    {
        /// Writes a blank screen-sized PNG (relative paths go under persistentDataPath).
        public static void CaptureScreenshot(string filename)
        {
            string path = Path.IsPathRooted(filename) ? filename : Path.Combine(Application.persistentDataPath, filename);
            File.WriteAllBytes(path, new Texture2D(Screen.width, Screen.height).EncodeToPNG());
            Debug.Log("ScreenCapture " + path);
        }
    }

    public enum TextAnchor
    {
        UpperLeft,
        UpperCenter,
        UpperRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        LowerLeft,
        LowerCenter,
        LowerRight,
    }

    public enum FontStyle
    {
        Normal,
        Bold,
        Italic,
        BoldAndItalic,
    }

    public class RectOffset
    {
        public int left { get; set; }
        public int right { get; set; }
        public int top { get; set; }
        public int bottom { get; set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is dropped, unlike Unity, which keeps it in the attribute's header
        /// field.
        /// </summary>
        public HeaderAttribute(string header) { }
    }

    /// AddComponent adds the required components first, as in Unity.
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}
