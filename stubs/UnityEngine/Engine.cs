// Stand-in for the Unity engine's player loop: the host's calls that load the scene, run frames and pause the app.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the engine: every live object, the frame loop (Start, Update, Invoke
    /// and coroutines, tweens, then the frame's destroys) and the app's pause and resume.
    /// </summary>
    public static class Engine
    {
        private sealed class Timer
        {
            public MonoBehaviour Owner;
            public float Due;
            public int Frame;
            public Action Action;
        }

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<GameObject> Doomed = new List<GameObject>();
        private static readonly List<Timer> timers = new List<Timer>();
        private static int frameCount;
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// The file PlayerPrefs are kept in: $PLAYERPREFS_PATH, else
        /// ~/.popsicklestickpuzzle/playerprefs.json.
        /// </summary>
        public static string PrefsPath = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH")
            ?? System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".popsicklestickpuzzle", "playerprefs.json");

        /// <summary>
        /// Loads a scene built under an inactive root: every object and field is in place, so
        /// all Awakes run, then the first frame's Starts.
        /// </summary>
        public static void Load(GameObject root)
        {
            root.SetActive(true);
        }

        /// <summary>
        /// Runs one frame of the given length.
        /// </summary>
        public static void Frame(float seconds)
        {
            frameCount++;
            Time.deltaTime = seconds;
            Time.time += seconds;
            Time.timeSinceLevelLoad += seconds;
            List<MonoBehaviour> behaviours = Running();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.started && behaviour.enabledCalled)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.started && behaviour.enabledCalled)
                {
                    Call(behaviour, "Update");
                }
            }
            foreach (Timer timer in timers.FindAll(t => t.Due <= Time.time && t.Frame != frameCount))
            {
                timers.Remove(timer);
                if (!timer.Owner.gameObject.destroyed)
                {
                    timer.Action();
                }
            }
            iTween.Tick(seconds);
            while (Doomed.Count > 0)
            {
                GameObject go = Doomed[0];
                Doomed.RemoveAt(0);
                Kill(go);
            }
        }

        /// <summary>
        /// The app goes to the background (true) or comes back (false).
        /// </summary>
        public static void Pause(bool pause)
        {
            foreach (MonoBehaviour behaviour in Running())
            {
                if (behaviour.enabledCalled)
                {
                    Call(behaviour, "OnApplicationPause", pause);
                }
            }
        }

        /// <summary>
        /// Forgets the scene and every service's state, as a new launch of the app does.
        /// </summary>
        public static void Reset()
        {
            Objects.Clear();
            Doomed.Clear();
            timers.Clear();
            Time.time = Time.deltaTime = Time.timeSinceLevelLoad = 0f;
            Input.mousePosition = Vector3.zero;
            PlayerPrefs.Forget();
            iTween.Clear();
            Social.Active = null;
            GooglePlayGames.PlayGamesPlatform.Forget();
            UnityEngine.Advertisements.Advertisement.NextResult = UnityEngine.Advertisements.ShowResult.Finished;
            UnityEngine.Purchasing.Extension.StandInStore.Forget();
            Facebook.Unity.FB.IsInitialized = false;
        }

        private static List<MonoBehaviour> Running()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in Objects.ToArray())
            {
                foreach (Component component in go.components)
                {
                    if (component is MonoBehaviour behaviour)
                    {
                        list.Add(behaviour);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Destroys an object and its children now: it leaves its parent and the scene.
        /// </summary>
        internal static void Kill(GameObject go)
        {
            if (go.transform.parent != null)
            {
                go.transform.parent.children.Remove(go.transform);
                go.transform.parentTransform = null;
            }
            Cascade(go, false);
            go.destroyed = true;
            Objects.Remove(go);
            timers.RemoveAll(t => t.Owner.gameObject == go);
            foreach (Transform child in go.transform.children.ToArray())
            {
                Kill(child.gameObject);
            }
        }

        internal static void Cascade(GameObject go, bool on)
        {
            foreach (Component component in go.components.ToArray())
            {
                if (component is MonoBehaviour behaviour)
                {
                    if (!on)
                    {
                        behaviour.Sleep();
                    }
                    else if (go.activeInHierarchy)
                    {
                        behaviour.Wake();
                    }
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf && (!on || go.activeInHierarchy))
                {
                    Cascade(child.gameObject, on);
                }
            }
        }

        internal static void Schedule(MonoBehaviour owner, float delay, Action action)
        {
            timers.Add(new Timer { Owner = owner, Due = Time.time + delay, Frame = frameCount, Action = action });
        }

        /// <summary>
        /// Calls a script's method by name with no argument or one; an exception is printed, as
        /// the engine's console does, and the frame goes on. False when there is no such method.
        /// </summary>
        internal static bool Call(MonoBehaviour target, string methodName, object value = null)
        {
            MethodInfo method;
            if (!methods.TryGetValue((target.GetType(), methodName), out method))
            {
                for (Type type = target.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    foreach (MethodInfo candidate in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (candidate.Name == methodName && candidate.GetParameters().Length <= 1)
                        {
                            method = candidate;
                        }
                    }
                }
                methods[(target.GetType(), methodName)] = method;
            }
            if (method == null)
            {
                return false;
            }
            ParameterInfo[] parameters = method.GetParameters();
            object[] args = parameters.Length == 0 ? null : new[] { Convert(value, parameters[0].ParameterType) };
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message + "\n" + e.InnerException.StackTrace);
            }
            return true;
        }

        private static object Convert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
            {
                return value;
            }
            if (type == typeof(int))
            {
                return (int)Math.Round(System.Convert.ToDouble(value));
            }
            return System.Convert.ChangeType(value, type);
        }
    }
}
