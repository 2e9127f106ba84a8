// Stand-in for Unity's Time, Input, Screen, Application and Debug (UnityEngine): fixed 60 frames a second, touches queued by the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeSinceLevelLoad => time - levelLoadTime;
        internal static float levelLoadTime;
        public static float deltaTime => Engine.frameTime * timeScale;
        public static float unscaledDeltaTime => Engine.frameTime;
        public static float fixedDeltaTime { get; set; } = Engine.frameTime;
        public static float fixedUnscaledDeltaTime => Engine.frameTime;
        public static int frameCount => Engine.frameCount;
        internal static void advance() { time += deltaTime; unscaledTime += Engine.frameTime; realtimeSinceStartup += Engine.frameTime; }
        internal static void reset() { timeScale = 1f; time = unscaledTime = realtimeSinceStartup = levelLoadTime = 0; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }

    public enum KeyCode { None = 0, Escape = 27, Space = 32, Mouse0 = 323 }

    public static class Input
    {
        private static readonly Queue<Touch[]> queued = new Queue<Touch[]>();
        private static readonly HashSet<KeyCode> keysQueued = new HashSet<KeyCode>();
        private static Touch[] current = new Touch[0];
        private static HashSet<KeyCode> keys = new HashSet<KeyCode>();

        /// <summary>The host queues the touches of one coming frame; each call is one frame.</summary>
        public static void queueFrame(params Touch[] touches) => queued.Enqueue(touches);
        public static void pressKey(KeyCode key) => keysQueued.Add(key);
        public static int pendingFrames => queued.Count;
        internal static void clear() { queued.Clear(); keysQueued.Clear(); current = new Touch[0]; keys.Clear(); }
        internal static void beginFrame()
        {
            current = queued.Count > 0 ? queued.Dequeue() : new Touch[0];
            keys = new HashSet<KeyCode>(keysQueued);
            keysQueued.Clear();
        }
        internal static void endFrame() { current = new Touch[0]; keys.Clear(); }

        public static int touchCount => current.Length;
        public static Touch[] touches => (Touch[])current.Clone();
        public static Touch GetTouch(int i) => current[i];
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static bool GetKeyUp(KeyCode key) => false;
        public static bool GetMouseButton(int button) => false;
        public static bool GetMouseButtonDown(int button) => false;
        public static bool GetMouseButtonUp(int button) => false;
        public static Vector3 mousePosition => Vector3.zero;
        public static bool multiTouchEnabled { get; set; }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
        public static float dpi => 160f;
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool isEditor => false;
        public static string version => "1.0";
        public static void OpenURL(string url) => Console.WriteLine("[OpenURL] " + url);
        public static void Quit() => Console.WriteLine("[Quit]");
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("[Log] " + message);
        public static void LogWarning(object message) => Console.WriteLine("[Warning] " + message);
        public static void LogError(object message) => Console.WriteLine("[Error] " + message);
        public static void LogException(Exception ex) => Console.WriteLine("[Exception] " + ex);
        public static void Log(object message, Object context) => Log(message);
        public static void DrawLine(Vector3 a, Vector3 b) { }
        public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
        public static void DrawRay(Vector3 a, Vector3 b) { }
    }
}
