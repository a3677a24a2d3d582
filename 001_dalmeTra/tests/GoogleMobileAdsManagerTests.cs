/*
 * Tests GoogleMobileAdsManager's rewarded-video flow against a host RewardBasedVideoAd. Manager
 * wires every callback into one events list, so a test can check the exact order of load, opening,
 * start, completion, reward and close. Each result arrives on the frame after Load or Show, not
 * during the call itself.
 */
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GoogleMobileAdsManagerTests : GameTest
{
    readonly List<string> events = new List<string>();

    GoogleMobileAdsManager Manager()
    {
        var ads = GoogleMobileAdsManager.Instance;
        ads.OnAdLoaded = (ok, message) => events.Add("loaded " + ok + " " + message);
        ads.OnAdOpening = () => events.Add("opening");
        ads.OnAdStarted = () => events.Add("started");
        ads.OnAdCompleted = () => events.Add("completed");
        ads.OnAdRewarded = (type, amount) => events.Add("rewarded " + type + " " + amount);
        ads.OnAdClosed = () => events.Add("closed");
        return ads;
    }

    [Fact]
    public void Load_ThenShow_RaisesEventsWithReward()
    {
        RewardBasedVideoAd.HostReward = new Reward { Type = "coin", Amount = 30 };
        Manager();
        SceneManager.LoadScene("Lobby");
        // The callbacks are assigned with "=", not added, so taking the manager again after the
        // Lobby load rebinds them and each event is recorded only once.
        var ads = Manager();
        // Passing true adds the simulator test device to the request. Without it, TestDevices
        // stays empty, as the failed-load test checks.
        ads.Load("unit-1", true);
        Assert.True(ads.IsRequesting);
        Assert.Equal(("unit-1", AdRequest.TestDeviceSimulator), (RewardBasedVideoAd.Instance.LastAdUnitId, RewardBasedVideoAd.Instance.LastRequest.TestDevices[0]));
        Host.Frame();
        Assert.Equal(new[] { "loaded True " }, events);
        Assert.True(ads.IsLoaded);
        Assert.False(ads.IsRequesting);
        ads.Show();
        Host.Frame();
        Assert.Equal(new[] { "loaded True ", "opening", "started", "completed", "rewarded coin 30", "closed" }, events);
        Assert.False(ads.IsLoaded);
    }

    [Fact]
    public void FailedLoad_ReportsMessageAndShowDoesNothing()
    {
        RewardBasedVideoAd.HostFailNextLoad = "No fill";
        var ads = Manager();
        ads.Load("unit-1");
        Host.Frame();
        // Show after a failed load raises nothing, even over two more frames.
        ads.Show();
        Host.Frames(2);
        Assert.Equal(new[] { "loaded False No fill" }, events);
        Assert.Empty(RewardBasedVideoAd.Instance.LastRequest.TestDevices);
        Assert.False(ads.IsLoaded || ads.IsRequesting);
    }
}
