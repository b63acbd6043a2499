using UnityEngine;
using UnityEngine.UI;

public static partial class IdleScene
{
    static readonly string[] SkillsNames = { "fever", "snowFlower", "moonLight", "starLight", "goldenFlower" };

    /// <summary>
    /// Skills: SkillManager with the five skills and the nature touch, the skill UI (slot 5 is the
    /// nature touch), SkillEffectManager with its effect prefabs and skies, CoolTimeManager, and the
    /// golden flower generator with its flower prefab.
    /// </summary>
    static partial void BuildSkills()
    {
        GameObject skillsGo = SkillsGo("SkillManager", root, true);
        SkillManager skillManager = skillsGo.AddComponent<SkillManager>();
        skillManager.skills = new SkillBase[5];
        for (int i = 0; i < 5; i++)
        {
            GameObject skillGo = SkillsGo(SkillsNames[i], skillsGo, true);
            SkillBase skill = i == 0 ? skillGo.AddComponent<Fever>() : i == 4 ? skillGo.AddComponent<GoldenFlower>() : skillGo.AddComponent<SkillBase>();
            skill.coolTimes = new[] { 2, 2, 1, 1, 1 };
            skill.isWeather = i == 1 || i == 2;
            skillManager.skills[i] = skill;
        }
        ((Fever)skillManager.skills[0]).tabNums = new[] { 100, 200, 300, 400, 500 };
        ((GoldenFlower)skillManager.skills[4]).flowerNeedNums = new[] { 4, 8, 12, 16, 20 };

        SkillUIManager ui = skillsGo.AddComponent<SkillUIManager>();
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
            GameObject button = SkillsGo("SkillButton" + i, canvas, true);
            ui.overlays[i] = SkillsGauge("Overlay" + i, button, i == 0 || i == 4 ? 1f : 0f);
            ui.timeTexts[i] = SkillsGo("TimeText" + i, button, true).AddComponent<Text>();
            ui.adButtons[i] = SkillsGo("AdButton" + i, button, false);
            ui.refillButtons[i] = SkillsGo("RefillButton" + i, button, false);
            if (i < 5)
            {
                skillManager.sealButtons[i] = SkillsGo("SealButton" + i, button, true);
                skillManager.sealButtonTexts[i] = skillManager.sealButtons[i].AddComponent<Text>();
                skillManager.skillDescTexts[i] = SkillsGo("SkillDesc" + i, button, true).AddComponent<Text>();
                skillManager.levelUpButtons[i] = SkillsGo("SkillLevelUp" + i, button, false);
            }
        }
        ui.goldenFlowerNumberText = SkillsGo("GoldenFlowerNumberText", canvas, true).AddComponent<Text>();
        skillManager.uiManager = ui;

        NatureTouch natureTouch = SkillsGo("NatureTouch", skillsGo, true).AddComponent<NatureTouch>();
        natureTouch.overlay = ui.overlays[5];
        skillManager.natureTouch = natureTouch;

        SkillEffectManager effects = SkillsGo("SkillEffectManager", root, true).AddComponent<SkillEffectManager>();
        effects.skilManager = skillManager;
        effects.skillEffects = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            effects.skillEffects[i] = EngineHost.MakePrefab(new GameObject(SkillsNames[i] + "Effect"));
        }
        effects.natureEffects = new[] { EngineHost.MakePrefab(new GameObject("NatureRain")), EngineHost.MakePrefab(new GameObject("NatureWind")), EngineHost.MakePrefab(new GameObject("NatureRainbow")) };
        effects.skyboxShader = new Material("DaySky");
        effects.skyboxShader_snow = new Material("SnowSky");
        effects.skyboxShader_moon = new Material("MoonSky");
        effects.skyboxShader_star = new Material("StarSky");
        effects.bearObj = SkillsGo("SkillBear", root, false);
        skillManager.skillEffectManager = effects;

        CoolTimeManager coolTime = SkillsGo("CoolTimeManager", root, true).AddComponent<CoolTimeManager>();
        coolTime.skillManager = skillManager;
        skillManager.coolTimeManager = coolTime;

        FlowerManager flowerManager = SkillsGo("FlowerManager", root, true).AddComponent<FlowerManager>();
        GameObject flower = new GameObject("GoldenFlower");
        flower.AddComponent<BoxCollider>();
        GoldenFlowerController flowerController = flower.AddComponent<GoldenFlowerController>();
        flowerController.effect = EngineHost.MakePrefab(new GameObject("GoldenFlowerEffect"));
        flowerController.point = 1;
        EngineHost.MakePrefab(flower);
        GoldenFlowerGenerator generator = SkillsGo("GoldenFlowerGenerator", root, true).AddComponent<GoldenFlowerGenerator>();
        generator.goldenFlower = flower;
        generator.flowerManager = flowerManager;
        skillManager.goldenFlowerGenerator = generator;

        cry.skillManager = skillManager;
        cry.flowerManager = flowerManager;
        dataManager.skillDataManager.skillManager = skillManager;
        dataManager.skillDataManager.coolTimeManager = coolTime;
    }

    // A filled image; the skill overlays cover what is not ready yet (the empty fever and golden
    // flower gauges), the mission gauges start empty.
    static Image SkillsGauge(string name, GameObject parent, float fill)
    {
        Image gauge = SkillsGo(name, parent, true).AddComponent<Image>();
        gauge.type = Image.Type.Filled;
        gauge.fillAmount = fill;
        return gauge;
    }

    static GameObject SkillsGo(string name, GameObject parent, bool active)
    {
        GameObject made = new GameObject(name);
        made.transform.SetParent(parent.transform, false);
        made.SetActive(active);
        return made;
    }
}
