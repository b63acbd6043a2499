using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Card battle side: the stage map (in maintitle), the battle-ready screen, the battle, and the
/// assets they load by path (cards, pet slot, poom, monsters, battle stages, card and icon sprites).
/// </summary>
public static partial class CardScenes
{
    /// <summary>
    /// Registers every asset the stage map, ready screen and battle load by path (EnsureCore calls
    /// it before DataMgr loads the sprites).
    /// </summary>
    public static void BattleAssets()
    {
        for (int i = 0; i < 29; i++) BattleSprite("sprite/card/card_" + i.ToString("00"));
        for (int i = 0; i < 8; i++) BattleSprite("sprite/Iconz/icon_" + i);

        // Battle card: SkillCardMgr and the dragged item on its root.
        GameObject card = UI("card", null);
        SkillCardMgr cardMgr = card.AddComponent<SkillCardMgr>();
        cardMgr.img = card.AddComponent<Image>();
        cardMgr.rect = card.GetComponent<RectTransform>();
        cardMgr.skillName = UI("skillName", card.transform).AddComponent<Text>();
        cardMgr.cost = UI("cost", card.transform).AddComponent<Text>();
        card.AddComponent<DragAndDropItem>();
        Resources.Register("prefab/card", EngineHost.MakePrefab(card));

        // Pet of the ready screen's inventory.
        GameObject pet = UI("pet", null);
        PetSlotMgr petMgr = pet.AddComponent<PetSlotMgr>();
        petMgr.petImg = pet.AddComponent<Image>();
        petMgr.petName = UI("petName", pet.transform).AddComponent<Text>();
        pet.AddComponent<DragAndDropItem>();
        Resources.Register("prefab/petSlot", EngineHost.MakePrefab(pet));

        Resources.Register("prefab/Poom/poom_0", BattleChar("poom_0", CharType.poom));
        foreach (var row in CSVParser.Read("heartmonInfo"))
            Resources.Register("prefab/Monster/" + row["prefab"], BattleChar((string)row["prefab"], CharType.monster));
        foreach (var row in CSVParser.Read("stageInfo"))
            Resources.Register("battleStage/" + row["attrib"], EngineHost.MakePrefab(new GameObject((string)row["attrib"])));
    }

    /// <summary>
    /// One chapter of five stage nodes under chapterRoot/chapter_0/stages (child 0 is the path
    /// picture SelectMap skips). Node i is "stage_i" (Button + stageButton, clicked by SelectStage)
    /// with children clear, name and lock_i.
    /// </summary>
    static partial void BuildStageMap(GameObject canvas)
    {
        GameObject map = UI("stageMap", canvas.transform);
        SelectMap selectMap = map.AddComponent<SelectMap>();
        selectMap.chapterTr = new List<Transform>();
        selectMap.stageNouse = new List<Image>();
        selectMap.stageClear = new List<Image>();
        selectMap.stageButton = new List<Button>();
        selectMap.chapterRoot = UI("chapterRoot", map.transform).transform;

        GameObject chapter = UI("chapter_0", selectMap.chapterRoot);
        GameObject stages = UI("stages", chapter.transform);
        UI("path", stages.transform);
        for (int i = 0; i < 5; i++)
        {
            GameObject node = UI("stage_" + i, stages.transform, true, 400 + 280 * i, 540);
            node.AddComponent<Image>();
            stageButton button = node.AddComponent<stageButton>();
            node.AddComponent<Button>().onClick.AddListener(button.SelectStage);
            UI("clear_" + i, node.transform).AddComponent<Image>().enabled = false;
            UI("name_" + i, node.transform).AddComponent<Text>().text = "Stage " + (i + 1);
            UI("lock_" + i, node.transform).AddComponent<Image>();
        }
    }

