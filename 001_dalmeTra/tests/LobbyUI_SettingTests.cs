/*
 * Exercises the lobby settings screen through its UI hierarchy. Each test first arranges Config,
 * Server members or AppSettings, then calls OpenSettings. It then reads labels and toggles or taps
 * controls by path, and checks Config, engine values, subscribed push topics, what the Server
 * recorded and the active scene. Arrangement must come before OpenSettings, since the assertions
 * expect it to show on the freshly opened screen. Closing is asynchronous, so tests poll
 * Host.RunUntil with the Open check.
 */
using System;
using System.Globalization;
using System.Linq;
using dalmeTra.BlueMarbleM.Client;
using dalmeTra.BlueMarbleM.Client.Global;
using dalmeTra.BlueMarbleM.Client.UI;
using Firebase.Messaging;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityHelper;
using Xunit;

public class LobbyUI_SettingTests : SettingScreen
{
    /// <summary>
    /// V prefixes paths inside the settings view and Popup those of the shared confirmation popup;
    /// both sit under the lobby's UiCenter.
    /// </summary>
    const string V = "UI_Lobby/UiCenter/LobbyUI_Setting/", Popup = "UI_Lobby/UiCenter/UI_CommonPopup/";

    /// <summary>
    /// Go gives whatever Host.Find returns, which the closing test expects to be null once the view
    /// is gone; Text and On then fail on a missing object.
    /// </summary>
    static GameObject Go(string path) => Host.Find(V + path);
    static string Text(string path) => Go(path).GetComponent<UILabel>().text;
    static bool On(string path) => Go(path).GetComponent<UIToggle>().value;
    /// <summary>
    /// A path already starting with "UI_" is taken as given, so Tap(Popup + "Ok") reaches the popup
    /// while "Close" becomes V + "Close".
    /// </summary>
    static void Tap(string path) => Host.Tap(Host.Find(path.StartsWith("UI_") ? path : V + path));
    /// <summary>
    /// Open means the view is still registered with ViewControllerMGR; polling it is how tests wait
    /// for a close.
    /// </summary>
    static bool Open(LobbyUI_Setting view) => ViewControllerMGR.Instance.Views.Contains(view);

    [Fact]
    public void Opening_ShowsVersionUserIdConfigAndGuestAccount()
    {
        // Stored values map to toggles: BackgroundVolume 0 shows BGM Off, Resolution 3 shows High,
        // Vibrate 0 shows Off.
        Config.BackgroundVolume = 0;
        Config.Resolution = 3;
        Config.Vibrate = 0;
        OpenSettings();
        Assert.Equal("Ver 1.0.0", Text("Version"));
        Assert.Equal(Server.Members.Single().UserId.ToString(), Text("UserID"));
        Assert.True(On("Options/BGM/Off") && !On("Options/BGM/On"));
        Assert.True(On("Options/Resolution/High") && !On("Options/Resolution/Low") && !On("Options/Resolution/Mid"));
        // Push and NightPush are not arranged here, so these are the values shown by default.
        Assert.True(On("Options/Vibrate/Off") && On("Options/Push/On") && On("Options/NightPush/Off"));
        Assert.True(Go("SortList/ChatText").activeSelf);
        Assert.False(Go("SortList/Coupon").activeSelf || Go("SortList/CouponInfo").activeSelf);
        Assert.False(Go("ChangeLanguage/alternativeLanguage").activeSelf);
        Assert.True(Go("Account/Guest").activeSelf);
        Assert.Equal(Server.Members[0].Nickname, Text("Account/NickName"));
        Assert.True(Go("Account/Change/ChangeGoogle").GetComponent<BoxCollider>().enabled && Go("Account/Change/ChangeFacebook").GetComponent<BoxCollider>().enabled);
        Assert.Equal("Google Play 연동", Text("Account/Change/GoogleLabel"));
        Assert.Equal("Facebook 연동", Text("Account/Change/FacebookLabel"));
        Assert.Equal("계정을 연동하면 데이터를 안전하게 보관할 수 있습니다.", Text("Account/Desc"));
    }

    [Fact]
    public void Opening_WithCoupon_ShowsCouponEntries()
    {
        // Adding a member linked as DEVICE to "device-1" first makes OpenSettings sign in as it,
        // and its Coupon of 1 must reveal the coupon rows.
        Server.AddMember("Coupon", (int)NetworkCommon.AccountType.DEVICE, "device-1").Coupon = 1;
        OpenSettings();
        Assert.True(Go("SortList/Coupon").activeSelf && Go("SortList/CouponInfo").activeSelf);
    }

