/*
 * Tracks skill cooldowns for SkillManager. Init sizes the on-flag and remaining-seconds arrays to
 * the skill count and the coroutine handles to three. StartCoolTime sets the flag, loads the
 * remaining time as the current level's coolTimes entry times 60, and starts a coroutine. Each
 * second it decrements the time, updates the overlay and the time text, and finishes at zero.
 * ResetCoolTime ends it early. Coroutine handles are stored at index - 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CoolTimeManager : MonoBehaviour {
    public SkillManager skillManager;
    public bool[] coolTimeOn;
    public int[] coolTimeRemaining;
    public Coroutine[] coroutines;

    public void Init()
    {
        coolTimeOn = new bool[skillManager.skills.Length];
        coolTimeRemaining = new int[skillManager.skills.Length];
        coroutines = new Coroutine[3];
    }

    public void ResetCoolTime(int index)
    {
        Debug.Log("ResetCoolTime");
        coolTimeRemaining[index] = 0;
        StopCoroutine(coroutines[index - 1]);
        FinishCoolTime(index);
    }

    public void StartCoolTime(int index)
    {
        SetCoolTimeOn(index);
        SetCoolTimeRemaining(index);
        StartCoolTimeCoroutine(index);
    }

    public void SetAdButtonOn(int index)
    {
        skillManager.uiManager.SetAdButtonOnOFF(index, true);
    }
    public void SetAdButtonOff(int index)
    {
        skillManager.uiManager.SetAdButtonOnOFF(index, false);
    }
    public void StartCoolTimeCoroutine(int index)
    {
        coroutines[index - 1] = 
            StartCoroutine(CooltimeCoroutine(coolTimeRemaining[index], index));
    }

    public void SetCoolTimeRemaining(int index)
    {
        // For example, coolTimes[currentLevel - 1] = 5 gives 300 seconds.
        coolTimeRemaining[index] =
            skillManager.skills[index].coolTimes[skillManager.skills[index].currentLevel - 1] * 60;
    }

    public void SetCoolTimeOn(int index)
    {
        coolTimeOn[index] = true;
    }

    public void SetCoolTimeOFF(int index)
    {
        coolTimeOn[index] = false;
    }

    IEnumerator CooltimeCoroutine(int coolTime, int index)
    {
        float originalCoolTime = skillManager.skills[index].coolTimes[skillManager.skills[index].currentLevel -1] * 60;
        bool isAdBtnOn = false;
        while (true)
        {
            yield return new WaitForSeconds(1f);

            //광고보상으로 남은 쿨타임이 0이면 코루틴이 꺼지지 않아서 한번 넣음
            if (isAdBtnOn == false)
            {
                // The ad button comes on after the first one-second tick, not at start.
                SetAdButtonOn(index);
                isAdBtnOn = true;
            }
                

            coolTime--;
            coolTimeRemaining[index] = coolTime;
            // The overlay shows the fraction remaining as float division; 150 of 300 gives 0.5.
            skillManager.uiManager.SetOverlayValue(index, coolTime / originalCoolTime);
            skillManager.uiManager.SetTimeText(index, coolTime);
            if (coolTime <= 0)
            {
                break;
            }

            CryDataTest.Instance.DisplayTearSum();
        }
        FinishCoolTime(index);
    }

    /// <summary>
    /// Shared by the natural end and ResetCoolTime: clears the flag, blanks the text, empties the
    /// overlay and hides the ad button.
    /// </summary>
    private void FinishCoolTime(int index)
    {
        SetCoolTimeOFF(index);
        skillManager.uiManager.SetTimeTextBlank(index);
        skillManager.uiManager.SetOverlayValue(index, 0f);
        SetAdButtonOff(index);

    }

    /// <summary>
    /// Re-enables nature touch and hides its ad and refill buttons at UI index 5.
    /// </summary>
    public void SetNatureTouchOn()
    {
        skillManager.natureTouch.isOff = false;
        skillManager.natureTouch.SetOverlayEmpty();
        skillManager.uiManager.SetAdButtonOnOFF(5, false);
        skillManager.uiManager.SetRefillButtonOnOFF(5, false);
    }
}
