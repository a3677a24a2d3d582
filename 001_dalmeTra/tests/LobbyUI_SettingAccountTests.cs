/*
 * Tests the account section of the lobby settings screen by tapping UI paths under Screen, against
 * the test game server and host sign-in services. Linked adds a member tied to one provider id,
 * SignInFacebook completes a Facebook login, and TapOk confirms the newest popup. The tests cover
 * what the screen shows for a linked account, logging out, leaving, the tutorial, the coupon popup
 * and account changes. Change attempts are tried with a free id, with an id owned by someone else
 * and with a failed sign-in. Most flows end on the Entry scene with the login account reset to
 * UNDEFINED.
 */
using System.Linq;
using dalmeTra.BlueMarbleM.Client;
using dalmeTra.BlueMarbleM.Client.Global;
using dalmeTra.BlueMarbleM.Client.UI;
using Facebook.Unity;
using Firebase.Messaging;
using GooglePlayGames;
using Stubs;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityHelper;
using Xunit;

public class LobbyUI_SettingAccountTests : SettingScreen
{
    const string Screen = "UI_Lobby/UiCenter/LobbyUI_Setting/";
    static ViewControllerMGR Mgr => ViewControllerMGR.Instance;
    static UserAccount User => SingletonGO<UserAccount>.Instance;

    static string Str(STR_CATEGORY category, int index) => SingletonGO<StrMGR>.Instance.GetString(category, index);
    static GameObject Find(string path) => Host.Find(Screen + path);
    static void Tap(string path) => Host.Tap(Find(path));

    static UI_CommonPopup TapOk()
    {
        // Always confirms the newest popup, so after a chain of popups repeated calls step back
        // through them.
        var popup = Mgr.Popups.Last();
        Host.Tap(popup.transform.Find("Ok").gameObject);
        return popup;
    }

    GameServer.Member Linked(NetworkCommon.AccountType type, string id)
    {
        var member = Server.AddMember("Linda", (int)type, id);
        // The member also keeps a DEVICE link to "device-1" alongside the provider id.
        member.Links[(int)NetworkCommon.AccountType.DEVICE] = "device-1";
        return member;
    }

    static void SignInFacebook(string id)
    {
        FB.HostAccount = new AccessToken(id, "token-" + id);
        var facebook = MonoSingleton<FacebookManager>.Instance;
        facebook.Initialize();
        Host.RunUntil(() => facebook.Initialized);
        facebook.Login();
        Host.RunUntil(() => facebook.IsLoggedIn);
    }

    [Theory]
    [InlineData(NetworkCommon.AccountType.GOOGLE, "Google", "ChangeGoogle", "ChangeFacebook", "GoogleLabel", "Google Play")]
    [InlineData(NetworkCommon.AccountType.FACEBOOK, "Facebook", "ChangeFacebook", "ChangeGoogle", "FacebookLabel", "Facebook")]
    public void OpeningShowsTheLinkedAccount(NetworkCommon.AccountType type, string shown, string linked, string free, string label, string provider)
    {
        // The linked provider's icon shows and Guest hides. The button for the linked provider is
        // disabled and the other stays enabled. The label is a format string filled with the
        // provider's display name.
        Linked(type, "acc-1");
        OpenSettings();

        Assert.Equal("Linda", Find("Account/NickName").GetComponent<UILabel>().text);
        Assert.True(Find("Account/" + shown).activeSelf);
        Assert.False(Find("Account/Guest").activeSelf);
        Assert.False(Find("Account/Change/" + linked).GetComponent<BoxCollider>().enabled);
        Assert.True(Find("Account/Change/" + free).GetComponent<BoxCollider>().enabled);
        Assert.Equal(string.Format(Str(STR_CATEGORY.SC_MISC, 116), provider), Find("Account/Change/" + label).GetComponent<UILabel>().text);
        Assert.Equal(Str(STR_CATEGORY.SC_MISC, 113), Find("Account/Desc").GetComponent<UILabel>().text);
    }

