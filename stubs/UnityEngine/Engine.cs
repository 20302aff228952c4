// Stand-in for the Unity engine's application, device, randomness, JSON and inspector attributes: only what the
// game scripts call.
using System;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Application
    {
        private static string _persistentDataPath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity3d", "Assembly-CSharp");

        /// <summary>
        /// A folder outside the project that always exists; a test may point it elsewhere.
        /// </summary>
        public static string persistentDataPath
        {
            get => Directory.CreateDirectory(_persistentDataPath).FullName;
            set => _persistentDataPath = value;
        }

        public static void Quit()
        {
            foreach (MonoBehaviour behaviour in Host.Behaviours())
            {
                Host.Call(behaviour, "OnApplicationQuit");
            }
        }
    }

    public static class JsonUtility
    {
        // Like Unity's, public fields are written and read; properties are not.
        private static readonly JsonSerializerOptions Options =
            new JsonSerializerOptions { IncludeFields = true, IgnoreReadOnlyProperties = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), Options);

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, Options);
    }

    public static class Random
    {
        private static readonly System.Random Generator = new System.Random();

        /// <summary>
        /// The upper bound is excluded.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive) => Generator.Next(minInclusive, maxExclusive);
    }

    public static class Mathf
    {
        public static int Max(int a, int b) => System.Math.Max(a, b);
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public sealed class SerializeField : Attribute
    {
    }

    public sealed class HideInInspector : Attribute
    {
    }
}
