/*
 * Drives a text banner that slides down from above the screen to show a message, and swaps
 * messages by sliding up, changing the text and sliding back down. Setting Content picks the path:
 * with no text stored yet, the banner opens at once; otherwise _Close runs, and its completion
 * handler CompleteTween applies the stored text and calls Open. UpdateTween receives each tweened
 * value and moves the banner vertically.
 */
using UnityEngine;
using UnityEngine.UI;

namespace popsicklestickpuzzle
{
    public class DirectionInfo : MonoBehaviour
    {
        #region Public Variables

        public string Content
        {
            set
            {
                // Example: the first Content = "A" opens showing "A"; a later Content = "B" keeps
                // "A" on screen until the upward slide ends, then shows "B" on the way down.
                if (string.IsNullOrEmpty(text))
                {
                    text = value;
                    contentHolder.text = value;
                    Open();
                }
                else
                {
                    text = value;
                    _Close();
                }
            }
        }

        #endregion

        #region Private Variables

        private RectTransform rectTransform;
        private Text contentHolder;
        private string text;


        #endregion

        #region Unity Life Cycle Functions

        private void Awake()
        {
            rectTransform = GetComponent<RectTransform>();
            contentHolder = GetComponent<Text>();
            rectTransform.anchoredPosition = new Vector2(0, Screen.height);
        }

        #endregion

        #region Private Functions

        private void Open()
        {
            iTween.ValueTo(gameObject, iTween.Hash("from", Screen.height, "to", 0, "time", 0.5f,
                "easetype", iTween.EaseType.easeOutBack, "onupdate", "UpdateTween"));
        }

        private void _Close()
        {
            iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", Screen.height, "time", 0.3f,
                "easetype", iTween.EaseType.easeOutExpo, "onupdate", "UpdateTween", "onComplete", "CompleteTween"));
        }

        #endregion

        #region Public Functions

        /// <summary>
        /// Unlike _Close, this has no completion handler, so the banner stays hidden with its old
        /// text. A later Content still takes the _Close path, because the stored text is still set.
        /// </summary>
        public void Close()
        {
            iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", Screen.height, "time", 0.3f,
                "easetype", iTween.EaseType.easeOutExpo, "onupdate", "UpdateTween"));
        }

        #endregion

        #region Custom Tween Control

        private void UpdateTween(int i)
        {
            rectTransform.anchoredPosition = new Vector2(0, i);
        }

        private void CompleteTween()
        {
            contentHolder.text = text;
            Open();
        }

        #endregion
    }
}
