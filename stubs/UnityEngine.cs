// Stand-in for the Unity engine's scripting API: only the members the game's scripts call. Objects
// live in the scene that Engine (Engine.cs) holds and drives; nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public override string ToString() => name + " (" + GetType().FullName + ")";

        internal Object Clone() => (Object)MemberwiseClone();

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        // Only the components of active objects in the loaded scene are found.
        public static Object FindObjectOfType(Type _Type) =>
            Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.Components).FirstOrDefault(_Type.IsInstanceOfType);

        // The clone's references into the original's objects point at their copies.
        public static GameObject Instantiate(GameObject _Original)
        {
            var Map = new Dictionary<Object, Object>();
            GameObject Copy = _Original.Copy(null, Map);
            foreach (Component c in Map.Values.OfType<Component>())
                foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (f.GetValue(c) is Object v && Map.TryGetValue(v, out Object n))
                        f.SetValue(c, n);
            // Unlike Unity, which runs Awake on the clone's active components inside Instantiate,
            // this call runs no Awake.
            Copy.name = _Original.name + "(Clone)";
            return Copy;
        }
    }

    public class GameObject : Object
    {
        public bool activeSelf = true;
        internal bool InScene = true;
        internal readonly List<Component> Components = new List<Component>();
        public readonly Transform transform;

        public GameObject(string _Name)
        {
            name = _Name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && InScene && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// No OnEnable or OnDisable is sent, and a first activation runs no Awake inside the call
        /// as it does in Unity; Engine's Wake picks it up later.
        /// </summary>
        public void SetActive(bool _Value) => activeSelf = _Value;

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            Components.Add(c);
            return c;
        }

        public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string _Name) => Engine.Objects.FirstOrDefault(o => o.activeInHierarchy && o.name == _Name);

        internal GameObject Copy(Transform _Parent, Dictionary<Object, Object> _Map)
        {
            var o = new GameObject(name) { activeSelf = activeSelf };
            o.transform.position = transform.position;
            o.transform.SetParent(_Parent);
            _Map[this] = o;
            _Map[transform] = o.transform;
            foreach (Component c in Components.Where(c => c != transform))
            {
                Component n = (Component)c.Clone();
                o.Components.Add(n);
                _Map[c] = n;
            }
            foreach (Transform t in transform.Children)
                t.gameObject.Copy(o.transform, _Map);
            return o;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() =>
            transform.Tree().Where(t => t.gameObject.activeInHierarchy).Select(t => t.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting this sends no OnEnable or OnDisable, unlike Unity; Engine only checks it before
        /// Start, FixedUpdate and Update.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool Awoken, Started;

        public static void print(object _Message) => Console.WriteLine(_Message);

        /// <summary>
        /// Unlike Unity, this returns no Coroutine, and a routine started during Update that yields
        /// anything but WaitForSeconds resumes in the same frame's coroutine pass, not the next
        /// frame.
        /// </summary>
        public void StartCoroutine(IEnumerator _Routine) => Engine.Resume(this, _Routine);
    }

    // World positions only; moving a transform moves its children with it.
    public class Transform : Component
    {
        Vector3 Position;
        public Transform parent { get; private set; }
        internal readonly List<Transform> Children = new List<Transform>();

        public Vector3 position
        {
            get => Position;
            set
            {
                Vector3 Delta = value - Position;
                foreach (Transform t in Tree())
                    t.Position = t.Position + Delta;
            }
        }

        public void SetParent(Transform _Parent)
        {
            parent?.Children.Remove(this);
            parent = _Parent;
            _Parent?.Children.Add(this);
        }

        public IEnumerable<Transform> Tree() => Children.ToList().SelectMany(c => c.Tree()).Prepend(this);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float _X, float _Y, float _Z) { x = _X; y = _Y; z = _Z; }

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

        // Turns a towards b as directions and blends their lengths; t is clamped to 0..1.
        public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            float Ma = a.magnitude, Mb = b.magnitude;
            if (Ma == 0 || Mb == 0)
                return a + (b - a) * t;
            Vector3 Na = a * (1 / Ma), Nb = b * (1 / Mb);
            float Cos = Math.Clamp(Dot(Na, Nb), -1, 1);
            Vector3 Side = Nb - Na * Cos;
            if (Side.magnitude < 1e-6f)
                Side = Math.Abs(Na.x) < 0.9f ? new Vector3(1, 0, 0) - Na * Na.x : new Vector3(0, 1, 0) - Na * Na.y;
            float Angle = (float)Math.Acos(Cos) * t;
            Vector3 Dir = Na * (float)Math.Cos(Angle) + Side * (float)(Math.Sin(Angle) / Side.magnitude);
            return Dir * (Ma + (Mb - Ma) * t);
        }

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public struct Color { }

    public static class Random
    {
        static readonly System.Random Source = new System.Random();

        public static int Range(int _Min, int _Max) => Source.Next(_Min, _Max);
    }

    public static class Time
    {
        /// <summary>
        /// Engine sets this to its fixed step of 0.02 each frame; in Unity it is read-only and
        /// follows the real frame time.
        /// </summary>
        public static float deltaTime;
    }

    // Loads every file of the game's Resources folder under the path, in name order.
    public static class Resources
    {
        /// <summary>
        /// Each file gives a blank object named after it, whatever T is; a missing folder throws
        /// DirectoryNotFoundException, where Unity returns an empty array.
        /// </summary>
        public static T[] LoadAll<T>(string _Path) where T : Object, new() =>
            Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", _Path)).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => new T { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip _Clip) => Console.WriteLine("AudioSource: plays " + _Clip.name);
    }

    // Kept in the file that PLAYERPREFS_FILE names (PlayerPrefs.txt by default), read and written on each call.
    public static class PlayerPrefs
    {
        static string FileName => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt";

        static Dictionary<string, int> Read() => File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string _Key) => Read().TryGetValue(_Key, out int v) ? v : 0;

        public static void SetInt(string _Key, int _Value)
        {
            Dictionary<string, int> Values = Read();
            Values[_Key] = _Value;
            File.WriteAllLines(FileName, Values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Application
    {
        public static void LoadLevel(string _Name) => Engine.Load(_Name);

        public static void OpenURL(string _Url) => Console.WriteLine("Application: opens " + _Url);
    }

    public static class Debug
    {
        public static void Log(object _Message) => Console.WriteLine(_Message);

        public static void LogError(object _Message) => Console.WriteLine("Error: " + _Message);
    }

    public class WaitForSeconds
    {
        public readonly float Seconds;

        public WaitForSeconds(float _Seconds) => Seconds = _Seconds;
    }

    public class SerializeField : Attribute { }

    public static class Social
    {
        /// <summary>
        /// Null until PlayGamesPlatform.Activate sets it, so the calls below throw before then; in
        /// Unity it starts as a default platform.
        /// </summary>
        public static ISocialPlatform Active;
        public static ILocalUser localUser => Active.localUser;

        public static void ReportScore(long _Score, string _Board, Action<bool> _Callback) => Active.ReportScore(_Score, _Board, _Callback);

        public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> _Callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long _Score, string _Board, Action<bool> _Callback);
        void ShowLeaderboardUI();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction Calls;

        public void AddListener(UnityAction _Call) => Calls += _Call;

        public void RemoveAllListeners() => Calls = null;

        public void Invoke() => Calls?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Slider : Component
    {
        public float value;
    }

    public class Button : Component
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string _Name) => Engine.Load(_Name);
    }
}

// Named by usings in the scripts and otherwise unused.
namespace Unity.Jobs { class Unused { } }
namespace UnityEngine.Networking { class Unused { } }
