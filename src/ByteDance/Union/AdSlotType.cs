/*
 * Ad formats with explicit values 0 to 7; there is no count member, so the range ends at DrawFeed.
 */
namespace ByteDance.Union
{
    /// <summary>
    /// 广告类型枚举
    /// </summary>
    public enum AdSlotType //广告类型枚举
    {
        Banner = 0, //Banner广告
        InteractionAd = 1, //插屏广告
        Splash = 2, //开屏广告
        CachedSplash = 3, //预请求开屏广告
        Feed = 4, //信息流广告（自渲染）
        RewardVideo = 5, //激励视频广告
        FullScreenVideo = 6, //全屏视频广告
        DrawFeed = 7, //沉浸式信息流广告
    }
}
