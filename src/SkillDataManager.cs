/*
 * Saves and restores the state of five skills, their cooldowns and the separate nature-touch
 * skill. SkillDataLoad copies values from a JSON object into the fields. UpdateToSkillMainData
 * writes them into SkillManager and CoolTimeManager and restarts running skills, cooldowns and
 * gauges. RefreshSkillData reads the live values back, and SaveSkillData adds them to a caller's
 * JSON object. Slot 0 must hold a Fever and slot 4 a GoldenFlower, because both are cast on update
 * and refresh.
 */
using UnityEngine;

using SimpleJSON;

public class SkillDataManager
{
    public SkillManager skillManager;
    public CoolTimeManager coolTimeManager;

    /// <summary>
    /// Slot i of each per-skill array matches skillManager.skills[i] and index i of
    /// coolTimeManager's arrays. The loops run to skillLevels.Length, so the others need at least
    /// that length.
    /// </summary>
    public int[] skillLevels = new int[5];
    public bool[] skillIsActivating = new bool[5];

    public float feverTabSum;

    public float goldenFlowerSum;

    public bool[] skillIsReleased = new bool[5];

    public float[] timeRemainings = new float[5];
    public bool[] isWeather = new bool[5];

    public float natureTouchTimeRemaining;
    public bool natureTouchIsAlreadyActivating;
    public bool natureTouchStillNeedAds;

    public bool[] coolTimeOn = new bool[5];
    public int[] coolTimeRemaining = new int[5];

    public SkillDataManager()
    {
    }

    public void SkillDataLoad(JSONObject playerJson)
    {
        //スキルのロード
        for (int i = 0; i < skillLevels.Length; i++)
        {
            // Each key is a name plus the slot number, so slot 2's level is read from
            // "skillLevel2"; SaveSkillData builds the same keys.
            string skillLevelKey = "skillLevel" + i;
            string isActivatingKey = "skillIsActivating" + i;
            string timeRemainingKey = "timeRemainings" + i;
            string isReleasedKey = "skillIsReleased" + i;
            string coolTimeOnKey = "coolTimeOn" + i;
            string coolTimeRemainingKey = "coolTimeRemaining" + i;
            string isWeatherKey = "isWeather" + i;

            skillLevels[i] = playerJson[skillLevelKey];
            skillIsActivating[i] = playerJson[isActivatingKey];
            timeRemainings[i] = playerJson[timeRemainingKey];
            skillIsReleased[i] = playerJson[isReleasedKey];
            coolTimeOn[i] = playerJson[coolTimeOnKey];
            coolTimeRemaining[i] = playerJson[coolTimeRemainingKey];
            isWeather[i] = playerJson[isWeatherKey];
        }

        feverTabSum = playerJson["feverTabSum"];

        goldenFlowerSum = playerJson["goldenFlowerSum"];

        natureTouchTimeRemaining = playerJson["natureTouchTimeRemaining"];
        natureTouchIsAlreadyActivating = playerJson["natureTouchIsAlreadyActivating"];
        natureTouchStillNeedAds = playerJson["natureTouchStillNeedAds"];
    }

    public void UpdateToSkillMainData()
    {
        // UpdateCommonData runs first because it sets each skill's currentLevel, which the fever
        // and golden flower gauges use to pick their target.
        UpdateCommonData();
        UpdateFeverData();
        UpdateGoldenFlowerData();
        UpdateNatureTouch();
    }

    private void UpdateNatureTouch()
    {
        skillManager.natureTouch.timeRemaining = natureTouchTimeRemaining;
        skillManager.natureTouch.isAlreadyActivating = natureTouchIsAlreadyActivating;
        skillManager.natureTouch.natureTouchStillNeedAds = natureTouchStillNeedAds;

        // The skill is restarted only if it was running when saved, while PrepareForLoad runs
        // either way once the fields are set.
        if (natureTouchIsAlreadyActivating)
        {
            skillManager.StartNatureTouchFromLoad();
        }

        skillManager.natureTouch.PrepareForLoad();
    }

    private void UpdateGoldenFlowerData()
    {
        GoldenFlower goldenFlower = (GoldenFlower)skillManager.skills[4];
        goldenFlower.flowerSum = goldenFlowerSum;

        // With a sum of zero, the golden flower text and overlay are not touched.
        if (goldenFlowerSum > 0)
        {
            UpdateGoldenFlowerUI(goldenFlower);
        }
    }

    private void UpdateFeverData()
    {
        // Only the tap sum is restored here; the gauge is redrawn on every update, even at zero.
        Fever fever = (Fever)skillManager.skills[0];
        fever.tabSum = feverTabSum;

        UpdateFeverGague(fever);
    }

