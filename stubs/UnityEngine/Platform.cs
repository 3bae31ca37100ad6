// Stand-in for the Unity engine's Time, Input, Screen, Application and Debug: time follows
// EngineLoop's frames, input and the platform are what the host sets.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        static float _timeScale = 1f;
        internal static bool inFixedStep;
        static float _deltaTime;

        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : _deltaTime; } }
        public static float unscaledDeltaTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; private set; }

        public static float timeScale
        {
            get { return _timeScale; }
            set { _timeScale = Math.Max(0f, value); }
        }

        internal static void BeginFrame(float dt)
        {
            unscaledDeltaTime = dt;
            _deltaTime = dt * _timeScale;
            time += _deltaTime;
            unscaledTime += dt;
            frameCount++;
        }

        internal static void Reset()
        {
            time = unscaledTime = _deltaTime = unscaledDeltaTime = 0;
            frameCount = 0;
            _timeScale = 1f;
            fixedDeltaTime = 0.02f;
            inFixedStep = false;
        }
    }

    public enum KeyCode
    {
        None = 0, Escape = 27, Alpha1 = 49, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7,
        A = 97, C = 99, E = 101, N = 110, Q = 113, S = 115, X = 120, Z = 122, LeftControl = 306
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> _keysDown = new HashSet<KeyCode>();
        static bool _mouseHeld;
        internal static bool mouseDownThisFrame, mouseUpThisFrame;

        public static Vector3 mousePosition { get; private set; }

        public static bool GetKeyDown(KeyCode key) { return _keysDown.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDownThisFrame; }
        public static bool GetMouseButton(int button) { return button == 0 && _mouseHeld; }

        /// <summary>The host presses a key: GetKeyDown answers true during the next frame.</summary>
        public static void PressKey(KeyCode key) { _keysDown.Add(key); }

        /// <summary>The host presses the mouse button at a screen position, for the next frame.</summary>
        public static void PressMouse(Vector3 screenPosition)
        {
            mousePosition = screenPosition;
            _mouseHeld = mouseDownThisFrame = true;
        }

        /// <summary>The host moves the mouse (or the finger) to a screen position.</summary>
        public static void MoveMouse(Vector3 screenPosition) { mousePosition = screenPosition; }

        /// <summary>The host releases the mouse button, for the next frame.</summary>
        public static void ReleaseMouse()
        {
            _mouseHeld = false;
            mouseUpThisFrame = true;
        }

        internal static void EndFrame()
        {
            _keysDown.Clear();
            mouseDownThisFrame = mouseUpThisFrame = false;
        }

        internal static void Reset()
        {
            EndFrame();
            _mouseHeld = false;
            mousePosition = Vector3.zero;
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }

    public enum RuntimePlatform { WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

    public static class Application
    {
        /// <summary>What the host sets; it starts as a desktop platform.</summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsEditor;

        public static void LoadLevel(string name) { EngineLoop.LoadScene(name); }

        public static void Quit() { EngineLoop.Quit(); }

        public static void OpenURL(string url) { Console.WriteLine("Opened URL " + url); }

        public static void CaptureScreenshot(string filename) { Console.WriteLine("Screenshot " + filename); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }
}

// src/ only imports these three namespaces: each holds one internal marker so that it exists.
namespace UnityEngine.SceneManagement { internal static class NamespaceMarker { } }

namespace UnityEngine.SocialPlatforms { internal static class NamespaceMarker { } }

namespace UnityEngine.SocialPlatforms.GameCenter { internal static class NamespaceMarker { } }
