// Stand-in for Unity's UnityEngine.EventSystems: the EventSystem with a UI hit test over the Graphics
// (rect = position +/- sizeDelta*lossyScale/2), pointer event data and the drag/drop handlers.
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }

    public class EventSystem : UIBehaviour
    {
        static EventSystem s_Current;

        // The active EventSystem of the scene (found again when the last one was destroyed or disabled).
        public static EventSystem current
        {
            get
            {
                if (s_Current == null || !s_Current.isActiveAndEnabled) s_Current = FindObjectOfType<EventSystem>();
                return s_Current;
            }
        }

        public bool IsPointerOverGameObject(int pointerId)
        {
            return Hits(Input.mousePosition).Count > 0;
        }

        // Graphics under eventData.position, topmost first.
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            foreach (var g in Hits(eventData.position)) raycastResults.Add(new RaycastResult { gameObject = g.gameObject });
        }

        // Active, enabled raycast targets under an enabled Canvas whose rect holds p; sorted by the
        // Canvas sortingOrder, then by drawing order (later in the hierarchy is on top).
        static List<Graphic> Hits(Vector2 p)
        {
            var hits = new List<Graphic>();
            foreach (var g in FindObjectsOfType<Graphic>())
            {
                var canvas = g.GetComponentInParent<Canvas>();
                var rt = g.GetComponent<RectTransform>();
                if (!g.isActiveAndEnabled || !g.raycastTarget || canvas == null || !canvas.isActiveAndEnabled || rt == null) continue;
                Vector3 c = rt.position, s = rt.lossyScale;
                Vector2 d = rt.sizeDelta;
                if (Mathf.Abs(p.x - c.x) <= Mathf.Abs(d.x * s.x) / 2 && Mathf.Abs(p.y - c.y) <= Mathf.Abs(d.y * s.y) / 2) hits.Add(g);
            }
            hits.Sort((a, b) => Order(b).CompareTo(Order(a)));
            return hits;
        }

        static string Order(Graphic g)
        {
            var key = "";
            for (var t = g.transform; t != null; t = t.parent) key = t.GetSiblingIndex().ToString("D6") + "." + key;
            return (g.GetComponentInParent<Canvas>().sortingOrder + 500000).ToString("D7") + ":" + key;
        }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position { get; set; }
        public GameObject pointerDrag { get; set; }
        public GameObject pointerEnter { get; set; }
    }

    public interface IEventSystemHandler { }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }
}
