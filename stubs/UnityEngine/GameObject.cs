// Stand-in for the Unity engine's GameObject (not on these machines): named, tagged objects that hold
// components, found by name or tag, switched on and off.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool isPrefab;
        internal bool dontDestroyOnLoad;
        private readonly Transform transformValue;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            transformValue = new Transform();
            transformValue.gameObjectValue = this;
            components.Add(transformValue);
            Host.objects.Add(this);
        }

        public Transform transform
        {
            get { return transformValue; }
        }

        public bool activeSelf
        {
            get { return activeSelfValue; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transformValue.parentTransform;
                return activeSelfValue && (parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        /// <summary>
        /// Part of the scene, not of a prefab template.
        /// </summary>
        internal bool inScene
        {
            get { return !destroyed && !transformValue.root.gameObject.isPrefab; }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            activeSelfValue = value;
            if (was != activeInHierarchy && inScene)
            {
                Host.ActivationChanged(this, value);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            Component c = AddComponentUnawakened(componentType);
            if (inScene && activeInHierarchy)
            {
                Host.AwakeComponent(c);
            }
            return c;
        }

        internal Component AddComponentUnawakened(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.gameObjectValue = this;
            components.Add(c);
            Host.behaviours.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T && !c.destroyed)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c) && !c.destroyed)
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T && !c.destroyed)
                {
                    found.Add((T)(object)c);
                }
            }
            return found.ToArray();
        }

        /// <summary>
        /// This object's and its active descendants' components of type T.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(this, found);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject go, List<T> found)
        {
            if (!go.activeSelfValue)
            {
                return;
            }
            foreach (Component c in go.components)
            {
                if (c is T && !c.destroyed)
                {
                    found.Add((T)(object)c);
                }
            }
            foreach (Transform child in go.transform.children)
            {
                Collect(child.gameObject, found);
            }
        }

        /// <summary>
        /// Calls the method of that name, of any access, on every component of this object.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A method missing on every component is passed over silently, unlike Unity, whose
            // default RequireReceiver option logs an error when no component receives the message.
            foreach (Component c in components.ToArray())
            {
                if (!c.destroyed)
                {
                    Host.Invoke(c, methodName, value);
                }
            }
        }

        /// <summary>
        /// The first active scene object with that name.
        /// </summary>
        public static GameObject Find(string name)
        {
            // The name is compared whole, unlike Unity, which treats a name holding '/' as a path
            // through the hierarchy; "Parent/Child" is found here only if some object has that
            // exact name.
            foreach (GameObject go in Host.objects)
            {
                if (go.name == name && go.inScene && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }

        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in Host.objects)
            {
                if (go.tag == tag && go.inScene && go.activeInHierarchy)
                {
                    found.Add(go);
                }
            }
            return found.ToArray();
        }
    }
}
