// Stand-in for Unity's UI and event system (not Unity's code): texts, images, buttons with their
// click events, input fields and the selected object. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        [System.NonSerialized]
        ButtonClickedEvent clicked = new ButtonClickedEvent();
        internal GameObject[] targets = new GameObject[0];
        internal string[] methods = new string[0];

        public ButtonClickedEvent onClick { get { return clicked; } set { clicked = value; } }

        /// <summary>The view file's calls first, by method name on the target's scripts, then the
        /// listeners added in code.</summary>
        internal void Press()
        {
            for (int i = 0; i < targets.Length; i++)
            {
                if (targets[i] != null) targets[i].SendMessage(methods[i]);
            }
            clicked.Invoke();
        }
    }

    public class InputField : Selectable
    {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        public static EventSystem current { get; internal set; }
        public GameObject currentSelectedGameObject { get; private set; }
        public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
        internal override void EngineAwake() { current = this; }
    }
}
