using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the card game's scenes in code: "maintitle" (title and stage map), "garden", "ready2battle"
/// and "battle". DataMgr, SceneMgr, GlobalWord and UIMgr (its canvas) are made once by EnsureCore and
/// kept across loads.
/// </summary>
public static partial class CardScenes
{
    /// <summary>UIMgr's canvas (kept across loads): main 0, garden 1, battle 2, popup 3.</summary>
    public static GameObject Canvas;

    static partial void BuildStageMap(GameObject canvas);

    /// <summary>Title: the persistent core, then the stage map on this scene's own canvas.</summary>
    [Scene("maintitle")]
    public static void BuildTitle()
    {
        EnsureCore();
        GameObject canvas = UI("TitleCanvas", null);
        canvas.AddComponent<Canvas>();
        BuildStageMap(canvas);
    }

    /// <summary>
    /// Makes DataMgr (with the lists Unity's serializer would create), SceneMgr, GlobalWord and UIMgr
    /// unless a live DataMgr exists. GlobalWord's Start reads the idle game's CryDataTest, which the
    /// card game lacks, so it stays disabled and only its language and words (ETC) are set.
    /// </summary>
    public static void EnsureCore()
    {
        if (DataMgr.Instance != null) return;
        BattleAssets();
        for (int i = 0; i < 2; i++) Resources.Register("Image/dialog/dialog_" + i, Resources.Load<Sprite>("Image/dialog/dialog_" + i));

        GameObject core = new GameObject("DataMgr");
        DataMgr data = core.AddComponent<DataMgr>();
        data.gamedata.skills_I_have = new List<int>();
        data.gamedata.objeHList = new List<int>();
        data.gamedata.pet = new List<int>();
        data.gamedata.fairy = new List<int>();
        data.gamedata.skillSet = new List<int>();
        data.gamedata.petSet = new List<int>();
        data.gamedata.isClearStage = new List<int>();
        data.gamedata.objeLot = new int[5];
        data.current_have_card = new List<int>();
        core.AddComponent<SceneMgr>();
        GlobalWord word = core.AddComponent<GlobalWord>();
        word.enabled = false;
        GlobalWord.Instance = word;
        word.isEng = core.AddComponent<WordManager>().IsEng;
        word.ETC();

        BuildUI();
    }

