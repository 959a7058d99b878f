// Stand-in for the Unity UI package's Button.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public bool interactable = true;
    }
}
