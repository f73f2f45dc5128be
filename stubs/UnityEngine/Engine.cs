// Stand-in for the Unity engine: the host's side of the player loop. The host builds a scene,
// holds input and calls Frame once a frame; no rendering, physics or sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static double time;
        static int frameCount;

        internal class Coroutine
        {
            public IEnumerator routine;
            public int frame;
            public double resumeAt;
        }

        /// <summary>
        /// A fresh scene: all objects gone, time scale 1, input released. PlayerPrefs stay.
        /// </summary>
        public static void NewScene()
        {
            objects.Clear();
            coroutines.Clear();
            LeanTween.Clear();
            Time.timeScale = 1f;
            Input.Hold();
        }

        /// <summary>
        /// One frame: Awake, then Start, of what has not had them, Update, coroutines, tweens.
        /// </summary>
        public static void Frame(float dt)
        {
            Time.deltaTime = dt * Time.timeScale;
            time += Time.deltaTime;
            frameCount++;
            foreach (Component component in Live())
            {
                if (!component.awake)
                {
                    component.awake = true;
                    Call(component, "Awake", null);
                }
            }
            foreach (Component component in Live())
            {
                if (!component.started && Enabled(component))
                {
                    component.started = true;
                    Call(component, "Start", null);
                }
            }
            foreach (Component component in Live())
            {
                if (component.started && Enabled(component) && component.gameObject.activeSelf)
                {
                    Call(component, "Update", null);
                }
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutines.Contains(coroutine) && frameCount > coroutine.frame && time >= coroutine.resumeAt)
                {
                    Resume(coroutine);
                }
            }
            LeanTween.Update();
            Input.NextFrame();
        }

        static List<Component> Live()
        {
            List<Component> live = new List<Component>();
            foreach (GameObject gameObject in objects.ToArray())
            {
                if (gameObject.activeSelf)
                {
                    live.AddRange(gameObject.components);
                }
            }
            return live;
        }

        static bool Enabled(Component component)
        {
            return !(component is Behaviour behaviour) || behaviour.enabled;
        }

        internal static void StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { routine = routine };
            coroutines.Add(coroutine);
            Resume(coroutine);
        }

        // Runs to the next yield: null waits a frame, WaitForSeconds waits scaled seconds.
        static void Resume(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext())
            {
                coroutines.Remove(coroutine);
                return;
            }
            WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
            coroutine.frame = frameCount;
            coroutine.resumeAt = time + (wait == null ? 0 : wait.seconds);
        }

        /// <summary>
        /// Calls the component's method of that name (none or one argument) if it has one.
        /// </summary>
        internal static void Call(Component component, string methodName, object value)
        {
            string key = component.GetType().FullName + "." + methodName;
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                Type[] types = value == null ? Type.EmptyTypes : new[] { value.GetType() };
                method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, types, null);
                methods[key] = method;
            }
            try
            {
                method?.Invoke(component, value == null ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}
