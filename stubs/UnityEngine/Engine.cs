// Stand-in for the game engine (UnityEngine): not the engine, a plain replacement that lets the
// game's scripts run headless. This part is the engine's loop, which the start and the tests drive:
// scenes by name, frames at a fixed frame time, and the touches and keys of each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The builders of the scenes, by the names that Application.LoadLevel takes.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        /// <summary>The objects of the running scene, prefabs left out.</summary>
        public static readonly List<GameObject> scene = new List<GameObject>();
        /// <summary>The buttons and labels drawn in the last frame.</summary>
        public static readonly List<string> drawn = new List<string>();
        public static Touch? touch;
        public static KeyCode? key;
        public static string pendingLevel;
        public static bool quit;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float resumeAt;
        }

        static readonly List<Routine> routines = new List<Routine>();
        static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        /// <summary>An object that Instantiate copies; it is not part of the running scene.</summary>
        public static GameObject Prefab(string name)
        {
            GameObject prefab = new GameObject(name);
            scene.Remove(prefab);
            return prefab;
        }

        /// <summary>The scene's objects go, but those kept, and the scene's builder runs.</summary>
        public static void Load(string level)
        {
            foreach (GameObject obj in scene.ToArray())
                if (!obj.kept)
                    Remove(obj);
            Application.loadedLevelName = level;
            int first = scene.Count;
            scenes[level]();
            foreach (GameObject obj in scene.GetRange(first, scene.Count - first))
                Awaken(obj);
        }

        /// <summary>Everything goes, the prefs too, and time starts again.</summary>
        public static void Reset()
        {
            foreach (GameObject obj in scene.ToArray())
                Remove(obj);
            routines.Clear();
            PlayerPrefs.DeleteAll();
            Time.time = 0;
            pendingLevel = null;
            quit = false;
        }

        /// <summary>A finger held at (x, y) for that long: it begins, stays and ends.</summary>
        public static void Hold(float x, float y, float seconds)
        {
            int frames = Math.Max(2, Frames(seconds));
            for (int i = 0; i < frames && !quit; i++)
            {
                TouchPhase phase = i == 0 ? TouchPhase.Began : i == frames - 1 ? TouchPhase.Ended : TouchPhase.Stationary;
                Step(new Touch { position = new Vector3(x, y, 0), phase = phase });
            }
        }

        public static void Wait(float seconds)
        {
            for (int i = Frames(seconds); i > 0 && !quit; i--)
                Step();
        }

        static int Frames(float seconds) => (int)Math.Round(seconds / Time.deltaTime);

        public static void Step(Touch? touch = null, KeyCode? key = null)
        {
            Engine.touch = touch;
            Engine.key = key;
            Time.time += Time.deltaTime;
            for (GameObject obj; (obj = scene.Find(o => !o.started)) != null;)
            {
                obj.started = true;
                Send(obj, "Start");
            }
            GameObject[] live = scene.ToArray();
            SendAll(live, "FixedUpdate");
            foreach (GameObject obj in live)
                if (obj.rigidbody != null && !obj.pendingDestroy)
                    obj.rigidbody.position += obj.rigidbody.velocity * Time.deltaTime;
            Contacts(live);
            SendAll(live, "Update");
            foreach (Routine routine in routines.ToArray())
                if (routine.owner.Gone)
                    routines.Remove(routine);
                else if (Time.time >= routine.resumeAt)
                {
                    routines.Remove(routine);
                    Resume(routine);
                }
            drawn.Clear();
            GUI.tooltip = "";
            SendAll(live, "OnGUI");
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                Load(level);
            }
            foreach (GameObject obj in scene.FindAll(o => o.pendingDestroy))
                Remove(obj);
        }

        /// <summary>Boxes that begin to overlap meet, boxes that part leave; the same tag never meets.</summary>
        static void Contacts(GameObject[] live)
        {
            List<Collider> colliders = new List<Collider>();
            foreach (GameObject obj in live)
                if (obj.collider != null)
                    colliders.Add(obj.collider);
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.tag == b.tag || a.gameObject.pendingDestroy || b.gameObject.pendingDestroy)
                        continue;
                    bool overlap = a.Overlaps(b);
                    if (overlap == contacts.Contains((a, b)))
                        continue;
                    string message = overlap ? "OnTriggerEnter" : "OnTriggerExit";
                    if (overlap)
                        contacts.Add((a, b));
                    else
                        contacts.Remove((a, b));
                    Send(a.gameObject, message, b);
                    Send(b.gameObject, message, a);
                }
        }

        internal static GameObject Copy(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component component in original.components)
                copy.components.Add(component.CopyTo(copy));
            Awaken(copy);
            return copy;
        }

        static void Awaken(GameObject obj)
        {
            Send(obj, "Awake");
            Send(obj, "OnEnable");
        }

        static void Remove(GameObject obj)
        {
            obj.destroyed = true;
            scene.Remove(obj);
            contacts.RemoveWhere(pair => pair.Item1.Gone || pair.Item2.Gone);
            Send(obj, "OnDisable");
        }

        static void SendAll(GameObject[] objects, string message)
        {
            foreach (GameObject obj in objects)
                if (!obj.pendingDestroy)
                    Send(obj, message);
        }

        static void Send(GameObject obj, string message, params object[] args)
        {
            foreach (Component component in obj.components.ToArray())
                Call(component, message, args);
        }

        /// <summary>Calls a message by name, public or private, where the component has one.</summary>
        internal static object Call(Component component, string message, params object[] args)
        {
            MethodInfo method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                return method?.Invoke(component, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
                return null;
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) =>
            Resume(new Routine { owner = owner, body = body });

        /// <summary>Runs a coroutine to its next yield; WaitForSeconds resumes it once Time.time has moved on that far.</summary>
        static void Resume(Routine routine)
        {
            if (!routine.body.MoveNext())
                return;
            WaitForSeconds wait = routine.body.Current as WaitForSeconds;
            routine.resumeAt = Time.time + (wait == null ? Time.deltaTime : wait.seconds);
            routines.Add(routine);
        }
    }
}
