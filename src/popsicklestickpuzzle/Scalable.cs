/*
 * Keeps an object hidden at zero scale from Start until Expand grows it to full size, with a
 * random delay of up to 0.3 seconds so that several objects expanding together are staggered.
 */
using UnityEngine;

namespace popsicklestickpuzzle
{
    public class Scalable : MonoBehaviour
    {

        #region Unity Life Cycle Functions

        private void Start()
        {
            Collapse();
        }

        #endregion

        #region Public Functions

        public void Expand()
        {
            iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one, "time", 0.3f,
                "delay", Random.Range(0f, 0.3f), "easetype", iTween.EaseType.easeInOutBack));
        }

        public void Collapse()
        {
            transform.localScale = Vector3.zero;
        }

        #endregion
    }
}
