using TMPro;
using UnityEngine;

/// <summary>
/// Holds the garden's trees, grasses and flowers and their counts. Making an item spends nothing
/// but grows the green hearts, which raise the garden level; MakeManager shows the item.
/// </summary>
public class GardenManager : MonoBehaviour
{
    public GardenItem[] trees;
    public GardenItem[] grasses;
    public GardenItem[] flowers;

    public int gardenItemCount;
    public int ownNum;
    public bool isGardenLevelUp;

    public MakeManager makeManager;

    // 정원 레벨 L 에 필요한 초록 하트 수 (index = level).
    public int[] levelGreenHearts;

    public GameObject risingText;
    public GameObject risingTextPosition;
    public Canvas canvas;

    private GardenItem lastMadeItem;

    /// <summary>
    /// A first run (no saved items) gets one item per slot under MakeManager's roots; a slot with
    /// children holds that many more copies. Saved items that were made are shown again at once.
    /// </summary>
    void Start()
    {
        if (trees == null || trees.Length == 0)
        {
            trees = MakeCatalogue("tree", makeManager.greenTreeRoot, makeManager.redTreeRoot, makeManager.yellowTreeRoot, makeManager.blueTreeRoot, makeManager.rareTreeRoot);
            grasses = MakeCatalogue("grass", makeManager.greenGrassRoot, makeManager.redGrassRoot, makeManager.yellowGrassRoot, makeManager.blueGrassRoot, makeManager.rareGrassRoot);
            flowers = MakeCatalogue("flower", makeManager.greenFlowerRoot, makeManager.redFlowerRoot, makeManager.yellowFlowerRoot, makeManager.blueFlowerRoot, makeManager.rareFlowerRoot);
            return;
        }

        makeManager.isForDataLoadMaking = true;
        foreach (GardenItem[] items in new[] { trees, grasses, flowers })
        {
            for (int i = 0; i < items.Length; i++)
            {
                for (int q = 0; q < items[i].currentQuantity; q++)
                {
                    makeManager.MakeTheRealItem(i, items[i], items[i].type);
                }
            }
        }
        makeManager.isForDataLoadMaking = false;
    }

    private GardenItem[] MakeCatalogue(string type, params GameObject[] roots)
    {
        System.Collections.Generic.List<GardenItem> items = new System.Collections.Generic.List<GardenItem>();
        foreach (GameObject root in roots)
        {
            foreach (Transform slot in root.transform)
            {
                GardenItem item = new GardenItem();
                item.type = type;
                item.name = slot.gameObject.name;
                item.maxQuantity = 1 + slot.childCount;
                items.Add(item);
            }
        }
        return items.ToArray();
    }

    /// <summary>
    /// Makes one more of the item at uiIndex of that type ("tree", "grass" or "flower"), if the
    /// garden level allows it and it is not at its maximum quantity.
    /// </summary>
    public void MakeGardenItem(int uiIndex, string type)
    {
        GardenItem[] items = type == "tree" ? trees : type == "grass" ? grasses : flowers;
        GardenItem item = items[uiIndex];
        if (item.currentQuantity >= item.maxQuantity || CryDataTest.Instance.gardenLevel < item.requestGardenLevel)
        {
            return;
        }

        item.currentQuantity++;
        item.isOn = true;
        ownNum++;
        gardenItemCount++;
        lastMadeItem = item;
        CryDataTest.Instance.greenHeart += item.greenHeart;
        CheckGardenLevelUp();
        CryDataTest.Instance.DisplayAllInfo();
        makeManager.MakeTheRealItem(uiIndex, item, type);
    }

    public void CheckGardenLevelUp()
    {
        while (CryDataTest.Instance.gardenLevel + 1 < levelGreenHearts.Length
            && CryDataTest.Instance.greenHeart >= levelGreenHearts[CryDataTest.Instance.gardenLevel + 1])
        {
            CryDataTest.Instance.gardenLevel++;
            isGardenLevelUp = true;
        }
    }

    /// <summary>
    /// Floats the green hearts the last made item gave above the garden.
    /// </summary>
    public void MakeRisingText()
    {
        if (lastMadeItem == null)
        {
            return;
        }
        GameObject newRisingText = Instantiate(risingText, new Vector2(0, 0), Quaternion.identity);
        newRisingText.GetComponent<TextMeshProUGUI>().text = "+" + lastMadeItem.greenHeart;
        newRisingText.GetComponent<RectTransform>().SetParent(canvas.transform, false);
        newRisingText.GetComponent<RectTransform>().position = Camera.main.WorldToScreenPoint(risingTextPosition.transform.position);
    }
}
