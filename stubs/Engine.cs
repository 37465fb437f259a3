// Stands in for the Unity engine's player loop: a plain stand-in, not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The scene and its frame loop. Each frame is one step of 0.02 s of game time scaled by
    /// Time.timeScale: Start, FixedUpdate and trigger entries (not while time stands), Update, then
    /// the coroutines and Invokes that are due. Disabled scripts and inactive objects get nothing.
    /// </summary>
    public static class Engine
    {
        internal class Wait
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public string method;
            public double at;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        internal static List<Wait> waits = new List<Wait>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        public static bool quit;

        /// <summary>
        /// Starts afresh with an empty scene at time 0.
        /// </summary>
        public static void Load()
        {
            objects.Clear();
            scripts.Clear();
            waits.Clear();
            touching.Clear();
            Time.now = 0;
            Time.timeScale = 1;
            Input.held = Input.wasHeld = false;
            quit = false;
        }

        /// <summary>
        /// Takes the object and its children out of the scene: a prefab that only Instantiate copies.
        /// </summary>
        public static void Prefab(GameObject prefab)
        {
            prefab.inScene = false;
            foreach (Transform child in prefab.transform.children)
            {
                Prefab(child.gameObject);
            }
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count && !quit; i++)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            MonoBehaviour[] starting;
            while ((starting = scripts.Where(s => s.Live && !s.started).ToArray()).Length > 0)
            {
                foreach (MonoBehaviour script in starting.Where(s => s.Live))
                {
                    script.started = true;
                    Send(script, "Start");
                }
            }
            Time.deltaTime = 0.02f * Time.timeScale;
            Time.now += Time.deltaTime;
            if (Time.timeScale > 0)
            {
                SendAll("FixedUpdate");
                Triggers();
            }
            SendAll("Update");
            foreach (Wait wait in waits.Where(w => w.at <= Time.now).ToList())
            {
                waits.Remove(wait);
                if (wait.method != null)
                {
                    Send(wait.owner, wait.method);
                }
                else
                {
                    Resume(wait);
                }
            }
            Input.wasHeld = Input.held;
        }

        internal static void Resume(Wait wait)
        {
            if (wait.routine.MoveNext())
            {
                wait.at = Time.now + ((wait.routine.Current as WaitForSeconds)?.seconds ?? 0);
                waits.Add(wait);
            }
        }

        static void SendAll(string method)
        {
            foreach (MonoBehaviour script in scripts.ToArray())
            {
                if (script.started && script.Live)
                {
                    Send(script, method);
                }
            }
        }

        static void Send(MonoBehaviour script, string method, params object[] args)
        {
            script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);
        }

        /// <summary>
        /// Sends OnTriggerEnter to the scripts of both objects when two box colliders begin to
        /// overlap, one of them a trigger and one of the objects with a Rigidbody.
        /// </summary>
        static void Triggers()
        {
            Collider[] all = objects.Where(o => o.Live).SelectMany(o => o.components.OfType<Collider>()).ToArray();
            for (int i = 0; i < all.Length; i++)
            {
                for (int j = 0; j < all.Length; j++)
                {
                    Collider a = all[i], b = all[j];
                    bool counted = a.rigidbody != null && (b.rigidbody == null || j > i);
                    if (!counted || a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger))
                    {
                        continue;
                    }
                    if (!Overlap(a, b))
                    {
                        touching.Remove((a, b));
                    }
                    else if (touching.Add((a, b)))
                    {
                        Message(a.gameObject, b);
                        Message(b.gameObject, a);
                    }
                }
            }
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 gap = a.transform.position - b.transform.position;
            return Math.Abs(gap.x) * 2 < a.size.x + b.size.x && Math.Abs(gap.y) * 2 < a.size.y + b.size.y && Math.Abs(gap.z) * 2 < a.size.z + b.size.z;
        }

        static void Message(GameObject target, Collider other)
        {
            foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour>().Where(s => s.started && s.Live))
            {
                Send(script, "OnTriggerEnter", other);
            }
        }
    }
}
