// Stand-in for UnityEngine's Camera: nothing is rendered.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
    }
}
