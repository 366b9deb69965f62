/// <summary>
/// Reward-ad slot identifiers for offline reward, super sacrifice and sacrifice speed-up.
/// </summary>
public static class AdType
{
    public const string OfflineReward = "YOUR_REWARD_AD_SLOT_ID";

    public const string SuperSacrifice = "YOUR_REWARD_AD_SLOT_ID";

    public const string SacrificeSpeed = "YOUR_REWARD_AD_SLOT_ID";
}
