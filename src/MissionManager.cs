/*
 * Runs fourteen reward missions whose position in missionList is their identity: the same index
 * selects the check in CheckTheMission, the reward in GetMissionReward, and the gauge and button
 * in uiManager. CheckMission re-evaluates every mission, fills each gauge and counts how many are
 * ready. GetMissionReward pays only when a gauge is full; it then applies that mission's reward
 * step, adds its gems, and resets or re-checks the mission. Progress is kept in three places: as
 * raised targets here, as counters on other managers that rewards zero, and as PlayerPrefs strings
 * for the day-based missions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

using static Util;

public class MissionManager : MonoBehaviour
{
    public MissionUIManager uiManager;
    public List<Mission> missionList;

    public ElfMgrManager elfMgrManager;
    public ElfManager elfManager;
    public GardenManager gardenManager;
    public DecoManager decoManager;
    public ElfCostumeManager elfCostumeManager;
    public SkillManager skillManager;
    public NoonaManager noonaManager;
    public StoryManager storyManager;

    public AdsManager adsManager;

    /// <summary>
    /// Tier of the tear level goal: 0, 1 and 2 mean levels 10, 30 and 50, and from tier 3 on the
    /// goal starts at 100 and rises by 50 per tier.
    /// </summary>
    public int currentTearLevelMissionIndex;
    /// <summary>
    /// Garden level the mission currently asks for; Start raises 0 to 2, and each reward adds 1.
    /// </summary>
    public int currentGardenLevelMissionGardenLevel;
    public int currentDecoCollectionNum;
    /// <summary>
    /// Elf count the mission currently asks for, raised by one per reward.
    /// </summary>
    public int currentElfCollectionNum;
    public int currentCostumeCollectionNum;

    public bool isLoadFromData;

    public GameObject missionNewIcon;
    
    public bool isForNewCheck;
    public bool isSomethingNew;

    /// <summary>
    /// Number of missions shown as ready in the latest CheckMission pass, minus rewards claimed
    /// since then; when it reaches zero the new icon is hidden.
    /// </summary>
    public int successCount;



    private void Start()
    {
        Debug.Log("MissionManager Start입니다");

        missionList = new List<Mission>();
        
        // The order of these calls fixes each mission's index, so it must match the switch cases
        // and the uiManager gauge and button arrays.
        MakeMission(false, 10); //출석
        MakeMission(false, 20);
        MakeMission(false, 10);
        MakeMission(false, 30); //눈물 레벨 계속
        MakeMission(false, 30); //정원 레벨 계속
        MakeMission(true, 20); //자연물 5개
        MakeMission(true, 20);
        MakeMission(true, 20); //요정 수집 계속
        MakeMission(true, 20); //코스튬 5개
        MakeMission(true, 10); //탭 1만개 
        MakeMission(true, 10);
        MakeMission(true, 30);
        MakeMission(false, 50); //누나 성장  키우기
        MakeMission(true, 10);//광고
        

        if (currentGardenLevelMissionGardenLevel == 0)
        {
            currentGardenLevelMissionGardenLevel = 2;
        }

        // Starting at 1 also keeps the rate in CheckElfMission from dividing by zero.
        if (currentElfCollectionNum == 0)
        {
            currentElfCollectionNum = 1;
        }

        if (isLoadFromData)
        {
            UITextInfoUpdate();
        }

    }

    private void UITextInfoUpdate()
    {
        UpdateElfMissionText();
        UpdateGardenMissionText();
        UpdateTearMissionText();
        CheckMissionSucceedNew();
    }

    private void CheckMissionSucceedNew()
    {
        CheckMission(0);
    }

    Mission MakeMission(bool isRate, int reward)
    {
        Mission mission = new Mission();
        mission.isRate = isRate;
        mission.reward = reward;
        missionList.Add(mission);
        return mission;
    }

    public void CheckMission(int index)
    {
        // Cleared first because UpdateMissionUI increments it for every succeeded mission in the
        // pass.
        successCount = 0;

        for (int i = 0; i < missionList.Count; i++)
        {
            CheckTheMission(missionList[i], i);
        }
    }


    public void CheckTheMission(Mission mission, int index)
    {
        switch (index)
        {
            case 0:
                CheckAttendance(mission);
                break;

            case 1:
                CheckDatePointSum2(mission);
                break;

            case 2:
                CheckDatePointSum(mission);
                break;

            case 3:
                CheckTearLevelMission(mission);
                break;

            case 4:
                CheckGardenLevelMission(mission);
                break;

            case 5:
                CheckNatureMission(mission);
                break;

            case 6:
                CheckDecoMission(mission);
                break;

            case 7:
                CheckElfMission(mission);
                break;

            case 8:
                CheckCostumeMission(mission);
                break;

            case 9:
                CheckTapMission(mission);
                break;

            case 10:
                CheckSkillMission(mission);
                break;

            case 11:
                CheckHealingLetterMission(mission);
                break;

            case 12:
                CheckNoonaGrowthMission(mission);
                break;

            case 13:
                CheckViewMission(mission);
                break;

        }

        UpdateMissionUI(mission, index);
    }

    private void CheckDateChainMission(Mission mission)
    {
        string today = DateTime.Now.ToShortDateString();
        string day1 = PlayerPrefs.GetString("day1");
        string day2 = PlayerPrefs.GetString("day2");
        string day3 = PlayerPrefs.GetString("day3");

        if (day1 == string.Empty)
        {
            Debug.Log("CheckDateChainMission #1");
            PlayerPrefs.SetString("day1", today);
        }
        else if (day2 == string.Empty && today != day1)
        {
            PlayerPrefs.SetString("day2", today);

            Debug.Log("CheckDateChainMission #2");
        }
        else if (day3 == string.Empty && today != day1 && today != day2)
        {
            PlayerPrefs.SetString("day3", today);
            Debug.Log("CheckDateChainMission #3");

        }
        else
        {
            WhenAllDaysFilled(day1, day2, day3, today);
        }

        DecideIsSuccess(mission);
    }

    private void WhenAllDaysFilled(string day1, string day2, string day3, string todayDate)
    {
        int[] timestamps = MakeTimestamps(day1, day2, day3);

        int maxValueIndex = IndexOfMaxValue(timestamps);

        // Overwrites the slot after the most recent date, wrapping from day3 back to day1, so the
        // three slots rotate; for example, if day2 holds the latest date, day3 gets today.
        if (maxValueIndex == 2)
        {
            PlayerPrefs.SetString("day1", todayDate);

        }
        else if (maxValueIndex == 0)
        {
            PlayerPrefs.SetString("day2", todayDate);

        }
        else if (maxValueIndex == 1)
        {
            PlayerPrefs.SetString("day3", todayDate);
        }
    }

    /// <summary>
    /// Each result is the number of seconds between the parsed date and local midnight of
    /// 1970-01-01, cast to int.
    /// </summary>
    private int[] MakeTimestamps(string day1, string day2, string day3) 
    {
        // 1. System.DateTime으로 날짜 수정
        TimeSpan _t1 = DateTime.Parse(day1) - new DateTime(
                                    1970, 1, 1, 0, 0, 0, 0).ToLocalTime();
        TimeSpan _t2 = DateTime.Parse(day2) - new DateTime(
                                    1970, 1, 1, 0, 0, 0, 0).ToLocalTime();
        TimeSpan _t3 = DateTime.Parse(day3) - new DateTime(
                                    1970, 1, 1, 0, 0, 0, 0).ToLocalTime();

        // 2. int로 형변환 : (int)
        int t1 = (int)_t1.TotalSeconds;
        int t2 = (int)_t2.TotalSeconds;
        int t3 = (int)_t3.TotalSeconds;

        int[] timestamps = {t1, t2, t3};

        return timestamps;
    }

    /// <summary>
    /// Ties keep the earliest index because only a strictly greater value replaces the maximum; for
    /// [5, 9, 9] the result is 1. An empty array throws on the first read.
    /// </summary>
    public int IndexOfMaxValue(int[] intArray)
    {
        int maxValue = intArray[0];
        int indexOfMaxValue = 0;
        for (int i = 1; i < intArray.Length; i++)
        {
            if (intArray[i] > maxValue)
            {
                maxValue = intArray[i];
                indexOfMaxValue = i;
            }
        }

        return indexOfMaxValue;
    }

    private void DecideIsSuccess(Mission mission)
    {
        string day1 = PlayerPrefs.GetString("day1");
        string day2 = PlayerPrefs.GetString("day2");
        string day3 = PlayerPrefs.GetString("day3");


        int[] timestamps = MakeTimestamps(day1, day2, day3);

        // After sorting ascending and reversing, index 0 holds the latest date and index 2 the
        // earliest.
        Array.Sort(timestamps);
        Array.Reverse(timestamps);
        
        mission.isSucceed = (timestamps[2] - timestamps[1] == 1) && (timestamps[1] - timestamps[0] == 1);
    }

    private void CheckViewMission(Mission mission)
    {
        // The rate is the count divided by 10, so 4 views give 0.4; above 10 views the rate
        // exceeds 1, but success then sets the gauge to 1 instead.
        mission.isSucceed = adsManager.watchCount >= 10;
        mission.rate = adsManager.watchCount / 10f;
    }

    private void CheckNoonaGrowthMission(Mission mission)
    {
        // No rate is set; this mission was built with isRate false, so its gauge only changes on
        // success.
        mission.isSucceed = noonaManager.isGrowthForMission;
    }

    private void CheckHealingLetterMission(Mission mission)
    {
        mission.isSucceed = CryDataTest.Instance.healingLetterCountForMission >= 20;
        mission.rate = CryDataTest.Instance.healingLetterCountForMission / 20f;
    }

    private void CheckSkillMission(Mission mission)
    {
        mission.isSucceed = skillManager.skillCount >= 10;
        mission.rate = skillManager.skillCount / 10f;
    }

    private void CheckTapMission(Mission mission)
    {
        mission.isSucceed = CryDataTest.Instance.tapCountForMission >= 10000;
        mission.rate = CryDataTest.Instance.tapCountForMission / 10000f;
    }

    /// <summary>
    /// After a reward, ownNum keeps counting and currentCostumeCollectionNum holds the count at
    /// that reward, so the next goal is 5 more.
    /// </summary>
    private void CheckCostumeMission(Mission mission)
    {
        if (currentCostumeCollectionNum == 0)
        {
            mission.isSucceed = elfCostumeManager.ownNum >= 5;
            mission.rate = elfCostumeManager.ownNum / 5f;
        }
        else
        {
            mission.isSucceed = elfCostumeManager.ownNum - currentCostumeCollectionNum >= 5;
            // The rate is clamped to 1 once the goal is met; with a baseline of 7 and 9 owned, the
            // rate is 2 / 5 = 0.4.
            mission.rate = elfCostumeManager.ownNum - currentCostumeCollectionNum >= 5 ? 1 : (elfCostumeManager.ownNum - currentCostumeCollectionNum) / 5f;
        }
    }

    private void CheckElfMission(Mission mission)
    {
        int currentElfNum = 0;

        // RewardElfMission zeroes both counters while the target rises by one, so each new target
        // is counted from zero: after a target of 2 is claimed, three newly collected elves are
        // needed.
        currentElfNum += elfManager.elfCountForMission + elfMgrManager.additonalElfCountForMission;
        
        // For a target of 3 with two elves counted, the rate is 2 / 3, about 0.67.
        mission.rate = (float)currentElfNum / currentElfCollectionNum; 
        mission.isSucceed = currentElfNum >= currentElfCollectionNum;
    }

    private void CheckNatureMission(Mission mission)
    {
        // The goal is five items here and two in CheckDecoMission; both rewards set that manager's
        // ownNum back to 0.
        mission.isSucceed = gardenManager.ownNum >= 5;
        mission.rate = gardenManager.ownNum / 5f;
    }

    private void CheckDecoMission(Mission mission)
    {
        mission.isSucceed = decoManager.ownNum >= 2;
        mission.rate = decoManager.ownNum / 2f;
    }

    private void CheckGardenLevelMission(Mission mission)
    {
        // Only success or failure is set, with no rate, since this mission was made with isRate
        // false.
        int targetLevel = currentGardenLevelMissionGardenLevel;
        bool isAchived = false;

        if (CryDataTest.Instance.gardenLevel >= targetLevel)
        {
            isAchived = true;
        }

        mission.isSucceed = isAchived;
    }

    private void CheckTearLevelMission(Mission mission)
    {
        int tearGoalIndex = currentTearLevelMissionIndex;
        bool isAchived = false;

        if (tearGoalIndex == 0)
        {
            isAchived = CryDataTest.Instance.tearLevel >= 10;
        }
        else if (tearGoalIndex == 1)
        {
            isAchived = CryDataTest.Instance.tearLevel >= 30;
        }
        else if (tearGoalIndex == 2)
        {
            isAchived = CryDataTest.Instance.tearLevel >= 50;
        }
        else if (tearGoalIndex >= 3)
        {
            // For example, tier 5 asks for (5 - 3) * 50 + 100 = 200; UpdateTearMissionText
            // computes the same goals and must stay in step with this.
            isAchived = CryDataTest.Instance.tearLevel >= (tearGoalIndex - 3) * 50 + 100;
        }

        mission.isSucceed = isAchived;
    }
    private void CheckDatePointSum(Mission mission)
    {
        // The first run only seeds the shared counter with 1 for today and evaluates nothing.
        // Mission 1 runs first in a pass, so on that same run mission 2 already goes on to
        // CheckDataPointSumCore.
        if (PlayerPrefs.GetString("sumOfDatePoint") == string.Empty)
        {
            PlayerPrefs.SetString("sumOfDatePoint", "1");
        }
        else
        {
            CheckDataPointSumCore(mission, 5);
        }
    }

    /// <summary>
    /// Uses the same counter as mission 2, but with a goal of 10 days instead of 5; claiming either
    /// reward clears the counter for both missions.
    /// </summary>
    private void CheckDatePointSum2(Mission mission)
    {
        if (PlayerPrefs.GetString("sumOfDatePoint") == string.Empty)
        {
            PlayerPrefs.SetString("sumOfDatePoint", "1");
        }
        else
        {
            CheckDataPointSumCore(mission, 10);
        }
    }

    /// <summary>
    /// Counts a day when today differs from the last day counted (datePointDay). Missions 1 and 2
    /// both run this in the same pass; the first one stores today, so a day counts once.
    /// </summary>
    private void CheckDataPointSumCore(Mission mission, int targetDays)
    {
        int countedDays = Convert.ToInt32(PlayerPrefs.GetString("sumOfDatePoint"));
        string lastCountedDay = PlayerPrefs.GetString("datePointDay");
        string today = DateTime.Now.ToShortDateString();

        // On the first core call datePointDay is empty, so the seeded day is not counted twice.
        // Example: seeded on day A, the distinct later days B, C, D and E raise the count to 5.
        if (lastCountedDay != string.Empty && today != lastCountedDay)
        {
            countedDays++;
        }
        PlayerPrefs.SetString("datePointDay", today);

        // Success is only ever set to true here; MissionReset clears it after a reward.
        if (countedDays >= targetDays)
        {
            mission.isSucceed = true;
        }

        PlayerPrefs.SetString("sumOfDatePoint", countedDays.ToString());

    }


    private void CheckAttendance(Mission mission)
    {
        DecideAttendanceMission(mission);
    }

    private void UpdateMissionUI(Mission mission, int index)
    {
        // A non-rate mission that has not succeeded is left untouched and keeps whatever
        // ResetMissionUI last set.
        if (mission.isSucceed)
        {
            // A full gauge is what GetMissionReward later requires, and the unblocked button lets
            // the player claim the reward.
            uiManager.gage[index].fillAmount = 1;
            SetOnSomthingNew();
            successCount++;
            uiManager.buttonBlock[index].SetActive(false);

        }
        else if (mission.isRate)
        {
            uiManager.gage[index].fillAmount = mission.rate;
            uiManager.buttonBlock[index].SetActive(true);
        }
    }

    private void SetOnSomthingNew()
    {
        isSomethingNew = true;
        missionNewIcon.SetActive(true);
    }

    private void SetOffSomthingNew()
    {
        isSomethingNew = false;
        missionNewIcon.SetActive(false);
    }

    public void ResetMissionUI(int index)
    {
        uiManager.gage[index].fillAmount = 0f;
        uiManager.buttonBlock[index].SetActive(true);
    }

    private void DecideAttendanceMission(Mission mission)
    {
        string firstGameOfToday = PlayerPrefs.GetString("firstGameOfToday");
        string today = DateTime.Now.ToShortDateString();

        // Example: the first launch on day A only stores A. On day B the date differs, so the
        // mission succeeds, B is stored and the flag becomes true. The flag keeps the mission
        // succeeding on day B until RewardAttendance sets it to false, after which the mission
        // stays unsucceeded until day C.
        if (firstGameOfToday == string.Empty)
        {
            PlayerPrefs.SetString("firstGameOfToday", today);

            Debug.Log("오늘 날짜 " + DateTime.Now.ToShortDateString() + "을 저장했습니다" );
         }
        else if (firstGameOfToday != today || PlayerPrefs.GetString("attantance") == "true")
        {
            PlayerPrefs.SetString("firstGameOfToday", today);
            PlayerPrefs.SetString("attantance", "true");

            mission.isSucceed = true;
        }
        else
        {
            mission.isSucceed = false;
        }


    }

    public void GetMissionReward(int index)
    {
        // The gauge is the gate: UpdateMissionUI fills it to 1 for a succeeded mission, and
        // ResetMissionUI empties it.
        if (uiManager.gage[index].fillAmount != 1)
        {
            return;
        }

        Mission mission = missionList[index];

        switch (index)
        {
            case 0:
                RewardAttendance(mission);
                break;

            case 1:
                RewardDatePointSum(mission);
                break;

            case 2:
                RewardDatePointSum(mission);
                break;

            case 3:
                RewardTearLevelMission(mission);
                break;

            case 4:
                RewardGardenLevelMission(mission);
                break;

            case 5:
                RewardNatureMission(mission);
                break;

            case 6:
                RewardDecoMission(mission);
                break;

            case 7:
                RewardElfMission(mission);
                break;

            case 8:
                RewardCostumeMission(mission);
                break;

            case 9:
                RewardTapMission(mission);
                break;

            case 10:
                RewardSkillMission(mission);
                break;

            case 11:
                RewardHealingLetterMission(mission);
                break;

            case 12:
                RewardNoonaGrowthMission(mission);
                break;

            case 13:
                RewardViewMission(mission);
                break;

        }


        // The per-mission reward step runs before these shared steps, so targets are already
        // raised when MissionReset re-checks missions 3 and 4.
        DecreaseSuccessCount();
        GetRewardGem(mission.reward);
        MissionReset(mission, index);
        CryDataTest.Instance.DisplayTotalGem();
    }

    private void DecreaseSuccessCount()
    {
        successCount--;
    }

    private void RewardDateChainMission(Mission mission)
    {
        PlayerPrefs.SetString("day1", string.Empty);
        PlayerPrefs.SetString("day2", string.Empty);
        PlayerPrefs.SetString("day3", string.Empty);
    }

    private void MissionReset(Mission mission, int index)
    {
        if (successCount == 0)
        {
            SetOffSomthingNew();
        }
        
        
        // Tear and garden missions are re-checked against the raised target. If the player already
        // meets it, isSucceed stays true and the gauge stays full, so the next tier can be claimed
        // at once. successCount is not raised here; the next CheckMission pass recounts it.
        if (index == 3)
        {
            CheckTearLevelMission(mission);
            ResetMissionUIIfFailed(mission, index);
            return;
        }
        else if (index == 4)
        {
            CheckGardenLevelMission(mission);
            ResetMissionUIIfFailed(mission, index);
            return;
        }
        else
        {
            // Every other mission starts over as unsucceeded, with an empty, blocked gauge, until
            // the next CheckMission pass.
            mission.isSucceed = false;
            ResetMissionUI(index);
        }
    }

    private void ResetMissionUIIfFailed(Mission mission, int index)
    {
        if (!mission.isSucceed)
        {
            ResetMissionUI(index);
        }
    }

    private void RewardViewMission(Mission mission)
    {
        adsManager.watchCount = 0;
    }

    private void RewardNoonaGrowthMission(Mission mission)
    {
        noonaManager.isGrowthForMission = false;
    }

    private void RewardHealingLetterMission(Mission mission)
    {
        CryDataTest.Instance.healingLetterCountForMission = 0;
    }

    private void RewardSkillMission(Mission mission)
    {
        skillManager.skillCount = 0;
    }

    private void RewardTapMission(Mission mission)
    {
        CryDataTest.Instance.tapCountForMission = 0;
    }

    private void RewardCostumeMission(Mission mission)
    {
        // Saves the current count as a baseline; the next CheckCostumeMission compares against it.
        currentCostumeCollectionNum = elfCostumeManager.ownNum;
    }

    private void RewardElfMission(Mission mission)
    {
        currentElfCollectionNum++;
        UpdateElfMissionText();
        ResetCounter();
    }

    private void ResetCounter()
    {
        elfManager.elfCountForMission = 0;
        elfMgrManager.additonalElfCountForMission = 0;
    }

    private void UpdateElfMissionText()
    {
        // Chooses the English or Korean text by the word manager's IsEng flag; the garden and tear
        // texts below work the same way.
        if (CryDataTest.Instance.wordManager.IsEng)
        {
            uiManager.collectElfMissionText.text = "Collect " + currentElfCollectionNum + " Decorations";
        }
        else
        {
            uiManager.collectElfMissionText.text = "요정" + currentElfCollectionNum + "마리 수집";
        }
    }

    private void RewardDecoMission(Mission mission)
    {
        decoManager.ownNum = 0;
    }

    private void RewardNatureMission(Mission mission)
    {
        gardenManager.ownNum = 0;
    }

    private void RewardGardenLevelMission(Mission mission)
    {
        currentGardenLevelMissionGardenLevel++;
        UpdateGardenMissionText();
    }

    private void UpdateGardenMissionText()
    {
        if (CryDataTest.Instance.wordManager.IsEng)
        {
            uiManager.gardenLevelMissionText.text = "Acheive " + GlobalWord.Instance.word_GardenLv + " " + currentGardenLevelMissionGardenLevel;
        }
        else
        {
            uiManager.gardenLevelMissionText.text = GlobalWord.Instance.word_GardenLv + " " + currentGardenLevelMissionGardenLevel + " 달성";
        }
    }

    private void RewardTearLevelMission(Mission mission)
    {
        currentTearLevelMissionIndex++;
        UpdateTearMissionText();
    }

    private void UpdateTearMissionText()
    {
        string tearLevelText = string.Empty;

        if (currentTearLevelMissionIndex == 0)
        {
            tearLevelText = "10";
        }
        else if (currentTearLevelMissionIndex == 1)
        {
            tearLevelText = "30";
        }
        else if (currentTearLevelMissionIndex == 2)
        {

            tearLevelText = "50";
        }
        else if (currentTearLevelMissionIndex >= 3)
        {

            tearLevelText = ((currentTearLevelMissionIndex - 3) * 50 + 100).ToString();
        }

        if (CryDataTest.Instance.wordManager.IsEng)
        {
            uiManager.tearLevelMissionText.text = "Achieve Tear Lv " + tearLevelText;
        }
        else
        {
            uiManager.tearLevelMissionText.text = "눈물레벨" + tearLevelText + " 달성";
        }

    }

    private void RewardDatePointSum(Mission mission)
    {
        // Clearing the string makes the next date-point check seed the counter at 1 again.
        PlayerPrefs.SetString("sumOfDatePoint", string.Empty);
    }

    private void RewardAttendance(Mission mission)
    {
        // Clears the flag so that a further check on the same day no longer succeeds.
        PlayerPrefs.SetString("attantance", "false");
    }

    //보상 주는 부분
    public void GetRewardGem(int gemNum)
    {
        // Callers refresh the gem display afterwards, as GetMissionReward does with
        // DisplayTotalGem.
        CryDataTest.Instance.totalGem += gemNum;
    }



}