    [Fact]
    public void Opening_AfterAccountChange_ShowsOnlyTheLinkedProvider()
    {
        // The member logs in by the GOOGLE type but also links "device-1", so the device sign-in
        // finds it; ChangeAccountCnt 1 marks a finished account change.
        var member = Server.AddMember("Linked", (int)NetworkCommon.AccountType.GOOGLE, "g-1");
        member.Links[(int)NetworkCommon.AccountType.DEVICE] = "device-1";
        member.ChangeAccountCnt = 1;
        OpenSettings();
        Assert.True(Go("Account/Google").activeSelf);
        Assert.False(Go("Account/Guest").activeSelf || Go("Account/Change/ChangeGoogle").activeSelf || Go("Account/Change/ChangeFacebook").activeSelf || Go("Account/Desc").activeSelf);
        Assert.Equal("Google Play 계정으로 연동되어 있습니다.", Text("Account/Change/GoogleLabel"));
    }

    [Fact]
    public void Opening_Thailand_UsesGodlikeAndHidesLeaveAndQuestion()
    {
        AppSettings.Instance.serviceTarget = AppSettings.eServiceTarget.Thailand;
        OpenSettings();
        Assert.False(Go("Account/LogOutGrid/Leave").activeSelf || Go("Account/LogOutGrid/Question").activeSelf);
        Assert.True(Go("Account/LogOutGrid/Tutorial").activeSelf);
        Assert.Equal(Vector3.zero, Go("Account/LogOutGrid/LogOut").transform.localPosition);
        Assert.True(Go("Account/Change/ChangeGodlike").activeSelf);
        Assert.False(Go("Account/Change/ChangeGoogle").activeSelf);
        Assert.Equal("Godlike Play 연동", Text("Account/Change/GoogleLabel"));
        Assert.True(Go("ChangeLanguage/alternativeLanguage").activeSelf);
    }

    [Fact]
    public void OptionToggle_StoresAndApplies_UnchangedValueNotApplied()
    {
        // A stored rate of 3 is not applied on opening, so Application.targetFrameRate stays at
        // Unity's default of -1; tapping Low stores 1 and sets 30.
        Config.TargetFrameRate = 3;
        OpenSettings();
        Assert.Equal(-1, Application.targetFrameRate);
        Tap("Options/FrameRate/Low");
        Assert.Equal(1, Config.TargetFrameRate);
        Assert.Equal(30, Application.targetFrameRate);
        Assert.True(On("Options/FrameRate/Low") && !On("Options/FrameRate/High"));
        Tap("Options/Resolution/Low");
        Assert.Equal(540, Screen.height);
        Tap("Options/BGM/Off");
        Assert.Equal(0, Config.BackgroundVolume);
        Assert.Equal(0f, SoundManager.Instance.BackgroundVolume);
    }

