using UnityEngine;

/// <summary>
/// The extra copies of the elves: elfAdditionalRoot, child [elf index], child [extra - 1].
/// </summary>
public class ElfMgrUIManager : MonoBehaviour
{
    public GameObject elfAdditionalRoot;
}
