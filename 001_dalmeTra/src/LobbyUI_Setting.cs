/*
 * Drives the lobby settings popup. When the view is filled, each stored option is read from Config
 * into its toggle group, and a click handler is wired that writes the user's choice back to Config
 * and applies it only when the value changed. The same pass lays out the account section by
 * service target and login type. The view also offers logout, account deletion, login linking,
 * language change, web pages, clipboard copies and a tutorial load, most of them behind a confirm
 * popup. The back key saves settings to the server and closes the view only on success. Login
 * linking is a chain of callbacks (SwitchingAccount, CheckAccount, ChangeAccount) that share
 * ChangeAccountType and NewId and block UI input between steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using dalmeTra.BlueMarbleM.Client;
using dalmeTra.BlueMarbleM.Client.Global;
using dalmeTra.BlueMarbleM.Client.UI;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityHelper;
using UnityHelper.AssetBundles;

/// <summary>
/// The ViewController hooks used here are OnCreate, CreateContents, DestroyContents, OnResume and
/// BackButton; Start comes from Unity and only adjusts layout.
/// </summary>
public class LobbyUI_Setting : ViewController
{
	/// <summary>
	/// Each ToggleManager is a group whose info array holds the option toggles; in the two-option
	/// groups, index 0 and 1 stand for stored values 0 and 1 (see SetConfig(ToggleManager, int)).
	/// </summary>
	[SerializeField] public ToggleManager BGMToggle;
	
	[SerializeField] public ToggleManager FXVoiceToggle;

    /// <summary>
    /// The resolution and frame-rate groups have three options and map to stored values 1 to 3, one
    /// higher than the toggle index.
    /// </summary>
    [SerializeField] public ToggleManager ResolutionToggle;

    [SerializeField] public ToggleManager TargetFrameRateToggle;

    [SerializeField] public ToggleManager RatioToggle;

    [SerializeField] public ToggleManager ZoomToggle;

    [SerializeField] public ToggleManager VibrateToggle;

    [SerializeField] public ToggleManager HeroSummonTipToggle;

    [SerializeField] public ToggleManager DiceCritcalTipToggle;
    
    [SerializeField] public ToggleManager FriendInvateToggle;

    [SerializeField] public ToggleManager FriendProfileToggle;

    [SerializeField] public ToggleManager FriendBalloonToggle;

    [SerializeField] public ToggleManager FriendPvpToggle;

    [SerializeField] public ToggleManager FriendRematch;

    [SerializeField] public ToggleManager FriendTeam;

    [SerializeField] public ToggleManager PushToggle;

    [SerializeField] public ToggleManager NightPushToggle;

    [SerializeField] public ToggleManager SleepOnToggle;

    [SerializeField] public UIChangeLanguage ChangeLanguage;

    [SerializeField] public UILabel LVersion;

    [SerializeField] public UILabel LUserID;

    /// <summary>
    /// Index 0 is always shown, and indexes 1 and 2 only when the user has coupons, so the list
    /// needs at least three entries.
    /// </summary>
    [SerializeField] public List<GameObject> SortList;

    /// <summary>
    /// Serializable block of account-section widgets, edited as one group in the inspector.
    /// SetConfig picks either its Google or its Godlike members according to the service target.
    /// </summary>
    [System.Serializable]
    public class ChangeAccount
    {
        public UILabel CurrentNickName;

        public GameObject GuestObj;

        public GameObject GoogleObj;

        public GameObject FacebookObj;

        public GameObject GodlikeObj;

        /// <summary>
        /// These colliders make the link buttons clickable; SetConfig disables the one that belongs
        /// to the login already in use.
        /// </summary>
        public BoxCollider GoogleCol;

        public BoxCollider GodlikeCol;

        public UILabel GoogleLabel;

        public BoxCollider FacebookCol;

        public UILabel FacebookLabel;

        public GameObject ChangeGoogleObj;

        public GameObject ChangeFacebookObj;

        public GameObject ChangeGodlikeObj;
        
        public UILabel DescLabel;

        public Transform ChangeTransform;

        public UIGrid ChangeAccountGrid;
    }

    [SerializeField] public ChangeAccount ChangeAccountObjData;

    [Header("Account")]
    [SerializeField] public UIGrid LogOutGrid;
    [SerializeField] public Transform LogOutObj;
    [SerializeField] public GameObject LeaveObj;
    [SerializeField] public GameObject QuestionObj;
    [SerializeField] public Transform TutorialObj;

    /// <summary>
    /// Sent by SendSetting. It holds the local time when night push was switched on in this view,
    /// and stays empty when night push was switched off or never touched here.
    /// </summary>
    private string nightPushTime = string.Empty;

    /// <summary>
    /// Target login of a link in progress. It is set when the confirm is accepted and read by every
    /// later callback of the chain.
    /// </summary>
    NetworkCommon.AccountType ChangeAccountType = NetworkCommon.AccountType.UNKNOWN;

    /// <summary>
    /// ID reported by the target login provider, kept so that CheckAccount and ChangeAccount send
    /// the same value.
    /// </summary>
    string NewId = string.Empty;

    /// <summary>
    /// Uses a throwaway TextEditor as a bridge to the system clipboard: get pastes into it and
    /// returns its text, while set fills it, focuses it and copies.
    /// </summary>
    public string clipboard
    {
        get
        {
            var te = new TextEditor();
            te.Paste();
            return te.text;
        }
        set
        {
            TextEditor te = new TextEditor();
            te.text = value;
            te.OnFocus();
            te.Copy();
        }
    }

    void Start()
    {
        // Keeps the lobby top menu three depth levels below this panel; the same call runs on
        // OnResume and after each confirm popup opened here.
        LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 3);

        // On the Thailand target, the leave and question entries are hidden, logout moves to the
        // local origin and tutorial takes the question entry's position before the grid is laid
        // out again.
        if (AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.Thailand)
        {
            LogOutObj.localPosition = Vector3.zero;
            LeaveObj.SetActive(false);
            QuestionObj.SetActive(false);
            TutorialObj.transform.localPosition = QuestionObj.transform.localPosition;
            LogOutGrid.Reposition();
        }

        // Runs after the Thailand layout, so the tutorial entry is hidden on any target whenever
        // in-game tutorials are off.
        if(SingletonGO<AppMGR>.Instance.UseInGameTutorial == false)
        {
            TutorialObj.gameObject.SetActive(false);
        }
    }

    public override void OnResume()
    {
        LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 3);
    }

    public override void OnCreate(string assetName)
    {
        base.OnCreate(assetName);

        // Requests the LinkOption live-operation popup each time the view is created.
        IGAWorksManager.Instance.ShowPopUp(IGAWorksManager.LiveOperation.LinkOption);
    }

    public override void CreateContents()
    {
        // Back is enabled here; the logout and account-link flows turn it off while their requests
        // are pending.
        AllowBackKey = true;

        LVersion.text = AppSettings.Instance.DisplayVersionString;
        // The ID is written as text so the copy button can read it straight from the label.
        LUserID.text = string.Format("{0}", SingletonGO<UserAccount>.Instance.UserInfo.UserId);
        SetConfig();

        // SortList[0] is unconditional, while SortList[1] and SortList[2] follow the coupon count,
        // so their state is reset on every fill.
        SortList[0].SetActive(true);

        if (SingletonGO<UserAccount>.Instance.UserGameSetting.coupon > 0)
        {
            SortList[1].SetActive(true);
            SortList[2].SetActive(true);
        }
        else
        {
            SortList[1].SetActive(false);
            SortList[2].SetActive(false);
        }

        // Reports the opening of the settings popup to the analytics manager.
        UnityHelper.MonoSingleton< AnalyticsManager >.Instance.SettingPopUp();
    }

   
    public override void DestroyContents()
    {
    }

    /// <summary>
    /// Back does not close the view by itself: it sends the settings, and the close happens in
    /// SettingResponse. While AllowBackKey is false during account requests, the key is ignored.
    /// </summary>
    protected override void BackButton()
    {
        if (AllowBackKey == false)
            return;

        SendSetting();
    }

    /// <summary>
    /// Public so a button can use the same save-and-close path; nightPushTime travels with the
    /// request.
    /// </summary>
    public void SendSetting()
    {
        WebRequest.GameSetting(nightPushTime, SettingResponse);
    }

    /// <summary>
    /// Removes this view only on success. On failure the view stays open, with every choice already
    /// written to Config, so pressing back again resends.
    /// </summary>
    private void SettingResponse(WebResponse.ResponseData response)
    {
        if (response.Success)
        {
            SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);
        }
    }

    /// <summary>
    /// Reads every stored option once into locals, sets each toggle group from it and only then
    /// adds that group's handler. After that it builds the language row and the account section.
    /// </summary>
    void SetConfig()
    {
        int resolution = Config.Resolution;
        int targetFrameRate = Config.TargetFrameRate;
        int zoom = Config.Zoom;
        int backMusicVolume = Config.BackgroundVolume;
        // FXVoiceVolume is cast to int here and in its handler, so only whole values map onto a
        // toggle index.
        int fxVoiceVolume = (int)Config.FXVoiceVolume;
        int vibrate = Config.Vibrate;
        int heroSummon = Config.IngameEffect;
        int ShowDiceCritical = Config.ShowDiceCri;
        int push = Config.Push;
        int nightPush = Config.NightPush;
        int friendInvate = Config.friendInvate;
        int friendProfile = Config.friendProfile;
        int friendBalloon = Config.friendBalloon;
        int friendPvp = Config.friendPvp;
        int sleepOn = Config.sleepOn;
        int ratio = Config.ratio;
        int RematchInvite = Config.RematchInvite;
        int TeamInvite = Config.TeamInvite;

        SetConfig(BGMToggle, backMusicVolume);
        BGMToggle.AddEvent(OnClickBGMChange);

        SetConfig(FXVoiceToggle, fxVoiceVolume);
        FXVoiceToggle.AddEvent(OnClickFXVoiceChange);

        // Stored resolution is 1-based. Example: Resolution 2 checks i = 1 and unchecks 0 and 2; a
        // stored 0 matches no index and leaves all three unchecked.
        for (int i = 0; i < ResolutionToggle.info.Length; i++)
        {
            bool isCheck = resolution - 1 == i ? true : false;
            ResolutionToggle.Set(i, isCheck);
        }
        ResolutionToggle.AddEvent(OnClickResolutionChange);

        // Same 1-based mapping as resolution: TargetFrameRate 3 checks the last of three toggles.
        for (int i = 0; i < TargetFrameRateToggle.info.Length; i++)
        {
            bool isCheck = targetFrameRate - 1 == i ? true : false;
            TargetFrameRateToggle.Set(i, isCheck);
        }
        TargetFrameRateToggle.AddEvent(OnClickChangeTargetFrameRate);

        SetConfig(RatioToggle, ratio);
        RatioToggle.AddEvent(OnClickRatioChange);

        SetConfig(ZoomToggle, zoom);
        ZoomToggle.AddEvent(OnClickZoomChange);

        SetConfig(VibrateToggle, vibrate);
        VibrateToggle.AddEvent(OnClickVibrateChange);

        SetConfig(HeroSummonTipToggle, heroSummon);
        HeroSummonTipToggle.AddEvent(OnClickHeroSummonChange);

        SetConfig(DiceCritcalTipToggle, ShowDiceCritical);
        DiceCritcalTipToggle.AddEvent(OnClickDiceCriticalChange);

        SetConfig(FriendInvateToggle, friendInvate);
        FriendInvateToggle.AddEvent(OnClickFriendInviteChange);

        SetConfig(FriendProfileToggle, friendProfile);
        FriendProfileToggle.AddEvent(OnClickFriendProfileChange);

        SetConfig(FriendBalloonToggle, friendBalloon);
        FriendBalloonToggle.AddEvent(OnClickFriendBalloonChange);

        SetConfig(FriendPvpToggle, friendPvp);
        FriendPvpToggle.AddEvent(OnClickFriendPvpChange);
        
        SetConfig(FriendRematch, RematchInvite);
        FriendRematch.AddEvent(OnClickFriendRematchChange);
        
        SetConfig(FriendTeam, TeamInvite);
        FriendTeam.AddEvent(OnClickFriendTeamChange);

        SetConfig(PushToggle, push);
        PushToggle.AddEvent(OnClickPushChange);

        SetConfig(SleepOnToggle, sleepOn);
        SleepOnToggle.AddEvent(OnClickSleepOnChange);

        SetConfig(NightPushToggle, nightPush);
        NightPushToggle.AddEvent(OnClickNightPushChange);

        // The language selector gets a reference to this view. On the Korea target, its child
        // named alternativeLanguage is hidden if it exists.
        ChangeLanguage.Initialize(this);
        if (AppSettings.Instance.ServiceTarget == dalmeTra.BlueMarbleM.Client.AppSettings.eServiceTarget.Korea)
        {
            var lobbySetting = ChangeLanguage.gameObject;
            var alternativeLang = lobbySetting.FindFromName("alternativeLanguage");
            if (alternativeLang != null)
            {
                alternativeLang.SetActive(false);
            }
        }

        ChangeAccountObjData.CurrentNickName.text = SingletonGO<UserAccount>.Instance.UserInfo.NickName;

        // GoogleObj, GPGSObj and ChangeGPGSObj alias either the Google or the Godlike widgets, and
        // thLoginType holds the matching display name, so the code below serves both targets
        // unchanged.
        BoxCollider GoogleObj = null;
        GameObject GPGSObj;
        GameObject ChangeGPGSObj;
        string thLoginType = string.Empty;

        if (AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.Thailand)
        {
            thLoginType = "Godlike Play";
            GoogleObj = ChangeAccountObjData.GodlikeCol;
            GPGSObj = ChangeAccountObjData.GodlikeObj;
            ChangeGPGSObj = ChangeAccountObjData.ChangeGodlikeObj;

            ChangeAccountObjData.ChangeGoogleObj.SetActive(false);
            ChangeAccountObjData.ChangeGodlikeObj.SetActive(true);
        }
        else
        {
            thLoginType = "Google Play";
            GoogleObj = ChangeAccountObjData.GoogleCol;
            GPGSObj = ChangeAccountObjData.GoogleObj;
            ChangeGPGSObj = ChangeAccountObjData.ChangeGoogleObj;

            ChangeAccountObjData.ChangeGoogleObj.SetActive(true);
            ChangeAccountObjData.ChangeGodlikeObj.SetActive(false);
        }


        // A count of zero means no link has been made yet. The login in use gets its marker shown
        // and its collider disabled, while the other login stays clickable. Example: a FACEBOOK
        // login enables the Google-side collider, disables FacebookCol, formats string 115 with
        // the platform name for the Google label and 116 with "Facebook" for the Facebook label.
        if(SingletonGO<UserAccount>.Instance.UserGameSetting.changeAccountCnt == 0)
        {
            switch(SingletonGO<UserAccount>.Instance.UserLogin.LoginType)
            {
                // A guest (device) login can link either provider, so both colliders are on and
                // both labels use string 115.
                case NetworkCommon.AccountType.DEVICE:

                    ChangeAccountObjData.GuestObj.SetActive(true);
                    GoogleObj.enabled = true;
                    ChangeAccountObjData.FacebookCol.enabled = true;
                    ChangeAccountObjData.GoogleLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(STR_CATEGORY.SC_MISC, 115), thLoginType);
                    ChangeAccountObjData.FacebookLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(STR_CATEGORY.SC_MISC, 115), "Facebook");
                    ChangeAccountObjData.DescLabel.text = SingletonGO<StrMGR>.Instance.GetString(STR_CATEGORY.SC_MISC,112);
                    break;

                case NetworkCommon.AccountType.GOOGLE:
                case NetworkCommon.AccountType.GODLIKE:
                // China_MJ shares the Google/Godlike marker and collider with the two cases above.
                case NetworkCommon.AccountType.China_MJ:

                    GPGSObj.SetActive(true);                    
                    GoogleObj.enabled = false;
                    ChangeAccountObjData.FacebookCol.enabled = true;
                    ChangeAccountObjData.GoogleLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(STR_CATEGORY.SC_MISC, 116), thLoginType);
                    ChangeAccountObjData.FacebookLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(STR_CATEGORY.SC_MISC, 115), "Facebook");
                    ChangeAccountObjData.DescLabel.text = SingletonGO<StrMGR>.Instance.GetString(STR_CATEGORY.SC_MISC,113);
                    break;
                    
                case NetworkCommon.AccountType.FACEBOOK:

                    ChangeAccountObjData.FacebookObj.SetActive(true);                    
                    GoogleObj.enabled = true;
                    ChangeAccountObjData.FacebookCol.enabled = false;
                    ChangeAccountObjData.GoogleLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(STR_CATEGORY.SC_MISC, 115), thLoginType);
                    ChangeAccountObjData.FacebookLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(STR_CATEGORY.SC_MISC, 116), "Facebook");
                    ChangeAccountObjData.DescLabel.text = SingletonGO<StrMGR>.Instance.GetString(STR_CATEGORY.SC_MISC,113);
                    break;
            }
        }
        else
        {
            // After a link has been made, only the current login's marker is shown, both change
            // buttons and the description are hidden, and GoogleLabel states the login type. For a
            // DEVICE login no case matches, so LoginType stays empty in that text.
            string LoginType = string.Empty;

            switch (SingletonGO<UserAccount>.Instance.UserLogin.LoginType)
            {
                case NetworkCommon.AccountType.GOOGLE:
                case NetworkCommon.AccountType.GODLIKE:
                case NetworkCommon.AccountType.China_MJ:
                    LoginType = thLoginType;
                    GPGSObj.SetActive(true);
                    break;

                case NetworkCommon.AccountType.FACEBOOK:
                    LoginType = "Facebook";
                    ChangeAccountObjData.FacebookObj.SetActive(true);
                    break;
            }
            ChangeAccountObjData.ChangeFacebookObj.SetActive(false);
            ChangeGPGSObj.SetActive(false);
            ChangeAccountObjData.DescLabel.gameObject.SetActive(false);
            ChangeAccountObjData.GoogleLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(STR_CATEGORY.SC_MISC, 114), LoginType);
            ChangeAccountObjData.GoogleLabel.color = Color.white;
        }
    }

    /// <summary>
    /// Checks exactly the toggle whose index equals config and unchecks the rest. A value outside 0
    /// to info.Length-1 leaves every toggle unchecked. Example: config 1 on a two-option group sets
    /// index 0 off and index 1 on.
    /// </summary>
    public void SetConfig(ToggleManager toggleMGR, int config)
    {
        for (int i = 0; i < toggleMGR.info.Length; i++)
        {
            toggleMGR.Set(i, config == i ? true : false);
        }
    }

    void OnClickLanguageChange(UIToggle toggle)
    {
        if (UIToggle.current == null)
            return;
    }
    
    public void ChangeLanguagePopUp(AppSettings.eSupportLanguage changeLanguage)
    {
        // Does nothing when the chosen language is already current, so reselecting it opens no
        // popup.
        if(changeLanguage != AppSettings.Instance.CurrentLanguage)
        {
            // On accept, the language is stored first so that LoadStrings and ResetAudio pick up
            // the new one. isEnterLobbyFirst is set to false before the Entry scene is reloaded.
            UI_CommonPopup.DelOk popupOk = delegate ()
            {
                AppSettings.Instance.CurrentLanguage = changeLanguage;
                SingletonGO<StrMGR>.Instance.LoadStrings();
                MonoSingleton<SoundManager>.Instance.ResetAudio();
                LobbySceneController.isEnterLobbyFirst = false;
                SceneManager.LoadScene("Entry");
            };

            UI_CommonPopup.DelCancel popupCancel = delegate ()
            {
            };

            string message = SingletonGO<StrMGR>.Instance.GetString(STR_CATEGORY.SC_BASE, 641);

            string language = string.Empty;
            // The language name in the confirm text is written in that language itself; any
            // language outside these three is formatted as an empty string.
            switch (changeLanguage)
            {
                case AppSettings.eSupportLanguage.Kr:
                    language = "한국어";
                    break;
                case AppSettings.eSupportLanguage.en:
                    language = "English";
                    break;
                case AppSettings.eSupportLanguage.th:
                    language = "ไทย";
                    break;
                default:
                    break;
            }
            string desc = string.Format(SingletonGO<StrMGR>.Instance.GetString(STR_CATEGORY.SC_MISC, 123), language);
            SingletonGO<ViewControllerMGR>.Instance.ShowMessageBox(message, desc, popupOk, popupCancel);
        }        
    }

    /// <summary>
    /// Every toggle handler below has the same shape. It remembers the stored value, sets it from
    /// whichever toggle of the group is UIToggle.current, and calls the matching Config method only
    /// when the value changed. The toggle argument is not read, and when UIToggle.current is none
    /// of the group's toggles, nothing changes. Example: BackgroundVolume is 1, index 0 is picked,
    /// the value becomes 0, differs from 1, so ToggleBackgroundVolume runs.
    /// </summary>
    void OnClickBGMChange(UIToggle toggle)
    {
        int backMusicVolume = Config.BackgroundVolume;

        if (UIToggle.current == BGMToggle.info[0].toggle)
        {
            Config.BackgroundVolume = 0;
        }

        else if (UIToggle.current == BGMToggle.info[1].toggle)
        {
            Config.BackgroundVolume = 1;
        }

        if (backMusicVolume != Config.BackgroundVolume)
        {
            Config.ToggleBackgroundVolume();
        }
    }

    /// <summary>
    /// Same shape as the BGM handler; the int cast of the old value must match the cast in
    /// SetConfig for the change test to compare like with like.
    /// </summary>
    public void OnClickFXVoiceChange(UIToggle toggle)
    {
        int fxVoiceVolume = (int)Config.FXVoiceVolume;

        if (UIToggle.current == FXVoiceToggle.info[0].toggle)
        {            
            Config.FXVoiceVolume = 0;
        }

        else if (UIToggle.current == FXVoiceToggle.info[1].toggle)
        {         
            Config.FXVoiceVolume = 1;
        }

        if (fxVoiceVolume != Config.FXVoiceVolume)
        {
            Config.ToggleFXVoiceVolume();
        }
    }

    /// <summary>
    /// Unlike the two-option handlers, this one writes 1 to 3 for indexes 0 to 2, matching the
    /// 1-based reading in SetConfig. ApplyResolution only runs when the stored value actually
    /// moved.
    /// </summary>
    public void OnClickResolutionChange(UIToggle toggle)
    {
        int resolution = Config.Resolution;

        if (UIToggle.current == ResolutionToggle.info[0].toggle)
        {
            Config.Resolution = 1;
        }

        else if (UIToggle.current == ResolutionToggle.info[1].toggle)
        {

            Config.Resolution = 2;
        }
        else if (UIToggle.current == ResolutionToggle.info[2].toggle)
        {

            Config.Resolution = 3;
        }

        if (resolution != Config.Resolution)
        {
            Config.ApplyResolution();
        }
    }

    /// <summary>
    /// Same 1-based mapping as resolution; ApplyTargetFrameRate runs only on a real change.
    /// </summary>
    public void OnClickChangeTargetFrameRate(UIToggle toggle)
    {
        int targetFrameRate = Config.TargetFrameRate;

        if (UIToggle.current == TargetFrameRateToggle.info[0].toggle)
        {
            Config.TargetFrameRate = 1;
        }

        else if (UIToggle.current == TargetFrameRateToggle.info[1].toggle)
        {

            Config.TargetFrameRate = 2;
        }
        else if (UIToggle.current == TargetFrameRateToggle.info[2].toggle)
        {

            Config.TargetFrameRate = 3;
        }

        if (targetFrameRate != Config.TargetFrameRate)
        {
            Config.ApplyTargetFrameRate();
        }
    }

    /// <summary>
    /// Two-option handler; Toggleratio runs only when the stored ratio changed.
    /// </summary>
    public void OnClickRatioChange(UIToggle toggle)
    {
        int ratio = Config.ratio;
        if (UIToggle.current == RatioToggle.info[0].toggle)
        {
            Config.ratio = 0;
        }

        else if (UIToggle.current == RatioToggle.info[1].toggle)
        {
            Config.ratio = 1;
        }
        if (ratio != Config.ratio)
        {
            Config.Toggleratio();
        }
    }

    void OnClickZoomChange(UIToggle toggle)
    {
        int zoom = Config.Zoom;
     
        if (UIToggle.current == ZoomToggle.info[0].toggle)
        {
            Config.Zoom = 0;
        }
   
        else if (UIToggle.current == ZoomToggle.info[1].toggle)
        {
            Config.Zoom = 1;
        }
        if (zoom != Config.Zoom)
        {
            Config.ToggleZoom();
        }
    }

    void OnClickVibrateChange(UIToggle toggle)
    {
        int Vibrate = Config.Vibrate;
        if (UIToggle.current == VibrateToggle.info[0].toggle)
        {
            Config.Vibrate = 0;
        }

        else if (UIToggle.current == VibrateToggle.info[1].toggle)
        {
            Config.Vibrate = 1;
        }
        if (Vibrate != Config.Vibrate)
        {
            Config.ToggleVibrate();
        }
    }

    /// <summary>
    /// Opens the chat text edit popup from the popup bundle under the UI center node.
    /// </summary>
    public void OnClickChatTextModify()
    {
		ViewControllerMGR.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Popup, "UI_ChatTextModifyPopup", GameCommon.m_UiCenter, null, null, null, true);
    }
  
    void OnClickHeroSummonChange(UIToggle toggle)
    {
        int ingameEffect = Config.IngameEffect;
        if (UIToggle.current == HeroSummonTipToggle.info[0].toggle)
        {
            Config.IngameEffect = 0;
        }

        else if (UIToggle.current == HeroSummonTipToggle.info[1].toggle)
        {
            Config.IngameEffect = 1;
        }
        if (ingameEffect != Config.IngameEffect)
        {
            Config.ToggleIngameEffect();
        }
    }

    void OnClickDiceCriticalChange(UIToggle toggle)
    {
        int showDicCritical = Config.ShowDiceCri;
        if (UIToggle.current == DiceCritcalTipToggle.info[0].toggle)
        {
            Config.ShowDiceCri = 0;
        }

        else if (UIToggle.current == DiceCritcalTipToggle.info[1].toggle)
        {
            Config.ShowDiceCri = 1;
        }
        if (showDicCritical != Config.ShowDiceCri)
        {
            Config.ToggleDiceCriticalTip();
        }
    }

    void OnClickFriendInviteChange(UIToggle toggle)
    {
        int friendInvate = Config.friendInvate;
        if (UIToggle.current == FriendInvateToggle.info[0].toggle)
        {
            Config.friendInvate = 0;
        }

        else if (UIToggle.current == FriendInvateToggle.info[1].toggle)
        {
            Config.friendInvate = 1;
        }
        if (friendInvate != Config.friendInvate)
        {
            Config.ToggleFriendInvate();
        }
    }

    void OnClickFriendProfileChange(UIToggle toggle)
    {
        int friendProfile = Config.friendProfile;
        if (UIToggle.current == FriendProfileToggle.info[0].toggle)
        {
            Config.friendProfile = 0;
        }

        else if (UIToggle.current == FriendProfileToggle.info[1].toggle)
        {
            Config.friendProfile = 1;
        }
        if (friendProfile != Config.friendProfile)
        {
            Config.ToggleFriendProfile();
        }
    }

    void OnClickFriendBalloonChange(UIToggle toggle)
    {
        int friendBalloon = Config.friendBalloon;
        if (UIToggle.current == FriendBalloonToggle.info[0].toggle)
        {
            Config.friendBalloon = 0;
        }

        else if (UIToggle.current == FriendBalloonToggle.info[1].toggle)
        {
            Config.friendBalloon = 1;
        }
        if (friendBalloon != Config.friendBalloon)
        {
            Config.ToggleFriendBalloon();
        }
    }

    void OnClickFriendPvpChange(UIToggle toggle)
    {
        int friendPvp = Config.friendPvp;
        if (UIToggle.current == FriendPvpToggle.info[0].toggle)
        {
            Config.friendPvp = 0;
        }

        else if (UIToggle.current == FriendPvpToggle.info[1].toggle)
        {
            Config.friendPvp = 1;
        }
        if (friendPvp != Config.friendPvp)
        {
            Config.ToggleFriendPvp();
        }
    }
    
    void OnClickFriendRematchChange(UIToggle toggle)
    {
        int RematchInvite = Config.RematchInvite;
        if (UIToggle.current == FriendRematch.info[0].toggle)
        {
            Config.RematchInvite = 0;
        }
        else if (UIToggle.current == FriendRematch.info[1].toggle)
        {
            Config.RematchInvite = 1;
        }
        
        if (RematchInvite != Config.RematchInvite)
        {
            Config.ToggleFriendRematch();
        }
    }
    
    void OnClickFriendTeamChange(UIToggle toggle)
    {
        int TeamInvite = Config.TeamInvite;
        if (UIToggle.current == FriendTeam.info[0].toggle)
        {
            Config.TeamInvite = 0;
        }
        else if (UIToggle.current == FriendTeam.info[1].toggle)
        {
            Config.TeamInvite = 1;
        }
        if (TeamInvite != Config.TeamInvite)
        {
            Config.ToggleFriendTeam();
        }
    }

    /// <summary>
    /// The Firebase day-topic subscription follows the final Push value on every call, even when
    /// the value did not change.
    /// </summary>
    void OnClickPushChange(UIToggle toggle)
    {
        int push = Config.Push;
        if (UIToggle.current == PushToggle.info[0].toggle)
        {
            Config.Push = 0;
        }

        else if (UIToggle.current == PushToggle.info[1].toggle)
        {
            Config.Push = 1;
        }
        if (push != Config.Push)
        {
            Config.TogglePush();
        }

        if(Config.Push == 1)
        {
            MonoSingleton<FirebaseManager>.Instance.DaySubscribe();
        }
        else
        {
            MonoSingleton<FirebaseManager>.Instance.DayUnsubscribe();
        }
    }

    /// <summary>
    /// Besides the usual change test, this handler also keeps nightPushTime and the Firebase
    /// night-topic subscription in line with the final NightPush value.
    /// </summary>
    void OnClickNightPushChange(UIToggle toggle)
    {
        int nightPush = Config.NightPush;
        
        if (UIToggle.current == NightPushToggle.info[0].toggle)
        {
            Config.NightPush = 0;
        }

        else if (UIToggle.current == NightPushToggle.info[1].toggle)
        {
            Config.NightPush = 1;
        }
        if (nightPush != Config.NightPush)
        {
            Config.ToggleNightPush();
        }

        if (Config.NightPush == 1)
        {
			// Local time as zero-padded fields: a four-digit year, then two digits each for month,
			// day, hour, minute and second, separated as "-", " " and ":". SendSetting sends this
			// string.
			nightPushTime = string.Format("{0:d4}-{1:d2}-{2:d2} {3:d2}:{4:d2}:{5:d2}", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);

            MonoSingleton<FirebaseManager>.Instance.NightSubscribe();
        }
        else
        {
            nightPushTime = string.Empty;

            MonoSingleton<FirebaseManager>.Instance.NightUnsubscribe();
        }

        // Logs the resulting NightPush value as a warning on every call.
        Debug.LogWarningFormat("NightPush ==> {0}",Config.NightPush);
    }

    void OnClickSleepOnChange(UIToggle toggle)
    {
        int sleepOn = Config.sleepOn;
        if (UIToggle.current == SleepOnToggle.info[0].toggle)
        {
            Config.sleepOn = 0;
        }

        else if (UIToggle.current == SleepOnToggle.info[1].toggle)
        {
            Config.sleepOn = 1;
        }
        if (sleepOn != Config.sleepOn)
        {
            Config.TogglesleepOn();
        }
    }
	
	/// <summary>
	/// Hands this view to the coupon popup so the popup holds a reference back to the settings
	/// view.
	/// </summary>
	public void OnClickBtnCoupon()
	{
		var coupon = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Popup, "UI_CouponInputPopup", GameCommon.m_UiCenter, null, null, null, false).GetComponent<UI_CouponInputPopup>();
        coupon.SetLobbyUI_Setting(this);
	}

    public void OnClickBtnLogOut()
    {
        UI_CommonPopup.DelOk popupOk = delegate ()
        {
            // Runs on confirm. Each branch installs its own OnLogOutCallback before the shared
            // BaseLogin.LogOut below runs. The GODLIKE and China_MJ branches only log out of their
            // provider and set no callback here.
            switch (BaseLogin.Account.AccountType)
            {
                case NetworkCommon.AccountType.DEVICE:
                    DefaultLogOut();
                    break;

                case NetworkCommon.AccountType.GOOGLE:
                    GoogleLogOut();
                    break;

                case NetworkCommon.AccountType.FACEBOOK:
                    FaceBookLogOut();
                    break;

                case NetworkCommon.AccountType.GODLIKE:
                    GodLikeLogOut();
                    break;

                case NetworkCommon.AccountType.China_MJ:
                    ChinaMJLogOut();
                    break;

                default :
                    DefaultLogOut();
                    break;
            }

            // Facebook is skipped here because its path calls BaseLogin.LogOut itself: directly on
            // iOS, and on Android only after the Facebook session has closed.
            if (BaseLogin.Account.AccountType != NetworkCommon.AccountType.FACEBOOK)
            {
                BaseLogin.LogOut();
            }
        };

        UI_CommonPopup.DelCancel popupCancel = delegate ()
        {
        };

        string message = SingletonGO<StrMGR>.Instance.GetString(STR_CATEGORY.SC_BASE, 641);
        string desc = SingletonGO<StrMGR>.Instance.GetString(STR_CATEGORY.SC_BASE, 642);
        SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(message, desc, popupOk, popupCancel);
        LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth- 3);
    }

    /// <summary>
    /// Logout for device logins and any unlisted type. Its callback returns to Entry and restarts
    /// the app there, and it also ends any Google Play Games or Android Facebook session that is
    /// still open.
    /// </summary>
    private void DefaultLogOut()
    {
        BaseLogin.OnLogOutCallback = delegate ()
        {
            // Subscribes before loading, so EntrySceneLoadCallBack sees the Entry load and
            // restarts the app.
            SceneManager.sceneLoaded += EntrySceneLoadCallBack;
            SceneManager.LoadScene("Entry");
        };

        if (MonoSingleton<GooglePlayGamesManager>.Instance.IsAuthenticated == true)
            MonoSingleton<GooglePlayGamesManager>.Instance.SignOut();

        // Passes false because OnClickBtnLogOut calls BaseLogin.LogOut itself after this method
        // returns; the coroutine only waits for the Facebook session to close.
        if (MonoSingleton<FacebookManager>.Instance.IsLoggedIn == true && AppSettings.Instance.currentBuildSettings.targetPlatform == AppSettings.ePlatformTarget.Android)
            StartCoroutine(FaceBookWaitLogOut(false));
    }

    private void GoogleLogOut()
    {
        // After BaseLogin logs out, the app restarts via ComUtils.AndroidUtil.ReStartApplication
        // with 2000 as its argument, without loading Entry first.
        BaseLogin.OnLogOutCallback = delegate ()
        {
            Debug.Log(" ####### Google LogOut CallBack!!!");
            ComUtils.AndroidUtil.ReStartApplication(2000);
        };

        Debug.Log(" ####### Google LogOut!!!");
        MonoSingleton<GooglePlayGamesManager>.Instance.SignOut();
    }

    private void FaceBookLogOut()
    {
		// Shows a request indicator and disables back, then dispatches by build platform; other
		// platforms get no logout call here. FacebookManager.Clear and the indicator stop run
		// right after the dispatch returns, while on Android the wait carries on in
		// FaceBookWaitLogOut.
		SingletonGO<ViewControllerMGR>.Instance.ShowRequestIndicator(SingletonGO<StrMGR>.Instance.GetString(STR_CATEGORY.SC_BASE, 724));
        AllowBackKey = false;

        switch (AppSettings.Instance.currentBuildSettings.targetPlatform)
        {
            case AppSettings.ePlatformTarget.iOS:
                FaceBookLogOutToiOS();
                break;

            case AppSettings.ePlatformTarget.Android:
                FaceBookLogOutToAndroid();
                break;
        }

        MonoSingleton<FacebookManager>.Instance.Clear();
        SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
    }

    private void FaceBookLogOutToiOS()
    {
        Debug.Log(" ####### FaceBook LogOut (iOS) !!!!");

        // On iOS the callback only loads Entry, and BaseLogin.LogOut runs at once without waiting
        // for the Facebook session.
        BaseLogin.OnLogOutCallback = delegate ()
        {
            Debug.Log(" ####### FaceBook LogOut (iOS) CallBack !!!!");
            SceneManager.LoadScene("Entry");
        };

        BaseLogin.LogOut();
    }

    private void FaceBookLogOutToAndroid()
    {
        Debug.Log(" ####### FaceBook LogOut (Android) !!!!");

        // On Android the callback loads Entry with the restart hook, and the base logout is left
        // to FaceBookWaitLogOut.
        BaseLogin.OnLogOutCallback = delegate ()
        {
            Debug.Log(" ####### FaceBook LogOut (Android) CallBack !!!!::::: " + MonoSingleton<FacebookManager>.Instance.IsLoggedIn);
            SceneManager.sceneLoaded += EntrySceneLoadCallBack;
            SceneManager.LoadScene("Entry");
        };

        StartCoroutine(FaceBookWaitLogOut());
    }

    private void EntrySceneLoadCallBack(Scene scene, LoadSceneMode sceneMode)
    {
        // Removes itself first so it reacts to one scene load only; if it stayed attached, every
        // later scene load would restart the app.
        SceneManager.sceneLoaded -= EntrySceneLoadCallBack;
        ComUtils.AndroidUtil.ReStartApplication(2000);
    }

    /// <summary>
    /// Asks Facebook to log out if it is logged in, then checks IsLoggedIn once per frame until it
    /// turns false. Because of this wait, BaseLogin.LogOut, and with it the logout callback, only
    /// runs once the session is gone. Callers that log out the base account themselves pass false.
    /// </summary>
    private IEnumerator FaceBookWaitLogOut(bool isBaseLogOut = true)
    {
        if (MonoSingleton<FacebookManager>.Instance.IsLoggedIn == true)
            MonoSingleton<FacebookManager>.Instance.LogOut();

        while (MonoSingleton<FacebookManager>.Instance.IsLoggedIn == true)
        {
            Debug.Log(" ###### FaceBook LogOut Waiting.....");
            yield return null;
        }

        Debug.Log(" ###### FaceBook LogOut Waiting OUT@!!! :::: " + MonoSingleton<FacebookManager>.Instance.IsLoggedIn);

        if(isBaseLogOut == true)
            BaseLogin.LogOut();
    }

    private void GodLikeLogOut()
    {
        MonoSingleton<GodlikeServiceManager>.Instance.Logout();
    }

    private void ChinaMJLogOut()
    {
        MonoSingleton<GodlikeServiceManager>.Instance.Logout();
    }

    public void OnClickBtnMemberLeave()
    {
        // Guest (DEVICE) accounts only get a toast here, and none when LobbySceneController
        // already reports a toast on screen.
        if (BaseLogin.Account.AccountType == NetworkCommon.AccountType.DEVICE)
        {
            if (!LobbySceneController.Instance.m_IsToast)
                SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(STR_CATEGORY.SC_BASE, 835), 0, ToastType.toast_default);
        }
        else
        {
            UI_CommonPopup.DelOk popupOk = delegate ()
            {
                // Sends the account type and user ID of BaseLogin.Account; the result arrives in
                // ResponseMemberLeave.
                WebRequest.MemberLeave(BaseLogin.Account.AccountType, BaseLogin.Account.UserId, ResponseMemberLeave);
            };

            UI_CommonPopup.DelCancel popupCancel = delegate ()
            {
            };

            string message = SingletonGO<StrMGR>.Instance.GetString(STR_CATEGORY.SC_BASE, 641);
            string desc = SingletonGO<StrMGR>.Instance.GetString(STR_CATEGORY.SC_BASE, 640);
            SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(message, desc, popupOk, popupCancel);
            LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth- 3);
        }
    }

    /// <summary>
    /// On success, both push topics are unsubscribed, then the user is logged out with a callback
    /// that returns to Entry. A failed response does nothing here, and the user stays logged in.
    /// </summary>
    private void ResponseMemberLeave(WebResponse.ResponseData response)
    {
        if (response.Success)
        {
            MonoSingleton<FirebaseManager>.Instance.DayUnsubscribe();
            MonoSingleton<FirebaseManager>.Instance.NightUnsubscribe();
            BaseLogin.OnLogOutCallback = () => 
            {
                SceneManager.LoadScene("Entry");
            };
            BaseLogin.LogOut();
        }
    }

    /// <summary>
    /// Builds the terms page URL from the address of server group 6 and opens it in a web view.
    /// Example: address X gives X?uId=&lt;user
    /// id&gt;&amp;appVer=&lt;version&gt;&amp;device=A&amp;market=&lt;market&gt;&amp;lang=&lt;language&gt;,
    /// with market and language written as their enum names.
    /// </summary>
    public void OnClickBtnTerms()
	{
		string channel = "A";

		var server = SingletonGO<NetworkMGR>.Instance.GetServerbyGroup(6);
		string url = string.Format ("{0}?uId={1}&appVer={2}&device={3}&market={4}&lang={5}", server.Address, SingletonGO<UserAccount>.Instance.UserInfo.UserId, AppSettings.Instance.ApplicationVersion, channel, AppSettings.Instance.currentBuildSettings.market.ToString(), AppSettings.Instance.CurrentLanguage.ToString ());
		UIPolicy.ShowWebView (url, false);
    }

    /// <summary>
    /// Same query as the terms page, but on server group 8 with /cs/onetoone appended to the
    /// address.
    /// </summary>
    public void OnClickBtnCafeQuestion()
    {
        string channel = "A";

		var server = SingletonGO<NetworkMGR>.Instance.GetServerbyGroup(8);
		string url = string.Format ("{0}/cs/onetoone?uId={1}&appVer={2}&device={3}&market={4}&lang={5}", server.Address, SingletonGO<UserAccount>.Instance.UserInfo.UserId, AppSettings.Instance.ApplicationVersion, channel, AppSettings.Instance.currentBuildSettings.market.ToString(), AppSettings.Instance.CurrentLanguage.ToString ());
		UIPolicy.ShowWebView (url, false);
	}

	private string EscapeURL(string url)
	{
		return WWW.EscapeURL(url).Replace("+", "%20");
	}
       
    /// <summary>
    /// Same query as the terms page, on server group 7.
    /// </summary>
    public void OnClickBtnPrivacPolicy()
    {
		string channel = "A";

		var server = SingletonGO<NetworkMGR>.Instance.GetServerbyGroup(7);
		string url = string.Format ("{0}?uId={1}&appVer={2}&device={3}&market={4}&lang={5}", server.Address, SingletonGO<UserAccount>.Instance.UserInfo.UserId, AppSettings.Instance.ApplicationVersion, channel, AppSettings.Instance.currentBuildSettings.market.ToString(), AppSettings.Instance.CurrentLanguage.ToString ());
		UIPolicy.ShowWebView (url, false);
    }

    /// <summary>
    /// Goes through the Android Java bridge: it takes the current activity from UnityPlayer, asks
    /// it for the clipboard system service and calls setText with the version label.
    /// AndroidJavaClass works only on an Android player.
    /// </summary>
    public void OnClickBtnVersionCopy()
    {
        AndroidJavaClass unityActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject instance = unityActivity.GetStatic<AndroidJavaObject>("currentActivity");

        AndroidJavaObject clipboardManager = instance.Call<AndroidJavaObject>("getSystemService", "clipboard");
        clipboardManager.Call("setText", LVersion.text);

		// The toast confirms the copy using string 639, which is the same toast as the user ID
		// copy.
		SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(STR_CATEGORY.SC_BASE, 639), 0, ToastType.toast_default);
    }

    /// <summary>
    /// Same steps as the version copy, with the user ID label as the text.
    /// </summary>
    public void OnClickBtnUserIDCopy()
    {
        AndroidJavaClass unityActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject instance = unityActivity.GetStatic<AndroidJavaObject>("currentActivity");

        AndroidJavaObject clipboardManager = instance.Call<AndroidJavaObject>("getSystemService", "clipboard");
        clipboardManager.Call("setText", LUserID.text);

        SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(STR_CATEGORY.SC_BASE, 639), 0, ToastType.toast_default);
    }

    public void OnClickGoTutorial()
    {
        string desc1 = SingletonGO<StrMGR>.Instance.GetString(STR_CATEGORY.SC_BASE, 626);
        string desc2 = SingletonGO<StrMGR>.Instance.GetString(STR_CATEGORY.SC_BASE, 627);

        // Runs on confirm. It starts the async scene load and hands the operation to
        // ProgressLoadScene, which decides when the scene may activate.
        UI_CommonPopup.DelOk popupOk = delegate ()
        {
            string sceneName = "InGameTutorial_origin";
            // The bundle path joins "scene" with the lowercased scene name, while the scene itself
            // is loaded by its original mixed-case name.
            var scenePath = UnityHelper.Utility.CombinePath("scene", sceneName.ToLower());

            var operation = AssetBundleManagerExtensions.LoadSceneAsyncFromFile(scenePath, sceneName, false);
            StartCoroutine(ProgressLoadScene(operation));
        };

        UI_CommonPopup.DelCancel popupCancel = delegate ()
        {

        };

        SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(desc1, desc2, popupOk, popupCancel);
        LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth- 3);
    }

    /// <summary>
    /// Ends quietly when the load could not start. It uses the today's-map loading screen only when
    /// that system is on and the game mode is PvP, and the normal screen otherwise. After the
    /// progress phase it waits one second and then sets allowSceneActivation, which lets the loaded
    /// scene take over.
    /// </summary>
    private IEnumerator ProgressLoadScene(AsyncOperation operation)
    {
        if (operation == null)
            yield break;

        if(SingletonGO<AppMGR>.Instance.UseTodaysMapSystem && SingletonGO<AppMGR>.Instance.GameMode == GameController.GameMode.Pvp)
        {
            yield return ProgressLoadSceneTodaysMap(operation);
        }
        else
        {
            yield return ProgressLoadSceneNormal(operation);
        }

        yield return new WaitForSeconds(1.0f);
        operation.allowSceneActivation = true;
    }

    private IEnumerator ProgressLoadSceneTodaysMap(AsyncOperation operation)
    {
        if (operation == null)
            yield break;

        // Waits frame by frame for the loading screen singleton to exist before touching it.
        while (UISceneLoadingTodaysMap.Instance == null)
        {
            yield return null;
        }

        UISceneLoadingTodaysMap.Instance.Progress = 0.0f;
        UISceneLoadingTodaysMap.Instance.Open();
        UISceneLoadingTodaysMap.Instance.Play(SingletonGO<StrMGR>.Instance.GetString(STR_CATEGORY.SC_BASE, 684));
        UISceneLoadingTodaysMap.Instance.Progress = 0.0f;

        // Unity holds async scene progress at 0.9 while allowSceneActivation is false, so the loop
        // breaks at 0.9 instead of waiting for isDone, and the bar is then shown as full.
        while (!operation.isDone)
        {
            UISceneLoadingTodaysMap.Instance.Progress = operation.progress;
            if (operation.progress >= 0.9f)
                break;
            yield return null;
        }

        UISceneLoadingTodaysMap.Instance.Progress = 1.0f;
    }

    /// <summary>
    /// Same steps as the today's-map variant, on UISceneLoading.
    /// </summary>
    private IEnumerator ProgressLoadSceneNormal(AsyncOperation operation)
    {
        if (operation == null)
            yield break;

        while (UISceneLoading.Instance == null)
        {
            yield return null;
        }

        UISceneLoading.Instance.Progress = 0.0f;
        UISceneLoading.Instance.Open();
        UISceneLoading.Instance.Play(SingletonGO<StrMGR>.Instance.GetString(STR_CATEGORY.SC_BASE, 684));
        UISceneLoading.Instance.Progress = 0.0f;

        while (!operation.isDone)
        {
            UISceneLoading.Instance.Progress = operation.progress;
            if (operation.progress >= 0.9f)
                break;

            yield return null;
        }

        UISceneLoading.Instance.Progress = 1.0f;
    }

    public void OnClickChangeAccount(int index)
    {
        UI_CommonPopup.DelOk popupOk = delegate ()
        {
            // Blocks all UI input and back until SwitchingAccountCallBack answers.
            UICamera.ignoreAllEvents = true;
            AllowBackKey = false;

            // index is cast straight to AccountType, so the button's int must equal the enum value
            // of the target login.
            ChangeAccountType = (NetworkCommon.AccountType)index;
            ComUtils.SwitchingAccount(SingletonGO<UserAccount>.Instance.UserLogin.LoginType, ChangeAccountType, SwitchingAccountCallBack);
        };

        UI_CommonPopup.DelCancel popupCancel = delegate ()
        {
        };

        string strMessage = SingletonGO<StrMGR>.Instance.GetString(STR_CATEGORY.SC_MISC, 121);

        string LoginType = WhichLoginType((NetworkCommon.AccountType)index);

        string strdesc = string.Format(strMessage, LoginType);

        // The confirm text is string 121 formatted with the display name from WhichLoginType; the
        // popup has no title.
        SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, strdesc, popupOk, popupCancel);
    }

    private void SwitchingAccountCallBack(bool success, string message)
    {
        // Unblocks input first, so a failure leaves the view usable, then blocks it again on
        // success while CheckAccount is pending.
        UICamera.ignoreAllEvents = false;
        AllowBackKey = true;

        if (success)
        {
            UICamera.ignoreAllEvents = true;
            AllowBackKey = false;

            // NewId comes from the provider that was just signed into. For a type outside these
            // four cases, NewId keeps whatever value it held before.
            switch (ChangeAccountType)
            {
                case NetworkCommon.AccountType.GOOGLE:
                    NewId = MonoSingleton<GooglePlayGamesManager>.Instance.UserId;
                    break;

                case NetworkCommon.AccountType.FACEBOOK:
                    NewId = MonoSingleton<FacebookManager>.Instance.UserId;
                    break;

                case NetworkCommon.AccountType.GODLIKE:
                    NewId = MonoSingleton<GodlikeServiceManager>.Instance.AccountUserInfo.username;
                    break;

                case NetworkCommon.AccountType.China_MJ:
                    NewId = MJServiceManager.Instance.UserId;
                    break;
            }

            WebRequest.CheckAccount((int)ChangeAccountType, NewId, CheckAccountCallBack);
        }
        else
        {
            UI_CommonPopup.DelOk popupOk = delegate ()
            {
            };

            // On failure, the provider's message is shown with only an OK action.
            SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, message, popupOk, null);
        }
    }

    private void CheckAccountCallBack(WebResponse.ResponseData response)
    {
        // Unblocks input; a failed response stops the chain here with nothing shown.
        UICamera.ignoreAllEvents = false;
        AllowBackKey = true;

        if (response.Success)
        {
            var payload = WebResponseCheckAccount.Create(response);
            // A newUserId of -1 with an empty newNickname means the response names no game user on
            // the new login, so the link continues to ChangeAccount with input blocked again.
            // Otherwise a popup names both nicknames and both login types, and nothing is changed.
            if (payload.newUserId == -1 && string.IsNullOrEmpty(payload.newNickname))
            {
                UICamera.ignoreAllEvents = true;
                AllowBackKey = false;

                WebRequest.ChangeAccount((int)ChangeAccountType, NewId, ChangeAccountCallBack);
            }
            else
            {
                UI_CommonPopup.DelOk popupOk = delegate ()
                {
                };

                string strMessage = SingletonGO<StrMGR>.Instance.GetString(STR_CATEGORY.SC_MISC, 119);

                string NewLoginType = WhichLoginType(ChangeAccountType);
                string OriLoginType = WhichLoginType(SingletonGO<UserAccount>.Instance.UserLogin.LoginType);
                
                // Format arguments in order: the new login type, the nickname on the new login,
                // the current nickname and the current login type.
                string strdesc = string.Format(strMessage, NewLoginType, payload.newNickname, SingletonGO<UserAccount>.Instance.UserInfo.NickName, OriLoginType);

                SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, strdesc, popupOk, null);
            }
        }
    }

    /// <summary>
    /// Display name of a login type for popup text; DEVICE and any other type give an empty string.
    /// GOOGLE always gives "Google Play", whatever the service target, unlike thLoginType in
    /// SetConfig.
    /// </summary>
    private string WhichLoginType(NetworkCommon.AccountType logintype)
    {
        string LoginType = string.Empty;

        switch (logintype)
        {
            case NetworkCommon.AccountType.GOOGLE:
                LoginType = "Google Play";
                break;

            case NetworkCommon.AccountType.FACEBOOK:
                LoginType = "Facebook";
                break;

            case NetworkCommon.AccountType.GODLIKE:
                LoginType = "Godlike Play";
                break;

            case NetworkCommon.AccountType.China_MJ:
                LoginType = "MJ";
                break;
        }

        return LoginType;
    }

    /// <summary>
    /// Final step of the chain. It unblocks input and, on success, hands the stored target type and
    /// NewId to BaseLogin.ChangeAccount; a failed response does nothing further.
    /// </summary>
    private void ChangeAccountCallBack(WebResponse.ResponseData response)
    {
        UICamera.ignoreAllEvents = false;
        AllowBackKey = true;

        if (response.Success)
        {
            BaseLogin.ChangeAccount(ChangeAccountType, NewId);
        }
    }
}
