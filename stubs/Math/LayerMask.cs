// Stand-in for UnityEngine's LayerMask: a bit mask of layers; the game's layers are Default (0) and Wheel (8).
namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;

        public static implicit operator LayerMask(int v) => new LayerMask { value = v };

        public static int NameToLayer(string name) => name == "Default" ? 0 : name == "Wheel" ? 8 : -1;
    }
}
