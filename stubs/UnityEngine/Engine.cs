// Stands in for the Unity player loop: it keeps the loaded scene's objects and runs Awake, Start,
// Update, coroutines and Invoke frame by frame with a fixed time step.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invocation
        {
            internal MonoBehaviour owner;
            internal string name;
            internal double due;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static int frame;
        internal static double time;
        internal static int? levelToLoad;

        public static bool quit { get; internal set; }

        /// <summary>
        /// Drops the current scene, builds scene <paramref name="level"/> and wakes and starts it.
        /// </summary>
        public static void Load(int level)
        {
            // Every object goes without OnDisable or OnDestroy being called, whereas Unity sends
            // both and keeps objects marked with DontDestroyOnLoad.
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            levelToLoad = null;
            quit = false;
            Application.loadedLevel = level;
            Scenes.Build(level);
            foreach (GameObject root in objects.Where(o => o.transform.parent == null).ToArray())
            {
                Awake(root);
            }
            StartAll();
        }

        public static void Frame()
        {
            frame++;
            time += Time.deltaTime;
            StartAll();
            // Only Update is called each frame; FixedUpdate, LateUpdate and OnGUI, which Unity
            // also runs, are never looked up.
            for (int i = 0, count = behaviours.Count; i < count; i++)
            {
                if (behaviours[i].started && Running(behaviours[i]))
                {
                    Call(behaviours[i], Method(behaviours[i], "Update"), null);
                }
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutines.Contains(coroutine) && !coroutine.endOfFrame && coroutine.frame < frame && coroutine.due <= time + 1e-6)
                {
                    coroutine.Step();
                }
            }
            foreach (Invocation invocation in invokes.Where(i => i.due <= time + 1e-6).ToArray())
            {
                invokes.Remove(invocation);
                Call(invocation.owner, Method(invocation.owner, invocation.name), null);
            }
            StartAll();
            foreach (Coroutine coroutine in coroutines.Where(c => c.endOfFrame).ToArray())
            {
                if (coroutines.Contains(coroutine))
                {
                    coroutine.Step();
                }
            }
            Input.Clear();
            if (levelToLoad != null)
            {
                Load(levelToLoad.Value);
            }
        }

        public static void Run(float seconds)
        {
            for (float passed = 0; passed < seconds && !quit; passed += Time.deltaTime)
            {
                Frame();
            }
        }

        static bool Running(MonoBehaviour behaviour)
        {
            return behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        static void StartAll()
        {
            for (int i = 0; i < behaviours.Count; i++)
            {
                if (!behaviours[i].started && Running(behaviours[i]))
                {
                    behaviours[i].started = true;
                    Call(behaviours[i], Method(behaviours[i], "Start"), null);
                }
            }
        }

        internal static void Awake(GameObject gameObject)
        {
            if (!gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToArray())
            {
                behaviour.awoken = true;
                Call(behaviour, Method(behaviour, "Awake"), null);
            }
            foreach (Transform child in gameObject.transform.children.ToArray())
            {
                Awake(child.gameObject);
            }
        }

        internal static void StopInactive()
        {
            coroutines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy);
        }

        internal static MethodInfo Method(MonoBehaviour behaviour, string name)
        {
            return behaviour.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        /// <summary>
        /// Calls a method found by name, as the engine does, and logs what it throws.
        /// </summary>
        internal static object Call(MonoBehaviour behaviour, MethodInfo method, object value)
        {
            if (method == null)
            {
                return null;
            }
            try
            {
                return method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
                return null;
            }
        }

        internal static void LogException(System.Exception e)
        {
            // Only the type and message are logged here; Unity's console also gives the stack
            // trace.
            Debug.LogError(e.GetType().Name + ": " + e.Message);
        }
    }
}
