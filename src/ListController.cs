/*
 * Points scrollRect at this object's RectTransform as its scrolled content.
 */
using UnityEngine;
using UnityEngine.UI;

public class ListController : MonoBehaviour {
    public ScrollRect scrollRect;

    public void SetContentByThis()
    {
        scrollRect.content = gameObject.GetComponent<RectTransform>();
    }
}
