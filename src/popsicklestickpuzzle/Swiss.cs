/*
 * Each time it is enabled, turns the object by Factor × 30 degrees over 0.4 seconds, for example
 * -30 for Factor -1; disabling it resets the rotation to zero.
 */
using UnityEngine;

namespace popsicklestickpuzzle {
    public class Swiss : MonoBehaviour {

        #region Public Variables

        public float Factor;

        #endregion

        #region Activated Deactivated

        private void OnEnable()
        {
            iTween.RotateAdd(gameObject, iTween.Hash("name", "RotateTween", "z", Factor * 30f, "time", 0.4f));
        }

        private void OnDisable()
        {
            transform.rotation = Quaternion.Euler(Vector3.zero);
        }

        #endregion
    }
}
