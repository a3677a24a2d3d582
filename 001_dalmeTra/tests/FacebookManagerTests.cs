/*
 * Drives FacebookManager against the SDK's FB class, whose host-side fields decide the account,
 * Graph responses, app request recipients and activation count. Host.Frame advances frames so
 * queued SDK callbacks arrive. Each static manager callback is recorded in calls as "name:ok:msg"
 * so the order and outcome can be asserted.
 */
using System.Collections.Generic;
using System.Linq;
using dalmeTra.BlueMarbleM.Client;
using Facebook.Unity;
using UnityEngine;
using Xunit;
using FbUser = Facebook.UserInfo;

public class FacebookManagerTests : GameTest
{
    /// <summary>
    /// Graph data for user 42: a profile with a picture and two friends, the second of whom has no
    /// picture.
    /// </summary>
    const string Me = "{\"id\":\"42\",\"name\":\"Ann Lee\",\"first_name\":\"Ann\",\"picture\":{\"data\":{\"url\":\"http://pic/42\"}},"
        + "\"friends\":{\"data\":[{\"id\":\"7\",\"name\":\"Bo\",\"picture\":{\"data\":{\"url\":\"http://pic/7\"}}},{\"id\":\"8\",\"name\":\"Cy\"}]}}";

    readonly List<string> calls = new List<string>();

    static FacebookManager Fb => FacebookManager.Instance;

    void Record(string name, bool ok, string msg) => calls.Add(name + ":" + ok + ":" + msg);

    /// <summary>
    /// Grants a token with three permissions and serves the profile. It initializes, then logs in,
    /// advancing a frame after each, so that the login follows a finished initialize.
    /// </summary>
    void LogIn()
    {
        FB.HostAccount = new AccessToken("42", "tok1", "public_profile", "email", "user_friends");
        FB.Graph["42"] = Me;
        FacebookManager.OnLoginCallback = (ok, msg) => Record("login", ok, msg);
        Fb.Initialize();
        Host.Frame();
        Fb.Login();
        Host.Frame();
    }

    [Fact]
    public void InitLoginAndUserData_FillUserInfoFromGraph()
    {
        bool? init = null;
        FacebookManager.OnInitializeCallback = ok => init = ok;
        LogIn();
        Assert.True(init);
        Assert.Equal(1, FB.AppActivations);
        Assert.Equal("login:True:Success Response:", calls.Single().Split('\n')[0]);
        // The token was granted three permissions, but the manager keeps only public_profile and
        // email.
        Assert.Equal(new[] { "public_profile", "email" }, Fb.AccessToken.Permissions);
        Assert.Equal("42", Fb.UserId);

        // A second login while logged in answers at once, without a frame.
        Fb.Login();
        Assert.Equal("login:True:IsLoggedIn\n", calls.Last());

        FacebookManager.OnUserDataCallback = (ok, msg) => Record("user", ok, msg);
        Fb.LoadUserData();
        Host.Frame();
        Assert.StartsWith("user:True", calls.Last());
        Assert.Equal(FacebookManager.ResultType.Success, Fb.LastResult);
        // A name part missing from the Graph data comes back as an empty string, not null.
        Assert.Equal(("42", "Ann Lee", "Ann", "", "http://pic/42"), (Fb.UserInfo.Id, Fb.UserInfo.Name, Fb.UserInfo.FirstName, Fb.UserInfo.MiddleName, Fb.UserInfo.picture));
        Assert.Equal("https://graph.facebook.com/42/picture?type=square", Fb.UserInfo.GetProfileUrl(FbUser.ProfileImageSize.Square));
    }

    [Theory]
    [InlineData(true, FacebookManager.ResultType.Cancel, "Cancelled Response:")]
    [InlineData(false, FacebookManager.ResultType.Failure, "Error Response:")]
    public void Login_CancelOrError_ReportsFailure(bool initialized, FacebookManager.ResultType result, string message)
    {
        FacebookManager.OnLoginCallback = (ok, msg) => Record("login", ok, msg);
        if (initialized)
        {
            Fb.Initialize();
            Host.Frame();
        }
        Fb.Login();
        Host.Frame();
        Assert.StartsWith("login:False:" + message, calls.Single());
        Assert.Equal(result, Fb.LastResult);
        Assert.False(Fb.IsLoggedIn);
    }

    [Fact]
    public void RefreashToken_TakesNewTokenOrReportsError()
    {
        LogIn();
        FacebookManager.OnRefreashTokenCallback = (ok, msg) => Record("refresh", ok, msg);
        // The refresh takes the host's current token, so tok2 replaces tok1.
        FB.HostAccount = new AccessToken("42", "tok2", "public_profile");
        Fb.RefreashToken();
        Host.Frame();
        Assert.StartsWith("refresh:True:Success", calls.Last());
        Assert.Equal("tok2", Fb.AccessToken.TokenString);

        // With no host account, the refresh reports an error and sets LastResult to Failure.
        FB.HostAccount = null;
        Fb.RefreashToken();
        Host.Frame();
        Assert.StartsWith("refresh:False:Error Response:", calls.Last());
        Assert.Equal(FacebookManager.ResultType.Failure, Fb.LastResult);
    }

