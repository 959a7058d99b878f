/*
 * Slides a UI element from one screen height above its place into position and back. Awake parks
 * it off screen. Open tweens the vertical anchored position down to 0 and then calls abuie's
 * SetPosition if abuie is set. Close tweens it back up with no completion step.
 */
using UnityEngine;

namespace popsicklestickpuzzle
{
    public class FadeFromTop : MonoBehaviour
    {
        #region Public Variables

        public AlignByUIElement abuie;

        #endregion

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
                "easetype", iTween.EaseType.easeInOutBack, "onupdate", "UpdateTween", "oncomplete", "CompleteTween"));
        }

        public void Close()
        {
            iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", Screen.height, "time", 0.3f,
                "easetype", iTween.EaseType.easeInOutBack, "onupdate", "UpdateTween"));
        }

        #endregion

        #region Custom Tween Control

        /// <summary>
        /// iTween calls this by name with each tweened value; the horizontal anchored position is
        /// always reset to 0.
        /// </summary>
        private void UpdateTween(int i)
        {
            rectTransform.anchoredPosition = new Vector2(0, i);
        }

        private void CompleteTween()
        {
            if (abuie != null)
            {
                abuie.SetPosition();
            }
        }

        #endregion
    }
}
