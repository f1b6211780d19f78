// A stand-in for the Unity engine runtime, made for this project: the built-in components that
// the scripts in src/ use. Nothing is drawn, simulated or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Position and rotation relative to the parent; the parent also decides whether an object is
    /// active.
    /// </summary>
    public sealed class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform> ();
        Transform parentTransform;

        /// <summary>
        /// Setting it keeps the world position and rotation.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove (this);
                parentTransform = value;
                value?.children.Add (this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            get { return parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
            set { localPosition = parentTransform is null ? value : Quaternion.Inverse (parentTransform.rotation) * (value - parentTransform.position); }
        }

        public Quaternion rotation
        {
            get { return parentTransform is null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform is null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
        }

        public Vector3 forward => rotation * Vector3.forward;

        /// <summary>
        /// Degrees about the object's own axes.
        /// </summary>
        public void Rotate (float xAngle, float yAngle, float zAngle)
        {
            localRotation = localRotation * Quaternion.Euler (xAngle, yAngle, zAngle);
        }
    }

    /// <summary>
    /// The host moves it by velocity each frame; angularVelocity is only held.
    /// </summary>
    public sealed class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public Quaternion rotation
        {
            get { return transform.rotation; }
            set { transform.rotation = value; }
        }
    }

    /// <summary>
    /// Marks an object that can take part in a contact that the host delivers.
    /// </summary>
    public sealed class Collider : Component
    {
    }

    /// <summary>
    /// Plays nothing; counts the calls.
    /// </summary>
    public sealed class AudioSource : Component
    {
        public int timesPlayed;

        public void Play ()
        {
            timesPlayed++;
        }
    }
}
