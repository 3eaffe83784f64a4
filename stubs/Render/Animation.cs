// Stand-in for UnityEngine's Animation: nothing is animated.
namespace UnityEngine
{
    public class Animation : Behaviour
    {
        public void CrossFade(string animation, float fadeLength) { }
    }
}
