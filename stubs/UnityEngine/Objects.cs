// Stand-in for the game engine (UnityEngine): not the engine, a plain replacement that lets the
// game's scripts run headless. Objects, components and the parts that the scripts put on them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        internal virtual bool Gone => false;

        // As in the engine, an object that has been destroyed compares equal to null.
        static bool Alive(Object o) => !(o is null) && !o.Gone;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || !Alive(a) && !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            Engine.Copy((GameObject)original, position, rotation);

        /// <summary>
        /// Takes only GameObjects: a component passed here throws an invalid cast in this stub,
        /// where Unity removes just that component.
        /// </summary>
        public static void Destroy(Object obj) => ((GameObject)obj).pendingDestroy = true;

        /// <summary>
        /// A component passed here throws too, where Unity keeps the component's object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed, pendingDestroy, kept, started;
        public string tag = "Untagged";
        public Transform transform = new Transform();

        /// <summary>A new object is part of the running scene; see Engine.Prefab for the others.</summary>
        public GameObject(string name)
        {
            this.name = name;
            Engine.scene.Add(this);
        }

        internal override bool Gone => destroyed;

        /// <summary>
        /// No Awake runs here in this stub, unlike Unity, which calls it at once for an active
        /// object; messages start only through Engine.Load or Instantiate.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Collider collider => GetComponent<Collider>();
        public AudioSource audio => GetComponent<AudioSource>();

        /// <summary>
        /// A tag that no object has, defined or not, gives null in this stub, unlike Unity, which
        /// throws for an undefined tag.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Engine.scene.Find(o => o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public Rigidbody rigidbody => gameObject.rigidbody;
        public Collider collider => gameObject.collider;
        public AudioSource audio => gameObject.audio;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        internal override bool Gone => gameObject.Gone;

        public Component GetComponent(Type type) => gameObject.GetComponent(type);

        /// <summary>A copy with its fields as they are, on another object.</summary>
        internal Component CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Call(this, methodName));
    }

    public class Transform
    {
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            // The setter stores the value as the local position even under a parent, unlike Unity,
            // which converts world to local; the rotation setter below does the same.
            set => localPosition = value;
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = value;
        }

        public Vector3 forward => rotation * new Vector3(0, 0, 1);
        public Vector3 up => rotation * new Vector3(0, 1, 0);

        public void Rotate(float xAngle, float yAngle, float zAngle) =>
            localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
    }

    /// <summary>Moves its object by velocity times the frame time; spin is kept, not applied.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
    }

    /// <summary>A trigger box of its object's localScale around its position.</summary>
    public class Collider : Component
    {
        Vector3 Half => transform.localScale * 0.5f;

        internal bool Overlaps(Collider other)
        {
            Vector3 distance = transform.position - other.transform.position, reach = Half + other.Half;
            for (int i = 0; i < 3; i++)
                if (Math.Abs(distance[i]) >= Math.Abs(reach[i]))
                    return false;
            return true;
        }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float near = 0, far = maxDistance;
            for (int i = 0; i < 3; i++)
            {
                float origin = ray.origin[i], direction = ray.direction[i];
                float low = transform.position[i] - Math.Abs(Half[i]), high = transform.position[i] + Math.Abs(Half[i]);
                if (direction == 0)
                {
                    if (origin < low || origin > high)
                        return false;
                    continue;
                }
                float t1 = (low - origin) / direction, t2 = (high - origin) / direction;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            if (near > far)
                return false;
            hitInfo.point = ray.origin + ray.direction * near;
            return true;
        }
    }

    public class AudioSource : Component
    {
        public bool isPlaying;

        public void Play() => isPlaying = true;
    }

    public class GUIText : Component
    {
        public string text = "";
    }

    /// <summary>A blank placeholder: an image with a name and no pixels.</summary>
    public class Texture2D : Object
    {
    }
}
