/*
 * Plays a screen wipe. Fade uses iTween to slide Panel from two screen widths left of the origin
 * to the origin over 0.4 s, calling UpdateValueTween by name with each value. While the panel
 * covers the screen, FadeHalfComplete raises OnFadeHalfCompleteEvent, then slides the panel two
 * widths further right over 0.2 s. Listeners use that midpoint to change what is on screen without
 * it being seen.
 */
using System.Collections.Generic;
using UnityEngine;

namespace popsicklestickpuzzle
{
    public class ControllerImageFade : MonoBehaviour
    {
        public FadeHalfCompleteEvent OnFadeHalfCompleteEvent;
        public RectTransform Panel;
        public List<UnityEngine.UI.Image> fadeImageList;
        int imageCount;

        private void Awake()
        {
            if (OnFadeHalfCompleteEvent == null)
            {
                OnFadeHalfCompleteEvent = new FadeHalfCompleteEvent();
            }

            Panel.gameObject.SetActive(true);
        }

        // Start is called before the first frame update
        void Start()
        {
            Panel.anchoredPosition = new Vector2(-Screen.width * 2, 0);
            imageCount = fadeImageList.Count;
            // Places the first and third images one screen width right and left of the panel, so
            // fadeImageList needs at least three entries.
            fadeImageList[0].rectTransform.anchoredPosition = new Vector2(Screen.width, 0);
            fadeImageList[2].rectTransform.anchoredPosition = new Vector2(-Screen.width, 0);
        }

        public void Fade()
        {
            iTween.ValueTo(gameObject, iTween.Hash("from", -Screen.width * 2, "to", 0, "time", 0.4f, "onupdate", "UpdateValueTween", "oncomplete", "FadeHalfComplete"));
        }

        private void UpdateValueTween(float f)
        {
            Panel.anchoredPosition = new Vector2(f, 0);
        }

        private void FadeHalfComplete()
        {
            if (OnFadeHalfCompleteEvent != null)
            {
                OnFadeHalfCompleteEvent.Invoke();
            }
            iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", Screen.width * 2, "time", 0.2f, "onupdate", "UpdateValueTween"));
        }
    }
}