    /// <summary>
    /// Battle-ready screen: skill cards atk_i/def_i/magic_i (BattleReadyMgr gives them the skill
    /// ids i, 12 + i and 24 + i), preset slots skillSlot_0..4, battle pet slots petSlot_0..1 and the pet
    /// inventory (clones of the "pet" prefab). Drop a skill or pet on a slot: `drag atk_2 skillSlot_3`.
    /// </summary>
    [Scene("ready2battle")]
    public static void BuildReady2Battle()
    {
        EnsureCore();
        GameObject canvas = BattleCanvas("readyCanvas");
        BattleReadyMgr ready = canvas.AddComponent<BattleReadyMgr>();
        ready.dragMgrAttack = new List<DragAndDropItem>();
        ready.dragMgrDefence = new List<DragAndDropItem>();
        ready.dragMgrMagic = new List<DragAndDropItem>();
        ready.skillCardRootAttack = BattleCells(canvas, "atk", 12, 900);
        ready.skillCardRootDefence = BattleCells(canvas, "def", 12, 750);
        ready.skillCardRootMagic = BattleCells(canvas, "magic", 5, 600);
        ready.skillPreSetSlotRootTr = BattleCells(canvas, "skillSlot", 5, 400);
        ready.petSlotRootTr = BattleCells(canvas, "petSlot", 2, 200);
        ready.skillSlotImg = BattleSlots(ready.skillPreSetSlotRootTr);
        ready.petSlotImg = BattleSlots(ready.petSlotRootTr);
        ready.petInvenRootTr = UI("petInven", canvas.transform, true, 1200, 200).transform;
    }

    /// <summary>
    /// Battle: the camera (BattleCameraMgr), two round areas under BattleRoot (child 0 poom spot,
    /// child 1 monster spot with two ready spots) and BattleMgr. The card panel is UIMgr's.
    /// Cards are card_0..card_4 under cardtRoot: `drag card_2 1500 540` plays on the monster side.
    /// </summary>
    [Scene("battle")]
    public static void BuildBattle()
    {
        EnsureCore();
        BattleCanvas("battleCanvas");
        GameObject cam = new GameObject("BattleCamera");
        cam.AddComponent<Camera>();
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 3, -10);
        BattleCameraMgr cameraMgr = cam.AddComponent<BattleCameraMgr>();

        GameObject root = new GameObject("BattleRoot");
        for (int r = 0; r < 2; r++)
        {
            GameObject area = BattleChild("round_" + r, root.transform, new Vector3(20 * r, 0, 0));
            BattleChild("poomSpot_" + r, area.transform, new Vector3(-3, 0, 0));
            GameObject monSpot = BattleChild("monSpot_" + r, area.transform, new Vector3(3, 0, 0));
            BattleChild("monReady_" + r + "_0", monSpot.transform, new Vector3(2, 0, 0));
            BattleChild("monReady_" + r + "_1", monSpot.transform, new Vector3(4, 0, 0));
        }

        BattleMgr battleMgr = new GameObject("BattleMgr").AddComponent<BattleMgr>();
        battleMgr.cameraMgr = cameraMgr;
        battleMgr.RootTr = root.transform;
        battleMgr.poomTr = new List<Transform>();
        battleMgr.monReadyTr_0 = new List<Transform>();
        battleMgr.monReadyTr_1 = new List<Transform>();
        battleMgr.comboList = new List<GameObject>();
    }

    static void BattleSprite(string path)
    {
        Resources.Register(path, Resources.Load<Sprite>(path));
    }

    static GameObject BattleChild(string name, Transform parent, Vector3 localPosition)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = localPosition;
        return go;
    }

    static GameObject BattleChar(string name, CharType type)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<CharacterAI>().charType = type;
        return EngineHost.MakePrefab(go);
    }

    static GameObject BattleCanvas(string name)
    {
        GameObject canvas = new GameObject(name, typeof(RectTransform));
        canvas.AddComponent<UnityEngine.Canvas>();
        if (Object.FindObjectOfType<UnityEngine.EventSystems.EventSystem>() == null)
            new GameObject("EventSystem").AddComponent<UnityEngine.EventSystems.EventSystem>();
        return canvas;
    }

    /// <summary>The slot images of a preset row; an empty slot holds 255, as the set does.</summary>
    static Image[] BattleSlots(Transform row)
    {
        Image[] slots = new Image[row.childCount];
        for (int i = 0; i < slots.Length; i++)
        {
            slots[i] = row.GetChild(i).GetChild(0).GetComponent<Image>();
            slots[i].GetComponent<DragAndDropItem>().index = 255;
        }
        return slots;
    }

    /// <summary>A row of count cells name+"Cell_"+i, each with a child name+"_"+i (Image + DragAndDropItem).</summary>
    static Transform BattleCells(GameObject canvas, string name, int count, float y)
    {
        Transform row = UI(name + "Row", canvas.transform).transform;
        for (int i = 0; i < count; i++)
        {
            GameObject cell = UI(name + "Cell_" + i, row, true, 100 + 150 * i, y);
            GameObject item = UI(name + "_" + i, cell.transform, true, 100 + 150 * i, y);
            item.AddComponent<Image>();
            item.AddComponent<DragAndDropItem>();
        }
        return row;
    }
}
