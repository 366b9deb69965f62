// Stand-in for the ByteDance.Union (Pangle) ad SDK: every rewarded video loads at once.
namespace ByteDance.Union
{
    public static class SDK
    {
        public static AdNative CreateAdNative() { return new AdNative(); }
    }

    public class AdNative
    {
        public void LoadRewardVideoAd(AdSlot adSlot, IRewardVideoAdListener listener)
        {
            listener.OnRewardVideoAdLoad(new RewardVideoAd(adSlot));
        }
    }
}
