// Stand-in for the Spine runtime (Spine.Unity): SkeletonAnimation, a skeleton renderer that draws nothing and keeps the animation name it is told to play.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public string AnimationName;
    }
}
