// Stand-in for UnityEngine.AudioSource (Unity engine is not available here).
// Nothing is heard; the source keeps its clip and settings, whether it plays, and the one-shots it played.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        public bool isPlaying { get; private set; }

        // Stand-in only: the clips PlayOneShot played, with their volume scale, oldest first.
        [NonSerialized] public readonly List<KeyValuePair<AudioClip, float>> PlayedOneShots = new List<KeyValuePair<AudioClip, float>>();

        public void Play()
        {
            isPlaying = clip != null;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            PlayedOneShots.Add(new KeyValuePair<AudioClip, float>(clip, volumeScale));
        }
    }
}
