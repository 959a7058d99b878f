// Stand-in for the Google Mobile Ads SDK's InterstitialAd.
using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// A full-screen ad: loading raises OnAdLoaded; showing prints, opens and closes it.
    /// </summary>
    public class InterstitialAd
    {
        private readonly string unitId;
        private bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public InterstitialAd(string unitId)
        {
            this.unitId = unitId;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        /// <summary>
        /// Opening and closing fire at once here; with AdMob, OnAdClosed comes only when the user
        /// dismisses the ad.
        /// </summary>
        public void Show()
        {
            Console.WriteLine("[AdMob] interstitial shown: " + unitId);
            loaded = false;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            loaded = false;
        }
    }
}
