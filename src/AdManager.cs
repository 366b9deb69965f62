/*
 * Plays rewarded video ads through the ad SDK and turns their outcome into caller callbacks.
 * ShowAd stores the callbacks and the ad name, which also serves as the slot code id. LoadAd then
 * requests a video while a waiting overlay is shown. The load listener either reports a pull
 * failure, or stores the ad, attaches a play listener and shows the ad at once. The play listener
 * records whether the reward was verified. When the ad closes, it routes to the success or failure
 * path, and both resume the music that was paused on load.
 */
using ByteDance.Union;
using System;
using Belsaro;

public class AdManager : Singleton<AdManager>
{
    private AdNative _ad_native;
    private RewardVideoAd _reward_video_ad;
    public string ad_type { get; private set; } = "";

    /// <summary>
    /// These hold the callbacks of the latest ShowAd call. A new call replaces them, so an ad still
    /// playing then reports to the new caller.
    /// </summary>
    private Action _successCallback;
    private Action _failCallback;
    private Action _failPullCallback;

    /// <summary>
    /// This is static, so SDK setup runs once per process even if more than one AdManager is built.
    /// Each instance still creates its own AdNative.
    /// </summary>
    private static bool _nativeInitialized = false;

    public AdManager()
    {
        if (!_nativeInitialized)
        {
            NativeInitialize();
        }
        if (_ad_native == null)
        {
            _ad_native = SDK.CreateAdNative();
        }
    }

    public static void NativeInitialize()
    {
        PlatformHelper.InitAdSDK();
        PlatformHelper.InitApplogSDK();
        _nativeInitialized = true;
    }

    void LoadAd(string ad_code_id)
    {
        // The previously shown ad is disposed before a new load, so only one RewardVideoAd is held
        // at a time.
        if (_reward_video_ad != null)
        {
            _reward_video_ad.Dispose();
            _reward_video_ad = null;
        }
        AdSlot slot = new AdSlot.Builder()
          .SetCodeId(ad_code_id)
          .SetSupportDeepLink(true)
          .SetImageAcceptedSize(1080, 1920)
          .SetRewardName("money_test") // 奖励的名称
          .SetRewardAmount(1000) // 奖励的数量
          .SetUserID(UserUtils.GetOpenId()) // 激励视频服务器验证使用
                                            // 支持横向和纵向广告 AdOrientation.Horizontal横版 Vertical纵版
          .SetOrientation(AdOrientation.Horizontal)
          .Build();
        // The overlay stays up until the load listener hides it in OnError or OnRewardVideoAdLoad.
        NetWaitingUI.Instance.Show(true, true);

        _ad_native.LoadRewardVideoAd(slot, new RewardVideoAdListener(this));
    }
    public void ShowAd(string name, Action successCallback, Action failCallback = null, Action failPullCallback = null)
    {
        ad_type = name;
        LogUtils.LogAd(ad_type);
        _successCallback = successCallback;
        _failCallback = failCallback;
        _failPullCallback = failPullCallback;
        // The name is used both as the logged ad type and as the SDK code id.
        LoadAd(name);
    }

    void OnSuccess()
    {
        GameEntity user = UserUtils.userEntity;
        // The watched-ads counter is only bumped when the user entity already has that component;
        // a count of 3 becomes 4.
        if (user.hasWatchAdsInfo) {
            int count = user.watchAdsInfo.count;
            count ++;
            user.ReplaceWatchAdsInfo(count);
        }

        _successCallback?.Invoke();
        Belsaro.AudioManager.Instance.UnPauseMusic();
    }

    void OnFail()
    {
        _failCallback?.Invoke();
        Belsaro.AudioManager.Instance.UnPauseMusic();
    }

    /// <summary>
    /// Music is not resumed here because it is paused only after a successful load, so a failed
    /// pull has nothing to undo.
    /// </summary>
    void OnFailPull()
    {
        _failPullCallback?.Invoke();
    }

    void OnAdCached()
    {
        _reward_video_ad.ShowRewardVideoAd();
    }

