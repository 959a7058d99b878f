/*
 * Collects the string keys the game uses for PlayerPrefs storage and the event names it sends to
 * GameAnalytics as design events. The fields are static but neither readonly nor const, so any
 * code can reassign them at runtime, and every later reader then sees the new text.
 */
namespace popsicklestickpuzzle
{
    public static class GameProperties
    {
        #region Player Prefs String

        /// <summary>
        /// Each value is the literal PlayerPrefs key, so changing its text, spelling included,
        /// leaves values saved under the old key unread.
        /// </summary>
        public static string PlayerPrefsKeyTotorialMode = "TotorialMode";
        public static string PlayerPrefsKeyBestScore = "BestScore";
        public static string PlayerPrefsKeyIsSavedDataExist = "IsSavedDataExist";
        public static string PlayerPrefKeyDataWrapperStick = "DataWrapperStick";
        public static string PlayerPrefKeyDataStick = "DataStick";
        public static string PlayerPrefKeyDataSetCreateCounter = "DataSetCreateCounter";
        public static string PlayerPrefKeyDataColorMaxRange = "DataColorMaxRange";
        public static string PlayerPrefKeyDataColorList = "DataColorList";
        public static string PlayerPrefsKeyDataScore = "DataScore";
        public static string PlayerPrefKey_PlayedGameCount = "PlayedGameCount";

        #endregion

        #region GameAnalitycs Design Events String

        /// <summary>
        /// Each value is the event id sent to GameAnalytics, so changing one starts a new event
        /// series instead of continuing the old one.
        /// </summary>
        public static string GA_Click_Play = "Click_Play";
        public static string GA_Click_Reset = "Click_Reset";
        public static string GA_Click_Pause = "Click_Pause";
        public static string GA_Click_HowToPlay = "Click_HowToPlay";
        public static string GA_Click_NoAds = "Click_NoAds";
        public static string GA_Click_Settings = "Click_Settings";
        public static string GA_Click_ColorBlind = "Click_ColorBlind";
        public static string GA_Click_RestoreIAP = "Click_RestoreIAP";
        public static string GA_Click_Theme = "Click_Theme";
        public static string GA_Click_Sound = "Click_Sound";
        public static string GA_Click_About = "Click_About";
        public static string GA_Click_Web = "Click_Web";
        public static string GA_Click_Instagram = "Click_Instagram";
        public static string GA_Click_Facebook = "Click_Facebook";
        public static string GA_Click_Store = "Click_Store";
        public static string GA_Click_LeaderboardMainMenu = "Click_LeaderboardMainMenu";
        public static string GA_Click_LeaderboardGameOver = "Click_LeaderboardGameOver";
        public static string GA_Click_ReturnMainMenu = "Click_ReturnMainMenu";
        public static string GA_Click_Restart = "Click_Restart";
        public static string GA_Click_WatchVideo = "Click_WatchVideo";

        public static string GA_Time_GamePlay = "Time_GamePlay";
        /// <summary>
        /// These two are internal, so only code in the same assembly can read them.
        /// </summary>
        internal static string GA_Leaderborad_GooglePlay_Authenticated = "Leaderborad_GooglePlay_Authenticated";
        internal static string GA_Leaderborad_AppStore_Authenticated = "Leaderborad_AppStore_Authenticated";
        public static string GA_Click_Rate = "Click_Rate";

        public static string GA_Show_RatePanel = "Show_RatePanel";
        /// <summary>
        /// ControllerUnityAd sends these four: show and not ready from ShowAd, and finished and
        /// failed from its show result callback.
        /// </summary>
        public static string GA_Ad_UnityRewardedShow = "Ad_UnityRewardedShow";
        public static string GA_Ad_UnityRewardedIsNotReady = "Ad_UnityRewardedIsNotReady";
        public static string GA_Ad_UnityRewardedFinished = "Ad_UnityRewardedFinished";
        public static string GA_Ad_UnityRewardedFailed = "Ad_UnityRewardedFailed";
        public static string GA_Score_GameOver = "Score_GameOver";
        public static string PlayerPrefsKeyGameServices = "GameServices";
        public static string GA_Tutorial_Complete = "Tutorial_Complete";

        #endregion
    }
}
