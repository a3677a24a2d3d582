// Stand-in for Google Mobile Ads rewarded video (no ad network here): loads next frame, shows with the host's reward.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";

        AdRequest(List<string> testDevices) { TestDevices = testDevices; }

        public IReadOnlyList<string> TestDevices { get; }

        public class Builder
        {
            readonly List<string> testDevices = new List<string>();

            public Builder AddTestDevice(string deviceId)
            {
                testDevices.Add(deviceId);
                return this;
            }

            public AdRequest Build() => new AdRequest(new List<string>(testDevices));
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

    public class RewardBasedVideoAd
    {
        bool loaded;

        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        public static string HostFailNextLoad;
        public static Reward HostReward = new Reward { Type = string.Empty };

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdLeavingApplication;
        public event EventHandler<EventArgs> OnAdCompleted;

        public AdRequest LastRequest { get; private set; }
        public string LastAdUnitId { get; private set; }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            LastRequest = request;
            LastAdUnitId = adUnitId;
            string failure = HostFailNextLoad;
            HostFailNextLoad = null;
            Host.Post(() =>
            {
                loaded = failure == null;
                if (loaded)
                    OnAdLoaded?.Invoke(this, EventArgs.Empty);
                else
                    OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = failure });
            });
        }

        public bool IsLoaded() => loaded;

        /// <summary>
        /// No video plays: opening, started, completed, rewarded and closed fire together in one
        /// main-thread step, and OnAdLeavingApplication is never raised here. A Show before any
        /// successful load does nothing.
        /// </summary>
        public void Show()
        {
            if (!loaded)
                return;
            loaded = false;
            var reward = new Reward { Type = HostReward.Type, Amount = HostReward.Amount };
            Host.Post(() =>
            {
                OnAdOpening?.Invoke(this, EventArgs.Empty);
                OnAdStarted?.Invoke(this, EventArgs.Empty);
                OnAdCompleted?.Invoke(this, EventArgs.Empty);
                OnAdRewarded?.Invoke(this, reward);
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            });
        }

        internal static void HostReset()
        {
            HostFailNextLoad = null;
            HostReward = new Reward { Type = string.Empty };
            Instance.loaded = false;
            Instance.LastRequest = null;
            Instance.LastAdUnitId = null;
            Instance.OnAdLoaded = null;
            Instance.OnAdFailedToLoad = null;
            Instance.OnAdOpening = null;
            Instance.OnAdStarted = null;
            Instance.OnAdClosed = null;
            Instance.OnAdRewarded = null;
            Instance.OnAdLeavingApplication = null;
            Instance.OnAdCompleted = null;
        }
    }
}
