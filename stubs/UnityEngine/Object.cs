// Stand-in for the Unity engine's UnityEngine.Object: names, Instantiate and Destroy at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of every engine object. Instantiate clones a GameObject's hierarchy with its
    /// components and serialised fields; Destroy takes effect at the end of the frame.
    /// </summary>
    public class Object
    {
        public virtual string name { get; set; }

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be cloned here: a component fails this cast, whereas Unity
            // clones its GameObject and returns the copy's matching component.
            GameObject source = (GameObject)(Object)original;
            return (T)(Object)Clone(source, source.transform.position, source.transform.rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)(Object)Clone((GameObject)(Object)original, position, rotation);
        }

        public static void Destroy(Object obj)
        {
            // Destroying a component removes its whole GameObject here; Unity removes just that
            // component.
            GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
            if (!Engine.Doomed.Contains(go))
            {
                Engine.Doomed.Add(go);
            }
        }

        public static void DestroyImmediate(Object obj)
        {
            Engine.Kill((GameObject)obj);
        }

        #region Cloning

        private static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject root = CloneTree(original, null, map);
            root.name = original.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component)
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            root.transform.localPosition = position;
            root.transform.localRotation = rotation;
            root.SetActive(original.activeSelf);
            return root;
        }

        private static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(original.name, original.transform.GetType());
            go.SetActive(false);
            go.tag = original.tag;
            go.layer = original.layer;
            map[original] = go;
            map[original.transform] = go.transform;
            if (parent != null)
            {
                go.transform.parent = parent;
            }
            go.transform.localPosition = original.transform.localPosition;
            go.transform.localRotation = original.transform.localRotation;
            go.transform.localScale = original.transform.localScale;
            foreach (Component component in original.components)
            {
                if (!(component is Transform))
                {
                    var copy = (Component)Activator.CreateInstance(component.GetType(), true);
                    copy.gameObject = go;
                    go.components.Add(copy);
                    map[component] = copy;
                }
            }
            for (int i = 0; i < original.transform.childCount; i++)
            {
                GameObject child = CloneTree(original.transform.GetChild(i).gameObject, go.transform, map);
                child.SetActive(original.transform.GetChild(i).gameObject.activeSelf);
            }
            return go;
        }

        /// <summary>
        /// Copies what the engine serialises: public fields not marked NonSerialized. References
        /// into the cloned hierarchy point into the clone; events and lists are never shared.
        /// </summary>
        private static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type type = from.GetType(); type != typeof(Component) && type != typeof(Transform); type = type.BaseType)
            {
                // Unity also copies private fields marked SerializeField; this stub copies public
                // ones only.
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsDefined(typeof(NonSerializedAttribute)) && !field.IsInitOnly)
                    {
                        field.SetValue(to, CopyValue(field.GetValue(from), map));
                    }
                }
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj)
            {
                return map.TryGetValue(obj, out Object mapped) ? mapped : obj;
            }
            if (value is Events.UnityEventBase)
            {
                // The cloned event starts with no listeners here; Unity keeps the persistent ones
                // on the clone.
                return Activator.CreateInstance(value.GetType());
            }
            if (value is IList list && !(value is Array))
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(CopyValue(item, map));
                }
                return copy;
            }
            return value;
        }

        #endregion
    }
}
