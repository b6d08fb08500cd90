// Part of the Unity engine stand-in: the few uGUI types the game names (Text, Button, EventSystem), plain state; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }
    public class EventSystem : UIBehaviour { }
}

namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;
    using UnityEngine.Events;

    public class Text : UIBehaviour
    {
        public string text { get; set; } = "";
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        readonly ButtonClickedEvent _onClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick => _onClick;
    }
}

namespace UnityEngine.SocialPlatforms
{
    // Named by no line of the game; DHGamecenter only imports the namespace.
    public interface ILocalUser { }
}
