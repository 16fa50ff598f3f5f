/*
 * Loads and shows a Google Mobile Ads interstitial through one scene-wide instance set in Awake.
 * RequestInterstitial must run first. ShowInterstitial shows the ad only once loading has finished
 * and otherwise just logs a message.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System.Runtime.CompilerServices;
using System;

public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
    public MonoPInvokeCallbackAttribute(Type type) { }
}

public class AdmobControl : MonoBehaviour
{
    /// <summary>
    /// Each AdmobControl's Awake overwrites this field, so with several in a scene the last one
    /// awakened wins.
    /// </summary>
    static public AdmobControl instance;
    InterstitialAd interstitial;

    void Awake()
    {
        instance = this;
    }

    public void RequestInterstitial()
    {
        string adUnitId = "YOUR_AD_UNIT_ID";

        // Destroys the previous ad before replacing it, so each request leaves only one live
        // interstitial.
        if (this.interstitial != null)
        {
           interstitial.Destroy();
        }

        // Initialize an InterstitialAd.
        this.interstitial = new InterstitialAd(adUnitId);
        // Load an interstitial ad
        this.interstitial.LoadAd(createAdRequest());
    }

    AdRequest createAdRequest()
    {
       return new AdRequest.Builder()
        .AddTestDevice("SIMULATOR")
        .AddTestDevice("0123456789ABCDEF0123456789ABCDEF")
        .AddKeyword("game")
        .SetGender(Gender.Unknown)
        .TagForChildDirectedTreatment(false)
        .AddExtra("color_bg", "9B30FF")
        .Build();
    }

    public void ShowInterstitial()
    {
        if (interstitial != null && interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            print("Interstitial is not ready yet.");
        }
    }
}
