// Stand-in for the Unity engine (not Unity's code): time, input, screen, application, player prefs,
// the camera, logging, GUI labels, the attributes and the small asset and component holders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
        public static float unscaledDeltaTime = 0.02f;
        public static float time;
        public static float fixedDeltaTime = 0.02f;
    }

    public enum KeyCode { Escape = 27, I = 105 }
    public enum ThreadPriority { Low = 0 }
    public enum TextAnchor { UpperLeft }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
    }

    // What the host sets: keys down for one frame, the pointer as the mouse and one touch.
    public static class Input
    {
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static List<Touch> touchList = new List<Touch>();
        public static Vector3 mousePosition;
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static int touchCount { get { return touchList.Count; } }
        public static Touch[] touches { get { return touchList.ToArray(); } }
        public static Touch GetTouch(int index) { return touchList[index]; }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at 1920 by 1080 in this stub, unlike Unity, which reports the
        /// real window or display size.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public class AsyncOperation : YieldInstruction { }

    public static class Application
    {
        public static string persistentDataPath { get; internal set; } = ".";
        public static int targetFrameRate;
        public static ThreadPriority backgroundLoadingPriority;

        // The scene is built from the host's registered builder at the end of this frame.
        public static void LoadLevel(string name) { Engine.pendingScene = name; }
        /// <summary>
        /// The async form loads just as LoadLevel does, and its operation has no progress or
        /// isDone, unlike Unity's.
        /// </summary>
        public static AsyncOperation LoadLevelAsync(string name) { LoadLevel(name); return new AsyncOperation(); }
        /// <summary>
        /// The link is only printed to the console, whereas Unity opens it with the system's
        /// browser or handler.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
        public static void Quit() { Host.quit = true; }
    }

    // Kept in a file in the data folder, so they outlast a restart.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = System.IO.File.Exists(File)
                        ? System.IO.File.ReadAllLines(File).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
                        : new Dictionary<string, string>();
                return values;
            }
        }

        internal static void Forget() { values = null; }

        static void Set(string key, string value)
        {
            Values[key] = value;
            // Every set rewrites the whole file at once, whereas Unity keeps changes in memory
            // until Save is called or the application quits.
            System.IO.File.WriteAllLines(File, Values.Select(p => p.Key + "\t" + p.Value));
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
        public static float GetFloat(string key)
        {
            float f;
            return HasKey(key) && float.TryParse(Values[key], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f) ? f : 0;
        }
        public static void SetString(string key, string value) { Set(key, value); }
        public static string GetString(string key) { return HasKey(key) ? Values[key] : ""; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public class GUIStyleState
    {
        public Color textColor = Color.black;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        // The labels of the last OnGUI pass, for the host to show.
        internal static List<KeyValuePair<string, Color>> labels = new List<KeyValuePair<string, Color>>();
        /// <summary>
        /// Nothing is drawn and the position is ignored; only the text and its colour are kept,
        /// whereas Unity draws the label in the given rect.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) { labels.Add(new KeyValuePair<string, Color>(text, style.normal.textColor)); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal Type[] types;
        public RequireComponent(Type requiredComponent) { types = new[] { requiredComponent }; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) { types = new[] { requiredComponent, requiredComponent2, requiredComponent3 }; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public class Sprite : Object { }
    public class Texture : Object { }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        internal Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public Material(string contents) { name = contents; }
        public Material(Material source) { name = source.name; color = source.color; textures = new Dictionary<string, Texture>(source.textures); }
        public void SetTexture(string name, Texture value) { textures[name] = value; }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        [NonSerialized] bool instanced;

        // Each renderer gets its own copy the first time its material is read.
        public Material material
        {
            get
            {
                if (!instanced && sharedMaterial != null) { sharedMaterial = new Material(sharedMaterial); instanced = true; }
                return sharedMaterial;
            }
            set { sharedMaterial = value; instanced = true; }
        }

        // The box of a unit cube under this transform.
        public Bounds bounds
        {
            get
            {
                Bounds b = new Bounds(transform.position, Vector3.zero);
                for (int i = 0; i < 8; i++)
                    b.Encapsulate(transform.TransformPoint(new Vector3((i & 1) - 0.5f, (i & 2) / 2 - 0.5f, (i & 4) / 4 - 0.5f)));
                return b;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        /// <summary>
        /// The position is dropped, unlike Unity, which stores it as a point of the line.
        /// </summary>
        public void SetPosition(int index, Vector3 position) { }
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// Both calls are ignored in this stub, so no parameter is set and no animation plays.
        /// </summary>
        public void SetBool(string name, bool value) { }
        public void SetTrigger(string name) { }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>
        /// Only a log line is written and no sound plays, unlike Unity.
        /// </summary>
        public void Play() { Debug.Log("Playing " + clip.name); }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000;

        public static Camera main
        {
            get { return Engine.all.OfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera" && c.gameObject.activeInHierarchy); }
        }

        float Aspect { get { return (float)Screen.width / Screen.height; } }
        float Tan { get { return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

        public Ray ScreenPointToRay(Vector3 pos)
        {
            Vector3 d = new Vector3((2 * pos.x / Screen.width - 1) * Tan * Aspect, (2 * pos.y / Screen.height - 1) * Tan, 1);
            // The ray starts at the camera itself, whereas Unity starts it on the near clip plane.
            return new Ray(transform.position, transform.rotation * d);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3((p.x / p.z / Tan / Aspect + 1) * Screen.width / 2, (p.y / p.z / Tan + 1) * Screen.height / 2, p.z);
        }
    }

    public static class GeometryUtility
    {
        // Left, right, bottom, top, near, far; every normal points into the frustum.
        public static Plane[] CalculateFrustumPlanes(Camera camera)
        {
            Transform t = camera.transform;
            Vector3 p = t.position, f = t.forward, r = t.right, u = t.rotation * Vector3.up;
            float tan = Mathf.Tan(camera.fieldOfView * 0.5f * Mathf.Deg2Rad), aspect = (float)Screen.width / Screen.height;
            return new[]
            {
                new Plane(Vector3.Cross(u, f - r * tan * aspect).normalized, p),
                new Plane(Vector3.Cross(f + r * tan * aspect, u).normalized, p),
                new Plane(Vector3.Cross(f - u * tan, r).normalized, p),
                new Plane(Vector3.Cross(r, f + u * tan).normalized, p),
                new Plane(f, p + f * camera.nearClipPlane),
                new Plane(-f, p + f * camera.farClipPlane),
            };
        }

        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            foreach (Plane pl in planes)
            {
                Vector3 n = pl.normal, c = bounds.center, e = bounds.extents;
                if (pl.GetDistanceToPoint(c) + Mathf.Abs(n.x) * e.x + Mathf.Abs(n.y) * e.y + Mathf.Abs(n.z) * e.z < 0) return false;
            }
            return true;
        }
    }
}
