/*
 * Wires the menu and game-over buttons to handlers that log an analytics design event and then
 * open a canvas, open an external page, or raise a UnityEvent for other controllers to act on.
 * Update animates the score label by stepping CurrentScore up by one toward newScore, and runs the
 * five-second watch-video countdown that WatchVideoButtonActive(true) starts. When the countdown
 * runs out, the video button is swapped for the game-over image, an interstitial is requested from
 * ControllerAdMob, and OnWatchVideoCountFinishEvent fires. Pressing watch-video, restart or
 * return-to-menu cancels the countdown first. The leaderboard buttons sign in to Google Play Games
 * when needed before reporting the stored best score.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

namespace popsicklestickpuzzle
{
    public class ControllerUI : MonoBehaviour
    {
        /// <summary>
        /// These events are serialized, so listeners can be set in the inspector; Awake replaces
        /// only those left null.
        /// </summary>
        public ButtonPlayEvent OnButtonPlayEvent;
        public ShowAdEvent OnShowAdEvent;
        public RemoveSomeSticksEvent OnRemoveSomeSticksEvent;
        public ButtonPauseEvent OnButtonPauseEvent;
        public ButtonResetEvent OnButtonResetEvent;
        public ButtonRestartEvent OnButtonRestartEvent;
        public ButtonReturnMainMenuEvent OnButtonReturnMainMenuEvent;
        public WatchVideoCountFinishEvent OnWatchVideoCountFinishEvent;

        public Canvas MainMenuCanvas;
        public Canvas SettingsCanvas;
        public Canvas AboutCanvas;
        public Canvas HowToPlayCanvas;

        public FadeFromTop PanelGamePlay;
        public Image ImageWatchVideoCounter;

        public Button ButtonHowToPlay;
        public Button ButtonPlay;
        public Button ButtonReset;
        public Button ButtonReturnMainMenu;
        public Button ButtonRestart;
        public Button ButtonSettings;
        public Button ButtonAbout;
        public Button ButtonPause;
        public Button ButtonLeaderboard;
        public Button ButtonLeaderboardGameOver;
        public Button ButtonNoAds;
        public Button ButtonRestoreIAP;
        public Text ScoreText;
        public Text ComboText;
        public GameObject GameOverPanel;
        public Button ButtonWatchVideo;
        public Image GameOverImage;
        public Button ButtonStore;
        public Button ButtonWeb;
        public Button ButtonFacebookPage;
        public Button ButtonInstagram;

        /// <summary>
        /// The value shown in ScoreText. Update moves it toward newScore, the target set through
        /// NewScore.
        /// </summary>
        private int currentScore;
        /// <summary>
        /// Setting the target does not touch the label; the count-up in Update does that.
        /// </summary>
        public int NewScore
        {
            set
            {
                newScore = value;
            }
        }

        public int CurrentScore
        {
            get
            {
                return currentScore;
            }

            // Every assignment rewrites the label, so each ++ in Update refreshes the display.
            set
            {
                currentScore = value;
                ScoreText.text = currentScore.ToString();
            }
        }

        private int newScore;

        /// <summary>
        /// counter measures the time since the last one-point step, and 0 means a step is allowed.
        /// With the 0.04 s cooldown at about 60 frames per second (0.0167 s per frame), counter
        /// reaches 0.05 on the third frame and resets. That gives one point every three frames, so
        /// a gain of 10 takes about half a second.
        /// </summary>
        private float counter;
        private float cooldownCounter = 0.04f;

        /// <summary>
        /// Length of the watch-video countdown in seconds; each reset of timeCounter goes back to
        /// it.
        /// </summary>
        private float timeCountLimit = 5;
        /// <summary>
        /// Seconds left in the watch-video countdown; it only runs while isCountForVideo is true.
        /// </summary>
        private float timeCounter = 5;
        private bool isCountForVideo;

        /// <summary>
        /// Both are fetched from this GameObject in Awake: ctrlPurchase for the no-ads purchase,
        /// and ctrlAdMob for the interstitial when the countdown runs out.
        /// </summary>
        ControllerPurchase ctrlPurchase;
        ControllerAdMob ctrlAdMob;

        void Awake()
        {
            if (OnButtonPlayEvent == null)
            {
                OnButtonPlayEvent = new ButtonPlayEvent();
            }

            if (OnShowAdEvent == null)
            {
                OnShowAdEvent = new ShowAdEvent();
            }
            
            if (OnRemoveSomeSticksEvent == null)
            {
                OnRemoveSomeSticksEvent = new RemoveSomeSticksEvent();
            }

            if (OnButtonPauseEvent == null)
            {
                OnButtonPauseEvent = new ButtonPauseEvent();
            }

            if (OnButtonResetEvent == null)
            {
                OnButtonResetEvent = new ButtonResetEvent();
            }

            if (OnButtonRestartEvent == null)
            {
                OnButtonRestartEvent = new ButtonRestartEvent();
            }

            if (OnButtonReturnMainMenuEvent == null)
            {
                OnButtonReturnMainMenuEvent = new ButtonReturnMainMenuEvent();
            }


            if (OnWatchVideoCountFinishEvent == null)
            {
                OnWatchVideoCountFinishEvent = new WatchVideoCountFinishEvent();
            }

            // GameOverPanel is hidden here once; CloseGameOverPanel hides it again later.
            ButtonPlay.onClick.AddListener(ButtonPlayHandler);
            ButtonPause.onClick.AddListener(ButtonPauseHandler);
            ButtonSettings.onClick.AddListener(ButtonSettingsHandler);
            ButtonAbout.onClick.AddListener(ButtonAboutHandler);
            ButtonReset.onClick.AddListener(ButtonResetHandler);
            GameOverPanel.SetActive(false);
            ButtonWatchVideo.onClick.AddListener(ButtonWatchVideoHandler);
            ButtonRestart.onClick.AddListener(ButtonRestartHandler);
            ButtonReturnMainMenu.onClick.AddListener(ButtonReturnMainMenuHandler);
            ButtonStore.onClick.AddListener(ButtonStoreHandler);
            ButtonWeb.onClick.AddListener(ButtonWebHandler);
            ButtonFacebookPage.onClick.AddListener(ButtonFacebookPageHandler);
            ButtonInstagram.onClick.AddListener(ButtonInstagramHandler);

            // Each lambda passes its own button, so ShowLeaderboard can choose which analytics
            // event to log before the shared sign-in and display logic.
            ButtonLeaderboard.onClick.AddListener(() =>
            {
                ShowLeaderboard(ButtonLeaderboard);
            });

            ButtonLeaderboardGameOver.onClick.AddListener(() =>
            {
                ShowLeaderboard(ButtonLeaderboardGameOver);
            });

            ButtonNoAds.onClick.AddListener(ButtonNoAdsHandler);
            ButtonRestoreIAP.onClick.AddListener(ButtonRestoreIAPHandler);
            ButtonHowToPlay.onClick.AddListener(ButtonHowToPlayHandler);

            ctrlPurchase = GetComponent<ControllerPurchase>();
            ctrlAdMob = GetComponent<ControllerAdMob>();
        }

        /// <summary>
        /// Activates the Play Games platform, then tries a sign-in on launch only if the stored
        /// flag is 1. ShowLeaderboard writes that flag after a successful sign-in, and the result
        /// is ignored here.
        /// </summary>
        private void Start()
        {
            PlayGamesPlatform.Activate();

            if(PlayerPrefs.GetInt(GameProperties.PlayerPrefsKeyGameServices) == 1)
            {
                Social.localUser.Authenticate((bool successAuthenticate) =>
                {
                });
            }
        }

        private void ButtonHowToPlayHandler()
        {
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent(GameProperties.GA_Click_HowToPlay);
            HowToPlayCanvas.gameObject.SetActive(true);
        }

        private void ButtonNoAdsHandler()
        {
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent(GameProperties.GA_Click_NoAds);
            ctrlPurchase.BuyNonConsumable();
        }

        /// <summary>
        /// Opens a fixed store page through Application.OpenURL; it does not call ctrlPurchase.
        /// </summary>
        private void ButtonRestoreIAPHandler()
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.popsiclesticks");
        }

        /// <summary>
        /// When already signed in, reports the best score from PlayerPrefs and opens the
        /// leaderboard UI without waiting for the report's callback. Otherwise it authenticates
        /// first: on success it sets the auto-sign-in flag, logs an event and does the same report
        /// and display. On failure nothing more happens.
        /// </summary>
        private void ShowLeaderboard(Button button)
        {
            if (button == ButtonLeaderboard)
            {
                GameAnalyticsSDK.GameAnalytics.NewDesignEvent(GameProperties.GA_Click_LeaderboardMainMenu);
            }
            else if (button == ButtonLeaderboardGameOver)
            {
                GameAnalyticsSDK.GameAnalytics.NewDesignEvent(GameProperties.GA_Click_LeaderboardGameOver);
            }

            if (Social.localUser.authenticated)
            {
                Social.ReportScore(PlayerPrefs.GetInt(GameProperties.PlayerPrefsKeyBestScore), "YOUR_LEADERBOARD_ID", (bool successReportScore) =>
                {
                });

                PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
            }
            else
            {
                Social.localUser.Authenticate((bool successAuthenticate) =>
                {
                    if (successAuthenticate)
                    {
                         PlayerPrefs.SetInt(GameProperties.PlayerPrefsKeyGameServices, 1);
                         GameAnalyticsSDK.GameAnalytics.NewDesignEvent(GameProperties.GA_Leaderborad_GooglePlay_Authenticated);

                         Social.ReportScore(PlayerPrefs.GetInt(GameProperties.PlayerPrefsKeyBestScore), "YOUR_LEADERBOARD_ID", (bool successReportScore) =>
                         {
                         });

                         PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
                    }
                });
            }
        }

        /// <summary>
        /// Opens the app deep link first. If no more than one second of timeSinceLevelLoad passes
        /// between the readings before and after that call, it also opens the web profile.
        /// </summary>
        private void ButtonInstagramHandler()
        {
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent(GameProperties.GA_Click_Instagram);
            
            var studioInstagram = "examplestudio";
            var appURL = "instagram://user?username=" + studioInstagram;
            var webURL = "https://www.instagram.com/" + studioInstagram;

            var timeBeforeOpenUrl = Time.timeSinceLevelLoad;

            Application.OpenURL(appURL);

            var timeAfterOpenUrl = Time.timeSinceLevelLoad;

            if (timeAfterOpenUrl - timeBeforeOpenUrl <= 1)
                Application.OpenURL(webURL);
        }

        /// <summary>
        /// Uses the same deep-link-then-web rule as the Instagram handler, with a page identifier
        /// in both URLs.
        /// </summary>
        private void ButtonFacebookPageHandler()
        {
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent(GameProperties.GA_Click_Facebook);
            
            var studioFacebookPage = "100000000000000/";
            
            var appURL = "fb://page/" + studioFacebookPage;
            var webURL = "https://facebook.com/" + studioFacebookPage;

            var timeBeforeOpenUrl = Time.timeSinceLevelLoad;

            Application.OpenURL(appURL);

            var timeAfterOpenUrl = Time.timeSinceLevelLoad;

            if (timeAfterOpenUrl - timeBeforeOpenUrl <= 1)
                Application.OpenURL(webURL);
        }

        private void ButtonWebHandler()
        {
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent(GameProperties.GA_Click_Web);

            string url = "https://www.examplestudio.example/";
            Application.OpenURL(url);
        }

        private void ButtonStoreHandler()
        {
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent(GameProperties.GA_Click_Store);
            string url = "https://play.google.com/store/apps/dev?id=0000000000000000000";

            Application.OpenURL(url);
        }

        /// <summary>
        /// Cancels the countdown and empties its fill before raising the event. Otherwise Update
        /// could still run out the timer and show an interstitial after leaving the game-over
        /// screen.
        /// </summary>
        private void ButtonReturnMainMenuHandler()
        {
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent(GameProperties.GA_Click_ReturnMainMenu);

            ImageWatchVideoCounter.fillAmount = 0f;
            isCountForVideo = false;
            timeCounter = timeCountLimit;

            if (OnButtonReturnMainMenuEvent != null)
            {
                OnButtonReturnMainMenuEvent.Invoke();
            }
        }

        /// <summary>
        /// Same countdown reset as returning to the menu, for the same reason.
        /// </summary>
        private void ButtonRestartHandler()
        {
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent(GameProperties.GA_Click_Restart);

            ImageWatchVideoCounter.fillAmount = 0f;
            isCountForVideo = false;
            timeCounter = timeCountLimit;

            if (OnButtonRestartEvent != null)
            {
                OnButtonRestartEvent.Invoke();
            }
        }

        /// <summary>
        /// Reset and Pause only log and forward; the listeners decide what happens.
        /// </summary>
        private void ButtonResetHandler()
        {
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent(GameProperties.GA_Click_Reset);

            if (OnButtonResetEvent != null)
            {
                OnButtonResetEvent.Invoke();
            }
        }

        private void ButtonPauseHandler()
        {
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent(GameProperties.GA_Click_Pause);

            if (OnButtonPauseEvent != null)
            {
                OnButtonPauseEvent.Invoke();
            }
        }

        private void ButtonSettingsHandler()
        {
            SettingsCanvas.gameObject.SetActive(true);
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent(GameProperties.GA_Click_Settings);
        }

        private void ButtonAboutHandler()
        {
            AboutCanvas.gameObject.SetActive(true);
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent(GameProperties.GA_Click_About);
        }

        void ButtonPlayHandler()
        {
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent(GameProperties.GA_Click_Play);

            if (OnButtonPlayEvent != null)
            {
                OnButtonPlayEvent.Invoke();
            }
        }

        /// <summary>
        /// Cancels the countdown before OnShowAdEvent, so the expiry branch in Update cannot also
        /// fire an interstitial while the video is requested.
        /// </summary>
        void ButtonWatchVideoHandler()
        {
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent(GameProperties.GA_Click_WatchVideo);

            isCountForVideo = false;
            timeCounter = timeCountLimit;

            ImageWatchVideoCounter.fillAmount = 0;
            if (OnShowAdEvent != null)
            {
                OnShowAdEvent.Invoke();
            }
        }

        /// <summary>
        /// Hides the game-over panel, then raises OnRemoveSomeSticksEvent for the listeners that
        /// clear sticks from the board.
        /// </summary>
        public void CloseGameOverPanel()
        {
            GameOverPanel.SetActive(false);
            if (OnRemoveSomeSticksEvent != null)
            {
                OnRemoveSomeSticksEvent.Invoke();
            }
        }
        

        void Update()
        {
            // Counts only upward, one point per allowed frame; each time counter reaches the
            // cooldown it returns to 0, which allows the next step.
            if (newScore != currentScore)
            {
                if (counter == 0)
                {
                    CurrentScore++;
                }

                counter += Time.deltaTime;
                if (counter >= cooldownCounter)
                {
                    counter = 0;
                }
            }

            // The fill shows the fraction of time left: two seconds into the five-second limit,
            // timeCounter is 3, so fillAmount is 3 / 5 = 0.6.
            if (isCountForVideo)
            {
                timeCounter -= Time.deltaTime;

                if (timeCounter > 0)
                {
                    ImageWatchVideoCounter.fillAmount = timeCounter / timeCountLimit;
                }
                else
                {
                    // Expiry resets the countdown state before swapping the button for the
                    // game-over image, so the branch runs once per activation.
                    ImageWatchVideoCounter.fillAmount = 0;
                    isCountForVideo = false;
                    timeCounter = timeCountLimit;

                    ButtonWatchVideo.gameObject.SetActive(false);
                    GameOverImage.gameObject.SetActive(true);

                    ctrlAdMob.ShowInterstitialAd();

                    if (OnWatchVideoCountFinishEvent != null)
                    {
                        OnWatchVideoCountFinishEvent.Invoke();
                    }
                }
            }
        }

        /// <summary>
        /// true shows the video button with a full fill, restarts the five-second countdown and
        /// punches the button's first child for five seconds; WatchVideoTweenComplete runs after
        /// that. false shows the game-over image, empties the fill and punches Restart at once.
        /// </summary>
        internal void WatchVideoButtonActive(bool b)
        {
            if (b)
            {
                GameOverImage.gameObject.SetActive(false);
                ButtonWatchVideo.gameObject.SetActive(true);
                ButtonWatchVideo.interactable = true;
                ImageWatchVideoCounter.fillAmount = 1;
                timeCounter = timeCountLimit;
                isCountForVideo = true;
                iTween.PunchScale(ButtonWatchVideo.transform.GetChild(0).gameObject, iTween.Hash(
                    "amount", Vector3.one * 0.4f,
                    "time", 5f,
                    "oncompletetarget", gameObject,
                    "oncomplete", "WatchVideoTweenComplete"
                    ));
            }
            else
            {
                GameOverImage.gameObject.SetActive(true);
                ButtonWatchVideo.gameObject.SetActive(false);
                ImageWatchVideoCounter.fillAmount = 0;
                WatchVideoTweenComplete();
            }
        }

        /// <summary>
        /// Punches the Restart button's scale by 0.4 over five seconds. It runs either at the end
        /// of the watch-video punch, or straight away when no video is offered.
        /// </summary>
        private void WatchVideoTweenComplete()
        {
            iTween.PunchScale(ButtonRestart.gameObject, iTween.Hash(
                "amount",
                Vector3.one * 0.4f,
                "time", 5f
                ));
        }
    }
}
