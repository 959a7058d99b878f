/*
 * Plays the attached particle system on demand. When IsAutoStop is set, Update stops it after half
 * a second of accumulated frame time.
 */
using UnityEngine;

namespace popsicklestickpuzzle
{
    public class ControllerBubbleEffect : MonoBehaviour
    {
        ParticleSystem particle;
        bool isPlay = false;
        float count = 0f;
        public bool IsAutoStop = true;


        private void Awake()
        {
            particle = GetComponent<ParticleSystem>();
        }

        private void Start()
        {
            // The effect is stopped at start, so nothing emits until StartEffect is called.
            StopEffect();
        }

        public void StartEffect()
        {
            isPlay = true;
            particle.Play();
        }

        public void StopEffect()
        {
            particle.Stop();
        }

        private void Update()
        {
            if (isPlay)
            {
                // With IsAutoStop off, the effect runs until StopEffect is called from outside.
                // StopEffect leaves isPlay and count as they are.
                if (IsAutoStop)
                {
                    count += Time.deltaTime;
                    if (count >= 0.5f)
                    {
                        isPlay = false;
                        count = 0f;
                        StopEffect();
                    }
                }
            }
        }
    }
}
