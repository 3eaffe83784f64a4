// Stand-in for UnityEngine.UI's Button: a state holder; the host invokes onClick when interactable.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }
}
