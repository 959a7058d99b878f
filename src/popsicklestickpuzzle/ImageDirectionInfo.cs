/*
 * Slides an image down from one screen height above into place and back up, moving its vertical
 * anchored position through UpdateTween, and can also hide it at once.
 */
using UnityEngine;

namespace popsicklestickpuzzle
{
    public class ImageDirectionInfo : MonoBehaviour
    {
        #region Private Variables

        private RectTransform rectTransform;

        #endregion

        #region Unity Life Cycle Functions

        private void Awake()
        {
            rectTransform = GetComponent<RectTransform>();
            rectTransform.anchoredPosition = new Vector2(0, Screen.height);
        }

        #endregion

        #region Public Functions

        public void Open()
        {
            iTween.ValueTo(gameObject, iTween.Hash("from", Screen.height, "to", 0, "time", 0.5f,
                "easetype", iTween.EaseType.easeOutBack, "onupdate", "UpdateTween"));
        }

        public void Close()
        {
            iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", Screen.height, "time", 0.3f,
                "easetype", iTween.EaseType.easeOutExpo, "onupdate", "UpdateTween"));
        }

        /// <summary>
        /// Stops every iTween on this object and deactivates it without moving it, so a slide in
        /// progress leaves the image wherever it was.
        /// </summary>
        public void InstantClose()
        {
            iTween.Stop(gameObject);
            gameObject.SetActive(false);
        }

        #endregion

        #region Custom Tween Control
        private void UpdateTween(int i)
        {
            rectTransform.anchoredPosition = new Vector2(0, i);
        }

        #endregion
    }
}
