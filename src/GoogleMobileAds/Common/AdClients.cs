/*
 * Declares ad-event callbacks and banner and interstitial client contracts in
 * GoogleMobileAds.Common, plus the Gender and AdPosition enums in GoogleMobileAds.Api.
 */
using UnityEngine;

namespace GoogleMobileAds.Common
{

    /// <summary>
    /// Being internal, these interfaces can be implemented and used only within the same assembly.
    /// </summary>
    internal interface IAdListener
    {
        void FireAdLoaded();

        void FireAdFailedToLoad(string message);

        void FireAdOpened();

        void FireAdClosing();

        void FireAdClosed();

        void FireAdLeftApplication();
    }

    internal interface IGoogleMobileAdsBannerClient
    {
        void CreateBannerView(string adUnitId,
                              GoogleMobileAds.Api.AdSize adSize,
                              GoogleMobileAds.Api.AdPosition position);

        void LoadAd(GoogleMobileAds.Api.AdRequest request);

        void ShowBannerView();

        void HideBannerView();

        void DestroyBannerView();
    }

    internal interface IGoogleMobileAdsInterstitialClient
    {
        void CreateInterstitialAd(string adUnitId);

        void LoadAd(GoogleMobileAds.Api.AdRequest request);

        bool IsLoaded();

        void ShowInterstitial();

        void DestroyInterstitial();
    }

}

namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown,
        Male,
        Female
    }
    /// <summary>
    /// Only two positions exist; by default numbering Top is 0 and Bottom is 1.
    /// </summary>
    public enum AdPosition
    {
        Top,
        Bottom,
    }
}
