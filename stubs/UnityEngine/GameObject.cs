// Stand-in for the Unity engine's GameObject: components, activation and messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// An object of the scene. Becoming active in the hierarchy wakes its behaviours (Awake once,
    /// then OnEnable); going inactive disables them.
    /// </summary>
    public sealed class GameObject : Object
    {
        /// <summary>
        /// Components in the order they were added; GetComponent returns the first match.
        /// </summary>
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        private bool active = true;

        /// <summary>
        /// Any string is accepted as a tag here, whereas Unity throws for a tag the project does
        /// not define.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public Transform transform { get; private set; }

        public GameObject gameObject
        {
            get { return this; }
        }

        public GameObject(string name) : this(name, typeof(Transform))
        {
        }

        /// <summary>
        /// A RectTransform among the types takes the place of the Transform, as on UI objects.
        /// </summary>
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = (Transform)Activator.CreateInstance(Array.Exists(types, t => t == typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            transform.gameObject = this;
            components.Add(transform);
            Engine.Objects.Add(this);
            foreach (Type type in types)
            {
                if (!typeof(Transform).IsAssignableFrom(type))
                {
                    AddComponent(type);
                }
            }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            bool before = activeInHierarchy;
            active = value;
            if (before != activeInHierarchy)
            {
                Engine.Cascade(this, !before);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy)
            {
                behaviour.Wake();
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(this, found);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject go, List<T> found)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (Component component in go.components)
            {
                if (component is T item)
                {
                    found.Add(item);
                }
            }
            for (int i = 0; i < go.transform.childCount; i++)
            {
                Collect(go.transform.GetChild(i).gameObject, found);
            }
        }

        /// <summary>
        /// Calls the named method, private ones too, on every behaviour of this object.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (Component component in components.ToArray())
            {
                if (component is MonoBehaviour behaviour)
                {
                    received |= Engine.Call(behaviour, methodName, value);
                }
            }
            if (!received)
            {
                // A missing receiver gives only a plain log line here; Unity's default option
                // reports it as an error.
                Debug.Log("SendMessage " + methodName + " has no receiver on " + name + "!");
            }
        }

        /// <summary>
        /// An undefined tag finds nothing in this stub; Unity throws for it.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.Objects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }
    }
}