    [Fact]
    public void FriendQueries_FillListsOrReportErrors()
    {
        LogIn();
        FB.Graph["42/taggable_friends"] = "{\"data\":[{\"id\":\"9\",\"name\":\"Di\"}]}";
        FacebookManager.OnTaggableFriendsCallback = (ok, msg) => Record("tag", ok, msg);
        FacebookManager.OnUserFriendsCallback = (ok, msg) => Record("friends", ok, msg);
        Fb.QueryTaggableFriends();
        Fb.QueryUserFriends();
        Host.Frame();
        // Skip(1) passes over the login entry.
        Assert.Equal(new[] { "tag:True:", "friends:True:" }, calls.Skip(1));
        Assert.Equal("Di", Fb.TaggableFriends.Single().Name);
        // A friend without a picture gets an empty picture string.
        Assert.Equal(new[] { "Bo:http://pic/7", "Cy:" }, Fb.UserFriends.Select(f => f.Name + ":" + f.picture));

        FB.Graph["42"] = "{\"id\":\"42\",\"name\":\"Ann Lee\"}";
        Fb.QueryUserFriends();
        Host.Frame();
        // Profile data with no friends field still succeeds, with an empty list.
        Assert.Equal("friends:True:", calls.Last());
        Assert.Empty(Fb.UserFriends);
        // The entry is removed so that the failures below land at indices 3 and 4.
        calls.RemoveAt(calls.Count - 1);

        FB.Graph.Clear();
        Fb.QueryTaggableFriends();
        Fb.QueryUserFriends();
        Host.Frame();
        // With the Graph cleared, both queries fail as Unsupported and leave their lists empty.
        Assert.StartsWith("tag:False:Unsupported", calls[3]);
        Assert.StartsWith("friends:False:Unsupported", calls[4]);
        Assert.Empty(Fb.TaggableFriends);
        Assert.Empty(Fb.UserFriends);
    }

    [Fact]
    public void AppInvite_CallsBackOnceThenClears_SkippedOnOneStore()
    {
        LogIn();
        FB.HostAppRequestRecipients = new List<string> { "7", "8" };
        FacebookManager.OnAppRequestCallback = (ok, msg) => Record("invite", ok, msg);
        Fb.AppInvite("play");
        Host.Frame();
        // Recipient ids are joined with commas, and the static callback is cleared after firing
        // once.
        Assert.Equal("invite:True:7,8", calls.Last());
        Assert.Null(FacebookManager.OnAppRequestCallback);

        FB.LogOut();
        FacebookManager.OnAppRequestCallback = (ok, msg) => Record("invite", ok, msg);
        Fb.AppInvite("play");
        Host.Frame();
        Assert.Equal("invite:False:Not logged in", calls.Last());

        // On OneStore no callback ever arrives, so the count stays at 3 across three frames.
        AppSettings.Instance.currentBuildSettings.market = AppSettings.eMarketKind.OneStore;
        FacebookManager.OnAppRequestCallback = (ok, msg) => Record("invite", ok, msg);
        Fb.AppInvite("play");
        Host.Frames(3);
        Assert.Equal(3, calls.Count);
    }

    [Fact]
    public void LogOut_ClearsProfileAndFriends_CallbackOnce()
    {
        LogIn();
        Fb.LoadUserData();
        Fb.QueryUserFriends();
        Host.Frame();
        int done = 0;
        Fb.LogOut(() => done++);
        Host.Frames(3);
        // The completion runs exactly once, and the profile and friend list become null, not
        // empty.
        Assert.Equal(1, done);
        Assert.False(FB.IsLoggedIn);
        Assert.Null(Fb.UserInfo);
        Assert.Null(Fb.UserFriends);
    }

    [Fact]
    public void ReplayClient_SkipsEverySdkCall()
    {
        LogIn();
        AppSettings.Instance.currentBuildSettings.market = AppSettings.eMarketKind.ReplayClient;
        FB.HostAppRequestRecipients = new List<string> { "7" };
        FacebookManager.OnInitializeCallback = ok => Record("init", ok, "");
        FacebookManager.OnRefreashTokenCallback = (ok, msg) => Record("refresh", ok, msg);
        FacebookManager.OnUserDataCallback = (ok, msg) => Record("user", ok, msg);
        FacebookManager.OnTaggableFriendsCallback = (ok, msg) => Record("tag", ok, msg);
        FacebookManager.OnUserFriendsCallback = (ok, msg) => Record("friends", ok, msg);
        FacebookManager.OnAppRequestCallback = (ok, msg) => Record("invite", ok, msg);
        int done = 0;
        Fb.Initialize();
        Fb.Login();
        Fb.RefreashToken();
        Fb.LoadUserData();
        Fb.QueryTaggableFriends();
        Fb.QueryUserFriends();
        Fb.AppInvite("play");
        Fb.LogOut(() => done++);
        Assert.Equal(1, done);
        Host.Frames(3);
        Assert.Single(calls);
        Assert.Equal(1, done);
        Assert.Equal(1, FB.AppActivations);
        Assert.True(FB.IsLoggedIn);
        Assert.False(Fb.IsLoggedIn);
        Assert.Equal(string.Empty, Fb.UserId);
    }
}
