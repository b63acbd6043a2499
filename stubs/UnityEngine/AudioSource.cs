// Stands in for Unity's AudioSource: makes no sound, records every clip it was asked to play in `played`.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public List<AudioClip> played = new List<AudioClip>();

        internal override void Created() { played = new List<AudioClip>(); }
        public void Play() { played.Add(clip); }
        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }
}
