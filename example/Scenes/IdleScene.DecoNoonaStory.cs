/*
 * Adds the decoration, Noona costume, Noona, story and memory managers and StoryDirector, reading
 * root, canvas, cry and dataManager that BuildCore set. Windows, texts and popups go under the
 * canvas; manager objects and deco objects go under root. Every object is made by DecoGo, which is
 * CoreChild with the name first. cry.noonaManager, set here, is read later by the garden and
 * mission parts, and the data managers are pointed at these managers at the end.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public static partial class IdleScene
{
    /// <summary>
    /// Decorations (DecoManager, twelve slots), Noona's costumes (NoonaCostumeManager, five of each
    /// type) with ShopManager, Noona and her five looks (NoonaManager), the story window
    /// (StoryManager, five chapters), the memory pictures (MemoryManager, four chapters of fifteen)
    /// and StoryDirector.
    /// </summary>
    static partial void BuildDecoNoonaStory()
    {
        GameObject decoGo = DecoGo("DecoManager", root, true);
        DecoManager deco = decoGo.AddComponent<DecoManager>();
        DecoUIManager decoUi = decoGo.AddComponent<DecoUIManager>();
        deco.uiManager = decoUi;
        // Twelve names, one per slot index 0 to 11, matching the twelve-entry arrays below.
        deco.decoNames = new[] { "노나의 집", "요정의 집", "요정 쉼터", "분수", "바닥 돌", "요정 카페", "펫 하우스", "풍차", "하트 덤불", "열기구", "물레방아", "하트 풍선" };
        decoUi.decoGreenHeartTexts = new TextMeshProUGUI[12];
        decoUi.decoCostTexts = new TextMeshProUGUI[12];
        decoUi.decoBonusHeartTexts = new TextMeshProUGUI[12];
        decoUi.bonusBlueHearts = new GameObject[12];
        decoUi.decoObjects = new GameObject[12];
        decoUi.iconImages = new Image[12];
        GameObject decoWindow = DecoGo("DecoWindow", canvas, true);
        // Slot i gets cost, green heart and bonus texts, a gem and blue heart, and an icon from
        // Deco/icon i; its deco object goes under root, inactive.
        for (int i = 0; i < 12; i++)
        {
            GameObject slot = DecoGo("DecoSlot" + i, decoWindow, true);
            slot.AddComponent<Image>();
            decoUi.decoCostTexts[i] = DecoText(slot, "DecoCost" + i);
            // Not stored; reachable by name, e.g. DecoGem3.
            DecoGo("DecoGem" + i, slot, true);
            decoUi.decoGreenHeartTexts[i] = DecoText(slot, "DecoGreenHeart" + i);
            decoUi.decoBonusHeartTexts[i] = DecoText(slot, "DecoBonus" + i);
            decoUi.bonusBlueHearts[i] = DecoGo("DecoBlueHeart" + i, slot, true);
            decoUi.iconImages[i] = DecoGo("DecoIcon" + i, slot, true).AddComponent<Image>();
            decoUi.iconImages[i].sprite = Resources.Load<Sprite>("Deco/icon" + i);
            decoUi.decoObjects[i] = DecoGo("DecoObject" + i, root, false);
        }
        // The three popups start inactive and each gets children named Message and Icon, so
        // finding one needs a path like DecoKeepPopup/Message.
        decoUi.decoPurchasePopup = DecoGo("DecoPurchasePopup", canvas, false);
        decoUi.decoPlacePopup = DecoGo("DecoPlacePopup", canvas, false);
        decoUi.decoKeepPopup = DecoGo("DecoKeepPopup", canvas, false);
        decoUi.decoPurchasePopupMessage = DecoText(decoUi.decoPurchasePopup, "Message");
        decoUi.decoPlacePopupMessage = DecoText(decoUi.decoPlacePopup, "Message");
        decoUi.decoKeepPopupMessage = DecoText(decoUi.decoKeepPopup, "Message");
        decoUi.purchaseIcon = DecoGo("Icon", decoUi.decoPurchasePopup, true).AddComponent<Image>();
        decoUi.placeIcon = DecoGo("Icon", decoUi.decoPlacePopup, true).AddComponent<Image>();
        decoUi.keepIcon = DecoGo("Icon", decoUi.decoKeepPopup, true).AddComponent<Image>();
        decoUi.ownNumText = DecoText(decoWindow, "DecoOwnNumText");
        decoUi.batchNumText = DecoText(decoWindow, "DecoBatchNumText");
        decoUi.keepNumText = DecoText(decoWindow, "DecoKeepNumText");
        decoUi.canvas = canvas.GetComponent<Canvas>();
        decoUi.buttonNormal = Resources.Load<Sprite>("Deco/buttonNormal");
        dataManager.decoDataManager.decoManager = deco;

        GameObject noonaGo = DecoGo("NoonaCostumeManager", root, true);
        NoonaCostumeManager noonaCostume = noonaGo.AddComponent<NoonaCostumeManager>();
        // Noona's costumes use ElfCostumeUIManager as their UI; ShopManager shares the object but
        // nothing here references it.
        ElfCostumeUIManager noonaUi = noonaGo.AddComponent<ElfCostumeUIManager>();
        noonaCostume.uiManager = noonaUi;
        noonaGo.AddComponent<ShopManager>();
        GameObject noonaWindow = DecoGo("NoonaCostumeWindow", canvas, true);
        // One call per costume type, each filling four arrays of five texts.
        NoonaCostumeTexts(noonaWindow, "Hat", out noonaUi.hatQuantityTexts, out noonaUi.hatActiveNumTexts, out noonaUi.hatCostTexts, out noonaUi.hatBonusTexts);
        NoonaCostumeTexts(noonaWindow, "Wing", out noonaUi.wingQuantityTexts, out noonaUi.wingActiveNumTexts, out noonaUi.wingCostTexts, out noonaUi.wingBonusTexts);
        NoonaCostumeTexts(noonaWindow, "Staff", out noonaUi.staffQuantityTexts, out noonaUi.staffActiveNumTexts, out noonaUi.staffCostTexts, out noonaUi.staffBonusTexts);
        noonaUi.purchaseCost = DecoText(noonaWindow, "NoonaPurchaseCost");

        NoonaManager noona = DecoGo("NoonaManager", root, true).AddComponent<NoonaManager>();
        noona.noonas = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            // Five looks, only Noona0 active at start.
            noona.noonas[i] = DecoGo("Noona" + i, noona.gameObject, i == 0);
        }
        // Each root is wrapped in a one-entry array.
        noonaUi.hatRoot = new[] { NoonaCostumeRoot(noona.gameObject, "NoonaHats") };
        noonaUi.wingRoot = new[] { NoonaCostumeRoot(noona.gameObject, "NoonaWings") };
        noonaUi.staffRoot = new[] { NoonaCostumeRoot(noona.gameObject, "NoonaStaffs") };
        // Five entries, as many as the looks.
        noona.unsealLevels = new[] { 1, 5, 10, 15, 20 };
        StoryDirector director = DecoGo("StoryDirector", root, true).AddComponent<StoryDirector>();
        // 102 sprites, Story/0 to Story/101.
        director.storyImages = new Sprite[102];
        for (int i = 0; i < director.storyImages.Length; i++)
        {
            director.storyImages[i] = Resources.Load<Sprite>("Story/" + i);
        }
        director.hintImage = DecoGo("HintImage", canvas, false).AddComponent<Image>();
        noona.storyDirector = director;
        cry.noonaManager = noona;

        StoryManager story = DecoGo("StoryManager", root, true).AddComponent<StoryManager>();
        StoryUIManager storyUi = story.gameObject.AddComponent<StoryUIManager>();
        story.noonaManager = noona;
        story.uiManager = storyUi;
        // Five chapters, none watched and all sealed at start.
        story.isWatched = new bool[5];
        story.isSealed = new[] { true, true, true, true, true };
        storyUi.gageFront = new Image[5];
        storyUi.gageValue = new TextMeshProUGUI[5];
        storyUi.viewButton = new Image[5];
        storyUi.viewButtonText = new TextMeshProUGUI[5];
        storyUi.normalButton = new GameObject[5];
        storyUi.sealButton = new GameObject[5];
        GameObject storyWindow = DecoGo("StoryWindow", canvas, true);
        // Per chapter the button starts inactive and the seal active, so each chapter first shows
        // its seal.
        for (int i = 0; i < 5; i++)
        {
            storyUi.gageFront[i] = DecoGo("StoryGage" + i, storyWindow, true).AddComponent<Image>();
            storyUi.gageValue[i] = DecoText(storyWindow, "StoryGageValue" + i);
            storyUi.normalButton[i] = DecoGo("StoryButton" + i, storyWindow, false);
            storyUi.viewButton[i] = storyUi.normalButton[i].AddComponent<Image>();
            storyUi.viewButtonText[i] = DecoText(storyUi.normalButton[i], "StoryButtonText" + i);
            storyUi.sealButton[i] = DecoGo("StorySeal" + i, storyWindow, true);
        }
        storyUi.bornSprite = Resources.Load<Sprite>("Story/born");
        storyUi.normalSprite = Resources.Load<Sprite>("Story/normal");

        MemoryManager memory = DecoGo("MemoryManager", root, true).AddComponent<MemoryManager>();
        memory.storyDirector = director;
        memory.noonaManager = noona;
        memory.main = cry;
        // Chapters 2 to 5, fifteen pictures each.
        memory.chapter2 = MemoryChapter(2);
        memory.chapter3 = MemoryChapter(3);
        memory.chapter4 = MemoryChapter(4);
        memory.chapter5 = MemoryChapter(5);
        story.memoryManager = memory;

        // Last, so every manager these references point to already exists.
        dataManager.noonaDataManager.noonaManager = noona;
        dataManager.noonaDataManager.storyManager = story;
        dataManager.memoryDataManager.memoryManager = memory;
        dataManager.memoryManager = memory;
        dataManager.storyManager = story;
    }

    static TextMeshProUGUI DecoText(GameObject parent, string name)
    {
        // A text on a new active child.
        return DecoGo(name, parent, true).AddComponent<TextMeshProUGUI>();
    }

    static GameObject DecoGo(string name, GameObject parent, bool active)
    {
        return CoreChild(parent, name, active);
    }

    // Each costume row: a slot (opened on the first purchase) holding the quantity and active
    // texts, and the cost and bonus texts beside it.
    static void NoonaCostumeTexts(GameObject window, string type, out TextMeshProUGUI[] quantity, out TextMeshProUGUI[] active, out TextMeshProUGUI[] cost, out TextMeshProUGUI[] bonus)
    {
        // Names follow the type, e.g. NoonaHatSlot2 holds NoonaHatQuantity2 and NoonaHatActive2,
        // while NoonaHatCost2 and NoonaHatBonus2 sit on the window.
        quantity = new TextMeshProUGUI[5];
        active = new TextMeshProUGUI[5];
        cost = new TextMeshProUGUI[5];
        bonus = new TextMeshProUGUI[5];
        for (int i = 0; i < 5; i++)
        {
            // Slots start inactive.
            GameObject slot = DecoGo("Noona" + type + "Slot" + i, window, false);
            quantity[i] = DecoText(slot, "Noona" + type + "Quantity" + i);
            active[i] = DecoText(slot, "Noona" + type + "Active" + i);
            cost[i] = DecoText(window, "Noona" + type + "Cost" + i);
            bonus[i] = DecoText(window, "Noona" + type + "Bonus" + i);
        }
    }

    static GameObject NoonaCostumeRoot(GameObject noona, string name)
    {
        // An active root with five inactive children named after it, e.g. NoonaHats0 to
        // NoonaHats4.
        GameObject costumeRoot = DecoGo(name, noona, true);
        for (int i = 0; i < 5; i++)
        {
            DecoGo(name + i, costumeRoot, false);
        }
        return costumeRoot;
    }

    static Sprite[] MemoryChapter(int chapter)
    {
        Sprite[] pictures = new Sprite[15];
        for (int i = 0; i < pictures.Length; i++)
        {
            // Chapter 3 loads Memory/3_0 to Memory/3_14; missing pictures stay null.
            pictures[i] = Resources.Load<Sprite>("Memory/" + chapter + "_" + i);
        }
        return pictures;
    }
}
