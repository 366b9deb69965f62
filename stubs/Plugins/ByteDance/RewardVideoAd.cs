// Stand-in for the ByteDance.Union (Pangle) ad SDK: a rewarded video that is watched to the end at
// once (OnAdShow, OnRewardVerify(true, ...)) and closes on the next frame (OnAdClose).
using System.Collections;
using UnityEngine;

namespace ByteDance.Union
{
    public class RewardVideoAd
    {
        readonly AdSlot slot;
        IRewardAdInteractionListener listener;

        internal RewardVideoAd(AdSlot slot) { this.slot = slot; }

        public void SetRewardAdInteractionListener(IRewardAdInteractionListener listener)
        {
            this.listener = listener;
        }

        public void ShowRewardVideoAd()
        {
            listener.OnAdShow();
            listener.OnRewardVerify(true, slot.rewardAmount, slot.rewardName);
            new GameObject("[RewardVideoAd]").AddComponent<AdCloser>().Close(listener);
        }

        public void Dispose() { }
    }

    // Delivers OnAdClose a frame after the show, on the engine's frame loop.
    internal class AdCloser : MonoBehaviour
    {
        internal void Close(IRewardAdInteractionListener listener) { StartCoroutine(CloseNextFrame(listener)); }

        IEnumerator CloseNextFrame(IRewardAdInteractionListener listener)
        {
            yield return null;
            Destroy(gameObject);
            listener.OnAdClose();
        }
    }
}
