// Stand-in for the Spine runtime (Spine): an animation state that keeps what each track plays;
// nothing is drawn or animated.
using System.Collections.Generic;

namespace Spine
{
    public class Animation
    {
        public string Name { get; internal set; }
    }

    public class TrackEntry
    {
        public int TrackIndex { get; internal set; }
        public Animation Animation { get; internal set; }
        public bool Loop { get; internal set; }
    }

    public class AnimationState
    {
        readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var entry = new TrackEntry { TrackIndex = trackIndex, Animation = new Animation { Name = animationName }, Loop = loop };
            tracks[trackIndex] = entry;
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            tracks.TryGetValue(trackIndex, out var entry);
            return entry;
        }
    }
}
