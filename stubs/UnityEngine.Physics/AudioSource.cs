// Stands in for Unity's AudioSource: makes no sound, records every clip it was asked to play in `played`.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop, mute;
        public List<AudioClip> played = new List<AudioClip>();
        bool playing;

        // Playing until Stop (the stand-in's clips have no length).
        public bool isPlaying => playing && enabled && gameObject.activeInHierarchy;

        internal override void Created() { played = new List<AudioClip>(); playing = false; }
        public void Play() { played.Add(clip); playing = clip != null; }
        public void PlayOneShot(AudioClip clip) => played.Add(clip);
        public void Stop() => playing = false;
    }
}
