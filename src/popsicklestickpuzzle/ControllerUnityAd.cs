/*
 * Polls a Unity Ads rewarded placement once a second until it is ready, shows it on request and
 * reports each outcome as a GameAnalytics design event. Awake creates the finish event if needed
 * and starts polling. ShowAd uses up the ready state and restarts polling. Unity Ads calls
 * HandleShowResult when the video ends. Listeners on OnUnityAdFinishedEvent hear only about videos
 * watched to the end.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Events;
using System.Collections;

namespace popsicklestickpuzzle
{

    public class ControllerUnityAd : MonoBehaviour
    {
        #region Events
        public UnityAdFinishedEvent OnUnityAdFinishedEvent;
        #endregion

        private bool isReadyAd;
        /// <summary>
        /// Advertisement.IsReady and Advertisement.Show both take this id, so both calls name the
        /// same placement.
        /// </summary>
        private string placementId = "rewardedVideo";

        public bool IsReadyAd
        {
            get { return isReadyAd; }
        }

        #region Unity Life Cycle Functions

        private void Awake()
        {
            // The event may already be assigned in the Inspector; it is created only when null, so
            // code can add listeners before any ad is shown.
            if (OnUnityAdFinishedEvent == null)
            {
                OnUnityAdFinishedEvent = new UnityAdFinishedEvent();
            }

            StartCoroutine(LoadAd());
        }

        /// <summary>
        /// Checks once a second and restarts itself until the placement reports ready; after that
        /// it stops polling until ShowAd uses the video.
        /// </summary>
        private IEnumerator LoadAd()
        {
            yield return new WaitForSeconds(1f);
            isReadyAd = Advertisement.IsReady(placementId);
            if (!isReadyAd)
            {
                StartCoroutine(LoadAd());
            }
        }

        #endregion

        #region Public Functions

        public void ShowAd()
        {
            // A polling chain ends once the placement is ready, and this branch only runs then, so
            // the chain started below keeps at most one running.
            if (isReadyAd)
            {
                ShowOptions options = new ShowOptions();
                options.resultCallback = HandleShowResult;
                Advertisement.Show(placementId, options);
                // The shown video is used up, so polling starts again for the next one.
                isReadyAd = false;
                StartCoroutine(LoadAd());
                GameAnalyticsSDK.GameAnalytics.NewDesignEvent(GameProperties.GA_Ad_UnityRewardedShow);
            }
            else
            {
                GameAnalyticsSDK.GameAnalytics.NewDesignEvent(GameProperties.GA_Ad_UnityRewardedIsNotReady);
            }
        }

        private void HandleShowResult(ShowResult result)
        {
            // A Skipped result matches neither branch, so it logs no event and fires no finish
            // event.
            if (result == ShowResult.Finished)
            {
                GameAnalyticsSDK.GameAnalytics.NewDesignEvent(GameProperties.GA_Ad_UnityRewardedFinished);
                if (OnUnityAdFinishedEvent != null)
                {
                    OnUnityAdFinishedEvent.Invoke();
                }
            }
            else if (result == ShowResult.Failed)
            {
                GameAnalyticsSDK.GameAnalytics.NewDesignEvent(GameProperties.GA_Ad_UnityRewardedFailed);
            }
        }

        #endregion

    }

}