    static void BuildUI()
    {
        Canvas = UI("UIMgr", null);
        Canvas.AddComponent<Canvas>();
        UIMgr ui = Canvas.AddComponent<UIMgr>();
        Transform main = UI("MainSet", Canvas.transform).transform;
        Transform garden = UI("GardenSet", Canvas.transform).transform;
        Transform battle = UI("BattleSet", Canvas.transform).transform;
        Transform popup = UI("PopupSet", Canvas.transform).transform;
        Transform spare = UI("Unused", Canvas.transform, false).transform;
        UI("EventSystem", Canvas.transform).AddComponent<EventSystem>();
        ui.UISetMainRoot = main.gameObject;
        ui.UiSetGardenRoot = garden.gameObject;
        ui.UiSetBattleRoot = battle.gameObject;

        // Title: coin display and menu.
        ui.gameCoinSet = UI("gameCoinSet", main);
        ui.gold = Txt("gold", ui.gameCoinSet.transform);
        ui.token = Txt("token", ui.gameCoinSet.transform);
        ui.gem = Txt("gem", ui.gameCoinSet.transform);
        Transform menu = UI("titleMenu", main).transform;
        ui.newGame = UI("newGame", menu);
        ui.continueGame = UI("continueGame", menu);

        // Popups, all closed.
        ui.notice_00 = UI("notice_00", popup, false);
        ui.notice_00_txt = Txt("notice_00_txt", ui.notice_00.transform);
        ui.notice_01 = UI("notice_01", popup, false);
        ui.notice_01_txt = Txt("notice_01_txt", ui.notice_01.transform);
        ui.AskQuitPanel = UI("AskQuitPanel", popup, false);
        ui.pause_in_town = UI("pause_in_town", popup, false);
        ui.fader = UI("fader", popup, false);

        // Shop, open with the main menu (UIMgr.Start fills it, and GetComponentInChildren finds
        // only active texts): one ShopItemInfo per shopItem row (zem 0-5, gold 6-8, token 9-11,
        // material 12-19, garden objects 20-31); child 1 price, child 2 name.
        ui.shopUI = UI("shopUI", main);
        ui.shop_zemTr = ShopRow(ui.shopUI, "shop_zemTr", 0, 6);
        ui.shop_goldTr = ShopRow(ui.shopUI, "shop_goldTr", 6, 3);
        ui.shop_tokenTr = ShopRow(ui.shopUI, "shop_tokenTr", 9, 3);
        ui.shop_materialRootTr = ShopRow(ui.shopUI, "shop_materialRootTr", 12, 8);
        ui.shop_objeRootTr = ShopRow(ui.shopUI, "shop_objeRootTr", 20, 12);

        // Garden: the panels a house tap opens are closed popups (UISET_GardenMode keeps the popup
        // set's children closed; GardenMgr opens and fills one on a tap).
        ui.productUI = UI("productUI", popup, false);
        Transform product = ui.productUI.transform;
        ui.productPanelTr = UI("productPanel", product).transform;
        for (int i = 0; i < 3; i++)
        {
            GameObject slot = UI("productItem_" + i, UI("productSlot_" + i, ui.productPanelTr).transform);
            slot.AddComponent<Image>().color = new Color(1, 1, 1, 0.1f);
            slot.AddComponent<DragAndDropItem>();
        }
        string[] seeds = { "seed_tree", "seed_grass", "seed_flower" };
        for (int i = 0; i < 3; i++) Item(product, seeds[i], DragItemType.seed_tree + i, ColorType.green);
        for (ColorType c = ColorType.green; c <= ColorType.rainbow; c++) Item(product, "color_" + c, DragItemType.color_product, c);
        ui.product_green = Txt("product_green", product);
        ui.product_blue = Txt("product_blue", product);
        ui.product_yellow = Txt("product_yellow", product);
        ui.product_red = Txt("product_red", product);
        ui.product_rainbow = Txt("product_rainbow", product);
        ui.product_tree_seed = Txt("product_tree_seed", product);
        ui.product_grass_seed = Txt("product_grass_seed", product);
        ui.product_flower_seed = Txt("product_flower_seed", product);

        ui.fairyShop = UI("fairyShop", popup, false);
        ui.fiaryShop_tr = Row(ui.fairyShop, "fiaryShop_tr", 3, "ITT");
        ui.petShop = UI("petShop", popup, false);
        ui.petShop_tr = Row(ui.petShop, "petShop_tr", 4, "ITT");
        ui.nunaInfo = UI("nunaInfo", popup, false);
        ui.nunaInfo_nuna_tr = Row(ui.nunaInfo, "nunaInfo_nuna_tr", 3, "I");
        ui.nunaInfo_obj_tr = Row(ui.nunaInfo, "nunaInfo_obj_tr", 3, "I");
        ui.nunaInfo_tear_tr = Row(ui.nunaInfo, "nunaInfo_tear_tr", 3, "I");

        // Poom's panel: four stats (child 1 lock with its text at child 1, child 2 cost panel,
        // 3 title, 4 value) and the skill cards (child 0 card, child 1 lock).
        ui.PoomInfo = UI("PoomInfo", popup, false);
        ui.poomInfo_stat_tr = Row(ui.PoomInfo, "poomInfo_stat_tr", 4, "IITTT");
        for (int i = 0; i < 4; i++)
        {
            Transform stat = ui.poomInfo_stat_tr.GetChild(i);
            stat.gameObject.AddComponent<Button>();
            UI("lockIcon", stat.GetChild(1));
            Txt("lockText", stat.GetChild(1));
            Txt("cost", UI("costPanel", stat.GetChild(2)).transform);
        }
        ui.poomInfo_skillAttack_tr = Row(ui.PoomInfo, "poomInfo_skillAttack_tr", 12, "II");
        ui.poomInfo_skillDefence_tr = Row(ui.PoomInfo, "poomInfo_skillDefence_tr", 12, "II");
        ui.poomInfo_skillMagic_tr = Row(ui.PoomInfo, "poomInfo_skillMagic_tr", 5, "II");
        ui.poomInfo_costume_tr = Row(ui.PoomInfo, "poomInfo_costume_tr", 3, "I");

        // Garden information and storage, shown with the garden (UISET_GardenMode opens it and
        // GardenMgr fills it): child 1 of each cell is its count.
        GameObject info = UI("gardenInfo", garden, false);
        ui.gardenInfo_Exp = Txt("gardenInfo_Exp", info.transform);
        ui.gardenInfo_ExpBar = UI("gardenInfo_ExpBar", info.transform).transform;
        ui.gardenInfo_tree_tr = Row(info, "gardenInfo_tree_tr", 5, "IT");
        ui.gardenInfo_grass_tr = Row(info, "gardenInfo_grass_tr", 5, "IT");
        ui.gardenInfo_flower_tr = Row(info, "gardenInfo_flower_tr", 5, "IT");
        ui.gardenInfo_obje_tr = Row(info, "gardenInfo_obje_tr", 12, "IT");
        GameObject storage = UI("storage", info.transform);
        ui.storage_tree_tr = Row(storage, "storage_tree_tr", 5, "IT");
        ui.storage_grass_tr = Row(storage, "storage_grass_tr", 5, "IT");
        ui.storage_flower_tr = Row(storage, "storage_flower_tr", 5, "IT");

        // Battle: the card panel BattleMgr fills (cards are children of cardtRoot; the reference
        // slots sit beside it at the same place, as BattleMgr empties cardtRoot), bars and texts.
        Transform hud = UI("BattleHUD", battle, false).transform;
        ui.cardtRoot = UI("cardtRoot", hud, true, 960, 150);
        ((RectTransform)ui.cardtRoot.transform).sizeDelta = new Vector2(540, 100);
        Transform refs = UI("cardReference", hud, true, 960, 150).transform;
        ui.card_referenceTr = new Transform[5];
        for (int i = 0; i < 5; i++)
        {
            ui.card_referenceTr[i] = UI("card_ref_" + i, refs).transform;
            ui.card_referenceTr[i].localPosition = new Vector3(-220 + 110 * i, 0, 0);
        }
        ui.cardDropTr = new Transform[2];
        for (int i = 0; i < 2; i++)
        {
            ui.cardDropTr[i] = UI("cardDrop_" + i, hud, true, 480 + 960 * i, 540).transform;
            ((RectTransform)ui.cardDropTr[i]).sizeDelta = new Vector2(960, 1080);
        }
        ui.hp_poom = UI("hp_poom", hud).transform;
        ui.hp_monster = UI("hp_monster", hud).transform;
        ui.monReserveSkill = Txt("monReserveSkill", hud);
        ui.skillCount = Txt("skillCount", hud);
        ui.costCount = Txt("costCount", hud);
        ui.debug_0 = Txt("debug_0", hud);
        ui.poomBattleValue = BattleValueText("poomBattleValue", hud);
        ui.monsterBattleValue = BattleValueText("monsterBattleValue", hud);
        ui.battleResult = UI("battleResult", hud, false);
        ui.battle_result = Txt("battle_result", ui.battleResult.transform);
        ui.result_gold = Txt("result_gold", ui.battleResult.transform);
        ui.result_material = Txt("result_material", ui.battleResult.transform);
        ui.result_color = Txt("result_color", ui.battleResult.transform);

        // Fields not set above get plain placeholders.
        foreach (var f in typeof(UIMgr).GetFields())
        {
            if (f.IsStatic || f.GetValue(ui) != null) continue;
            if (f.FieldType == typeof(GameObject)) f.SetValue(ui, UI(f.Name, spare));
            else if (f.FieldType == typeof(Transform)) f.SetValue(ui, UI(f.Name, spare).transform);
            else if (typeof(Component).IsAssignableFrom(f.FieldType)) f.SetValue(ui, UI(f.Name, spare).AddComponent(f.FieldType));
            else if (f.FieldType.IsArray) f.SetValue(ui, System.Array.CreateInstance(f.FieldType.GetElementType(), 0));
            else if (f.FieldType == typeof(List<GameObject>)) f.SetValue(ui, new List<GameObject>());
        }
    }

