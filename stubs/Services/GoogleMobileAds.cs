// Stand-in for the Google Mobile Ads SDK (AdMob): ads load at once and print what they show.
using System;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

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
