// Stand-in for Unity's UI (UnityEngine.UI), events (UnityEngine.Events) and the drag interfaces
// of UnityEngine.EventSystems. Nothing is drawn: the host reads what the components hold.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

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

    /// <summary>
    /// The normalized position moves the content across the width it has beyond the viewport. Its
    /// movement is elastic: once the drag ends, content dragged past either end eases back inside.
    /// </summary>
    public class ScrollRect : MonoBehaviour, IBeginDragHandler, IEndDragHandler
    {
        const float Elasticity = 0.1f;
        public RectTransform content;
        public bool horizontal = true;
        bool dragging;

        public void OnBeginDrag(PointerEventData eventData) { dragging = true; }
        public void OnEndDrag(PointerEventData eventData) { dragging = false; }

        void LateUpdate()
        {
            float x = content.localPosition.x, inside = x > 0 ? 0 : x < -Range ? -Range : x;
            if (dragging || x == inside) return;
            x = Mathf.Abs(inside - x) < 0.005f ? inside : Mathf.Lerp(x, inside, Time.deltaTime / Elasticity);
            content.localPosition = new Vector3(x, content.localPosition.y, content.localPosition.z);
        }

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
