// Stand-in for the Unity engine's player loop, clock and scene serializer: it wakes the objects that a scene
// (the example or a test) builds, runs frames and coroutines, and sets the inspector's private fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameTime = 1 / 64f;

        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static bool running;

        private static readonly List<(MonoBehaviour owner, IEnumerator routine, float resumeAt)> routines =
            new List<(MonoBehaviour, IEnumerator, float)>();

        /// <summary>
        /// Runs frames for the given seconds (at least one). Each frame first wakes what has not woken: Awake, then
        /// OnEnable, for each active object in the order built, then every Start; then the clock moves on and the
        /// coroutines whose wait is over resume.
        /// </summary>
        public static void Run(float seconds)
        {
            for (int frame = 0; frame < Math.Max(1, Math.Ceiling(seconds / FrameTime)); frame++)
            {
                running = true;
                Behaviours().Where(behaviour => !behaviour.awoken).ToList().ForEach(Enable);
                foreach (MonoBehaviour behaviour in Behaviours().Where(behaviour => behaviour.awoken && !behaviour.started))
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }

                Time.clock += FrameTime;
                Time.time += FrameTime * Time.timeScale;
                foreach (var entry in routines.ToList().Where(entry => Time.time >= entry.resumeAt))
                {
                    routines.Remove(entry);
                    if (!entry.owner.destroyed)
                    {
                        Step(entry.owner, entry.routine);
                    }
                }
            }
        }

        /// <summary>
        /// The scene's part: sets a private [SerializeField] field as the inspector does.
        /// </summary>
        public static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, Members).SetValue(target, value);
        }

        /// <summary>
        /// Unloads everything, kept objects too, and sets the clock back, so that a new scene starts afresh.
        /// </summary>
        public static void Reset()
        {
            objects.ToList().ForEach(Object.Destroy);
            routines.Clear();
            running = false;
            Time.time = Time.clock = 0;
            Time.timeScale = 1;
        }

        internal static IEnumerable<Component> Components() => objects.Where(g => g.activeSelf).SelectMany(g => g.components);

        internal static IEnumerable<MonoBehaviour> Behaviours() => Components().OfType<MonoBehaviour>().ToList();

        internal static void Enable(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }

            if (!behaviour.destroyed)
            {
                Call(behaviour, "OnEnable");
            }
        }

        internal static void Call(MonoBehaviour behaviour, string message)
        {
            behaviour.GetType().GetMethod(message, Members, null, Type.EmptyTypes, null)
                ?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        /// <summary>
        /// Runs a coroutine to its next yield; a WaitForSeconds resumes it once that much scaled time has passed.
        /// </summary>
        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                float wait = routine.Current is WaitForSeconds waitForSeconds ? waitForSeconds.seconds : 0;
                routines.Add((owner, routine, Time.time + wait));
            }
        }

        /// <summary>
        /// As Unity's serializer does, serialized fields (public or [SerializeField]) hold no null arrays or
        /// [System.Serializable] classes and structs; object references stay null.
        /// </summary>
        internal static void Serialize(object target)
        {
            for (Type type = target.GetType(); type != null && type.Assembly != typeof(Object).Assembly;
                 type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(Members | BindingFlags.DeclaredOnly))
                {
                    Type fieldType = field.FieldType;
                    if (!field.IsPublic && !field.IsDefined(typeof(SerializeField)))
                    {
                        continue;
                    }

                    if (fieldType.IsArray && field.GetValue(target) == null)
                    {
                        field.SetValue(target, Array.CreateInstance(fieldType.GetElementType(), 0));
                    }
                    else if (fieldType.IsSerializable && !fieldType.IsPrimitive && !fieldType.IsEnum &&
                             fieldType != typeof(string))
                    {
                        object value = field.GetValue(target) ?? Activator.CreateInstance(fieldType);
                        Serialize(value);
                        field.SetValue(target, value);
                    }
                }
            }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }

        public static float timeScale { get; set; } = 1;

        // The host's own clock, which timeScale does not slow; audio plays by it.
        internal static float clock;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