    [Fact]
    public void LogOutOfADeviceAccountGoesToEntryAndRestarts()
    {
        OpenSettings();
        PlayGamesPlatform.HostPlayer = ("g-1", "Gina");
        MonoSingleton<GooglePlayGamesManager>.Instance.SignIn((ok, message) => { });
        Host.RunUntil(() => MonoSingleton<GooglePlayGamesManager>.Instance.IsAuthenticated);

        Tap("Account/LogOutGrid/LogOut");
        // Logging out of a device account clears the account type and the "LoginAccount" pref and
        // signs out of Play Games. It then loads Entry, schedules a relaunch and asks the app to
        // quit.
        TapOk();

        Assert.Equal(NetworkCommon.AccountType.UNDEFINED, BaseLogin.Account.AccountType);
        Assert.False(PlayerPrefs.HasKey("LoginAccount"));
        Assert.False(MonoSingleton<GooglePlayGamesManager>.Instance.IsAuthenticated);
        Assert.Equal("Entry", SceneManager.GetActiveScene().name);
        Assert.NotEqual(-1, AndroidDevice.ScheduledLaunchAtMillis);
        Assert.True(Application.QuitRequested);
    }

    [Fact]
    public void LogOutOfAFacebookAccountSignsOutOfFacebookFirst()
    {
        Linked(NetworkCommon.AccountType.FACEBOOK, "fb-1");
        OpenSettings();
        SignInFacebook("fb-1");

        Tap("Account/LogOutGrid/LogOut");
        TapOk();
        // The Facebook logout runs over several frames, so the test waits for Entry. FB is logged
        // out by then and no request indicator is left.
        Host.RunUntil(() => SceneManager.GetActiveScene().name == "Entry");

        Assert.False(FB.IsLoggedIn);
        Assert.Equal(NetworkCommon.AccountType.UNDEFINED, BaseLogin.Account.AccountType);
        Assert.Null(Mgr.RequestIndicator);
        Assert.NotEqual(-1, AndroidDevice.ScheduledLaunchAtMillis);
    }

    [Fact]
    public void GuestCannotLeaveAndGetsAToast()
    {
        OpenSettings();

        Tap("Account/LogOutGrid/Leave");
        // A guest's Leave only shows a toast. No popup opens, and the member and the device
        // account stay.
        Host.Frame();

        Assert.Equal(Str(STR_CATEGORY.SC_BASE, 835), Mgr.Toast);
        Assert.Empty(Mgr.Popups);
        Assert.Single(Server.Members);
        Assert.Equal(NetworkCommon.AccountType.DEVICE, BaseLogin.Account.AccountType);
    }

    [Fact]
    public void LinkedAccountLeavesOnTheServerDropsTopicsAndLogsOut()
    {
        var member = Linked(NetworkCommon.AccountType.GOOGLE, "g-1");
        OpenSettings();
        MonoSingleton<FirebaseManager>.Instance.DaySubscribe();
        MonoSingleton<FirebaseManager>.Instance.NightSubscribe();
        Assert.NotEmpty(FirebaseMessaging.SubscribedTopics);

        Tap("Account/LogOutGrid/Leave");
        TapOk();
        // Leaving sends one request with the user id, the account type's number (1 for the GOOGLE
        // member here) and the provider id. The server drops the member and every Firebase topic
        // is unsubscribed.
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Entry"));

        var leave = Assert.Single(Server.Leaves);
        Assert.Equal((member.UserId, 1, "g-1"), (leave.UserId, leave.AccountType, leave.AccountId));
        Assert.Null(Server.FindMember(member.UserId));
        Assert.Empty(FirebaseMessaging.SubscribedTopics);
        Assert.Equal(NetworkCommon.AccountType.UNDEFINED, BaseLogin.Account.AccountType);
    }

