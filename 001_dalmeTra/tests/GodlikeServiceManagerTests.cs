/*
 * Tests drive GodlikeServiceManager's web sign-in against the test server. Start reads Server,
 * takes the manager instance and records each authenticate callback as "ok:msg" in results. SignIn
 * plants the account_id, username and token cookies on the login URL, which is what a finished
 * site sign-in leaves behind. Each test then calls GodLikeLogin and checks the recorded results,
 * the token saved under the "GodLike" prefs key, the cookies and whether a UniWebView is live. The
 * view is moved along only by Host frames and its Host* methods, so where a Frame call sits
 * decides when a page loads or closes.
 */
using System.Collections.Generic;
using System.Linq;
using dalmeTra.BlueMarbleM.Client;
using IgaworksUnityAOS;
using UnityEngine;
using Xunit;
using Urls = GodlikeServiceManager.ServiceURLs;

public class GodlikeServiceManagerTests : GameTest
{
    /// <summary>
    /// Kept as one ordered list, so a test can catch a result that is reported twice as well as one
    /// that is missing.
    /// </summary>
    readonly List<string> results = new List<string>();

    GodlikeServiceManager Start()
    {
        _ = Server;
        var godlike = GodlikeServiceManager.Instance;
        godlike.OnAuthenticateCallback.AddListener((ok, msg) => results.Add(ok + ":" + msg));
        return godlike;
    }

    string SignIn(string user, string token = null)
    {
        // With no token given, the server issues one for the user. An explicit token such as
        // "forged" plants a value the server never issued.
        token ??= Server.SignInOnSite(user);
        // For user "ann" this writes "account_id=id-ann", "username=ann" and "token=<issued>",
        // each scoped to the login domain and path "/".
        foreach (var (key, value) in new[] { ("account_id", "id-" + user), ("username", user), ("token", token) })
            UniWebView.SetCookie(Urls.Login, key + "=" + value + "; domain=" + Urls.DomainLogin + "; path=/");
        return token;
    }

    static string Cookie(string key) => UniWebView.GetCookie(Urls.Login, key);

    /// <summary>
    /// Null when nothing is stored under "GodLike", so the assertions can tell a missing save from
    /// a wrong token.
    /// </summary>
    static string SavedToken => ComUtils.LoadInfoPrefs<GodlikeServiceManager.AccountInfo>("GodLike", true)?.tocken;

    /// <summary>
    /// SingleOrDefault gives null when no view is live and throws if two are, so every use also
    /// checks that login never opens a second view.
    /// </summary>
    static UniWebView View => UniWebView.Live.SingleOrDefault();

    [Theory]
    [InlineData("signed", GodlikeServiceManager.eAuthState.Succeeded)]
    [InlineData("expired", GodlikeServiceManager.eAuthState.Expired)]
    [InlineData("unknown", GodlikeServiceManager.eAuthState.Failed)]
    public void Login_WithNewSiteCookies_SavesAccountAndChecksToken(string kind, GodlikeServiceManager.eAuthState state)
    {
        var godlike = Start();
        string token = SignIn("ann", kind == "unknown" ? "forged" : null);
        if (kind == "expired")
            Server.ExpireToken(token);
        godlike.GodLikeLogin();
        // All three kinds report success at once from the cookies. The server's verdict on the
        // token only shows up later in AuthState, which RunUntil waits for as it leaves None.
        Assert.Equal(new[] { "True:AuthState Success" }, results);
        Assert.Equal(token, SavedToken);
        Assert.Equal("ann", godlike.AccountUserInfo.username);
        Assert.Null(View);
        Assert.True(Host.RunUntil(() => godlike.AuthState != GodlikeServiceManager.eAuthState.None));
        Assert.Equal(state, godlike.AuthState);
    }

    [Fact]
    public void Initialize_ClearsStoredLoginAndCookies()
    {
        var godlike = Start();
        SignIn("ann", "t1");
        godlike.GodLikeLogin();
        godlike.Initialize();
        Assert.True(godlike.Initialized);
        Assert.False(PlayerPrefs.HasKey("GodLike"));
        // Cleared cookies read back as empty strings, so the three joined together must be "".
        Assert.Equal("", Cookie("account_id") + Cookie("username") + Cookie("token"));
    }

