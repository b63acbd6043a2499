using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the golden flowers now in the garden and their count.
/// </summary>
public class FlowerManager : MonoBehaviour
{
    public int goldenFlowerCount;
    public List<GameObject> flowerList = new List<GameObject>();
}
