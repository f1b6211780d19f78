// A stand-in for the Unity engine runtime, made for this project: the engine's own loop, which the
// host program (example/) and the tests drive. It runs frames, coroutines, instantiation, scenes
// and the contacts that the host delivers; there is no physics solver.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameTime = 0.02f;
        const double Epsilon = 1e-6;
        internal static readonly List<GameObject> objects = new List<GameObject> ();
        internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>> ();
        internal static readonly HashSet<string> pressed = new HashSet<string> ();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();
        static readonly List<Coroutine> routines = new List<Coroutine> ();
        static readonly List<KeyValuePair<GameObject, double>> destroys = new List<KeyValuePair<GameObject, double>> ();
        internal static int activeScene;
        internal static int pendingScene = -1;
        static bool loading;
        static long frames;

        internal static double now => frames * (double)FrameTime;

        /// <summary>
        /// Every live object in the scene, active or not, in the order they were made.
        /// </summary>
        public static IEnumerable<GameObject> Objects => objects.Where (InScene).ToList ();

        /// <summary>
        /// A fresh world: no objects, scenes, input or time.
        /// </summary>
        public static void Reset ()
        {
            foreach (GameObject o in objects.ToArray ())
            {
                Remove (o);
            }
            objects.Clear ();
            scenes.Clear ();
            pressed.Clear ();
            axes.Clear ();
            routines.Clear ();
            destroys.Clear ();
            activeScene = 0;
            pendingScene = -1;
            frames = 0;
            Application.quitRequested = false;
        }

        /// <summary>
        /// Scenes take build indexes in the order they are added.
        /// </summary>
        public static void AddScene (string name, Action build)
        {
            scenes.Add (new KeyValuePair<string, Action> (name, build));
        }

        /// <summary>
        /// Loads a scene at once, as at the start of the game.
        /// </summary>
        public static void LoadScene (int buildIndex)
        {
            Load (buildIndex);
        }

        /// <summary>
        /// Keeps an object and its children out of the scene, as a prefab: no messages, not found by tag.
        /// </summary>
        public static void MarkPrefab (GameObject prefab)
        {
            prefab.isPrefab = true;
        }

        public static GameObject FindPrefab (string name)
        {
            return objects.Find (o => o.isPrefab && o.name == name);
        }

        public static void SetAxis (string axisName, float value)
        {
            axes[axisName] = value;
        }

        /// <summary>
        /// A key or button, down for the next frame.
        /// </summary>
        public static void Press (string name)
        {
            pressed.Add (name);
        }

        /// <summary>
        /// Starts, FixedUpdate, movement, Update, due coroutines, then the end of the frame. True
        /// when a scene was loaded at its end.
        /// </summary>
        public static bool Frame ()
        {
            frames++;
            // Scripts made later in the frame have not started, so they skip its FixedUpdate and
            // Update anyway.
            List<MonoBehaviour> behaviours = Objects.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
            foreach (MonoBehaviour b in behaviours)
            {
                if (!b.started && Live (b))
                {
                    b.started = true;
                    b.Send ("Start");
                }
            }
            Each (behaviours, "FixedUpdate");
            foreach (GameObject o in Objects)
            {
                Rigidbody rb = o.GetComponent<Rigidbody> ();
                if (rb is not null && o.activeInHierarchy)
                {
                    o.transform.position = o.transform.position + rb.velocity * FrameTime;
                }
            }
            Each (behaviours, "Update");
            foreach (Coroutine c in routines.ToArray ())
            {
                if (!c.done && now + Epsilon >= c.resumeAt)
                {
                    Step (c);
                }
            }
            routines.RemoveAll (c => c.done);
            return EndOfFrame ();
        }

        /// <summary>
        /// Runs frames for that many seconds.
        /// </summary>
        public static void Wait (float seconds)
        {
            for (int i = (int)Math.Round (seconds / FrameTime); i > 0; i--)
            {
                Frame ();
            }
        }

        /// <summary>
        /// Begins (enter) or ends a contact between two live, active objects with colliders: each
        /// script on one hears of the other's collider. False when there is no such contact.
        /// </summary>
        public static bool Contact (GameObject a, GameObject b, bool enter)
        {
            Collider ca = Touchable (a);
            Collider cb = Touchable (b);
            if (ca is null || cb is null || ReferenceEquals (a, b))
            {
                return false;
            }
            string message = enter ? "OnTriggerEnter" : "OnTriggerExit";
            foreach (MonoBehaviour m in a.components.OfType<MonoBehaviour> ().ToArray ())
            {
                m.Send (message, cb);
            }
            foreach (MonoBehaviour m in b.components.OfType<MonoBehaviour> ().ToArray ())
            {
                m.Send (message, ca);
            }
            return true;
        }

        static Collider Touchable (GameObject o)
        {
            return o is null || !InScene (o) || !o.activeInHierarchy ? null : o.GetComponent<Collider> ();
        }

        internal static bool InScene (GameObject o)
        {
            return !o.destroyed && !o.root.isPrefab;
        }

        static bool Live (MonoBehaviour b)
        {
            return !b.destroyed && b.gameObject.activeInHierarchy;
        }

        static void Each (List<MonoBehaviour> behaviours, string message)
        {
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.started && Live (b))
                {
                    b.Send (message);
                }
            }
        }

        /// <summary>
        /// Awake for the active scripts on the object that have not had it, unless a scene is
        /// being built: then Awake waits until the builder is done.
        /// </summary>
        internal static void Awaken (GameObject o)
        {
            if (loading || !InScene (o) || !o.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour> ().ToArray ())
            {
                if (!b.awoken)
                {
                    b.awoken = true;
                    b.Send ("Awake");
                }
            }
            foreach (Transform child in o.transform.children.ToArray ())
            {
                Awaken (child.gameObject);
            }
        }

        internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            routines.Add (c);
            Step (c);
            return c;
        }

        static void Step (Coroutine c)
        {
            if (!c.routine.MoveNext ())
            {
                c.done = true;
                return;
            }
            c.resumeAt = now + (c.routine.Current is WaitForSeconds wait ? wait.seconds : FrameTime);
        }

        /// <summary>
        /// Ends the coroutines of the object and of its children.
        /// </summary>
        internal static void StopCoroutines (GameObject o)
        {
            foreach (Coroutine c in routines)
            {
                for (Transform t = c.owner.transform; t is not null; t = t.parent)
                {
                    if (ReferenceEquals (t.gameObject, o))
                    {
                        c.done = true;
                    }
                }
            }
        }

        internal static void Destroy (GameObject obj, float t)
        {
            if (obj is not null && !obj.destroyed)
            {
                destroys.Add (new KeyValuePair<GameObject, double> (obj, now + t));
            }
        }

        static bool EndOfFrame ()
        {
            DestroyDue ();
            pressed.Clear ();
            if (pendingScene < 0)
            {
                return false;
            }
            Load (pendingScene);
            return true;
        }

        static void DestroyDue ()
        {
            foreach (KeyValuePair<GameObject, double> d in destroys.ToArray ())
            {
                if (d.Value <= now + Epsilon)
                {
                    destroys.Remove (d);
                    Remove (d.Key);
                }
            }
            objects.RemoveAll (o => o.destroyed);
        }

        static void Remove (GameObject o)
        {
            if (o.destroyed)
            {
                return;
            }
            StopCoroutines (o);
            foreach (Transform child in o.transform.children.ToArray ())
            {
                Remove (child.gameObject);
            }
            o.transform.parent?.children.Remove (o.transform);
            o.destroyed = true;
            foreach (Component c in o.components)
            {
                c.destroyed = true;
            }
        }

        /// <summary>
        /// All but the objects kept by DontDestroyOnLoad go, the builder runs, then Awake for the
        /// new active scripts, so that what the builder wires is set before Awake.
        /// </summary>
        static void Load (int buildIndex)
        {
            pendingScene = -1;
            foreach (GameObject o in objects.ToArray ())
            {
                if (!o.root.keep)
                {
                    Remove (o);
                }
            }
            objects.RemoveAll (o => o.destroyed);
            int first = objects.Count;
            activeScene = buildIndex;
            loading = true;
            scenes[buildIndex].Value ();
            loading = false;
            foreach (GameObject o in objects.GetRange (first, objects.Count - first))
            {
                Awaken (o);
            }
            DestroyDue ();
        }

        /// <summary>
        /// A copy of the object and its children with their scripts' public fields; references into
        /// the original point at the copy. Awake at once, Start before its first Update.
        /// </summary>
        internal static GameObject Clone (GameObject original, Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object> (ReferenceEqualityComparer.Instance);
            GameObject clone = Copy (original, copies);
            foreach (KeyValuePair<Object, Object> pair in copies)
            {
                if (pair.Key is Component from)
                {
                    foreach (FieldInfo field in from.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public))
                    {
                        object value = field.GetValue (from);
                        field.SetValue (pair.Value, value is Object o && copies.TryGetValue (o, out Object copy) ? copy : value);
                    }
                }
            }
            clone.name = original.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Awaken (clone);
            return clone;
        }

        static GameObject Copy (GameObject original, Dictionary<Object, Object> copies)
        {
            GameObject clone = new GameObject (original.name) { tag = original.tag, active = original.active };
            copies[original] = clone;
            copies[original.transform] = clone.transform;
            foreach (Component c in original.components)
            {
                if (c is not Transform)
                {
                    copies[c] = clone.Attach ((Component)Activator.CreateInstance (c.GetType ()));
                }
            }
            foreach (Transform child in original.transform.children)
            {
                Copy (child.gameObject, copies).transform.parent = clone.transform;
            }
            return clone;
        }
    }
}
