using UnityEngine;

namespace popsicklestickpuzzle
{
    /// <summary>
    /// Puts a world object, such as the combo effect, at the point under a UI element once that
    /// element has reached its place on screen.
    /// </summary>
    public class AlignByUIElement : MonoBehaviour
    {
        #region Public Variables

        /// <summary>
        /// On a screen-space canvas its position is in screen pixels.
        /// </summary>
        public RectTransform UIElement;

        #endregion

        #region Private Variables

        private bool isSetted;

        #endregion

        #region Public Functions

        /// <summary>
        /// False until SetPosition has run once.
        /// </summary>
        public bool IsSetted
        {
            get { return isSetted; }
        }

        /// <summary>
        /// Moves this object under the UI element, keeping its own depth.
        /// </summary>
        public void SetPosition()
        {
            Vector3 point = Camera.main.ScreenToWorldPoint(UIElement.position);
            transform.position = new Vector3(point.x, point.y, transform.position.z);
            isSetted = true;
        }

        #endregion
    }
}
