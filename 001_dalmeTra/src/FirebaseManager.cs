/*
 * Wraps Firebase Analytics and Cloud Messaging behind one persistent singleton that does nothing
 * off Android and iOS devices. Start hooks the static messaging events, then builds an
 * AnalyticsOverride whose Initialize checks Firebase dependencies, fixing them asynchronously when
 * needed, and runs a callback that fires OnInitialized once and sets Initialized. Every analytics
 * call and every Subscribe or Unsubscribe first checks IsValidPlatform and Initialized and returns
 * silently if either is false. Token and message events are relayed to the public UnityAction
 * fields. The day and night methods build topic names from AppSettings' live flag, market and
 * application version.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityHelper;
using Firebase;
using Firebase.Analytics;
using Firebase.Messaging;
using Firebase.Extensions;
using dalmeTra.BlueMarbleM.Client;

[Persistent(true)]
public sealed class FirebaseManager : MonoSingleton<FirebaseManager>
{
    /// <summary>
    /// Destroy 될 때 리스너를 삭제
    /// </summary>
    protected override void OnDestroy()
    {
        // The FirebaseMessaging events are static, so they would keep calling this destroyed
        // instance's handlers unless they are unhooked here.
        FirebaseMessaging.TokenReceived -= TokenReceived;
        FirebaseMessaging.MessageReceived -= MessageReceived;
        // After unhooking, this drops every outside subscriber so nothing registered on this
        // object outlives it.
        Clear();
        base.OnDestroy();
    }

    /// <summary>
    /// 모든 리스너를 삭제
    /// </summary>
    public void Clear()
    {
        // These are plain public delegate fields, not events, so nulling them removes all
        // subscribers at once; any caller can also replace them with an assignment.
        OnInitialized   = null;
        OnTokenReceived = null;
        OnMessageReceived = null;
    }

    /// Initialization

    /// <summary>
    /// 초기화에 성공한 뒤 호출됩니다.
    /// </summary>
    public UnityAction OnInitialized;

    /// <summary>
    /// 지원 플랫폼의 유무
    /// </summary>
    public static bool IsValidPlatform
    {
        get
        {
            // The Editor is ruled out first, so play mode in the Editor never touches Firebase,
            // whatever the build target.
            if (Application.isEditor)
                return false;

            // Only Android and iOS players pass. On any other platform every guarded method in
            // this class returns without doing anything.
            return (Application.platform == RuntimePlatform.Android ||
                    Application.platform == RuntimePlatform.IPhonePlayer);
        }
    }

    /// Analytics

    public AnalyticsOverride Analytics
    {
        // Assigned only in Start after the platform check, so it stays null on unsupported
        // platforms.
        get;
        private set;
    }

    /// <summary>
    /// Becomes true only inside the analytics initialization callback. It stays false on
    /// unsupported platforms and when Firebase dependencies cannot be resolved, and messaging
    /// subscriptions depend on it as well as analytics.
    /// </summary>
    public bool Initialized
    {
        get;
        private set;
    }

    /// Messaging

    /// <summary>
    /// 토큰을 받았을때 호출됩니다.
    /// </summary>
    public UnityAction<string> OnTokenReceived;

    /// <summary>
    /// 메시지를 받았을 때 호출 됩니다.
    /// </summary>
    public UnityAction<FirebaseMessage> OnMessageReceived;

    /// Member methods

    void Start()
    {
        // Start always sets this to false first, so the flag only turns true through the callback
        // below.
        Initialized = false;

        // 지원 플랫폼이 아니면 리턴
        if (!IsValidPlatform)
            return;

        // Hooking messaging has its own try block, so a failure here only logs a warning and
        // analytics setup still runs.
        try
        {
            // 토큰 이벤트 메서드 연결
            FirebaseMessaging.TokenReceived += TokenReceived;
            // 메시지 이벤트 메서드 연결
            FirebaseMessaging.MessageReceived += MessageReceived;
        }
        catch (System.Exception e)
        {
            Debug.LogWarning(e.Message);
        }

        try
        {
            // Analytics is created before Initialize is called, so the property is non-null even
            // if Initialize throws or never reaches its callback.
            Analytics = new AnalyticsOverride();

            // The callback runs at once when dependencies are already available, or later on the
            // main thread after FixDependenciesAsync succeeds. If the dependencies stay
            // unavailable it never runs, and Initialized stays false.
            Analytics.Initialize(() => {
                // 이벤트 핸들러 호출
                if (OnInitialized != null)
                    OnInitialized();

                // Clearing the field makes OnInitialized fire at most once. A handler added after
                // this point is never called, so check Initialized before subscribing.
                OnInitialized = null;
                // This flag is set after the handlers run, so a handler that calls LogEvent or
                // Subscribe on this manager during OnInitialized is dropped by the Initialized
                // check.
                Initialized   = true;
            });
        }
        catch (System.Exception e)
        {
            Debug.LogWarning(e.Message);
        }
    }
    /// <summary>
    /// Relays only the token string from the event arguments. With no subscriber the token is
    /// dropped.
    /// </summary>
    void TokenReceived(object sender, TokenReceivedEventArgs args)
    {
        // 이벤트 핸들러 호출
        if (OnTokenReceived != null)
            OnTokenReceived(args.Token);
    }

    /// <summary>
    /// Relays the FirebaseMessage from the event arguments to OnMessageReceived, if one is set.
    /// </summary>
    void MessageReceived(object sender, MessageReceivedEventArgs args)
    {
        // 이벤트 핸들러 호출
        if (OnMessageReceived != null)
            OnMessageReceived(args.Message);
    }

    #region Analytics

    /// <summary>
    /// Once Initialized is true, Analytics is non-null. The nested wrapper then checks its own
    /// dependency status before calling Firebase.
    /// </summary>
    public void SetUserId(string userId)
    {
        // 지원 플랫폼이 아니면 리턴
        if (!IsValidPlatform)
            return;

        if (!Initialized)
            return;

        Analytics.SetUserId(userId);
    }

    /// <summary>
    /// firebaseManager.SetUserProperty(FirebaseAnalytics.UserPropertySignUpMethod, "Facebook");
    /// </summary>

    public void SetUserProperty(string name, string property)
    {
        // 지원 플랫폼이 아니면 리턴
        if (!IsValidPlatform)
            return;

        if (!Initialized)
            return;

        Analytics.SetUserProperty(name, property);
    }

    /// <summary>
    /// A shorthand that sets Firebase's predefined sign-up-method user property to the given value.
    /// </summary>
    public void SetUserPropertySignUp(string property)
    {
        // 지원 플랫폼이 아니면 리턴
        if (!IsValidPlatform)
            return;

        if (!Initialized)
            return;

        Analytics.SetUserProperty(FirebaseAnalytics.UserPropertySignUpMethod, property);
    }

    /// <summary>
    /// Forwards the screen name and screen class to the wrapper's SetCurrentScreen.
    /// </summary>
    public void SetCurrentScreen(string screenName, string screenClass)
    {
        // 지원 플랫폼이 아니면 리턴
        if (!IsValidPlatform)
            return;

        if (!Initialized)
            return;

        Analytics.SetCurrentScreen(screenName, screenClass);
    }

    /// <summary>
    /// This overload sends an event with no parameters, and it carries no comment of its own unlike
    /// the overloads below.
    /// </summary>
    public void LogEvent(string name)
    {
        if (!IsValidPlatform)
            return;

        if (!Initialized)
            return;

        Analytics.LogEvent(name);
    }

    /// <summary>
    /// Sends the event with any number of Firebase Parameter objects. Passing none behaves like the
    /// name-only overload at the Firebase call.
    /// </summary>
    public void LogEvent(string name, params Parameter[] parameters)
    {
        // 지원 플랫폼이 아니면 리턴
        if (!IsValidPlatform)
            return;

        if (!Initialized)
            return;

        Analytics.LogEvent(name, parameters);
    }

    /// <summary>
    /// This overload and the three after it differ only in the type of the single parameter value.
    /// Overload resolution picks the matching FirebaseAnalytics.LogEvent, so an int literal such as
    /// 5 lands here rather than in the long or double overload.
    /// </summary>
    public void LogEvent(string name, string parameterName, int parameterValue)
    {
        // 지원 플랫폼이 아니면 리턴
        if (!IsValidPlatform)
            return;

        if (!Initialized)
            return;

        Analytics.LogEvent(name, parameterName, parameterValue);
    }

    public void LogEvent(string name, string parameterName, long parameterValue)
    {
        // 지원 플랫폼이 아니면 리턴
        if (!IsValidPlatform)
            return;

        if (!Initialized)
            return;

        Analytics.LogEvent(name, parameterName, parameterValue);
    }

    public void LogEvent(string name, string parameterName, double parameterValue)
    {
        // 지원 플랫폼이 아니면 리턴
        if (!IsValidPlatform)
            return;

        if (!Initialized)
            return;

        Analytics.LogEvent(name, parameterName, parameterValue);
    }

    public void LogEvent(string name, string parameterName, string parameterValue)
    {
        // 지원 플랫폼이 아니면 리턴
        if (!IsValidPlatform)
            return;

        if (!Initialized)
            return;

        Analytics.LogEvent(name, parameterName, parameterValue);
    }

    /// <summary>
    /// Holds the Firebase dependency status, and every member checks it before touching
    /// FirebaseAnalytics. The LogEvent overloads and Login catch exceptions and log them as errors.
    /// The user-identification setters call Firebase directly, without a try block.
    /// </summary>
    public class AnalyticsOverride
    {
        /// <summary>
        /// Starts as UnavailableOther, so Initialized reads false until Initialize has run
        /// CheckDependencies.
        /// </summary>
        Firebase.DependencyStatus dependencyStatus = Firebase.DependencyStatus.UnavailableOther;

        public AnalyticsOverride()
        {
            
        }

        public bool Initialized
        {
            get
            {
                // Only the Available status counts. Every other DependencyStatus value keeps all
                // of this wrapper's calls as no-ops.
                return this.dependencyStatus == Firebase.DependencyStatus.Available;
            }
        }

        /// <summary>
        /// Firebase 초기화
        /// </summary>
        internal void Initialize(UnityAction callback = null)
        {
            // 의존성 체크 시작
            dependencyStatus = Firebase.FirebaseApp.CheckDependencies();
            // 의존성에 문제가 있을 경우
            if (dependencyStatus != Firebase.DependencyStatus.Available)
            {
                // The callback and the Initialized flag it sets change on the main thread.
                Firebase.FirebaseApp.FixDependenciesAsync().ContinueWithOnMainThread(task =>
                {
                    // 의존성 재확인
                    dependencyStatus = Firebase.FirebaseApp.CheckDependencies();
                    // 의존성에 이상이 없을 경우
                    if (dependencyStatus == Firebase.DependencyStatus.Available)
                    {
                        // 애널리틱스 수집을 활성화
                        CollectionEnabled = true;

                        // 이벤트 핸들러 호출
                        if (callback != null)
                            callback();
                    }
                    else
                    {
                        // Only the error is logged here. The callback is never invoked, nothing in
                        // this class retries, and the outer manager stays uninitialized.
                        Debug.LogError(
                          "Could not resolve all Firebase dependencies: " + this.dependencyStatus);
                    }
                });
            }
            else
            {
                // In this already-available branch, CollectionEnabled is not set, unlike the
                // branch above where dependencies had to be fixed.
                Debug.Log(dependencyStatus);

                // 이벤트 핸들러 호출
                if (callback != null)
                    callback();
            }
        }

        #region Log Event

        /// <summary>
        /// 유저 데이터 수집 활성화
        /// </summary>
        public bool CollectionEnabled
        {
            // The property has only a setter, and it does nothing until the status is Available.
            // That is why the fix-dependencies branch assigns it only after re-checking the
            // status.
            set
            {
                if (Initialized)
                    FirebaseAnalytics.SetAnalyticsCollectionEnabled(value);
            }
        }

        /// <summary>
        /// GA 로그 보냅니다.
        /// </summary>
        internal void LogEvent(string name)
        {
            // Every overload in this region returns early on an unavailable status. Firebase
            // exceptions are caught and logged, so they never reach the caller.
            if (!Initialized)
                return;

            try
            {
                FirebaseAnalytics.LogEvent(name);
            }
            catch (System.Exception e)
            {
                Debug.LogError(e.Message);
            }
        }

        /// <summary>
        /// GA 로그 파라메터 포함 보냅니다.
        /// </summary>
        internal void LogEvent(string name, params Parameter[] parameters)
        {
            if (!Initialized)
                return;

            try
            {
                FirebaseAnalytics.LogEvent(name, parameters);
            }
            catch (System.Exception e)
            {
                Debug.LogError(e.Message);
            }
        }

        /// <summary>
        /// GA 로그 보냅니다.
        /// </summary>
        internal void LogEvent(string name, string parameterName, int parameterValue)
        {
            if (!Initialized)
                return;

            try
            {
                FirebaseAnalytics.LogEvent(name, parameterName, parameterValue);
            }
            catch (System.Exception e)
            {
                Debug.LogError(e.Message);
            }
        }

        /// <summary>
        /// GA 로그 보냅니다.
        /// </summary>
        internal void LogEvent(string name, string parameterName, long parameterValue)
        {
            if (!Initialized)
                return;

            try
            {
                FirebaseAnalytics.LogEvent(name, parameterName, parameterValue);
            }
            catch (System.Exception e)
            {
                Debug.LogError(e.Message);
            }
        }

        /// <summary>
        /// GA 로그 보냅니다.
        /// </summary>
        internal void LogEvent(string name, string parameterName, double parameterValue)
        {
            if (!Initialized)
                return;

            try
            {
                FirebaseAnalytics.LogEvent(name, parameterName, parameterValue);
            }
            catch (System.Exception e)
            {
                Debug.LogError(e.Message);
            }
        }

        /// <summary>
        /// GA 로그 보냅니다.
        /// </summary>
        internal void LogEvent(string name, string parameterName, string parameterValue)
        {
            if (!Initialized)
                return;

            try
            {
                FirebaseAnalytics.LogEvent(name, parameterName, parameterValue);
            }
            catch (System.Exception e)
            {
                Debug.LogError(e.Message);
            }
        }

        #endregion

        #region User Identification

        /// <summary>
        /// Logs Firebase's predefined login event with no parameters. It is not routed through the
        /// outer manager, so only this wrapper's dependency check guards it.
        /// </summary>
        public void Login()
        {
            // 초기화되지 않았다면 리턴
            if ( !Initialized )
                return;

            try
            {
                Firebase.Analytics.FirebaseAnalytics.LogEvent(Firebase.Analytics.FirebaseAnalytics.EventLogin);
            }
            catch (System.Exception e)
            {
                Debug.LogError(e.Message);
            }
        }

        /// <summary>
        /// 유저 ID를 설정합니다.
        /// </summary>
        public void SetUserId(string userId)
        {
            // 초기화되지 않았다면 리턴
            if (!Initialized)
                return;

            FirebaseAnalytics.SetUserId(userId);
        }

        /// <example>
        /// FirebaseAnalytics.SetUserProperty(name, property);
        /// </example>
        public void SetUserProperty(string name, string property)
        {
            // 초기화되지 않았다면 리턴
            if (!Initialized)
                return;

            FirebaseAnalytics.SetUserProperty(name, property);
        }

        public void SetUserPropertySignUp(string property)
        {
            // 초기화되지 않았다면 리턴
            if (!Initialized)
                return;

            // Delegates to SetUserProperty, so the Initialized check runs twice on this path.
            SetUserProperty(Firebase.Analytics.FirebaseAnalytics.UserPropertySignUpMethod, property);
        }

        public void SetCurrentScreen(string screenName, string screenClass)
        {
            // 초기화되지 않았다면 리턴
            if (!Initialized)
                return;

            FirebaseAnalytics.SetCurrentScreen(screenName, screenClass);
        }

        #endregion
    }

    #endregion

    #region Messaging

    /// <summary>
    /// The topic string is passed through unchanged. The helpers below add the "/topics/" prefix
    /// themselves, and each subscription is logged as a warning.
    /// </summary>
    public void Subscribe(string topic)
    {
        // 지원 플랫폼이 아니면 리턴
        if (!IsValidPlatform)
            return;

        if (!Initialized)
            return;

        FirebaseMessaging.Subscribe(topic);
        Debug.LogWarning("Subscribe ==> " + topic);
    }

    public void Unsubscribe(string topic)
    {
        // 지원 플랫폼이 아니면 리턴
        if (!IsValidPlatform)
            return;

        if (!Initialized)
            return;

        FirebaseMessaging.Unsubscribe(topic);
        Debug.LogWarning("Unsubscribe ==> " + topic);
    }

    /// <summary>
    /// The topic set is built from the live flag, the market and the version. For example, a live
    /// GooglePlayStore build with version 1.2.3 subscribes to "/topics/ALL", "/topics/GOOGLE" and
    /// "/topics/v1.2.3". A non-live build gets "/topics/DevALL", "/topics/DevGOOGLE" and
    /// "/topics/Devv1.2.3".
    /// </summary>
    public void DaySubscribe()
    {
        if (AppSettings.Instance.IsLive)
        {
            Subscribe("/topics/" + "ALL");

            switch (AppSettings.Instance.currentBuildSettings.market)
            {
                case AppSettings.eMarketKind.GooglePlayStore:
                // ChinaMarket_MJ shares the GOOGLE topic. Markets not listed in the switch get
                // only the ALL topic and the version topic.
                case AppSettings.eMarketKind.ChinaMarket_MJ:
                    Subscribe("/topics/" + "GOOGLE");
                    break;
                case AppSettings.eMarketKind.Appstore:
                    Subscribe("/topics/" + "APPLE");
                    break;
                case AppSettings.eMarketKind.OneStore:
                    Subscribe("/topics/" + "ONESTORE");
                    break;
            }

            Subscribe("/topics/v" + AppSettings.Instance.ApplicationVersion);
        }
        else
        {
            Subscribe("/topics/Dev" + "ALL");

            switch (AppSettings.Instance.currentBuildSettings.market)
            {
                case AppSettings.eMarketKind.GooglePlayStore:
                case AppSettings.eMarketKind.ChinaMarket_MJ:
                    Subscribe("/topics/Dev" + "GOOGLE");
                    break;
                case AppSettings.eMarketKind.Appstore:
                    Subscribe("/topics/Dev" + "APPLE");
                    break;
                case AppSettings.eMarketKind.OneStore:
                    Subscribe("/topics/Dev" + "ONESTORE");
                    break;
            }

            Subscribe("/topics/Devv" + AppSettings.Instance.ApplicationVersion);
        }
    }

    /// <summary>
    /// Mirrors DaySubscribe name for name, so it removes exactly the topics that method added. A
    /// new market or topic has to be added to both methods.
    /// </summary>
    public void DayUnsubscribe()
    {
        if (AppSettings.Instance.IsLive)
        {
            Unsubscribe("/topics/" + "ALL");
            switch (AppSettings.Instance.currentBuildSettings.market)
            {
                case AppSettings.eMarketKind.GooglePlayStore:
                case AppSettings.eMarketKind.ChinaMarket_MJ:
                    Unsubscribe("/topics/" + "GOOGLE");
                    break;
                case AppSettings.eMarketKind.Appstore:
                    Unsubscribe("/topics/" + "APPLE");
                    break;
                case AppSettings.eMarketKind.OneStore:
                    Unsubscribe("/topics/" + "ONESTORE");
                    break;
            }

            Unsubscribe("/topics/v" + AppSettings.Instance.ApplicationVersion);
        }
        else
        {
            Unsubscribe("/topics/Dev" + "ALL");

            switch (AppSettings.Instance.currentBuildSettings.market)
            {
                case AppSettings.eMarketKind.GooglePlayStore:
                case AppSettings.eMarketKind.ChinaMarket_MJ:
                    Unsubscribe("/topics/Dev" + "GOOGLE");
                    break;
                case AppSettings.eMarketKind.Appstore:
                    Unsubscribe("/topics/Dev" + "APPLE");
                    break;
                case AppSettings.eMarketKind.OneStore:
                    Unsubscribe("/topics/Dev" + "ONESTORE");
                    break;
            }

            Unsubscribe("/topics/Devv" + AppSettings.Instance.ApplicationVersion);
        }
    }

    /// <summary>
    /// Night topics are separate from the day set, so the day methods and the night methods can be
    /// toggled independently. A live build gets "/topics/NIGHTALL", and any other build gets
    /// "/topics/DevNIGHTALL".
    /// </summary>
    public void NightSubscribe()
    {
        string topic = string.Empty;

        if (AppSettings.Instance.IsLive)
        {
            topic = "/topics/" + "NIGHTALL";
        }
        else
        {
            topic = "/topics/Dev" + "NIGHTALL";
        }

        if (!string.IsNullOrEmpty(topic))
        {
            Subscribe(topic);
        }
    }

    /// <summary>
    /// Builds the same topic name as NightSubscribe, so it removes exactly that subscription.
    /// </summary>
    public void NightUnsubscribe()
    {
        string topic = string.Empty;
        if (AppSettings.Instance.IsLive)
        {
            topic = "/topics/" + "NIGHTALL";
        }
        else
        {
            topic = "/topics/Dev" + "NIGHTALL";
        }

        if (!string.IsNullOrEmpty(topic))
        {
            Unsubscribe(topic);
        }
    }
    #endregion
}
