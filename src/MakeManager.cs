/*
 * Reveals garden objects that already exist in the scene for a bought or loaded item. Each of
 * tree, grass and flower has five color roots (green, red, yellow, blue, rare) whose child counts
 * are cached in Awake. MakeTheRealItem routes by type string, and the Make methods turn one flat
 * UI index into a root and a child index. MakeTheRealItemByQuantity then activates the matching
 * child, either at once when isForDataLoadMaking is set, or by handing it to the camera zoom.
 * Nothing is instantiated here, so the scene must hold every slot in the same order as the UI
 * list.
 */
using UnityEngine;

public class MakeManager : MonoBehaviour
{
    public GardenCheatManager gardenCheatManager; // 치트

    public GameObject greenTreeRoot;
    public GameObject redTreeRoot;
    public GameObject yellowTreeRoot;
    public GameObject blueTreeRoot;
    public GameObject rareTreeRoot;

    /// <summary>
    /// Filled once in Awake from each root's child count. These values mark where each color's
    /// range begins in the flat UI index, and adding or removing children at runtime does not
    /// update them.
    /// </summary>
    public int greenTreeRootCount;
    public int redTreeRootCount;
    public int yellowTreeRootCount;
    public int blueTreeRootCount;
    public int rareTreeRootCount;

    public GameObject greenGrassRoot;
    public GameObject redGrassRoot;
    public GameObject yellowGrassRoot;
    public GameObject blueGrassRoot;
    public GameObject rareGrassRoot;

    public int greenGrassRootCount;
    public int redGrassRootCount;
    public int yellowGrassRootCount;
    public int blueGrassRootCount;
    public int rareGrassRootCount;

    public GameObject greenFlowerRoot;
    public GameObject redFlowerRoot;
    public GameObject yellowFlowerRoot;
    public GameObject blueFlowerRoot;
    public GameObject rareFlowerRoot;

    public int greenFlowerRootCount;
    public int redFlowerRootCount;
    public int yellowFlowerRootCount;
    public int blueFlowerRootCount;
    public int rareFlowerRootCount;

    public GameObject treeUIRoot;  // 트리 UI의 루트
    public GameObject grassUIRoot; // 풀 UI의 루트
    public GameObject flowerUIRoot; // 꽃 UI의 루트

    public CameraEffectManager cameraEffectManager;

    // 로딩 데이터로부터 만들어지면 애니메이션 보여주지 않고,
    // 그동안은 보여주기 위해.
    public bool isForDataLoadMaking;

    /// <summary>
    /// Runs in Awake so the counts exist before any MakeTheRealItem call made from another script's
    /// Start or later. Every root must be assigned or this throws NullReferenceException.
    /// </summary>
    public void Awake()
    {
        greenTreeRootCount = greenTreeRoot.transform.GetChildCount();
        redTreeRootCount = redTreeRoot.transform.GetChildCount();
        yellowTreeRootCount = yellowTreeRoot.transform.GetChildCount();
        blueTreeRootCount = blueTreeRoot.transform.GetChildCount();
        rareTreeRootCount = rareTreeRoot.transform.GetChildCount();

        greenGrassRootCount = greenGrassRoot.transform.GetChildCount();
        redGrassRootCount = redGrassRoot.transform.GetChildCount();
        yellowGrassRootCount = yellowGrassRoot.transform.GetChildCount();
        blueGrassRootCount = blueGrassRoot.transform.GetChildCount();
        rareGrassRootCount = rareGrassRoot.transform.GetChildCount();

        greenFlowerRootCount = greenFlowerRoot.transform.GetChildCount();
        redFlowerRootCount = redFlowerRoot.transform.GetChildCount();
        yellowFlowerRootCount = yellowFlowerRoot.transform.GetChildCount();
        blueFlowerRootCount = blueFlowerRoot.transform.GetChildCount();
        rareFlowerRootCount = rareFlowerRoot.transform.GetChildCount();
    }

