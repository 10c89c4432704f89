// Stand-in for Unity's UI (UnityEngine.UI): the components the game's scripts read and set. Nothing is drawn.
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color;
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>
        /// Only listeners added in code are kept; Unity's version is a UnityEvent, which also calls
        /// listeners set in the Inspector.
        /// </summary>
        public class ButtonClickedEvent
        {
            Action calls;
            public void AddListener(Action call) => calls += call;
            public void Invoke() => calls?.Invoke();
        }
    }

    public class RawImage : Behaviour
    {
        public Texture texture;
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
    }

    public class Toggle : Behaviour
    {
        public bool isOn = true;
    }

    public class CanvasScaler : Behaviour
    {
        public float scaleFactor = 1;
    }
}