    /// <summary>
    /// Garden: GardenMgr with fifteen plant roots (three plants each), twelve objects, four
    /// navigation points and the camera root; the tagged houses in a row in front of the camera
    /// (screen x 560, 760, 960, 1160, 1360 at y 540); two fairies and two pets that walk.
    /// </summary>
    [Scene("garden")]
    public static void BuildGarden()
    {
        EnsureCore();
        GardenMgr garden = new GameObject("GardenMgr").AddComponent<GardenMgr>();
        foreach (var f in typeof(GardenMgr).GetFields())
        {
            if (f.FieldType == typeof(List<GameObject>)) f.SetValue(garden, new List<GameObject>());
            else if (f.FieldType == typeof(List<Transform>)) f.SetValue(garden, new List<Transform>());
            else if (f.Name.EndsWith("_root") && f.Name != "obje_root")
            {
                Transform root = new GameObject(f.Name).transform;
                for (int i = 0; i < 3; i++) Child(f.Name + "_" + i, root, new Vector3(i, 0, 10));
                f.SetValue(garden, root);
            }
        }
        garden.obje_root = new GameObject("obje_root").transform;
        for (int i = 0; i < 12; i++) Child("obje_" + i, garden.obje_root, new Vector3(i - 6, 0, 20)).AddComponent<MeshRenderer>();
        garden.navRootTr = new GameObject("navRoot").transform;
        for (int i = 0; i < 4; i++) Child("nav_" + i, garden.navRootTr, new Vector3(i % 2 * 10 - 5, 0, i / 2 * 10 + 5));

        garden.cameraRootTr = new GameObject("cameraRoot").transform;
        garden.cameraRootTr.position = new Vector3(0, 0, -10);
        GameObject cam = Child("MainCamera", garden.cameraRootTr, garden.cameraRootTr.position);
        cam.tag = "MainCamera";
        garden.mainCam = cam.AddComponent<Camera>();

        string[] tags = { "NunNaHouse", "FairyHouse", "PetHouse", "NunNa", "Pumi" };
        for (int i = 0; i < 5; i++)
        {
            GameObject house = new GameObject(tags[i]);
            house.transform.position = new Vector3(2 * i - 4, 0, 0);
            house.tag = tags[i];
            house.AddComponent<BoxCollider>();
        }

        for (int i = 0; i < 4; i++)
        {
            GameObject walker = new GameObject((i < 2 ? "fairy_" : "pet_") + i);
            walker.transform.position = garden.navRootTr.GetChild(i).position;
            walker.AddComponent<NavMeshAgent>();
            walker.AddComponent<CharacterAI>().charType = i < 2 ? CharType.fairy : CharType.pet;
        }
    }

