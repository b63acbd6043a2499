/*
 * Builds the garden under one Garden object: MakeManager's fifteen kind-and-colour roots with
 * their slots, GardenCheatManager's staged pieces, the orbit camera with CameraEffectManager and
 * the magic effect, a rising-text object and GardenManager. It reads cry.noonaManager and
 * cry.elfManager, so the parts that set those must run first. Its managers are then linked to each
 * other, to cry and to the garden data manager.
 */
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
        GameObject garden = CoreChild(root, "Garden", true);

        MakeManager make = CoreChild(garden, "MakeManager", true).AddComponent<MakeManager>();
        GameObject[] roots = new GameObject[15];
        string[] kinds = { "Tree", "Grass", "Flower" };
        string[] colours = { "green", "red", "yellow", "blue", "rare" };
        // Roots are indexed kind times five plus colour: red flower is 2 * 5 + 1 = 11.
        for (int k = 0; k < 3; k++)
        {
            for (int c = 0; c < 5; c++)
            {
                GameObject colourRoot = CoreChild(garden, colours[c] + kinds[k] + "Root", true);
                roots[k * 5 + c] = colourRoot;
                // Each root holds two slots; the first tree slot has two more copies (maxQuantity 3).
                for (int s = 0; s < 2; s++)
                {
                    GameObject slot = CoreChild(colourRoot, colours[c] + kinds[k] + s, false);
                    // x runs -8 to 8 by colour, z is kind times 4 plus slot times 2: blue grass
                    // slot 1 sits at (4, 0, 6).
                    slot.transform.position = new Vector3(c * 4 - 8, 0f, k * 4 + s * 2);
                    if (k == 0 && s == 0)
                    {
                        CoreChild(slot, slot.name + "_copy0", false);
                        CoreChild(slot, slot.name + "_copy1", false);
                    }
                }
            }
        }
        // Each field takes the root at its kind and colour index.
        make.greenTreeRoot = roots[0]; make.redTreeRoot = roots[1]; make.yellowTreeRoot = roots[2]; make.blueTreeRoot = roots[3]; make.rareTreeRoot = roots[4];
        make.greenGrassRoot = roots[5]; make.redGrassRoot = roots[6]; make.yellowGrassRoot = roots[7]; make.blueGrassRoot = roots[8]; make.rareGrassRoot = roots[9];
        make.greenFlowerRoot = roots[10]; make.redFlowerRoot = roots[11]; make.yellowFlowerRoot = roots[12]; make.blueFlowerRoot = roots[13]; make.rareFlowerRoot = roots[14];

        GardenCheatManager cheat = CoreChild(garden, "GardenCheatManager", true).AddComponent<GardenCheatManager>();
        cheat.groundRoot = CoreChild(garden, "GroundRoot", true);
        CoreChild(cheat.groundRoot, "GROUND01", false);
        CoreChild(cheat.groundRoot, "GROUND02", false);
        cheat.groundZero = CoreChild(garden, "GroundZero", true);
        cheat.subObjects = new[] { CoreChild(garden, "SubObject0", false), CoreChild(garden, "SubObject1", false) };
        cheat.grassField = CoreChild(garden, "GrassField", false);
        cheat.flowerField = CoreChild(garden, "FlowerField", false);
        cheat.flowerFence = CoreChild(garden, "FlowerFence", false);
        cheat.road = CoreChild(garden, "Road", false);
        cheat.brick = CoreChild(garden, "Brick", false);
        cheat.bear = CoreChild(garden, "Bear", false);
        cheat.bearWater = CoreChild(garden, "BearWater", false);
        cheat.treeRoot = CoreChild(garden, "TreeRoot", true);
        // Three tree positions, each holding two inactive trees, e.g. Tree1_0 and Tree1_1.
        for (int p = 0; p < 3; p++)
        {
            GameObject position = CoreChild(cheat.treeRoot, "TreePos" + p, true);
            CoreChild(position, "Tree" + p + "_0", false);
            CoreChild(position, "Tree" + p + "_1", false);
        }
        cheat.elementalRoot = CoreChild(garden, "ElementalRoot", true);
        CoreChild(cheat.elementalRoot, "Elemental0", false);
        CoreChild(cheat.elementalRoot, "Elemental1", false);
        make.gardenCheatManager = cheat;

        // An existing MainCamera-tagged object is reused; a new one gets the tag so Camera.main,
        // used by Host.Drag, finds it.
        GameObject cameraObject = GameObject.FindWithTag("MainCamera");
        if (cameraObject == null)
        {
            cameraObject = CoreChild(root, "Main Camera", true);
            cameraObject.tag = "MainCamera";
            cameraObject.AddComponent<Camera>();
        }
        GameObject center = CoreChild(garden, "CameraCenter", true);
        GameObject original = CoreChild(garden, "CameraOriginalPosition", true);
        // The camera starts 30 units back from CameraCenter at the origin, which the orbit
        // targets.
        original.transform.position = new Vector3(0f, 0f, -30f);
        cameraObject.transform.position = original.transform.position;
        bl_CameraOrbit orbit = cameraObject.AddComponent<bl_CameraOrbit>();
        orbit.Target = center.transform;

        // Built without a parent; what MakePrefab returns is not kept, and cameraEffect gets the
        // MagicEffectManager on this object.
        GameObject effect = CoreChild(null, "MagicEffect", true);
        MagicEffectManager magic = effect.AddComponent<MagicEffectManager>();
        magic.sphere = CoreChild(effect, "Sphere", false);
        magic.explosion = CoreChild(effect, "Explosion", false);
        magic.aura = CoreChild(effect, "Aura", false);
        magic.nova = CoreChild(effect, "Nova", false);
        EngineHost.MakePrefab(effect);

        CameraEffectManager cameraEffect = CoreChild(garden, "CameraEffectManager", true).AddComponent<CameraEffectManager>();
        cameraEffect.camera = orbit;
        cameraEffect.cameraCenter = center;
        cameraEffect.cameraOriginalPosition = original;
        cameraEffect.magicEffectManager = magic;
        cameraEffect.canvas = canvas.GetComponent<Canvas>();
        // These dereference cry.noonaManager and cry.elfManager, which throw if those parts have
        // not run.
        cameraEffect.noonaManager = cry.noonaManager;
        cameraEffect.elfManager = cry.elfManager;
        make.cameraEffectManager = cameraEffect;
        cry.noonaManager.cameraEffectManager = cameraEffect;
        cry.elfManager.cameraEffectManager = cameraEffect;

        // Like the core rising text but with the text on the object itself; gardenManager gets
        // this object, not MakePrefab's return value.
        GameObject rising = CoreChild(null, "GardenRisingText", true);
        rising.AddComponent<TextMeshProUGUI>();
        DisapearringTextController risingController = rising.AddComponent<DisapearringTextController>();
        risingController.text = rising.GetComponent<TextMeshProUGUI>();
        risingController.image = CoreChild(rising, "Heart", true).AddComponent<Image>();
        risingController.risingSpeed = 1f;
        risingController.fadeSpeed = 0.1f;
        EngineHost.MakePrefab(rising);

        GardenManager gardenManager = CoreChild(garden, "GardenManager", true).AddComponent<GardenManager>();
        gardenManager.makeManager = make;
        // 21 entries: levels 0 and 1 are 0, then 4 * (level - 1), so level 5 is 16 and level 20 is
        // 76.
        gardenManager.levelGreenHearts = new[] { 0, 0, 4, 8, 12, 16, 20, 24, 28, 32, 36, 40, 44, 48, 52, 56, 60, 64, 68, 72, 76 };
        gardenManager.risingText = rising;
        gardenManager.risingTextPosition = center;
        gardenManager.canvas = canvas.GetComponent<Canvas>();
        cameraEffect.gardenManager = gardenManager;
        cry.gardenManager = gardenManager;
        dataManager.gardenDataManager.gardenManager = gardenManager;
    }
}
