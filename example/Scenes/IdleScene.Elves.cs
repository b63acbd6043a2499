using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Elves and their costumes in the idle scene: the elves in the garden (ElfManager, ElfMgrManager),
/// the costume shop (ElfCostumeManager) and the elf screen with its preview cameras (ECMChanger,
/// ElfInfoController).
/// </summary>
public static partial class IdleScene
{
    const int ElvesCount = 10, ElvesExtras = 2;
    static readonly string[] ElvesTypes = { "Hat", "Wing", "Staff" };

    static partial void BuildElves()
    {
        LayerMask.Define(8, "others");
        LayerMask.Define(9, "virtual");

        GameObject elvesGo = ElvesGo("ElfManager", root);
        ElfManager elfManager = elvesGo.AddComponent<ElfManager>();
        ElfUIManager elfUi = elvesGo.AddComponent<ElfUIManager>();
        ElfMgrManager mgr = elvesGo.AddComponent<ElfMgrManager>();
        ElfMgrUIManager mgrUi = elvesGo.AddComponent<ElfMgrUIManager>();
        elfManager.uiManager = elfUi;
        elfManager.mgrManager = mgr;
        mgr.elfManager = elfManager;
        mgr.uiManager = mgrUi;
        cry.elfManager = elfManager;

        GameObject ecmGo = ElvesGo("ElfCostumeManager", root);
        ElfCostumeManager ecm = ecmGo.AddComponent<ElfCostumeManager>();
        ElfCostumeUIManager ecmUi = ecmGo.AddComponent<ElfCostumeUIManager>();
        ECMChanger changer = ElvesGo("ECMChanger", root).AddComponent<ECMChanger>();
        ecm.uiManager = ecmUi;
        ecm.ecmChanager = changer;
        ecm.elfMgrManager = mgr;
        changer.elfCostumeManager = ecm;
        changer.uiManager = elfUi;
        changer.elfManager = elfManager;

        dataManager.elfDataManager.elfManager = elfManager;
        dataManager.elfMgrDataManager.elfMgrManager = mgr;
        dataManager.elfCostumeDataManager.elfCostumeManager = ecm;

        // Elves in the garden, off until born, then walking (splineMove). Elf i: children 0-2 with
        // Animators (child 2, child 1 is its preview camera), 3-5 the hat, wing and staff roots
        // (items 0-9, then BaseWing/BaseWand).
        elfUi.elfRoot = ElvesGo("ElfRoot", root);
        Transform[] walk = { ElvesGo("ElfWalkPoint", root).transform };
        ecmUi.hatRoot = new GameObject[ElvesCount];
        ecmUi.wingRoot = new GameObject[ElvesCount];
        ecmUi.staffRoot = new GameObject[ElvesCount];
        changer.renderCameras = new Camera[ElvesCount];
        for (int i = 0; i < ElvesCount; i++)
        {
            GameObject elf = ElvesGo("Elf" + i, elfUi.elfRoot, false);
            elf.AddComponent<SWS.splineMove>().points = walk;
            changer.renderCameras[i] = ElvesBody(elf);
            GameObject[] roots = new GameObject[3];
            for (int t = 0; t < 3; t++)
            {
                roots[t] = ElvesGo(ElvesTypes[t] + "s", elf);
                for (int k = 0; k < 10; k++)
                {
                    ElvesGo(ElvesTypes[t] + k, roots[t], false).AddComponent<Animator>();
                }
            }
            ElvesGo("BaseWing", roots[1]).AddComponent<Animator>();
            ElvesGo("BaseWand", roots[2]).AddComponent<Animator>();
            ecmUi.hatRoot[i] = roots[0];
            ecmUi.wingRoot[i] = roots[1];
            ecmUi.staffRoot[i] = roots[2];
        }

        // Extra copies: elfAdditionalRoot child [elf] child [extra-1], with children 0-2 (2 -> 1 its
        // virtual-mode camera), "Hat"/"Wing"/"Staff" (items 0-9), and child 9 its preview camera.
        mgrUi.elfAdditionalRoot = ElvesGo("ElfAdditionalRoot", root);
        changer.extraRenderCameras = new GameObject[ElvesCount];
        for (int i = 0; i < ElvesCount; i++)
        {
            GameObject copies = ElvesGo("Extras" + i, mgrUi.elfAdditionalRoot);
            changer.extraRenderCameras[i] = copies;
            for (int e = 1; e <= ElvesExtras; e++)
            {
                GameObject extra = ElvesGo("Extra" + e, copies, false);
                ElvesBody(extra);
                for (int t = 0; t < 3; t++)
                {
                    GameObject typeRoot = ElvesGo(ElvesTypes[t], extra);
                    for (int k = 0; k < 10; k++)
                    {
                        ElvesGo(ElvesTypes[t] + k, typeRoot, false);
                    }
                }
                for (int p = 6; p < 9; p++)
                {
                    ElvesGo("Part" + p, extra);
                }
                ElvesGo("Camera", extra, false).AddComponent<Camera>();
            }
        }

        // Costume shop: per type ten slots with cost, bonus and worn/not-worn texts; the quantity
        // text sits in the "Owned" panel, sealed until the item is bought.
        GameObject shop = ElvesGo("ElfCostumePanel", canvas);
        TextMeshProUGUI[][] texts = new TextMeshProUGUI[12][];
        for (int t = 0; t < 3; t++)
        {
            for (int n = 0; n < 4; n++)
            {
                texts[t * 4 + n] = new TextMeshProUGUI[10];
            }
            for (int k = 0; k < 10; k++)
            {
                GameObject slot = ElvesGo(ElvesTypes[t] + "Slot" + k, shop);
                texts[t * 4][k] = ElvesText("Quantity", ElvesGo("Owned", slot, false));
                texts[t * 4 + 1][k] = ElvesText("ActiveNum", slot);
                texts[t * 4 + 1][k].gameObject.SetActive(false);
                texts[t * 4 + 2][k] = ElvesText("Cost", slot);
                texts[t * 4 + 3][k] = ElvesText("Bonus", slot);
            }
        }
        ecmUi.hatQuantityTexts = texts[0]; ecmUi.hatActiveNumTexts = texts[1];
        ecmUi.hatCostTexts = texts[2]; ecmUi.hatBonusTexts = texts[3];
        ecmUi.wingQuantityTexts = texts[4]; ecmUi.wingActiveNumTexts = texts[5];
        ecmUi.wingCostTexts = texts[6]; ecmUi.wingBonusTexts = texts[7];
        ecmUi.staffQuantityTexts = texts[8]; ecmUi.staffActiveNumTexts = texts[9];
        ecmUi.staffCostTexts = texts[10]; ecmUi.staffBonusTexts = texts[11];
        ecmUi.purchaseCost = ElvesText("PurchaseCost", ElvesGo("ElfCostumePurchasePopup", canvas));

        // Elf screen, closed at start, opened and closed by its button (SetToggleItSelf, then
        // SwitchOnOff); closing it turns the preview cameras off. It starts at elf 0: no left arrow.
        GameObject info = ElvesGo("ElfInfoPanel", canvas, false);
        ElvesGo("ElfInfoButton", canvas).AddComponent<ToggleWindowButton>();
        info.AddComponent<ElfInfoController>().ecmChanger = changer;
        ecmUi.mainElfImageOn = ElvesGo("MainElfImageOn", info);
        ecmUi.mainElfImageOFF = ElvesGo("MainElfImageOFF", info);
        elfUi.elfName = ElvesText("ElfName", info);
        elfUi.elfImage = ElvesGo("ElfImage", info).AddComponent<Image>();
        elfUi.elfsOffImages = new Sprite[ElvesCount];
        for (int i = 0; i < ElvesCount; i++)
        {
            elfUi.elfsOffImages[i] = Resources.Load<Sprite>("Elves/elfOff" + i);
        }
        elfUi.leftArrow = ElvesGo("ElfLeftArrow", info, false);
        elfUi.rightArrow = ElvesGo("ElfRightArrow", info);
        elfUi.elfExtraLeftArrow = ElvesGo("ElfExtraLeftArrow", info);
        elfUi.elfExtraRightArrow = ElvesGo("ElfExtraRightArrow", info);
    }

    // Children 0-2 of an elf with Animators; child 2, child 1 is a camera, off (a main elf's
    // preview camera; the one ECMChanger narrows to "virtual" for main elves and extras).
    static Camera ElvesBody(GameObject elf)
    {
        for (int b = 0; b < 2; b++)
        {
            ElvesGo("Body" + b, elf).AddComponent<Animator>();
        }
        GameObject head = ElvesGo("Head", elf);
        head.AddComponent<Animator>();
        ElvesGo("Pivot", head);
        return ElvesGo("PreviewCamera", head, false).AddComponent<Camera>();
    }

    static GameObject ElvesGo(string name, GameObject parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    static TextMeshProUGUI ElvesText(string name, GameObject parent)
    {
        return ElvesGo(name, parent).AddComponent<TextMeshProUGUI>();
    }
}
