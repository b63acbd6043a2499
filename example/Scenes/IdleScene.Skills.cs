/*
 * Builds the idle scene's skill system in code. It creates a SkillManager whose five skill
 * components are chosen by index: Fever at 0, GoldenFlower at 4, and a plain SkillBase for 1 to 3.
 * It then makes six button slots on the canvas, where slot 5 belongs to the nature touch and has
 * no seal, description or level-up parts. It adds the effect manager, the cooldown manager and the
 * golden flower generator, and links each back into SkillManager. Last, it hands the manager to
 * cry and to the data manager's skill loader. root, canvas, cry and dataManager are used here
 * without a check, so they must be set before this step runs.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class IdleScene
{
    /// <summary>
    /// Order matches the skill index: SkillsNames[i] names skill i, and the first four also name
    /// the effect prefabs built further down.
    /// </summary>
    static readonly string[] SkillsNames = { "fever", "snowFlower", "moonLight", "starLight", "goldenFlower" };

    /// <summary>
    /// Skills: SkillManager with the five skills and the nature touch, the skill UI (slot 5 is the
    /// nature touch), SkillEffectManager with its effect prefabs and skies, CoolTimeManager, and the
    /// golden flower generator with its flower prefab.
    /// </summary>
    static partial void BuildSkills()
    {
        // Skill components are children of this object, so skills[i] and SkillsNames[i] line up
        // one to one.
        GameObject skillsGo = CoreChild(root, "SkillManager", true);
        SkillManager skillManager = skillsGo.AddComponent<SkillManager>();
        skillManager.skills = new SkillBase[5];
        for (int i = 0; i < 5; i++)
        {
            GameObject skillGo = CoreChild(skillsGo, SkillsNames[i], true);
            // Only 0 and 4 get subclasses, because SkillManager casts skills[0] to Fever and
            // skills[4] to GoldenFlower; moving either one breaks those casts. For example, i = 2
            // gives a plain SkillBase.
            SkillBase skill = i == 0 ? skillGo.AddComponent<Fever>() : i == 4 ? skillGo.AddComponent<GoldenFlower>() : skillGo.AddComponent<SkillBase>();
            // Each skill gets its own five-entry array, so changing one skill's values never
            // touches another's.
            skill.coolTimes = new[] { 2, 2, 1, 1, 1 };
            // Only index 1 (snowFlower) and index 2 (moonLight) are flagged as weather.
            skill.isWeather = i == 1 || i == 2;
            skillManager.skills[i] = skill;
        }
        ((Fever)skillManager.skills[0]).tabNums = new[] { 100, 200, 300, 400, 500 };
        ((GoldenFlower)skillManager.skills[4]).flowerNeedNums = new[] { 4, 8, 12, 16, 20 };

        SkillUIManager ui = skillsGo.AddComponent<SkillUIManager>();
        // The UI arrays have six slots; the seal, description and level-up arrays below have five,
        // since slot 5 is the nature touch.
        ui.overlays = new Image[6];
        ui.timeTexts = new Text[6];
        ui.adButtons = new GameObject[6];
        ui.refillButtons = new GameObject[6];
        skillManager.sealButtons = new GameObject[5];
        skillManager.sealButtonTexts = new Text[5];
        skillManager.skillDescTexts = new Text[5];
        skillManager.levelUpButtons = new GameObject[5];
        for (int i = 0; i < 6; i++)
        {
            GameObject button = CoreChild(canvas, "SkillButton" + i, true);
            // Fill starts at 1 only for slots 0 and 4. For example, i = 0 gives 1f and i = 2 gives
            // 0f.
            ui.overlays[i] = SkillsGauge("Overlay" + i, button, i == 0 || i == 4 ? 1f : 0f);
            ui.timeTexts[i] = CoreChild(button, "TimeText" + i, true).AddComponent<Text>();
            ui.adButtons[i] = CoreChild(button, "AdButton" + i, false);
            ui.refillButtons[i] = CoreChild(button, "RefillButton" + i, false);
            // This guard keeps the five-slot SkillManager arrays from being indexed with 5.
            if (i < 5)
            {
                skillManager.sealButtons[i] = CoreChild(button, "SealButton" + i, true);
                skillManager.sealButtonTexts[i] = skillManager.sealButtons[i].AddComponent<Text>();
                skillManager.skillDescTexts[i] = CoreChild(button, "SkillDesc" + i, true).AddComponent<Text>();
                skillManager.levelUpButtons[i] = CoreChild(button, "SkillLevelUp" + i, false);
            }
        }
        ui.goldenFlowerNumberText = CoreChild(canvas, "GoldenFlowerNumberText", true).AddComponent<Text>();
        skillManager.uiManager = ui;

        NatureTouch natureTouch = CoreChild(skillsGo, "NatureTouch", true).AddComponent<NatureTouch>();
        // The nature touch shares the sixth overlay instead of getting one of its own.
        natureTouch.overlay = ui.overlays[5];
        skillManager.natureTouch = natureTouch;

        SkillEffectManager effects = CoreChild(root, "SkillEffectManager", true).AddComponent<SkillEffectManager>();
        effects.skilManager = skillManager;
        // Only indices 0 to 3 get a skill effect, each named from SkillsNames, so the golden
        // flower (4) has no entry in this array.
        effects.skillEffects = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            effects.skillEffects[i] = EngineHost.MakePrefab(new GameObject(SkillsNames[i] + "Effect"));
        }
        // The three nature effects sit in an array of their own, separate from skillEffects.
        effects.natureEffects = new[] { EngineHost.MakePrefab(new GameObject("NatureRain")), EngineHost.MakePrefab(new GameObject("NatureWind")), EngineHost.MakePrefab(new GameObject("NatureRainbow")) };
        effects.skyboxShader = new Material("DaySky");
        effects.skyboxShader_snow = new Material("SnowSky");
        effects.skyboxShader_moon = new Material("MoonSky");
        effects.skyboxShader_star = new Material("StarSky");
        effects.bearObj = CoreChild(root, "SkillBear", false);
        skillManager.skillEffectManager = effects;

        CoolTimeManager coolTime = CoreChild(root, "CoolTimeManager", true).AddComponent<CoolTimeManager>();
        coolTime.skillManager = skillManager;
        skillManager.coolTimeManager = coolTime;

        FlowerManager flowerManager = CoreChild(root, "FlowerManager", true).AddComponent<FlowerManager>();
        // The flower template gets a BoxCollider, a controller whose effect is a separate prefab,
        // and a point value of 1 before it is made a prefab.
        GameObject flower = new GameObject("GoldenFlower");
        flower.AddComponent<BoxCollider>();
        GoldenFlowerController flowerController = flower.AddComponent<GoldenFlowerController>();
        flowerController.effect = EngineHost.MakePrefab(new GameObject("GoldenFlowerEffect"));
        flowerController.point = 1;
        EngineHost.MakePrefab(flower);
        GoldenFlowerGenerator generator = CoreChild(root, "GoldenFlowerGenerator", true).AddComponent<GoldenFlowerGenerator>();
        // The generator keeps the same object that was passed to MakePrefab; the returned value is
        // not used.
        generator.goldenFlower = flower;
        generator.flowerManager = flowerManager;
        skillManager.goldenFlowerGenerator = generator;

        // These assignments reach objects built elsewhere, so SkillManager and the loaders can
        // only reach the skills after this step.
        cry.skillManager = skillManager;
        cry.flowerManager = flowerManager;
        dataManager.skillDataManager.skillManager = skillManager;
        dataManager.skillDataManager.coolTimeManager = coolTime;
    }

    // A filled image; the skill overlays cover what is not ready yet (the empty fever and golden
    // flower gauges), the mission gauges start empty.
    static Image SkillsGauge(string name, GameObject parent, float fill)
    {
        Image gauge = CoreChild(parent, name, true).AddComponent<Image>();
        gauge.type = Image.Type.Filled;
        gauge.fillAmount = fill;
        return gauge;
    }
}
