/*
 * Tests IGAWorksManager and FirebaseManager against host plugins that record every call.
 * Iga.Events holds analytics events as (kind, name, param) tuples, and the F and R helpers build
 * the expected "firstTimeExperience" and "retention" entries. The Igaworks tests cover sessions
 * across pause, resume and quit, event parameters, cohort buckets, live-build purchases, deep
 * links gated on a user id, and popups. The Firebase tests cover a single main-thread
 * initialization, which happens only on device platforms, dropped calls before init or off device,
 * and the topic names used for day and night subscriptions.
 */
using System.Collections.Generic;
using System.Linq;
using dalmeTra.BlueMarbleM.Client;
using Firebase.Analytics;
using Firebase.Messaging;
using UnityEngine;
using Xunit;
using Iga = IgaworksUnityAOS.IgaworksUnityPluginAOS;

public class IGAWorksFirebaseTests : GameTest
{
    static (string, string, string) F(string n, string p = null) => ("firstTimeExperience", n, p);
    static (string, string, string) R(string n, string p = null) => ("retention", n, p);
    /// <summary>
    /// Turning events into tuples lets Assert.Equal compare a whole ordered sequence in one call.
    /// </summary>
    static List<(string, string, string)> Events => Iga.Events.Select(e => (e.Kind, e.Name, e.Param)).ToList();

    [Fact]
    public void IgaworksStartsOnceAndFollowsPauseResumeQuit()
    {
        // Taking the instance is enough to start the plugin. Initialization and the first session
        // start show up one frame later.
        _ = IGAWorksManager.Instance;
        Host.Frame();
        Assert.True(Iga.PluginInitialized && Iga.ApplicationStarted);
        Assert.Equal(new[] { "start" }, Iga.Sessions);
        Host.Pause();
        Host.Resume();
        Host.Quit();
        // Pause ends the session and Resume starts a new one, while Quit ends it again. Only
        // Resume triggers a LiveOps resume, so the count is 1.
        Assert.Equal(new[] { "start", "end", "start", "end" }, Iga.Sessions);
        Assert.Equal(1, Iga.LiveOpsResumes);
    }

    [Fact]
    public void IgaworksEventsCarryTheirParameters()
    {
        var iga = IGAWorksManager.Instance;
        iga.VisitLobby();
        // Some calls log to both kinds and some to one. ChallengeHeroBegin logs first-time without
        // a parameter and retention with "4". VisitLobby and TutorialBegin log first-time only,
        // Emoticon and GoogleLoginFail retention only. GoogleLoginFail's parameter gets "_" and
        // the operating system appended.
        iga.ChallengeHeroBegin(4);
        iga.Emoticon(7);
        iga.GoogleLoginFail("google");
        iga.TutorialBegin(3);
        iga.StoryBegin(2, 5, 3);
        // A mode outside the enum's named values is reported as "invalid" in both lists.
        iga.RewardFromChest((AnalyticsManager.eBattleChestRewardMode)99);
        Assert.Equal(new[]
        {
            F("visit_lobby"), F("chall_hero_begin"), R("chall_hero_begin", "4"), R("emoticon", "7"),
            R("google_login_fail", "google_" + SystemInfo.operatingSystem), F("tuto_3_begin"),
            F("story_2_5_begin", "3"), R("story_2_5_begin", "3"), F("reward_from_chest", "invalid"), R("reward_from_chest", "invalid"),
        }, Events);
    }

    [Theory]
    [InlineData(true, 4, "team")]
    [InlineData(true, 2, "2")]
    [InlineData(true, 99, "random")]
    [InlineData(false, 0, "team")]
    [InlineData(false, 4, "4")]
    public void SocialBeginAndResultParameterByCountThenTeam(bool team, int count, string param)
    {
        IGAWorksManager.Instance.SocialBegin(team, count);
        IGAWorksManager.Instance.SocialResult(team, count);
        Assert.Equal(new[] { F("socialvs_begin", param), R("socialvs_begin", param), F("socialvs_result", param), R("socialvs_result", param) }, Events);
    }

    [Theory]
    [InlineData(99999, "vs_99999_times")]
    [InlineData(99998, "vs_15000_times")]
    [InlineData(15000, "vs_15000_times")]
    [InlineData(14999, "vs_1000_times")]
    [InlineData(2, "vs_1_times")]
    public void ArenaPlayCountCohortIsHighestBucketReached(long count, string cohort)
    {
        IGAWorksManager.Instance.ArenaPlayCount(count);
        Assert.Equal(cohort, Iga.Cohorts[Iga.CohortVariable.COHORT_1]);
    }

