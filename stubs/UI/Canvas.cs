// Stand-in for UnityEngine's Canvas, CanvasRenderer and ICanvasRaycastFilter: state holders, nothing is drawn.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
    }

    public class CanvasRenderer : Component
    {
        Color color = Color.white;

        public Color GetColor() => color;
        public void SetColor(Color c) => color = c;
    }

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }
}
