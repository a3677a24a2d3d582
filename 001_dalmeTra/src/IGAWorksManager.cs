//-------------------------------------------------------------------
// Date        : 2016-08-30
// Description : IGAWorks SDK를 초기화합니다.
//-------------------------------------------------------------------
using UnityEngine;
using IgaworksUnityAOS;
using UnityEngine.Events;
using UnityHelper;
using dalmeTra.BlueMarbleM.Client;

/// <summary>
/// Reports player funnel, retention and purchase events to the IGAWorks Adbrix Android plugin, and
/// relays its LiveOps popups and deep links back to the game. Initialize runs once, from OnAwake or
/// Start, and calls the plugin's setup, application start and session start in that order.
/// OnApplicationPause then ends or restarts the session, and OnApplicationQuit ends it. SetUserId
/// must be called before deep links reach OnLiveOpsDeepLinkCallback or OnLiveOpsNaverLinkCallback,
/// because that is where LiveOps is initialized and the deep link handler is installed. Almost
/// every game event method builds an event name and an optional parameter string, then passes them
/// to FirstTimeExperience, Retention or both.
/// </summary>
[Persistent(true)]
public sealed class IGAWorksManager : MonoSingleton<IGAWorksManager> {
    /// <summary>
    /// Screen link keys grouped in one place. They are static but not readonly, so any code can
    /// reassign one at runtime and every later reader sees the new value.
    /// </summary>
    public static class LiveOperation
    {
        public static string LinkLobby = "link_lobby";
        public static string LinkDice = "link_dice";
        public static string LinkDeckCharacter = "link_deck_ch";
        public static string LinkDeckOoparts = "link_deck_oop";
        public static string LinkDeckSummonHero = "link_deck_shero";
        public static string LinkHeroManage = "link_hero";
        public static string LinkCollaboExchange = "link_collabo";
        public static string LinkPackageShop = "link_pa_shop";
        public static string LinkCollaboShop = "link_co_shop";
        public static string LinkCharacterShop = "link_ch_shop";
        public static string LinkOopartsShop = "link_oo_shop";
        public static string LinkBalloonShop = "link_bal_shop";
        public static string LinkGoldShop = "link_gold_shop";
        public static string LinkGemShop = "link_gem_shop";
        public static string LinkMailBox = "link_mailbox";
        public static string LinkOption = "link_option";
        public static string LinkStory = "link_story";
        public static string LinkStoryChapter1 = "link_story_one";
        public static string LinkStoryChapter2 = "link_story_two";
        public static string LinkStoryChapter3 = "link_story_three";
        public static string LinkStoryChapter4 = "link_story_four";
        public static string LinkStoryChapter5 = "link_story_five";
        public static string LinkStoryChapter6 = "link_story_six";
        public static string LinkBattleRoom = "link_duel";
        public static string LinkChallengeRoom = "link_challenge";
        public static string LinkSocial = "link_friend";
        public static string LinkExplore = "link_explore";
        public static string LinkExploreSpace = "link_explore_space";
        public static string LinkExploreHistoric = "link_explore_historic";
        public static string LinkExploreTime = "link_explore_time";
        public static string LinkMission = "link_mission";
        public static string LinkAchieve = "link_achieve";
        public static string LinkBlackMarket = "link_shop_black";
        public static string LinkPeriodItem = "link_shop_period";
        public static string LinkVersusResult = "link_duel_result";
        public static string LinkDailyPackShop = "link_shop_dailypack";
    }

    /// <summary>
    /// Set only after InitializePlugin returns. If the plugin throws, the flag stays false and the
    /// next Initialize call tries again. The pause and quit handlers check it so that no session
    /// call reaches the plugin before its setup.
    /// </summary>
    private bool initialized = false;

    public bool IsInitialized
    {
        get { return initialized; }
    }

    /// <summary>
    /// Invoked from LiveOpsPopupSetPopupLinkListenerCalled with an empty string as its first
    /// argument and the parsed payload as its second.
    /// </summary>
    public UnityAction<string, DeepLinkResult> OnLiveOpsDeepLinkCallback;    
    /// <summary>
    /// Updated only while OnLiveOpsDeepLinkCallback has a subscriber. Otherwise it keeps the
    /// previous payload, or stays null.
    /// </summary>
    public DeepLinkResult LastDeepLink { get; set; }
    /// <summary>
    /// Serializable so JsonUtility.FromJson can fill the public field from a JSON key with the same
    /// name. For example, {"DeepLink":3} gives DeepLink 3, and a payload without that key leaves it
    /// at 0.
    /// </summary>
    [System.Serializable]
    public class DeepLinkResult
    {
        public int DeepLink;
    }

    /// <summary>
    /// Fed from the same raw payload as OnLiveOpsDeepLinkCallback, parsed into a different type.
    /// One deep link can therefore fire both callbacks.
    /// </summary>
    public UnityAction<string, NaverLinkResult> OnLiveOpsNaverLinkCallback;
    /// <summary>
    /// Updated only while OnLiveOpsNaverLinkCallback has a subscriber.
    /// </summary>
    public NaverLinkResult LastNaverLink { get; set; }
    /// <summary>
    /// JsonUtility maps the "Naver" key onto this field. A payload that has only "DeepLink" parses
    /// without error and leaves Naver at 0.
    /// </summary>
    [System.Serializable]
    public class NaverLinkResult
    {
        public int Naver;
    }

