using UnityEngine;

/// <summary>
/// Noona's growth: which look is selected, which growth stages were reached, the garden levels
/// that unseal each story chapter, and the change from one look to the next.
/// </summary>
public class NoonaManager : MonoBehaviour
{
    public int SelectedNoonaNum;
    public int PrevNoonaNum;
    public bool[] isGrowth = new bool[5];
    public bool isGrowthForMission;
    public int[] unsealLevels;
    public StoryDirector storyDirector;
    // 성장 단계별 노나 모습.
    public GameObject[] noonas;
    public CameraEffectManager cameraEffectManager;

    /// <summary>
    /// Noona grows one stage once every memory of her next chapter is watched: the camera flies to
    /// her and the magic effect changes her look.
    /// </summary>
    public void GrowNoona()
    {
        if (SelectedNoonaNum + 1 >= noonas.Length) return; // her last look: no stage left to grow into
        if (!CryDataTest.Instance.dataManager.memoryManager.CheckNextChapterAllWatched()) return;
        PrevNoonaNum = SelectedNoonaNum;
        SelectedNoonaNum++;
        isGrowth[SelectedNoonaNum] = true;
        isGrowthForMission = true;
        cameraEffectManager.needNoonaChange = true;
        cameraEffectManager.enabled = true;
        cameraEffectManager.ZoomInTheTarget(noonas[PrevNoonaNum]);
    }

    public void ChangeNoona(int prev, int next)
    {
        noonas[prev].SetActive(false);
        noonas[next].SetActive(true);
    }
}
