// Stand-in for the Unity engine's animation and audio: no sound or pose, but the parameters, triggers and clips
// played are kept for reading, and a clip plays for its length on the host clock.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();

        public readonly List<string> triggers = new List<string>();

        public void SetTrigger(string name) => triggers.Add(name);

        public void SetFloat(string name, float value) => m_Floats[name] = value;

        public float GetFloat(string name) => m_Floats.TryGetValue(name, out float value) ? value : 0;

        public void Rebind() => m_Floats.Clear();
    }

    public sealed class AudioClip : Object
    {
        public float length { get; private set; }

        /// <summary>
        /// A blank placeholder clip of the given length.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float) lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        private float m_EndsAt;

        public AudioClip clip;

        public readonly List<AudioClip> played = new List<AudioClip>();

        public bool isPlaying => Time.clock < m_EndsAt;

        public void Play() => PlayOneShot(clip);

        public void PlayOneShot(AudioClip clip)
        {
            played.Add(clip);
            m_EndsAt = Math.Max(m_EndsAt, Time.clock + clip.length);
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }
}
