// Stands in for the Unity engine, so that the library runs outside it: game objects and their
// components, with only the members that the library calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Hides a member from the editor's inspector. The stand-in has no inspector.
    /// </summary>
    public class HideInInspector : Attribute
    {
    }

    public class Object
    {
        private bool _destroyed;

        /// <summary>
        /// A destroyed game object is no longer found by GameObject.Find.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj._destroyed = true;
        }

        /// <summary>
        /// The stand-in loads no scenes, so there is nothing to keep.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        /// <summary>
        /// False for null and for a destroyed object.
        /// </summary>
        public static implicit operator bool(Object obj)
        {
            return obj != null && !obj._destroyed;
        }
    }

    public class MonoBehaviour : Object
    {
        public GameObject gameObject
        {
            get; internal set;
        }
    }

    public class GameObject : Object
    {
        private static readonly List<GameObject> _live = new List<GameObject>();

        private readonly string _name;
        private readonly List<MonoBehaviour> _components = new List<MonoBehaviour>();

        public GameObject(string name)
        {
            _name = name;
            _live.Add(this);
        }

        public static GameObject Find(string name)
        {
            _live.RemoveAll(obj => !obj);
            return _live.Find(obj => obj._name == name);
        }

        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T component = new T();
            component.gameObject = this;
            _components.Add(component);
            return component;
        }

        /// <summary>
        /// Null when the game object has no component of that type.
        /// </summary>
        public T GetComponent<T>() where T : MonoBehaviour
        {
            return _components.Find(component => component is T) as T;
        }
    }
}