    [Fact]
    public void PushToggles_FollowTopics_AndNightPushTimeSentOnSave()
    {
        var view = OpenSettings();
        // Sorting makes the check ignore subscription order: one topic for all users, one for the
        // market and one for the app version.
        Assert.Equal(new[] { "/topics/DevALL", "/topics/DevGOOGLE", "/topics/Devv1.0.0" }, FirebaseMessaging.SubscribedTopics.OrderBy(t => t));
        Tap("Options/Push/Off");
        Assert.Equal(0, Config.Push);
        // Push off drops every topic; NightPush on then subscribes the night topic alone.
        Assert.Empty(FirebaseMessaging.SubscribedTopics);
        Tap("Options/NightPush/On");
        Assert.Equal(1, Config.NightPush);
        Assert.Equal(new[] { "/topics/DevNIGHTALL" }, FirebaseMessaging.SubscribedTopics);
        Host.Back();
        Assert.True(Host.RunUntil(() => !Open(view)));
        var save = Server.SettingSaves.Single();
        // Having toggled night push, the save carries a local timestamp in this format from the
        // last minute; without a toggle it is empty, as Back_SavesOnServerAndCloses shows.
        var sent = DateTime.ParseExact(save.NightPushTime, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        Assert.InRange((DateTime.Now - sent).TotalMinutes, 0, 1);
        Assert.Equal(0, (int)save.Settings["Push"]);
        Assert.Equal(1, (int)save.Settings["NightPush"]);
    }

    [Fact]
    public void Back_SavesOnServerAndCloses()
    {
        // Zoom is arranged before opening and must come back unchanged in the saved options.
        Config.Zoom = 1;
        var view = OpenSettings();
        Tap("Close");
        Assert.True(Host.RunUntil(() => !Open(view)));
        var save = Server.SettingSaves.Single();
        Assert.Equal(Server.Members[0].UserId, save.UserId);
        Assert.Equal(string.Empty, save.NightPushTime);
        Assert.Equal(1, (int)save.Settings["Zoom"]);
        Assert.Null(Go("Version"));
    }

    [Fact]
    public void Back_ServerFailure_KeepsScreenOpen()
    {
        var view = OpenSettings();
        // FailNext makes the next request fail; waiting for it to clear shows the save was sent,
        // and the view must stay open within the 1f limit with nothing recorded.
        Server.FailNext = true;
        Host.Back();
        Assert.True(Host.RunUntil(() => !Server.FailNext));
        Assert.False(Host.RunUntil(() => !Open(view), 1f));
        Assert.Empty(Server.SettingSaves);
        Host.Back();
        Assert.True(Host.RunUntil(() => !Open(view)));
    }

    [Fact]
    public void Back_WhileBackKeyNotAllowed_DoesNothing()
    {
        var view = OpenSettings();
        // With AllowBackKey false, Back sends no save and the view stays registered.
        view.AllowBackKey = false;
        Host.Back();
        Assert.False(Host.RunUntil(() => Server.SettingSaves.Count > 0, 1f));
        Assert.True(Open(view));
    }

    [Fact]
    public void LanguageChange_Confirmed_ReloadsStringsAudioAndEntry()
    {
        // Volume 0 is arranged so the reload after a language change can be checked to keep it.
        Config.BackgroundVolume = 0;
        OpenSettings();
        Tap("ChangeLanguage/English");
        // Tapping another language opens a popup naming it; only Ok applies the change.
        Assert.Equal("언어를 English(으)로 변경하시겠습니까?", Host.Find(Popup + "Message").GetComponent<UILabel>().text);
        Tap(Popup + "Ok");
        Assert.Equal(AppSettings.eSupportLanguage.en, AppSettings.Instance.CurrentLanguage);
        Assert.Equal("Notice", SingletonGO<StrMGR>.Instance.GetString(STR_CATEGORY.SC_BASE, 641));
        Assert.Equal(0f, SoundManager.Instance.BackgroundVolume);
        Assert.False(LobbySceneController.isEnterLobbyFirst);
        // isEnterLobbyFirst is static, so it is set back to true for the tests that follow.
        LobbySceneController.isEnterLobbyFirst = true;
        // The change restarts from the Entry scene, so the lobby UI no longer exists.
        Assert.Equal("Entry", SceneManager.GetActiveScene().name);
        Assert.Null(Host.Find("UI_Lobby"));
    }

    [Fact]
    public void LanguageChange_CancelledOrSameLanguage_KeepsLanguageAndScreen()
    {
        var view = OpenSettings();
        Tap("ChangeLanguage/Korean");
        // Choosing the language already in use opens no popup.
        Assert.Null(Host.Find(Popup + "Ok"));
        Tap("ChangeLanguage/English");
        Tap(Popup + "Cancel");
        Host.Frame();
        Assert.Null(Host.Find(Popup + "Ok"));
        Assert.Equal(AppSettings.eSupportLanguage.Kr, AppSettings.Instance.CurrentLanguage);
        Assert.Equal("알림", SingletonGO<StrMGR>.Instance.GetString(STR_CATEGORY.SC_BASE, 641));
        Assert.Equal("Lobby", SceneManager.GetActiveScene().name);
        Assert.True(Open(view));
    }

    [Fact]
    public void Terms_OpensWebViewWithServerListUrl()
    {
        OpenSettings();
        Tap("Terms");
        Host.Frame();
        var web = UniWebView.Live.Single();
        // The address combines the server's port with the user id, app version, device, market and
        // language as query values.
        Assert.Equal($"http://127.0.0.1:{Server.Port}/policy/terms?uId={Server.Members[0].UserId}&appVer=1.0.0&device=A&market=GooglePlayStore&lang=Kr", web.url);
        Assert.True(web.Shown);
    }

    [Fact]
    public void VersionCopy_PutsVersionOnClipboard()
    {
        OpenSettings();
        Tap("VersionCopy");
        Assert.Equal("Ver 1.0.0", AndroidDevice.Clipboard);
        Assert.Equal("클립보드에 복사되었습니다.", ViewControllerMGR.Instance.Toast);
    }
}