    static GameObject UI(string name, Transform parent, bool active = true, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.position = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    static Text Txt(string name, Transform parent)
    {
        return UI(name, parent).AddComponent<Text>();
    }

    static GameObject Child(string name, Transform parent, Vector3 position)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.position = position;
        return go;
    }

    /// <summary>A laid-out row (HorizontalLayoutGroup) of count cells; parts: I = Image child, T = Text child.</summary>
    static Transform Row(GameObject panel, string name, int count, string parts)
    {
        GameObject row = UI(name, panel.transform);
        row.AddComponent<HorizontalLayoutGroup>();
        for (int i = 0; i < count; i++)
        {
            Transform cell = UI(name + "_" + i, row.transform).transform;
            for (int k = 0; k < parts.Length; k++)
            {
                GameObject part = UI(name + "_" + i + "_" + k, cell);
                if (parts[k] == 'I') part.AddComponent<Image>();
                else part.AddComponent<Text>();
            }
        }
        return row.transform;
    }

    /// <summary>Shop cells "shopItem_N" (N = shopItem row), clicked by `press shopItem_N ClickThis`.</summary>
    static Transform ShopRow(GameObject shop, string name, int first, int count)
    {
        Transform row = Row(shop, name, count, "ITT");
        for (int i = 0; i < count; i++)
        {
            GameObject cell = row.GetChild(i).gameObject;
            cell.name = "shopItem_" + (first + i);
            ShopItemInfo item = cell.AddComponent<ShopItemInfo>();
            item.index = first + i;
            cell.AddComponent<Button>().onClick.AddListener(item.ClickThis);
        }
        return row;
    }

    static void Item(Transform parent, string name, DragItemType type, ColorType color)
    {
        GameObject go = UI(name, parent);
        go.AddComponent<Image>().sprite = Resources.Load<Sprite>("sprite/product/" + name);
        DragAndDropItem item = go.AddComponent<DragAndDropItem>();
        item.type = type;
        item.colorType = color;
    }

    static Text BattleValueText(string name, Transform parent)
    {
        Text text = Txt(name, parent);
        BattleValue value = text.gameObject.AddComponent<BattleValue>();
        value.rect = (RectTransform)text.transform;
        text.gameObject.SetActive(false);
        return text;
    }
}
