// Stand-in for the game engine (UnityEngine): not the engine, a plain replacement that lets the
// game's scripts run headless. The camera, input, GUI and the engine's services.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Orthographic: orthographicSize is the half-height of the view in world units.</summary>
    public class Camera : Component
    {
        public float orthographicSize = 5;

        /// <summary>The camera on the object tagged MainCamera.</summary>
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

        public float pixelWidth => Screen.width;
        public float pixelHeight => Screen.height;

        Vector3 Right => transform.rotation * new Vector3(1, 0, 0);
        float HalfWidth => orthographicSize * pixelWidth / pixelHeight;

        public Vector3 ViewportToWorldPoint(Vector3 position) => transform.position
            + Right * ((position.x - 0.5f) * 2 * HalfWidth)
            + transform.up * ((position.y - 0.5f) * 2 * orthographicSize)
            + transform.forward * position.z;

        public Vector3 ScreenToViewportPoint(Vector3 position) =>
            new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z);

        public Vector3 ScreenToWorldPoint(Vector3 position) => ViewportToWorldPoint(ScreenToViewportPoint(position));

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 offset = position - transform.position;
            return new Vector3(
                (Vector3.Dot(offset, Right) / (2 * HalfWidth) + 0.5f) * pixelWidth,
                (Vector3.Dot(offset, transform.up) / (2 * orthographicSize) + 0.5f) * pixelHeight,
                Vector3.Dot(offset, transform.forward));
        }

        public Ray ScreenPointToRay(Vector3 position) =>
            new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), transform.forward);
    }

    public enum TouchPhase { Began, Stationary, Ended }

    public enum KeyCode { Escape }

    /// <summary>A finger, in pixels from the bottom left of the screen.</summary>
    public struct Touch
    {
        public Vector3 position;
        public TouchPhase phase;
    }

    /// <summary>What the start or a test feeds for this frame.</summary>
    public static class Input
    {
        public static int touchCount => Engine.touch == null ? 0 : 1;
        public static Touch GetTouch(int index) => Engine.touch.Value;
        public static bool GetKeyDown(KeyCode key) => Engine.key == key;
    }

    public class GUIContent
    {
        public Texture2D image;
        public string tooltip;

        public GUIContent(Texture2D image, string tooltip)
        {
            this.image = image;
            this.tooltip = tooltip;
        }
    }

    public class GUIStyle
    {
    }

    /// <summary>Keeps what is drawn each frame in Engine.drawn.</summary>
    public static class GUI
    {
        public static string tooltip = "";

        public static bool Button(Rect position, Texture2D image) => Button(position, new GUIContent(image, ""));

        /// <summary>True in the frame a touch ends inside the rect.</summary>
        public static bool Button(Rect position, GUIContent content)
        {
            Engine.drawn.Add("button " + (content.tooltip != "" ? content.tooltip : content.image?.name));
            if (Engine.touch == null)
                return false;
            Touch touch = Engine.touch.Value;
            if (!position.Contains(new Vector3(touch.position.x, Screen.height - touch.position.y, 0)))
                return false;
            tooltip = content.tooltip;
            return touch.phase == TouchPhase.Ended;
        }

        public static void Label(Rect position, string text, GUIStyle style) => Engine.drawn.Add("label " + text);
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime => 0.02f;
    }

    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        /// <summary>The scene changes at the end of the frame.</summary>
        public static void LoadLevel(string name) => Engine.pendingLevel = name;

        public static void Quit() => Engine.quit = true;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
