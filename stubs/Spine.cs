// Stand-in for the Spine animation runtime (not Spine): it draws nothing; it keeps the animation set
// on each track, the attachments set, and bones whose X and Y keep what is written to them.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class Bone
    {
        public string name;
        public float X, Y;
    }

    public class Skeleton
    {
        readonly Dictionary<string, Bone> bones = new Dictionary<string, Bone>();
        public readonly Dictionary<string, string> attachments = new Dictionary<string, string>();

        public Bone FindBone(string name)
        {
            if (!bones.TryGetValue(name, out var bone)) bones[name] = bone = new Bone { name = name };
            return bone;
        }

        public void SetAttachment(string slot, string attachment) => attachments[slot] = attachment;
    }

    public class AnimationState
    {
        public readonly Dictionary<int, string> tracks = new Dictionary<int, string>();
        public void SetAnimation(int track, string name, bool loop) => tracks[track] = name;
    }
}

namespace Spine.Unity
{
    public class SkeletonGraphic : Behaviour
    {
        public readonly Spine.AnimationState AnimationState = new Spine.AnimationState();
    }

    public class SkeletonAnimator : Behaviour
    {
        public readonly Spine.Skeleton skeleton = new Spine.Skeleton();
        public Spine.Skeleton Skeleton => skeleton;
    }
}
