// Stand-in for UnityEngine's Light: a state holder, nothing is lit.
namespace UnityEngine
{
    public class Light : Behaviour
    {
        public float intensity = 1f;
    }
}
