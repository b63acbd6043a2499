using UnityEngine;

/// <summary>
/// Counts the elves of each kind (ElfMgr.json through ElfMgrDataManager): all copies with the
/// original one, those active in the garden and those resting.
/// </summary>
public class ElfMgrManager : MonoBehaviour
{
    public ElfManager elfManager;
    public ElfMgrUIManager uiManager;

    public int[] elfNumbers = new int[10];
    public int[] elfActiveNumbers = new int[10];
    public int[] elfRestNumbers = new int[10];

    public int additonalElfCountForMission; // 미션용 추가 엘프 수

    // 그 종류에 원래 엘프 말고 추가 엘프가 있는지
    public bool IsNeedToStartAddtionalElf(int index)
    {
        return elfNumbers[index] >= 2;
    }

    // 원래 엘프들을 정원에서 쉬게 합니다
    public void OriginalElfRest()
    {
        foreach (Transform elf in elfManager.uiManager.elfRoot.transform)
        {
            elf.gameObject.SetActive(false);
        }
    }
}
