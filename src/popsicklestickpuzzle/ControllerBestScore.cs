/*
 * Keeps the best score in PlayerPrefs and shows it in the main-menu and gameplay texts. A strictly
 * higher score starts a five-second colour tween on the gameplay text, which steps through the
 * holder's colour list and ends back on PrevColor.
 */
using UnityEngine;
using UnityEngine.UI;

namespace popsicklestickpuzzle
{
    public class ControllerBestScore : MonoBehaviour
    {
        public Holder holder;
        public Text BestScoreMainMenu;
        public Text BestScoreGamePlay;
        public Color PrevColor;

        int colorCount = -1;

        private void Start()
        {
            // Start passes the stored value back in, so the equal branch fills both texts without
            // a tween.
            SetBestCore(PlayerPrefs.GetInt(GameProperties.PlayerPrefsKeyBestScore));
        }

        public void SetBestCore(int score)
        {
            int currentBestScore = PlayerPrefs.GetInt(GameProperties.PlayerPrefsKeyBestScore);
            // A lower score changes nothing. An equal one rewrites the same value and refreshes
            // the texts.
            if (score >= currentBestScore)
            {
                if (score > currentBestScore)
                {
                    ChengeColor();
                }
                PlayerPrefs.SetInt(GameProperties.PlayerPrefsKeyBestScore, score);
                BestScoreGamePlay.text = score.ToString();
                BestScoreMainMenu.text = score.ToString();
            }
        }

        private void ChengeColor()
        {
            colorCount++;
            // colorCount starts at -1, so the first tween runs from colour 0 to 1. With four
            // colours the pairs go 0→1, 1→2, 2→3, then back to 0→1, so colorCount + 1 never passes
            // the end of the list.
            if (colorCount == holder.ColorList.Count - 1)
            {
                colorCount = 0;
            }

            iTween.ValueTo(gameObject, iTween.Hash("name", "ChangeColorTween", "from", holder.ColorList[colorCount], "to", holder.ColorList[colorCount + 1], "time", 5f, "onupdate", "UpdateColor", "oncomplete", "CompleteTween"));
        }

        private void UpdateColor(Color c)
        {
            BestScoreGamePlay.color = c;
        }

        private void CompleteTween()
        {
            // PrevColor is written by ControllerDayNight, so the tween ends on the current theme's
            // text colour.
            BestScoreGamePlay.color = PrevColor;
        }
    }
}
