// Stand-in for the Unity engine: the frame loop that the Unity player runs, the stand-in's own calls for the start.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double until;
        internal bool realtime;
        internal int frame;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForSecondsRealtime
    {
        internal float seconds;

        public WaitForSecondsRealtime(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Level
    {
        // Use to hold the level's objects in the order they were made
        public static List<GameObject> objects = new List<GameObject>();
        // Use to hold the log lines, the sounds played among them
        public static List<string> log = new List<string>();
        internal static List<Object> doomed = new List<Object>();
        static List<Coroutine> routines = new List<Coroutine>();
        static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static bool running;
        static bool inFrame;
        static string pending;
        static int frame;

        // Use to begin a run afresh: time, physics settings and log
        public static void Reset()
        {
            Time.timeScale = 1f;
            Time.time = Time.realtime = 0;
            Physics2D.Reset();
            Random.random = new System.Random(1);
            log.Clear();
        }

        // Use to keep a prefab outside the level, as an asset is kept
        public static void Hold(GameObject prefab)
        {
            objects.Remove(prefab);
            foreach (Transform child in prefab.transform.children)
            {
                Hold(child.gameObject);
            }
        }

        // Use to end the level and lay out the named one, at the end of the frame when one is running
        internal static void Load(string name)
        {
            pending = name;
            if (inFrame)
            {
                return;
            }
            pending = null;
            running = false;
            foreach (GameObject obj in objects.ToList())
            {
                Destroyed(obj);
            }
            objects.Clear();
            routines.Clear();
            Physics2D.Clear();
            SceneManager.Loaded(name);
            // The editor's pass over the laid-out level
            Send(objects.ToList(), "OnDrawGizmos");
            Send(objects.ToList(), "OnDrawGizmosSelected");
            running = true;
            foreach (GameObject obj in objects.ToList())
            {
                Wake(obj);
            }
            StartAll();
        }

        // Use to run one frame: one fixed step of 0.02 s
        public static void Step()
        {
            // One frame here is exactly one 0.02 s fixed step, so FixedUpdate and Update run once
            // each per frame; in Unity the two are timed apart and their counts per frame vary.
            inFrame = true;
            StartAll();
            if (Time.timeScale > 0)
            {
                Send(Live(), "FixedUpdate", true);
                Physics2D.Simulate(Time.deltaTime);
            }
            Send(Live(), "Update", true);
            foreach (Coroutine routine in routines.ToList())
            {
                bool ready = (routine.realtime ? Time.realtime : Time.time) >= routine.until - 1e-6;
                if (!routine.owner || !routine.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(routine);
                }
                else if (routine.frame != frame && ready)
                {
                    Advance(routine);
                }
            }
            Send(Live(), "LateUpdate", true);
            Time.time += Time.deltaTime;
            // Real time advances a fixed 0.02 s per frame here, unlike Unity, whose real time
            // follows the clock.
            Time.realtime += 0.02;
            frame++;
            foreach (Object obj in doomed.ToList())
            {
                if (obj is GameObject gone)
                {
                    gone.transform.SetParent(null);
                    objects.Remove(gone);
                    Destroyed(gone);
                }
                else
                {
                    obj.destroyed = true;
                    ((Component)obj).gameObject.components.Remove((Component)obj);
                }
            }
            doomed.Clear();
            inFrame = false;
            if (pending != null)
            {
                Load(pending);
            }
        }

        static void Destroyed(GameObject obj)
        {
            obj.destroyed = true;
            obj.components.ForEach(part => part.destroyed = true);
            foreach (Transform child in obj.transform.children)
            {
                objects.Remove(child.gameObject);
                Destroyed(child.gameObject);
            }
        }

        static List<GameObject> Live()
        {
            return objects.Where(obj => obj.activeInHierarchy).ToList();
        }

        // Use to run Awake on an active object's behaviours and its children's, once
        internal static void Wake(GameObject obj)
        {
            if (!running || !obj.activeInHierarchy || !objects.Contains(obj))
            {
                return;
            }
            foreach (MonoBehaviour behaviour in obj.components.OfType<MonoBehaviour>().ToList())
            {
                if (!behaviour.awoken)
                {
                    behaviour.awoken = true;
                    // Only Awake is sent when an object wakes; OnEnable, which Unity sends right
                    // after Awake, is never sent in this stub, nor are OnDisable and OnDestroy.
                    Call(behaviour, "Awake");
                }
            }
            foreach (Transform child in obj.transform.children.ToList())
            {
                Wake(child.gameObject);
            }
        }

        static void StartAll()
        {
            foreach (GameObject obj in Live())
            {
                foreach (MonoBehaviour behaviour in obj.components.OfType<MonoBehaviour>().ToList())
                {
                    if (behaviour.enabled && !behaviour.started)
                    {
                        behaviour.started = true;
                        Call(behaviour, "Start");
                    }
                }
            }
        }

        // Use to send a message by name to the behaviours of the given objects
        internal static void Send(List<GameObject> targets, string message, bool enabledOnly = false, params object[] args)
        {
            foreach (GameObject obj in targets)
            {
                foreach (MonoBehaviour behaviour in obj.components.OfType<MonoBehaviour>().ToList())
                {
                    if (!obj.destroyed && obj.activeInHierarchy && (!enabledOnly || behaviour.enabled && behaviour.started))
                    {
                        Call(behaviour, message, args);
                    }
                }
            }
        }

        static void Call(MonoBehaviour behaviour, string message, params object[] args)
        {
            if (!messages.TryGetValue((behaviour.GetType(), message), out MethodInfo method))
            {
                method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                messages[(behaviour.GetType(), message)] = method;
            }
            try
            {
                method?.Invoke(behaviour, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Error(e.InnerException);
            }
        }

        // Use to log an exception that a script threw, as the Unity player does, and go on
        public static void Error(Exception e)
        {
            log.Add("error: " + e.GetType().Name + ": " + e.Message);
        }

        internal static Coroutine Run(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine made = new Coroutine { owner = owner, routine = routine };
            routines.Add(made);
            Advance(made);
            return made;
        }

        static void Advance(Coroutine routine)
        {
            routine.frame = frame;
            bool more;
            try
            {
                more = routine.routine.MoveNext();
            }
            catch (Exception e)
            {
                Error(e);
                more = false;
            }
            if (!more)
            {
                routines.Remove(routine);
                return;
            }
            object wait = routine.routine.Current;
            routine.realtime = wait is WaitForSecondsRealtime;
            // Any yielded value other than the two waits, a nested Coroutine included, resumes on
            // the next frame; Unity waits for a nested coroutine to finish.
            routine.until = wait is WaitForSeconds scaled ? Time.time + scaled.seconds
                : wait is WaitForSecondsRealtime real ? Time.realtime + real.seconds : 0;
        }
    }
}