    #region Purchase
    /// <summary>
    /// Sends nothing unless AppSettings reports a live build. This differs from the event methods
    /// below, which send without any such check. The price is passed through as given and is always
    /// labelled in Korean won.
    /// </summary>
    public void Purchase(string orderId, string productId, string productName, double price, int quantity)
    {
        if (!AppSettings.Instance.IsLive)
            return;

        string curreny = IgaworksUnityPluginAOS.Adbrix.Currency.KR_KRW;

        // The trailing empty string fills the plugin's final purchase argument.
        IgaworksUnityPluginAOS.Adbrix.purchase(orderId, productId, productName, price, quantity, curreny, string.Empty);
    }
    #endregion

    #region LifeCycle
    /// <summary>
    /// Both OnAwake and Start call Initialize. Whichever runs second sees the flag and returns, so
    /// the plugin is set up once per instance.
    /// </summary>
    protected override void OnAwake()
    {
        Initialize();
    }

    void Start()
    {
        Initialize();
    }

    /// <summary>
    /// Idempotent. The flag is set after InitializePlugin, so a failure part-way through leaves the
    /// instance uninitialized.
    /// </summary>
    void Initialize()
    {
        if (initialized)
            return;

        InitializePlugin();

        initialized = true;
    }
    #endregion

    #region UserEvents
    /// <summary>
    /// Recorded only as retention with the index as text, for example 7 becomes "7". No first-time
    /// event is sent.
    /// </summary>
    public void Emoticon(int emoticonIndex)
    {
        var eventName = "emoticon";
        var param = emoticonIndex.ToString();
        Retention(eventName, param);
    }
    #endregion

    #region INHOUSE_EVENTS
    //--------------------------------------------------------------
    // Common Events
    //--------------------------------------------------------------
    public void DeviceLoginBegin()
    {
        FirstTimeExperience("device_login_begin");
    }

    public void DeviceLoginComplete()
    {
        FirstTimeExperience("device_login_complete");
    }

    public void GoogleLoginBegin()
    {
        FirstTimeExperience("google_login_begin");
    }

    public void GoogleLoginComplete()
    {
        FirstTimeExperience("google_login_complete");
    }

    public void FacebookInitFailed()
    {
        FirstTimeExperience("facebook_init_failed");
    }

    public void FacebookLoginBegin()
    {
        FirstTimeExperience("facebook_login_begin");
    }

    public void FacebookLoginComplete()
    {
        FirstTimeExperience("facebook_login_complete");
    }

    public void FacebookLoginFail()
    {
        FirstTimeExperience("facebook_login_fail");
    }

    public void FacebookLoginCancel()
    {
        FirstTimeExperience("facebook_login_cancel");
    }

    public void GoogleLoginFail()
    {
        FirstTimeExperience("google_login_fail");
    }

    public void GoogleLoginFail(int code)
    {
        // Embeds the code in the event name, so each distinct code is a separate event. For
        // example, 12 gives "google_login_fail_12".
        FirstTimeExperience(string.Format("google_login_fail_{0}", code));
    }

    /// <summary>
    /// Unlike the other GoogleLoginFail overloads, this one sends a retention event. The market and
    /// operating system go into the parameter, joined by an underscore, rather than into the name.
    /// </summary>
    public void GoogleLoginFail(string market)
    {
        var param = string.Format("{0}_{1}", market, SystemInfo.operatingSystem);
        Retention("google_login_fail", param);
    }

    public void GoogleLoginSuccess(string market)
    {
        // Both market and operating system go into the event name. Each combination therefore
        // appears as its own first-time event.
        FirstTimeExperience(string.Format("google_login_success_{0}_{1}", market, SystemInfo.operatingSystem));
    }

    public void GodLikeLoginBegin()
    {
        FirstTimeExperience("godlike_login_begin");
    }

    public void GodLikeLoginComplete()
    {
        FirstTimeExperience("godlike_login_complete");
    }

    public void GodLikeLoginFail()
    {
        FirstTimeExperience("godlike_login_fail");
    }

    /// <summary>
    /// Same scheme as the coded Google failure: a code of 3 yields "godlike_login_fail_3".
    /// </summary>
    public void GodLikeLoginFail(int code)
    {
        FirstTimeExperience(string.Format("godlike_login_fail_{0}", code));
    }

    public void PatchDownloadStart()
    {
        FirstTimeExperience("1stdn_begin");
    }

    public void PatchDownloadComplete()
    {
        FirstTimeExperience("1stdn_complete");
    }

    public void CharacterChoiceBegin()
    {
        FirstTimeExperience("char_choice_begin");
    }

    public void StartApplication()
    {
        FirstTimeExperience("start_application");
    }

    public void Logo()
    {
        FirstTimeExperience("logo");
    }

    public void Terms()
    {
        FirstTimeExperience("terms");
    }    

    /// <summary>
    /// The tutorial number becomes part of the name, so tutorial 2 gives "tuto_2_begin".
    /// TutorialComplete and TutorialSkip follow the same pattern.
    /// </summary>
    public void TutorialBegin(int tutorial)
    {
        FirstTimeExperience(string.Format("tuto_{0}_begin", tutorial));
    }

