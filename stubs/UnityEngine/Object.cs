// A stand-in for the Unity engine runtime, made for this project: objects, components and the
// messages that the scripts in src/ use. No renderer, physics solver or audio.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        /// <summary>
        /// As in Unity, a destroyed object compares equal to null.
        /// </summary>
        public static bool operator == (Object a, Object b)
        {
            if (ReferenceEquals (a, b))
            {
                return true;
            }
            if (a is null)
            {
                return b.destroyed;
            }
            if (b is null)
            {
                return a.destroyed;
            }
            return false;
        }

        public static bool operator != (Object a, Object b)
        {
            return !(a == b);
        }

        public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation)
        {
            return Host.Clone (original, position, rotation);
        }

        /// <summary>
        /// The object goes at the end of the frame that is t seconds on.
        /// </summary>
        public static void Destroy (GameObject obj, float t = 0f)
        {
            Host.Destroy (obj, t);
        }

        public static void DontDestroyOnLoad (GameObject target)
        {
            target.keep = true;
        }
    }

    public sealed class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component> ();
        internal bool active = true;
        internal bool isPrefab;
        internal bool keep;

        public GameObject (string name)
        {
            this.name = name;
            transform = Attach (new Transform ());
            Host.objects.Add (this);
        }

        public Transform transform { get; }

        public bool activeSelf => active;

        /// <summary>
        /// An object under an inactive parent is inactive.
        /// </summary>
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        internal GameObject root => transform.parent is null ? this : transform.parent.gameObject.root;

        /// <summary>
        /// Unlike Unity, this stub never sends OnEnable or OnDisable when the object is switched on
        /// or off; Unity sends both.
        /// </summary>
        public void SetActive (bool value)
        {
            if (active == value)
            {
                return;
            }
            active = value;
            if (value)
            {
                Host.Awaken (this);
            }
            else
            {
                Host.StopCoroutines (this);
            }
        }

        public T GetComponent<T> () where T : Component
        {
            foreach (Component c in components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return null;
        }

        public T AddComponent<T> () where T : Component, new ()
        {
            T c = Attach (new T ());
            Host.Awaken (this);
            return c;
        }

        internal T Attach<T> (T c) where T : Component
        {
            c.gameObject = this;
            components.Add (c);
            return c;
        }

        /// <summary>
        /// The first active object in the scene with this tag, or null.
        /// </summary>
        public static GameObject FindWithTag (string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws.
            return Host.objects.Find (o => o.tag == tag && Host.InScene (o) && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public bool CompareTag (string tag)
        {
            return gameObject.tag == tag;
        }

        public T GetComponent<T> () where T : Component
        {
            return gameObject.GetComponent<T> ();
        }

        /// <summary>
        /// This object first, then its parents.
        /// </summary>
        public T GetComponentInParent<T> () where T : Component
        {
            for (Transform t = transform; t is not null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T> ();
                if (found is not null)
                {
                    return found;
                }
            }
            return null;
        }
    }

    public class MonoBehaviour : Component
    {
        const BindingFlags Messages = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        readonly Dictionary<string, Action> calls = new Dictionary<string, Action> ();
        internal bool awoken;
        internal bool started;

        /// <summary>
        /// Runs the routine at once up to its first yield.
        /// </summary>
        public Coroutine StartCoroutine (IEnumerator routine)
        {
            return Host.StartCoroutine (this, routine);
        }

        public void StopCoroutine (Coroutine routine)
        {
            routine.done = true;
        }

        public void InvokeRepeating (string methodName, float time, float repeatRate)
        {
            StartCoroutine (Repeat (methodName, time, repeatRate));
        }

        IEnumerator Repeat (string methodName, float time, float repeatRate)
        {
            yield return new WaitForSeconds (time);
            while (true)
            {
                Send (methodName);
                yield return new WaitForSeconds (repeatRate);
            }
        }

        /// <summary>
        /// Calls the message of that name, private or public, where the script has one.
        /// </summary>
        internal void Send (string message)
        {
            if (!calls.TryGetValue (message, out Action call))
            {
                MethodInfo method = GetType ().GetMethod (message, Messages, Type.EmptyTypes);
                // Unity runs a Start that returns IEnumerator as a coroutine. Here, a message
                // method that does not return void cannot be bound to Action, so CreateDelegate
                // throws instead.
                call = method?.CreateDelegate<Action> (this);
                calls[message] = call;
            }
            call?.Invoke ();
        }

        internal void Send (string message, Collider other)
        {
            GetType ().GetMethod (message, Messages, new[] { typeof (Collider) })?.CreateDelegate<Action<Collider>> (this) (other);
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double resumeAt;
        internal bool done;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds (float seconds)
        {
            this.seconds = seconds;
        }
    }
}
