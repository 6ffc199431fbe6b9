// Part of the Unity engine stand-in: the player loop, which calls the scripts in Unity's order.
// A component on an object active in the hierarchy gets Awake once, then OnEnable, at once, and
// OnEnable again on every re-activation; Start once, before its first Update, on the next frame.
// Each frame is 0.02 s of game time: FixedUpdate (one fixed step), Update, the coroutines, those
// waiting for the end of the frame, then the objects passed to Destroy are removed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        const float FrameTime = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<GameObject> doomed = new List<GameObject>();
        static int frame;
        static float time;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public object wait;
            public int since;
            public float until;
        }

        /// <summary>Runs one frame.</summary>
        public static void RunFrame()
        {
            frame++;
            time += FrameTime;
            foreach (var behaviour in Behaviours())
                if (behaviour.enabled && !behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            foreach (var behaviour in Behaviours())
                if (behaviour.enabled)
                    Call(behaviour, "FixedUpdate");
            foreach (var behaviour in Behaviours())
                if (behaviour.enabled && behaviour.started)
                    Call(behaviour, "Update");
            foreach (var routine in routines.ToArray())
                if (!(routine.wait is WaitForEndOfFrame) && routine.since < frame && IsOver(routine.wait, routine.until) && routines.Contains(routine))
                    Step(routine);
            foreach (var routine in routines.Where(r => r.wait is WaitForEndOfFrame).ToArray())
                if (routines.Contains(routine))
                    Step(routine);
            foreach (var gone in doomed.ToArray())
            {
                gone.transform.parent?.children.Remove(gone.transform);
                foreach (var o in gone.Tree())
                {
                    objects.Remove(o);
                    foreach (var behaviour in o.components.OfType<MonoBehaviour>())
                        Disable(behaviour);
                }
            }
            doomed.Clear();
        }

        /// <summary>Runs frames until no coroutine is waiting and no component waits to start, for at most the given seconds.</summary>
        public static void RunUntilIdle(double seconds)
        {
            var clock = Stopwatch.StartNew();
            do
            {
                RunFrame();
                Thread.Sleep(1);
            } while ((routines.Count > 0 || Behaviours().Any(b => b.enabled && !b.started)) && clock.Elapsed.TotalSeconds < seconds);
        }

        static MonoBehaviour[] Behaviours() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();

        static bool IsOver(object wait, float until) => wait switch
        {
            WWW download => download.isDone,
            WaitForSeconds _ => time >= until,
            _ => true,
        };

        /// <summary>Wakes or enables the components below the object that are now active in the hierarchy, and disables the others.</summary>
        internal static void Refresh(GameObject root)
        {
            foreach (var o in root.Tree().ToArray())
                foreach (var behaviour in o.components.OfType<MonoBehaviour>().ToArray())
                    if (o.activeInHierarchy && !behaviour.enabled && objects.Contains(o))
                    {
                        behaviour.enabled = true;
                        if (!behaviour.awake)
                        {
                            behaviour.awake = true;
                            Call(behaviour, "Awake");
                        }
                        Call(behaviour, "OnEnable");
                    }
                    else if (!o.activeInHierarchy)
                        Disable(behaviour);
        }

        /// <summary>A disabled component is not updated, and its coroutines stop.</summary>
        static void Disable(MonoBehaviour behaviour)
        {
            behaviour.enabled = false;
            StopCoroutines(behaviour);
        }

        internal static void StopCoroutines(MonoBehaviour owner) => routines.RemoveAll(r => r.owner == owner);

        internal static void Destroy(GameObject o) => doomed.Add(o);

        /// <summary>
        /// Copies the object with its children and components and their fields, points the references
        /// inside the copied tree at the copies, names it NAME(Clone) and gives it no parent.
        /// </summary>
        internal static GameObject Clone(GameObject original)
        {
            var copies = new Dictionary<Object, Object>();
            var clone = Copy(original, null, copies);
            clone.name = original.name + "(Clone)";
            foreach (var behaviour in copies.Values.OfType<MonoBehaviour>())
                for (var type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (field.GetValue(behaviour) is Object value && copies.TryGetValue(value, out var copy))
                            field.SetValue(behaviour, copy);
            Refresh(clone);
            return clone;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(original.name) { activeSelf = original.activeSelf };
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.localEulerAngles = original.transform.localEulerAngles;
            if (parent != null)
                copy.transform.parent = parent;
            foreach (var behaviour in original.components.OfType<MonoBehaviour>())
            {
                var twin = (MonoBehaviour)behaviour.Copy();
                twin.gameObject = copy;
                twin.awake = twin.enabled = twin.started = false;
                copy.components.Add(twin);
                copies[behaviour] = twin;
            }
            foreach (Transform child in original.transform)
                Copy(child.gameObject, copy.transform, copies);
            return copy;
        }

        /// <summary>Calls the named method on each script of the object, and starts it as a coroutine where it returns one.</summary>
        internal static void SendMessage(GameObject o, string methodName)
        {
            var receivers = o.components.OfType<MonoBehaviour>().Where(b => Method(b, methodName) != null).ToArray();
            if (receivers.Length == 0)
                Console.WriteLine("SendMessage " + methodName + " has no receiver!");
            foreach (var behaviour in receivers)
                if (Call(behaviour, methodName) is IEnumerator routine)
                    StartCoroutine(behaviour, routine);
        }

        /// <summary>Runs the coroutine at once up to its first yield.</summary>
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
        }

        static void Step(Routine routine)
        {
            bool more;
            try
            {
                more = routine.body.MoveNext();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                more = false;
            }
            if (!more)
            {
                routines.Remove(routine);
                return;
            }
            routine.wait = routine.body.Current;
            routine.since = frame;
            if (routine.wait is WaitForSeconds delay)
                routine.until = time + delay.seconds;
        }

        static MethodInfo Method(MonoBehaviour behaviour, string name) =>
            behaviour.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);

        /// <summary>Calls a script's method, if it has one; an exception is printed and the loop goes on, as in Unity.</summary>
        internal static object Call(MonoBehaviour behaviour, string name)
        {
            try
            {
                return Method(behaviour, name)?.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
                return null;
            }
        }
    }
}
