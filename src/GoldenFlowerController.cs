/*
 * Handles a click on a golden flower: it plays a sound and credits the golden flower skill gauge.
 * It then lowers the shared goldenFlowerCount and flowerList that GoldenFlowerGenerator raises,
 * spawns the effect prefab and destroys itself.
 */
using UnityEngine;

public class GoldenFlowerController : MonoBehaviour
{
    // 클릭했을 때 생성할 이펙트
    public GameObject effect;
    public int point;

    void OnMouseDown()
    {
        GoldenFlowerTouchEvent();
    }

    public void GoldenFlowerTouchEvent()
    {
        MakeSoundEffect();

        SetGoldenFlowerGauge();

        if (CryDataTest.Instance.flowerManager.goldenFlowerCount > 0)
        {
            CryDataTest.Instance.flowerManager.goldenFlowerCount--;
        }

        CryDataTest.Instance.flowerManager.flowerList.Remove(gameObject);

        Instantiate(effect, gameObject.transform.position, Quaternion.identity);

        Destroy(gameObject);
    }

    private void MakeSoundEffect()
    {
        CryDataTest.Instance.soundEffectManager.FlowerSound(false);
    }

    private void SetGoldenFlowerGauge()
    {
        GoldenFlower goldenFlower = (GoldenFlower)CryDataTest.Instance.skillManager.skills[4];
        // Points and progress are given only while flowerSum is below the need for the current
        // level (currentLevel counts from 1). With a need of 10, a tap at sum 9 credits and makes
        // it 10; later taps still remove the flower but credit nothing.
        if (goldenFlower.flowerSum < goldenFlower.flowerNeedNums[goldenFlower.currentLevel - 1])
        {
            CryDataTest.Instance.AddFlowerPoint(gameObject, point);
            goldenFlower.flowerSum++;
            CryDataTest.Instance.skillManager.uiManager.UpdateGoldenFlowerNumberText(goldenFlower.flowerSum, goldenFlower.flowerNeedNums[goldenFlower.currentLevel - 1]);
            CryDataTest.Instance.skillManager.uiManager.SetOverlayValue(4, (goldenFlower.flowerNeedNums[goldenFlower.currentLevel - 1] - goldenFlower.flowerSum) / goldenFlower.flowerNeedNums[goldenFlower.currentLevel - 1]);
        }
    }
}