    public void TutorialComplete(int tutorial)
    {
        FirstTimeExperience(string.Format("tuto_{0}_complete", tutorial));
    }

    public void TutorialSkip(int tutorial)
    {
        FirstTimeExperience(string.Format("tuto_{0}_skip", tutorial));
    }

    /// <summary>
    /// Quest code 15 is reported as "tutorial_quest_15_complete", as a first-time event only.
    /// </summary>
    public void TutorialQuestComplete(int questCode)
    {
        string eventName = string.Format("tutorial_quest_{0}_complete", questCode);
        FirstTimeExperience(eventName);
    }

    /// <summary>
    /// Sent both as a first-time event and as a retention event under the same name. Most visit
    /// methods below do the same.
    /// </summary>
    public void VisitBlackMarket()
    {
        var eventName = "visit_blackmarket";
        FirstTimeExperience(eventName);
        Retention(eventName);
    }

    /// <summary>
    /// Parameter selection: team starts the value as "team". The switch then overrides it for 0
    /// ("team"), 2, 3 and 99 ("random"). Any other count keeps "team" when team is true, or falls
    /// back to the count's text. For example, (false, 4) gives "4" and (true, 4) gives "team".
    /// </summary>
    public void SocialBegin(bool team, int playerCount)
    {
        var eventName = "socialvs_begin";
        var param = (team) ? "team" : string.Empty;
        switch (playerCount)
        {
            case 0: param = "team"; break;
            case 2: param = "2"; break;
            case 3: param = "3"; break;
            case 99: param = "random"; break;
        }
        if (string.IsNullOrEmpty(param))
            param = playerCount.ToString();
        FirstTimeExperience(eventName, param);
        Retention(eventName, param);
    }

    /// <summary>
    /// Uses the same parameter rules as SocialBegin, so a begin event and its result event carry
    /// matching values.
    /// </summary>
    public void SocialResult(bool team, int playerCount)
    {
        var eventName = "socialvs_result";
        var param = (team) ? "team" : string.Empty;
        switch (playerCount)
        {
            case 0: param = "team"; break;
            case 2: param = "2"; break;
            case 3: param = "3"; break;
            case 99: param = "random"; break;
        }
        if (string.IsNullOrEmpty(param))
            param = playerCount.ToString();
        FirstTimeExperience(eventName, param);
        Retention(eventName, param);
    }

    public void DownloadPopUp()
    {
        FirstTimeExperience("loading_askdn");
    }

    public void DownloadOutOfStorageSpace()
    {
        FirstTimeExperience("download_storage_popup");
    }

    public void DownloadOutOfStorageReject()
    {
        FirstTimeExperience("download_storage_reject");
    }

    /// <summary>
    /// Retention only. The caller-supplied string is sent unchanged as the parameter.
    /// </summary>
    public void DeckEquipCharacter(string param)
    {
        var eventName = "char_equip";
        Retention(eventName, param);
    }

    public void DeckEquipOparts(string param)
    {
        var eventName = "ooparts_equip";
        Retention(eventName, param);
    }

    public void Loading()
    {
        FirstTimeExperience("loading");
    }

    public void VisitStoryBook()
    {
        var eventName = "visit_story_book";
        FirstTimeExperience(eventName);
        Retention(eventName);
    }

    public void Title()
    {
        var eventName = "title";
        FirstTimeExperience(eventName);
        Retention(eventName);
    }

    public void Login()
    {
        var eventName = "login";
        FirstTimeExperience(eventName);
        Retention(eventName);
    }

    /// <summary>
    /// First-time only. Unlike the other visit methods, no retention event is sent.
    /// </summary>
    public void VisitLobby()
    {
        var eventName = "visit_lobby";
        FirstTimeExperience(eventName);
    }

    public void VisitDice()
    {
        var eventName = "visit_dice";
        FirstTimeExperience(eventName);
        Retention(eventName);
    }

    public void VisitDeck()
    {
        var eventName = "visit_deck";
        FirstTimeExperience(eventName);
        Retention(eventName);
    }

    public void VisitShopNormal()
    {
        var eventName = "visit_shopnormal";
        FirstTimeExperience(eventName);
        Retention(eventName);
    }

    public void VisitShopGoods()
    {
        var eventName = "visit_goodsshop";
        FirstTimeExperience(eventName);
        Retention(eventName);
    }

    public void VisitHero()
    {
        var eventName = "visit_heromng";
        FirstTimeExperience(eventName);
        Retention(eventName);
    }

    public void NicknameBegin()
    {
        FirstTimeExperience("nickname_begin");
    }

    public void NicknameComplete()
    {
        FirstTimeExperience("nickname_complete");
    }

    public void VisitVersus()
    {
        var eventName = "visit_vs";
        FirstTimeExperience(eventName);
        Retention(eventName);
    }

    public void VisitChallenge()
    {
        var eventName = "visit_chall";
        FirstTimeExperience(eventName);
        Retention(eventName);
    }

