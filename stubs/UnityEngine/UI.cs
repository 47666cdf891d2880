// Stand-in for the game engine's UI widgets (UnityEngine.UI): nothing is drawn; the host prints them
// and clicks and slides them (Button.onClick is the host's way in).
using System;

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        public float minValue;
        public float maxValue = 1;
        float current;

        public float value
        {
            get => current;
            set => current = Math.Clamp(value, minValue, maxValue);
        }
    }

    public class Button : Component
    {
        public bool interactable = true;
        public Action onClick;
    }

    public class Text : Component
    {
        public string text = "";
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Image : Component
    {
        public Sprite sprite;
    }
}