    [Fact]
    public void PurchaseReportedInKrwOnlyInLiveBuilds()
    {
        var iga = IGAWorksManager.Instance;
        // Outside live builds nothing is reported. Once isLive is set, the price is reported as a
        // double in "KRW" with an empty last field.
        iga.Purchase("o1", "p1", "Gems", 1200, 1);
        Assert.Empty(Iga.Purchases);
        AppSettings.Instance.isLive = true;
        iga.Purchase("o2", "p2", "Gold", 3300, 2);
        Assert.Equal(("o2", "p2", "Gold", 3300d, 2, "KRW", ""), Assert.Single(Iga.Purchases));
    }

    [Fact]
    public void DeepLinksReachCallbacksOnlyAfterSetUserId()
    {
        var iga = IGAWorksManager.Instance;
        var links = new List<string>();
        iga.OnLiveOpsDeepLinkCallback = (s, r) => links.Add(s + "D" + r.DeepLink);
        iga.OnLiveOpsNaverLinkCallback = (s, r) => links.Add(s + "N" + r.Naver);
        // A link delivered before SetUserId is dropped, not queued; it never shows up in links
        // later.
        Iga.HostDeliverDeeplink("{\"DeepLink\":5}");
        Assert.Empty(links);
        iga.SetUserId("u7");
        Assert.Equal("u7", Iga.UserId);
        Assert.Equal("u7", Iga.LiveOpsUserId);
        Iga.HostDeliverDeeplink("{\"DeepLink\":5}");
        Iga.HostDeliverDeeplink("{\"Naver\":3}");
        Iga.HostDeliverDeeplink("not json");
        // Each parsed link calls both callbacks, and a field it lacks reads as 0: {"DeepLink":5}
        // gives D5 and N0. The non-JSON payload calls neither, and LastNaverLink keeps 3 from the
        // last good link.
        Assert.Equal(new[] { "D5", "N0", "D0", "N3" }, links);
        Assert.Equal(3, iga.LastNaverLink.Naver);
    }

    [Fact]
    public void LiveOpsPopupsShownAfterResourceSuccessAndTargetingData()
    {
        var iga = IGAWorksManager.Instance;
        iga.ShowPopUp("a");
        // A false resource result shows nothing yet. "a" appears only after a later frame, still
        // ahead of "b".
        Iga.OnRequestPopupResource(false);
        Assert.Empty(Iga.Popups);
        Host.Frame();
        iga.ShowPopUp("b");
        Host.Frame();
        Assert.Equal(new[] { "a", "b" }, Iga.Popups);
        // DestoryPopUp removes only the newest popup, while DestoryAllPopUps clears every one.
        iga.DestoryPopUp();
        Assert.Equal(new[] { "a" }, Iga.Popups);
        iga.ShowPopUp("c");
        Host.Frame();
        iga.DestoryAllPopUps();
        Assert.Empty(Iga.Popups);
        iga.SetTargetingData("lv", 12);
        iga.SetTargetingData("grp", "gold");
        iga.SetTargetingData("vip", true);
        // Each targeting value keeps its own type: int, string and bool.
        Assert.Equal(new Dictionary<string, object> { ["lv"] = 12, ["grp"] = "gold", ["vip"] = true }, Iga.TargetingData);
    }

    [Fact]
    public void FirebaseStartsOnDeviceAndForwardsAnalyticsTokenAndMessages()
    {
        var fb = FirebaseManager.Instance;
        int inits = 0;
        string token = null;
        FirebaseMessage got = null;
        fb.OnInitialized += () => inits++;
        fb.OnTokenReceived = t => token = t;
        fb.OnMessageReceived = m => got = m;
        Host.Frames(2);
        // A handler added after initialization never runs, so inits stays at 1 even though two
        // handlers exist.
        fb.OnInitialized += () => inits++;
        Host.Frames(2);
        Assert.True(fb.Initialized);
        Assert.Equal(1, inits);
        Assert.Equal(FirebaseMessaging.Token, token);
        var msg = new FirebaseMessage();
        FirebaseMessaging.HostDeliver(msg);
        Assert.Same(msg, got);
        fb.LogEvent("e", "p", 3);
        fb.SetUserId("u1");
        fb.SetUserPropertySignUp("Facebook");
        fb.SetCurrentScreen("Lobby", "LobbyScene");
        var ev = Assert.Single(FirebaseAnalytics.Events);
        // The int argument 3 reaches the analytics parameter as the long 3L.
        Assert.Equal(("e", "p", (object)3L), (ev.Name, ev.Parameters[0].Name, ev.Parameters[0].Value));
        Assert.Equal("u1", FirebaseAnalytics.UserId);
        Assert.Equal("Facebook", FirebaseAnalytics.UserProperties["sign_up_method"]);
        Assert.Equal(("Lobby", "LobbyScene"), (FirebaseAnalytics.ScreenName, FirebaseAnalytics.ScreenClass));
    }

