// Stand-in for the Unity engine's player loop: it holds the loaded scene, keeps the scenes by name,
// wakes a loaded scene, runs frames of 0.02 s (Awake, Start, FixedUpdate, Update, then coroutines)
// and loads a scene at the end of the frame that asked for it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float Step = 0.02f;
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static List<GameObject> Objects = new List<GameObject>();
        static readonly List<(MonoBehaviour Owner, IEnumerator Routine, double At)> Routines = new List<(MonoBehaviour, IEnumerator, double)>();
        static double Now;
        static string Pending;

        public static void Load(string _Name) => Pending = _Name;

        public static void LoadNow(string _Name)
        {
            Objects.ForEach(o => o.InScene = false);
            Objects = new List<GameObject>();
            Routines.Clear();
            Pending = null;
            Scenes[_Name]();
            Wake();
        }

        // Takes an object and its children out of the scene, to be cloned by Instantiate.
        public static GameObject Prefab(GameObject _Object)
        {
            foreach (Transform t in _Object.transform.Tree())
            {
                t.gameObject.InScene = false;
                Objects.Remove(t.gameObject);
            }
            return _Object;
        }

        public static void Run(float _Seconds)
        {
            for (int i = 0; i < Math.Round(_Seconds / Step); i++)
                Frame();
        }

        public static void Frame()
        {
            Now += Step;
            Time.deltaTime = Step;
            Wake();
            Each(b => b.enabled && b.Awoken && !b.Started, b => { b.Started = true; Call(b, "Start"); });
            Each(b => b.enabled && b.Started, b => Call(b, "FixedUpdate"));
            Each(b => b.enabled && b.Started, b => Call(b, "Update"));
            foreach (var r in Routines.Where(r => r.At <= Now + 1e-6).ToList())
            {
                Routines.Remove(r);
                Resume(r.Owner, r.Routine);
            }
            if (Pending != null)
                LoadNow(Pending);
        }

        // Awake runs once the scene has set the fields, or once an object is first active.
        static void Wake() => Each(b => !b.Awoken, b => { b.Awoken = true; Call(b, "Awake"); });

        static void Each(Func<MonoBehaviour, bool> _When, Action<MonoBehaviour> _Action)
        {
            foreach (MonoBehaviour b in Objects.SelectMany(o => o.Components.OfType<MonoBehaviour>()).ToList())
                if (b.gameObject.activeInHierarchy && _When(b))
                    _Action(b);
        }

        // Each class's message methods are looked up once, not on every frame.
        static readonly Dictionary<(Type, string), MethodInfo> Messages = new Dictionary<(Type, string), MethodInfo>();

        static void Call(MonoBehaviour _Behaviour, string _Message)
        {
            var Key = (_Behaviour.GetType(), _Message);
            if (!Messages.TryGetValue(Key, out MethodInfo m))
                Messages[Key] = m = Key.Item1.GetMethod(_Message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try { m?.Invoke(_Behaviour, null); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        // A coroutine runs on while its object is active in the scene.
        internal static void Resume(MonoBehaviour _Owner, IEnumerator _Routine)
        {
            try
            {
                if (!_Owner.gameObject.activeInHierarchy || !_Routine.MoveNext())
                    return;
            }
            catch (Exception e) { Report(e); return; }
            Routines.Add((_Owner, _Routine, Now + ((_Routine.Current as WaitForSeconds)?.Seconds ?? 0)));
        }

        // As Unity's console shows an exception and the frame goes on.
        public static void Report(Exception _Error) => Console.WriteLine(_Error.GetType().Name + ": " + _Error.Message);
    }
}
