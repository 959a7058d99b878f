// Stand-in for the Unity engine's ParticleSystem.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        /// <summary>
        /// A plain writable field here, and Play and Stop only set it; Unity's isPlaying is
        /// read-only.
        /// </summary>
        public bool isPlaying;
        public Color startColor = Color.white;

        public struct MainModule
        {
            private readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public Color startColor
            {
                get { return system.startColor; }
                set { system.startColor = value; }
            }
        }

        public MainModule main
        {
            get { return new MainModule(this); }
        }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
