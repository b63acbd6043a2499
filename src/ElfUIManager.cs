using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// The elves in the garden (elfRoot, child [elf index]) and the elf screen's name, picture and arrows.
/// </summary>
public class ElfUIManager : MonoBehaviour
{
    public GameObject elfRoot;

    public TextMeshProUGUI elfName;
    public Image elfImage;
    public Sprite[] elfsOffImages;

    public GameObject leftArrow;
    public GameObject rightArrow;
    public GameObject elfExtraLeftArrow;
    public GameObject elfExtraRightArrow;
}