    /// <summary>
    /// CheckOpening runs first on every call, even when type matches none of "tree", "grass" or
    /// "flower". The comparison is case-sensitive, so any other string only runs that check and
    /// makes nothing.
    /// </summary>
    public void MakeTheRealItem(int uiIndex, GardenItem gardenItem, string type)
    {
        // 조건 체크 후, 오픈.
        gardenCheatManager.CheckOpening();

        if (type == "tree")
        {
            MakeATree(uiIndex, gardenItem);
        }
        else if (type == "grass")
        {
            MakeAGrass(uiIndex, gardenItem);
        }
        else if (type == "flower")
        {
            MakeAFlower(uiIndex, gardenItem);
        }
    }

    // 트리 만들기
    private void MakeATree(int uiIndex, GardenItem gardenItem)
    {
        // Colors are laid out back to back in the order green, red, yellow, blue, rare, and each
        // branch subtracts the earlier counts. With green 3, red 2 and yellow 4: uiIndex 2 picks
        // green child 2; uiIndex 4 fails 4<3, then 4-3=1<2 picks red child 1; uiIndex 6 gives
        // 6-3-2=1<4, so yellow child 1.
        if (uiIndex < greenTreeRootCount)
        {
            MakeTheRealItemByQuantity(greenTreeRoot, uiIndex, gardenItem);
        }
        else if (uiIndex - greenTreeRootCount < redTreeRootCount)
        {
            MakeTheRealItemByQuantity(redTreeRoot, uiIndex - greenTreeRootCount, gardenItem);
        }
        else if (uiIndex - greenTreeRootCount - redTreeRootCount < yellowTreeRootCount)
        {
            MakeTheRealItemByQuantity(yellowTreeRoot, uiIndex - greenTreeRootCount - redTreeRootCount, gardenItem);
        }
        else if (uiIndex - greenTreeRootCount - redTreeRootCount - yellowTreeRootCount < blueTreeRootCount)
        {
            MakeTheRealItemByQuantity(blueTreeRoot, uiIndex - greenTreeRootCount - redTreeRootCount - yellowTreeRootCount, gardenItem);
        }
        else if (uiIndex - greenTreeRootCount - redTreeRootCount - yellowTreeRootCount - blueTreeRootCount < rareTreeRootCount)
        {
            MakeTheRealItemByQuantity(rareTreeRoot, uiIndex - greenTreeRootCount - redTreeRootCount - yellowTreeRootCount - blueTreeRootCount, gardenItem);
        }
        else {
            MakeTheRealItemByQuantity(greenTreeRoot, uiIndex, gardenItem);
        }
    }

    // 풀 만들기
    private void MakeAGrass(int uiIndex, GardenItem gardenItem)
    {
        // Same back-to-back layout and subtraction as MakeATree, using the grass counts.
        if (uiIndex < greenGrassRootCount)
        {
            MakeTheRealItemByQuantity(greenGrassRoot, uiIndex, gardenItem);
        }
        else if (uiIndex - greenGrassRootCount < redGrassRootCount)
        {
            MakeTheRealItemByQuantity(redGrassRoot, uiIndex - greenGrassRootCount, gardenItem);
        }
        else if (uiIndex - greenGrassRootCount - redGrassRootCount < yellowGrassRootCount)
        {
            MakeTheRealItemByQuantity(yellowGrassRoot, uiIndex - greenGrassRootCount - redGrassRootCount, gardenItem);
        }
        else if (uiIndex - greenGrassRootCount - redGrassRootCount - yellowGrassRootCount < blueGrassRootCount)
        {
            MakeTheRealItemByQuantity(blueGrassRoot, uiIndex - greenGrassRootCount - redGrassRootCount - yellowGrassRootCount, gardenItem);
        }
        else if (uiIndex - greenGrassRootCount - redGrassRootCount - yellowGrassRootCount - blueGrassRootCount < rareGrassRootCount)
        {
            MakeTheRealItemByQuantity(rareGrassRoot, uiIndex - greenGrassRootCount - redGrassRootCount - yellowGrassRootCount - blueGrassRootCount, gardenItem);
        }
        else
        {
            MakeTheRealItemByQuantity(greenGrassRoot, uiIndex, gardenItem);
        }
    }

