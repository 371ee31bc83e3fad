// Stand-in for the Unity engine's UI (UnityEngine.UI): the Image, Text and Button that the scripts
// use, holding their values for a host to show. Nothing is drawn.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1;
        public Sprite sprite;
        public Color color = Color.white;

        /// <summary>Clamped to 0..1, as the engine does.</summary>
        public float fillAmount
        {
            get => fill;
            set => fill = value < 0 ? 0 : value > 1 ? 1 : value;
        }
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }
}
