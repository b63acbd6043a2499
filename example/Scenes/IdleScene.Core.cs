/*
 * Builds the skeleton of the idle scene that the other IdleScene parts hang onto: a root object,
 * an overlay canvas, an event system and CryDataTest with its HUD texts, purchase popup,
 * rising-text prefab, sound manager, word manager and data managers. It stores root, canvas, cry
 * and dataManager in the class's static fields, which the other parts read, so BuildCore must run
 * before them. CoreObject, CoreChild and CoreText make every object here.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public static partial class IdleScene
{
    /// <summary>
    /// The idle game's core: the overlay canvas with the HUD texts and the purchase popup,
    /// CryDataTest, SoundManager, WordManager, GlobalWord, and DataManager with every data manager
    /// (the other parts only set the data managers' references to their managers).
    /// </summary>
    static partial void BuildCore()
    {
        // Made first, since CoreObject parents everything to root.
        root = new GameObject("Idle");
        canvas = CoreChild(root, "Canvas", true);
        // Overlay mode is what lets Host.Drag read UI positions directly as screen points.
        canvas.AddComponent<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;
        // Host.Drag raycasts through EventSystem.current.
        CoreObject("EventSystem").AddComponent<UnityEngine.EventSystems.EventSystem>();

        cry = CoreObject("CryDataTest").AddComponent<CryDataTest>();
        cry.canvas = canvas.GetComponent<Canvas>();
        cry.tearSumText = CoreText(canvas, "TearSumText");
        cry.tearPointText = CoreText(canvas, "TearPointText");
        cry.totalGemText = CoreText(canvas, "TotalGemText");
        cry.greenHeartText = CoreText(canvas, "GreenHeartText");
        // The popup starts inactive; its cost text is not stored but can be found as
        // PurchasePopup/cost.
        cry.purchasePopup = CoreChild(canvas, "PurchasePopup", false);
        CoreText(cry.purchasePopup, "cost");

        // A null parent leaves the object at the top of the hierarchy; cry keeps the value
        // MakePrefab returns.
        GameObject rising = CoreChild(null, "FlowerRisingText", true);
        DisapearringTextController risingController = rising.AddComponent<DisapearringTextController>();
        // A null name puts the text on rising itself.
        risingController.text = CoreText(rising, null);
        risingController.image = CoreChild(rising, "Heart", true).AddComponent<Image>();
        risingController.risingSpeed = 1f;
        risingController.fadeSpeed = 0.1f;
        cry.risingText = EngineHost.MakePrefab(rising);

        GameObject soundObject = CoreObject("SoundManager");
        soundObject.AddComponent<AudioSource>();
        SoundManager sound = soundObject.AddComponent<SoundManager>();
        // Twenty clips, Sound/effect0 to Sound/effect19; Resources.Load gives null for a missing
        // one.
        sound.soundEffects = new AudioClip[20];
        for (int i = 0; i < sound.soundEffects.Length; i++)
        {
            sound.soundEffects[i] = Resources.Load<AudioClip>("Sound/effect" + i);
        }
        sound.flowerSound = Resources.Load<AudioClip>("Sound/flower");
        cry.soundEffectManager = sound;
        cry.wordManager = CoreObject("WordManager").AddComponent<WordManager>();

        GameObject data = CoreObject("DataManager");
        dataManager = data.AddComponent<DataManager>();
        // Every data manager sits on the one DataManager object beside DataManager itself.
        dataManager.elfDataManager = data.AddComponent<ElfDataManager>();
        dataManager.elfMgrDataManager = data.AddComponent<ElfMgrDataManager>();
        dataManager.elfCostumeDataManager = data.AddComponent<ElfCostumeDataManager>();
        dataManager.noonaDataManager = data.AddComponent<NoonaDataManager>();
        dataManager.memoryDataManager = data.AddComponent<MemoryDataManager>();
        dataManager.missionDataManager = data.AddComponent<MissionDataManager>();
        cry.dataManager = dataManager;

        // GlobalWord.Start runs after DataManager.Start (made later), so it names the loaded elves.
        GlobalWord word = CoreObject("GlobalWord").AddComponent<GlobalWord>();
        // Seventy and ten empty entries.
        word.noonnaTalk = new string[70];
        word.elfName = new string[10];
        word.engMemory1_15 = Resources.Load<Sprite>("EngMemory/1_15");
        word.engMemory3_16 = Resources.Load<Sprite>("EngMemory/3_16");
        word.engMemory4_14 = Resources.Load<Sprite>("EngMemory/4_14");
        word.engMemory4_16 = Resources.Load<Sprite>("EngMemory/4_16");
        word.engMemory4_18 = Resources.Load<Sprite>("EngMemory/4_18");
        word.engMemory5_08 = Resources.Load<Sprite>("EngMemory/5_08");
        word.engMemory5_19 = Resources.Load<Sprite>("EngMemory/5_19");
        word.engMemory5_20 = Resources.Load<Sprite>("EngMemory/5_20");
        word.engMemory5_21 = Resources.Load<Sprite>("EngMemory/5_21");
        word.engMemory5_23 = Resources.Load<Sprite>("EngMemory/5_23");
    }

    /// <summary>
    /// Plain Transform under root; false keeps local position at zero.
    /// </summary>
    static GameObject CoreObject(string name)
    {
        GameObject made = new GameObject(name);
        made.transform.SetParent(root.transform, false);
        return made;
    }

    static GameObject CoreChild(GameObject parent, string name, bool active)
    {
        // A RectTransform, so the object can serve as UI.
        GameObject child = new GameObject(name, typeof(RectTransform));
        if (parent != null)
        {
            child.transform.SetParent(parent.transform, false);
        }
        // Applied after parenting, so an inactive child stays hidden under an active parent.
        child.SetActive(active);
        return child;
    }

    // A TextMeshProUGUI on a new child (or on parent itself when name is null).
    static TextMeshProUGUI CoreText(GameObject parent, string name)
    {
        GameObject holder = name == null ? parent : CoreChild(parent, name, true);
        return holder.AddComponent<TextMeshProUGUI>();
    }
}