    [Fact]
    public void NoLogin_ShowsWebView_PageMessageAfterSignInLogsIn()
    {
        var godlike = Start();
        godlike.GodLikeLogin();
        Host.Frame();
        // With no cookies, login opens the view on the login URL, and it is shown only after a
        // frame.
        Assert.Equal((Urls.Login, true), (View.url, View.Shown));
        Assert.Equal(StrMGR.Instance.GetString(15, 15), UniWebView.DoneButtonText);
        Assert.Empty(results);

        string token = SignIn("bo", "t2");
        // The page message makes the manager read the freshly planted cookies and close the view.
        // TryCount reaches 2 here: one for the opening attempt and one for the message.
        View.HostSendMessage("uniwebview://login");
        Assert.Null(View);
        Assert.Equal(new[] { "True:AuthState Success" }, results);
        Assert.Equal(token, SavedToken);
        Assert.Equal(2, godlike.TryCount);
    }

    [Fact]
    public void SameTokenAgain_PageLoadWithCookies_ReportsSuccess()
    {
        var godlike = Start();
        SignIn("ann", "t1");
        godlike.GodLikeLogin();
        // The second call opens a view even though the cookies are unchanged. One frame's page
        // load then finds the cookies, closes the view and reports success again, bringing
        // TryCount to 3.
        godlike.GodLikeLogin();
        Assert.NotNull(View);
        Host.Frame();
        Assert.Null(View);
        Assert.Equal(new[] { "True:AuthState Success", "True:AuthState Success" }, results);
        Assert.Equal(3, godlike.TryCount);
    }

    [Theory]
    [InlineData(false, false, "False:")]
    [InlineData(true, false, "False:")]
    [InlineData(false, true, "True:AuthState Success")]
    public void WebViewClosedOrBackKey(bool backKey, bool signedIn, string result)
    {
        var godlike = Start();
        godlike.GodLikeLogin();
        Host.Frame();
        if (signedIn)
            SignIn("cy", "t3");
        if (backKey)
            View.HostPressKey(4);
        else
            View.HostClose();
        Assert.Null(View);
        Assert.Equal(new[] { result }, results);
        Assert.Equal(signedIn ? "t3" : "", Cookie("token"));
    }

    [Fact]
    public void FifthAttempt_FinalFail_SendsAnalyticsAndReportsFailure()
    {
        var godlike = Start();
        godlike.GodLikeLogin();
        // Four retries, each after a frame, raise no fail event. After the loop two
        // "godlike_login_fail" events exist, TryCount is back to 0 and AccountUserInfo is null.
        // The failure result arrives one frame later, when the view closes.
        for (int i = 0; i < 4; i++)
        {
            Host.Frame();
            Assert.DoesNotContain(IgaworksUnityPluginAOS.Events, e => e.Name == "godlike_login_fail");
            View.HostSendMessage("uniwebview://retry");
        }
        Assert.Equal(2, IgaworksUnityPluginAOS.Events.Count(e => e.Name == "godlike_login_fail"));
        Assert.Equal(0, godlike.TryCount);
        Assert.Null(godlike.AccountUserInfo);
        Host.Frame();
        Assert.Null(View);
        Assert.Equal(new[] { "False:Login Failed" }, results);
    }

    [Fact]
    public void PageLoadError_FinalFail_ReportsFailureOnce()
    {
        var godlike = Start();
        // Every page load fails from here on. Three frames are enough to reach the final failure,
        // and it is reported once, not once per attempt.
        UniWebView.HostFailLoad("offline");
        godlike.GodLikeLogin();
        Host.Frames(3);
        Assert.Equal(2, IgaworksUnityPluginAOS.Events.Count(e => e.Name == "godlike_login_fail"));
        Assert.Equal(new[] { "False:Login Failed" }, results);
        Assert.Null(View);
    }

    [Fact]
    public void Logout_ClearsLoginStateAndListeners()
    {
        var godlike = Start();
        SignIn("ann");
        godlike.GodLikeLogin();
        Assert.True(Host.RunUntil(() => godlike.AuthState == GodlikeServiceManager.eAuthState.Succeeded));
        // Logout resets AuthState to None, deletes the prefs key and the token cookie, and drops
        // the callback listener. That is why the later successful login leaves results at its
        // single first entry.
        godlike.Logout();
        Assert.Equal(GodlikeServiceManager.eAuthState.None, godlike.AuthState);
        Assert.False(PlayerPrefs.HasKey("GodLike"));
        Assert.Equal("", Cookie("token"));
        SignIn("bo", "t4");
        godlike.GodLikeLogin();
        Assert.Single(results);
    }
}
