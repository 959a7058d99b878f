// Stand-in for the Google Mobile Ads SDK's BannerView.
using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// A banner: loading, showing and hiding print.
    /// </summary>
    public class BannerView
    {
        private readonly string unitId;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        /// <summary>
        /// The position is the game's AdPosition, whose enum lives in the game's own files.
        /// </summary>
        public BannerView(string unitId, AdSize size, Enum position)
        {
            this.unitId = unitId + " at " + position;
        }

        public void LoadAd(AdRequest request)
        {
            Console.WriteLine("[AdMob] banner loaded: " + unitId);
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public void Show()
        {
            Console.WriteLine("[AdMob] banner shown");
        }

        public void Hide()
        {
            Console.WriteLine("[AdMob] banner hidden");
        }
    }
}
