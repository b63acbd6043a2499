/*
 * Runs the five skills and the nature touch as timed coroutines. UseSkill checks that the skill is
 * unsealed, not already running, off cooldown and, for 0 and 4, that its gauge is full. It then
 * empties that gauge, counts the use and starts RunSkill. RunSkill turns the effect on, counts
 * timeRemaining down once a second, turns the effect off, and starts the cooldown only for skills
 * 1 to 3. The two FromLoading entry points skip the checks and the setup, so they resume from the
 * timeRemaining a loader has already set. Start grows a golden flower every flowerSpawnTime
 * seconds for as long as the coroutine runs.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The five skills (fever, snowFlower, moonLight, starLight, goldenFlower) and the nature touch:
/// using one runs its effect for its duration, counts it for the missions and starts its cooldown.
/// </summary>
public class SkillManager : MonoBehaviour
{
    /// <summary>
    /// Index 0 must be a Fever and index 4 a GoldenFlower, because the code casts them.
    /// </summary>
    public SkillBase[] skills;
    /// <summary>
    /// Goes up by one on each successful UseSkill and never on loaded resumes.
    /// </summary>
    public int skillCount;
    public NatureTouch natureTouch;
    public SkillUIManager uiManager;
    public SkillEffectManager skillEffectManager;
    public CoolTimeManager coolTimeManager;
    public GoldenFlowerGenerator goldenFlowerGenerator;
    public float flowerSpawnTime = 10f;
    /// <summary>
    /// Duration in seconds, counted down in whole-second steps.
    /// </summary>
    public float skillDuration = 30f;
    public int maxLevel = 5;

    public GameObject[] sealButtons;
    public Text[] sealButtonTexts;
    public Text[] skillDescTexts;
    public GameObject[] levelUpButtons;

    void Awake()
    {
        // Unity calls Awake before any Start, so the cooldown state is ready before the first
        // skill or load uses it.
        coolTimeManager.Init();
    }

    /// <summary>
    /// Skills 1-3 wait for their cooldown; fever (0) and the golden flower (4) wait for their gauge
    /// to fill and empty it.
    /// </summary>
    public void UseSkill(int index)
    {
        SkillBase skill = skills[index];
        // For example, Fever at level 2 needs tabNums[1]. With the values 100 to 500 set at build
        // time that is 200, so a tabSum of 150 returns here and nothing happens.
        if (!skill.isReleased || skill.isActivating || coolTimeManager.coolTimeOn[index] || !IsGaugeFull(index))
        {
            return;
        }
        if (index == 0)
        {
            ((Fever)skill).tabSum = 0f;
        }
        else if (index == 4)
        {
            ((GoldenFlower)skill).flowerSum = 0f;
            // The counter shows 0 out of the current level's need.
            uiManager.UpdateGoldenFlowerNumberText(0f, ((GoldenFlower)skill).flowerNeedNums[skill.currentLevel - 1]);
        }
        uiManager.SetOverlayValue(index, 1f);
        skill.isActivating = true;
        // timeRemaining is set before the coroutine starts, because RunSkill only counts it down.
        skill.timeRemaining = skillDuration;
        skillCount++;
        StartCoroutine(RunSkill(index));
    }

    bool IsGaugeFull(int index)
    {
        if (index == 0)
        {
            Fever fever = (Fever)skills[0];
            // currentLevel must be between 1 and the array length; level 0 would read index −1.
            return fever.tabSum >= fever.tabNums[fever.currentLevel - 1];
        }
        if (index == 4)
        {
            GoldenFlower goldenFlower = (GoldenFlower)skills[4];
            return goldenFlower.flowerSum >= goldenFlower.flowerNeedNums[goldenFlower.currentLevel - 1];
        }
        // Skills 1 to 3 have no gauge, so for them only the cooldown and the other checks apply.
        return true;
    }

    // 황금꽃은 일정 시간마다 정원에 피어납니다.
    IEnumerator Start()
    {
        GoldenFlower goldenFlower = (GoldenFlower)skills[4];
        uiManager.UpdateGoldenFlowerNumberText(goldenFlower.flowerSum, goldenFlower.flowerNeedNums[goldenFlower.currentLevel - 1]);
        while (true)
        {
            // This loop never ends by itself; it stops only when Unity stops the coroutine, for
            // example when the object is disabled or destroyed.
            yield return new WaitForSeconds(flowerSpawnTime);
            goldenFlowerGenerator.GenerateGoldenFlower();
        }
    }

    public void StartFromLoading(int index)
    {
        // No guard, count or timer setup is done here; the skill runs for whatever timeRemaining
        // already holds.
        StartCoroutine(RunSkill(index));
    }

    IEnumerator RunSkill(int index)
    {
        SkillBase skill = skills[index];
        skillEffectManager.ChangeSkillEffect(index);
        // For example, 30 gives 30 one-second waits. 2.5 takes 3 waits, ending at −0.5.
        while (skill.timeRemaining > 0f)
        {
            yield return new WaitForSeconds(1f);
            skill.timeRemaining--;
        }
        skill.isActivating = false;
        skillEffectManager.FinishSkillEffect(index);
        // Fever and the golden flower get no cooldown; they wait for their gauges instead.
        if (index >= 1 && index <= 3)
        {
            coolTimeManager.StartCoolTime(index);
        }
    }

    public void StartNatureTouch()
    {
        // The nature touch has no gauge or cooldown, only these two flags.
        if (natureTouch.isOff || natureTouch.isAlreadyActivating)
        {
            return;
        }
        natureTouch.isAlreadyActivating = true;
        natureTouch.timeRemaining = skillDuration;
        StartNatureTouchFromLoad();
    }

    public void StartNatureTouchFromLoad()
    {
        StartCoroutine(RunNatureTouch());
    }

    IEnumerator RunNatureTouch()
    {
        skillEffectManager.StartNatureTouch();
        while (natureTouch.timeRemaining > 0f)
        {
            yield return new WaitForSeconds(1f);
            natureTouch.timeRemaining--;
        }
        // The weather effect is ended only when index 5 is still current, so a weather set since
        // then is left running.
        if (skillEffectManager.currentWeatherObjectIndex == 5)
        {
            skillEffectManager.FinishCurrentWeatherEffect();
        }
        natureTouch.isAlreadyActivating = false;
        // Once over, the nature touch stays off and shows slot 5's ad and refill buttons.
        natureTouch.isOff = true;
        natureTouch.natureTouchStillNeedAds = true;
        uiManager.SetAdButtonOnOFF(5, true);
        uiManager.SetRefillButtonOnOFF(5, true);
    }

    public void Unseal(int index)
    {
        skills[index].isReleased = true;
        sealButtons[index].SetActive(false);
    }

    public void CheckMax(int index)
    {
        // The button stays visible below maxLevel; at 5 or above it is hidden.
        levelUpButtons[index].SetActive(skills[index].currentLevel < maxLevel);
    }

    // The load runs before GlobalWord.Start, so the texts take the language from the word manager.
    public void UpdateSkillDesc(int index)
    {
        // For example, a level-3 skill reads "Level 3" in English.
        skillDescTexts[index].text = (CryDataTest.Instance.wordManager.IsEng ? "Level " : "레벨 ") + skills[index].currentLevel;
    }

    public void SetSealButtonInfo(string skillName)
    {
        for (int i = 0; i < skills.Length; i++)
        {
            if (skills[i].name == skillName)
            {
                // Matches by GameObject name, so skillName must be one of the names the objects
                // were given. A released skill gets an empty text.
                sealButtonTexts[i].text = skills[i].isReleased ? "" : CryDataTest.Instance.wordManager.IsEng ? "Sealed" : "잠금";
            }
        }
    }

    /// <summary>
    /// Moonlight (2) has finished with its light, so it no longer counts as running.
    /// </summary>
    public void CheckLight(int index)
    {
        // This only clears isActivating: the coroutine, the timer and any cooldown are left alone.
        skills[index].isActivating = false;
    }
}