    // 꽃 만들기
    private void MakeAFlower(int uiIndex, GardenItem gardenItem)
    {
        // Same layout and subtraction, using the flower counts.
        if (uiIndex < greenFlowerRootCount)
        {
            MakeTheRealItemByQuantity(greenFlowerRoot, uiIndex, gardenItem);
        }
        else if (uiIndex - greenFlowerRootCount < redFlowerRootCount)
        {
            MakeTheRealItemByQuantity(redFlowerRoot, uiIndex - greenFlowerRootCount, gardenItem);
        }
        else if (uiIndex - greenFlowerRootCount - redFlowerRootCount < yellowFlowerRootCount)
        {
            MakeTheRealItemByQuantity(yellowFlowerRoot, uiIndex - greenFlowerRootCount - redFlowerRootCount, gardenItem);
        }
        else if (uiIndex - greenFlowerRootCount - redFlowerRootCount - yellowFlowerRootCount < blueFlowerRootCount)
        {
            MakeTheRealItemByQuantity(blueFlowerRoot, uiIndex - greenFlowerRootCount - redFlowerRootCount - yellowFlowerRootCount, gardenItem);
        }
        else if (uiIndex - greenFlowerRootCount - redFlowerRootCount - yellowFlowerRootCount - blueFlowerRootCount < rareFlowerRootCount)
        {
            MakeTheRealItemByQuantity(rareFlowerRoot, uiIndex - greenFlowerRootCount - redFlowerRootCount - yellowFlowerRootCount - blueFlowerRootCount, gardenItem);
        }
        else
        {
            MakeTheRealItemByQuantity(greenFlowerRoot, uiIndex, gardenItem);
        }
    }

    // 가든 실제 아이템 수량에 따른 생성 처리.
    private void MakeTheRealItemByQuantity(GameObject root, int uiIndex, GardenItem gardenItem)
    {
        // maxQuantity 1이상만 따로 빼서 처리.
        if (gardenItem.maxQuantity > 1)
        {
            // 가든 아이템의 최대 수량.
            // ui 선택된 아이템을 루트로부터 지정.
            Transform slot = root.transform.GetChild(uiIndex);

            // 해당 아이템이 현재 활성화되지 않았다면.
            if (!slot.gameObject.activeInHierarchy)
            {
                // For items that can be owned more than once, the slot object stands for the first
                // unit and its children for the further ones. An inactive slot is turned on first,
                // and its children are checked only after that. activeInHierarchy is false
                // whenever any parent is off, so an inactive root makes the slot count as not yet
                // shown.
                if (isForDataLoadMaking)
                {
                    slot.gameObject.SetActive(true);
                }
                else
                {
                    // 카메라 이펙트 사용.
                    cameraEffectManager.enabled = true;
                    // Outside data loading nothing is activated in this method. The object is only
                    // passed to ZoomInTheTarget, with the camera manager enabled just before.
                    cameraEffectManager.ZoomInTheTarget(slot.gameObject);
                }
            }
            else
            {
                // 현재 활성화되어 있다면. 가든 실제 아이템 하위 자식들 체크 필요.
                for (int i = 0; i < slot.GetChildCount(); i++)
                {
                    // Children are scanned in hierarchy order and the first inactive one is
                    // revealed. The break stops after one, so each call adds exactly one unit, and
                    // if every child is already active the call changes nothing.
                    if (!slot.GetChild(i).gameObject.activeInHierarchy)
                    {
                        if (isForDataLoadMaking)
                        {
                            slot.GetChild(i).gameObject.SetActive(true);
                        }
                        else
                        {
                            cameraEffectManager.enabled = true;
                            cameraEffectManager.ZoomInTheTarget(slot.GetChild(i).gameObject);
                        }
                        // 활성화가 됐다면 탈출.
                        break;
                    }
                }
            }
        }
        else
        {
            // if maxQuantity = 1
            if (isForDataLoadMaking)
            {
                // Single-quantity items skip any active check and use the child at uiIndex
                // directly, so a repeat call activates, or zooms to, the same object again.
                root.transform.GetChild(uiIndex).gameObject.SetActive(true);
            }
            else
            {
                cameraEffectManager.enabled = true;
                cameraEffectManager.ZoomInTheTarget(root.transform.GetChild(uiIndex).gameObject);
            }
        }
    }
}
