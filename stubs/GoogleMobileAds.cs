// Stand-in for Google Mobile Ads (GoogleMobileAds.Api, AdMob): the members the game's AdsManager calls. A load
// gives a blank ad at once; Show raises what a real ad raises, in its order. No ad is fetched or shown.
using System;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        internal static string appId;
        public static void Initialize(string appId) => MobileAds.appId = appId;
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    // What both kinds of ad have: a blank ad loads at once and is gone once shown.
    public class Ad
    {
        bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        internal void Load()
        {
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded() => loaded;

        internal bool Open()
        {
            if (!loaded) return false;
            loaded = false;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            return true;
        }

        internal void Close() => OnAdClosed?.Invoke(this, EventArgs.Empty);
        public void Destroy() => loaded = false;
    }

    public class RewardBasedVideoAd : Ad
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId) => Load();

        public void Show()
        {
            if (!Open()) return;
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward { Type = "blank", Amount = 1 });
            Close();
        }
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) => Load();

        public void Show()
        {
            if (Open()) Close();
        }
    }
}
