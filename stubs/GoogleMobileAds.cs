/*
 * Ads stand-in for Google's mobile ads plug-in (GoogleMobileAds.Api): the classes beside the
 * enums and interfaces that src/GoogleMobileAds holds. Not Google's code: written from what
 * AdmobManager calls. No ad service is asked: LoadAd makes an ad loaded and raises OnAdLoaded on
 * the next frame; Show logs that it showed, rewards a video, and leaves the ad not loaded.
 */
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize { }
    public class CustomNativeEventArgs : EventArgs { }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    /// <summary>What both kinds of ad share here: loaded at once, announced on the next frame, shown once.</summary>
    public abstract class LoadableAd
    {
        bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        protected void Load()
        {
            loaded = true;
            World.nextFrame.Add(() => OnAdLoaded?.Invoke(this, EventArgs.Empty));
        }

        public bool IsLoaded() => loaded;

        protected bool Showed(string kind)
        {
            if (!loaded) return false;
            loaded = false;
            Debug.Log("Ad shown: " + kind);
            return true;
        }
    }

    public class InterstitialAd : LoadableAd
    {
        public InterstitialAd(string adUnitId) { }
        public void LoadAd(AdRequest request) => Load();
        public void Show() => Showed("interstitial");
    }

    public class RewardBasedVideoAd : LoadableAd
    {
        static RewardBasedVideoAd instance;
        public event EventHandler<Reward> OnAdRewarded;

        public static RewardBasedVideoAd Instance => instance ?? (instance = new RewardBasedVideoAd());
        internal static void Reset() => instance = null;

        public void LoadAd(AdRequest request, string adUnitId) => Load();

        public void Show()
        {
            if (Showed("rewarded video")) OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
        }
    }
}
