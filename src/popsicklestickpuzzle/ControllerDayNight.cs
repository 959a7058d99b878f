/*
 * Switches the scene between two fixed palettes. Each palette sets the camera background, the
 * board slot sprites, the objects tagged AxisPoint, the UI texts and images, the game-over panel,
 * and the sprites inside every object in PrefabList. The choice is stored under the PlayerPrefs
 * key "Theme" (0 for day, 1 for night). Start applies the stored choice, and the button flips and
 * saves it. Each palette also copies the gameplay best-score colour into
 * ControllerBestScore.PrevColor, so the best-score tween ends on the theme's colour.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace popsicklestickpuzzle
{
    public class ControllerDayNight : MonoBehaviour
    {
        public Button ButtonDayNight;
        public Sprite ButtonDaySprite;
        public Sprite ButtonNightSprite;
        public Camera ColorCameraBackground;
        public List<SpriteRenderer> ColorDroppableBackgroundList;
        public Text ColorScore;
        public Text ColorBestScoreGamePlay;
        ControllerBestScore ctrlBestScore;
        public Text ColorBestScoreMainMenu;
        public Text ColorCombo;
        public Image ColorPauseButton;
        public Image ColorAboutPanelBackgorund;
        public Image ColorSettingsPanelBackgorund;
        public Image ColorMainMenuBackground;
        public Image ColorBestScoreImageMainMenu;
        public Image ColorResetButton;
        public Image CrownImage;

        public Image GameOverPanel;
        public Image GameOverHomeButton;
        public Image GameOverLeaderboard;
        public Image GameOverRestart;
        public Image GameOverContinueButton;
        public Text GameOverContinueText;

        public List<GameObject> PrefabList;
        public GameObject PrefabStick;

        bool isDay = true;

        private void Start()
        {
            // This lookup must come before SetDayColor or SetNightColor, because both write to
            // ctrlBestScore.
            ctrlBestScore = GetComponent<ControllerBestScore>();
            ButtonDayNight.onClick.AddListener(ButtonDayNightHandler);

            // PlayerPrefs.GetInt returns 0 for a missing key, so a first run starts in day mode.
            if (PlayerPrefs.GetInt("Theme") == 0)
            {
                isDay = true;
                SetDayColor();
            }
            else
            {
                isDay = false;
                SetNightColor();
            }
        }

        /// <summary>
        /// The new theme is applied and saved on every click; isDay only mirrors the saved value
        /// while the app runs.
        /// </summary>
        private void ButtonDayNightHandler()
        {
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent(GameProperties.GA_Click_Theme);
            isDay = !isDay;
            if (isDay)
            {
                SetDayColor();
                PlayerPrefs.SetInt("Theme", 0);
            }
            else
            {
                SetNightColor();
                PlayerPrefs.SetInt("Theme", 1);
            }
        }

        public void SetDayColor()
        {
            ColorCameraBackground.backgroundColor = ColorHextoRGB("#E1E1E1FF");

            // The button shows the sprite of the other theme: day mode shows ButtonNightSprite,
            // and night mode shows ButtonDaySprite.
            ButtonDayNight.GetComponent<Image>().sprite = ButtonNightSprite;
            ColorResetButton.color = ColorHextoRGB("#1E2431FF");
            for (int i = 0; i < ColorDroppableBackgroundList.Count; i++)
            {
                ColorDroppableBackgroundList[i].color = ColorHextoRGB("#DBDBDBFF");
            }

            // FindGameObjectsWithTag returns only active objects, so an axis point that is
            // inactive now keeps its old colour until the next switch.
            GameObject[] axisPoints = GameObject.FindGameObjectsWithTag("AxisPoint");
            int len = axisPoints.Length;
            for (int i = 0; i < len; i++)
            {
                axisPoints[i].GetComponent<SpriteRenderer>().color = ColorHextoRGB("#DBDBDBFF");
            }

            for (int i = 0; i < PrefabList.Count; i++)
            {
                for (int j = 0; j < PrefabList[i].transform.childCount; j++)
                {
                    // Each object in PrefabList must have children that each have a first child
                    // with a SpriteRenderer; that renderer is the one recoloured.
                    PrefabList[i].transform.GetChild(j).GetChild(0).GetComponent<SpriteRenderer>().color = ColorHextoRGB("#E1E1E1FF");
                }
            }
            PrefabStick.transform.GetChild(0).GetComponent<SpriteRenderer>().color = ColorHextoRGB("#E1E1E1FF");

            CrownImage.color = ColorHextoRGB("#1E2431FF");
            ColorScore.color = ColorHextoRGB("#1E2431FF");
            ColorBestScoreGamePlay.color = ColorHextoRGB("#1E2431FF");
            // PrevColor is copied only after the text colour has been set, so it holds this
            // theme's value.
            ctrlBestScore.PrevColor = ColorBestScoreGamePlay.color;
            ColorBestScoreMainMenu.color = ColorHextoRGB("#1E2431FF");
            ColorCombo.color = ColorHextoRGB("#1E2431FF");
            ColorPauseButton.color = ColorHextoRGB("#1E2431FF");
            ColorAboutPanelBackgorund.color = ColorHextoRGB("#E1E1E1DE");
            ColorSettingsPanelBackgorund.color = ColorHextoRGB("#E1E1E1DE");
            ColorMainMenuBackground.color = ColorHextoRGB("#E1E1E1FF");
            ColorBestScoreImageMainMenu.color = ColorHextoRGB("#E1E1E1FF");

            GameOverPanel.color = ColorHextoRGB("#E1E1E1FF");
            GameOverHomeButton.color = ColorHextoRGB("#1E2431FF");
            GameOverLeaderboard.color = ColorHextoRGB("#1E2431FF");
            GameOverRestart.color = ColorHextoRGB("#1E2431FF");
            GameOverContinueButton.color = ColorHextoRGB("#E1E1E1FF");
            GameOverContinueText.color = ColorHextoRGB("#1E2431FF");
        }

        /// <summary>
        /// Mirrors SetDayColor element for element. Any element added to one palette must be added
        /// to the other too, or it keeps the previous theme's colour after a switch.
        /// </summary>
        public void SetNightColor()
        {
            ColorCameraBackground.backgroundColor = ColorHextoRGB("#1E2431FF");

            ButtonDayNight.GetComponent<Image>().sprite = ButtonDaySprite;
            ColorResetButton.color = ColorHextoRGB("#E1E1E1FF");

            for (int i = 0; i < ColorDroppableBackgroundList.Count; i++)
            {
                ColorDroppableBackgroundList[i].color = ColorHextoRGB("#222A3CFF");
            }

            GameObject[] axisPoints = GameObject.FindGameObjectsWithTag("AxisPoint");
            int len = axisPoints.Length;
            for (int i = 0; i < len; i++)
            {
                axisPoints[i].GetComponent<SpriteRenderer>().color = ColorHextoRGB("#222A3CFF");
            }

            for (int i = 0; i < PrefabList.Count; i++)
            {
                for (int j = 0; j < PrefabList[i].transform.childCount; j++)
                {
                    PrefabList[i].transform.GetChild(j).GetChild(0).GetComponent<SpriteRenderer>().color = ColorHextoRGB("#1E2431FF");
                }
            }
            PrefabStick.transform.GetChild(0).GetComponent<SpriteRenderer>().color = ColorHextoRGB("#1E2431FF");

            CrownImage.color = ColorHextoRGB("#E1E1E1FF");
            ColorScore.color = ColorHextoRGB("#E1E1E1FF");
            ColorBestScoreGamePlay.color = ColorHextoRGB("#E1E1E1FF");
            ctrlBestScore.PrevColor = ColorBestScoreGamePlay.color;
            ColorBestScoreMainMenu.color = ColorHextoRGB("#E1E1E1FF");
            ColorCombo.color = ColorHextoRGB("#E1E1E1FF");
            ColorPauseButton.color = ColorHextoRGB("#E1E1E1FF");
            ColorAboutPanelBackgorund.color = ColorHextoRGB("#1E2431DE");
            ColorSettingsPanelBackgorund.color = ColorHextoRGB("#1E2431DE");
            ColorMainMenuBackground.color = ColorHextoRGB("#1E2431FF");
            ColorBestScoreImageMainMenu.color = ColorHextoRGB("#1E2431FF");

            GameOverPanel.color = ColorHextoRGB("#1E2431FF");
            GameOverHomeButton.color = ColorHextoRGB("#E1E1E1FF");
            GameOverLeaderboard.color = ColorHextoRGB("#E1E1E1FF");
            GameOverRestart.color = ColorHextoRGB("#E1E1E1FF");
            GameOverContinueButton.color = ColorHextoRGB("#1E2431FF");
            GameOverContinueText.color = ColorHextoRGB("#E1E1E1FF");
        }

        /// <summary>
        /// Turns an HTML-style "#RRGGBBAA" string into a Color through
        /// ColorUtility.TryParseHtmlString.
        /// </summary>
        public Color ColorHextoRGB(string hexColor)
        {
            Color c;
            ColorUtility.TryParseHtmlString(hexColor, out c);
            return c;
        }
    }
}