    /// <summary>
    /// The dice index is sent as the parameter of both events, so dashboards can split purchases
    /// per dice.
    /// </summary>
    public void DiceBuy(int diceIndex)
    {
        var eventName = "dice_buy";
        var param = diceIndex.ToString();
        FirstTimeExperience(eventName, param);
        Retention(eventName, param);
    }

    public void DiceLevelUp(int diceIndex)
    {
        var eventName = "dice_lvup";
        var param = diceIndex.ToString();
        FirstTimeExperience(eventName, param);
        Retention(eventName, param);
    }

    public void HeroLevelup(int heroIndex)
    {
        var eventName = "hero_levelup";
        var param = heroIndex.ToString();
        FirstTimeExperience(eventName, param);
        Retention(eventName, param);
    }

    public void HeroUpgrade(int heroIndex)
    {
        // The event name is the literal "hero_upgade". Reports must query that exact spelling.
        var eventName = "hero_upgade";
        var param = heroIndex.ToString();
        FirstTimeExperience(eventName, param);
        Retention(eventName, param);
    }

    /// <summary>
    /// The first-time event carries no parameter, so it fires once regardless of winner count. Only
    /// the retention event records the count.
    /// </summary>
    public void ChallengeHeroBegin(int winnerCount)
    {
        var eventName = "chall_hero_begin";
        var param = winnerCount.ToString();
        FirstTimeExperience(eventName);
        Retention(eventName, param);
    }

    public void ChallengeOpartsBegin(int winnerCount)
    {
        var eventName = "chall_ooparts_begin";
        var param = winnerCount.ToString();
        FirstTimeExperience(eventName);
        Retention(eventName, param);
    }

    public void ChallengeCharBegin(int winnerCount)
    {
        var eventName = "chall_char_begin";
        var param = winnerCount.ToString();
        FirstTimeExperience(eventName);
        Retention(eventName, param);
    }

    public void ChallengeColaboBegin(int winnerCount)
    {
        var eventName = "chall_colabo_begin";
        var param = winnerCount.ToString();
        FirstTimeExperience(eventName);
        Retention(eventName, param);
    }

    public void SocialSendFriendRequest()
    {
        var eventName = "social_send_friendrequest";
        FirstTimeExperience(eventName);
        Retention(eventName);
    }

    public void SocialAcceptFriend()
    {
        var eventName = "social_accept_friend";
        FirstTimeExperience(eventName);
        Retention(eventName);
    }

    public void SocialRejectFriend()
    {
        var eventName = "social_reject_friend";
        FirstTimeExperience(eventName);
        Retention(eventName);
    }

    public void ChallengeHeroTry(int winnerCount)
    {
        var eventName = "chall_hero_try";
        var param = winnerCount.ToString();
        FirstTimeExperience(eventName);
        Retention(eventName, param);
    }

    /// <summary>
    /// Sends "chall_hero_try", the same name as ChallengeHeroTry. Continues and tries are
    /// indistinguishable in the reported data. The other Continue methods follow this pattern too.
    /// </summary>
    public void ChallengeHeroContinue(int winnerCount)
    {
        var eventName = "chall_hero_try";
        var param = winnerCount.ToString();
        FirstTimeExperience(eventName);
        Retention(eventName, param);
    }

    public void ChallengeOpartsTry(int winnerCount)
    {
        var eventName = "chall_ooparts_try";
        var param = winnerCount.ToString();
        FirstTimeExperience(eventName);
        Retention(eventName, param);
    }

    public void ChallengeOpartsContinue(int winnerCount)
    {
        var eventName = "chall_ooparts_try";
        var param = winnerCount.ToString();
        FirstTimeExperience(eventName);
        Retention(eventName, param);
    }

    public void ChallengeCharTry(int winnerCount)
    {
        var eventName = "chall_char_try";
        var param = winnerCount.ToString();
        FirstTimeExperience(eventName);
        Retention(eventName, param);
    }

    public void ChallengeCharContinue(int winnerCount)
    {
        var eventName = "chall_char_try";
        var param = winnerCount.ToString();
        FirstTimeExperience(eventName);
        Retention(eventName, param);
    }

    public void ChallengeColaboTry(int winnerCount)
    {
        var eventName = "chall_colabo_try";
        var param = winnerCount.ToString();
        FirstTimeExperience(eventName);
        Retention(eventName, param);
    }

    public void ChallengeColaboContinue(int winnerCount)
    {
        var eventName = "chall_colabo_try";
        var param = winnerCount.ToString();
        FirstTimeExperience(eventName);
        Retention(eventName, param);
    }

    /// <summary>
    /// Failures follow the Begin pattern: no parameter on the first-time event, and the winner
    /// count on retention.
    /// </summary>
    public void ChallengeHeroFail(int winnerCount)
    {
        var eventName = "chall_hero_fail";
        var param = winnerCount.ToString();
        FirstTimeExperience(eventName);
        Retention(eventName, param);
    }

    public void ChallengeOpartsFail(int winnerCount)
    {
        var eventName = "chall_ooparts_fail";
        var param = winnerCount.ToString();
        FirstTimeExperience(eventName);
        Retention(eventName, param);
    }

    public void ChallengeCharFail(int winnerCount)
    {
        var eventName = "chall_char_fail";
        var param = winnerCount.ToString();
        FirstTimeExperience(eventName);
        Retention(eventName, param);
    }

