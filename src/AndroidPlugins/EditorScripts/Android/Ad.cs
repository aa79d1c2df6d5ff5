using UnityEngine;

using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
namespace GoogleMobileAds.Api
{
    #region GMA.Api

    public enum Gender
    {
        Unknown,
        Male,
        Female
    }

    public enum AdPosition
    {
        Top,
        Bottom
    }

    #endregion
}

namespace GoogleMobileAds.Common
{
    internal interface IAdListener
    {
        /// <summary>
        /// Called when an ad request has successfully loaded.
        /// </summary>
        void FireAdLoaded();

        /// <summary>
        /// Called when an ad request failed to load.
        /// </summary>
        void FireAdFailedToLoad(string message);

        /// <summary>
        /// Called when an ad is clicked.
        /// </summary>
        void FireAdOpened();

        /// <summary>
        /// Called when the user is about to return to the application after clicking on an ad.
        /// </summary>
        void FireAdClosing();

        /// <summary>
        /// Called when the user returned from the app after an ad has been clicked.
        /// </summary>
        void FireAdClosed();

        /// <summary>
        /// Called when an ad click caused the user to leave the application.
        /// </summary>
        void FireAdLeftApplication();
    }

    internal interface IGoogleMobileAdsInterstitialClient
    {
        // create an interstitial with a specific ad ids
        void CreateInterstitialAd(string adUnitId);

        /// <summary>
        /// Loads the ad. Ad can be shown after an ad has finished loading.
        /// </summary>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Returns whether or not an ad is loaded and ready to be displayed.
        /// </summary>
        bool IsLoaded();

        /// <summary>
        /// Displays an ad if one is loaded.
        /// </summary>
        void ShowInterstitial();

        /// <summary>
        /// Destroys the ad.
        /// </summary>
        void DestroyInterstitial();
    }

    internal interface IGoogleMobileAdsBannerClient
    {
        /// <summary>
        /// Creates a banner given size and position preference.
        /// </summary>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        /// <summary>
        /// Invoke to load an ad.
        /// </summary>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Optional: show the banner in case the banner was created hidden
        /// </summary>
        void ShowBannerView();

        /// <summary>
        /// Optional: hide the banner
        /// </summary>
        void HideBannerView();

        /// <summary>
        /// Destroy the banner.
        /// </summary>
        void DestroyBannerView();
    }
}