    [Fact]
    public void TutorialLoadsBehindTheLoadingScreenThenActivates()
    {
        OpenSettings();

        Tap("Account/LogOutGrid/Tutorial");
        TapOk();
        // After five frames the loading panel shows 100% and its message while Lobby is still
        // active. The tutorial scene takes over only after 1.2 seconds more.
        Host.Frames(5);

        Assert.True(UISceneLoading.Instance.Panel.activeSelf);
        Assert.Equal("100%", UISceneLoading.Instance.Percent.text);
        Assert.Equal(Str(STR_CATEGORY.SC_BASE, 684), UISceneLoading.Instance.Message.text);
        Assert.Equal("Lobby", SceneManager.GetActiveScene().name);
        Host.Advance(1.2f);
        Assert.Equal("InGameTutorial_origin", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void CouponOpensItsPopup_BackOrCloseRemovesOnlyThePopup()
    {
        Server.AddMember("Ann", 0, "device-1").Coupon = 1;
        var view = OpenSettings();
        const string coupon = "UI_Lobby/UiCenter/UI_CouponInputPopup";

        Tap("SortList/Coupon");
        Assert.NotNull(Host.Find(coupon));
        // Back closes only the coupon popup and saves no setting within a second. The settings
        // view stays the only view, and TopMenu's depth is 7.
        Host.Back();
        Assert.False(Host.RunUntil(() => Server.SettingSaves.Count > 0, 1f));
        Assert.Null(Host.Find(coupon));
        Assert.Equal(new[] { view }, Mgr.Views);
        Assert.Equal(7, Host.Find("UI_Lobby/TopMenu").GetComponent<UIPanel>().depth);

        Tap("SortList/Coupon");
        Host.Tap(Host.Find(coupon + "/Close"));
        Host.Frames(2);
        Assert.Null(Host.Find(coupon));
        Assert.Equal(new[] { view }, Mgr.Views);
        Assert.Empty(Server.SettingSaves);
    }

    [Fact]
    public void ChangeToAFreeIdChangesTheAccount()
    {
        OpenSettings();
        var member = Server.Members.Single();
        PlayGamesPlatform.HostPlayer = ("g-7", "Gina");

        Tap("Account/Change/ChangeGoogle");
        TapOk();
        // A free id switches the account to Google as "g-7". The change count becomes 1 on both
        // client and server, and UI input is enabled again.
        Assert.True(Host.RunUntil(() => BaseLogin.Account.AccountType == NetworkCommon.AccountType.GOOGLE));

        Assert.Equal("g-7", BaseLogin.Account.UserId);
        Assert.Equal(1, User.UserGameSetting.changeAccountCnt);
        Assert.Equal((1, "g-7", 1), (member.LoginType, member.Links[1], member.ChangeAccountCnt));
        Assert.False(UICamera.ignoreAllEvents);
    }

    [Fact]
    public void ChangeToAnIdOwnedByAnotherMemberShowsTheConflict()
    {
        OpenSettings();
        Server.AddMember("Owner", 2, "fb-9");
        FB.HostAccount = new AccessToken("fb-9", "token");

        Tap("Account/Change/ChangeFacebook");
        TapOk();
        Assert.True(Host.RunUntil(() => Mgr.Popups.Count == 1));

        // The conflict message is filled with the provider, the owner's nickname, the player's own
        // nickname and an empty string. No change is sent and the account stays DEVICE.
        var expected = string.Format(Str(STR_CATEGORY.SC_MISC, 119), "Facebook", "Owner", User.UserInfo.NickName, "");
        Assert.Equal(expected, Mgr.Popups[0].Message.text);
        Assert.Equal(0, Server.Changes);
        Assert.Equal(NetworkCommon.AccountType.DEVICE, BaseLogin.Account.AccountType);
        Assert.False(UICamera.ignoreAllEvents);
    }

    [Fact]
    public void AFailedSignInShowsTheMessage()
    {
        OpenSettings();

        // No host player is set, so the Google sign-in fails. Its message shows in a popup with no
        // cancel button, and OK closes it without any change.
        Tap("Account/Change/ChangeGoogle");
        TapOk();
        Assert.True(Host.RunUntil(() => Mgr.Popups.Count == 1));

        Assert.Equal("Sign-in failed: no player signed in on this device", Mgr.Popups[0].Message.text);
        Assert.False(Mgr.Popups[0].CancelButton.activeSelf);
        TapOk();
        Assert.Empty(Mgr.Popups);
        Assert.Equal(0, Server.Changes);
    }
}
