/*
 * Shows a five-star rating panel and stores the chosen rating in PlayerPrefs under UserRate.
 * OpenPanel opens the panel after one second. If no rating is stored, the star, Later and Continue
 * buttons are wired fresh; a star tap lights that star and all before it, and Continue saves the
 * rating, opens the store page for high ratings, thanks the user and closes the panel 2.5 seconds
 * later. If a rating exists, the panel just shows it with the thank-you text and closes itself.
 */
using GameAnalyticsSDK;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace popsicklestickpuzzle
{
    public class ControllerRateUs : MonoBehaviour
    {
        /// <summary>
        /// Values of UserRate; 0 means the user has not rated yet.
        /// </summary>
        public static class RateState
        {
            public const int Non_Rated = 0;
        }

        public static string PlayerPrefKey_UserRate = "UserRate";
        /// <summary>
        /// Stored as a star count (1–5), where 0 means not yet rated; userRate holds the zero-based
        /// index of the star last tapped.
        /// </summary>
        public static int UserRate;
        public Canvas CanvasRateUs;
        public List<Button> StarButtonList;
        public Sprite StarYellow;
        public Sprite StarGray;
        public Button ButtonRateUsLater;
        public Button ButtonRateUsContinue;
        public Text TextThankYou;

        int buttonCount;

        private int userRate;

        private void Awake()
        {
            CanvasRateUs.gameObject.SetActive(false);
            // GetInt returns 0 when the key is absent, which reads as RateState.Non_Rated.
            UserRate = PlayerPrefs.GetInt(PlayerPrefKey_UserRate);
        }

        private void Start()
        {
           
            buttonCount = StarButtonList.Count;
            
        }

        private void ButtonRateUsContinueHandler()
        {
            // Converts the zero-based star index to a count: tapping the third star gives index 2
            // and a saved rating of 3.
            UserRate = userRate + 1;
            PlayerPrefs.SetInt(PlayerPrefKey_UserRate, UserRate);
            GameAnalytics.NewDesignEvent(GameProperties.GA_Click_Rate);

            // An index above 2 means four or five stars; only then is the store page opened.
            if (userRate > 2)
            {
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.stickgame");
            }

            TextThankYou.gameObject.SetActive(true);
            ButtonRateUsLater.interactable = false;
            ButtonRateUsContinue.interactable = false;
            // Invoke finds ClosePanel by its name, so renaming that method breaks this delayed
            // close.
            Invoke("ClosePanel", 2.5f);
        }

        public void OpenPanel()
        {
            Invoke("LateOpenPanel", 1f);
        }

        private void LateOpenPanel()
        {
            CanvasRateUs.gameObject.SetActive(true);
            // Continue stays disabled until a star is tapped, so it cannot save before a rating
            // has been chosen.
            ButtonRateUsContinue.interactable = false;
            
            if (UserRate == RateState.Non_Rated)
            {
                GameAnalytics.NewDesignEvent(GameProperties.GA_Show_RatePanel);

                TextThankYou.gameObject.SetActive(false);
              
                // An earlier opening's listeners go first, so each tap is handled once.
                for (int i = 0; i < buttonCount; i++)
                {
                    StarButtonList[i].onClick.RemoveAllListeners();
                }
                ButtonRateUsLater.onClick.RemoveListener(ButtonRateUsLeterHandler);
                ButtonRateUsContinue.onClick.RemoveListener(ButtonRateUsContinueHandler);

                // Each lambda captures a literal index, so the star list must hold at least five
                // buttons.
                StarButtonList[0].onClick.AddListener(() => StarButtonClickHandler(0));
                StarButtonList[1].onClick.AddListener(() => StarButtonClickHandler(1));
                StarButtonList[2].onClick.AddListener(() => StarButtonClickHandler(2));
                StarButtonList[3].onClick.AddListener(() => StarButtonClickHandler(3));
                StarButtonList[4].onClick.AddListener(() => StarButtonClickHandler(4));

                AllStarButtonToGray();

                ButtonRateUsLater.onClick.AddListener(ButtonRateUsLeterHandler);
                ButtonRateUsContinue.onClick.AddListener(ButtonRateUsContinueHandler);
            }
            else
            {
                TextThankYou.gameObject.SetActive(true);
                ButtonRateUsLater.interactable = false;

                // Lights the first UserRate stars; for example, a saved 3 turns stars 0–2 yellow.
                for (int i = 0; i < UserRate; i++)
                {
                    StarButtonList[i].GetComponent<Image>().sprite = StarYellow;
                }

                Invoke("ClosePanel", 2.5f);
            }
        }

        public void ClosePanel()
        {
            CanvasRateUs.gameObject.SetActive(false);
        }

        private void ButtonRateUsLeterHandler()
        {
            ClosePanel();
        }

        private void AllStarButtonToGray()
        {
            for (int i = 0; i < buttonCount; i++)
            {
                StarButtonList[i].GetComponent<Image>().sprite = StarGray;
            }
        }

        /// <summary>
        /// Grays every star first so that lowering a choice clears the higher stars, then lights
        /// stars 0 through index.
        /// </summary>
        private void StarButtonClickHandler(int index)
        {
            AllStarButtonToGray();

            for (int i = 0; i <= index; i++)
            {
                StarButtonList[i].GetComponent<Image>().sprite = StarYellow;
            }

            userRate = index;

            ButtonRateUsContinue.interactable = true;
        }

    }
}
