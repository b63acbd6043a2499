// Stand-in for TextMesh Pro (namespace TMPro): UI text components holding their text; color and
// enabled come from Graphic as in TMP.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : MaskableGraphic
    {
        [SerializeField] internal string m_text = "";
        public virtual string text { get { return m_text; } set { m_text = value; } }
    }

    public class TextMeshProUGUI : TMP_Text { }
}
