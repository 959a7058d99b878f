// Stand-in for the Unity engine's AudioSource.
using System;

namespace UnityEngine
{
    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("[Sound] " + clip.name);
        }
    }
}
