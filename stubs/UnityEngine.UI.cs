// Stand-in for Unity's UI package (UnityEngine.UI): texts and buttons with no rendering.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        // The handlers that the scene wires to the button, as the editor does.
        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();
            public void AddListener(Action call) => listeners.Add(call);
            public void Invoke() => listeners.ForEach(l => l());
        }
    }

    public class Toggle : MonoBehaviour
    {
        public bool interactable = true;
    }
}