    [Fact]
    public void FirebaseInitializesOnTheMainThreadAfterFixingDependencies()
    {
        // Dependencies that start out missing still end in initialization. OnInitialized runs on
        // the test's own thread, not on a worker thread.
        Firebase.FirebaseApp.HostDependenciesMissing = true;
        var fb = FirebaseManager.Instance;
        int thread = -1;
        fb.OnInitialized += () => thread = System.Environment.CurrentManagedThreadId;
        Assert.True(Host.RunUntil(() => fb.Initialized));
        Assert.Equal(System.Environment.CurrentManagedThreadId, thread);
    }

    [Theory]
    [InlineData(RuntimePlatform.IPhonePlayer, true)]
    [InlineData(RuntimePlatform.WindowsPlayer, false)]
    public void FirebaseStartsOnlyOnDevicePlatforms(RuntimePlatform platform, bool on)
    {
        // iPhone counts as a device platform and Windows does not. Off device, even the token and
        // the topic subscription never happen.
        Application.platform = platform;
        var fb = FirebaseManager.Instance;
        int inits = 0;
        string token = null;
        fb.OnInitialized += () => inits++;
        fb.OnTokenReceived = t => token = t;
        Host.Frames(2);
        fb.LogEvent("e");
        fb.NightSubscribe();
        Assert.Equal(on, fb.Initialized);
        Assert.Equal(on ? 1 : 0, inits);
        Assert.Equal(on, token != null);
        Assert.Equal(on ? 1 : 0, FirebaseAnalytics.Events.Count);
        Assert.Equal(on ? 1 : 0, FirebaseMessaging.SubscribedTopics.Count);
    }

    [Fact]
    public void FirebaseCallsDroppedBeforeInitAndOffDevice()
    {
        var fb = FirebaseManager.Instance;
        // These calls come before the first frame, when Firebase is not yet initialized, so they
        // are dropped even on a device platform.
        fb.LogEvent("early");
        fb.SetUserId("u");
        fb.NightSubscribe();
        Host.Frame();
        // OSXEditor is off device, so these calls are dropped too. Switching back to Android lets
        // the next event through.
        Application.platform = RuntimePlatform.OSXEditor;
        fb.LogEvent("off");
        fb.SetUserProperty("k", "v");
        fb.NightSubscribe();
        Assert.Empty(FirebaseAnalytics.Events);
        Assert.Empty(FirebaseAnalytics.UserProperties);
        Assert.Null(FirebaseAnalytics.UserId);
        Assert.Empty(FirebaseMessaging.SubscribedTopics);
        Application.platform = RuntimePlatform.Android;
        fb.LogEvent("on");
        Assert.Equal("on", Assert.Single(FirebaseAnalytics.Events).Name);
    }

    [Theory]
    [InlineData(true, AppSettings.eMarketKind.GooglePlayStore, "GOOGLE")]
    [InlineData(true, AppSettings.eMarketKind.Appstore, "APPLE")]
    [InlineData(true, AppSettings.eMarketKind.OneStore, "ONESTORE")]
    [InlineData(true, AppSettings.eMarketKind.ReplayClient, null)]
    [InlineData(false, AppSettings.eMarketKind.ChinaMarket_MJ, "GOOGLE")]
    [InlineData(false, AppSettings.eMarketKind.Appstore, "APPLE")]
    [InlineData(false, AppSettings.eMarketKind.OneStore, "ONESTORE")]
    [InlineData(false, AppSettings.eMarketKind.ReplayClient, null)]
    public void DayAndNightTopicsByBuildAndMarket(bool live, AppSettings.eMarketKind market, string store)
    {
        AppSettings.Instance.isLive = live;
        AppSettings.Instance.currentBuildSettings.market = market;
        var fb = FirebaseManager.Instance;
        Host.Frame();
        // Live builds use "/topics/" and dev builds "/topics/Dev". The day topics are ALL, the
        // store name and the version. ReplayClient has no store name, so the Where drops the bare
        // prefix it would leave.
        var pre = live ? "/topics/" : "/topics/Dev";
        var day = new[] { pre + "ALL", pre + store, pre + "v1.0.0" }.Where(t => t != pre).ToList();
        string[] Topics() => FirebaseMessaging.SubscribedTopics.OrderBy(t => t).ToArray();
        fb.DaySubscribe();
        fb.NightSubscribe();
        // In dev builds ChinaMarket_MJ subscribes to the GOOGLE store topic. DayUnsubscribe leaves
        // only the night topic, and NightUnsubscribe clears the rest.
        Assert.Equal(day.Append(pre + "NIGHTALL").OrderBy(t => t), Topics());
        fb.DayUnsubscribe();
        Assert.Equal(new[] { pre + "NIGHTALL" }, Topics());
        fb.NightUnsubscribe();
        Assert.Empty(Topics());
    }
}
