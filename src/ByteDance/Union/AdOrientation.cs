/*
 * Orientation an ad is shown in: Vertical is 0, Horizontal 1.
 */
namespace ByteDance.Union
{
    public enum AdOrientation
    {
        Vertical = 0, //竖屏广告
        Horizontal = 1, //横屏广告
    }
}