    private void UpdateCommonData()
    {
        for (int i = 0; i < skillLevels.Length; i++)
        {
            skillManager.skills[i].currentLevel = skillLevels[i];

            skillManager.skills[i].isActivating = skillIsActivating[i];
           
            skillManager.skills[i].timeRemaining = timeRemainings[i];
            skillManager.skills[i].isReleased = skillIsReleased[i];

            skillManager.skills[i].isWeather = isWeather[i];

            coolTimeManager.coolTimeOn[i] = coolTimeOn[i];
            coolTimeManager.coolTimeRemaining[i] = coolTimeRemaining[i];
            // Seal button info is set for every slot, sealed or not.
            skillManager.SetSealButtonInfo(skillManager.skills[i].name);

            // A skill saved as running is restarted, and its cooldown is not started even if
            // coolTimeOn is also true. Only a skill that is not running resumes its cooldown.
            if (skillManager.skills[i].isActivating)
            {
                SkillStartFromLoad(i);
            }
            else if (coolTimeManager.coolTimeOn[i])
            {
                CoolTimeStartFromLoad(i);
            }

            // Only released skills are unsealed, and CheckMax and UpdateSkillDesc then run for
            // that same slot.
            if (skillManager.skills[i].isReleased)
            {
                Unseal(i);
                skillManager.CheckMax(i);
                skillManager.UpdateSkillDesc(i);
            }
        }
    }

    private void CoolTimeStartFromLoad(int i)
    {
        coolTimeManager.StartCoolTimeCoroutine(i);
    }

    private void Unseal(int i)
    {
        skillManager.Unseal(i);
    }

    private void SkillStartFromLoad(int i)
    {
        skillManager.StartFromLoading(i);
    }

    public void UpdateFeverGague(Fever fever)
    {
        // The overlay is the share of taps still needed at the current level. With
        // tabNums[currentLevel - 1] = 100 and tabSum = 25, it is (100 - 25) / 100 = 0.75. Level 1
        // reads tabNums[0], so currentLevel must be at least 1.
        skillManager.uiManager.SetOverlayValue(0, (fever.tabNums[fever.currentLevel - 1] - fever.tabSum) / fever.tabNums[fever.currentLevel - 1]);
      
    }

    private void UpdateGoldenFlowerUI(GoldenFlower goldenFlower)
    {
        // Uses the same formula as the fever gauge: needing 10 with flowerSum 4 gives (10 - 4) /
        // 10 = 0.6. This reaches the UI through CryDataTest.Instance.skillManager, not this
        // object's skillManager.
        CryDataTest.Instance.skillManager.uiManager.UpdateGoldenFlowerNumberText(goldenFlower.flowerSum, goldenFlower.flowerNeedNums[goldenFlower.currentLevel-1]);
        CryDataTest.Instance.skillManager.uiManager.SetOverlayValue(4, (goldenFlower.flowerNeedNums[goldenFlower.currentLevel-1] - goldenFlower.flowerSum) / goldenFlower.flowerNeedNums[goldenFlower.currentLevel-1]);
    }

    /// <summary>
    /// Reads the live values back without restarting anything; call it before SaveSkillData so the
    /// saved state is current.
    /// </summary>
    public void RefreshSkillData()
    {
        for (int i = 0; i < skillLevels.Length; i++)
        {
            skillLevels[i] = skillManager.skills[i].currentLevel;

            skillIsActivating[i] = skillManager.skills[i].isActivating;
            timeRemainings[i] = skillManager.skills[i].timeRemaining;
            skillIsReleased[i] = skillManager.skills[i].isReleased;
            isWeather[i] = skillManager.skills[i].isWeather;

            coolTimeOn[i] = coolTimeManager.coolTimeOn[i];
            coolTimeRemaining[i] = coolTimeManager.coolTimeRemaining[i];
        }
        Fever fever = (Fever)skillManager.skills[0];
        feverTabSum = fever.tabSum;

        GoldenFlower goldenFlower = (GoldenFlower)skillManager.skills[4];
        goldenFlowerSum = goldenFlower.flowerSum;

        natureTouchTimeRemaining = skillManager.natureTouch.timeRemaining;
        natureTouchIsAlreadyActivating = skillManager.natureTouch.isAlreadyActivating;
        natureTouchStillNeedAds = skillManager.natureTouch.natureTouchStillNeedAds;
    }

    //セーブ
    public void SaveSkillData(JSONObject jsonObject)
    {
        for (int i = 0; i < skillLevels.Length; i++)
        {
            string skillLevelKey = "skillLevel" + i;
            string isActivatingKey = "skillIsActivating" + i;
            string timeRemainingKey = "timeRemainings" + i;
            string isReleasedKey = "skillIsReleased" + i;
            string coolTimeOnKey = "coolTimeOn" + i;
            string coolTimeRemainingKey = "coolTimeRemaining" + i;
            string isWeatherKey = "isWeather" + i;

            jsonObject.Add(skillLevelKey, skillLevels[i]);
            jsonObject.Add(isActivatingKey, skillIsActivating[i]);
            jsonObject.Add(timeRemainingKey, timeRemainings[i]);
            jsonObject.Add(isReleasedKey, skillIsReleased[i]);
            jsonObject.Add(coolTimeOnKey, coolTimeOn[i]);
            jsonObject.Add(coolTimeRemainingKey, coolTimeRemaining[i]);
            jsonObject.Add(isWeatherKey, isWeather[i]);
        }

        // These single values use fixed keys that must match the ones SkillDataLoad reads.
        jsonObject.Add("feverTabSum", feverTabSum);

        jsonObject.Add("goldenFlowerSum", goldenFlowerSum);

        jsonObject.Add("natureTouchTimeRemaining", natureTouchTimeRemaining);
        jsonObject.Add("natureTouchIsAlreadyActivating", natureTouchIsAlreadyActivating);
        jsonObject.Add("natureTouchStillNeedAds", natureTouchStillNeedAds);
    }
}
