// The engine's frame loop, the Unity stand-in's own class: frames of 1/60 s of engine time, each
// paced to real time. Each frame runs Start of new behaviours, Update, coroutines, the tweens and
// delayed destroys. Only a host (the example, the tests) calls Run, as Unity itself would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public const float frameTime = 1f / 60f;

        internal static readonly List<GameObject> scene = new List<GameObject>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        private static int frameCount;

        /// <summary>
        /// Engine time in seconds since the first frame.
        /// </summary>
        public static float time { get; private set; }

        /// <summary>
        /// Runs frames until that much engine time has passed, or until the condition holds;
        /// returns the engine time run.
        /// </summary>
        public static float Run(float seconds, Func<bool> until = null)
        {
            float startTime = time;
            Stopwatch clock = Stopwatch.StartNew();
            for (int frame = 1; time - startTime < seconds && (until == null || !until()); frame++)
            {
                runFrame();
                int wait = (int)(frame * frameTime * 1000 - clock.ElapsedMilliseconds);
                if (wait > 0)
                {
                    Thread.Sleep(wait);
                }
            }
            return time - startTime;
        }

        private static void runFrame()
        {
            List<MonoBehaviour> behaviours = scene.Where(sceneObject => sceneObject.activeSelf).SelectMany(sceneObject => sceneObject.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(behaviour => !behaviour.started))
            {
                behaviour.started = true;
                send(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                send(behaviour, "Update");
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.owner.isDestroyed)
                {
                    coroutines.Remove(coroutine);
                }
                else if (coroutine.ready())
                {
                    resume(coroutine);
                }
            }
            Go.update(frameTime);
            foreach (KeyValuePair<Object, float> destroy in destroys.Where(destroy => destroy.Value <= time).ToList())
            {
                destroys.Remove(destroy);
                Object.Destroy(destroy.Key);
            }
            time += frameTime;
            frameCount++;
        }

        internal static Coroutine startCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(owner, routine);
            coroutines.Add(coroutine);
            resume(coroutine);
            return coroutine;
        }

        /// <summary>
        /// Runs the coroutine to its next yield: a WaitForSeconds resumes it after that much
        /// engine time, a WWW once done, anything else the next frame.
        /// </summary>
        private static void resume(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext())
            {
                coroutines.Remove(coroutine);
                return;
            }
            object yielded = coroutine.routine.Current;
            WaitForSeconds wait = yielded as WaitForSeconds;
            WWW www = yielded as WWW;
            int frame = frameCount;
            float resumeTime = time + (wait == null ? 0 : wait.seconds);
            if (www != null)
            {
                coroutine.ready = () => www.isDone;
            }
            else
            {
                coroutine.ready = () => frameCount > frame && time >= resumeTime;
            }
        }

        internal static void destroyLater(Object obj, float seconds)
        {
            destroys.Add(new KeyValuePair<Object, float>(obj, time + seconds));
        }

        /// <summary>
        /// Calls the behaviour's message method (Awake, Start, Update, OnDestroy) when it has one.
        /// </summary>
        internal static void send(Component component, string message)
        {
            for (Type type = component.GetType(); component is MonoBehaviour && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    method.Invoke(component, null);
                    return;
                }
            }
        }
    }
}
