/*
 * Drives AnalyticsManager and reads back what each service recorded: Firebase events and user
 * properties, Unity Analytics sends, and IGAWorks events and targeting data. The tests check which
 * calls reach which services, how parameters come from the game tables and inventories, how values
 * are bucketed, and when the build settings suppress everything. Host and Server come from
 * GameTest; Host.Frame advances one frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using dalmeTra.BlueMarbleM.Client;
using Firebase.Analytics;
using UnityEngine;
using Xunit;
using Iga = IgaworksUnityAOS.IgaworksUnityPluginAOS;
using UA = UnityEngine.Analytics.Analytics;

public class AnalyticsManagerTests : GameTest
{
    // Firebase started on the device (Android), the shipped dev build with adjustToAnalytics.
    private static AnalyticsManager Ready()
    {
        // Touching the singleton and advancing one frame lets Firebase start. Clearing IGAWorks
        // events afterwards keeps startup events out of the assertions.
        _ = FirebaseManager.Instance;
        Host.Frame();
        Iga.Events.Clear();
        return AnalyticsManager.Instance;
    }

    private static string[] Fb() => FirebaseAnalytics.Events.Select(e => e.Name).ToArray();

    /// <summary>
    /// Single makes the test fail when the event was logged zero times or more than once.
    /// </summary>
    private static Dictionary<string, object> FbParams(string name) =>
        FirebaseAnalytics.Events.Single(e => e.Name == name).Parameters.ToDictionary(p => p.Name, p => p.Value);

    private static IDictionary<string, object> Ua(string name) => UA.Sent.Single(e => e.Key == name).Value;

    /// <summary>
    /// Each entry reads Kind:Name:Param, for example "retention:dice_buy:402".
    /// </summary>
    private static string[] IgaNames() => Iga.Events.Select(e => e.Kind + ":" + e.Name + ":" + e.Param).ToArray();

    [Fact]
    public void LoginResultSendsIdentityOnlyOnSuccess()
    {
        var analytics = Ready();
        // Read only for the getter's side effect.
        _ = Server;
        bool? ok = null;
        BaseLogin.DeviceLogin("device-9", r => ok = r);
        // RunUntil advances frames until the callback sets ok. Both the wait and a true result
        // must hold.
        Assert.True(Host.RunUntil(() => ok != null) && ok == true);
        string userId = Server.Members.Single().UserId.ToString();

        analytics.LoginTry();
        // A failed result logs "N" but sets no user id and sends nothing to IGAWorks.
        analytics.LoginResult(false);
        Assert.Equal(new[] { "scr_gamelogin_try", "scr_gamelogin_result" }, Fb());
        Assert.Equal("N", FbParams("scr_gamelogin_result")["is_success"]);
        Assert.Null(FirebaseAnalytics.UserId);
        Assert.Empty(Iga.Events);

        // Cleared so that the next FbParams, which uses Single, sees only the successful result.
        FirebaseAnalytics.Events.Clear();
        analytics.LoginResult(true);
        Assert.Equal("Y", FbParams("scr_gamelogin_result")["is_success"]);
        // A successful login sets both services' user id to the member id the server assigned.
        Assert.Equal(userId, FirebaseAnalytics.UserId);
        Assert.Equal(userId, UA.UserId);
        Assert.Equal("DEVICE", FirebaseAnalytics.UserProperties[FirebaseAnalytics.UserPropertySignUpMethod]);
        Assert.Equal("DEVICE", Ua("user_signup")["authorization_network"]);
        // Unity Analytics keeps both attempts in order, failure then success.
        Assert.Equal(new object[] { false, true }, UA.Sent.Where(e => e.Key == "LoginResult").Select(e => e.Value["Success"]));
        Assert.Equal(new[] { "firstTimeExperience:login:", "retention:login:" }, IgaNames());
    }

    [Fact]
    public void ScreenVisitsReachEachService()
    {
        var analytics = Ready();
        analytics.StartApplication();
        analytics.EnterShop(1);
        analytics.EnterShop(5);
        analytics.EnterGoodsShop(3);
        analytics.EnterAdventureType(12);

        Assert.Equal(new[] { "scr_start_application", "scr_shop_blackmarket", "scr_gshop_gold", "scr_explore_historic" }, Fb());
        Assert.Equal(new[] { "first_interaction", "EnterShop", "EnterGoodsShop", "EnterAdventure" }, UA.Sent.Select(e => e.Key));
        Assert.Equal("StartApplication", Ua("first_interaction")["action_id"]);
        Assert.Equal("BlackMarket", Ua("EnterShop")["Category"]);
        Assert.Equal("Gold", Ua("EnterGoodsShop")["Category"]);
        Assert.Equal("Historic", Ua("EnterAdventure")["Type"]);
        Assert.Equal(new[] { "firstTimeExperience:start_application:", "firstTimeExperience:visit_blackmarket:", "retention:visit_blackmarket:" }, IgaNames());
    }

    [Fact]
    public void ItemEventsNameTheItemFromTheTables()
    {
        // The card is found by UserIndex 7, and its name and grade come from the tables through
        // CharIdx 2. The level comes from the card itself, and Firebase numbers arrive as long.
        var analytics = Ready();
        UserAccount.Instance.m_OwnCharacterInventory.Slot.Add(new UserCharCard { UserIndex = 7, CharIdx = 2, Level = 5 });
        analytics.DeckEquipCharacter(7);
        analytics.BuyDice(402, (int)eRES_TYPE.GEM);

        var equip = FbParams("deck_equip_char");
        Assert.Equal(("미나", 3L, 5L), (equip["char_name"], equip["char_grade"], equip["char_cur_lv"]));
        var dice = FbParams("dice_buy");
        // Dice 402 bought with gems is expected to report goods 1 and cost 300 from the tables.
        Assert.Equal(("행운 주사위", 1L, 300L), (dice["dice_name"], dice["buygoods"], dice["buycost"]));
        Assert.Equal("미나", Ua("DeckEquipCharacter")["Name"]);
        Assert.Equal(300L, Ua("BuyDice")["Cose"]);
        // The equip event carries the character name; the dice events carry the dice index.
        Assert.Equal(new[] { "retention:char_equip:미나", "firstTimeExperience:dice_buy:402", "retention:dice_buy:402" }, IgaNames());
    }

    [Fact]
    public void ExploreBeginNamesTheServerTimeWeekday()
    {
        var analytics = Ready();
        var user = UserAccount.Instance;
        // The server time and the adventure's NextOpenTime feed the weekday and travel-time
        // parameters asserted below.
        user.m_ServerTime = new DateTime(2024, 1, 1, 10, 0, 0);
        user.m_AdventureDetailList.Add(new UserAccount.AdventureDetail { AdventureIdx = 502, NextOpenTime = 2 * 86400 });
        analytics.ExploreBegin((int)AdventureType.HISTORIC, 502);

        var p = FbParams("explore_begin");
        Assert.Equal("유적 명예의 전당", p["explore_type_name"]);
        Assert.Equal("피라미드", p["explore_area_name"]);
        Assert.Equal("수요일", p["explore_dayofweek"]);
        Assert.Equal(120L, p["explore_traveltime_min"]);
        Assert.Equal(new[] { "firstTimeExperience:explore_historic:502", "retention:explore_historic:502" }, IgaNames());
    }

    [Fact]
    public void UserPropertiesAreBucketed()
    {
        var analytics = Ready();
        UserAccount.Instance.m_OwnCharacterInventory.Slot.Add(new UserCharCard { UserIndex = 1, CharIdx = 3 });
        analytics.UserPropertyGold(6500000);
        analytics.UserPropertyMarbleGem(4200);
        analytics.UserPropertyCharMaxGrade(4);

        Assert.Equal("5000000", FirebaseAnalytics.UserProperties["gold"]);
        Assert.Equal("3000", FirebaseAnalytics.UserProperties["marblegem"]);
        Assert.Equal("4", FirebaseAnalytics.UserProperties["char_max_grade"]);
        Assert.Equal(6500000, Iga.TargetingData["gold"]);
        Assert.Equal(4200, Iga.TargetingData["marblegem"]);
        Assert.Equal(4, Iga.TargetingData["max1"]);
        Assert.Equal(1, Iga.TargetingData["collabo"]);
    }

    [Fact]
    public void AccountAndDownloadEventsGoToIgaworks()
    {
        var analytics = Ready();
        analytics.GoogleLoginFail(3);
        analytics.FacebookLoginCancel();
        analytics.GodLikeLoginFail("google");
        analytics.PatchDownloadStart();
        analytics.CharacterChoiceBegin();

        Assert.Equal(new[] { "google_login_fail_3", "facebook_login_cancel", "godlike_login_fail", "1stdn_begin", "char_choice_begin" },
            Iga.Events.Select(e => e.Name));
        Assert.Empty(FirebaseAnalytics.Events);
    }

    [Fact]
    public void DevBuildWithoutAdjustToAnalyticsSendsNothing()
    {
        var analytics = Ready();
        // Turning adjustToAnalytics off on this build silences every service, including user
        // properties and targeting data.
        AppSettings.Instance.adjustToAnalytics = false;
        UserAccount.Instance.m_OwnCharacterInventory.Slot.Add(new UserCharCard { UserIndex = 7, CharIdx = 2 });
        analytics.LoginTry();
        analytics.LoginResult(true);
        analytics.StartApplication();
        analytics.DeckEquipCharacter(7);
        analytics.BuyDice(401, 1);
        analytics.UserPropertyGold(5000);
        analytics.GodLikeLoginBegin();
        analytics.EnterVersus();
        analytics.EnterSocialInviteFriend();

        Assert.Empty(FirebaseAnalytics.Events);
        Assert.Empty(FirebaseAnalytics.UserProperties);
        Assert.Empty(UA.Sent);
        Assert.Empty(Iga.Events);
        Assert.Empty(Iga.TargetingData);
    }

    [Fact]
    public void TableMissDropsFirebaseAndUnityButNotIgaworksWhereCalledFirst()
    {
        var analytics = Ready();
        UserAccount.Instance.m_OwnCharacterInventory.Slot.Add(new UserCharCard { UserIndex = 7, CharIdx = 99 });
        analytics.DeckEquipCharacter(7);
        analytics.BuyDice(999, 1);
        analytics.HeroGet(999);

        Assert.Equal(new[] { "dice_buy", "dice_buy", "hero_get", "hero_get" }, Iga.Events.Select(e => e.Name));
        Assert.Empty(FirebaseAnalytics.Events);
        Assert.Empty(UA.Sent);
    }

    [Fact]
    public void StoryResultIsGatedLikeTheOthers()
    {
        var analytics = Ready();
        // With adjustToAnalytics off, the story result is dropped like the others.
        AppSettings.Instance.adjustToAnalytics = false;
        analytics.StoryPlayResult(1, 2, true, 0, 12, 3);
        Assert.Empty(FirebaseAnalytics.Events);
        Assert.Empty(UA.Sent);
        Assert.Empty(Iga.Events);

        // Setting isLive sends it even though adjustToAnalytics is still off.
        AppSettings.Instance.isLive = true;
        analytics.StoryPlayResult(1, 2, true, 0, 12, 3);
        Assert.Equal(1L, FbParams("story_play_result")["story_winlose"]);
        Assert.True(Ua("StoryPlayResult")["Winner"] is true);
        // The chapter and stage arguments, 1 and 2, form the event name, and the last argument, 3,
        // becomes its parameter.
        Assert.Equal(new[] { "firstTimeExperience:story_1_2_clear:3", "retention:story_1_2_clear:3" }, IgaNames());
    }
}
