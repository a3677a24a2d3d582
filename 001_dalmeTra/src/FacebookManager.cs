/*
 * Wraps the Facebook Unity SDK for SDK setup, login, token refresh, the user profile, friend
 * lists, app invites and logout. Each asynchronous SDK request sets LastResult when it finishes
 * and reports to a matching static callback, which the caller must assign before making the
 * request. The expected order is Initialize first, then Login (optionally after
 * SetLoginPermissions), then LoadUserData or the friend queries. When MarketKind is ReplayClient,
 * Initialized, IsLoggedIn and UserId report false or empty, and the request methods skip the SDK
 * calls without firing their callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Facebook;
using Facebook.Unity;
using Newtonsoft.Json;
using LitJson;
using UnityHelper;
using dalmeTra.BlueMarbleM.Client;

[Persistent(true)]
public sealed class FacebookManager : MonoSingleton<FacebookManager>
{
    public enum ResultType
    {
        Failure = -1,
        None = 0,
        Success = 1,
        Cancel = 2,
    }

    /// <summary>
    /// These callbacks are static, so they are shared by every reference to the singleton. Clear
    /// resets all of them, and OnAppRequestCallback is also reset after each app-request result.
    /// </summary>
    public static UnityAction<bool> OnInitializeCallback = null;
    public static UnityAction<bool, string> OnLoginCallback;
    public static UnityAction<bool, string> OnUserDataCallback;
    public static UnityAction<bool, string> OnTaggableFriendsCallback;
    public static UnityAction<bool, string> OnUserFriendsCallback;
    public static UnityAction<bool, string> OnAppRequestCallback;
    public static UnityAction<bool, string> OnRefreashTokenCallback;

    public bool IsFriendListPermission = false;

    /// <summary>
    /// Under ReplayClient this reports false whatever the SDK's real state is.
    /// </summary>
    public bool Initialized
        => AppSettings.Instance.MarketKind == AppSettings.eMarketKind.ReplayClient ? false : FB.IsInitialized;

    public bool IsLoggedIn
        => AppSettings.Instance.MarketKind == AppSettings.eMarketKind.ReplayClient ? false : FB.IsLoggedIn;

    public UserInfo UserInfo { get; set; }
    public Facebook.Unity.AccessToken AccessToken => AccessToken.CurrentAccessToken;
    /// <summary>
    /// Every result handler overwrites this value, so it describes only the request that finished
    /// most recently, whatever its kind.
    /// </summary>
    public ResultType LastResult { get; private set; }
    public List<UserInfo> TaggableFriends { get; private set; }
    public List<UserInfo> UserFriends { get; private set; }

    /// <summary>
    /// Returns an empty string under ReplayClient, when not logged in, or when there is no current
    /// token. Otherwise it returns the token's UserId.
    /// </summary>
    public string UserId => AppSettings.Instance.MarketKind == AppSettings.eMarketKind.ReplayClient ? string.Empty : IsLoggedIn && (AccessToken != null) ? AccessToken.UserId : string.Empty;

    /// <summary>
    /// Stays null until SetLoginPermissions is called; Login then fills it with a default list.
    /// </summary>
    private List<string> permissions;
    private Coroutine CoIsLoginCallBack;

    protected override void OnAwake()
        => LastResult = ResultType.None;

    /// <summary>
    /// Clearing the static callbacks on destroy drops their references to the subscribers, so no
    /// handler outlives the manager.
    /// </summary>
    protected override void OnDestroy()
    {
        Clear();
        base.OnDestroy();
    }

    public void Clear()
    {
        OnInitializeCallback = null;
        OnLoginCallback = null;
        OnUserDataCallback = null;
        OnTaggableFriendsCallback = null;
        OnUserFriendsCallback = null;
        OnAppRequestCallback = null;
        OnRefreashTokenCallback = null;
    }

    /// <summary>
    /// Stores the caller's list by reference, so later changes the caller makes to that list apply
    /// to the next Login.
    /// </summary>
    public void SetLoginPermissions(List<string> permissions)
    {
        this.permissions = permissions;
    }

    /// <summary>
    /// 사용자의 프로필 사진을 포함한 정보를 불러오는 함수
    /// 수행 결과 아래 callback 이 호출됨.
    /// </summary>
    private void OnUserDataResult(IGraphResult result)
    {
        // Result.Error와 Result.RawResult확인을 통해 오류가 없는지 확인합니다.
        if (string.IsNullOrEmpty(result.Error) && !string.IsNullOrEmpty(result.RawResult))
        {
            // Success requires both an empty Error and a non-empty RawResult. If both are empty,
            // the failure branch runs and the callback receives an empty string.
            LastResult = ResultType.Success;
            // Replaces any earlier UserInfo with the newly parsed profile. The callback then
            // receives the raw JSON behind a "Success Response" prefix.
            UserInfo = new UserInfo(result.RawResult);

            string msg = "Success Response:\n" + result.RawResult;
            Debug.Log(msg);
            if (OnUserDataCallback != null)
            {
                OnUserDataCallback(true, msg);
            }
        }
        else
        {
            LastResult = ResultType.Failure;
            Debug.Log("UserDataResult Error:" + result.Error);
            if (OnUserDataCallback != null)
            {
                OnUserDataCallback(false, result.Error);
            }
        }
    }

    /// <summary>
    /// 로그인 콜백 처리
    /// OnLoginCallback 으로 결과를 전달.
    /// </summary>
    private void OnAuthResult(ILoginResult result)
    {

        Debug.Log(" ########## 666666 OnAuthResult :::");

        // A null login result counts as a failure and is still reported to OnLoginCallback, so the
        // caller always gets an answer.
        if (result == null)
        {
            Debug.Log(" ########## 666666 OnAuthResult ::: result is NULL...");
            LastResult = ResultType.Failure;

            if (OnLoginCallback != null)
            {
                OnLoginCallback(false, "Null Response\n");
            }
        }
        else
        {

            Debug.Log(" ########## 666666 OnAuthResult ::: result !!!!!!");
            bool success = false;
            string msg = string.Empty;
            // Check for errors 
            if (!string.IsNullOrEmpty(result.Error))
            {
                // The checks run in a fixed order: error, then cancellation, then a non-empty
                // RawResult, and anything else is an empty-response failure. Only the third case
                // sets success. A cancel therefore sets LastResult to Cancel but still passes
                // false to the callback.
                LastResult = ResultType.Failure;
                msg = "Error Response:\n" + result.Error;
            }
            else if (result.Cancelled)
            {
                LastResult = ResultType.Cancel;
                msg = "Cancelled Response:\n" + result.RawResult;
            }
            else if (!string.IsNullOrEmpty(result.RawResult))
            {
                LastResult = ResultType.Success;
                msg = "Success Response:\n" + result.RawResult;
                success = true;
            }
            else
            {
                LastResult = ResultType.Failure;
                msg = "Empty Response\n";
            }

            // The login state is only logged here; the callback's success flag comes from the
            // result classification above, not from IsLoggedIn.
            bool bIsLoggedIn = IsLoggedIn;
            Debug.LogError("LoggedIn : " + bIsLoggedIn);
            Debug.LogError("OnAuthResult: " + LastResult);

            if (OnLoginCallback != null)
            {
                OnLoginCallback(success, msg);
            }
        }
    }

    /// <summary>
    /// Sorts the token-refresh result into the same four cases as OnAuthResult and reports it
    /// through OnRefreashTokenCallback.
    /// </summary>
    private void RefreshCallback(IAccessTokenRefreshResult result)
    {
        bool success = false;
        string msg = string.Empty;
        // Check for errors 
        if (!string.IsNullOrEmpty(result.Error))
        {
            LastResult = ResultType.Failure;
            msg = "Error Response:\n" + result.Error;
        }
        else if (result.Cancelled)
        {
            LastResult = ResultType.Cancel;
            msg = "Cancelled Response:\n" + result.RawResult;
        }
        else if (!string.IsNullOrEmpty(result.RawResult))
        {
            LastResult = ResultType.Success;
            msg = "Success Response:\n" + result.RawResult;
            success = true;
        }
        else
        {
            LastResult = ResultType.Failure;
            msg = "Empty Response\n";
        }

        if (OnRefreashTokenCallback != null)
        {
            OnRefreashTokenCallback(success, msg);
        }
    }

    #region Public Method

    /// <summary>
    /// 초기화 완료 상황에 따른 처리.
    /// 초기화 결과를 OnInitializeCallback 에 전달함.
    /// </summary>
    private void OnInitializeComplete()
    {
        // Under ReplayClient, Initialized is false, so this takes the failure branch. Because of
        // the inner check, true is reported only outside ReplayClient.
        if (Initialized)
        {
            if (AppSettings.Instance.MarketKind != AppSettings.eMarketKind.ReplayClient)
            {
                FB.ActivateApp();
                Debug.Log("Success to Initialize the Facebook SDK");
                if (OnInitializeCallback != null)
                    OnInitializeCallback(true);
            }
        }
        else
        {
            Debug.LogError("Failed to Initialize the Facebook SDK");
            if (OnInitializeCallback != null)
                OnInitializeCallback(false);
        }
    }

    /// <summary>
    /// The SDK calls this when its UI hides or shows the game: it sets time scale to 0 while the
    /// game is hidden and back to 1 when shown, whatever the scale was before.
    /// </summary>
    private void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }

    /// <summary>
    /// Facebook SDK 초기화를 수행함.
    /// 수행 결과는 OnInitializeComplete 에서 처리됨.
    /// </summary>
    public void Initialize()
    {

        // The first call runs FB.Init, and its outcome arrives later in OnInitializeComplete. A
        // call made after setup only reactivates the app and reports true straight away. Under
        // ReplayClient neither branch does anything, so OnInitializeCallback never fires.
        if (!Initialized)
        {
            if (AppSettings.Instance.MarketKind != AppSettings.eMarketKind.ReplayClient)
            {

                FB.Init(OnInitializeComplete, OnHideUnity);
            }
        }
        else
        {
            if (AppSettings.Instance.MarketKind != AppSettings.eMarketKind.ReplayClient)
            {
                FB.ActivateApp();
                if (OnInitializeCallback != null)
                    OnInitializeCallback(true);
            }

        }
    }


    /// <summary>
    /// Facebook Login 콜백 핸들링 처리
    /// </summary>
    IEnumerator IsLoginCallBack()
    {
        // Polls the login state once per second. Because the loop runs while count is 0 through 5,
        // it waits at most six times (about six seconds) before reporting failure. The result is
        // passed with an empty message.
        Debug.Log(" ##### IsLoginCallBack....");
        int count = 0;

        while (!FacebookManager.Instance.IsLoggedIn && count <= 5)
        {
            yield return new WaitForSeconds(1);
            count++;
            Debug.Log(" #### count ::" + count);
        }

        if (OnLoginCallback != null && FacebookManager.Instance.IsLoggedIn)
        {
            OnLoginCallback(true, string.Empty);
        }
        else if (OnLoginCallback != null)
        {
            OnLoginCallback(false, string.Empty);
        }
    }

    /// <summary>
    /// Facebook Login 요청
    /// </summary>
    public void Login()
    {
        // An existing session is reported as success at once, without calling the SDK. Under
        // ReplayClient, IsLoggedIn is false and the inner check skips the SDK, so no callback
        // fires.
        if (!IsLoggedIn)
        {

            Debug.Log("####### 555555 FacebookManager Login :::: " + IsLoggedIn.ToString());
            if (AppSettings.Instance.MarketKind != AppSettings.eMarketKind.ReplayClient)
            {

                // The default list is saved to the field, so later logins reuse it unless
                // SetLoginPermissions replaces it.
                if (null == permissions)
                    permissions = new List<string> { "public_profile", "email" };

                FB.LogInWithReadPermissions(permissions, OnAuthResult);
            }
        }
        else
        {
            if (OnLoginCallback != null)
            {
                OnLoginCallback(true, "IsLoggedIn\n");
            }
        }
    }

    /// <summary>
    /// Facebook 토큰을 일정 간격으로 갱신시켜주어야 하기 때문에
    /// Login에 성공한 유저들 중 오랫동안 사용하지 않은 사용자들의 토큰 갱신을 위해 필요함.
    /// </summary>
    public void RefreashToken()
    {
        if (AppSettings.Instance.MarketKind != AppSettings.eMarketKind.ReplayClient)
        {

            // The refresh goes through the mobile API, and its outcome arrives in RefreshCallback.
            // Under ReplayClient nothing is requested and OnRefreashTokenCallback does not fire.
            FB.Mobile.RefreshCurrentAccessToken(RefreshCallback);
        }

    }


    /// <summary>
    /// Facebook 사용자 로그인 후 정보를 요청.
    /// 사용자의 프로필 사진을 포함한 기본정보를 받아옴.
    /// Login Callback 의 결과가 Success 일 경우에만 사용해야 함.
    /// (먼저 Login 후 수행되어야 함.)
    /// </summary>
    public void LoadUserData()
    {
        if (AppSettings.Instance.MarketKind != AppSettings.eMarketKind.ReplayClient)
        {
            // The requested fields match the keys that UserInfo reads, including picture, which
            // UserInfo unwraps to its url. The reply is handled in OnUserDataResult.
            FB.API("/me?fields=id,name,link,first_name,last_name,middle_name,gender,picture", HttpMethod.GET, OnUserDataResult);
        }
    }

    /// <summary>
    ///  자신과 함께 (taggable)게임을 시작한 친구 목록을 가져옴.
    /// Login callback 의 결과가 Success 일 경우에만 사용해야 함.
    ///  수행 결과 아래 callback 이 호출됨.
    /// </summary>
    public void QueryTaggableFriends()
    {
        if (AppSettings.Instance.MarketKind != AppSettings.eMarketKind.ReplayClient)
        {
            // The list is replaced before the request, so it is empty while the request is pending
            // and stays empty if the request fails.
            TaggableFriends = new List<UserInfo>();
            string url = "/me/taggable_friends?fields=first_name,last_name,name,id,middle_name,picture";
            FB.API(url, HttpMethod.GET, (IGraphResult result) => {

                // Result.Error와 Result.RawResult확인을 통해 오류가 없는지 확인합니다.
                if (string.IsNullOrEmpty(result.Error) && !string.IsNullOrEmpty(result.RawResult))
                {
                    LastResult = ResultType.Success;
                    string msg = "Success Response:\n" + result.RawResult;
                    Debug.Log(msg);
                    IDictionary resultData = JsonConvert.DeserializeObject<IDictionary>(result.RawResult);
                    // The top level is parsed with Newtonsoft, but the data array is parsed with
                    // LitJson. Each element can then be turned back into JSON with ToJson and
                    // passed to the UserInfo constructor.
                    JsonData list = JsonMapper.ToObject(resultData["data"].ToString());

                    for (int i = 0; i < list.Count; i++)
                    {
                        UserInfo info = new UserInfo(list[i].ToJson());
                        TaggableFriends.Add(info);
                    }

                    if (OnTaggableFriendsCallback != null)
                    {
                        OnTaggableFriendsCallback(true, string.Empty);
                    }
                }
                else
                {
                    LastResult = ResultType.Failure;
                    Debug.Log("Taggable Friends Error:" + result.Error);
                    if (OnTaggableFriendsCallback != null)
                    {
                        OnTaggableFriendsCallback(false, result.Error);
                    }
                }

            });
        }
    }

    public void AppInvite(string message)
    {

        // OneStore and ReplayClient return before any request is made, so OnAppRequestCallback is
        // not called for them.
        if( (AppSettings.Instance.MarketKind == AppSettings.eMarketKind.OneStore) || (AppSettings.Instance.MarketKind == AppSettings.eMarketKind.ReplayClient))
        return;

        string title = string.Empty;
        string data = string.Empty;

        // The app_non_users filter restricts the request dialog to people who do not use the app
        // yet. No exclusions are passed, and 0 is passed as the maximum-recipients value.
        List<object> filters = new List<object> { "app_non_users" };
        List<string> exFilters = null;

        FB.AppRequest(message, null, filters, exFilters, 0, title, data, (IAppRequestResult result) => {

            if (string.IsNullOrEmpty(result.Error) && !string.IsNullOrEmpty(result.RawResult))
            {
                IDictionary resultDeserializeObject = JsonConvert.DeserializeObject<IDictionary>(result.RawResult);

                LastResult = ResultType.Success;

                // The success callback fires only when the response holds a non-null "to" value.
                // Without it, LastResult still becomes Success but no callback fires.
                if (resultDeserializeObject.Contains("to") && resultDeserializeObject["to"] != null)
                {
                    string to = resultDeserializeObject["to"].ToString();

                    if (OnAppRequestCallback != null)
                    {
                        OnAppRequestCallback(true, to);

                    }
                }
            }
            else
            {
                LastResult = ResultType.Failure;

                Debug.Log("AppRequest Error:" + result.Error);

                if (OnAppRequestCallback != null)
                {
                    OnAppRequestCallback(false, result.Error);
                }
            }
            // The callback is cleared after every result, so callers must assign
            // OnAppRequestCallback again before each AppInvite.
            OnAppRequestCallback = null;

        });

    }

    /// <summary>
    /// 사용자의 Facebook 친구 목록을 요청하는 기능 
    /// 만약 Read Permission 에 user_friends 를 추가해준 기능을 필요한만큼 사용해주지 않다 보면
    /// Facebook 에 기능을 이용한 게임으로 반려 될 수 있음 필요할 때만 사용할 수 있도록 조치 필요.
    /// </summary>
    public void QueryUserFriends()
    {
        if (AppSettings.Instance.MarketKind == AppSettings.eMarketKind.ReplayClient)
        {
            return;
        }
        else
        {
            // Follows the same pattern as QueryTaggableFriends: the list is reset before the
            // request and filled only when the request succeeds.
            UserFriends = new List<UserInfo>();
            string url = "/me?fields=friends.fields(name,id,picture)";
            FB.API(url, HttpMethod.GET, (IGraphResult result) => {

                // Result.Error와 Result.RawResult확인을 통해 오류가 없는지 확인합니다.
                if (string.IsNullOrEmpty(result.Error) && !string.IsNullOrEmpty(result.RawResult))
                {
                    LastResult = ResultType.Success;
                    string msg = "Success Response:\n" + result.RawResult;
                    Debug.LogError(msg);
                    IDictionary resultData = JsonConvert.DeserializeObject<IDictionary>(result.RawResult);
                    // The friends list sits under friends.data in the response, so it is unwrapped
                    // in two steps. Without the friends permission there is no friends section: no friends.
                    IDictionary friends = JsonConvert.DeserializeObject<IDictionary>((resultData["friends"] ?? "{\"data\":[]}").ToString());
                    JsonData list = JsonMapper.ToObject(friends["data"].ToString());

                    for (int i = 0; i < list.Count; i++)
                    {
                        // Each friend element is turned back into JSON and parsed into its own
                        // UserInfo. Keys that were not requested, such as link, come out as empty
                        // strings.
                        UserInfo info = new UserInfo(list[i].ToJson());
                        UserFriends.Add(info);
                    }

                    if (OnUserFriendsCallback != null)
                    {

                        OnUserFriendsCallback(true, string.Empty);
                    }
                }
                else
                {
                    LastResult = ResultType.Failure;
                    Debug.Log("User Friends Error:" + result.Error);
                    if (OnUserFriendsCallback != null)
                    {
                        OnUserFriendsCallback(false, result.Error);
                    }
                }
            });
        }
    }


    public void LogOut(UnityAction callback = null)
    {
        Debug.Log(" ###### FaceBook LogOut~!!! ");
        if (AppSettings.Instance.MarketKind != AppSettings.eMarketKind.ReplayClient)
        {
            // The SDK logout is followed by a coroutine that waits for the session to end before
            // clearing data and invoking the callback.
            FB.LogOut();
            Debug.Log(" ###### FaceBook LogOut~!!!22222222222222222 ");
            StartCoroutine(WaitLogOut(callback));
            return;
        }

        // This path is reached only under ReplayClient. The callback runs at once and no stored
        // user data is cleared.
        if (callback != null)
        {
            callback();
            // This assignment changes only the local parameter; the caller's delegate is
            // unaffected.
            callback = null;
        }


    }

    IEnumerator WaitLogOut(UnityAction callback)
    {


        Debug.Log(" ####### current Market :::: " + AppSettings.Instance.MarketKind.ToString());
        Debug.Log(" ####### ReplayClient Market :::: " + AppSettings.eMarketKind.ReplayClient.ToString());

        // Under ReplayClient the coroutine ends without invoking the callback. LogOut never starts
        // it in that case.
        if (AppSettings.Instance.MarketKind == AppSettings.eMarketKind.ReplayClient)
        {
            yield break;
        }

        float elapsedTime = 0f;
        // Checks the SDK login state every frame. It gives up once the accumulated frame time
        // reaches 5 seconds.
        while (FB.IsLoggedIn)
        {
            yield return null;
            elapsedTime += Time.deltaTime;

            if (5f <= elapsedTime)
            {
                break;
            }
        }

        // These are cleared whether the loop ended because logout finished or because the wait
        // timed out.
        UserFriends = null;
        this.UserInfo = null;

        if (callback != null)
        {
            callback();
        }
    }
    #endregion
}
