// Stand-in for the Unity player loop and editor: the host's part. It keeps the scene's objects,
// sends Awake, OnEnable, Start, Update, the trigger messages, OnDisable and OnDestroy, steps
// coroutines on a simulated clock, loads scenes from the builders the example registers, copies
// prefabs, and sets [SerializeField] fields as the Inspector does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        private class Routine
        {
            public MonoBehaviour Owner;
            public IEnumerator Body;
            public double ResumeAt;
            public long Frame;
        }

        private const BindingFlags FIELDS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static List<GameObject> s_Objects = new List<GameObject>();
        private static double s_Clock;
        private static long s_Frame;
        private static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        private static readonly List<GameObject> s_ToDestroy = new List<GameObject>();
        private static string s_SceneToLoad;
        private static List<Routine> s_Routines = new List<Routine>();
        private static List<(BoxCollider, BoxCollider)> s_Overlaps = new List<(BoxCollider, BoxCollider)>();
        private static readonly Dictionary<(Type, string), MethodInfo> s_Messages = new Dictionary<(Type, string), MethodInfo>();

        public static string ActiveScene { get; private set; }

        /// <summary>
        /// Ends the running game as leaving play mode does: every object is gone, the clock, input
        /// and Random start over, and the registered scenes are forgotten.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in s_Objects) MarkDestroyed(go);
            s_Objects = new List<GameObject>();
            s_Routines = new List<Routine>();
            s_Overlaps = new List<(BoxCollider, BoxCollider)>();
            s_Scenes.Clear();
            s_ToDestroy.Clear();
            s_SceneToLoad = ActiveScene = null;
            s_Clock = s_Frame = 0;
            Input.Clear(true);
            Random.Reseed();
            Application.hasQuit = false;
        }

        public static void AddScene(string name, Action build) => s_Scenes[name] = build;

        /// <summary>Loads the scene now, as at the end of a frame.</summary>
        public static void Load(string name)
        {
            s_SceneToLoad = name;
            EndOfFrame();
        }

        /// <summary>Takes a hierarchy out of the scene: a template for Instantiate.</summary>
        public static GameObject AsPrefab(GameObject root)
        {
            foreach (GameObject go in Hierarchy(root)) s_Objects.Remove(go);
            return root;
        }

        /// <summary>Sets fields by name on a component, asset or boxed struct, as the Inspector does.</summary>
        public static T Set<T>(T target, params object[] namesAndValues)
        {
            object box = target;
            for (int i = 0; i < namesAndValues.Length; i += 2)
            {
                string name = (string)namesAndValues[i];
                FieldInfo field = null;
                for (Type t = box.GetType(); field == null && t != null; t = t.BaseType) field = t.GetField(name, FIELDS);
                if (field == null) throw new ArgumentException(box.GetType().Name + " has no field " + name);
                field.SetValue(box, namesAndValues[i + 1]);
            }
            return (T)box;
        }

        public static void Wait(float seconds)
        {
            // Rounds to whole frames of the fixed 0.02-second step, so wait 1 runs 50 frames, wait
            // 0.03 runs 2 and wait 0.01 runs none.
            for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0 && !Application.hasQuit; i--) Frame();
        }

        public static void Frame()
        {
            s_Frame++;
            s_Clock = s_Frame * (double)Time.deltaTime;
            Wake();
            foreach (MonoBehaviour mb in Object.FindObjectsOfType<MonoBehaviour>().Where(b => !b.m_Started))
            {
                mb.m_Started = true;
                Send(mb, "Start");
            }
            Triggers();
            foreach (MonoBehaviour mb in Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.m_Started)) Send(mb, "Update");
            foreach (Routine r in s_Routines.ToList())
            {
                if (r.Owner.m_Destroyed) s_Routines.Remove(r);
                else if (r.Frame < s_Frame && s_Clock >= r.ResumeAt - 1e-4 && !Step(r)) s_Routines.Remove(r);
            }
            Input.Clear(false);
            EndOfFrame();
        }

        internal static void LoadScene(string name) => s_SceneToLoad = name;

        internal static void Destroy(GameObject go)
        {
            s_ToDestroy.AddRange(Hierarchy(go));
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { Owner = owner, Body = body };
            if (Step(r)) s_Routines.Add(r);
        }

        internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            List<GameObject> originals = Hierarchy(original).ToList();
            Dictionary<object, object> copies = new Dictionary<object, object>();
            MethodInfo clone = typeof(object).GetMethod("MemberwiseClone", FIELDS);
            foreach (GameObject go in originals)
            {
                // Every field is copied here, private ones included, whereas Unity's Instantiate
                // copies only serialized fields; other reference fields stay shared with the
                // original.
                copies[go] = clone.Invoke(go, null);
                foreach (Component c in go.m_Components) copies[c] = clone.Invoke(c, null);
            }
            // Fields that point into the original hierarchy, or lists of them, point at the copies;
            // assets stay shared.
            foreach (object copy in copies.Values)
            {
                for (Type t = copy.GetType(); t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(FIELDS | BindingFlags.DeclaredOnly))
                    {
                        object value = f.GetValue(copy);
                        if (value is IList list)
                        {
                            list = value is Array array ? (IList)array.Clone() : (IList)Activator.CreateInstance(value.GetType(), value);
                            for (int i = 0; i < list.Count; i++) list[i] = Copy(list[i], copies);
                            value = list;
                        }
                        f.SetValue(copy, Copy(value, copies));
                    }
                }
            }
            GameObject root = (GameObject)copies[original];
            root.transform.localPosition = position;
            root.transform.localRotation = rotation;
            s_Objects.AddRange(originals.Select(go => (GameObject)copies[go]));
            Wake();
            return root;
        }

        private static object Copy(object value, Dictionary<object, object> copies)
        {
            return value != null && copies.TryGetValue(value, out object copy) ? copy : value;
        }

        private static IEnumerable<GameObject> Hierarchy(GameObject root)
        {
            return new[] { root }.Concat(root.transform.m_Children.ToList().SelectMany(c => Hierarchy(c.gameObject)));
        }

        private static void Wake()
        {
            foreach (MonoBehaviour mb in Object.FindObjectsOfType<MonoBehaviour>().Where(b => !b.m_Awoken))
            {
                mb.m_Awoken = true;
                Send(mb, "Awake");
                Send(mb, "OnEnable");
            }
        }

        private static void Send(MonoBehaviour mb, string message, object arg = null)
        {
            if (!s_Messages.TryGetValue((mb.GetType(), message), out MethodInfo method))
            {
                method = s_Messages[(mb.GetType(), message)] = mb.GetType().GetMethod(message, FIELDS);
            }
            method?.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, arg == null ? null : new[] { arg }, null);
        }

        private static bool Step(Routine r)
        {
            if (!r.Body.MoveNext()) return false;
            // Any yielded value other than WaitForSeconds counts as a one-frame wait here, whereas
            // Unity, for example, waits for a yielded Coroutine to finish.
            r.ResumeAt = s_Clock + (r.Body.Current is WaitForSeconds wait ? wait.m_Seconds : 0);
            r.Frame = s_Frame;
            return true;
        }

        /// <summary>
        /// Boxes on two different root objects overlap when they do on every world axis; touching
        /// faces don't count. Each side's MonoBehaviours get the other collider.
        /// </summary>
        private static void Triggers()
        {
            // Unity needs a Rigidbody and an isTrigger collider and turns center and size with the
            // Transform; here every box counts, and center is added on world axes.
            var boxes = Object.FindObjectsOfType<BoxCollider>()
                .Select(b => (box: b, root: b.transform.root, centre: b.transform.position + b.center)).ToList();
            List<(BoxCollider, BoxCollider)> now = new List<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    var a = boxes[i];
                    var b = boxes[j];
                    Vector3 d = a.centre - b.centre;
                    Vector3 s = (a.box.size + b.box.size) * 0.5f;
                    if (a.root != b.root && Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z)
                    {
                        now.Add((a.box, b.box));
                    }
                }
            }
            HashSet<(BoxCollider, BoxCollider)> before = new HashSet<(BoxCollider, BoxCollider)>(s_Overlaps);
            HashSet<(BoxCollider, BoxCollider)> after = new HashSet<(BoxCollider, BoxCollider)>(now);
            foreach (var pair in s_Overlaps.Where(p => !after.Contains(p) && !p.Item1.m_Destroyed && !p.Item2.m_Destroyed))
            {
                SendBoth(pair, "OnTriggerExit");
            }
            foreach (var pair in now) SendBoth(pair, before.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            s_Overlaps = now;
        }

        private static void SendBoth((BoxCollider a, BoxCollider b) pair, string message)
        {
            foreach (MonoBehaviour mb in pair.a.gameObject.m_Components.OfType<MonoBehaviour>().ToList()) Send(mb, message, pair.b);
            foreach (MonoBehaviour mb in pair.b.gameObject.m_Components.OfType<MonoBehaviour>().ToList()) Send(mb, message, pair.a);
        }

        private static void EndOfFrame()
        {
            while (s_ToDestroy.Count > 0 || s_SceneToLoad != null)
            {
                List<GameObject> dying = s_ToDestroy.Distinct().Where(go => !go.m_Destroyed).ToList();
                s_ToDestroy.Clear();
                foreach (MonoBehaviour mb in dying.SelectMany(go => go.m_Components.OfType<MonoBehaviour>()).Where(b => b.m_Awoken))
                {
                    Send(mb, "OnDisable");
                    Send(mb, "OnDestroy");
                }
                foreach (GameObject go in dying)
                {
                    MarkDestroyed(go);
                    s_Objects.Remove(go);
                }
                if (s_ToDestroy.Count == 0 && s_SceneToLoad != null)
                {
                    // Every object not kept by DontDestroyOnLoad goes, then the scene's builder runs.
                    s_ToDestroy.AddRange(s_Objects.Where(go => !go.transform.root.gameObject.m_Persistent));
                    if (s_ToDestroy.Count > 0) continue;
                    ActiveScene = s_SceneToLoad;
                    s_SceneToLoad = null;
                    // A name never given to AddScene throws here after the old scene is already
                    // gone; Unity instead logs an error at LoadScene and keeps the current scene.
                    s_Scenes[ActiveScene]();
                    Wake();
                }
            }
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.m_Destroyed = true;
            go.m_Components.ForEach(c => c.m_Destroyed = true);
        }
    }
}