    public void ChallengeColaboFail(int winnerCount)
    {
        var eventName = "chall_colabo_fail";
        var param = winnerCount.ToString();
        FirstTimeExperience(eventName);
        Retention(eventName, param);
    }

    /// <summary>
    /// The adventure index is the parameter. ExploreHistoric and ExploreTime differ only in the
    /// event name.
    /// </summary>
    public void ExploreSpace(int adventureIndex)
    {
        var eventName = "explore_space";
        var param = adventureIndex.ToString();
        FirstTimeExperience(eventName, param);
        Retention(eventName, param);
    }

    public void ExploreHistoric(int adventureIndex)
    {
        var eventName = "explore_historic";
        var param = adventureIndex.ToString();
        FirstTimeExperience(eventName, param);
        Retention(eventName, param);
    }

    public void ExploreTime(int adventureIndex)
    {
        var eventName = "explore_time";
        var param = adventureIndex.ToString();
        FirstTimeExperience(eventName, param);
        Retention(eventName, param);
    }

    public void GachaCharacter(int productIndex)
    {
        var eventName = "buy_gacha_char";
        var param = productIndex.ToString();
        FirstTimeExperience(eventName, param);
        Retention(eventName, param);
    }

    public void GachaOparts(int productIndex)
    {
        var eventName = "buy_gacha_ooparts";
        var param = productIndex.ToString();
        FirstTimeExperience(eventName, param);
        Retention(eventName, param);
    }

    public void BuyGold(int productIndex)
    {
        var eventName = "buy_gold";
        var param = productIndex.ToString();
        FirstTimeExperience(eventName, param);
        Retention(eventName, param);
    }

    public void BuyBalloon(int productIndex)
    {
        var eventName = "buy_balloon";
        var param = productIndex.ToString();
        FirstTimeExperience(eventName, param);
        Retention(eventName, param);
    }

    public void BuyGem(int productIndex)
    {
        var eventName = "buy_gem";
        var param = productIndex.ToString();
        FirstTimeExperience(eventName, param);
        Retention(eventName, param);
    }

    /// <summary>
    /// Reported as "char_lvup" with only the hero index as the parameter.
    /// </summary>
    public void HeroBuildUp(int grade, int heroIndex)
    {
        var eventName = "char_lvup";
        var param = heroIndex.ToString();
        FirstTimeExperience(eventName, param);
        Retention(eventName, param);
    }