    /// <summary>
    /// 加载奖励视频广告回调
    /// </summary>
    private sealed class RewardVideoAdListener : IRewardVideoAdListener
    {
        private AdManager _ad_manager;
        public RewardVideoAdListener(AdManager ad_manager)
        {
            _ad_manager = ad_manager;
        }

        /// <summary>
        /// 激励视频广告加载出错的回调
        /// </summary>
        /// <param name="code">错误码</param>
        /// <param name="message">错误信息</param>
        public void OnError(int code, string message)
        {
            UnityEngine.Debug.LogError("OnRewardError: " + message);
            NetWaitingUI.Instance.Hide();
            _ad_manager.OnFailPull();
            LogUtils.LogAdFail(Belsaro.Singleton<AdManager>.Instance.ad_type);
        }

        /// <summary>
        /// 激励视频广告加载完成的回调
        /// </summary>
        /// <param name="ad">激励视频广告实例</param>
        public void OnRewardVideoAdLoad(RewardVideoAd ad)
        {
            UnityEngine.Debug.Log("OnRewardVideoAdLoad");
            NetWaitingUI.Instance.Hide();
            // Each loaded ad gets a fresh interaction listener, so its verification flag starts
            // false for every video.
            ad.SetRewardAdInteractionListener(new RewardAdInteractionListener(_ad_manager));
            // The ad must be stored before OnAdCached runs, because that method shows the ad read
            // from this field.
            _ad_manager._reward_video_ad = ad;
            _ad_manager.OnAdCached();

            Belsaro.AudioManager.Instance.PauseMusic();
        }

        /// <summary>
        /// 激励视频缓存回调
        /// </summary>
        public void OnRewardVideoCached()
        {
            UnityEngine.Debug.Log("OnRewardVideoCached");
        }
    }

    /// <summary>
    /// 广告播放情况回调
    /// </summary>
    private sealed class RewardAdInteractionListener : IRewardAdInteractionListener
    {
        private AdManager _ad_manager;
        /// <summary>
        /// This stays false unless OnRewardVerify reports true, so closing the ad before
        /// verification takes the failure path.
        /// </summary>
        private bool _reward_verified = false;
        public RewardAdInteractionListener(AdManager ad_manager)
        {
            _ad_manager = ad_manager;
        }
        /// <summary>
        /// 广告展示
        /// </summary>
        public void OnAdShow()
        {
            UnityEngine.Debug.Log("rewardVideoAd show");
            LogUtils.LogAdSuccess(Belsaro.Singleton<AdManager>.Instance.ad_type);
        }

        /// <summary>
        /// 点击下载条
        /// </summary>
        public void OnAdVideoBarClick()
        {
            UnityEngine.Debug.Log("rewardVideoAd bar click");
        }

        /// <summary>
        /// 广告关闭
        /// </summary>
        public void OnAdClose()
        {
            UnityEngine.Debug.Log("rewardVideoAd close");
            if (_reward_verified)
            {
                _ad_manager.OnSuccess();
            }
            else
            {
                _ad_manager.OnFail();
            }
            LogUtils.LogAdFinish(Belsaro.Singleton<AdManager>.Instance.ad_type);
        }

        /// <summary>
        /// 视频播放完成回调
        /// </summary>
        public void OnVideoComplete()
        {
            UnityEngine.Debug.Log("rewardVideoAd complete");
        }

        /// <summary>
        /// 视频播放出错
        /// </summary>
        public void OnVideoError()
        {
            UnityEngine.Debug.LogError("rewardVideoAd error");
        }

        /// <summary>
        /// 视频播放完成后的奖励验证回调，广告激励是否有效。
        /// </summary>
        /// <param name="rewardVerify">激励是否有效。分为两种情况："True" 或者 "False"。</param>
        /// <param name="rewardAmount">奖励数量。</param>
        /// <param name="rewardName">奖励名称。</param>
        public void OnRewardVerify(bool rewardVerify, int rewardAmount, string rewardName)
        {
            UnityEngine.Debug.Log("verify:" + rewardVerify + " amount:" + rewardAmount +
                " name:" + rewardName);
            _reward_verified = rewardVerify;
        }
    }

}
