// Stand-in for UnityEngine's Sprite and Font: named assets with no image or glyphs.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class Font : Object
    {
    }
}
