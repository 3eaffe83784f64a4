// Stand-in for UnityEngine's LayerMask: a bit mask of layers; the game's layers are Default (0) and Wheel (8).
namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };

        public static int NameToLayer(string name) => name == "Default" ? 0 : name == "Wheel" ? 8 : -1;
        public static string LayerToName(int layer) => layer == 0 ? "Default" : layer == 8 ? "Wheel" : "";

        public static int GetMask(params string[] layerNames)
        {
            int m = 0;
            foreach (string n in layerNames)
            {
                int l = NameToLayer(n);
                if (l >= 0) m |= 1 << l;
            }
            return m;
        }
    }
}
