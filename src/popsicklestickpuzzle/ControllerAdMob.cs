using UnityEngine;
using GoogleMobileAds.Api;

namespace popsicklestickpuzzle
{
    /// <summary>
    /// AdMob controller and current logic for showing ads.
    /// </summary>
    public class ControllerAdMob : MonoBehaviour
    {
        /// <summary>
        /// AdMod Ad unit id.
        /// </summary>
        private string adBannerUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";

        /// <summary>
        /// AdMod Ad unit id.
        /// </summary>
        private string adInterstitialUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY";

        /// <summary>
        /// Admob interstitial ad
        /// </summary>
        private InterstitialAd interstitial;

        /// <summary>
        /// Admob banner ad
        /// </summary>
        private BannerView bannerView;

        /// <summary>
        /// Set true just before an interstitial is shown and when an ad click leaves the app;
        /// cleared when the ad opens or closes and on every new request.
        /// </summary>
        public bool LeavedAppWithAd;

        /// <summary>
        /// Function: Start.
        /// Start is called on the frame when a script is enabled just before
        /// any of the Update methods is called the first time. Request for interstitial at start of app, if no item is purchased.
        /// </summary>
        private void Start()
        {
            // Purchased players never request an interstitial, so interstitial stays null for
            // them.
            if (!ControllerPurchase.IsPurchased)
            {
                RequestInterstitial();
            }
        }

        /// <summary>
        /// Function: RequestBanner.
        /// RequestBanner is called when menu panel is selected.
        /// </summary>
        public void RequestBanner()
        {
            // Purchased players get no banner. The first call makes the bottom banner, registers
            // its handlers and loads it; later calls show it again.
            if (ControllerPurchase.IsPurchased)
            {
                return;
            }

            if (bannerView == null)
            {
                bannerView = new BannerView(adBannerUnitId, AdSize.Banner, AdPosition.Bottom);
                bannerView.OnAdLoaded += HandleOnAdLoadedBanner;
                bannerView.OnAdFailedToLoad += HandleOnAdFailedToLoadBanner;
                bannerView.OnAdOpening += HandleOnAdOpenedBanner;
                bannerView.OnAdClosed += HandleOnAdClosedBanner;
                bannerView.OnAdLeavingApplication += HandleOnAdLeavingApplicationBanner;
                bannerView.LoadAd(new AdRequest.Builder().Build());
            }
            else
            {
                bannerView.Show();
            }
        }

        /// <summary>
        /// Function: HideBanner.
        /// HideBanner is called when menu panel is selected.
        /// </summary>
        public void HideBanner()
        {
            Debug.Log("____________________IsPurchased : " + ControllerPurchase.IsPurchased);
            // Hiding works after a purchase too, so a banner on screen then goes; bannerView is
            // only hidden when it exists.
            if (bannerView != null)
            {
                bannerView.Hide();
            }
        }

        /// <summary>
        /// Function: HandleOnAdLoadedBanner.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Action event.</param>
        private void HandleOnAdLoadedBanner(object sender, System.EventArgs e)
        {
            Debug.Log("HandleOnAdLoadedBanner called...");
        }

        /// <summary>
        /// Function: HandleOnAdFailedToLoadBanner.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Action event args.</param>
        private void HandleOnAdFailedToLoadBanner(object sender, AdFailedToLoadEventArgs e)
        {
            Debug.Log("HandleOnAdFailedToLoadBanner called...");
        }

        /// <summary>
        /// Function: HandleOnAdOpenedBanner.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Action event.</param>
        private void HandleOnAdOpenedBanner(object sender, System.EventArgs e)
        {
            Debug.Log("HandleOnAdOpenedBanner called...");
        }

        /// <summary>
        /// Function: HandleOnAdClosedBanner.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Action event.</param>
        private void HandleOnAdClosedBanner(object sender, System.EventArgs e)
        {
            Debug.Log("HandleOnAdClosedBanner called...");
        }

        /// <summary>
        /// Function: HandleOnAdLeavingApplicationBanner.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Action event.</param>
        private void HandleOnAdLeavingApplicationBanner(object sender, System.EventArgs e)
        {
            Debug.Log("HandleOnAdLeavingApplicationBanner called...");
        }

