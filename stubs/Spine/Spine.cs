// Stand-in for the Spine runtime (not Spine itself): the skeleton data is missing art, so an animation is
// just its name, current until cleared, and completes after a placeholder second.
using UnityEngine;

namespace Spine
{
    public class AnimationState
    {
        public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);
        public event CompleteDelegate Complete;

        internal const float Duration = 1f;
        string current;
        bool loop;
        float time;
        int loops;

        public void SetAnimation(int trackIndex, string animationName, bool loop)
        {
            current = animationName;
            this.loop = loop;
            time = 0;
            loops = 0;
        }

        public void ClearTracks() { current = null; }

        // The name of the current animation, as the scripts read it.
        public override string ToString() { return current ?? "<none>"; }

        internal void Update(float deltaTime)
        {
            if (current == null || (!loop && loops > 0)) return;
            time += deltaTime;
            if (time < Duration) return;
            time -= Duration;
            loops++;
            Complete?.Invoke(this, 0, loops);
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        AnimationState animationState;
        public AnimationState state { get { return animationState ?? (animationState = new AnimationState()); } }

        void Update() { state.Update(Time.deltaTime); }
    }
}
