// Stand-in for Unity's Time, Input, Screen, Application and Debug (UnityEngine): fixed 60 frames a second, touches queued by the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float deltaTime => Engine.frameTime * timeScale;
        public static float unscaledDeltaTime => Engine.frameTime;
        internal static void advance() { time += deltaTime; realtimeSinceStartup += Engine.frameTime; }
        internal static void reset() { timeScale = 1f; time = realtimeSinceStartup = 0; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode { Escape = 27 }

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
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public enum RuntimePlatform { OSXPlayer = 1, IPhonePlayer = 8, Android = 11 }

    public static class Application
    {
        public static int targetFrameRate = -1;
        /// <summary>
        /// This is always Android in this stub, whatever the machine. Unity reports the platform
        /// the game actually runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        /// <summary>
        /// This only prints the URL to the console, where Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("[OpenURL] " + url);
    }

    public static class Debug
    {
        /// <summary>
        /// Logs go to the console with a bracketed prefix rather than to Unity's log.
        /// </summary>
        public static void Log(object message) => Console.WriteLine("[Log] " + message);
        public static void LogWarning(object message) => Console.WriteLine("[Warning] " + message);
        public static void LogError(object message) => Console.WriteLine("[Error] " + message);
        public static void LogException(Exception ex) => Console.WriteLine("[Exception] " + ex);
    }
}
