// Stand-in for the Unity engine's scene objects: only the members that the game scripts call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) =>
            a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object obj) => obj != null;

        public override bool Equals(object other) => other is Object obj && this == obj;

        public override int GetHashCode() => base.GetHashCode();

        public static T FindObjectOfType<T>() where T : Object => Host.Components().OfType<T>().FirstOrDefault();

        /// <summary>
        /// Takes effect at once in this stub, while Unity delays destruction until after the
        /// current frame's update.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                Host.objects.Remove(gameObject);
                gameObject.components.ForEach(component => component.destroyed = true);
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }

            obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? ((Component) target).gameObject).kept = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            Host.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        /// <summary>
        /// Once the scene runs, an object that is activated wakes at once: Awake the first time, then OnEnable.
        /// </summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }

            // Deactivating sends no OnDisable in this stub, unlike Unity.
            activeSelf = value;
            if (value && Host.running)
            {
                components.OfType<MonoBehaviour>().ToList().ForEach(Host.Enable);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Nothing wakes here: Unity calls Awake and OnEnable during AddComponent on an active
            // object, but this stub waits for the host's next frame.
            T component = new T { gameObject = this, name = name };
            Host.Serialize(component);
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            Host.Step(this, routine);
        }
    }

    public class Collision
    {
    }
}
