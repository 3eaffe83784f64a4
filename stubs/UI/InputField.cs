// Stand-in for UnityEngine.UI's InputField: holds the typed text.
namespace UnityEngine.UI
{
    public class InputField : Behaviour
    {
        public string text = "";
    }
}
