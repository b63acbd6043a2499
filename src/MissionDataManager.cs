/*
 * Keeps a snapshot of mission progress and of the counters that missions are checked against. The
 * values are gathered from MissionManager, the managers it links to and the CryDataTest singleton.
 * MissionDataLoad reads the snapshot from a JSON object supplied by the caller, then
 * UpdateToMissionMainData pushes each value out to its owner. RefreshMissionData pulls the same
 * values back, and SaveMissionData adds them to the caller's JSON object under the keys the load
 * reads. Every value passes through all four methods, so adding one means editing each method with
 * the same key and target.
 */
using UnityEngine;

using SimpleJSON;

public class MissionDataManager : MonoBehaviour
{
    /// <summary>
    /// Besides its own fields, this object's gardenManager, decoManager, elfManager, elfMgrManager,
    /// elfCostumeManager, skillManager, noonaManager and adsManager are read and written. All of
    /// them must be set before update or refresh runs.
    /// </summary>
    public MissionManager missionManager;

    public int currentTearLevelMissionIndex;
    public int currentGardenLevelMissionGardenLevel;
    public int currentDecoCollectionNum;
    public int currentElfCollectionNum;
    public int currentCostumeCollectionNum;

    /// <summary>
    /// These names differ from their targets: gardenOwnNum maps to gardenManager.ownNum and
    /// decoOwnNum to decoManager.ownNum.
    /// </summary>
    public int gardenItemCount;
    public int gardenOwnNum;
    public int decoOwnNum;

    /// <summary>
    /// elfAdditionalNum maps to elfMgrManager.additonalElfCountForMission and elfCostumeNum to
    /// elfCostumeManager.ownNum.
    /// </summary>
    public int elfCountNum;
    public int elfAdditionalNum;
    public int elfCostumeNum;

    /// <summary>
    /// tapCountNum and healingLetterCountNum come from CryDataTest.Instance rather than from a
    /// manager reached through missionManager.
    /// </summary>
    public int tapCountNum;
    public int skillCountNum;
    public int healingLetterCountNum;

    public bool noonaisGrowth;

    public int adsWatchCountNum;

    public MissionDataManager()
    {

    }

    /// <summary>
    /// Each field is filled from the JSON key that carries the field's own name, converted to int
    /// or bool by SimpleJSON.
    /// </summary>
    public void MissionDataLoad(JSONObject playerJson)
    {
        currentTearLevelMissionIndex = playerJson["currentTearLevelMissionIndex"];
        currentGardenLevelMissionGardenLevel = playerJson["currentGardenLevelMissionGardenLevel"];
        currentDecoCollectionNum = playerJson["currentDecoCollectionNum"];
        currentElfCollectionNum = playerJson["currentElfCollectionNum"];
        currentCostumeCollectionNum = playerJson["currentCostumeCollectionNum"];

        gardenItemCount = playerJson["gardenItemCount"];
        gardenOwnNum = playerJson["gardenOwnNum"];
        decoOwnNum = playerJson["decoOwnNum"];

        elfCountNum = playerJson["elfCountNum"];
        elfAdditionalNum = playerJson["elfAdditionalNum"];
        elfCostumeNum = playerJson["elfCostumeNum"];

        tapCountNum = playerJson["tapCountNum"];
        skillCountNum = playerJson["skillCountNum"];
        healingLetterCountNum = playerJson["healingLetterCountNum"];

        noonaisGrowth = playerJson["noonaisGrowth"];

        adsWatchCountNum = playerJson["adsWatchCountNum"];
   
        // Raised only after every field has been read, so MissionManager is flagged just once the
        // whole snapshot is in place.
        missionManager.isLoadFromData = true;
    }

