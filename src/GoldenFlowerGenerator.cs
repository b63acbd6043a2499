/*
 * Spawns a golden flower with sound 15 while fewer than four are counted, recording each in
 * flowerList and goldenFlowerCount.
 */
using UnityEngine;

public class GoldenFlowerGenerator : MonoBehaviour
{
    public GameObject goldenFlower;
    public FlowerManager flowerManager;

    public void GenerateGoldenFlower()
    {
        if (flowerManager.goldenFlowerCount < 4)
        {
            GameObject flower = Instantiate(goldenFlower, gameObject.transform.position, Quaternion.identity);

            CryDataTest.Instance.soundEffectManager.StartSound(15);

            flowerManager.flowerList.Add(flower);
            flowerManager.goldenFlowerCount++;
        }
    }

}
