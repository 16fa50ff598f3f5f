// Stands in for the mobile ads plugin's API (GoogleMobileAds.Api). There is no ad server here: an
// interstitial loads at once and showing it writes to the console.
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
    }

    public class AdRequest
    {
        public List<string> TestDevices { get; private set; }
        public List<string> Keywords { get; private set; }
        public Gender Gender { get; private set; }
        public bool TagForChildDirectedTreatment { get; private set; }
        public Dictionary<string, string> Extras { get; private set; }

        public class Builder
        {
            readonly AdRequest request = new AdRequest
            {
                TestDevices = new List<string>(),
                Keywords = new List<string>(),
                Extras = new Dictionary<string, string>()
            };

            public Builder AddTestDevice(string deviceId)
            {
                request.TestDevices.Add(deviceId);
                return this;
            }

            public Builder AddKeyword(string keyword)
            {
                request.Keywords.Add(keyword);
                return this;
            }

            public Builder SetGender(Gender gender)
            {
                request.Gender = gender;
                return this;
            }

            public Builder TagForChildDirectedTreatment(bool tag)
            {
                request.TagForChildDirectedTreatment = tag;
                return this;
            }

            public Builder AddExtra(string key, string value)
            {
                request.Extras[key] = value;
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
            request = null;
        }
    }
}
