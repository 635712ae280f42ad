// Stand-in for the Unity host, not Unity's code: the frame loop and the scene file's part, which
// the start and the tests use to drive the scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        // A coroutine that waits: its owner, and the frame and clock time it waits for.
        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public double wakeAt;
        }

        internal static readonly List<GameObject> Scene = new List<GameObject>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static int frame;
        private static double clock;

        // Runs one frame: Start on the scripts not started yet, Update on each, then the coroutines
        // whose wait is over, in the order they yielded.
        public static void Step(float deltaTime, bool anyKeyDown = false)
        {
            Time.deltaTime = deltaTime;
            Input.anyKeyDown = anyKeyDown;
            clock += deltaTime;
            frame++;

            foreach (var script in Scripts())
            {
                if (!script.started && Runs(script))
                {
                    script.started = true;
                    Call(script, "Start");
                }
            }

            foreach (var script in Scripts())
            {
                if (script.started && Runs(script))
                {
                    Call(script, "Update");
                }
            }

            foreach (var routine in routines.ToList())
            {
                if (routine.frame < frame && routine.wakeAt <= clock + 1e-6 && routine.owner)
                {
                    routines.Remove(routine);
                    Resume(routine);
                }
            }

            Input.anyKeyDown = false;
        }

        // Assigns a field, a private [SerializeField] one too, as a scene file would.
        public static void Set(Object target, string field, object value)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var info = type.GetField(field, Members | BindingFlags.DeclaredOnly);
                if (info != null)
                {
                    info.SetValue(target, value);
                    return;
                }
            }

            throw new MissingFieldException(target.GetType().Name, field);
        }

        internal static void Destroy(Object obj)
        {
            if (!obj)
            {
                return;
            }

            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                Scene.Remove(gameObject);
                gameObject.components.ForEach(c => c.destroyed = true);
            }
        }

        internal static void DestroyScene()
        {
            Scene.ToList().ForEach(Destroy);
            routines.Clear();
        }

        // Runs the coroutine at once up to its first yield.
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Resume(new Routine { owner = owner, body = body });
        }

        // Calls a method by name, private too; an exception is logged and the frame goes on.
        internal static void Call(MonoBehaviour script, string method, params object[] args)
        {
            var info = script.GetType().GetMethod(method, Members);
            if (info == null)
            {
                return;
            }

            try
            {
                info.Invoke(script, args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        private static List<MonoBehaviour> Scripts()
        {
            return Scene.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
        }

        private static bool Runs(MonoBehaviour script)
        {
            return script && script.enabled && script.gameObject.activeSelf;
        }

        private static void Resume(Routine routine)
        {
            try
            {
                if (!routine.body.MoveNext())
                {
                    return;
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                return;
            }

            routine.frame = frame;
            routine.wakeAt = clock + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
            routines.Add(routine);
        }
    }
}
