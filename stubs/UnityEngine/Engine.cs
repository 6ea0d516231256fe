// Stand-in for Unity's engine services (not Unity itself): logging, prefs, input, camera, 2D physics,
// animation and audio as far as this game's scripts call them. Art and sound are missing: clips are
// silent placeholders whose playing is written to the log, sprites load as null.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        // Set by the host, as the player sets it for each device.
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "UnityPlayer");

        internal static void Log(string message, string stackTrace, LogType type)
        {
            string line = "[" + PlayerLoop.time.ToString("0.00", CultureInfo.InvariantCulture) + "] " + (type == LogType.Log ? "" : type + ": ") + message;
            Console.WriteLine(type == LogType.Log || type == LogType.Warning ? line : line + "\n" + stackTrace);
            logMessageReceived?.Invoke(message, stackTrace, type);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Application.Log(message + "", "", LogType.Log); }
        public static void LogError(object message) { Application.Log(message + "", Environment.StackTrace, LogType.Error); }
        public static void LogException(Exception e) { Application.Log(e.GetType().Name + ": " + e.Message, e.StackTrace, LogType.Exception); }
    }

    public static class Time
    {
        public static float deltaTime { get { return PlayerLoop.FrameTime; } }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 in this stub, whereas Unity reports the real screen or window
        /// size.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    // Kept in a file under Application.persistentDataPath, written on every change.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        internal static void Load()
        {
            values = new Dictionary<string, string>();
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
            }
        }

        static Dictionary<string, string> Values { get { if (values == null) Load(); return values; } }

        static void Set(string key, string value)
        {
            Values[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, values.Select(p => p.Key + "\t" + p.Value));
        }

        /// <summary>
        /// Text stored with SetString that is not a number makes int.Parse throw here. Unity keeps
        /// the types apart and returns defaultValue.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out string v) ? int.Parse(v) : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
        public static void SetString(string key, string value) { Set(key, value); }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    // The host puts the touches of the coming frame here.
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static int touchCount { get { return touches.Length; } }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5.4f;

        public static Camera main
        {
            // The Camera component's enabled flag is not checked here, while Unity returns only an
            // enabled camera tagged MainCamera.
            get { return PlayerLoop.SceneObjects().Where(go => go.activeInHierarchy && go.tag == "MainCamera").Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        float UnitsPerPixel { get { return 2 * orthographicSize / Screen.height; } }

        /// <summary>
        /// This stub assumes an orthographic camera with no rotation. Unity's version also handles
        /// perspective and rotated cameras.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
        }
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        internal bool Contains(Vector2 point)
        {
            Vector3 scale = transform.lossyScale;
            Vector3 center = transform.TransformPoint(offset);
            return Math.Abs(point.x - center.x) <= Math.Abs(size.x * scale.x) / 2 && Math.Abs(point.y - center.y) <= Math.Abs(size.y * scale.y) / 2;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics2D
    {
        // A ray with no direction hits the collider under the point; where several overlap, the one drawn last.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            var hit = new RaycastHit2D();
            foreach (GameObject go in PlayerLoop.SceneObjects().Where(g => g.transform.parent == null))
                FindHit(go.transform, origin, ref hit);
            return hit;
        }

        /// <summary>
        /// Only BoxCollider2D is tested here, and its rotation is left out, unlike Unity, which
        /// tests every Collider2D type.
        /// </summary>
        static void FindHit(Transform t, Vector2 point, ref RaycastHit2D hit)
        {
            if (!t.gameObject.activeSelf) return;
            BoxCollider2D box = t.GetComponent<BoxCollider2D>();
            if (box != null && box.enabled && box.Contains(point)) hit.collider = box;
            foreach (Transform child in t) FindHit(child, point, ref hit);
        }
    }

    public class RuntimeAnimatorController : Object { }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) { return state == name; }
    }

    // No animation clips: a trigger or Play makes that state the current one.
    public class Animator : Behaviour
    {
        string state = "";
        public RuntimeAnimatorController runtimeAnimatorController;
        public void SetTrigger(string name) { state = name; }
        public void Play(string stateName) { state = stateName; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = state }; }
    }

    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    // The speaker: what is played is written to the log.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public void PlayOneShot(AudioClip clip) { if (clip != null) Debug.Log("sound: " + clip.name); }
        public void Play() { PlayOneShot(clip); }
        public void Stop() { } // a sound is only written when it starts, so nothing is left to cut
    }

    public class Sprite : Object { }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
        public bool overrideSorting;
    }

    public class MeshRenderer : Component
    {
        public int sortingOrder;
    }
}

// Namespaces that scripts import without calling anything in them.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object { }
}
