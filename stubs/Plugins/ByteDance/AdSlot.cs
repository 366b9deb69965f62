// Stand-in for the ByteDance.Union (Pangle) ad SDK: the ad request. No ad is shown, so only the
// reward name and amount are kept; the other settings are accepted and ignored.
namespace ByteDance.Union
{
    public class AdSlot
    {
        internal string rewardName;
        internal int rewardAmount;

        public class Builder
        {
            readonly AdSlot slot = new AdSlot();

            public Builder SetCodeId(string codeId) { return this; }
            public Builder SetSupportDeepLink(bool support) { return this; }
            public Builder SetImageAcceptedSize(int width, int height) { return this; }
            public Builder SetRewardName(string name) { slot.rewardName = name; return this; }
            public Builder SetRewardAmount(int amount) { slot.rewardAmount = amount; return this; }
            public Builder SetUserID(string userId) { return this; }
            public Builder SetOrientation(AdOrientation orientation) { return this; }
            public AdSlot Build() { return slot; }
        }
    }
}
