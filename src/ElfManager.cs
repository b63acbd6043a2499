using UnityEngine;

/// <summary>
/// Holds the elves (Elf.json through ElfDataManager), their objects in the garden under
/// uiManager.elfRoot and the count of born elves the missions read.
/// </summary>
public class ElfManager : MonoBehaviour
{
    public Elf[] elfs;
    public long elfPointSum;
    public int maxElfDegreeIndex;
    public int maxElfDegreeIndexOld;
    public string elfHighestDegree;
    public string elfSecondHighestDegree;

    public int elfCountForMission; // 미션용 태어난 엘프 수
    public int bornSelectedIndex; // 탄생 이펙트 뒤에 태어날 엘프

    public ElfUIManager uiManager;
    public ElfMgrManager mgrManager;
    public CameraEffectManager cameraEffectManager;

    // GlobalWord의 이름을 엘프에 넣습니다. 불러온 엘프가 없으면 (첫 실행) 이름마다 엘프를 만듭니다.
    public void SetBaseElfInfo()
    {
        string[] names = GlobalWord.Instance.elfName;
        if (elfs == null || elfs.Length == 0)
        {
            elfs = new Elf[names.Length];
            for (int i = 0; i < elfs.Length; i++)
            {
                elfs[i] = new Elf();
            }
        }
        for (int i = 0; i < elfs.Length; i++)
        {
            elfs[i].elfName = names[i];
        }
    }

    // 엘프 탄생: 카메라가 그 엘프에게 다가가 탄생 이펙트를 보여 주고, 돌아오면 엘프가 걷습니다
    public void BornElf(int index)
    {
        bornSelectedIndex = index;
        GameObject elf = uiManager.elfRoot.transform.GetChild(index).gameObject;
        cameraEffectManager.targetElfSplineMove = elf.GetComponent<SWS.splineMove>();
        cameraEffectManager.enabled = true;
        cameraEffectManager.ZoomInTheElfTarget(elf);
    }

    // 불러온 엘프 중 태어난 엘프는 정원에 다시 나옵니다.
    void Start()
    {
        for (int i = 0; elfs != null && i < elfs.Length; i++)
        {
            uiManager.elfRoot.transform.GetChild(i).gameObject.SetActive(elfs[i].elfIsOn);
        }
    }

    // 탄생 이펙트가 끝나면 엘프가 정원에 나옵니다
    public void MakeElfEvent(int index)
    {
        uiManager.elfRoot.transform.GetChild(index).gameObject.SetActive(true);
        elfs[index].elfIsOn = true;
        elfs[index].levelBorned = 1;
        mgrManager.elfNumbers[index]++;
        mgrManager.elfActiveNumbers[index]++;
        elfCountForMission++;
    }
}
