using UnityEngine;
using UnityEngine.UI;
using TMPro;

public static partial class IdleScene
{
    /// <summary>
    /// Garden making: MakeManager's fifteen colour roots and their item slots, the staged garden of
    /// GardenCheatManager, the orbit camera with CameraEffectManager and the magic effect prefab,
    /// and GardenManager.
    /// </summary>
    static partial void BuildGardenMaking()
    {
        GameObject garden = GardenChild(root, "Garden", true);

        MakeManager make = GardenChild(garden, "MakeManager", true).AddComponent<MakeManager>();
        GameObject[] roots = new GameObject[15];
        string[] kinds = { "Tree", "Grass", "Flower" };
        string[] colours = { "green", "red", "yellow", "blue", "rare" };
        for (int k = 0; k < 3; k++)
        {
            for (int c = 0; c < 5; c++)
            {
                GameObject colourRoot = GardenChild(garden, colours[c] + kinds[k] + "Root", true);
                roots[k * 5 + c] = colourRoot;
                // Each root holds two slots; the first tree slot has two more copies (maxQuantity 3).
                for (int s = 0; s < 2; s++)
                {
                    GameObject slot = GardenChild(colourRoot, colours[c] + kinds[k] + s, false);
                    slot.transform.position = new Vector3(c * 4 - 8, 0f, k * 4 + s * 2);
                    if (k == 0 && s == 0)
                    {
                        GardenChild(slot, slot.name + "_copy0", false);
                        GardenChild(slot, slot.name + "_copy1", false);
                    }
                }
            }
        }
        make.greenTreeRoot = roots[0]; make.redTreeRoot = roots[1]; make.yellowTreeRoot = roots[2]; make.blueTreeRoot = roots[3]; make.rareTreeRoot = roots[4];
        make.greenGrassRoot = roots[5]; make.redGrassRoot = roots[6]; make.yellowGrassRoot = roots[7]; make.blueGrassRoot = roots[8]; make.rareGrassRoot = roots[9];
        make.greenFlowerRoot = roots[10]; make.redFlowerRoot = roots[11]; make.yellowFlowerRoot = roots[12]; make.blueFlowerRoot = roots[13]; make.rareFlowerRoot = roots[14];

        GardenCheatManager cheat = GardenChild(garden, "GardenCheatManager", true).AddComponent<GardenCheatManager>();
        cheat.groundRoot = GardenChild(garden, "GroundRoot", true);
        GardenChild(cheat.groundRoot, "GROUND01", false);
        GardenChild(cheat.groundRoot, "GROUND02", false);
        cheat.groundZero = GardenChild(garden, "GroundZero", true);
        cheat.subObjects = new[] { GardenChild(garden, "SubObject0", false), GardenChild(garden, "SubObject1", false) };
        cheat.grassField = GardenChild(garden, "GrassField", false);
        cheat.flowerField = GardenChild(garden, "FlowerField", false);
        cheat.flowerFence = GardenChild(garden, "FlowerFence", false);
        cheat.road = GardenChild(garden, "Road", false);
        cheat.brick = GardenChild(garden, "Brick", false);
        cheat.bear = GardenChild(garden, "Bear", false);
        cheat.bearWater = GardenChild(garden, "BearWater", false);
        cheat.treeRoot = GardenChild(garden, "TreeRoot", true);
        for (int p = 0; p < 3; p++)
        {
            GameObject position = GardenChild(cheat.treeRoot, "TreePos" + p, true);
            GardenChild(position, "Tree" + p + "_0", false);
            GardenChild(position, "Tree" + p + "_1", false);
        }
        cheat.elementalRoot = GardenChild(garden, "ElementalRoot", true);
        GardenChild(cheat.elementalRoot, "Elemental0", false);
        GardenChild(cheat.elementalRoot, "Elemental1", false);
        make.gardenCheatManager = cheat;

        GameObject cameraObject = GameObject.FindWithTag("MainCamera");
        if (cameraObject == null)
        {
            cameraObject = GardenChild(root, "Main Camera", true);
            cameraObject.tag = "MainCamera";
            cameraObject.AddComponent<Camera>();
        }
        GameObject center = GardenChild(garden, "CameraCenter", true);
        GameObject original = GardenChild(garden, "CameraOriginalPosition", true);
        original.transform.position = new Vector3(0f, 0f, -30f);
        cameraObject.transform.position = original.transform.position;
        bl_CameraOrbit orbit = cameraObject.AddComponent<bl_CameraOrbit>();
        orbit.Target = center.transform;

        GameObject effect = GardenChild(null, "MagicEffect", true);
        MagicEffectManager magic = effect.AddComponent<MagicEffectManager>();
        magic.sphere = GardenChild(effect, "Sphere", false);
        magic.explosion = GardenChild(effect, "Explosion", false);
        magic.aura = GardenChild(effect, "Aura", false);
        magic.nova = GardenChild(effect, "Nova", false);
        EngineHost.MakePrefab(effect);

        CameraEffectManager cameraEffect = GardenChild(garden, "CameraEffectManager", true).AddComponent<CameraEffectManager>();
        cameraEffect.camera = orbit;
        cameraEffect.cameraCenter = center;
        cameraEffect.cameraOriginalPosition = original;
        cameraEffect.magicEffectManager = magic;
        cameraEffect.canvas = canvas.GetComponent<Canvas>();
        cameraEffect.noonaManager = cry.noonaManager;
        cameraEffect.elfManager = cry.elfManager;
        make.cameraEffectManager = cameraEffect;
        cry.noonaManager.cameraEffectManager = cameraEffect;
        cry.elfManager.cameraEffectManager = cameraEffect;

        GameObject rising = GardenChild(null, "GardenRisingText", true);
        rising.AddComponent<RectTransform>();
        rising.AddComponent<TextMeshProUGUI>();
        DisapearringTextController risingController = rising.AddComponent<DisapearringTextController>();
        risingController.text = rising.GetComponent<TextMeshProUGUI>();
        risingController.image = GardenChild(rising, "Heart", true).AddComponent<Image>();
        risingController.risingSpeed = 1f;
        risingController.fadeSpeed = 0.1f;
        EngineHost.MakePrefab(rising);

        GardenManager gardenManager = GardenChild(garden, "GardenManager", true).AddComponent<GardenManager>();
        gardenManager.makeManager = make;
        gardenManager.levelGreenHearts = new[] { 0, 0, 4, 8, 12, 16, 20, 24, 28, 32, 36, 40, 44, 48, 52, 56, 60, 64, 68, 72, 76 };
        gardenManager.risingText = rising;
        gardenManager.risingTextPosition = center;
        gardenManager.canvas = canvas.GetComponent<Canvas>();
        cameraEffect.gardenManager = gardenManager;
        cry.gardenManager = gardenManager;
        dataManager.gardenDataManager.gardenManager = gardenManager;
    }

    static GameObject GardenChild(GameObject parent, string name, bool active)
    {
        GameObject child = new GameObject(name);
        if (parent != null)
        {
            child.transform.SetParent(parent.transform, false);
        }
        child.SetActive(active);
        return child;
    }
}
