// Stand-in for Unity's uGUI (UnityEngine.UI) and the Canvas: graphics, selectables, scroll rect and
// layout groups as stored values. Nothing is drawn or laid out; EventSystem hit-tests the Graphics.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    /// <summary>
    /// Only the overlay mode exists here; Unity's RenderMode also has ScreenSpaceCamera and
    /// WorldSpace.
    /// </summary>
    public enum RenderMode { ScreenSpaceOverlay }

    public class Canvas : Behaviour
    {
        [SerializeField] internal RenderMode m_RenderMode;
        [SerializeField] internal int m_SortingOrder;
        public RenderMode renderMode { get { return m_RenderMode; } set { m_RenderMode = value; } }
        /// <summary>
        /// Read-only in this stub; Unity's Canvas also lets scripts set sortingOrder.
        /// </summary>
        public int sortingOrder { get { return m_SortingOrder; } }
    }

    [Serializable]
    public class RectOffset
    {
        public int left;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        [SerializeField] internal Color m_Color = Color.white;
        [SerializeField] internal bool m_RaycastTarget = true;
        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
        public virtual bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }

        [SerializeField] internal Sprite m_Sprite;
        [SerializeField] internal Type m_Type;
        [SerializeField] internal float m_FillAmount = 1f;
        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public Type type { get { return m_Type; } set { m_Type = value; } }
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] internal string m_Text = "";
        public virtual string text { get { return m_Text; } set { m_Text = value; } }
    }

    public class Selectable : UIBehaviour
    {
        [SerializeField] internal bool m_Interactable = true;
        /// <summary>
        /// Read-only here, while Unity's Selectable also has a setter for interactable.
        /// </summary>
        public bool interactable { get { return m_Interactable; } }
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] internal ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get { return m_OnClick; } }
    }

    public class Toggle : Selectable { }

    public class ScrollRect : UIBehaviour
    {
        [SerializeField] internal RectTransform m_Content;
        public RectTransform content { get { return m_Content; } set { m_Content = value; } }
    }

    public abstract class LayoutGroup : UIBehaviour
    {
        [SerializeField] internal RectOffset m_Padding = new RectOffset();
        public RectOffset padding { get { return m_Padding; } }
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        [SerializeField] internal float m_Spacing;
        /// <summary>
        /// Read-only here; Unity's layout group also lets scripts set spacing.
        /// </summary>
        public float spacing { get { return m_Spacing; } }
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
}
