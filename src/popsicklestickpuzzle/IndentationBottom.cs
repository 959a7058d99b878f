/*
 * Places a UI element below its anchor by a fraction of the screen height, either tweened from a
 * full screen height to Factor of it or set at once.
 */
using UnityEngine;

namespace popsicklestickpuzzle
{
    public class IndentationBottom : MonoBehaviour
    {
        #region Public Variables

        public float Factor;

        public bool isAnimate = true;

        #endregion

        #region Private Variables

        private RectTransform rectTransform;
        #endregion

        #region Unity Life Cycle Functions

        // Use this for initialization
        void Start()
        {
            rectTransform = GetComponent<RectTransform>();
            rectTransform.anchoredPosition = new Vector2(0, -Screen.height);
            if (isAnimate)
            {
                iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", Factor, "time", Random.Range(0.1f, 0.4f),
                    "delay", 0.1f, "onupdate", "UpdateValueTween"));
            }
            else
            {
                // Example: height 1920, width 1080 and Factor 0.3 give -1920 × (480 / 1080) × 0.3
                // ≈ -256, while the animated branch ends at -1920 × 0.3 = -576.
                rectTransform.anchoredPosition = new Vector2(0, -Screen.height * (480f / Screen.width) * Factor);
            }
        }

        #endregion

        #region iTween Custom Functions

        private void UpdateValueTween(float f)
        {
            rectTransform.anchoredPosition = new Vector2(0, -Screen.height * f);
        }

        #endregion
    }
}
