/*
 * Pops the background in from zero scale. While it is enabled, a looping tween turns it by -45
 * degrees after a three-second delay; when it is disabled, the rotation resets and the tween
 * stops.
 */
using UnityEngine;

namespace popsicklestickpuzzle
{
    public class ImageRotatableBackground : MonoBehaviour
    {
        #region Unity Life Cycle

        private void Awake()
        {
            transform.localScale = Vector3.zero;
        }

        private void Start()
        {
            iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one, "time", 0.3f,
                "delay", 0.1f, "easetype", iTween.EaseType.easeOutBack));
        }

        #endregion

        #region iTween Custom Functions

        private void RotationTweenComplete()
        {
            // When this completion handler runs, it takes another 45 degrees off the current z
            // angle, for example from 315 to 270.
            transform.rotation = Quaternion.Euler(0, 0, transform.rotation.eulerAngles.z - 45f);
        }

        #endregion

        #region Activated Deactivated

        private void OnEnable()
        {
            iTween.RotateAdd(gameObject, iTween.Hash("name", "RotateTween", "z", -45f,
                "time", 0.35f, "delay", 3f, "easetype", iTween.EaseType.easeInOutBack,
                "looptype", iTween.LoopType.loop, "oncomplete", "RotationTweenComplete"));
        }

        private void OnDisable()
        {
            transform.rotation = Quaternion.Euler(0, 0, 0);
            // The tween is found by the name given in OnEnable, so the two names must match.
            iTween.StopByName(gameObject, "RotateTween");
        }

        #endregion
    }
}