    /// <summary>
    /// Looks up the card through TableMGR, passing true as the second argument. If the lookup
    /// returns null, the method returns without sending anything. The parameter is the card's grade
    /// converted to text by CharacterGradeConverter, not the character index.
    /// </summary>
    public void HeroCompose(int charIndex)
    {
        var charCard = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(charIndex, true);
        if (charCard == null)
            return;
        var eventName = "char_synth";
        var param = SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCard.Grade);
        FirstTimeExperience(eventName, param);
        Retention(eventName, param);
    }

    /// <summary>
    /// Reported as "ooparts_lvup" with only the ooparts index as the parameter.
    /// </summary>
    public void OpartsBuildUp(int opartsIndex, int grade)
    {
        var eventName = "ooparts_lvup";
        var param = opartsIndex.ToString();
        FirstTimeExperience(eventName, param);
        Retention(eventName, param);
    }

    public void OpartsCompose(int opartsIndex)
    {
        var eventName = "ooparts_synth";
        var param = opartsIndex.ToString();
        FirstTimeExperience(eventName, param);
        Retention(eventName, param);
    }

    public void HeroGet(int heroIndex)
    {
        var eventName = "hero_get";
        var param = heroIndex.ToString();
        FirstTimeExperience(eventName, param);
        Retention(eventName, param);
    }

    /// <summary>
    /// Chapter and stage go into the name, and the star count is the parameter. For example, (2, 5,
    /// 3) gives "story_2_5_begin" with "3".
    /// </summary>
    public void StoryBegin(int chapter, int stage, int starCount)
    {
        var eventName = string.Format("story_{0}_{1}_begin", chapter, stage);
        var param = starCount.ToString();
        FirstTimeExperience(eventName, param);
        Retention(eventName, param);
    }

    public void StoryClear(int chapter, int stage, int starCount)
    {
        var eventName = string.Format("story_{0}_{1}_clear", chapter, stage);
        var param = starCount.ToString();
        FirstTimeExperience(eventName, param);
        Retention(eventName, param);
    }

    /// <summary>
    /// The parameter starts as the count's text, then the switch replaces 0 with "team" and 99 with
    /// "random". Cases 2 and 3 produce the same text the default would. There is no team flag here,
    /// unlike SocialBegin. For example, arena 5 with 4 users gives "arena_5_try" and "4".
    /// </summary>
    public void ArenaTry(int arena, int userCount)
    {
        var eventName = string.Format("arena_{0}_try", arena);
        var param = userCount.ToString();
        switch (userCount)
        {
            case 0: param = "team"; break;
            case 2: param = "2"; break;
            case 3: param = "3"; break;
            case 99: param = "random"; break;
        }
        FirstTimeExperience(eventName, param);
        Retention(eventName, param);
    }

    /// <summary>
    /// Same name pattern and parameter mapping as ArenaTry, with a "fail" suffix.
    /// </summary>
    public void ArenaFail(int arena, int userCount)
    {
        var eventName = string.Format("arena_{0}_fail", arena);
        var param = userCount.ToString();
        switch (userCount)
        {
            case 0: param = "team"; break;
            case 2: param = "2"; break;
            case 3: param = "3"; break;
            case 99: param = "random"; break;
        }
        FirstTimeExperience(eventName, param);
        Retention(eventName, param);
    }

    /// <summary>
    /// Same mapping, with a "cancel" suffix.
    /// </summary>
    public void ArenaCancel(int arena, int userCount)
    {
        var eventName = string.Format("arena_{0}_cancel", arena);
        var param = userCount.ToString();
        switch (userCount)
        {
            case 0: param = "team"; break;
            case 2: param = "2"; break;
            case 3: param = "3"; break;
            case 99: param = "random"; break;
        }
        FirstTimeExperience(eventName, param);
        Retention(eventName, param);
    }

    /// <summary>
    /// Same mapping, with a "begin" suffix.
    /// </summary>
    public void ArenaBegin(int arena, int userCount)
    {
        var eventName = string.Format("arena_{0}_begin", arena);
        var param = userCount.ToString();
        switch (userCount)
        {
            case 0: param = "team"; break;
            case 2: param = "2"; break;
            case 3: param = "3"; break;
            case 99: param = "random"; break;
        }
        FirstTimeExperience(eventName, param);
        Retention(eventName, param);
    }

    /// <summary>
    /// Arena number in the name, and "win" or "lose" as the parameter. For example, arena 1 with a
    /// loss gives "arena_1_result" and "lose".
    /// </summary>
    public void ArenaResult(int arena, bool winner)
    {
        var eventName = string.Format("arena_{0}_result", arena);
        var param = (winner) ? "win" : "lose";
        FirstTimeExperience(eventName, param);
        Retention(eventName, param);
    }

    /// <summary>
    /// Requires UserAccount to hold a current challenge whose kind index resolves in TableMGR. If
    /// the lookup returns null, nothing is sent. The lookup result is used only as this guard.
    /// Dispatch then compares ChallengeType by exact string. Any value other than the four listed
    /// sends no event.
    /// </summary>
    public void ChallengeResult(bool winner)
    {
        var challInfo = SingletonGO<TableMGR>.Instance.ChallengeKindInfoData.FindFromChallengeKindIndex(SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeKindIndex);
        if (challInfo == null)
            return;
        if (SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeType.Equals("CHALL_HERO"))
        {
            ChallengeHeroResult(winner);
        }
        else if (SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeType.Equals("CHALL_OOPARTS"))
        {
            ChallengeOpartsResult(winner);
        }
        else if (SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeType.Equals("CHALL_CHAR"))
        {
            ChallengeCharacterResult(winner);
        }
        else if (SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeType.Equals("CHALL_COLABO"))
        {
            ChallengeColaboResult(winner);
        }
    }

    private void ChallengeHeroResult(bool winner)
    {
        var eventName = "chall_hero_result";
        var param = (winner) ? "win" : "lose";
        FirstTimeExperience(eventName, param);
        Retention(eventName, param);
    }

    /// <summary>
    /// The name here is "chall_oparts_result", while the try, begin and fail events use
    /// "chall_ooparts_". Result queries must use this exact spelling.
    /// </summary>
    private void ChallengeOpartsResult(bool winner)
    {
        var eventName = "chall_oparts_result";
        var param = (winner) ? "win" : "lose";
        FirstTimeExperience(eventName, param);
        Retention(eventName, param);
    }

    private void ChallengeCharacterResult(bool winner)
    {
        var eventName = "chall_char_result";
        var param = (winner) ? "win" : "lose";
        FirstTimeExperience(eventName, param);
        Retention(eventName, param);
    }

    private void ChallengeColaboResult(bool winner)
    {
        var eventName = "chall_colabo_result";
        var param = (winner) ? "win" : "lose";
        FirstTimeExperience(eventName, param);
        Retention(eventName, param);
    }

    /// <summary>
    /// Picks the largest threshold that target reaches. For example, 250 gives 200, producing
    /// "vs_200_times", and 15000 gives 15000. Anything below 3, including 0 and negatives, falls to
    /// bucket 1.
    /// </summary>
    public void ArenaPlayCount(long target)
    {
        var bucket = 1;
        if (target >= 99999)
            bucket = 99999;
        else if (target >= 15000)
            bucket = 15000;
        else if (target >= 1000)
            bucket = 1000;
        else if (target >= 700)
            bucket = 700;
        else if (target >= 400)
            bucket = 400;
        else if (target >= 200)
            bucket = 200;
        else if (target >= 100)
            bucket = 100;
        else if (target >= 70)
            bucket = 70;
        else if (target >= 40)
            bucket = 40;
        else if (target >= 30)
            bucket = 30;
        else if (target >= 20)
            bucket = 20;
        else if (target >= 10)
            bucket = 10;
        else if (target >= 5)
            bucket = 5;
        else if (target >= 3)
            bucket = 3;

        var key = string.Format("vs_{0}_times", bucket);
        // Only this method sets a cohort. It writes COHORT_1, so each call replaces the previously
        // reported bucket.
        SetCustomCohort(key);
    }

    public void BeginChestOpening()
    {
        var eventName = "begin_chest_opening";
        FirstTimeExperience(eventName);
        Retention(eventName);
    }

    /// <summary>
    /// Maps the chest reward mode to a fixed parameter string. Any enum value not listed is
    /// reported as "invalid" rather than being skipped.
    /// </summary>
    public void RewardFromChest(AnalyticsManager.eBattleChestRewardMode mode)
    {
        var eventName = "reward_from_chest";
        var param = string.Empty;
        switch (mode)
        {
            case AnalyticsManager.eBattleChestRewardMode.WaitingTime:
                param = "waiting_time";
                break;
            case AnalyticsManager.eBattleChestRewardMode.Gem:
                param = "gem";
                break;
            case AnalyticsManager.eBattleChestRewardMode.Key:
                param = "key";
                break;
            default:
                param = "invalid";
                break;
        }
        FirstTimeExperience(eventName, param);
        Retention(eventName, param);
    }
    #endregion

    /// <summary>
    /// Installed as the plugin's deep link handler by SetUserId. The same raw string is parsed once
    /// for each subscribed callback. A parse failure or an exception thrown by the first callback
    /// is caught and logged as a warning. In that case the Naver callback is skipped for that link.
    /// </summary>
    void LiveOpsPopupSetPopupLinkListenerCalled(string deepLink)
    {
        Debug.LogWarningFormat("LiveOpsPopupSetPopupLinkListenerCalled ==> {0}", deepLink);
        try
        {
            if (OnLiveOpsDeepLinkCallback != null)
            {
                LastDeepLink = JsonUtility.FromJson<DeepLinkResult>(deepLink);
                OnLiveOpsDeepLinkCallback(string.Empty, LastDeepLink);
            }

            if (OnLiveOpsNaverLinkCallback != null)
            {
                LastNaverLink = JsonUtility.FromJson<NaverLinkResult>(deepLink);
                OnLiveOpsNaverLinkCallback(string.Empty, LastNaverLink);
            }
        }
        catch (System.Exception e)
        {
            Debug.LogWarning(e);
        }
    }

    #region Session, Status

    /// <summary>
    /// Order matters: InitPlugin runs before any Common call, then startApplication, then
    /// startSession.
    /// </summary>
    void InitializePlugin()
    {
        IgaworksUnityPluginAOS.InitPlugin(); //플러그인 초기화            
        StartPlugin();
        StartSession();
    }

    void StartSession()
    {
        Debug.Log("Igaworks StartSession");
        IgaworksUnityPluginAOS.Common.startSession();
    }

    void EndSession()
    {
        Debug.Log("Igaworks EndSession");
        IgaworksUnityPluginAOS.Common.endSession();
    }

    void StartPlugin()
    {
        IgaworksUnityPluginAOS.Common.startApplication();
    }

	/// <summary>
	/// Reached only through OnApplicationPause after initialization. It closes the plugin session
	/// while the app is in the background.
	/// </summary>
	void OnPause()
	{
        //씬 전환시 씬 갯수만큼 세션 카운트 증가시키고 싶은 경우 -> endSession 팔요
        EndSession();
    }

	/// <summary>
	/// Reopens the session and then calls LiveOps.resume, in that order.
	/// </summary>
	void OnResume()
	{
        //씬 전환시 씬 갯수만큼 세션 카운트 증가시키고 싶은 경우 -> startSession 필요
		StartSession();
        IgaworksUnityPluginAOS.LiveOps.resume();
    }

    /// <summary>
    /// Sets the user id for analytics, initializes LiveOps with the same id, and then assigns the
    /// deep link handler. Assignment replaces any handler previously stored on the plugin. Deep
    /// links are routed here only after this call.
    /// </summary>
    public void SetUserId(string userId)
    {
        IgaworksUnityPluginAOS.Common.setUserId(userId);
        IgaworksUnityPluginAOS.LiveOps.initialize(userId);
        IgaworksUnityPluginAOS.OnReceiveDeeplinkData = LiveOpsPopupSetPopupLinkListenerCalled;
    }

    #endregion

    #region Event
    /// <summary>
    /// Each send is logged twice around the plugin call: once as plain text and once as a
    /// cyan-coloured warning. There is no IsLive or initialized check here.
    /// </summary>
    public void FirstTimeExperience(string name)
    {
        Debug.Log("FirstTimeExperience ==> Name : " + name);
        IgaworksUnityPluginAOS.Adbrix.firstTimeExperience(name);
        Debug.LogWarning(string.Format("<color=cyan>FirstTimeExperience</color> ==> Name : {0}", name));
    }

    /// <summary>
    /// Same as the name-only overload, with the parameter forwarded to the plugin and included in
    /// both log lines.
    /// </summary>
    public void FirstTimeExperience(string name, string param)
    {
        Debug.Log("FirstTimeExperience ==> Name : " + name + ", Param : " + param);
        IgaworksUnityPluginAOS.Adbrix.firstTimeExperience(name, param);
        Debug.LogWarning(string.Format("<color=cyan>FirstTimeExperience</color> ==> Name : {0}, Param : {1}", name, param));
    }

    /// <summary>
    /// Mirrors FirstTimeExperience but calls the plugin's retention method, logging before and
    /// after.
    /// </summary>
    public void Retention(string name)
    {
        Debug.Log("Retention ==> Name : " + name);
        IgaworksUnityPluginAOS.Adbrix.retention(name);
        Debug.LogWarning(string.Format("<color=cyan>Retention</color> ==> Name : {0}", name));
    }

    public void Retention(string name, string param)
    {
        Debug.Log("Retention ==> Name : " + name + ", Param : " + param);
        IgaworksUnityPluginAOS.Adbrix.retention(name, param);
        Debug.LogWarning(string.Format("<color=cyan>Retention</color> ==> Name : {0}, Param : {1}", name, param));
    }

    /// <summary>
    /// Always targets COHORT_1. Any cohort string passed here overwrites the value set by
    /// ArenaPlayCount.
    /// </summary>
    public void SetCustomCohort(string cohort)
    {
        Debug.Log("SetCustomCohort ==> Variable : " + IgaworksUnityPluginAOS.CohortVariable.COHORT_1.ToString() + ", Cohort : " + cohort);
        IgaworksUnityPluginAOS.Adbrix.setCustomCohort(IgaworksUnityPluginAOS.CohortVariable.COHORT_1, cohort);
    }
    #endregion

    #region Liveops
    //adbrix 자체 팝업
    public void ShowPopUp(string spaceKey)
    {
        // Assigns, rather than adds, the plugin's resource callback. A later ShowPopUp replaces
        // it, so only the most recent spaceKey is shown when a successful result arrives. On
        // failure the popup is not shown and only the warning is logged.
        IgaworksUnityPluginAOS.OnRequestPopupResource = (bool isSuccess) =>
        {
            Debug.LogWarning("OnRequestPopupResource ==> " + isSuccess);
            if (isSuccess)
            {
                IgaworksUnityPluginAOS.LiveOps.showPopUp(spaceKey);
            }
        };
        // Requested after the handler is in place, so the result cannot arrive before there is
        // code to receive it.
        IgaworksUnityPluginAOS.LiveOps.requestPopupResource();

        // Logged right after the request, before the resource result comes back. It does not
        // confirm that the popup appeared.
        Debug.LogWarningFormat("ShowPopUp: <color=green>{0}</color>", spaceKey);
        
    }

    /// <summary>
    /// Integer variant of the targeting data. It logs the same line before and after the plugin
    /// call.
    /// </summary>
    public void SetTargetingData(string userGroup, int userData)
    {
        Debug.LogWarningFormat("SetTargetingData: <color=green>UserGroup==> {0}, UserData==> {1}</color>", userGroup, userData);        
        IgaworksUnityPluginAOS.LiveOps.setTargetingData(userGroup, userData);
        Debug.LogWarningFormat("SetTargetingData: <color=green>UserGroup==> {0}, UserData==> {1}</color>", userGroup, userData);        
    }

    /// <summary>
    /// String variant, with the same double logging.
    /// </summary>
    public void SetTargetingData(string userGroup, string userData)
    {
        Debug.LogWarningFormat("SetTargetingData: <color=green>UserGroup==> {0}, UserData==> {1}</color>", userGroup, userData);
        IgaworksUnityPluginAOS.LiveOps.setTargetingData(userGroup, userData);
        Debug.LogWarningFormat("SetTargetingData: <color=green>UserGroup==> {0}, UserData==> {1}</color>", userGroup, userData);
    }

    /// <summary>
    /// Calls the plugin's destroyPopup with no arguments. DestoryAllPopUps below calls
    /// destroyAllPopups instead.
    /// </summary>
    public void DestoryPopUp()
    {
        IgaworksUnityPluginAOS.LiveOps.destroyPopup();
    }

    public void DestoryAllPopUps()
    {
        IgaworksUnityPluginAOS.LiveOps.destroyAllPopups();
    }

    /// <summary>
    /// Sets the targeting data.
    /// </summary>
    /// <param name="userGroup">유저 그룹 이름</param>
    /// <param name="userData">유저 타겟팅 데이터</param>
    public void SetTargetingData(string userGroup, bool userData)
    {
        // Unlike the int and string overloads, this bool overload logs only before the plugin
        // call.
        Debug.LogWarningFormat("SetTargetingData: <color=green>UserGroup==> {0}, UserData==> {1}</color>", userGroup, userData);        
        IgaworksUnityPluginAOS.LiveOps.setTargetingData(userGroup, userData);
    }
    #endregion

    /// <summary>
    /// Unity sends this when the app loses or regains focus. Before initialization it does nothing,
    /// so no session call can precede InitPlugin.
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        if (initialized == false)
            return;

        if (pause)
            OnPause();
        else
            OnResume();
    }

    /// <summary>
    /// Closes the session before handing quit handling to the base class. If initialization never
    /// finished, the method returns early and the base handler is not called.
    /// </summary>
    protected override void OnApplicationQuit()
    {
        if (initialized == false)
            return;

        EndSession();
        base.OnApplicationQuit();
    }
}