    /// <summary>
    /// Only copies values out and starts nothing. Called without a prior load, it pushes the field
    /// defaults of zero and false.
    /// </summary>
    public void UpdateToMissionMainData()
    {
        missionManager.currentTearLevelMissionIndex = currentTearLevelMissionIndex;
        missionManager.currentGardenLevelMissionGardenLevel = currentGardenLevelMissionGardenLevel;

        missionManager.currentDecoCollectionNum = currentDecoCollectionNum;
        missionManager.currentElfCollectionNum = currentElfCollectionNum;
        missionManager.currentCostumeCollectionNum = currentCostumeCollectionNum;

        missionManager.gardenManager.gardenItemCount = gardenItemCount;
        missionManager.gardenManager.ownNum = gardenOwnNum;
        missionManager.decoManager.ownNum = decoOwnNum;

        missionManager.elfManager.elfCountForMission = elfCountNum;
        missionManager.elfMgrManager.additonalElfCountForMission = elfAdditionalNum;
        missionManager.elfCostumeManager.ownNum = elfCostumeNum;

        // The two tap and letter counters go to the CryDataTest singleton, not through
        // missionManager.
        CryDataTest.Instance.tapCountForMission = tapCountNum;
        missionManager.skillManager.skillCount = skillCountNum;
        CryDataTest.Instance.healingLetterCountForMission = healingLetterCountNum;

        missionManager.noonaManager.isGrowthForMission = noonaisGrowth;

        missionManager.adsManager.watchCount = adsWatchCountNum;
    }

    /// <summary>
    /// Field-for-field reverse of UpdateToMissionMainData; call it before SaveMissionData so the
    /// saved values are current.
    /// </summary>
    public void RefreshMissionData()
    {
        currentTearLevelMissionIndex = missionManager.currentTearLevelMissionIndex;
        currentGardenLevelMissionGardenLevel = missionManager.currentGardenLevelMissionGardenLevel;

        currentDecoCollectionNum = missionManager.currentDecoCollectionNum;
        currentElfCollectionNum = missionManager.currentElfCollectionNum;
        currentCostumeCollectionNum = missionManager.currentCostumeCollectionNum;

        gardenItemCount = missionManager.gardenManager.gardenItemCount;
        gardenOwnNum = missionManager.gardenManager.ownNum;
        decoOwnNum = missionManager.decoManager.ownNum;

        elfCountNum = missionManager.elfManager.elfCountForMission;
        elfAdditionalNum = missionManager.elfMgrManager.additonalElfCountForMission;
        elfCostumeNum = missionManager.elfCostumeManager.ownNum;

        tapCountNum = CryDataTest.Instance.tapCountForMission;
        skillCountNum = missionManager.skillManager.skillCount;
        healingLetterCountNum = CryDataTest.Instance.healingLetterCountForMission;

        noonaisGrowth = missionManager.noonaManager.isGrowthForMission;

        adsWatchCountNum = missionManager.adsManager.watchCount;
    }

    //セーブ
    public void SaveMissionData(JSONObject jsonObject)
    {
        // Keys must stay identical to the ones MissionDataLoad reads, or the value comes back
        // missing on the next load.
        jsonObject.Add("currentTearLevelMissionIndex", currentTearLevelMissionIndex);
        jsonObject.Add("currentGardenLevelMissionGardenLevel", currentGardenLevelMissionGardenLevel);

        jsonObject.Add("currentDecoCollectionNum", currentDecoCollectionNum);
        jsonObject.Add("currentElfCollectionNum", currentElfCollectionNum);
        jsonObject.Add("currentCostumeCollectionNum", currentCostumeCollectionNum);

        jsonObject.Add("gardenItemCount", gardenItemCount);
        jsonObject.Add("gardenOwnNum", gardenOwnNum);
        jsonObject.Add("decoOwnNum", decoOwnNum);

        jsonObject.Add("elfCountNum", elfCountNum);
        jsonObject.Add("elfAdditionalNum", elfAdditionalNum);
        jsonObject.Add("elfCostumeNum", elfCostumeNum);

        jsonObject.Add("tapCountNum", tapCountNum);
        jsonObject.Add("skillCountNum", skillCountNum);
        jsonObject.Add("healingLetterCountNum", healingLetterCountNum);

        jsonObject.Add("noonaisGrowth", noonaisGrowth);

        jsonObject.Add("adsWatchCountNum", adsWatchCountNum);
    }
}
