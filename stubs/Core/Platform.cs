// Stand-in for UnityEngine's Time, Application, Screen, Input and Debug, fed by the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SystemLanguage { Japanese, English, Chinese, Vietnamese }

    public enum KeyCode { Return, Space, Backspace, A, D, LeftArrow, RightArrow }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// Fixed at 0.02 and read-only in this stub, while Unity's Time.fixedDeltaTime can be set.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static int frameCount { get; private set; }
        public static float timeScale = 1f;
        static float frameTime, frameDelta, fixedTime;

        internal static void Reset()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = frameTime = frameDelta = fixedTime = 0;
            frameCount = 0;
            timeScale = 1f;
        }

        internal static void BeginFrame(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            frameDelta = deltaTime = dt * timeScale;
            frameTime = time = frameTime + deltaTime;
        }

        // Inside FixedUpdate, time is the fixed time and deltaTime the fixed step, as in Unity.
        internal static void BeginFixed()
        {
            fixedTime += fixedDeltaTime;
            time = fixedTime;
            deltaTime = fixedDeltaTime;
        }

        internal static void EndFixed()
        {
            time = frameTime;
            deltaTime = frameDelta;
        }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static string persistentDataPath { get { return Engine.PersistentDataPath; } }
        public static SystemLanguage systemLanguage { get { return Engine.SystemLanguage; } }
        public static int levelCount { get { return Engine.scenes.Count; } }

        public static void Quit()
        {
            Engine.Log("Application.Quit");
            Engine.QuitRequested = true;
        }

        /// <summary>
        /// Only logs the URL; Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) { Engine.Log("OpenURL " + url); }

        public static AsyncOperation LoadLevelAsync(int index)
        {
            var op = new AsyncOperation { sceneIndex = index };
            Engine.pendingLoad = op;
            return op;
        }
    }

    public static class Screen
    {
        public static int width = 1136;
        public static int height = 640;

        /// <summary>
        /// The fullscreen and refreshRate arguments are ignored here; Unity applies both.
        /// </summary>
        public static void SetResolution(int w, int h, bool fullscreen, int refreshRate)
        {
            width = w;
            height = h;
        }
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), last = new HashSet<KeyCode>();

        internal static void Reset()
        {
            held.Clear();
            down.Clear();
            last.Clear();
        }

        internal static void BeginFrame()
        {
            down = new HashSet<KeyCode>(held);
            down.ExceptWith(last);
            last = new HashSet<KeyCode>(held);
        }

        public static void SetKey(KeyCode key, bool isDown)
        {
            if (isDown) held.Add(key); else held.Remove(key);
        }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        /// <summary>
        /// Always false in this stub, and GetAxisRaw always 0, whereas Unity reads the named
        /// buttons and axes from its input settings.
        /// </summary>
        public static bool GetButtonDown(string name) { return false; }
        public static float GetAxisRaw(string name) { return 0f; }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { Engine.Log("Error: " + message); }
        public static void LogException(Exception ex) { Engine.Log("Exception: " + ex); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }
}
