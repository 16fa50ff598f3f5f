// Stands in for the mobile ads plugin's API (GoogleMobileAds.Api). There is no ad server here: an
// interstitial loads at once and showing it writes to the console.
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// AdSize has no members in this stub, unlike the plugin, which defines sizes such as
    /// AdSize.Banner.
    /// </summary>
    public class AdSize
    {
    }

    public class AdRequest
    {
        readonly List<string> testDevices = new List<string>();
        readonly List<string> keywords = new List<string>();
        readonly Dictionary<string, string> extras = new Dictionary<string, string>();
        Gender gender;
        bool childDirected;

        public class Builder
        {
            readonly AdRequest request = new AdRequest();

            public Builder AddTestDevice(string deviceId)
            {
                request.testDevices.Add(deviceId);
                return this;
            }

            public Builder AddKeyword(string keyword)
            {
                request.keywords.Add(keyword);
                return this;
            }

            public Builder SetGender(Gender gender)
            {
                request.gender = gender;
                return this;
            }

            public Builder TagForChildDirectedTreatment(bool tag)
            {
                request.childDirected = tag;
                return this;
            }

            public Builder AddExtra(string key, string value)
            {
                request.extras[key] = value;
                return this;
            }

            public AdRequest Build()
            {
                return request;
            }
        }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        AdRequest request;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            this.request = request;
        }

        public bool IsLoaded()
        {
            return request != null;
        }

        public void Show()
        {
            UnityEngine.Debug.Log("Interstitial shown: " + adUnitId);
        }

        public void Destroy()
        {
            // Destroy here only drops the request, so IsLoaded gives false afterwards; the
            // plugin's Destroy releases the native ad.
            request = null;
        }
    }
}
