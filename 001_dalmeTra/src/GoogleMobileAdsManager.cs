using UnityEngine;
using UnityEngine.Events;


public sealed class GoogleMobileAdsManager : UnityHelper.MonoSingleton<GoogleMobileAdsManager>
{
    /// <summary>
    /// No shown code invokes these events, because every method below is empty.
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
    }

    /// <summary>
    /// 광고를 표시합니다.
    /// </summary>
    public void Show()
    {
    }

    /// <summary>
    /// 광고의 로딩의 완료상태를 반환합니다.
    /// </summary>
    public bool IsLoaded
    {
        get
        {
            // Always false, so callers never see an ad ready to show.
            return false;
        }
    }

    /// <summary>
    /// 광고를 요청하는 중인지 여부를 반환합니다.
    /// </summary>
    public bool IsRequesting
    {
        get;
        // Nothing in this class sets the value, so it stays false.
        private set;
    }

    /// <summary>
    /// 광고를 불러옵니다.
    /// </summary>
    public void Load(string adUnitId, bool test = false)
    {
    }
}
