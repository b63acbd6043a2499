using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One pet in the battle-ready screen's pet inventory (the petSlot prefab).
/// </summary>
public class PetSlotMgr : MonoBehaviour
{
    public int petIndex;
    public Image petImg;
    public Text petName;
}
