// Stand-in for UnityEngine's Renderer and TrailRenderer: state holders, nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class TrailRenderer : Renderer
    {
        public float time = 5f;
    }
}
