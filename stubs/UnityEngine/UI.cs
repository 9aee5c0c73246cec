// Stands in for the Unity engine: the UI components (Graphic, Image, Text, Selectable, Button, ScrollRect, LayoutUtility).
using UnityEngine.Events;

namespace UnityEngine.UI {

    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : MonoBehaviour {
        [SerializeField] Color m_Color = Color.white;
        public virtual Color color { get => m_Color; set => m_Color = value; }
        public RectTransform rectTransform => (RectTransform) transform;
    }

    public class Image : Graphic { }

    public class Text : Graphic {
        [SerializeField] string m_Text = "";
        /// <summary>
        /// Unity's Text setter turns null into an empty string and marks the mesh for rebuild; this
        /// stub stores any value as given, null included.
        /// </summary>
        public virtual string text { get => m_Text; set => m_Text = value; }
        public TextAnchor alignment;
        public int fontSize = 14;
    }

    public struct ColorBlock {
        public Color normalColor, highlightedColor, pressedColor, disabledColor;
        public float colorMultiplier;

        public static ColorBlock defaultColorBlock => new ColorBlock {
            normalColor = Color.white, highlightedColor = new Color(0.96f, 0.96f, 0.96f), pressedColor = new Color(0.78f, 0.78f, 0.78f),
            disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f), colorMultiplier = 1
        };
    }

    [RequireComponent(typeof(RectTransform))]
    public class Selectable : MonoBehaviour {
        public bool interactable = true;
        public ColorBlock colors = ColorBlock.defaultColorBlock;
    }

    public class Button : Selectable {
        public UnityEvent onClick = new UnityEvent();
    }

    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : MonoBehaviour {
        public bool inertia = true;
    }

    public static class LayoutUtility {
        /// <summary>Characters x fontSize x 0.5 of the Text on the object, else the rect width.</summary>
        public static float GetPreferredWidth(RectTransform rect) {
            var text = rect.GetComponent<Text>();
            return text != null ? text.text.Length * text.fontSize * 0.5f : rect.rect.width;
        }
    }

}
