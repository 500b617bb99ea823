// Stand-in for Unity's UI package (UnityEngine.UI): the components that src/ uses, holding the
// values that the scripts set and read.
using System;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1;
        public Sprite sprite;

        /// <summary>Kept to 0..1, as Unity does.</summary>
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0f, 1f); }
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;

        /// <summary>The button's graphic: the Image on its object.</summary>
        public Image image => GetComponent<Image>();
    }

    public class Scrollbar : Behaviour
    {
    }

    public class ScrollRect : Behaviour
    {
        public float horizontalNormalizedPosition;
    }
}
