using System;
using UnityEngine;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // This is an internal interface for banner client.
    internal interface IBannerClient
    {
        // Raised when an ad is loaded into the banner view
        event EventHandler<EventArgs> OnAdLoaded;

        // Raised when an ad fails to load into the banner view.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Raised when an ad opens an overlay that covers the screen.
        event EventHandler<EventArgs> OnAdOpening;

        // Raised when an ad is closed.
        event EventHandler<EventArgs> OnAdClosed;

        // Raised when the user is about to return to the app after tapping on an ad.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        /// <summary>
        /// The view is created with its unit id, size and position. The show, hide and destroy
        /// calls act on that view.
        /// </summary>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);
        void LoadAd(AdRequest request);
        void ShowBannerView();
        void HideBannerView();
        void DestroyBannerView();
    }
}