        /// <summary>
        /// Function: RequestInterstitial.
        /// RequestInterstitial is called at startup wait until user deicde to show ad or not.
        /// </summary>
        private void RequestInterstitial()
        {
            // Each new request starts with the flag cleared so a stale value from the previous ad
            // does not carry over.
            LeavedAppWithAd = false;
            // A fresh InterstitialAd is created per request; the previous one must already be
            // destroyed, as HandleOnAdClosedInterstitial and ShowInterstitialAd do before calling
            // this.
            interstitial = new InterstitialAd(adInterstitialUnitId);
            // Called when an ad request has successfully loaded.
            interstitial.OnAdLoaded += HandleOnAdLoadedInterstitial;
            // Called when an ad request failed to load.
            interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoadInterstitial;
            // Called when an ad is shown.
            interstitial.OnAdOpening += HandleOnAdOpenedInterstitial;
            // Called when the ad is closed.
            interstitial.OnAdClosed += HandleOnAdClosedInterstitial;
            // Called when the ad click caused the user to leave the application.
            interstitial.OnAdLeavingApplication += HandleOnAdLeavingApplicationInterstitial;

            AdRequest request = new AdRequest.Builder().Build();
            interstitial.LoadAd(request);
        }

        /// <summary>
        /// Function: ShowInterstitialAd.
        /// Show interstitial ad every round.
        /// </summary>
        public void ShowInterstitialAd()
        {
            if (!ControllerPurchase.IsPurchased)
            {
                // If nothing is loaded yet, a new request is made instead of showing, so this call
                // shows nothing and a later call may.
                if (interstitial.IsLoaded())
                {
                    // Range(0, 100) yields 0 to 99, so only 99 skips: about one call in a hundred
                    // shows no ad even when one is loaded.
                    int randomPercentage = UnityEngine.Random.Range(0, 100);
                    if (randomPercentage >= 99)
                    {
                        return;
                    }

                    // Flag is raised before Show so a pause during the ad can be told apart from a
                    // normal pause.
                    LeavedAppWithAd = true;
                    interstitial.Show();
                }
                else
                {
                    DestroyInterstitial();
                    RequestInterstitial();
                }
            }
        }

        /// <summary>
        /// Function: HandleOnAdLoadedInterstitial.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Action event.</param>
        private void HandleOnAdLoadedInterstitial(object sender, System.EventArgs e)
        {
            Debug.Log("HandleOnAdLoadedInterstitial called...");
        }

        /// <summary>
        /// Function: HandleOnAdFailedToLoadInterstitial.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Action event args.</param>
        private void HandleOnAdFailedToLoadInterstitial(object sender, AdFailedToLoadEventArgs e)
        {
            Debug.Log("HandleOnAdFailedToLoadInterstitial called...");
        }

        /// <summary>
        /// Function: HandleOnAdOpenedInterstitial.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Action event.</param>
        private void HandleOnAdOpenedInterstitial(object sender, System.EventArgs e)
        {
            Debug.Log("HandleOnAdOpenedInterstitial called...");
            // Opening the ad clears the flag that ShowInterstitialAd raised.
            LeavedAppWithAd = false;
        }

        /// <summary>
        /// Function: HandleOnAdClosedInterstitial.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Action event.</param>
        private void HandleOnAdClosedInterstitial(object sender, System.EventArgs e)
        {
            Debug.Log("HandleOnAdClosedInterstitial called...");
            // Order matters: handlers are detached and the old ad destroyed before a replacement
            // is requested into the same field.
            LeavedAppWithAd = false;
            DestroyInterstitial();
            // Request for new ad on closed of current ad
            RequestInterstitial();
        }

        /// <summary>
        /// Function: HandleOnAdLeavingApplicationInterstitial.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Action event.</param>
        private void HandleOnAdLeavingApplicationInterstitial(object sender, System.EventArgs e)
        {
            // Flag stays true until the ad closes or a new request clears it.
            LeavedAppWithAd = true;
            Debug.Log("HandleOnAdLeavingApplicationInterstitial called... LeavedAppWithAd : " + LeavedAppWithAd);
        }

        /// <summary>
        /// Function: DestroyInterstitial.
        /// DestroyInterstitial is called excessively to remove unused removed ads.
        /// </summary>
        private void DestroyInterstitial()
        {
            // Handlers are removed before Destroy so the old ad object holds no references into
            // this component.
            interstitial.OnAdLoaded -= HandleOnAdLoadedInterstitial;
            // Called when an ad request failed to load.
            interstitial.OnAdFailedToLoad -= HandleOnAdFailedToLoadInterstitial;
            // Called when an ad is shown.
            interstitial.OnAdOpening -= HandleOnAdOpenedInterstitial;
            // Called when the ad is closed.
            interstitial.OnAdClosed -= HandleOnAdClosedInterstitial;
            // Called when the ad click caused the user to leave the application.
            interstitial.OnAdLeavingApplication -= HandleOnAdLeavingApplicationInterstitial;

            interstitial.Destroy();
        }
    }
}
