// Stand-in of the Unity engine: the player loop. The host registers a builder for each scene,
// runs frames and passes the player's input; the engine sends the scripts their messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Scene builders by scene name, as the build settings list the scenes.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static bool Running = true;
        public static string Folder = Environment.GetEnvironmentVariable("UNITY_DATA")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Farar");

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invoke> invokes = new List<Invoke>();
        internal static string scene = "", nextScene;
        internal static int frame;
        internal static bool building;
        internal static GameObject clicked;
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        internal class Invoke
        {
            public MonoBehaviour owner;
            public string method;
            public float next, rate;
        }

        public static IEnumerable<GameObject> Objects => objects.ToList();

        /// <summary>Starts anew, with the player's data kept in the given folder.</summary>
        public static void Reset(string folder)
        {
            Folder = folder;
            PlayerPrefs.values = null;
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            scene = "";
            nextScene = null;
            Time.time = 0;
            Running = true;
        }

        /// <summary>Takes an object out of the scene, as a prefab: it gets no messages; its copies do.</summary>
        public static void MakePrefab(GameObject prefab)
        {
            objects.Remove(prefab);
            foreach (var child in prefab.transform.children)
                MakePrefab(child.gameObject);
        }

        public static void Click(GameObject target) => clicked = target;
        public static void Press(KeyCode key) => keys.Add(key);

        public static void Frame(float deltaTime)
        {
            if (nextScene != null)
                Load();
            frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (var b in Behaviours())
                if (!b.started && !b.dead)
                {
                    b.started = true;
                    Call(b, "Start", false, null);
                }
            // Unity sends OnMouseDown and OnMouseUp only to objects with a collider, on the frames
            // when the button goes down and comes up. Here no collider is needed, and both
            // messages go in one frame to every component of the clicked object.
            if (clicked && clicked.activeInHierarchy)
                foreach (var c in clicked.components.ToList())
                {
                    Call(c, "OnMouseDown", false, null);
                    Call(c, "OnMouseUp", false, null);
                }
            foreach (var b in Behaviours())
                if (b.started && Live(b))
                    Call(b, "Update", false, null);
            foreach (var c in coroutines.ToList())
            {
                if (!Live(c.owner))
                    c.done = true;
                else if (c.Ready)
                    c.Advance();
                if (c.done)
                    coroutines.Remove(c);
            }
            foreach (var i in invokes.ToList())
            {
                if (!i.owner)
                    invokes.Remove(i);
                else if (Live(i.owner) && Time.time >= i.next)
                {
                    i.next += i.rate;
                    Call(i.owner, i.method, false, null);
                }
            }
            clicked = null;
            keys.Clear();
        }

        /// <summary>Ends the run: OnApplicationQuit to every active script, and the player's prefs saved.</summary>
        public static void Quit()
        {
            foreach (var go in objects.ToList())
                if (go.activeInHierarchy)
                    foreach (var c in go.components.ToList())
                        Call(c, "OnApplicationQuit", false, null);
            PlayerPrefs.Save();
            Running = false;
        }

        static bool Live(Component c) => c && c.gameObject.activeInHierarchy;

        static List<Behaviour> Behaviours() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<Behaviour>().Where(b => b.enabled).ToList();

        static void Load()
        {
            foreach (var go in objects.ToList())
                Object.Destroy(go);
            coroutines.Clear();
            invokes.Clear();
            scene = nextScene;
            nextScene = null;
            building = true;
            try { Scenes[scene](); }
            finally { building = false; }
            foreach (var go in objects.Where(o => o.transform.parent == null).ToList())
                Wake(go);
        }

        /// <summary>Awake to each component of an active object that has not had it.</summary>
        internal static void Wake(GameObject go)
        {
            if (building || !go.activeInHierarchy || !objects.Contains(go))
                return;
            foreach (var c in go.components.ToList())
                if (!c.awoken)
                {
                    c.awoken = true;
                    Call(c, "Awake", false, null);
                }
            foreach (var child in go.transform.children.ToList())
                Wake(child.gameObject);
        }

        internal static Component Attach(GameObject go, Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = go;
            Deserialize(c, 0);
            go.components.Add(c);
            return c;
        }

        internal static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag };
            go.SetActive(source.activeSelf);
            go.transform.parent = parent;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            go.transform.eulerAngles = source.transform.eulerAngles;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var copy = Attach(go, c.GetType());
                foreach (var f in Serialized(c.GetType()))
                    f.SetValue(copy, f.GetValue(c));
                map[c] = copy;
            }
            foreach (var child in source.transform.children)
                Copy(child.gameObject, go.transform, map);
            return go;
        }

        /// <summary>The fields that the engine's serializer keeps: public or [SerializeField], not [NonSerialized].</summary>
        internal static IEnumerable<FieldInfo> Serialized(Type type) =>
            type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.IsInitOnly);

        /// <summary>Leaves the fields as the serializer does: strings empty, arrays and lists empty, serializable classes created.</summary>
        internal static void Deserialize(object o, int depth)
        {
            foreach (var f in Serialized(o.GetType()))
            {
                Type t = f.FieldType;
                if (f.GetValue(o) != null)
                    continue;
                if (t == typeof(string))
                    f.SetValue(o, "");
                else if (t.IsArray)
                    f.SetValue(o, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                    f.SetValue(o, Activator.CreateInstance(t));
                else if (t.IsClass && t.IsSerializable && !typeof(Object).IsAssignableFrom(t) && depth < 7)
                {
                    object value = Activator.CreateInstance(t);
                    Deserialize(value, depth + 1);
                    f.SetValue(o, value);
                }
            }
        }

        /// <summary>Calls a script's method by name, private ones too, as the engine's messages do.</summary>
        internal static bool Call(Component target, string name, bool withValue, object value)
        {
            for (Type t = target.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == (withValue ? 1 : 0));
                if (m == null)
                    continue;
                try
                {
                    object result = m.Invoke(target, withValue ? new[] { value } : null);
                    if (result is IEnumerator routine && target is MonoBehaviour mb)
                        mb.StartCoroutine(routine);
                }
                catch (Exception e)
                {
                    Debug.Log(e is TargetInvocationException ? e.InnerException : e);
                }
                return true;
            }
            return false;
        }
    }
}
