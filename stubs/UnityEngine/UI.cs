// Stand-in for the Unity engine's UI: only the members that the game's scripts and the example call.
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Slider : Behaviour
    {
        float current;
        public float minValue = 0, maxValue = 1;
        public float value { get => current; set => current = Math.Clamp(value, minValue, maxValue); }
    }
}
