/*
 * Reads the save files in Start and writes them again in SaveAllData. Each section that has its
 * own file is loaded only when that file exists under persistentDataPath. For each section, a Load
 * call reads the data and then an UpdateTo call pushes it into the running game. PlayerSave.json
 * is parsed once, and the one JSONObject is shared by the player totals, deco, skill and mission
 * loaders. Saving runs each manager's Refresh then Save. It builds a new player object from
 * CryDataTest and the sections, writes it over the old file, and finally calls PlayerPrefs.Save.
 */
using System.IO;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// Loads every save that exists at start, before the managers' Start, and hands it to its
/// manager; SaveAllData refreshes and writes them all to persistentDataPath. Deco, mission and
/// skill data and CryDataTest's totals share one player file.
/// </summary>
public class DataManager : MonoBehaviour
{
    public ElfDataManager elfDataManager;
    public ElfMgrDataManager elfMgrDataManager;
    public ElfCostumeDataManager elfCostumeDataManager;
    /// <summary>
    /// Garden, deco and skill managers are created here by field initializers. The others stay null
    /// unless assigned, and Start and SaveAllData use them without a null check.
    /// </summary>
    public GardenDataManager gardenDataManager = new GardenDataManager();
    public NoonaDataManager noonaDataManager;
    public MemoryDataManager memoryDataManager;
    public DecoDataManager decoDataManager = new DecoDataManager();
    public MissionDataManager missionDataManager;
    public SkillDataManager skillDataManager = new SkillDataManager();

    public MemoryManager memoryManager;
    public StoryManager storyManager;

    string SavePath(string fileName)
    {
        // For example, "Elf.json" becomes persistentDataPath followed by "/Elf.json".
        return Application.persistentDataPath + "/" + fileName;
    }

    // MemorySave.json 은 MemoryManager 가 1초 뒤에 직접 불러옵니다.
    void Start()
    {
        // On a first run no file exists, nothing loads, and every manager keeps its defaults.
        if (File.Exists(SavePath("Elf.json")))
        {
            elfDataManager.ElfDataLoad();
            elfDataManager.UpdateToElfMainData();
        }
        if (File.Exists(SavePath("ElfMgr.json")))
        {
            elfMgrDataManager.ElfMgrDataLoad();
            elfMgrDataManager.UpdateToElfMgrMainData();
        }
        if (File.Exists(SavePath("hat.json")))
        {
            elfCostumeDataManager.ElfCostumeDataLoad();
            elfCostumeDataManager.UpdateToElfCostumeMainData();
        }
        if (File.Exists(SavePath("tree.json")))
        {
            gardenDataManager.GardenDataLoad();
            gardenDataManager.UpdateToGardenMainData();
        }
        if (File.Exists(SavePath("NoonaSave.json")))
        {
            noonaDataManager.NoonaDataLoad();
            noonaDataManager.UpdateToNoonaMainData();
        }
        if (File.Exists(SavePath("PlayerSave.json")))
        {
            // The cast requires the file's root to be a JSON object; any other root makes the cast
            // throw before anything is loaded.
            JSONObject playerJson = (JSONObject)JSON.Parse(File.ReadAllText(SavePath("PlayerSave.json")));
            // Totals are read before the sections, and each section's Load runs before its
            // UpdateTo.
            LoadPlayerData(playerJson);
            decoDataManager.DecoDataLoad(playerJson);
            decoDataManager.UpdateToDecoMainData();
            skillDataManager.SkillDataLoad(playerJson);
            skillDataManager.UpdateToSkillMainData();
            missionDataManager.MissionDataLoad(playerJson);
            missionDataManager.UpdateToMissionMainData();
        }
        // Runs whether or not any save was found, so the display always reflects what was loaded
        // or the defaults.
        CryDataTest.Instance.DisplayAllInfo();
    }

    void LoadPlayerData(JSONObject playerJson)
    {
        CryDataTest cry = CryDataTest.Instance;
        // The keys here match those written in SavePlayerData. A missing key converts to 0 through
        // the implicit conversions.
        cry.tearSum = playerJson["tearSum"];
        cry.tearSumDegree = playerJson["tearSumDegree"];
        cry.tearPoint = playerJson["tearPoint"];
        cry.tearPointDegree = playerJson["tearPointDegree"];
        cry.tearLevel = playerJson["tearLevel"];
        cry.gardenLevel = playerJson["gardenLevel"];
        cry.totalGem = playerJson["totalGem"];
        cry.greenHeart = playerJson["greenHeart"];
    }

    void SavePlayerData(JSONObject playerJson)
    {
        CryDataTest cry = CryDataTest.Instance;
        playerJson.Add("tearSum", cry.tearSum);
        playerJson.Add("tearSumDegree", cry.tearSumDegree);
        playerJson.Add("tearPoint", cry.tearPoint);
        playerJson.Add("tearPointDegree", cry.tearPointDegree);
        playerJson.Add("tearLevel", cry.tearLevel);
        playerJson.Add("gardenLevel", cry.gardenLevel);
        playerJson.Add("totalGem", cry.totalGem);
        playerJson.Add("greenHeart", cry.greenHeart);
    }

    public void SaveAllData()
    {
        // Refresh runs before Save for each manager, so the file holds the current values rather
        // than the last loaded ones.
        elfDataManager.RefreshElfData();
        elfDataManager.SaveElfData();
        elfMgrDataManager.RefreshElfMgrData();
        elfMgrDataManager.SaveElfMgrData();
        elfCostumeDataManager.RefreshElfCostumeData();
        elfCostumeDataManager.SaveElfCostumeData();
        noonaDataManager.RefreshNoonaData();
        noonaDataManager.SaveNoonaData();
        memoryDataManager.RefreshMemoryData();
        memoryDataManager.SaveMemoryData();

        // A new object is built on every save, so keys from an older file are not carried over.
        JSONObject playerJson = new JSONObject();
        SavePlayerData(playerJson);
        gardenDataManager.RefreshGardenData();
        gardenDataManager.SaveGardenData(playerJson);
        decoDataManager.RefreshDecoData();
        decoDataManager.SaveDecoData(playerJson);
        skillDataManager.RefreshSkillData();
        skillDataManager.SaveSkillData(playerJson);
        missionDataManager.RefreshMissionData();
        missionDataManager.SaveMissionData(playerJson);
        // The file is written only after every section has added its keys, and it is replaced as a
        // whole.
        File.WriteAllText(SavePath("PlayerSave.json"), playerJson.ToString());
        // Flushes PlayerPrefs to disk along with the files.
        PlayerPrefs.Save();
    }
}
