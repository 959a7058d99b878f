// Stand-in for the Google Mobile Ads SDK's AdFailedToLoadEventArgs and CustomNativeEventArgs.
using System;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }
}
