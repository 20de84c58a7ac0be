// Stand-in for Unity's UI (UnityEngine.UI), events (UnityEngine.Events) and the drag interfaces
// of UnityEngine.EventSystems. Nothing is drawn: the host reads what the components hold.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke() { foreach (var call in listeners.ToArray()) call(); }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public Font font;
    }

    public class Image : MonoBehaviour
    {
        float fill = 1;
        public Sprite sprite;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }

    public class RawImage : MonoBehaviour
    {
        public Texture2D texture;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }

    /// <summary>The normalized position moves the content across the width it has beyond the viewport.</summary>
    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;
        public bool horizontal = true;

        float Range { get { return content.rect.width - ((RectTransform)transform).rect.width; } }

        public float horizontalNormalizedPosition
        {
            get { return -content.localPosition.x / Range; }
            set { content.localPosition = new Vector3(-value * Range, content.localPosition.y, content.localPosition.z); }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}
