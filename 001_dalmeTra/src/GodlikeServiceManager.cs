/*
 * Runs a web-page login through UniWebView, reads the resulting account cookies, stores the
 * account under the "GodLike" PlayerPrefs key and checks its token with a BestHTTP GET request.
 * Initialize and Logout wipe the stored key and expire the cookies. The Login coroutine then
 * either accepts a cookie account whose token differs from the stored one or opens the web view.
 * The web view's load, message and close events call OnReceiveLogin, which runs Login again.
 * TryCount ends the loop: the fifth call runs FinalFail. OnAuthenticateCallback reports each
 * outcome, while authState is updated only from the token response.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using UnityHelper;
using System;
using BestHTTP;
using dalmeTra.BlueMarbleM.Client;

[Persistent(true)]
public sealed class GodlikeServiceManager : MonoSingleton<GodlikeServiceManager>
{



    /// <summary>
    /// This is the object that ComUtils writes to and reads from the "GodLike" PlayerPrefs key, and
    /// it is also built from the three login cookies.
    /// </summary>
    [Serializable]
    public sealed class AccountInfo
    {
        public string account_id;
        public string username;
        public string tocken;

        /// <summary>
        /// These are the cookie names that GetCookie reads and that DeleteStoredLoginData expires.
        /// The token cookie is named "token", and its value goes into the tocken field.
        /// </summary>
        public static class Kies
        {
            public const string AccountId = "account_id";
            public const string UserName = "username";
            public const string Token = "token";
        }

        public AccountInfo()
        {

        }

        public AccountInfo(string accountId, string userName, string authorizedToken)
        {
            this.account_id = accountId;
            this.username = userName;
            this.tocken = authorizedToken;
        }
    }

    /// <summary>
    /// Initialize, Logout and GodLikeLogin set None. Only OnRequestFinishedAuthorizedToken sets
    /// Succeeded, Failed or Expired.
    /// </summary>
    public enum eAuthState
    {
        None,
        Succeeded,
        Failed,
        Waiting,
        Expired,
    }

    /// <summary>
    /// The arguments are a success flag and a message. Messages sent are "AuthState Success",
    /// "Login Failed", "View Closed" or an empty string.
    /// </summary>
    public sealed class AuthenticationEvent : UnityEngine.Events.UnityEvent<bool, string> { }

    public static class ServiceURLs
    {
        public const string Login = "https://auth.publisher.example/sg/login_api.php";
        /// <summary>
        /// The leading dot makes the expiring cookies written in DeleteStoredLoginData apply to the
        /// whole login domain, not only to one host.
        /// </summary>
        public const string DomainLogin = ".auth.publisher.example";

        public const string AutorizeToken = "https://auth.publisher.example/sg/token.php";
    }

    /// <summary>
    /// The response's TOKEN field carries a status string compared against ResultType, not a token.
    /// A response without TOKEN deserializes to null and falls to the default case as Failed.
    /// </summary>
    [Serializable]
    public sealed class AuthorizeTokenResult
    {
        public static class ResultType
        {
            public const string Success = "SUCCESS";
            public const string Failed = "FAIL";
            public const string Expired = "EXPIRED";

        }

        public string TOKEN;
    }


    /// <summary>
    /// Login overwrites this on each attempt with whatever GetLoginAccount returned through its out
    /// parameter, and FinalFail sets it to null.
    /// </summary>
    public AccountInfo AccountUserInfo;

    /// <summary>
    /// Counts Login calls. Calls one to four proceed, the fifth resets it to 0 and fails. Nothing
    /// in this class resets it after a success.
    /// </summary>
    public int TryCount;
    /**
	 * Kor: 초기화 여부.
	 * Eng: Is initialized.
	 */
    bool initialized = false;

    eAuthState authState = eAuthState.None;

    /// <summary>
    /// Only ever 0 or 1. It marks that the web view was opened while matching cookies already
    /// existed, so the next Login accepts that account.
    /// </summary>
    int RequestLoginCount;

    /**
	 * Kor: 인증 상태 변경시 이벤트.
	 * Eng: Event when changing certification status.
	 */
    public AuthenticationEvent OnAuthenticateCallback = new AuthenticationEvent();


    public bool usingService = true;

    /**
	 * Kor: 초기화 여부를 반환합니다.
	 * Eng: Returns whether or not it was initialized.
	 */
    public bool Initialized
    {
        get
        {
            return initialized;
        }
    }

    /**
	 * Kor: 인증 상태에 대한 상태값을 반환합니다.
	 * Eng: Returns the status value for the authentication state.
	 */
    public eAuthState AuthState
    {
        get
        {
            return authState;
        }
    }

    /**
	 * Kor: GodlikeServiceManager의 초기화를 수행합니다.
	 * Eng: Initialize GodlikeServiceManager.
	 */
    public void Initialize()
    {
        // After this, no cookies or stored token remain, so the next Login finds no account and
        // opens the login page.
        DeleteStoredLoginData();

        authState = eAuthState.None;


        initialized = true;
    }


    /// <summary>
    /// All the work happens before the single yield. A web-view event reruns this method through
    /// OnReceiveLogin, and each rerun counts toward TryCount.
    /// </summary>
    public IEnumerator Login()
    {
        TryCount++;
        if (TryCount < 5)
        {
            AccountInfo savedAccountInfo;
            // Even when this returns false, the out value can be the cookie account. That happens
            // when all three cookies exist and their token equals the stored token.
            bool findOk = GetLoginAccount(out savedAccountInfo);

            AccountUserInfo = savedAccountInfo;
            if (findOk)
            {
                // 기존 계정이 존재함.
                UnityEngine.Debug.Log("GodlikeServiceManager.Login() : Login information is .\n" +
                       "[AccountId] = " + savedAccountInfo.account_id + "\n" +
                       "[UserName] = " + savedAccountInfo.username + "\n" +
                       "[AuthorizedToken] = " + (string.IsNullOrEmpty(savedAccountInfo.tocken) ? "(empty)" : "****"));

                // Storing the cookie account makes the stored token equal the cookie token, so
                // another Login with the same cookies takes the not-found branch.
                ComUtils.SavePlayerPrefs("GodLike", savedAccountInfo, true);
                // The token check runs in the background and only changes authState. The success
                // callback below fires without waiting for it.
                StartCoroutine(AuthorizeToken(savedAccountInfo.tocken, savedAccountInfo.username));

                OnAuthenticateCallback.Invoke(true, "AuthState Success");
            }
            else
            {
                // 신규 계정을 생성해야함.
                UnityEngine.Debug.Log("GodlikeServiceManager.Login() : Login information not exist.");

                // Reached on the rerun after the web view was opened with matching cookies
                // present. For example, with a stored token "A" and a cookie token "A", the first
                // Login opens the view, then OnLoadComplete sees the cookies and reruns Login,
                // which lands here.
                if (RequestLoginCount > 0)
                {
                    RequestLoginCount = 0;

                    // Here savedAccountInfo is either the matching cookie account or null when no
                    // full cookie set exists.
                    ComUtils.SavePlayerPrefs("GodLike", savedAccountInfo, true);

                    OnAuthenticateCallback.Invoke(true, "AuthState Success");
                }
                else
                {
                    // The count is raised only when full cookies already exist, so a fresh user
                    // without cookies never takes the shortcut above.
                    if (HasLoginAccount())
                    {
                        // 대문 다녀옴
                        RequestLoginCount++;
                    }
                    StartCoroutine(ShowWebViewForLogin(ServiceURLs.Login));
                }

            }
        }
        else
        {
            // On the fifth call the counter resets, so a later Login starts a new round of
            // attempts.
            TryCount = 0;

            StopAllCoroutines();
            FinalFail();
        }

        yield return null;
    }

    /// <summary>
    /// Clears the account, the stored data and the web view, reports the failure to
    /// AnalyticsManager twice (once with the market code name), and then tells listeners that login
    /// failed.
    /// </summary>
    private void FinalFail()
    {
        AccountUserInfo = null;
        DeleteStoredLoginData();
        CloseWebView();
        UnityHelper.MonoSingleton<AnalyticsManager>.Instance.GodLikeLoginFail();
        UnityHelper.MonoSingleton<AnalyticsManager>.Instance.GodLikeLoginFail(AppSettings.Instance.currentBuildSettings.MarketCodeName);
        OnAuthenticateCallback.Invoke(false, "Login Failed");
    }
    /**
	 * Kor: 로그아웃을 수행합니다.
	 * Eng: Do logout.
	 */
    public void Logout()
    {
        // RemoveAllListeners clears listeners added from code, so callers must subscribe to
        // OnAuthenticateCallback again after a logout.
        DeleteStoredLoginData();

        authState = eAuthState.None;

        OnAuthenticateCallback.RemoveAllListeners();
    }

    /// <summary>
    /// There is one view at a time. CloseWebView destroys its GameObject and nulls this field, so
    /// the next call builds a fresh view with fresh handlers.
    /// </summary>
    UniWebView webView;
    IEnumerator ShowWebViewForLogin(string url)
    {
        if (string.IsNullOrEmpty(url))
            yield break;

        // Handlers are attached only when the view is created. A view that still exists is reused
        // with the handlers it already has.
        if (webView == null)
        {
            var gameObj = new GameObject("WebView");
            webView = gameObj.AddComponent<UniWebView>();
            webView.ShowToolBar(true);
            var doneText = StrMGR.Instance.GetString(15, 15);
            UniWebView.SetDoneButtonText(doneText);

            // After a successful load, a full cookie set means the login is done, so the view
            // closes and Login reruns. Without cookies the page is shown so the user can sign in.
            // A failed load ends the process through FinalFail.
            webView.OnLoadComplete += (UniWebView view, bool success, string errorMessage) =>
                                      {
                                          UnityEngine.Debug.Log("GodlikeServiceManager.ShowWebViewForLogin() : OnLoadComplete\n" +
                                                 "success = " + success + "\n" +
                                                 "errorMessage = " + errorMessage);

                                          if (success)
                                          {
                                              if (HasLoginAccount())
                                              {
                                                  CloseWebView();
                                                  OnReceiveLogin();
                                              }
                                              else
                                                  webView.Show(false);

                                          }
                                          else
                                          {
                                              UnityEngine.Debug.LogError("Loading failed: " + errorMessage);

                                              FinalFail();
                                          }
                                      };

            // Any message from the page closes the view and reruns Login, whatever the message
            // contains.
            webView.OnReceivedMessage += (UniWebView WebView, UniWebViewMessage message) =>
                                         {
                                             UnityEngine.Debug.Log("GodlikeServiceManager.ShowWebViewForLogin() : OnReceivedMessage\n" +
                                                    "message = " + message);

                                             CloseWebView();

                                             OnReceiveLogin();
                                         };

            // If the user closes the view without a full cookie set, the stored data is wiped and
            // failure is reported. Returning true lets the view close.
            webView.OnWebViewShouldClose += (UniWebView WebView) =>
                                            {
                                                UnityEngine.Debug.Log("GodlikeServiceManager.ShowWebViewForLogin() : OnWebViewShouldClose");

                                                CloseWebView();

                                                if (!HasLoginAccount())
                                                {
                                                    DeleteStoredLoginData();

                                                    // The message is empty when no authentication has
                                                    // happened yet (None) and "View Closed" in any other
                                                    // state.
                                                    switch (authState)
                                                    {
                                                        case eAuthState.None:
                                                            {
                                                                OnAuthenticateCallback.Invoke(false, string.Empty);
                                                            }
                                                            break;

                                                        default:
                                                            {
                                                                OnAuthenticateCallback.Invoke(false, "View Closed");
                                                            }
                                                            break;
                                                    }
                                                }
                                                else
                                                {
                                                    OnReceiveLogin();
                                                }

                                                return true;
                                            };
            // This lets the Android back key cancel the login, handled in OnReceivedKeyCode below.
            webView.OnReceivedKeyCode += OnReceivedKeyCode;
        }

        // The view is only loaded here. It becomes visible later, in OnLoadComplete, and only when
        // the page left no full cookie set.
        webView.toolBarShow = false;
        webView.url = url;
        webView.Load();
    }

    void CloseWebView()
    {
        if (webView != null)
        {
            Destroy(webView.gameObject);
            webView = null;
        }
    }
    /// <summary>
    /// Resets authState to None before rerunning Login, so a close event during this attempt
    /// reports an empty message.
    /// </summary>
    public void GodLikeLogin()
    {
        this.authState = GodlikeServiceManager.eAuthState.None;
        OnReceiveLogin();
    }

    /// <summary>
    /// Used by every web-view event to run Login again, and each run counts toward TryCount.
    /// </summary>
    void OnReceiveLogin()
    {
        StopCoroutine(Login());
        StartCoroutine(Login());
    }

    void DeleteStoredLoginData()
    {
        // Each cookie is overwritten with an empty value and an expiry at the Unix epoch. The
        // domain and path match the login cookies, so the web view drops them.
        PlayerPrefs.DeleteKey("GodLike");


        // 로그인 도메인 토큰정보 리셋
        UniWebView.SetCookie(ServiceURLs.Login,
                             AccountInfo.Kies.AccountId + "=" + "; " +
                             "expires = " + "Thu, 01 Jan 1970 00:00:00 GMT; " +
                             "domain=" + ServiceURLs.DomainLogin + "; " +
                             "path=/");

        UniWebView.SetCookie(ServiceURLs.Login,
                             AccountInfo.Kies.UserName + "=" + "; " +
                             "expires = " + "Thu, 01 Jan 1970 00:00:00 GMT; " +
                             "domain=" + ServiceURLs.DomainLogin + "; " +
                             "path=/");

        UniWebView.SetCookie(ServiceURLs.Login,
                             AccountInfo.Kies.Token + "=" + "; " +
                             "expires = " + "Thu, 01 Jan 1970 00:00:00 GMT; " +
                             "domain=" + ServiceURLs.DomainLogin + "; " +
                             "path=/");


        // Reads the cookies back after expiring them and masks the token, so the log shows whether
        // the deletion took effect.
        UnityEngine.Debug.Log("GodlikeServiceManager.DeleteStoredLoginData() : Delete stored login data. => " + "\n" +
               "AccountId : " + UniWebView.GetCookie(ServiceURLs.Login, AccountInfo.Kies.AccountId) + "\n" +
               "UserName : " + UniWebView.GetCookie(ServiceURLs.Login, AccountInfo.Kies.UserName) + "\n" +
               "Token : " + (string.IsNullOrEmpty(UniWebView.GetCookie(ServiceURLs.Login, AccountInfo.Kies.Token)) ? "(empty)" : "****"));
    }

    /// <summary>
    /// Returns true only when all three cookies are non-empty and the cookie token differs from the
    /// stored token. For example, stored "A" with cookie "B" returns true, stored "A" with cookie
    /// "A" returns false, and no stored data with cookie "B" returns true.
    /// </summary>
    bool GetLoginAccount(out AccountInfo accountInfo)
    {
        accountInfo = null;
        AccountInfo storedAccountInfo = ComUtils.LoadInfoPrefs<AccountInfo>("GodLike", true);

        // Missing stored data becomes an empty AccountInfo with a null tocken, so any non-empty
        // cookie token counts as different.
        if (storedAccountInfo == null)
            storedAccountInfo = new AccountInfo();


        string cookie_account_id = UniWebView.GetCookie(ServiceURLs.Login, AccountInfo.Kies.AccountId);
        string cookie_user_name = UniWebView.GetCookie(ServiceURLs.Login, AccountInfo.Kies.UserName);
        string cookie_token = UniWebView.GetCookie(ServiceURLs.Login, AccountInfo.Kies.Token);

        if (!string.IsNullOrEmpty(cookie_account_id) &&
            !string.IsNullOrEmpty(cookie_user_name) &&
            !string.IsNullOrEmpty(cookie_token))
        {
            accountInfo = new AccountInfo(cookie_account_id,
                                         cookie_user_name,
                                         cookie_token);
        }
        UnityEngine.Debug.LogError("accountInfo      ::      " + accountInfo);
        UnityEngine.Debug.LogError("storedAccountInfo      ::      " + storedAccountInfo);

        if (accountInfo != null)
            UnityEngine.Debug.LogError("accountInfo.tocken      ::      " + (string.IsNullOrEmpty(accountInfo.tocken) ? "(empty)" : "****"));
        if (storedAccountInfo != null)
            UnityEngine.Debug.LogError("storedAccountInfo.tocken      ::      " + (string.IsNullOrEmpty(storedAccountInfo.tocken) ? "(empty)" : "****"));

        // The out value is set whenever the three cookies exist, even when the tokens match and
        // the result is false.
        return (accountInfo != null && storedAccountInfo != null && accountInfo.tocken != storedAccountInfo.tocken);

    }

    /// <summary>
    /// The result depends only on whether all three cookies are non-empty, not on the stored
    /// PlayerPrefs data.
    /// </summary>
    bool HasLoginAccount()
    {
        AccountInfo accountInfo = null;
        AccountInfo storedAccountInfo = ComUtils.LoadInfoPrefs<AccountInfo>("GodLike", true);

        if (storedAccountInfo == null)
            storedAccountInfo = new AccountInfo();


        string cookie_account_id = UniWebView.GetCookie(ServiceURLs.Login, AccountInfo.Kies.AccountId);
        string cookie_user_name = UniWebView.GetCookie(ServiceURLs.Login, AccountInfo.Kies.UserName);
        string cookie_token = UniWebView.GetCookie(ServiceURLs.Login, AccountInfo.Kies.Token);

        if (!string.IsNullOrEmpty(cookie_account_id) &&
            !string.IsNullOrEmpty(cookie_user_name) &&
            !string.IsNullOrEmpty(cookie_token))
        {
            accountInfo = new AccountInfo(cookie_account_id,
                                         cookie_user_name,
                                         cookie_token);
        }


        return (accountInfo != null);

    }



    /// <summary>
    /// Runs the same three-cookie test as HasLoginAccount.
    /// </summary>
    bool TestLoginAccount()
    {
        AccountInfo accountInfo = null;
        AccountInfo storedAccountInfo = ComUtils.LoadInfoPrefs<AccountInfo>("GodLike", true);

        if (storedAccountInfo == null)
            storedAccountInfo = new AccountInfo();


        string cookie_account_id = UniWebView.GetCookie(ServiceURLs.Login, AccountInfo.Kies.AccountId);
        string cookie_user_name = UniWebView.GetCookie(ServiceURLs.Login, AccountInfo.Kies.UserName);
        string cookie_token = UniWebView.GetCookie(ServiceURLs.Login, AccountInfo.Kies.Token);

        if (!string.IsNullOrEmpty(cookie_account_id) &&
            !string.IsNullOrEmpty(cookie_user_name) &&
            !string.IsNullOrEmpty(cookie_token))
        {
            accountInfo = new AccountInfo(cookie_account_id,
                                         cookie_user_name,
                                         cookie_token);
        }

        return accountInfo != null ? true : false;
    }


    IEnumerator AuthorizeToken(string token, string username)
    {
        // The request is a GET with the token and username in the query string, inserted as given.
        var uri = new Uri(string.Format("{0}?token={1}&username={2}", ServiceURLs.AutorizeToken, token, username));
        var httpRequest =
            new BestHTTP.HTTPRequest(uri, BestHTTP.HTTPMethods.Get, OnRequestFinishedAuthorizedToken);

        // a request cannot be connect to the remote server : set ConnectTimeout
        int timeOutSeconds = 10;
        // Disabling the cache makes every check reach the server instead of reusing an earlier
        // answer.
        httpRequest.DisableCache = true;
        // With timeOutSeconds = 10, the connect timeout is 20 seconds and the whole request times
        // out after 10 seconds.
        httpRequest.ConnectTimeout = TimeSpan.FromSeconds(timeOutSeconds * 2);
        // if a request does not finished in the given time : set Timeout property
        httpRequest.Timeout = TimeSpan.FromSeconds(timeOutSeconds);

        yield return httpRequest.Send();
    }

    /// <summary>
    /// Only a Finished request with a successful response changes authState. A "SUCCESS" status
    /// gives Succeeded and "EXPIRED" gives Expired, while "FAIL" and any other value give Failed.
    /// Aborts, timeouts, errors and unsuccessful responses only log, so authState keeps its
    /// previous value.
    /// </summary>
    void OnRequestFinishedAuthorizedToken(HTTPRequest originalRequest, HTTPResponse response)
    {
        switch (originalRequest.State)
        {
            case HTTPRequestStates.Finished:
                if (response.IsSuccess)
                {
                    var json = response.DataAsText;
                    var authorizeTokenResult = JsonUtility.FromJson<AuthorizeTokenResult>(json);
                    switch (authorizeTokenResult.TOKEN)
                    {
                        case AuthorizeTokenResult.ResultType.Success:
                            {
                                authState = eAuthState.Succeeded;
                            }
                            break;

                        case AuthorizeTokenResult.ResultType.Failed:
                            {
                                authState = eAuthState.Failed;
                            }
                            break;

                        case AuthorizeTokenResult.ResultType.Expired:
                            {
                                authState = eAuthState.Expired;
                            }
                            break;

                        default:
                            authState = eAuthState.Failed;
                            break;
                    }
                }
                break;

            #region Not responsed cases

            // None of these failure cases notify OnAuthenticateCallback. Listeners have already
            // received the success signal from Login.
            case HTTPRequestStates.Aborted:
                {
                    var msg = "Connection Aborted!";
                    UnityEngine.Debug.LogError(msg);
                    break;
                }

            case HTTPRequestStates.ConnectionTimedOut:
                {
                    var msg = "Connection Timed Out!";
                    UnityEngine.Debug.LogError(msg);
                    break;
                }

            case HTTPRequestStates.TimedOut:
                {
                    var msg = "Processing the request Timed Out!";
                    UnityEngine.Debug.LogError(msg);
                    break;
                }

            case HTTPRequestStates.Error:
                {
                    string exceptionInfo =
                        (originalRequest.Exception != null ? originalRequest.Exception.Message + "\n" + originalRequest.Exception.StackTrace : "No Exception");
                    var msg = "Request Finished with Error!\n" + exceptionInfo;
                    UnityEngine.Debug.LogError(msg);
                    break;
                }

            default:
                {
                    UnityEngine.Debug.LogWarning("GodlikeServiceManager.OnRequestFinishedAuthorizedToken() : HTTPRequest State = " + originalRequest.State.ToString());
                    break;
                }

                #endregion
        }
    }

    /// <summary>
    /// The Android back key closes the view, wipes the stored login data and reports failure with
    /// an empty message. Other key codes are ignored.
    /// </summary>
    void OnReceivedKeyCode(UniWebView webView, int keyCode)
    {
        switch (keyCode)
        {
            case 4: // KEYCODE BACK
                {
                    CloseWebView();
                    DeleteStoredLoginData();
                    OnAuthenticateCallback.Invoke(false, string.Empty);
                }
                break;
        }
    }
}
