// Stand-in for spine-unity (Spine.Unity): the UI component of a Spine skeleton; its skeleton art is
// not shipped, only its AnimationState.
using System;
using UnityEngine.UI;

namespace Spine.Unity
{
    public class SkeletonGraphic : MaskableGraphic
    {
        [NonSerialized] Spine.AnimationState state; // each clone gets its own

        public Spine.AnimationState AnimationState
        {
            get { return state ?? (state = new Spine.AnimationState()); }
        }
    }
}
