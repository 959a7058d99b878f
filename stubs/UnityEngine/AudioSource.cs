// Stand-in for the Unity engine's AudioSource.
using System;

namespace UnityEngine
{
    public class AudioSource : Component
    {
        public AudioClip lastPlayed;

        public void PlayOneShot(AudioClip clip)
        {
            lastPlayed = clip;
            Console.WriteLine("[Sound] " + clip.name);
        }
    }
}
