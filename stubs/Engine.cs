// Stand-in for the Unity engine's object model and player loop: objects and components, scene
// loading from builders that the host registers, and the life cycle (Awake, Start, FixedUpdate,
// Update, coroutines, Invoke) called by name as Unity calls it. No rendering, input or physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        // Removes the object at the end of the frame.
        public static void Destroy(GameObject obj)
        {
            Engine.doomed.Add(obj);
        }

        public static void DontDestroyOnLoad(GameObject target)
        {
            target.scene.name = "DontDestroyOnLoad";
        }

        // Components of type T on active objects, oldest first.
        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return Engine.objects.Where(o => o.activeSelf).Select(o => o.GetComponent<T>()).Where(c => c != null).ToArray();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        public bool activeSelf { get; private set; } = true;
        // The scene whose load built it, or "DontDestroyOnLoad" once kept.
        public SceneManagement.Scene scene;
        internal bool destroyed;
        bool awoken;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            scene.name = Engine.loading?.scene;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        // An object's Awake runs when its scene loads, or on its first SetActive(true) after that.
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value)
            {
                Wake();
            }
        }

        internal void Wake()
        {
            if (awoken)
            {
                return;
            }
            awoken = true;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
            {
                Engine.Call(behaviour, "Awake");
            }
        }

        internal IEnumerable<MonoBehaviour> Running()
        {
            return activeSelf && awoken ? components.OfType<MonoBehaviour>().Where(b => b.enabled) : Enumerable.Empty<MonoBehaviour>();
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(o => o.activeSelf && o.tag == tag).ToArray();
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        public static GameObject FindWithTag(string tag)
        {
            return FindGameObjectWithTag(tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // Runs the routine to its first yield now, then one step a frame after Update.
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                Engine.coroutines.Add((this, routine));
            }
        }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add((this, methodName, Engine.time + time));
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
        internal string scene;
    }

    /// <summary>
    /// The host's side of the engine: scene builders by name, and one frame at a time.
    /// </summary>
    public static class Engine
    {
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> doomed = new List<GameObject>();
        internal static List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        internal static List<(MonoBehaviour owner, string method, double time)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static AsyncOperation loading;
        internal static double time;

        // One frame: Start for new behaviours, FixedUpdate, Update, coroutines, due Invokes, then
        // destroyed objects go and a requested scene loads.
        public static void Frame()
        {
            foreach (MonoBehaviour behaviour in Running().Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in Running())
            {
                Call(behaviour, "FixedUpdate");
            }
            foreach (MonoBehaviour behaviour in Running())
            {
                Call(behaviour, "Update");
            }
            foreach (var coroutine in coroutines.ToArray())
            {
                if (coroutine.owner.gameObject.destroyed || !coroutine.routine.MoveNext())
                {
                    coroutines.Remove(coroutine);
                }
            }
            foreach (var invoke in invokes.Where(i => i.time <= time || i.owner.gameObject.destroyed).ToArray())
            {
                invokes.Remove(invoke);
                if (!invoke.owner.gameObject.destroyed)
                {
                    Call(invoke.owner, invoke.method);
                }
            }
            time += 1.0 / 60;

            doomed.ForEach(Remove);
            doomed.Clear();
            if (loading != null)
            {
                objects.Where(o => o.scene.name != "DontDestroyOnLoad").ToList().ForEach(Remove);
                scenes[loading.scene]();
                foreach (GameObject o in objects.ToArray())
                {
                    if (o.activeSelf)
                    {
                        o.Wake();
                    }
                }
                loading.isDone = true;
                loading = null;
            }
        }

        static MonoBehaviour[] Running()
        {
            return objects.SelectMany(o => o.Running()).ToArray();
        }

        static void Remove(GameObject o)
        {
            o.destroyed = true;
            objects.Remove(o);
        }

        // Calls a life-cycle or invoked method by name, private ones too, where the type has it.
        internal static void Call(MonoBehaviour behaviour, string method)
        {
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
        }
    }
}
