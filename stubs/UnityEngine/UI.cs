// Stand-in for the engine's UI and event-system types the game calls (Graphic, Image, Text,
// Slider, CanvasScaler, pointer handlers): a small replacement written for this port.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 24;
        /// <summary>There is no font: the width is the character count times the font size.</summary>
        public float preferredWidth { get { return (text ?? "").Length * fontSize; } }
    }

    public class Slider : MonoBehaviour
    {
        float _value;
        public float value { get { return _value; } set { _value = Mathf.Clamp01(value); } }
    }

    public class CanvasScaler : MonoBehaviour
    {
        public Vector2 referenceResolution = new Vector2(720, 1280);
        public float matchWidthOrHeight;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
}
