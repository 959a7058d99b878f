/*
 * Plays one-shot sound clips through the AudioSource on the same GameObject unless sound is muted.
 * The sound button toggles the mute flag, logs a GameAnalytics design event and swaps the button's
 * sprite.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using GameAnalyticsSDK;

namespace popsicklestickpuzzle
{
    /// <summary>
    /// Provides FX for actions.
    /// </summary>
    public class ControllerSFX : MonoBehaviour
    {
        public AudioClip SFXMatch;
        public AudioClip SFXPlace;
        public AudioClip SFXRay;
        public AudioClip SFXRotate;
        public Button ButtonSound;
        public Sprite ButtonSoundOnSprite;
        public Sprite ButtonSoundOffSprite;

        AudioSource audioSource;

        /// <summary>
        /// Starts false, so sound is on until the first button press; the flag is not saved between
        /// sessions.
        /// </summary>
        bool isMuted;

        private void Awake()
        {
            audioSource = GetComponent<AudioSource>();
            ButtonSound.onClick.AddListener(ButtonSoundHandler);
        }

        /// <summary>
        /// Click listener.
        /// </summary>
        private void ButtonSoundHandler()
        {
            GameAnalytics.NewDesignEvent(GameProperties.GA_Click_Sound);
            isMuted = !isMuted;

            if (isMuted)
            {
                ButtonSound.GetComponent<Image>().sprite = ButtonSoundOnSprite;
            }
            else
            {
                ButtonSound.GetComponent<Image>().sprite = ButtonSoundOffSprite;

            }
        }

        private void Start()
        {

        }

        /// <summary>
        /// Play the sound.
        /// </summary>
        /// <param name="sfx"></param>
        public void PlaySFX(AudioClip sfx)
        {
            if (!isMuted)
            {
                // PlayOneShot lets clips overlap rather than cutting off a clip that is already
                // playing.
                audioSource.PlayOneShot(sfx);
            }
        }
    }
}
