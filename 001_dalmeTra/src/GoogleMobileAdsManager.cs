using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Events;


public sealed class GoogleMobileAdsManager : UnityHelper.MonoSingleton<GoogleMobileAdsManager>
{
    /// <summary>
    /// Rewarded 광고 로딩이 끝났을 때 호출됩니다 (성공 여부, 실패 메시지).
    /// </summary>
    public UnityAction<bool, string> OnAdLoaded;
    /// <summary>
    /// Rewarded 광고가 열리고 유저가 광고를 보기 시작했을 때 호출됩니다.
    /// </summary>
    public UnityAction OnAdOpening;

    /// <summary>
    /// Rewarded 광고가 시작되었을 때 호출됩니다.
    /// </summary>
    public UnityAction OnAdStarted;

    /// <summary>
    /// Rewarded 광고가 닫혔을 때 호출됩니다.
    /// </summary>
    public UnityAction OnAdClosed;

    /// <summary>
    /// Rewarded 광고에 대해 사용자에게 보상이 주어질 때 호출됩니다.
    /// </summary>
    public UnityAction<string, double> OnAdRewarded;

    /// <summary>
    /// Rewarded 광고 클릭으로 인해 사용자가 앱에서 나가려고 할 때 호출됩니다.
    /// </summary>
    public UnityAction OnAdLeavingApplication;

    /// <summary>
    /// 재생이 완료된 경우 호출됩니다.
    /// </summary>
    public UnityAction OnAdCompleted;


    // Use this for initialization
    protected override void OnAwake()
    {
        RewardBasedVideoAd ad = RewardBasedVideoAd.Instance;
        ad.OnAdLoaded += (sender, args) => Loaded(true, string.Empty);
        ad.OnAdFailedToLoad += (sender, args) => Loaded(false, args.Message);
        ad.OnAdOpening += (sender, args) => OnAdOpening?.Invoke();
        ad.OnAdStarted += (sender, args) => OnAdStarted?.Invoke();
        ad.OnAdClosed += (sender, args) => OnAdClosed?.Invoke();
        ad.OnAdRewarded += (sender, args) => OnAdRewarded?.Invoke(args.Type, args.Amount);
        ad.OnAdLeavingApplication += (sender, args) => OnAdLeavingApplication?.Invoke();
        ad.OnAdCompleted += (sender, args) => OnAdCompleted?.Invoke();
    }

    // The ad is shared across scenes: a destroyed manager stops relaying it.
    protected override void OnDestroy()
    {
        base.OnDestroy();
        OnAdLoaded = null;
        OnAdOpening = null;
        OnAdStarted = null;
        OnAdClosed = null;
        OnAdRewarded = null;
        OnAdLeavingApplication = null;
        OnAdCompleted = null;
    }

    private void Loaded(bool success, string message)
    {
        IsRequesting = false;
        OnAdLoaded?.Invoke(success, message);
    }

    /// <summary>
    /// 광고를 표시합니다.
    /// </summary>
    public void Show()
    {
        if (IsLoaded)
            RewardBasedVideoAd.Instance.Show();
    }

    /// <summary>
    /// 광고의 로딩의 완료상태를 반환합니다.
    /// </summary>
    public bool IsLoaded
    {
        get
        {
            return RewardBasedVideoAd.Instance.IsLoaded();
        }
    }

    /// <summary>
    /// 광고를 요청하는 중인지 여부를 반환합니다.
    /// </summary>
    public bool IsRequesting
    {
        get;
        private set;
    }

    /// <summary>
    /// 광고를 불러옵니다.
    /// </summary>
    public void Load(string adUnitId, bool test = false)
    {
        AdRequest.Builder builder = new AdRequest.Builder();
        if (test)
            builder.AddTestDevice(AdRequest.TestDeviceSimulator);
        IsRequesting = true;
        RewardBasedVideoAd.Instance.LoadAd(builder.Build(), adUnitId);
    }
}
