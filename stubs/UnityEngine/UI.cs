// Stand-in for the Unity engine's UI, written for this project: in place of the renderer, an element
// in the scene prints what it is given to show.
using System;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        private Color _color = Color.white;

        public override bool enabled
        {
            get => base.enabled;
            set
            {
                base.enabled = value;
                Show(value ? "shown" : "hidden");
            }
        }

        public Color color
        {
            get => _color;
            set
            {
                _color = value;
                Show("color " + value);
            }
        }

        protected void Show(string what)
        {
            if (Scene.Contains(gameObject))
            {
                Console.WriteLine($"[{name}] {what}");
            }
        }
    }

    public class Image : Graphic
    {
        private Sprite _sprite;

        public Sprite sprite
        {
            get => _sprite;
            set
            {
                _sprite = value;
                Show("sprite " + value);
            }
        }
    }

    public class Text : Graphic
    {
        private string _text;

        public string text
        {
            get => _text;
            set
            {
                _text = value;
                Show(value);
            }
        }
    }
}
